/*
 * Draws an element from a fixed path of end leads and chevrons, a movable path of chevrons around
 * a 10 by 12 box, and a bounds shape. The state index only sets the movable path's offset, so
 * changing state slides it sideways while the fixed part stays put.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [global::System.Serializable]
    public class TruckImage : SchemeElementImage
    {
        /// <summary>
        /// Passes 3 to the base constructor, and DefineShapes treats indexes 0 and 2 apart from the
        /// rest.
        /// </summary>
        public TruckImage()
            : base(3)
        {
        }


        protected override Padding DefinePadding()
        {
            return new Padding(3);
        }


        protected override System.Collections.Generic.IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return
                new PathShape(
                    new Figures.Line(5, 0, 5, 2),
                    new Figures.PolyLine(
                        new System.Drawing.Point(0, 7),
                        new System.Drawing.Point(5, 2),
                        new System.Drawing.Point(10, 7)
                    ),
                    new Figures.PolyLine(
                        new System.Drawing.Point(0, 37),
                        new System.Drawing.Point(5, 42),
                        new System.Drawing.Point(10, 37)
                    ),
                    new Figures.Line(5, 42, 5, 44)
                ) { StrokeThickness = 2 };


            // With zero offset, this group shares the x = 5 axis with the fixed part, and its
            // chevron tips at y 6 and 38 sit just inside the fixed tips at y 2 and 42. States 0
            // and 2 shift it by (10,0) to x 10..20.
            yield return
                new PathShape(
                    new Figures.PolyLine(
                        new System.Drawing.Point(0, 11),
                        new System.Drawing.Point(5, 6),
                        new System.Drawing.Point(10, 11)
                    ),
                    new Figures.Line(5, 6, 5, 16),
                    new Figures.Rectangle(0, 16, 10, 12),
                    new Figures.Line(5, 28, 5, 38),
                    new Figures.PolyLine(
                        new System.Drawing.Point(0, 33),
                        new System.Drawing.Point(5, 38),
                        new System.Drawing.Point(10, 33)
                    )
                ) { StrokeThickness = 2, Offset = (stateIndex == 0 || stateIndex == 2) ? new System.Drawing.Point(10, 0) : new System.Drawing.Point(0, 0) };


            // A 20 by 44 box covers both positions: the fixed part spans x 0..10 and y 0..44, and
            // the shifted group reaches x 20.
            yield return
                new BoundsShape(
                    20,
                    44
                );
        }
    }
}
