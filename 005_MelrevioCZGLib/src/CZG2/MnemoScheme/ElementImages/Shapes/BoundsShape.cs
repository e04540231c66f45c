/*
 * Builds a shape from one rectangle figure with arguments 0, 0, width and height, drawn with zero
 * stroke thickness.
 */
using System;
using System.Collections.Generic;

using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public class BoundsShape : Shape
  {
    private readonly Rectangle boundsFigure;


    public BoundsShape(double width, double height)
    {
      boundsFigure = new Rectangle(0, 0, width, height);
      // This overrides the stroke of 1 that the base constructor sets.
      StrokeThickness = 0;
    }


    protected override IEnumerable<Figure> DefineFigures()
    {
      // The same figure instance is yielded on every enumeration.
      yield return boundsFigure;
    }
  }
}
