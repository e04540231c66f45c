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
    internal class CzgConfigSaveAlgorithm_4_2_0_0 : CzgConfigSaveAlgorithm_4_1_1_0
    {
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);
            GetCZGChecksSaveAlgorithm().Save(saver, czgConfig.Checks);
            GetSwitchListLoadAlgorithm().Save(saver, czgConfig.SwitchList);
            GetSwitchPhaseSaveAlgorithm().Save(saver, czgConfig.SwitchPhaseList);
        }

        protected virtual CZGChecksSaveAlgorithm_4_2_0_0 GetCZGChecksSaveAlgorithm()
        {
            return new CZGChecksSaveAlgorithm_4_2_0_0();
        }

        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_2_0_0();
        }

        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_2_0_0();
        }

        protected virtual CZGSwitchListSaveAlgorithm GetSwitchListLoadAlgorithm()
        {
            return new CzgSwitchListSaveAlgorithm_4_0_5_1();
        }

        protected virtual CZGSwitchPhaseSaveAlgorithm GetSwitchPhaseSaveAlgorithm()
        {
            return new CZGSwitchPhaseSaveAlgorithm_4_0_5_1();
        }
        protected override CZGVersionsSaveAlgorithm GetVersionsSaveAlgorithm()
        {
            return new CzgVersionsSaveAlgorithm_4_2_0_0();
        }

        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_2_0_0();
        }

        protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
        {
            return new CzgProtectsListSaveAlgorithm_4_2_0_0();
        }
    }
}
