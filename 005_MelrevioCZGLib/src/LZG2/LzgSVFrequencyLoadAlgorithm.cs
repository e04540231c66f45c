/*
 * Loads LzgSVFrequencyList from its section, keys 1 to the element count. Parameter 2 is a
 * hexadecimal mask string, and parameters 0 and 1 give the slice count and value. IntToBinaryList
 * turns the mask into a list of bits.
 */
namespace Melrevio.CZGLib.LZG2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.LZG;

    public class LzgSVFrequencyLoadAlgorithm
        : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgSVFrequencyList)component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgSVFrequencyList svFrequencyList)
        {
            var elementKey = svFrequencyList.ComponentName;
            var count = lzgReader.GetElementsCount(elementKey);

            foreach (var i in Enumerable.Range(1, count))
            {
                var mask = lzgReader.ReadElementParameterAsString(elementKey, i, 2, string.Empty);

                // Elements with an empty or missing mask are skipped, so the list can hold fewer
                // entries than the section has elements.
                if (string.IsNullOrEmpty(mask))
                {
                    continue;
                }

                // Convert.ToInt32 with base 16 parses hex text, for example "0D" gives 13, and
                // throws FormatException on text that is not hex.
                var intMask = Convert.ToInt32(mask, 16);
                var lzgFrequency = new LzgSVFrequency
                {
                    SliceCount = lzgReader.ReadElementParameterAsInt(elementKey, i, 0, 0),
                    Value = lzgReader.ReadElementParameterAsInt(elementKey, i, 1, 0),
                    FrequencyMask = IntToBinaryList(intMask)
                };

                svFrequencyList.Add(lzgFrequency);
            }
        }

        private IEnumerable<bool> IntToBinaryList(int val)
        {
            // Bits run from bit 0 up to the highest set bit. For example, 13 (binary 1101) gives
            // true, false, true, true, and 0 gives a single false because its binary string is
            // "0".
            var len = Convert.ToString(val, 2).Length;

            var ret = (from a in Enumerable.Range(0, 32).Where(x => x < len)
                       select (val >> a & 1) == 1).ToList();

            return ret;
        }
    }
}
