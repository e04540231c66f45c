using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    [SupportedCZGVersions("4.0.3.0")]
    internal class CZGConfigLoadAlgorithm_4_0_3_0 : CZGConfigLoadAlgorithm_4_0_2_0
    {
        protected virtual CZGUserLoadAlgorithm GetUserLoadAlgorithm()
        {
            return new CZGUserLoadAlgorithm();
        }

        protected virtual CZGSwitchListLoadAlgorithm GetSwitchListLoadAlgorithms()
        {
            return new CZGSwitchListLoadAlgorithm();
        }

        protected virtual CZGSwitchPhaseLoadAlgorithm GetSwitchPhaseLoadAlgorithm()
        {
            return new CZGSwitchPhaseLoadAlgorithm();
        }

        protected override CZGProtectListLoadAlgorithm GetProtectListLoadAlgorithm()
        {
            return new CZGProtectListLoadAlgorithm_4_0_3_0();
        }

        protected override CZGBlockListLoadAlgorithm GetBlockListLoadAlgorithm()
        {
            return new CZGBlockListLoadAlgorithm_4_0_3_0();
        }

        protected virtual CzgProgramLiningsLoadAlgorithm GetProgramLiningsLoadAlgorithm()
        {
            return new CzgProgramLiningsLoadAlgorithm();
        }

        protected override void BuildConfigLoadAlogrithm(IETALReader loader, CZGConfig config)
        {
            // Switches are registered before switch phases, so phases load after the switches they
            // belong to.
            base.BuildConfigLoadAlogrithm(loader, config);
            AddLoadingComponent(config.User, GetUserLoadAlgorithm());
            AddLoadingComponent(config.SwitchList, GetSwitchListLoadAlgorithms());
            AddLoadingComponent(config.SwitchPhaseList, GetSwitchPhaseLoadAlgorithm());
            AddLoadingComponent(config.ProgramLinings, GetProgramLiningsLoadAlgorithm());
        }
    }
}
