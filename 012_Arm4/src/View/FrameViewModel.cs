/*
 * Draws a dashed frame with its name in a dashed tab at the top-right corner.
 */
using System.Windows;
using System.Windows.Media;
using Arm4.Model;

namespace Arm4.View
{
  class FrameViewModel : PrimitiveViewModel
  {
    public string Name { get; set; }
    public FrameViewModel(LogicSchemeElement element) : base(element)
    {
      Name = element.Name;
    }

    public override void Render(DrawingContext dc, DrawTools tools)
    {
      // The half-pixel offset keeps the 1-pixel dash on whole pixel rows.
      dc.DrawRectangle(null, tools.DashPen, new Rect(new Point(0.5, 0.5), Size));
      var ft = FText(Name, tools);
      dc.DrawText(ft, new Point(Size.Width - ft.Width - 4, 0));
      // The tab starts 3.5 px left of the text, which sits 4 px in from the right edge, and is 8
      // px wider than the text.
      dc.DrawRectangle(null, tools.DashPen, new Rect(new Point(Size.Width - ft.Width - 7.5, 0.5), new Size(ft.Width + 8, ft.Height)));
    }
  }
}
