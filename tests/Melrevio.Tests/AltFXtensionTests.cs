using System.Collections.Generic;
using System.Linq;
using Melrevio.Base;
using Syrotec.AltFXtension;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>Rules of the maker's own libraries that the callers depend on.</summary>
    public class AltFXtensionTests
    {
        [Fact]
        public void UpToIncludesBothEndsAndUpByCountStartsAtFrom()
        {
            // Loaders walk element keys with 1.UpTo(count) and indexes with 0.UpByCount(count).
            Assert.Equal(new[] { 1, 2, 3 }, 1.UpTo(3).ToArray());
            Assert.Empty(1.UpTo(0));
            Assert.Equal(new[] { 0, 1, 2 }, 0.UpByCount(3).ToArray());
            Assert.Equal("abc", new string('a'.UpTo('c').ToArray()));
        }

        [Fact]
        public void MaxnOfEmptyListIsZero()
        {
            // CzgUserData.CheckNextId gets Maxn of possibly empty lists.
            Assert.Equal(0, new List<int>().Maxn(i => i));
            Assert.Equal(7, new List<int> { 3, 7, 5 }.Maxn(i => i));
        }

        [Fact]
        public void ItemAtOrDefaultOutsideListGivesDefault()
        {
            var list = new List<string> { "a", "b" };
            Assert.Equal("b", list.ItemAtOrDefault(1));
            Assert.Null(list.ItemAtOrDefault(-1));
            Assert.Equal("x", list.ItemAtOrDefault(2, "x"));
        }

        [Fact]
        public void MaybeAndInHandleNullAndCollections()
        {
            string none = null;
            Assert.Equal(0, none.Maybe(s => s.Length, 0));
            Assert.Equal(3, "abc".Maybe(s => s.Length, 0));
            Assert.True(2.In(1, 2, 3));
            Assert.True("b".In(new List<string> { "a", "b" }));
            Assert.True(4.NotIn(new[] { 1, 2 }));
        }

        private class Item
        {
            public int Priority { get; set; }
            public string Title { get; set; }
        }

        [Fact]
        public void GetMemberNameReadsValueTypeMembers()
        {
            // Value-type members come wrapped in a Convert node when the lambda returns object.
            Assert.Equal("Priority", StaticReflection.GetMemberName<Item>(e => e.Priority));
            Assert.Equal("Title", GetMemberName.Of((Item x) => x.Title));
            Assert.Equal("Priority", new Item().GetMemberName(e => e.Priority));
        }

        [Fact]
        public void ConnectionTypeSpellingsOfOneLinkAreEqual()
        {
            // Arm4 builds TermConnection(Ethernet) and TermConnection makes a TCP client for Tcp;
            // COM is handed to the HF terminal, whose factory takes Serial.
            Assert.Equal(ConnectionType.Tcp, ConnectionType.Ethernet);
            Assert.Equal(ConnectionType.Serial, ConnectionType.COM);
            Assert.Equal(ConnectionType.Com, ConnectionType.USB);
            Assert.NotEqual(ConnectionType.USB, ConnectionType.COM);
        }

        [Fact]
        public void IntegerRangeHoldsBothBounds()
        {
            // GoosePacketSettings.ApplicationIdRange is 0..0x3fff with its default at the top.
            var range = new IntegerRange(0, 0x3fff);
            Assert.True(range.Contains(0));
            Assert.True(range.Contains(0x3fff));
            Assert.False(range.Contains(0x4000));
            Assert.False(range.Contains(-1));
        }
    }
}
