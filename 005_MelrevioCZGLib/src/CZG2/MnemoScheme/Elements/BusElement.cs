/*
 * Defines the bus scheme element, drawn with a BusImage and described by a localized resource
 * string.
 */
using System;
using System.ComponentModel;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Шина
    /// </summary>
    [Serializable]
    public class BusElement : SchemeElementWithImage
    {
        /// <summary>
        /// Длина шины
        /// </summary>
        public int Length
        {
            // Length has no storage of its own and reads and writes the base Width, so setting
            // Length to 120 sets Width to 120.
            get { return Width; }
            set { Width = value; }
        }

        public BusElement()
            : base(new BusImage())
        {
        }

        public override string Description
        {
            get { return Resources.BusElement; }
        }
    }
}
