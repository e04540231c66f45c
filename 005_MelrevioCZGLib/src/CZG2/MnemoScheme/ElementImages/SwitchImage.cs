/*
 * Draws a two-state switch: a stem with a crossbar, a lever polyline whose start point depends on
 * the state, and a shape that sets the element's bounds.
 */
using System.Collections.Generic;
using System.Drawing;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    /// <summary>
    /// Изображение ключа.
    /// </summary>
    [System.Serializable]
    public class SwitchImage : SchemeElementImage
    {
        /// <summary>
        /// Two states make the base allocate two cache slots, and GetShapes builds each state's
        /// list on its first request.
        /// </summary>
        public SwitchImage() : base(2) { }

        protected override Padding DefinePadding()
        {
            return new Padding(2, 0);
        }

        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // Only state 0 starts the lever at (0, 9); any other index starts it at (5, 7),
            // including indexes past StateCount, which GetShapes accepts by growing its cache.
            yield return new PathShape(
                new Line(11, 0, 11, 9),                                                    // Линия вперед
                new Line(6, 9, 16, 9), 
                stateIndex == 0                                                            //    |   /
                    ? new PolyLine(new Point(0, 9), new Point(11, 24), new Point(11, 36))  //   \|  /
                    : new PolyLine(new Point(5, 7), new Point(11, 24), new Point(11, 36))) //         / 
                { StrokeThickness = 2 };
            
            yield return new BoundsShape(22, 36);                                                        // Устанавливает границы объекта
        }
    }
}
