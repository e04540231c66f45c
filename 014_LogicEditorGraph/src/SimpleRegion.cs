/*
 * Tracks a set of rectangles for hit-testing and bounds, always holding a RectangleF.Empty entry
 * as its first item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace LogicEditor.Graph
{
    public class SimpleRegion
    {
        private readonly List<RectangleF> _rectangles = new List<RectangleF>();

        public SimpleRegion()
        {
            MakeEmpty();
        }

        public void MakeEmpty()
        {
            _rectangles.Clear();
            _rectangles.Add(RectangleF.Empty);
        }

        public bool IsEmpty()
        {
            // The region counts as empty only when that Empty entry is all it holds.
            return _rectangles.Count == 1 &&
                  _rectangles.First().Equals(RectangleF.Empty);
        }

        public SimpleRegion Union(SimpleRegion r)
        {
            if (r == null || r.IsEmpty())
                return this;
            // The other region's own Empty entry is skipped by the duplicate check in
            // Union(RectangleF), since this list already holds one.
            r._rectangles.ForEach(x => Union(x));
            return this;
        }

        public SimpleRegion Union(RectangleF r)
        {
            // Only exact duplicates are dropped; overlapping rectangles are kept as separate
            // entries.
            if (_rectangles.Contains(r))
                return this;
            _rectangles.Add(new RectangleF(r.Left, r.Top, r.Width, r.Height));
            return this;
        }

        public RectangleF GetBounds(float offsetX = 0f, float offsetY = 0f)
        {
            if (_rectangles.Count == 1)
                return RectangleF.Empty;
            // Example: (0,0,10,10) and (5,20,10,5) give min X 0, min Y 0, width 15, height 25;
            // with offsets 2 and 3 the result is (-2,-3,15,25).
            var rects = _rectangles.Where(r => r != RectangleF.Empty);
            var minX = rects.Min(r => r.X);
            var minY = rects.Min(r => r.Y);
            var width = rects.Max(r => r.Right) - minX;
            var height = rects.Max(r => r.Bottom) - minY;

            return new RectangleF(minX - offsetX, minY - offsetY, width, height);
        }

        public bool IsVisible(int x, int y)
        {
            // The Empty entry has zero width, so it never contains a point.
            return _rectangles.Any(r => r.Contains(x, y));
        }

        public bool IsVisible(RectangleF rect)
        {
            return _rectangles.Any(r => r.IntersectsWith(rect));
        }
    }
}
