using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Загрузчик конфигурации для <see cref="CZG2.Config2.MIN_CONFIGURATION_VERSION_CZG_2"/>
    /// </summary>
    internal class CzgConfigLoadAlgorithm_4_5_0_9 : CzgConfigLoadAlgorithm_4_5_0_8
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            //Подключы
            AddLoadingComponent(config.ElectronicKeysSettings.ElectronicKeyList, GetElectronicKeyListLoadAlgorithm());

            // The SMV identifiers get their loader from an inherited factory that this class does
            // not override.
            AddLoadingComponent(config.SmvBlockAddressIdentifiers, GetCzgSmvBlockAddressIdentifierLoadAlgorithm());

            //Проект
            AddLoadingComponent(config.Versions, GetVersionsLoadAlgorithm());
            AddLoadingComponent(config.User, GetUserLoadAlgorithm());
            AddLoadingComponent(config.Client, GetClientLoadAlgorithm());
            AddLoadingComponent(config.Project, GetProjectLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetInputList, GetDigitalCabinetInputListLoadAlgorithm());
            AddLoadingComponent(config.BlockList, GetBlockListLoadAlgorithm());
            AddLoadingComponent(config.InterfaceList, GetInterfaceLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetOutputList, GetDigitalCabinetOutputListLoadAlgorithm());
            AddLoadingComponent(config.AnalogInputs, GetAnalogInputLoadAlgorithm());
            AddLoadingComponent(config.ChainList, GetChainListLoadAlgorithm());
            AddLoadingComponent(config.FrequecyGroupList, GetChainFrequencyGroupsLoadAlgorithm());
            AddLoadingComponent(config.ProtectList, GetProtectListLoadAlgorithm());
            
            // The nested properties are read when each call is made, so UpaskSettings and its
            // Receiver and Transmitter must already exist before the list is built, and a null
            // anywhere in the chain throws NullReferenceException here. Each side's settings
            // object is registered before its Signals list, and the receiver before the
            // transmitter.
            AddLoadingComponent(config.UpaskSettings.Receiver, GetUpaskReceiverSettingsLoadAlgorithm());
            AddLoadingComponent(config.UpaskSettings.Transmitter, GetUpaskTransmitterSettingsLoadAlgorithm());

            AddLoadingComponent(config.UpaskSettings.Receiver.Signals, GetUpaskReceiverSignalListLoadAlgorithm());
            AddLoadingComponent(config.UpaskSettings.Transmitter.Signals,  GetUpaskTransmitterSignalListLoadAlgorithm());

            AddLoadingComponent(config.Matrix, GetMatrixLoadAlgorithm());
            AddLoadingComponent(config.LogicElements, GetLogicElementsLoadAlgorithm());
            AddLoadingComponent(config.Soft, GetSoftLoadAlgorithm());
            AddLoadingComponent(config.OffMatrix, GetOffMatrixLoadAlgorithm());
            AddLoadingComponent(config.CalculatedMeasuringList, GetCalculatedMeasuringListLoadAlgorithm());
            // Incoming GOOSE settings are registered here, well before the outgoing GOOSE
            // settings, report blocks, additional nodes and data sets, which come later in the
            // list.
            AddLoadingComponent(config.Iec61850Settings.InGooseSettings, GetIec61850InGooseSettingsLoadAlgorithm());
            AddLoadingComponent(config.Registrator, GetRegistratorLoadAlgorithm());
            AddLoadingComponent(config.MnemoSchemeElements, GetMnemoSchemeElementsLoadAlgorithm());
            AddLoadingComponent(config.EthernetProtocols, GetEthernetProtocolsLoadAlgorithm());

            AddLoadingComponent(config.IndicationMeasurings, GetIndicationMeasuringsLoadAlgorithm());
            AddLoadingComponent(config.SettingSuiteList, GetSettingSuiteListLoadAlgorithm());
            AddLoadingComponent(config.Checks, GetCZGChecksLoadAlgorithm());
            AddLoadingComponent(config.SwitchList, GetSwitchListLoadAlgorithm());
            AddLoadingComponent(config.SwitchPhaseList, GetSwitchPhaseLoadAlgorithm());
            AddLoadingComponent(config.ProtectGroupList, GetProtectGroupLoadAlgorithm());
            AddLoadingComponent(config.SwitchControls,  GetSwitchControlsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.OutGooseSettings, GetIec61850OutGooseSettingsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.ReportBlocks, GetIec61850ReportBlockListLoadAlgorithm());
            AddLoadingComponent(config.SerialPorts, GetSerialPortsLoadAlgorithm());
            AddLoadingComponent(config.SerialProtocols, GetSerialProtocolsLoadAlgorithm());

            AddLoadingComponent(config.ModBusClients, GetModbusClientsLoadAlgorithm());
            AddLoadingComponent(config.TempBufferLE, GetCzgTempBufferLELoadAlgorithm());

            AddLoadingComponent(config.UserFunctions,  GetCzgUserFunctionLoadAlgorithm());
            AddLoadingComponent(config.Hirschmann, GetCzgHirschmannLoadAlgorithm());
            AddLoadingComponent(config.FunctionalBlocks, GetCzgFunctionalBlocksLoadAlgorithm());
            AddLoadingComponent(config.DspStates, GetCzgDspStatesLoadAlgorithm());
            AddLoadingComponent(config.SSFStates, GetCzgSSFStatesLoadAlgorithm());
            AddLoadingComponent(config.Network, GetNetworkLoadAlgorithm());
            AddLoadingComponent(config.UserData, GetCzgUserDataLoadAlgorithm());
            AddLoadingComponent(config.Iec103Slaves, GetIec103SlavesLoadAlgorithm());
            AddLoadingComponent(config.CalculatedMeasuringSettingList, GetCalculatedMeasuringSettingsListLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.AdditionalNodes, GetAddNodesLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.DataSets, GetIec61850DataSetListLoadAlgorithm());
            AddLoadingComponent(config.ControlModeSource, GetControlModeSourceLoadAlgorithm());
            AddLoadingComponent(config.ServiceSignalsAssignment, GetServiceSignalsAssignmentLoadAlgorithm());
            AddLoadingComponent(config.CzgControlPermissions, GetCzgControlPermissionLoadAlgorithm());
            AddLoadingComponent(config.ConfigResources, GetConfigResourcesLoadAlgorithm());
            AddLoadingComponent(config.EquipmentList, GetEquipmentListLoadAlgorithm());
            AddLoadingComponent(config.HdrEquipmentImosSettingList, GetHdrEquipmentImosSettingListLoadAlgorithm());
            AddLoadingComponent(config.InfEquipmentImosSettingList, GetInfEquipmentImosSettingListLoadAlgorithm());
            AddLoadingComponent(config.VectorGroupCorrectorList, GetVectorGroupCorrectorListLoadAlgorithm());
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_9();
        }

        protected override InGooseSettingsLoadAlgorithm GetIec61850InGooseSettingsLoadAlgorithm()
        {
            return new InGooseSettingsLoadAlgorithm_4_5_0_9();
        }

        protected override CZGVersionsLoadAlgorithm GetVersionsLoadAlgorithm()
        {
            return new CzgVersionsLoadAlgorithm_4_5_0_9();
        }

        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CzgClientLoadAlgorithm_4_5_0_9();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_0_9();
        }

        protected virtual CzgConfigResourcesLoadAlgorithm GetConfigResourcesLoadAlgorithm()
        {
            return new CzgConfigResourcesLoadAlgorithm();
        }

        protected override CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0 GetDigitalCabinetOutputListLoadAlgorithm()
        {
            return new CzgCabinetDigitalOutputListLoadAlgorithm_4_5_0_9();
        }

        protected override CzgAnalogInputsLoadAlgorithm_4_1_0_0 GetAnalogInputLoadAlgorithm()
        {
            return new CzgAnalogInputsLoadAlgorithm_4_5_0_9();
        }

        protected override CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0 GetChainFrequencyGroupsLoadAlgorithm()
        {
            return new CzgChainFrequencyGroupsListLoadAlgorithm_4_5_0_9();
        }

        protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
        {
            return new CzgChainsLoadAlgorithm_4_5_0_9();
        }

        protected override IecDataSetListLoadAlgorithm GetIec61850DataSetListLoadAlgorithm()
        {
            return new IecDataSetListLoadAlgorithm_4_5_0_9();
        }

        protected override CzgModbusClientListLoadAlgorithm GetModbusClientsLoadAlgorithm()
        {
            return new CzgModbusClientListLoadAlgorithm_4_5_0_9();
        }

        protected override CZGSettingSuiteListLoadAlgorithm GetSettingSuiteListLoadAlgorithm()
        {
            return new CZGSettingSuiteListLoadAlgorithm_4_5_0_9();
        }

        protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
        {
            return new CzgSwitchControlsLoadAlgorithm_4_5_0_9();
        }

        protected override CzgUserDataLoadAlgorithm_4_5_0_3 GetCzgUserDataLoadAlgorithm()
        {
            return new CzgUserDataLoadAlgorithm_4_5_0_9();
        }

        protected override CzgUserFunctionsLoadAlgorithm GetCzgUserFunctionLoadAlgorithm()
        {
            return new CzgUserFunctionsLoadAlgorithm_4_5_0_9();
        }

        protected override CzgElectronicKeyListLoadAlgorithm GetElectronicKeyListLoadAlgorithm()
        {
            return new CzgElectronicKeyListLoadAlgorithm_4_5_0_9();
        }

        protected override CzgFunctionalBlockLoadAlgorithm GetCzgFunctionalBlocksLoadAlgorithm()
        {
            return new CzgFunctionalBlockLoadAlgorithm_4_5_0_9();
        }

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_5_0_9();
        }

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_5_0_9();
        }

        protected override CzgOffMatrixLoadAlgorithm_4_1_0_0 GetOffMatrixLoadAlgorithm()
        {
            return new CzgOffMatrixLoadAlgorithm_4_5_0_9();
        }

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_5_0_9();
        }

        protected override CalculatedMeasuringSettingsListLoadAlgorithm GetCalculatedMeasuringSettingsListLoadAlgorithm()
        {
            return new CalculatedMeasuringSettingsListLoadAlgorithm_4_5_0_9();
        }

        protected override IndicationMeasuringsLoadAlgorithm_4_1_1_0 GetIndicationMeasuringsLoadAlgorithm()
        {
            return new IndicationMeasuringsLoadAlgorithm_4_5_0_9();
        }

        protected override CZGProtectGroupLoadAlgorithm_4_3_0_0 GetProtectGroupLoadAlgorithm()
        {
            return new CZGProtectGroupLoadAlgorithm_4_5_0_9();
        }

        protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
        {
            return new CzgProtectsListLoadAlgorithm_4_5_0_9();
        }

        protected override CzgIec103SlavesLoadAlgorithm GetIec103SlavesLoadAlgorithm()
        {
            return new CzgIec103SlavesLoadAlgorithm_4_5_0_9();
        }

        protected override CZGSwitchListLoadAlgorithm GetSwitchListLoadAlgorithm()
        {
            return new CzgSwitchListLoadAlgorithm_4_5_0_9();
        }

        protected override OutGooseSettingsLoadAlgorithm GetIec61850OutGooseSettingsLoadAlgorithm()
        {
            return new OutGooseSettingsLoadAlgorithm_4_5_0_9();
        }

        protected virtual CzgUpaskReceiverSignalListLoadAlgorithm GetUpaskReceiverSignalListLoadAlgorithm()
        {
            return new CzgUpaskReceiverSignalListLoadAlgorithm();
        }

        protected virtual CzgUpaskTransmitterSignalListLoadAlgorithm GetUpaskTransmitterSignalListLoadAlgorithm()
        {
            return new CzgUpaskTransmitterSignalListLoadAlgorithm();
        }

        protected virtual CzgUpaskReceiverSettingsLoadAlgorithm GetUpaskReceiverSettingsLoadAlgorithm()
        {
            return new CzgUpaskReceiverSettingsLoadAlgorithm();
        }

        protected virtual CzgUpaskTransmitterSettingsLoadAlgorithm GetUpaskTransmitterSettingsLoadAlgorithm()
        {
            return new CzgUpaskTransmitterSettingsLoadAlgorithm();
        }

        protected virtual CzgServiceSignalsAssignmentLoadAlgorithm GetServiceSignalsAssignmentLoadAlgorithm()
        {
            return new CzgServiceSignalsAssignmentLoadAlgorithm();
        }
        protected virtual CzgControlPermissionLoadAlgorithm GetCzgControlPermissionLoadAlgorithm()
        {
            return new CzgControlPermissionLoadAlgorithm();
        }
        protected override CzgSerialPortsLoadAlgorithm GetSerialPortsLoadAlgorithm()
        {
            return new CzgSerialPortsLoadAlgorithm_4_5_0_9();
        }
        protected virtual CzgVectorGroupCorrectorListLoadAlgorithm GetVectorGroupCorrectorListLoadAlgorithm()
        {
            return new CzgVectorGroupCorrectorListLoadAlgorithm_4_5_0_9();
        }

    }
}
