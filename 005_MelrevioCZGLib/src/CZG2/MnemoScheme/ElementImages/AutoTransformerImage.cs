/*
 * Builds the auto-transformer symbol as a single path with a stroke width of 2. The state index
 * has no effect, so the image is the same in every state.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class AutoTransformerImage : SchemeElementImage
    {
        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // Two 30 by 30 ellipses start at y 7 and y 22, so they overlap by 15. The two short
            // lines are leads: one at y 22 from x 31 to 37, one at x 16 from y 52 to 59.
            yield return new PathShape(
                new Ellipse(1, 7, 30, 30), new Ellipse(1, 22, 30, 30), new Arc(1, 1, 30, 45, 270, 90),
                new Line(31, 22, 37, 22), new Line(16, 52, 16, 59))
                             {
                                StrokeThickness = 2
                             };
        }

    }
}
