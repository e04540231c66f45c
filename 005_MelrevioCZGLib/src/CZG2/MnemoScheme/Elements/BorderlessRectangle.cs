/*
 * Defines two elements that differ only in the image handed to the image-based base class. Size
 * defaults, fitting and drawing all come from that base.
 */
using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements.Images;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class BorderlessRectangle : SchemeElementWithImage
    {
        public BorderlessRectangle()
            : base(new BorderlessRectangleImage())
        {
        }
    }

    [Serializable]
    public class BorderlessBlackRectangle : SchemeElementWithImage
    {
        public BorderlessBlackRectangle()
            : base(new BlackRectangleImage())
        {
        }
    }
}
