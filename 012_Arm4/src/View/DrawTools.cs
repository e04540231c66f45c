/*
 * Holds the pens, brush and typeface passed to every Render. Only FoundPen (blue, 2 px) has a
 * default; the rest must be set before drawing.
 */
using System.Windows.Media;

namespace Arm4.View
{
  class DrawTools
  {
    public Typeface Typeface;
    public Pen Pen;
    public Brush Brush;
    public Pen OpacityPen;
    public Pen ThinPen;
    public Pen DashPen;
    public Pen RedPen;
    public Pen GreenPen;
    public Pen BluePen;
    public Pen MagentaPen;
    public Pen RedDashPen;
    public Pen GrayPen;
    public Pen FoundPen = new Pen(new SolidColorBrush(Colors.Blue), 2);
  }
}
