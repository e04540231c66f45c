using System.Runtime.CompilerServices;
using ZedGraph;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Stands in for the member Line.LinePoints of the modified ZedGraph the code was built with;
    /// the served ZedGraph has no such member. The smoothed points given are kept with the line
    /// (read back through the getter), and while the line has them it is drawn smooth through the
    /// curve's own points with ZedGraph's cardinal spline (Line.IsSmooth); null or no points turn
    /// the smoothing off again, so the line is drawn straight between the points.
    /// </summary>
    public static class ZedGraphLineExtensions
    {
        private static readonly ConditionalWeakTable<Line, PointPairList> _linePoints = new ConditionalWeakTable<Line, PointPairList>();

        extension(Line line)
        {
            public PointPairList LinePoints
            {
                get { return _linePoints.TryGetValue(line, out var points) ? points : null; }
                set
                {
                    _linePoints.Remove(line);
                    if (value != null) _linePoints.Add(line, value);
                    line.IsSmooth = value != null && value.Count > 0;
                }
            }
        }
    }
}
