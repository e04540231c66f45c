/*
 * Ellipse figure of an element image. It stores its box in doubles, reports integer bounds, draws
 * by handing itself to the painter, and resizes by building a scaled copy.
 */
using System;
using System.Drawing;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures
{
    /// <summary>
    /// Эллипс, вписанный в прямоугольник (Left, Top, Width, Height)
    /// </summary>
    [Serializable]
    public class Ellipse : Figure
    {
        public double Left { get; private set; }
        public double Top { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }

        public override System.Drawing.Rectangle Bounds
        {
            // The cast truncates toward zero, so Left 10.7 and Width 5.9 give 10 and 5.
            get { return new System.Drawing.Rectangle((int)Left, (int)Top, (int)Width, (int)Height); }
        }

        public Ellipse(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public override void Paint(IFigurePainter painter)
        {
            // Passing this selects the painter overload for Ellipse.
            painter.Paint(this);
        }

        public override Figure GetResized(PointF resizeFactor)
        {
            // X values scale by resizeFactor.X and Y values by resizeFactor.Y; the original is
            // left unchanged, since its setters are private.
            return new Ellipse(Left * resizeFactor.X, Top * resizeFactor.Y, Width * resizeFactor.X, Height * resizeFactor.Y);
        }
    }
}
