/*
 * Extends CzgConfigLoadAlgorithm_4_5_0_6 with a build step that again lists every config member
 * explicitly rather than calling base. It adds three components to the inherited list, each with a
 * new virtual factory: the electronic key list, registered first, then Iec61850 additional nodes
 * and a control-mode source. The other members override inherited getters so that project, blocks,
 * soft settings, client, setting suites, calculated-measuring settings, protects, in and out GOOSE
 * settings, matrix and logic elements load through _4_5_0_7 loaders. The remaining entries keep
 * the loaders the base chain supplies.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2
{
    class CzgConfigLoadAlgorithm_4_5_0_7 : CzgConfigLoadAlgorithm_4_5_0_6
    {
        /// <summary>
        /// Electronic keys are registered ahead of SmvBlockAddressIdentifiers, which is first in
        /// the base class list. The next forty-four entries keep the base class's order, with
        /// DataSets taken out and placed later.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            // config.ElectronicKeysSettings is dereferenced here, so it must be non-null before
            // the build runs, as must config.Iec61850Settings further down.
            AddLoadingComponent(config.ElectronicKeysSettings.ElectronicKeyList, GetElectronicKeyListLoadAlgorithm());
            AddLoadingComponent(config.SmvBlockAddressIdentifiers, GetCzgSmvBlockAddressIdentifierLoadAlgorithm());
            AddLoadingComponent(config.Versions, GetVersionsLoadAlgorithm());
            AddLoadingComponent(config.User, GetUserLoadAlgorithm());
            AddLoadingComponent(config.Client, GetClientLoadAlgorithm());
            AddLoadingComponent(config.Project, GetProjectLoadAlgorithm());            
            AddLoadingComponent(config.InterfaceList, GetInterfaceLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetInputList, GetDigitalCabinetInputListLoadAlgorithm());
            AddLoadingComponent(config.BlockList, GetBlockListLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetOutputList, GetDigitalCabinetOutputListLoadAlgorithm());
            AddLoadingComponent(config.AnalogInputs, GetAnalogInputLoadAlgorithm());
            AddLoadingComponent(config.ChainList, GetChainListLoadAlgorithm());
            AddLoadingComponent(config.FrequecyGroupList, GetChainFrequencyGroupsLoadAlgorithm());
            AddLoadingComponent(config.ProtectList, GetProtectListLoadAlgorithm());
            AddLoadingComponent(config.Matrix, GetMatrixLoadAlgorithm());
            AddLoadingComponent(config.LogicElements, GetLogicElementsLoadAlgorithm());
            AddLoadingComponent(config.Soft, GetSoftLoadAlgorithm());
            AddLoadingComponent(config.OffMatrix, GetOffMatrixLoadAlgorithm());
            AddLoadingComponent(config.CalculatedMeasuringList, GetCalculatedMeasuringListLoadAlgorithm());
            AddLoadingComponent(config.Registrator, GetRegistratorLoadAlgorithm());
            AddLoadingComponent(config.MnemoSchemeElements, GetMnemoSchemeElementsLoadAlgorithm());
            AddLoadingComponent(config.EthernetProtocols, GetEthernetProtocolsLoadAlgorithm());
            AddLoadingComponent(config.IndicationMeasurings, GetIndicationMeasuringsLoadAlgorithm());
            AddLoadingComponent(config.SettingSuiteList, GetSettingSuiteListLoadAlgorithm());
            AddLoadingComponent(config.Checks, GetCZGChecksLoadAlgorithm());
            AddLoadingComponent(config.SwitchList, GetSwitchListLoadAlgorithm());
            AddLoadingComponent(config.SwitchPhaseList, GetSwitchPhaseLoadAlgorithm());
            AddLoadingComponent(config.ProtectGroupList, GetProtectGroupLoadAlgorithm());
            AddLoadingComponent(config.SwitchControls, GetSwitchControlsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.OutGooseSettings, GetIec61850OutGooseSettingsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.InGooseSettings, GetIec61850InGooseSettingsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.ReportBlocks, GetIec61850ReportBlockListLoadAlgorithm());
            AddLoadingComponent(config.SerialPorts, GetSerialPortsLoadAlgorithm());
            AddLoadingComponent(config.SerialProtocols, GetSerialProtocolsLoadAlgorithm());
            AddLoadingComponent(config.ModBusClients, GetModbusClientsLoadAlgorithm());
            AddLoadingComponent(config.TempBufferLE, GetCzgTempBufferLELoadAlgorithm());
            AddLoadingComponent(config.UserFunctions, GetCzgUserFunctionLoadAlgorithm());
            AddLoadingComponent(config.Hirschmann, GetCzgHirschmannLoadAlgorithm());
            AddLoadingComponent(config.FunctionalBlocks, GetCzgFunctionalBlocksLoadAlgorithm());
            AddLoadingComponent(config.DspStates, GetCzgDspStatesLoadAlgorithm());
            AddLoadingComponent(config.SSFStates, GetCzgSSFStatesLoadAlgorithm());
            AddLoadingComponent(config.Network, GetNetworkLoadAlgorithm());
            AddLoadingComponent(config.UserData, GetCzgUserDataLoadAlgorithm());
            AddLoadingComponent(config.Iec103Slaves, GetIec103SlavesLoadAlgorithm());
            AddLoadingComponent(config.CalculatedMeasuringSettingList, GetCalculatedMeasuringSettingsListLoadAlgorithm());
            // DataSets follows AdditionalNodes instead of sitting between InGooseSettings and
            // ReportBlocks as it does in the base class list. Both come after Iec103Slaves and
            // CalculatedMeasuringSettingList, and ControlModeSource is the final entry.
            AddLoadingComponent(config.Iec61850Settings.AdditionalNodes, GetAddNodesLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.DataSets, GetIec61850DataSetListLoadAlgorithm());
            AddLoadingComponent(config.ControlModeSource, GetControlModeSourceLoadAlgorithm());
        }

        /// <summary>
        /// Each new getter is virtual. A subclass that rewrites the build step instead of calling
        /// base has to call these getters itself, or their components are not registered.
        /// </summary>
        protected virtual CzgElectronicKeyListLoadAlgorithm GetElectronicKeyListLoadAlgorithm()
        {
            return new CzgElectronicKeyListLoadAlgorithm();
        }

        protected virtual CzgAdditionalNodesLoadAlgorithm GetAddNodesLoadAlgorithm()
        {
            return new CzgAdditionalNodesLoadAlgorithm();
        }

        protected virtual CzgControlModeSourceLoadAlgorithm GetControlModeSourceLoadAlgorithm()
        {
            return new CzgControlModeSourceLoadAlgorithm();
        }        

        protected override CZGProjectLoadAlgorithm GetProjectLoadAlgorithm()
        {
            return new CZGProjectLoadAlgorithm_4_5_0_7();
        }

        /// <summary>
        /// Replaces CzgBlocksLoadAlgorithm_4_5_0_6 from the base class for the BlockList entry.
        /// </summary>
        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_0_7();
        }
        
        /// <summary>
        /// Replaces CzgSoftSettingsLoadAlgorithm_4_5_0_4, the latest soft-settings loader in the
        /// base chain.
        /// </summary>
        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_7();
        }


        /// <summary>
        /// Replaces the CzgClientLoadAlgorithm_4_5_0_3 loader that this class would otherwise
        /// inherit for the Client entry.
        /// </summary>
        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CzgClientLoadAlgorithm_4_5_0_7();
        }

        protected override CZGSettingSuiteListLoadAlgorithm GetSettingSuiteListLoadAlgorithm()
        {
            return new CZGSettingSuiteListLoadAlgorithm_4_5_0_7();
        }

        /// <summary>
        /// Overrides the hook introduced in CzgConfigLoadAlgorithm_4_5_0_4, so the
        /// CalculatedMeasuringSettingList entry near the end of the build list gets the _4_5_0_7
        /// settings loader.
        /// </summary>
        protected override CalculatedMeasuringSettingsListLoadAlgorithm GetCalculatedMeasuringSettingsListLoadAlgorithm()
        {
            return new CalculatedMeasuringSettingsListLoadAlgorithm_4_5_0_7();
        }

        /// <summary>
        /// Replaces the inherited CzgProtectsListLoadAlgorithm_4_5_0_3 for the ProtectList entry.
        /// </summary>
        protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
        {
            return new CzgProtectsListLoadAlgorithm_4_5_0_7();
        }

        /// <summary>
        /// This getter and the outgoing one below replace the _4_5_0_2 GOOSE loaders, which no
        /// class between CzgConfigLoadAlgorithm_4_5_0_2 and this one overrides.
        /// </summary>
        protected override InGooseSettingsLoadAlgorithm GetIec61850InGooseSettingsLoadAlgorithm()
        {
            return new InGooseSettingsLoadAlgorithm_4_5_0_7();
        }

        protected override OutGooseSettingsLoadAlgorithm GetIec61850OutGooseSettingsLoadAlgorithm()
        {
            return new OutGooseSettingsLoadAlgorithm_4_5_0_7();
        }

        /// <summary>
        /// Replaces CzgMatrixLoadAlgorithm_4_5_0_6 from the base class for the Matrix entry.
        /// </summary>
        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_5_0_7();
        }

        /// <summary>
        /// Replaces CzgLogicElementsLoadAlgorithm_4_5_0_4, the latest logic-elements loader in the
        /// base chain.
        /// </summary>
        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_5_0_7();
        }
    }
}
