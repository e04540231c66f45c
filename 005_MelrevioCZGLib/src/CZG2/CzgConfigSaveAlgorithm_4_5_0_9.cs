using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм сохранения конфигурации устройства 4.5.0.9
    /// </summary>
    internal class CzgConfigSaveAlgorithm_4_5_0_9 : CzgConfigSaveAlgorithm_4_5_0_8
    {
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);
            GetCzgMMSClientSaveAlgorithm().Save(saver, czgConfig.MmsClientSettings);
            // Both null checks are needed: a missing block list or a missing transceiver block
            // skips all four UPASK sections, and the output then goes straight from the MMS client
            // to the service signals. Whether these sections are present therefore depends on the
            // configuration content, not on the version alone.
            if (czgConfig.BlockList != null && czgConfig.BlockList.TransceiverBlock != null)
            {
                // The condition tests only the block list, not UpaskSettings. UpaskSettings and
                // its Receiver and Transmitter must therefore be non-null whenever a transceiver
                // block exists, or these dereferences throw.
                GetUpaskReceiverSignalListSaveAlgorithm().Save(saver, czgConfig.UpaskSettings.Receiver.Signals);
                GetUpaskTransmitterSignalListSaveAlgorithm().Save(saver, czgConfig.UpaskSettings.Transmitter.Signals);
                
                // The signal lists for both directions are written before either settings object,
                // and the settings then follow, receiver first.
                GetUpaskReceiverSettingsSaveAlgorithm().Save(saver, czgConfig.UpaskSettings.Receiver);
                GetUpaskTransmitterSettingsSaveAlgorithm().Save(saver, czgConfig.UpaskSettings.Transmitter);
            }
            // These three sections are written on every save, whether or not the UPASK branch ran.
            GetServiceSignalsAssignmentSaveAlgorithm().Save(saver, czgConfig.ServiceSignalsAssignment);
            GetCzgControlPermissionSaveAlgorithm().Save(saver, czgConfig.CzgControlPermissions);
			GetConfigResourcesSaveAlgorithm().Save(saver, czgConfig.ConfigResources);
        }

        protected override IecDataSetListSaveAlgorithm GetIec61850DataSetListSaveAlgorithm()
        {
            return new IecDataSetListSaveAlgorithm_4_5_0_9();
        }

        protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
        {
            return new InGooseSettingsSaveAlgorithm_4_5_0_9();
        }

        /// <summary>
        /// This factory is new at this level and is virtual so that a subclass can supply another
        /// MMS client writer.
        /// </summary>
        protected virtual CzgMMSClientSaveAlgorithm GetCzgMMSClientSaveAlgorithm()
        {
            return new CzgMMSClientSaveAlgorithm();
        }

        protected override CZGRegistratorSaveAlgorithm GetRegistratorSaveAlgorithm()
        {
            return new CzgRegistratorSaveAlgorithm_4_5_0_9();
        }

		protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
		{
			return new CzgSoftSettingsSaveAlgorithm_4_5_0_9();
		}

        protected override CZGVersionsSaveAlgorithm GetVersionsSaveAlgorithm()
        {
            return new CzgVersionsSaveAlgorithm_4_5_0_9();
        }

        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_5_0_9();
        }

		protected virtual CzgConfigResourcesSaveAlgorithm GetConfigResourcesSaveAlgorithm()
		{
			return new CzgConfigResourcesSaveAlgorithm();
		}

		protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
		{
			return new CzgClientSaveAlgorithm_4_5_0_9();
		}

		protected override CzgModbusClientListSaveAlgorithm GetModbusClientsSaveAlgorithm()
		{
			return new CzgModbusClientListSaveAlgorithm_4_5_0_9();
		}

		protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
		{
			return new CzgLogicElementsSaveAlgorithm_4_5_0_9();
		}

		protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
		{
			return new CzgChainsSaveAlgorithm_4_5_0_9();
		}

		protected override CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0 GetFrequncyGroupListSaveAlgorithm()
		{
			return new CzgChainFrequencyGroupsListSaveAlgorithm_4_5_0_9();
		}

		protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
		{
			return new CzgProtectsListSaveAlgorithm_4_5_0_9();
		}

		protected override CZGProtectGroupSaveAlgorithm_4_3_0_0 GetCzgProtectGroupSaveAlgorithm()
		{
			return new CZGProtectGroupSaveAlgorithm_4_5_0_9();
		}

		protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
		{
			return new CalculatedMeasuringListSaveAlgorithm_4_5_0_9();
		}

		protected override CalculatedMeasuringSettingsListSaveAlgorithm GetCalculatedMeasuringSettingsListSaveAlgorithm()
		{
			return new CalculatedMeasuringSettingsListSaveAlgorithm_4_5_0_9();
		}

		protected override IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
		{
			return new IndicationMeasuringsSaveAlgorithm_4_5_0_9();
		}

		protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
		{
			return new CzgMatrixSaveAlgorithm_4_5_0_9();
		}

		protected override CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0 GetDigitalCabinetOutputListSaveAlgorithm()
		{
			return new CzgDigitalCabinetOutputListSaveAlgorithm_4_5_0_9();
		}

		protected override CzgOffMatrixSaveAlgorithm_4_1_0_0 GetOffMatrixSaveAlgorithm()
		{
			return new CzgOffMatrixSaveAlgorithm_4_5_0_9();
		}

		protected override CZGSwitchListSaveAlgorithm GetSwitchListLoadAlgorithm()
		{
			return new CzgSwitchListSaveAlgorithm_4_5_0_9();
		}

		protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
		{
			return new CzgSwitchControlsSaveAlgorithm_4_5_0_9();
		}

		protected override CZGSettingSuiteListSaveAlgorithm GetSettingSuiteListSaveAlgorithm()
		{
			return new CZGSettingSuiteListSaveAlgorithm_4_5_0_9();
		}

		protected override CzgUserFunctionsSaveAlgorithm GetCzgUserFunctionSaveAlgorithm()
		{
			return new CzgUserFunctionsSaveAlgorithm_4_5_0_9();
		}

		protected override CzgFunctionalBlockSaveAlgorithm GetCzgFunctionalBlockSaveAlgorithm()
		{
			return new CzgFunctionalBlockSaveAlgorithm_4_5_0_9();
		}

		protected override CzgUserDataSaveAlgorithm_4_5_0_3 GetUserDataSaveAlgorithm()
		{
			return new CzgUserDataSaveAlgorithm_4_5_0_9();
		}

		protected override CzgIec103SlavesSaveAlgorithm GetIec103SlavesSaveAlgorithm()
		{
			return new CzgIec103SlavesSaveAlgorithm_4_5_0_9();
		}

		protected override CzgElectronicKeyListSaveAlgorithm GetElectronicKeyListSaveAlgorithm()
		{
			return new CzgElectronicKeyListSaveAlgorithm_4_5_0_9();
		}

		protected override OutGooseSettingsSaveAlgorithm GetIec61850OutGooseSettingsSaveAlgorithm()
		{
			return new OutGooseSettingsSaveAlgorithm_4_5_0_9();
		}

		protected override CzgAnalogInputsSaveAlgorithm_4_1_0_0 GetAnalogInputsSaveAlgorithm()
		{
			return new CzgAnalogInputsSaveAlgorithm_4_5_0_9();
		}

        /// <summary>
        /// In this class the four UPASK factories are called only inside the transceiver-block
        /// branch of Save, so their writers are not created when that block is absent.
        /// </summary>
        protected virtual CzgUpaskReceiverSignalListSaveAlgorithm GetUpaskReceiverSignalListSaveAlgorithm()
        {
            return new CzgUpaskReceiverSignalListSaveAlgorithm();
        }

        protected virtual CzgUpaskTransmitterSignalListSaveAlgorithm GetUpaskTransmitterSignalListSaveAlgorithm()
        {
            return new CzgUpaskTransmitterSignalListSaveAlgorithm();
        }

		protected virtual CzgUpaskReceiverSettingsSaveAlgorithm GetUpaskReceiverSettingsSaveAlgorithm()
		{
			return new CzgUpaskReceiverSettingsSaveAlgorithm();
		}

        protected virtual CzgUpaskTransmitterSettingsSaveAlgorithm GetUpaskTransmitterSettingsSaveAlgorithm()
        {
            return new CzgUpaskTransmitterSettingsSaveAlgorithm();
        }

        protected virtual CzgServiceSignalsAssignmentSaveAlgorithm GetServiceSignalsAssignmentSaveAlgorithm()
        {
            return new CzgServiceSignalsAssignmentSaveAlgorithm();
        }

        protected virtual CzgControlPermissionSaveAlgorithm GetCzgControlPermissionSaveAlgorithm()
        {
            return new CzgControlPermissionSaveAlgorithm();
        }

		protected override CzgSerialPortsSaveAlgorithm GetSerialPortsSaveAlgorithm()
		{
			return new CzgSerialPortsSaveAlgorithm_4_5_0_9();
		}

		protected override CZGInterfaceListSaveAlgorithm GetInterfaceListSaveAlgorithm()
		{
			return new CzgInterfacesSaveAlgorithm_4_5_0_9();
		}

		protected override CzgVectorGroupCorrectorListSaveAlgorithm GetVectorGroupCorrectorListSaveAlgorithm()
		{
			return new CzgVectorGroupCorrectorListSaveAlgorithm_4_5_0_9();
		}
	}
}
