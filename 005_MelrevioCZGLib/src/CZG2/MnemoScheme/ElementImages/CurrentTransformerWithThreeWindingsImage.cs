/*
 * Describes its image as one ThreeWindings shape, built with 12 and drawn with stroke thickness 2,
 * padded by 2.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [global::System.Serializable]
    public class CurrentTransformerWithThreeWindingsImage : SchemeElementImage
    {
        protected override Padding DefinePadding()
        {
            return new Padding(2);
        }


        /// <summary>
        /// Nothing here branches on stateIndex, so each state yields the same shape.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return
                new ThreeWindings(12)
                {
                    StrokeThickness = 2
                };
        }
    }
}
