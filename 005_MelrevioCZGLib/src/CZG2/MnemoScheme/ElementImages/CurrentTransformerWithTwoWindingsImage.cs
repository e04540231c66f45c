/*
 * Draws a fixed two-winding figure with size argument 12 and a 2-unit stroke, surrounded by
 * padding, for a single-state element image.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class CurrentTransformerWithTwoWindingsImage : SchemeElementImage
    {
        protected override Padding DefinePadding()
        {
            return new Padding(2);
        }

        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        { 
            // The stateIndex is ignored, so every state gets the same figure, and GetShapes caches
            // the list after its first call.
            yield return new TwoWindings(12) { StrokeThickness = 2 };
        }
    }
}
