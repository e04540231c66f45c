/*
 * Wraps a caller-supplied sequence of figures as a shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public class PathShape : Shape
  {
    private readonly Figure[] _figures;


    public PathShape(IEnumerable<Figure> figures)
    {
      if (figures == null)
        throw new ArgumentNullException("figures");

      // Copying to an array fixes the figure set at construction, so later changes to the source
      // sequence do not reach the shape.
      _figures = figures.ToArray();
    }


    public PathShape(
      params Figure[] figures
      )
      : this((IEnumerable<Figure>) figures)
    {
    }


    protected override IEnumerable<Figure> DefineFigures()
    {
      return _figures;
    }
  }
}
