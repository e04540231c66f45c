/*
 * Adds nothing to its base, so cabinet digital output lists load exactly as the inherited loader
 * loads them.
 */
using Melrevio.CZGLib.ETAL;
using NLog;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgCabinetDigitalOutputListLoadAlgorithm_5_0_0_2 : CzgCabinetDigitalOutputListLoadAlgorithm_4_5_0_9
    {
    }
}
