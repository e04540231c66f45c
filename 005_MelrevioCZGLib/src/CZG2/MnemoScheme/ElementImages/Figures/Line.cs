/*
 * Straight segment figure of an element image, kept as two end points in doubles. It gives integer
 * bounds that enclose both ends, draws through the painter's Line overload and resizes into a new
 * segment.
 */
using System;
using System.Drawing;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures
{
    /// <summary>
    /// Отрезок от точки (X1, Y1) до точки (X2, Y2)
    /// </summary>
    [Serializable]
    public class Line : Figure
    {
        public double X1 { get; private set; }
        public double Y1 { get; private set; }
        public double X2 { get; private set; }
        public double Y2 { get; private set; }

        public override System.Drawing.Rectangle Bounds
        {
            get
            {
                // Min and Max make the box independent of point order: (10, 20)-(4, 5) gives left
                // 4, top 5, width 6, height 15. A horizontal segment gets height 0. Each value is
                // truncated to int.
                var left = Math.Min(X1, X2);
                var top = Math.Min(Y1, Y2);
                return new System.Drawing.Rectangle((int)left, (int)top, (int)(Math.Max(X1, X2) - left), (int)(Math.Max(Y1, Y2) - top));
            }
        }

        public Line(double x1, double y1, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        public override void Paint(IFigurePainter painter)
        {
            painter.Paint(this);
        }

        public override Figure GetResized(PointF resizeFactor)
        {
            // Each coordinate scales on its own axis; the original segment is left unchanged.
            return new Line(X1 * resizeFactor.X, Y1 * resizeFactor.Y, X2 * resizeFactor.X, Y2 * resizeFactor.Y);
        }
    }
}
