using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм загрузки настроек цз, v2, v.4.3.0.1
    /// </summary>
    internal class CZGConfigLoadAlgorithm_4_3_0_1 : CZGConfigLoadAlgorithm_4_3_0_0
    {
        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_3_0_1();
        }
    }
}
