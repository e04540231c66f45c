/*
 * Holds one SV frequency entry: a slice count, a value and a per-bit mask listed least significant
 * bit first.
 */
namespace Melrevio.CZGLib.LZG2
{
    using System;
    using System.Collections.Generic;
    using Melrevio.CZGLib.LZG;

    [Serializable]
    public class LzgSVFrequency
        : LzgElement<LzgSVFrequencyList>
    {
        public int SliceCount { get; set; }

        public int Value { get; set; }

        public IEnumerable<bool> FrequencyMask { get; set; }
    }
}
