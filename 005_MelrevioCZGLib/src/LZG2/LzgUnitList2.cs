/*
 * Unit list for the second configuration format, whose unit keys are 1-based decimal strings.
 */
using System;
using System.Globalization;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgUnitList2 : Melrevio.CZGLib.LZG.Units.LZGUnitList
    {
        public LzgUnitList2(LzgConfig2 owner)
            : base(owner)
        {
        }

        public override string GetUnitKey(int unitIndex)
        {
            // int.MaxValue is rejected because adding 1 would overflow. Index 0 gives key "1" and
            // index 4 gives "5".
            if (unitIndex < 0 || unitIndex == int.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(unitIndex));

            return (unitIndex + 1).ToString(CultureInfo.InvariantCulture);
        }
    }
}
