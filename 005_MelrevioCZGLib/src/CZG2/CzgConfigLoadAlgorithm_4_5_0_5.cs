/*
 * Inherits the whole build sequence of CzgConfigLoadAlgorithm_4_5_0_4 unchanged and only replaces
 * the loaders for the DspStates and SSFStates entries with _4_5_0_5 variants.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGLib.CZG2
{
    class CzgConfigLoadAlgorithm_4_5_0_5 : CzgConfigLoadAlgorithm_4_5_0_4
    {
        protected override CzgDspStatesLoadAlgorithm GetCzgDspStatesLoadAlgorithm()
        {
            return new CzgDspStatesLoadAlgorithm_4_5_0_5();
        }

        protected override CzgSSFStatesLoadAlgorithm GetCzgSSFStatesLoadAlgorithm()
        {
            return new CzgSsfStatesLoadAlgorithm_4_5_0_5();
        }
    }
}
