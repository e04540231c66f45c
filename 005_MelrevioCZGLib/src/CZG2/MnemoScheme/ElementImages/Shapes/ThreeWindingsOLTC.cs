/*
 * Yields the same three ellipses as ThreeWindings, followed by three lines whose arguments are
 * derived from the radius.
 */
using System;
using System.Collections.Generic;

using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public class ThreeWindingsOLTC : Shape
  {
    private readonly double _windingRadius;

    public ThreeWindingsOLTC(double windingRadius)
    {
      _windingRadius = windingRadius;
    }

    protected override IEnumerable<Figure> DefineFigures()
    {
      double diametr = _windingRadius + _windingRadius;

      double cosine = 1.3*_windingRadius;
      double radians = Math.PI/3;

      double x = cosine*Math.Cos(radians);
      double y = cosine*Math.Sin(radians);

      yield return new Ellipse(x + 2, 2, diametr, diametr);
      yield return new Ellipse(2, y + 2, diametr, diametr);
      yield return new Ellipse(cosine + 2, y + 2, diametr, diametr);
      // With radius 10 the lines receive (2, 16, 42, 8), (37, 8, 42, 8) and (37, 10, 42, 8), so
      // all three share the same last pair of arguments.
      yield return new Line(2, _windingRadius + 6, diametr + 22.0, 8.0);
      yield return new Line(diametr + 17.0, 8.0, diametr + 22.0, 8.0);
      yield return new Line(diametr + 17.0, 10.0, diametr + 22.0, 8.0);

    }
  }
}
