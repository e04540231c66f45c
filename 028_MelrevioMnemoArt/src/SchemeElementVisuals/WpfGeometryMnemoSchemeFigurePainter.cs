/*
 * Turns scheme figures into WPF geometry by appending them to a PathGeometry supplied through the
 * constructor. The ellipse, line, polyline, rectangle and arc overloads each add one or more
 * geometries to that shared path. Repeated calls therefore accumulate into a single outline that
 * the caller draws.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using System;
using System.Windows.Media;
using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class WpfGeometryMnemoSchemeFigurePainter : IFigurePainter
    {
        /// <summary>
        /// The geometry comes from the constructor, and this class only adds to it and never clears
        /// it.
        /// </summary>
        private readonly PathGeometry pathGeometry;

        public WpfGeometryMnemoSchemeFigurePainter(PathGeometry pathGeometry)
        {
            this.pathGeometry = pathGeometry;
        }
        
        public void Paint(Figure figure)
        {
        }

        /// <summary>
        /// Рисует эллипс.
        /// </summary>
        /// <param name="ellipse">Эллипс.</param>
        public void Paint(Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.Ellipse ellipse)
        {
            pathGeometry.AddGeometry(new EllipseGeometry(new System.Windows.Rect(ellipse.Left, ellipse.Top, ellipse.Width, ellipse.Height)));
        }

        /// <summary>
        /// Рисует линию.
        /// </summary>
        /// <param name="line">Линия.</param>
        public void Paint(Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.Line line)
        {
            pathGeometry.AddGeometry(new System.Windows.Media.LineGeometry(new System.Windows.Point(line.X1, line.Y1), new System.Windows.Point(line.X2, line.Y2)));
        }

        /// <summary>
        /// Рисует ломаную: отрезок между каждыми двумя соседними точками.
        /// </summary>
        /// <param name="polyLine">Ломаная.</param>
        public void Paint(Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.PolyLine polyLine)
        {
            // Fewer than two points add nothing, and three points add two segments.
            for (int i = 1; i < polyLine.Points.Count; i++)
                pathGeometry.AddGeometry(new System.Windows.Media.LineGeometry(new System.Windows.Point(polyLine.Points[i - 1].X, polyLine.Points[i - 1].Y), new System.Windows.Point(polyLine.Points[i].X, polyLine.Points[i].Y)));
        }

        /// <summary>
        /// Рисует прямоугольник.
        /// </summary>
        /// <param name="rectangle">Прямоугольник.</param>
        public void Paint(Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.Rectangle rectangle)
        {
            pathGeometry.AddGeometry(new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height)));            
        }

        /// <summary>
        /// Рисует прямоугольник.
        /// </summary>
        /// <param name="rectangle">Прямоугольник.</param>
        public void Paint(Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.Rectangle rectangle, System.Drawing.Size size)
        {
            // The given size replaces the rectangle's own width and height; only Left and Top are
            // taken from the rectangle.
            pathGeometry.AddGeometry(new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(rectangle.Left, rectangle.Top, size.Width, size.Height)));
        }

        /// <summary>
        /// Рисует дугу.
        /// </summary>
        /// <param name="figure">Дуга.</param>
        public void Paint(Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.Arc figure)
        {
            // Degrees are negated on conversion to radians, and together with the minus before the
            // sine below this measures angles clockwise from the positive x axis on the y-down
            // screen, so 90 degrees lands at the bottom.
            var startAngle = -figure.StartAngle / 180 * Math.PI;
            var endAngle = -(figure.StartAngle + figure.SweepAngle) / 180 * Math.PI;

            // центр дуги
            var cx = figure.Width * 0.5;
            // cx and cy are half the bounding size and serve both as the offset to the centre and
            // as the ellipse radii.
            var cy = figure.Height * 0.5;

            // Example: Left 0, Top 0, size 100×50, StartAngle 0 and SweepAngle 90 give a start
            // point of (100,25) and an end point of (50,50).
            var start = new System.Windows.Point(figure.Left + cx + cx * Math.Cos(startAngle), figure.Top + cy - cy * Math.Sin(startAngle));
            var end = new System.Windows.Point(figure.Left + cx + cx * Math.Cos(endAngle), figure.Top + cy - cy * Math.Sin(endAngle));

            // Sweeps above 180 degrees need the large-arc flag, because two different arcs join
            // the same end points.
            var isLargeArc = figure.SweepAngle > 180;

            // The arc is drawn clockwise from start to end as an open, stroked figure, with no
            // rotation of its ellipse.
            pathGeometry.AddGeometry(new PathGeometry(new PathFigure[]
            {
                new PathFigure(start, new PathSegment[]
                {
                    new ArcSegment(end, new Size(cx, cy), 0, isLargeArc, SweepDirection.Clockwise, true)
                }, false)
            }));
        }

        /// <summary>
        /// Рисует пользовательскую фигуру.
        /// </summary>
        /// <param name="figure">Пользовательская фигура.</param>
        public void Paint(Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.UserFigure figure)
        {
        }
    }
}
