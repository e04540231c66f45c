/*
 * Draws a breaker symbol from a fixed frame and a bar inside the square; the bar's direction
 * depends on the state index.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [global::System.Serializable]
    public class BreakerImage : SchemeElementImage
    {
        /// <summary>
        /// Passes 2 to the base constructor, and DefineShapes draws a bar only for state indexes 0
        /// and 1.
        /// </summary>
        public BreakerImage()
            : base(2)
        {
        }


        protected override Padding DefinePadding()
        {
            return new Padding(3, 0);
        }


        protected override System.Collections.Generic.IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return
                new PathShape(
                    new Figures.Line(9, 0, 9, 9),
                    new Figures.Rectangle(0, 9, 18, 18),
                    new Figures.Line(9, 27, 9, 36)
                ) { StrokeThickness = 2 };


            // The 18 by 18 square spans y 9..27, so its centre is (9,18). State 0 draws a
            // horizontal bar at x 3..15, and state 1 draws a vertical bar at y 12..24; each bar
            // reaches 6 units either side of the centre. Any other index shows the empty frame.
            if (stateIndex == 0 || stateIndex == 1)
            {
                yield return
                    new PathShape(
                            stateIndex == 0
                                 ? new Figures.Line(3, 18, 15, 18)
                                 : new Figures.Line(9, 12, 9, 24)
                        ) { StrokeThickness = 2 };
            }
        }
    }
}
