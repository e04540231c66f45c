using System;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLimitString : LzgLimitBase
    {
        /// <summary>
        /// Tells whether Cyrillic letters and digits may be used in the string.
        /// </summary>
        public bool AllowUseRusChars { get; set; }
        public bool AllowUseDigits { get; set; }
    }
}
