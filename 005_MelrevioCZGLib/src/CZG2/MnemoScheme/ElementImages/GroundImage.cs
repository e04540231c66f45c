/*
 * Draws the ground symbol as one path: a vertical stem and three horizontal bars, with no padding
 * override, so Bounds is just the shapes' extent.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    /// <summary>
    /// Изображение заземления
    /// </summary>
    [System.Serializable]
    public class GroundImage : SchemeElementImage
    {
        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // The bars at y 12, 15 and 18 are 20, 10 and 4 wide, each centred on the stem at x 10.
            yield return new PathShape(
                new Line(10, 0, 10, 12),
                new Line(0, 12, 20, 12),
                new Line(5, 15, 15, 15),
                new Line(8, 18, 12, 18))
                { StrokeThickness = 2 };
        }
    }
}
