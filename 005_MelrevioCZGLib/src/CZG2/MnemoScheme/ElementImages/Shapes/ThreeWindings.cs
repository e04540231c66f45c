/*
 * Yields three ellipses whose width and height arguments both equal twice the radius, with
 * position arguments built from a 60-degree step of 1.3 radii plus a margin of 2.
 */
using System;
using System.Collections.Generic;

using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public class ThreeWindings : Shape
  {
    private readonly double _windingRadius;

    public ThreeWindings(double windingRadius)
    {
      _windingRadius = windingRadius;
    }

    protected override IEnumerable<Figure> DefineFigures()
    {
      double diametr = _windingRadius + _windingRadius;

      double cosine = 1.3*_windingRadius;
      double radians = Math.PI/3;

      // With radius 10: cosine is 13, x is 6.5 and y is about 11.26, so the ellipses get position
      // arguments (8.5, 2), (2, 13.26) and (15, 13.26).
      double x = cosine*Math.Cos(radians);
      double y = cosine*Math.Sin(radians);

      yield return new Ellipse(x + 2, 2, diametr, diametr);
      yield return new Ellipse(2, y + 2, diametr, diametr);
      yield return new Ellipse(cosine + 2, y + 2, diametr, diametr);
    }
  }
}
