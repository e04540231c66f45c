/*
 * Records where a ToolStrip sits and whether it is shown, and lists these records ordered by
 * position.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Melrevio.Common
{
    public class LocationToolStrip
    {
        public ToolStrip ToolStrip { get; private set; }
        public Point Point { get; private set; }
        public bool IsShow;
        public LocationToolStrip(ToolStrip _toolStrip, Point _point, bool _isShow)
        {
            ToolStrip = _toolStrip;
            Point = _point;
            IsShow = _isShow;
        }
    }

    public class LocationToolStripList : List<LocationToolStrip>
    {

        public IEnumerable<LocationToolStrip> Sort()
        {
            // Returns a new list ordered by X, then Y; the list itself keeps its order, and ties
            // keep insertion order.
            return (from p in this orderby p.Point.X, p.Point.Y select p).ToList();
        }
    }
    
}
