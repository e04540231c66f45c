/*
 * Defines the generator scheme element, drawn with a GeneratorImage passed to the image-based base
 * class, with its localized name returned as Description.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Генератор
    /// </summary>
    [Serializable]
    public class GeneratorElement : SchemeElementWithImage
    {
        public GeneratorElement()
            : base(new GeneratorImage())
        {
        }

        public override string Description
        {
            get { return Resources.GeneratorElement; }
        }
    }
}
