/*
 * Yields two ellipses whose width and height arguments equal twice the radius, the second
 * differing only in a second argument equal to the radius.
 */
using System;
using System.Collections.Generic;

using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public class TwoWindings : Shape
  {
    private readonly double _windingRadius;

    public TwoWindings(double windingRadius)
    {   
      // Negative radii throw, while zero is accepted and gives ellipses with zero width and height
      // arguments.
      if(windingRadius < 0)  
        throw new ArgumentOutOfRangeException("windingRadius");

      _windingRadius = windingRadius;
    }

    protected override IEnumerable<Figure> DefineFigures()
    {
      double diametr = _windingRadius + _windingRadius;

      //r1
      yield return new Ellipse(0.0, 0.0, diametr, diametr);

      //r2
      yield return new Ellipse(0, _windingRadius, diametr, diametr);
    }
  }
}
