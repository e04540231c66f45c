/*
 * Extends CzgConfigLoadAlgorithm_4_5_0_5 but rewrites the build step instead of calling base,
 * listing every config member and its loader in one flat sequence. Loaders for calculated
 * measurings, chains, matrix, blocks, report blocks and switch controls are replaced with _4_5_0_6
 * variants. Every other entry still gets whatever the inherited getters return, including the
 * _4_5_0_5 DSP and SSF state loaders.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgConfigLoadAlgorithm_4_5_0_6 : CzgConfigLoadAlgorithm_4_5_0_5
    {
        /// <summary>
        /// Because base is not called, this list alone decides what is registered and in what
        /// order. A component registered only in an ancestor's BuildConfigLoadAlogrithm is dropped
        /// unless it is repeated here, and CzgConfigLoadAlgorithm_4_5_0_7 copies the list for the
        /// same reason. The last seven entries follow the same order that the _4_5_0_2 to _4_5_0_4
        /// build steps append.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            // SmvBlockAddressIdentifiers stays first, as it is in CzgConfigLoadAlgorithm_4_5_0_2.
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
            // These four lines read config.Iec61850Settings. It must already be non-null when the
            // build runs, or a NullReferenceException stops the build partway through the list.
            AddLoadingComponent(config.Iec61850Settings.OutGooseSettings, GetIec61850OutGooseSettingsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.InGooseSettings, GetIec61850InGooseSettingsLoadAlgorithm());
            // DataSets is registered between InGooseSettings and ReportBlocks here.
            // CzgConfigLoadAlgorithm_4_5_0_7 places it after AdditionalNodes instead.
            AddLoadingComponent(config.Iec61850Settings.DataSets, GetIec61850DataSetListLoadAlgorithm());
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
        }        

        /// <summary>
        /// Each override below only changes which loader instance the matching entry above
        /// receives; the entry's position is fixed by the build list.
        /// CzgConfigLoadAlgorithm_4_5_0_7 does not override this getter, so it keeps this loader.
        /// </summary>
        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_5_0_6();
        }

        protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
        {
            return new CzgChainsLoadAlgorithm_4_5_0_6();
        }

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_5_0_6();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_0_6();
        }       

        /// <summary>
        /// The return type is ReportBlockListLoadAlgorithm, so ReportBlockListLoadAlgorithm_4_5_0_6
        /// must derive from it.
        /// </summary>
        protected override ReportBlockListLoadAlgorithm GetIec61850ReportBlockListLoadAlgorithm()
        {
            return new ReportBlockListLoadAlgorithm_4_5_0_6(); 
        }

        /// <summary>
        /// CzgConfigLoadAlgorithm_4_5_0_7 does not override this getter, so it also uses
        /// CzgSwitchControlsLoadAlgorithm_4_5_0_6.
        /// </summary>
        protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
        {
            return new CzgSwitchControlsLoadAlgorithm_4_5_0_6();
        }
    }
}
