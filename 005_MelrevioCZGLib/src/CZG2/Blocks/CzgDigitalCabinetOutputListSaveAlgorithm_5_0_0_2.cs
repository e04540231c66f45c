/*
 * Adds nothing to its base, so digital cabinet output lists are saved exactly as the inherited
 * saver writes them.
 */
using Melrevio.CZGLib.ETAL;
using NLog;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgDigitalCabinetOutputListSaveAlgorithm_5_0_0_2 : CzgDigitalCabinetOutputListSaveAlgorithm_4_5_0_9
    {
    }
}
