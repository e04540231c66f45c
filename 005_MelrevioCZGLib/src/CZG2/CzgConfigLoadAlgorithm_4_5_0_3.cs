/*
 * Extends CzgConfigLoadAlgorithm_4_5_0_2. The build step keeps the whole inherited registration
 * sequence and appends user data and Iec103 slave loaders at its end. Most other members override
 * inherited factory getters. Wherever the inherited build asks for a matrix, block, protect,
 * chain, logic, client, network, DSP-state, SSF-state or other listed loader, it receives a
 * _4_5_0_3 variant instead.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgConfigLoadAlgorithm_4_5_0_3 : CzgConfigLoadAlgorithm_4_5_0_2
    {
        /// <summary>
        /// Calling base first keeps every earlier registration in place. UserData and Iec103Slaves
        /// then come after Network, which is the last entry the base adds.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {            
            base.BuildConfigLoadAlogrithm(reader, config);
            AddLoadingComponent(config.UserData, GetCzgUserDataLoadAlgorithm());
            AddLoadingComponent(config.Iec103Slaves, GetIec103SlavesLoadAlgorithm());
        }

        /// <summary>
        /// New virtual hook. CzgConfigLoadAlgorithm_4_5_0_6 calls it and
        /// GetCzgUserDataLoadAlgorithm directly from its own build step, so overrides of both still
        /// take effect after that class stops calling base.
        /// </summary>
        protected virtual CzgIec103SlavesLoadAlgorithm GetIec103SlavesLoadAlgorithm()
        {
            return new CzgIec103SlavesLoadAlgorithm();
        }

        protected virtual CzgUserDataLoadAlgorithm_4_5_0_3 GetCzgUserDataLoadAlgorithm()
        {
            return new CzgUserDataLoadAlgorithm_4_5_0_3();
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_3();
        }        

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_5_0_3();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_0_3();
        }

        protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
        {
            return new CzgProtectsListLoadAlgorithm_4_5_0_3();
        }

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_5_0_3();
        }

        protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
        {
            return new CzgChainsLoadAlgorithm_4_5_0_3();
        }

        /// <summary>
        /// The return type stays CzgDspStatesLoadAlgorithm, so the _4_5_0_3 loader must derive from
        /// it. CzgConfigLoadAlgorithm_4_5_0_5 replaces this loader again.
        /// </summary>
        protected override CzgDspStatesLoadAlgorithm GetCzgDspStatesLoadAlgorithm()
        {
            return new CzgDspStatesLoadAlgorithm_4_5_0_3();
        }

        protected override CzgSSFStatesLoadAlgorithm GetCzgSSFStatesLoadAlgorithm()
        {
            return new CzgSsfStatesLoadAlgorithm_4_5_0_3();
        }

        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CzgClientLoadAlgorithm_4_5_0_3();
        }

        /// <summary>
        /// Overriding the hook added in CzgConfigLoadAlgorithm_4_5_0_2 swaps the loader used for
        /// the Network entry without changing where that entry sits in the registration order.
        /// </summary>
        protected override CzgNetworkLoadAlgorithm_4_5_0_2 GetNetworkLoadAlgorithm()
        {
            return new CzgNetworkLoadAlgorithm_4_5_0_3();
        }

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_5_0_3();
        }

        protected override CzgFunctionalBlockLoadAlgorithm GetCzgFunctionalBlocksLoadAlgorithm()
        {
            return new CzgFunctionalBlockLoadAlgorithm_4_5_0_3();
        }

        protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
        {
            return new CzgSwitchControlsLoadAlgorithm_4_5_0_3();
        }
    }
}
