/*
 * Defines the shunting reactor scheme element, drawn with a ShuntingReactorImage passed to the
 * image-based base class, with its localized name returned as Description.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Реактор
    /// </summary>
    [Serializable]
    public class ShuntingReactor : SchemeElementWithImage
    {
        public ShuntingReactor()
            : base(new ShuntingReactorImage())
        {
        }

        public override string Description
        {
            get { return Resources.ShuntingReactor; }
        }
    }
}
