using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsSaveAlgorithm_5_0_0_2 : CzgLogicElementsSaveAlgorithm_4_5_0_9
    {
    }
}
