/*
 * Supplies a single TwoWindingsOLTC shape with a stroke width of 2 and padding of 2, whatever the
 * state index.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class CurrentTransformerWithTwoWindingsOLTCImage : SchemeElementImage
    {
        protected override Padding DefinePadding()
        {
            return new Padding(2);
        }

        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // All geometry comes from TwoWindingsOLTC; only the argument 12 and the stroke width
            // are chosen here.
            yield return new TwoWindingsOLTC(12){StrokeThickness=2};
        }
    }
}
