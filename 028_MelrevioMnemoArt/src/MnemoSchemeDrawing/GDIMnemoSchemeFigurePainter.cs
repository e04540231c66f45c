/*
 * Draws the primitive figures of one shape in black, using the stroke thickness and fill flag
 * fixed at construction. Ellipses and rectangles are filled when the flag is set and outlined
 * otherwise, while lines, polylines and arcs are always stroked. Pens come from a static cache
 * keyed by width that every instance shares.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using System.Drawing;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Rectangle = Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.Rectangle;

namespace Melrevio.MnemoArt.MnemoSchemeDrawing
{
    public class GDIMnemoSchemeFigurePainter : IFigurePainter
    {
        private readonly Graphics graphics;
        private readonly int strokeThickness;
        private readonly bool fillneeded;
        /// <summary>
        /// Holds one black pen per distinct width, created on the first request and reused for
        /// every later request with that width.
        /// </summary>
        static Dictionary<float, Pen> _penCache = new Dictionary<float, Pen>();

        public GDIMnemoSchemeFigurePainter(Graphics graphics, int strokeThickness, bool fillneeded)
        {
            this.graphics = graphics;
            this.strokeThickness = strokeThickness;
            this.fillneeded = fillneeded;
        }

        public void Paint(Figure figure)
        {
        }

        public void Paint(Ellipse ellipse)
        {
            if (fillneeded)
            {
                // The casts truncate coordinates toward zero, so fractional positions snap to
                // whole pixels.
                graphics.FillEllipse(Brushes.Black, (int)ellipse.Left, (int)ellipse.Top, (int)ellipse.Width, (int)ellipse.Height);
            }
            else
            {
                graphics.DrawEllipse(GetPen(strokeThickness), (int)ellipse.Left, (int)ellipse.Top, (int)ellipse.Width, (int)ellipse.Height);
            }
        }

        public void Paint(Line line)
        {
            graphics.DrawLine(GetPen(strokeThickness), (int)line.X1, (int)line.Y1, (int)line.X2, (int)line.Y2);
        }

        public void Paint(PolyLine polyLine)
        {
            graphics.DrawLines(GetPen(strokeThickness), polyLine.Points.Select(item => new Point(item.X, item.Y)).ToArray());
        }

        public void Paint(Rectangle rect)
        {
            if (fillneeded)
            {
                graphics.FillRectangle(Brushes.Black, (int)rect.Left, (int)rect.Top, (int)rect.Width, (int)rect.Height);
            }
            else
            {
                graphics.DrawRectangle(GetPen(strokeThickness), (int)rect.Left, (int)rect.Top, (int)rect.Width, (int)rect.Height);
            }
        }

        public void Paint(Rectangle figure, Size size)
        {
        }

        public void Paint(Arc arc)
        {
            graphics.DrawArc(GetPen(strokeThickness), (int)arc.Left, (int)arc.Top, (int)arc.Width, (int)arc.Height, (int)arc.StartAngle, (int)arc.SweepAngle);
        }

        public void Paint(UserFigure figure)
        {
            // The image is drawn at the origin of the current transform, which the element painter
            // has already shifted by the image padding and the shape offset.
            graphics.DrawImage(figure.UserImage, new Point(0, 0));
        }

        private static Pen GetPen(float penWidth)
        {
            Pen pen;
            // On a miss, the chained assignment creates the pen, stores it under its width and
            // leaves it in pen to be returned.
            if (!_penCache.TryGetValue(penWidth, out pen))
            {
                _penCache[penWidth] = pen = new Pen(Color.Black, penWidth);
            }
            return pen;
        }
    }
}
