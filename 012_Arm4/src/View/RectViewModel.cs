/*
 * Draws a rectangle outline on half-pixel edges, using the search-highlight pen when FoundState is
 * set.
 */
using System.Windows;
using System.Windows.Media;
using Arm4.Model;

namespace Arm4.View
{
  class RectViewModel : PrimitiveViewModel
  {
    public RectViewModel(LogicSchemeElement element) : base(element) { }

    public override void Render(DrawingContext dc, DrawTools tools)
    {
      dc.DrawRectangle(null, FoundState ? tools.FoundPen : tools.Pen, new Rect(new Point(0.5, 0.5), Size));
    }
  }
}
