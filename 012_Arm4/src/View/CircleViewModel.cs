/*
 * Draws a circle filling the element's box, centred at half its width and height.
 */
using System.Windows;
using System.Windows.Media;
using Arm4.Model;

namespace Arm4.View
{
  class CircleViewModel : PrimitiveViewModel
  {
    public CircleViewModel(LogicSchemeElement element) : base(element) { }

    #region Overrides of PrimitiveViewModel
    public override void Render(DrawingContext dc, DrawTools tools)
    {
      dc.DrawEllipse(tools.Brush, tools.Pen, new Point(Size.Width/2, Size.Height/2), Size.Width/2, Size.Height/2);
    }
    #endregion
  }
}
