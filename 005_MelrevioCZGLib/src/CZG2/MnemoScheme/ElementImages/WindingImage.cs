/*
 * Draws four identical arcs stacked in one column.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    /* обмотка */
    [global::System.Serializable]
    public class WindingImage : SchemeElementImage
    {
        protected override System.Collections.Generic.IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // Each arc has a 12 by 12 box and sweeps 180 degrees starting from -90. The boxes
            // start at y 0, 12, 24 and 36, so neighbouring arcs meet and the column is 48 tall for
            // every state.
            yield return
                new PathShape(
                    new Figures.Arc(0, 0,  12, 12, -90, 180),
                    new Figures.Arc(0, 12, 12, 12, -90, 180),
                    new Figures.Arc(0, 24, 12, 12, -90, 180),
                    new Figures.Arc(0, 36, 12, 12, -90, 180)
                ) { StrokeThickness = 2 };
        }


        protected override Padding DefinePadding()
        {
            return new Padding(1);
        }
    }
}
