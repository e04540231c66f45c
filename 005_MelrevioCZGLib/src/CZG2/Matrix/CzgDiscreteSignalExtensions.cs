using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Extension form of CzgDiscreteSignal.GetListStartedByType for matrix signal lists.
    /// </summary>
    public static class CzgDiscreteSignalExtensions
    {
        public static List<CzgImos2> GetListStartedByType(this IEnumerable<CzgImos2> imoses, CzgDiscreteSignalType type)
        {
            return CzgDiscreteSignal.GetListStartedByType(imoses, type);
        }
    }
}
