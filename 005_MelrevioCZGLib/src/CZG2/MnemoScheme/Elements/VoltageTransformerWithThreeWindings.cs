/*
 * Defines the voltage transformer element with three windings per side: the constructor hands a
 * matching image to the image-based base class, and Description returns its localized name from
 * resources.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Трансформатор напряжения (по три обмотки на сторону)
    /// </summary>
    [Serializable]
    public class VoltageTransformerWithThreeWindings : SchemeElementWithImage
    {
        public VoltageTransformerWithThreeWindings()
            : base(new VoltageTransformerWithThreeWindingsImage())
        {
        }

        public override string Description
        {
            get { return Resources.VoltageTransformerWithThreeWindings; }
        }
    }
}
