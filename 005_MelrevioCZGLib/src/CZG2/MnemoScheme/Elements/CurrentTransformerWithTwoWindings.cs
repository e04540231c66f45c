/*
 * Defines the current transformer element with two windings per side: the constructor hands a
 * matching image to the image-based base class, and Description returns its localized name from
 * resources.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Трансформатор тока (по две обмотки на сторону)
    /// </summary>
    [Serializable]
    public class CurrentTransformerWithTwoWindings : SchemeElementWithImage
    {
        public CurrentTransformerWithTwoWindings()
            : base(new CurrentTransformerWithTwoWindingsImage())
        {
        }

        public override string Description
        {
            get { return Resources.CurrentTransformerWithTwoWindings; }
        }
    }
}
