/*
 * Describes an arrow as one stroked path with a stroke width of 2. The state index is ignored, so
 * every state looks the same.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class ArrowElement : SchemeElementImage
    {
        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // Shaft from (5,0) to (5,12), a 10-wide base at y 12, and two sides that meet at
            // (5,20) to close the head.
            yield return new PathShape(
                new Line(5, 0, 5, 12),
                new Line(0, 12, 10, 12),
                new Line(0, 12, 5, 20), new Line(10, 12, 5, 20))
                             {
                                StrokeThickness = 2
                             };
        }

    }
}
