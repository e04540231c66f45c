/*
 * Supplies a rectangle picture: for each state index it yields one path shape holding a single 20
 * by 20 rectangle figure at the origin with stroke thickness 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;
using Rectangle = Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures.Rectangle;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements.Images
{
    [Serializable]
    public class BorderlessRectangleImage : SchemeElementImage
    {
        /// <summary>
        /// stateIndex is not used, so every state draws the same shape.
        /// </summary>
        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return new PathShape(new Figure[]
            {
                new Rectangle(0, 0, 20, 20)
            }) { StrokeThickness = 2 };
        }

        /// <summary>
        /// The image asks for no padding on any side.
        /// </summary>
        protected override Padding DefinePadding()
        {
            return new Padding(0);
        }
    }
}
