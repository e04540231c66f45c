/*
 * Defines the autotransformer scheme element, which draws with an AutoTransformerImage handed to
 * the image-based base class and reports its localized name as Description.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Автотрансформатор
    /// </summary>
    [Serializable]
    public class AutoTransformer : SchemeElementWithImage
    {
        public AutoTransformer()
            : base(new AutoTransformerImage())
        {
        }

        public override string Description
        {
            get { return Resources.AutoTransformer; }
        }
    }
}
