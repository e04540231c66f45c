/*
 * Draws a single-state three-winding figure with size argument 8 and a 2-unit stroke; GetBounds
 * adds the Padding(2) around the figure's extent.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class VoltageTransformerWithThreeWindingsImage : SchemeElementImage
    {
        protected override Padding DefinePadding()
        {
            return new Padding(2);
        }

        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {          
            // The stateIndex is unused, so whatever index is requested, the same figure is built
            // and cached.
            yield return new ThreeWindings(8) { StrokeThickness = 2 };
        }
    }
}
