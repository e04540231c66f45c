/*
 * Overrides the inherited imos setup so imoses are loaded from LZG with the flag true instead of
 * eight generated rows.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigInitializationAlgorithm_5_0_0_3 : CzgConfigInitializationAlgorithm_5_0_0_1
    {
        public override void InitializeImos(CzgConfig2 czgConfig)
        {
            czgConfig.LoadImosFromLzg(true);
        }
    }
}
