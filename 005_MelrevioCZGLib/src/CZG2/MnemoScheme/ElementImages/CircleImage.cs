/*
 * Draws a circle that is stroked and filled, with uniform padding of 2, identical in every state.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class CircleImage : SchemeElementImage
    {

        protected override Padding DefinePadding()
        {
            // The constructor with a single argument is given 2, matching the stroke width used
            // below.
            return new Padding(2);
        }

        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // FillNeeded is true here, unlike the lamp image, so the 10 by 10 ellipse is filled in
            // every state.
            yield return new PathShape(new Ellipse(0, 0, 10, 10))
                             {
                                 StrokeThickness = 2,
                                 FillNeeded = true
                             };
        }
    }
}
