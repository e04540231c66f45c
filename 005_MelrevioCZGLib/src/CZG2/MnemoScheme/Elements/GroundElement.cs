/*
 * Defines the grounding scheme element, drawn with a GroundImage passed to the image-based base
 * class, with its localized name returned as Description.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Заземление
    /// </summary>
    [Serializable]
    public class GroundElement : SchemeElementWithImage
    {
        public GroundElement()
            : base(new GroundImage())
        {
        }

        public override string Description
        {
            get { return Resources.GroundElement; }
        }
    }
}
