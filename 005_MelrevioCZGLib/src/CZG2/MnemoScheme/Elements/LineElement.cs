/*
 * Defines the line scheme element, drawn with a LineImage and described by a localized resource
 * string.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Линия
    /// </summary>
    [Serializable]
    public class LineElement : SchemeElementWithImage
    {
        /// <summary>
        /// Задает длину линии
        /// </summary>
        public int Length
        {
            // Length maps onto Height, whereas BusElement maps it onto Width, so setting Length to
            // 80 sets Height to 80.
            get { return Height; }
            set { Height = value; }
        }

        public override string Description
        {
            get { return Resources.LineElement; }
        }
        public LineElement() : base(new LineImage()) { }
    }
}
