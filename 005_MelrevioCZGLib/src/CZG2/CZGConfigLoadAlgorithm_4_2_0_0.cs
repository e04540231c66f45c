using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CZGConfigLoadAlgorithm_4_2_0_0 : CZGConfigLoadAlgorithm_4_1_1_0
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            base.BuildConfigLoadAlogrithm(reader, config);
            AddLoadingComponent(config.Checks, GetCZGChecksLoadAlgorithm());
            AddLoadingComponent(config.SwitchList, GetSwitchListLoadAlgorithm());
            AddLoadingComponent(config.SwitchPhaseList, GetSwitchPhaseLoadAlgorithm());
        }

        protected virtual CZGChecksLoadAlgorithm_4_2_0_0 GetCZGChecksLoadAlgorithm()
        {
            return new CZGChecksLoadAlgorithm_4_2_0_0();
        }

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_2_0_0();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_2_0_0();
        }

        protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
        {
            return new CzgProtectsListLoadAlgorithm_4_2_0_0();
        }

        protected virtual CZGSwitchListLoadAlgorithm GetSwitchListLoadAlgorithm()
        {
            return new CzgSwitchListLoadAlgorithm_4_0_5_1();
        }

        protected virtual CZGSwitchPhaseLoadAlgorithm GetSwitchPhaseLoadAlgorithm()
        {
            return new CZGSwitchPhaseLoadAlgorithm_4_2_0_0();
        }

        protected override CZGVersionsLoadAlgorithm GetVersionsLoadAlgorithm()
        {
            return new CzgVersionsLoadAlgorithm_4_2_0_0();
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_2_0_0();
        }
    }
}
