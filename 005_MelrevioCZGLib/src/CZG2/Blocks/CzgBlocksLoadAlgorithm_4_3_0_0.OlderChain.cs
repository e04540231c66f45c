using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм загрузки блоков из czg версии 4.3.0.0.  4.3.0.0
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_3_0_0 : CzgBlocksLoadAlgorithm
    {

    }
}
