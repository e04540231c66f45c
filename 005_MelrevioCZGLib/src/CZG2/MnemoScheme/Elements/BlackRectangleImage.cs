/*
 * Yields one shape for every state index: a filled 20 by 20 rectangle path with stroke thickness
 * 2, so this image looks the same in every state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class BlackRectangleImage : ElementImages.SchemeElementImage
    {
        protected override IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return new PathShape(new ElementImages.Figures.Rectangle(0, 0, 20, 20))
            {
                StrokeThickness = 2,
                FillNeeded = true,
            };
        }
    }
}
