/*
 * Adds no members, so loading behaves exactly as in 4_1_0_9.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.CalcMeasuring
{
    internal class LZGCalcMeasuringFuncListLoadAlgorithm_5_0_0_2 : LZGCalcMeasuringFuncListLoadAlgorithm_4_1_0_9
    {
    }
}
