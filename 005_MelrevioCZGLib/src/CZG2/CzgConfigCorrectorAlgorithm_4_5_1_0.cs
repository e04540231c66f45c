/*
 * Skips the inherited supply-and-control block circuit correction when that block has programmed
 * input support enabled.
 */
namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigCorrectorAlgorithm_4_5_1_0 : CzgConfigCorrectorAlgorithm_4_5_0_9
    {
        protected override void CorrectSupplyAndControlBlockCircuits(CzgConfig2 czgConfig)
        {
            // Without a block list or a supply-and-control block, neither the check nor the base
            // correction runs.
            if (czgConfig.BlockList == null || czgConfig.BlockList.SupplyAndControlBlock == null)
                return;

                if (!czgConfig.BlockList.SupplyAndControlBlock.ProgrammedInputSupport)
                    base.CorrectSupplyAndControlBlockCircuits(czgConfig);
        }
    }
}
