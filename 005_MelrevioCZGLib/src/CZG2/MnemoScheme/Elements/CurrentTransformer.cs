using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Трансформатор тока (один и более выводов для первичной цепи и две и более для вторичной цепи)
    /// </summary>
    [Serializable]
    public class CurrentTransformer : SchemeElementWithImage
    {
        /// <summary>
        /// Stateless image element; the picture comes from the current transformer image passed to
        /// the base constructor.
        /// </summary>
        public CurrentTransformer()
            : base(new CurrentTransformerImage())
        {
        }

        /// <summary>
        /// Localized display name taken from resources.
        /// </summary>
        public override string Description
        {
            get { return Resources.CurrentTransformer; }
        }
    }
}
