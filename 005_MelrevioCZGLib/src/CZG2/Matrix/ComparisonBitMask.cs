/*
 * Finds the bit positions at which two integers differ and records, for each one, the old and new
 * bit as the strings "True" or "False". The constructor splits both values into bit lists with the
 * lowest bit first, and CompareList pads the shorter list with zeros. It then adds one entry per
 * differing position to ComparisonResultList, keyed by the bit index and in ascending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    public class ComparisonBitMask
    {
        public List<KeyValuePair<int, CZG.CZGParameter<string>>> ComparisonResultList { get; set; }

        string _addBit = "True";
        string _deleteBit = "False";

        public ComparisonBitMask(int oneVal, int twoVal)
        {
            ComparisonResultList = new List<KeyValuePair<int, CZG.CZGParameter<string>>>();

            List<int> oneList = GetBitList(oneVal).ToList();
            List<int> twoList = GetBitList(twoVal).ToList();

            CompareList(oneList, twoList);
        }

        private IEnumerable<int> GetBitList(int value)
        {
            var res = new List<int>();
            // The unchecked cast makes a negative value yield its 32-bit two's-complement pattern
            // (for example, -1 gives 32 ones); an int would fail the bits > 0 test at once and
            // give no bits. Zero gives an empty list, and 6 gives [0, 1, 1].
            uint bits = unchecked((uint)value);
            while (bits > 0)
            {
                res.Add((int)(bits % 2));
                bits /= 2;
            }

            return res;
        }

        private void CompareList(List<int> oneList, List<int> twoList)
        {            
            // Padding makes both lists the same length, so high bits set in only one value still
            // count as differences. For example, 5 gives [1,0,1] and 3 gives [1,1], padded to
            // [1,1,0], so there are differences at indices 1 and 2.
            if (oneList.Count > twoList.Count)
                    twoList.AddRange(new int[oneList.Count - twoList.Count]);
            else if (oneList.Count < twoList.Count)
                oneList.AddRange(new int[twoList.Count - oneList.Count]);

            var index = 0;
            while (index < oneList.Count)
            {
                if (oneList[index] != twoList[index])
                {
                    // The parameter is constructed from the second value's bit, and its Value is
                    // set to the first value's bit.
                    var val = new CZG.CZGParameter<string>(twoList[index] > 0 ? _addBit : _deleteBit)
                    {
                        Value = oneList[index] > 0 ? _addBit : _deleteBit
                    };
                    ComparisonResultList.Add(new KeyValuePair<int, CZG.CZGParameter<string>>(index, val));
                }
                index++;
            }
        }
    }
}
