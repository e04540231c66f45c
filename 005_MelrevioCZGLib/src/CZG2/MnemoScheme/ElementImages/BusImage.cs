using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [System.Serializable]
    public class BusImage : SchemeElementImage
    {
        protected override Padding DefinePadding()
        {
            // Only the second and fourth padding values are non-zero (10 each), because the line
            // itself has no height of its own.
            return new Padding(0, 10, 0, 10);
        }

        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return new PathShape(new Line(0, 0, 20, 0)){StrokeThickness = 4};
        }
    }
}
