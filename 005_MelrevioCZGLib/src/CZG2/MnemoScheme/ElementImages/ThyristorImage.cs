/*
 * Draws one path made of a 30 by 48 box, a horizontal line across its middle, a closed triangle
 * and a vertical bar.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [global::System.Serializable]
    public class ThyristorImage : SchemeElementImage
    {
        protected override System.Collections.Generic.IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // The last point repeats (10,12) to close the triangle. Its tip at (20,24) touches the
            // bar at x 20, which spans y 12..36 like the triangle's base. Every state gets this
            // same path.
            yield return
                new PathShape(
                    new Figures.Rectangle(0, 0, 30, 48),
                    new Figures.Line(5, 24, 25, 24),
                    new Figures.PolyLine(
                        new System.Drawing.Point(10, 12),
                        new System.Drawing.Point(10, 36),
                        new System.Drawing.Point(20, 24),
                        new System.Drawing.Point(10, 12)
                    ),
                    new Figures.Line(20, 12, 20, 36)
                ) { StrokeThickness = 2 };
        }


    }
}
