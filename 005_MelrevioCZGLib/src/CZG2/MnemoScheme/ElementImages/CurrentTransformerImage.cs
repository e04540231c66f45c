/*
 * Describes its image as a single 16 by 16 ellipse, drawn with stroke thickness 1 inside a padding
 * of 1.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [global::System.Serializable]
    public class CurrentTransformerImage : SchemeElementImage
    {
        protected override Padding DefinePadding()
        {
            return new Padding(1);
        }


        /// <summary>
        /// stateIndex is not read, so every state draws the same circle.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return
                new PathShape(
                    new Figures.Ellipse(0, 0, 16, 16)
                ) { StrokeThickness = 1 };
        }
    }
}
