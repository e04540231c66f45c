/*
 * Yields the TwoWindings pair with a first argument of 7 instead of 0, followed by three lines.
 */
using System;
using System.Collections.Generic;

using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public class TwoWindingsOLTC : Shape
  {
    private readonly double _windingRadius;

    public TwoWindingsOLTC(double windingRadius)
    {   
      // Same check as TwoWindings: a negative radius throws and zero passes.
      if(windingRadius < 0)  
        throw new ArgumentOutOfRangeException("windingRadius");

      _windingRadius = windingRadius;
    }

    protected override IEnumerable<Figure> DefineFigures()
    {
      double diametr = _windingRadius + _windingRadius;

      //r1
      yield return new Ellipse(7.0, 0.0, diametr, diametr);

      //r2
      yield return new Ellipse(7.0, _windingRadius, diametr, diametr);

      // With radius 10 the lines receive (2, 15, 32, 5), (27, 5.5, 32, 5) and (28, 7.5, 32, 5), so
      // every line shares its final two arguments.
      yield return new Line(2, _windingRadius + 5, diametr + 12.0, 5.0);

      yield return new Line(diametr + 7.0, 5.5, diametr + 12.0, 5.0);
      yield return new Line(diametr + 8.0, 7.5, diametr + 12.0, 5.0);

    }
  }
}
