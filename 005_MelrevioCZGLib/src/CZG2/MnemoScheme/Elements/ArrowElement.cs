/*
 * Declares a serializable scheme element whose picture comes from the image-library ArrowElement
 * and whose description is the ArrowElement resource string.
 */
using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class ArrowElement : SchemeElementWithImage
    {
        public ArrowElement()
            : base(new ElementImages.ArrowElement()) 
        { }

        public override string Description => Resources.ArrowElement;
    }
}
