using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG2.Iec61850;
using Xunit;
using ZedGraph;

namespace Melrevio.Tests
{
    /// <summary>031 leftovers: the setting curve's smoothed line, the MMS input lists.</summary>
    public class CzgFormsLeftoversTests
    {
        [Fact]
        public void Smoothed_points_turn_the_spline_on_and_clearing_them_turns_it_off()
        {
            var line = new LineItem(string.Empty).Line;
            var points = new PointPairList { { 1, 10 }, { 2, 5 }, { 4, 2 } };
            line.LinePoints = points;
            Assert.True(line.IsSmooth);
            Assert.Same(points, line.LinePoints);
            // An empty list draws straight segments again.
            line.LinePoints = new PointPairList();
            Assert.False(line.IsSmooth);
            line.LinePoints = null;
            Assert.Null(line.LinePoints);
            Assert.False(line.IsSmooth);
        }

        [Fact]
        public void Mms_signal_lists_reset_the_long_change_of_every_list()
        {
            var lists = new InOutMmsSignalLists<InOutMirBitSignalList> { new InOutMirBitSignalList(), new InOutMirBitSignalList() };
            int raised = 0;
            lists[0].MirBitBlocks.LongChanged += (s, e) => raised++;
            lists.ForEach(p => p.MirBitBlocks.LongChange());
            Assert.Equal(1, raised);
            Assert.True(lists[1].MirBitBlocks.IsLongChanged);
            lists.ResetLongChange();
            Assert.False(lists[0].MirBitBlocks.IsLongChanged);
            Assert.False(lists[1].MirBitBlocks.IsLongChanged);
        }
    }
}
