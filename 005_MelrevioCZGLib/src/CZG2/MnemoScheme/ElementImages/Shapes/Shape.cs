/*
 * Subclasses supply figures through DefineFigures, Bounds unions their boxes and shifts the union
 * by Offset, and GetResized wraps a shape in a ResizedShape that scales figures on demand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;

using Rectangle = System.Drawing.Rectangle;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public abstract class Shape
  {
    public IEnumerable<Figure> Figures
    {
      // DefineFigures runs anew on every read, so iterator-based subclasses build fresh figures
      // each time, and Bounds reads this several times.
      get { return DefineFigures(); }
    }


    public int StrokeThickness { get; set; }
    public bool FillNeeded { get; set; }

    public Point Offset { get; set; }
    public Rectangle Bounds
    {
      get
      {
        if (!Figures.Any())
          return Rectangle.Empty;

        Rectangle[] rectangles = Figures.Select(item => item.Bounds).ToArray();

        int left = rectangles.Select(item => item.X).Min();
        int top = rectangles.Select(item => item.Y).Min();

        int right = rectangles.Select(item => item.Right).Max();
        int bottom = rectangles.Select(item => item.Bottom).Max();

        // Example: boxes (0,0,20,20) and (0,10,20,20) give LTRB 0,0,20,30, and an Offset of (5,5)
        // moves the result to X 5, Y 5, size 20 by 30.
        var result = Rectangle.FromLTRB(left, top, right, bottom);
        result.Offset(Offset);
        return result;
      }
    }


    protected Shape()
    {
      StrokeThickness = 1;
      FillNeeded = false;
    }


    public Shape GetResized(PointF resizeFactor)
    {
      return new ResizedShape(this, resizeFactor);
    }


    protected virtual IEnumerable<Figure> DefineFigures()
    {
      yield break;
    }
  }


  [Serializable]
  internal class ResizedShape : Shape
  {
    private readonly Shape _originalShape;
    private readonly PointF _resizeFactor;


    public ResizedShape(Shape originalShape, PointF resizeFactor)
    {
      if (originalShape == null)
        throw new ArgumentNullException("originalShape");

      _originalShape = originalShape;
      _resizeFactor = resizeFactor;

      StrokeThickness = originalShape.StrokeThickness;
      FillNeeded = originalShape.FillNeeded;

      // Offset is scaled and then rounded, so (3,4) with factor (1.3,1.3) becomes (3.9,5.2) and
      // then (4,5).
      Offset = Point.Round(new PointF(originalShape.Offset.X*resizeFactor.X, originalShape.Offset.Y*resizeFactor.Y));
    }


    protected override IEnumerable<Figure> DefineFigures()
    {
      // Scaling is lazy, and resizing a ResizedShape wraps it again, so the figure factors
      // multiply.
      return _originalShape.Figures.Select(x => x.GetResized(_resizeFactor));
    }
  }
}
