/*
 * Draws a lamp as an 8 by 8 ellipse with a 1-wide stroke and padding of 1. The state index selects
 * between the filled and the outlined look, and the constructor passes 2 to the base class.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class LampElementImage : SchemeElementImage
    {
        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // (stateIndex % 2) > 0 is true for 1, 3, 5, so the lamp is filled, and false for 0, 2.
            // A negative odd index gives -1, so it stays unfilled.
            yield return new PathShape(new Ellipse(0, 0, 8, 8))
                             {
                                 StrokeThickness = 1,
                                 FillNeeded = (stateIndex % 2) > 0
                             };
        }

        protected override Padding DefinePadding()
        {
            return new Padding(1);
        }

        public LampElementImage()
            : base(2)
        {
        }
    }
}
