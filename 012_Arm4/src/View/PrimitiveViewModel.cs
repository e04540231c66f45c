/*
 * The base for every scheme primitive. The constructor turns an element's parent-relative, scaled
 * layout into an absolute position and size. Subclasses draw in local coordinates from Pos through
 * Render and can report enlarged bounds through GetActualPos. The helpers build 12 px or 11 px
 * text and fit a geometry to Size.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace Arm4.View
{
  abstract class PrimitiveViewModel : ViewModelBase
  {
    public Point Pos;
    public Size Size;
    public Size SizeProperty
    {
      get { return Size; }
    }
    public double Left
    {
      get { return Pos.X; }
    }
    public double Top
    {
      get { return Pos.Y; }
    }

    public LogicSchemeElement SchemeElement { get; private set; }

    private bool _foundState;
    public bool FoundState
    {
      get { return _foundState; }
      set
      {
         _foundState = value;
         // Raised so bound views redraw; Render in subclasses reads this to pick the highlight
         // pen.
         OnPropertyChanged("FoundState");
      }
    }

    protected PrimitiveViewModel(LogicSchemeElement element)
    {
      // With a null element, Pos, Size and SchemeElement keep their defaults.
      if (element == null) return;
      SchemeElement = element;
      // Subscheme elements inside a UserLogicalElement keep their own coordinates. Others add a
      // rounded, scaled offset to the parent's position: parent (100,50), offset (10,20) and scale
      // 1.5 give (115,80).
      if (element.Subscheme && element.Parent.Type == "UserLogicalElement")
        Pos = new Point(element.PosX, element.PosY);
      else
        Pos = new Point(element.Parent.PosX + Math.Round(element.PosX * element.Parent.ScaleX),
                      element.Parent.PosY + Math.Round(element.PosY * element.Parent.ScaleY));

      // The size uses the element's own scale, not the parent's.
      Size = new Size(Math.Round(element.Width*element.ScaleX), Math.Round(element. Height*element.ScaleY));
    }
    
    protected FormattedText FText(string text, Pen pen, Typeface typeface)
    {
      return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 12, pen.Brush);
    }

    protected FormattedText FTextSmall(string text, Pen pen, Typeface typeface)
    {
      return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 11, pen.Brush);
    }

    protected FormattedText FText(string text, DrawTools tools, bool changed = false)
    {
      // A changed text takes the search-highlight brush instead of the plain pen's brush.
      return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, tools.Typeface, 12, changed ? tools.FoundPen.Brush : tools.Pen.Brush);
    }

    protected FormattedText FTextSmall(string text, DrawTools tools, bool changed = false)
    {
      return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, tools.Typeface, 11, changed ? tools.FoundPen.Brush : tools.Pen.Brush);
    }

    public Geometry TransformGeometry(Geometry source, double angle = 0)
    {
      // The source is cloned so it isn't changed. The clone is scaled from its bounds to Size
      // (bounds 10x5 into 40x20 gives 4 by 4), then rotated about the centre only when the angle
      // exceeds 0.0001.
      var geometry = source.Clone();
      var tg = new TransformGroup();
      tg.Children.Add(new ScaleTransform(Size.Width / geometry.Bounds.Width, Size.Height / geometry.Bounds.Height));
      if (Math.Abs(angle) > 0.0001)
        tg.Children.Add(new RotateTransform(angle, Size.Width/2, Size.Height/2));

      geometry.Transform = tg;
      return geometry;
    }

    public virtual void GetActualPos(out Point pos, out Size size)
    {
      pos = Pos;
      size = Size;
    }


    public abstract void Render(DrawingContext dc, DrawTools tools);
  }
}
