/*
 * Draws a named element box inset by 15 px of scale on each side, with the name above it, a nick
 * in the middle and an optional Ust line below. GetActualPos widens the bounds for the text.
 */
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using System.Windows;
using System.Windows.Media;

namespace Arm4.View
{
  class CommonElementViewModel : PrimitiveViewModel
  {
    protected string Name;
    protected string Nick;
    protected string Ust;

    public CommonElementViewModel(LogicSchemeElement element)
      : base(element)
    {
      Name = element.Name;
      string nick;
      if (element.Attributes.TryGetValue("ElementNick", out nick)) Nick = nick;
      // This inset is why Render centres text on the narrowed Size.
      Pos.X += 15 * element.ScaleX;
      Size.Width -= 30 * element.ScaleX;
    }

    public override void Render(DrawingContext dc, DrawTools tools)
    {
      if (!string.IsNullOrEmpty(Name))
      {
        // A changed name is drawn with the search-highlight brush.
        var ft = FText(Name, tools, SchemeElement.IsChangedName);
        dc.DrawText(ft, new Point(Size.Width/2 - ft.Width/2, -(ft.Height + 1)));
      }
      // The nick "A" is never drawn.
      if (!string.IsNullOrEmpty(Nick) && Nick != "A")
      {
        var ft = FText(Nick, tools);
        dc.DrawText(ft, new Point(Size.Width/2 - ft.Width/2, Size.Height/2 - ft.Height/2));
      }

      // Ust is protected and is not set here, so only a subclass can make this line appear.
      if (!string.IsNullOrEmpty(Ust))
      {
        var ft = FTextSmall(Ust, tools.OpacityPen, tools.Typeface);
        dc.DrawText(ft, new Point(Size.Width/2 - ft.Width/2, Size.Height));
      }
    }

    public override void GetActualPos(out Point pos, out Size size)
    {
      pos = Pos;
      size = Size;
      if (!string.IsNullOrEmpty(Name))
      {
        // The name width is estimated at 8 px per character and its height at 16 px, the line
        // height of the 12 px text.
        var nw = Name.Length*8;
        var nh = 16;
        var dx = nw > Size.Width ? (nw - Size.Width)/2 : 0;
        pos.X -= dx;
        pos.Y -= nh + 1;
        size.Width += dx;
        size.Height += nh + 1;
      }
      if (!string.IsNullOrEmpty(Ust))
      {
        // The 12 px covers the small Ust text drawn below the box.
        size.Height += 12;
      }
    }

  }
}
