using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализация алгоритма сохранения данных конфигурации СЗГ версии 4.5.1.3
    /// </summary>
    internal class CzgConfigSaveAlgorithm_4_5_1_3 : CzgConfigSaveAlgorithm_4_5_1_2
    {
        /// <summary>
        /// Sections are written in the order of the calls below, after everything the base writes.
        /// The settlement cycle, the IEC 104 lists and the operational-control settings are read
        /// without null checks, so they must be present on the config; the digital and
        /// line-interface groups are optional.
        /// </summary>
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);
            // Three settlement-cycle writers run in sequence: one for the cycle object, one for
            // its signals and one for its automatic settlement signals.
            GetSettlementCycleParamSaveAlgorithm().Save(saver, czgConfig.SettlementCycle);
            GetSettlementCycleSignalsSaveAlgorithm().Save(saver, czgConfig.SettlementCycle.SettlementCycleSignals);
            GetSubSettlementSignalsSaveAlgorithm().Save(saver, czgConfig.SettlementCycle.AutoSettlementSignalsList);
            // Because of the null-conditional operator, a missing block list counts the same as a
            // missing digital block, and all eight digital writes are skipped. When the block
            // exists, UpaskDigitalSettings and its Receiver and Transmitter are read without
            // further checks.
            if (czgConfig.BlockList?.DigitalProcessBlock != null)
            {
                GetDigitalReceiverSettingsSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.DigitalProcessParams);
                GetDigitalProcessAutoParamsSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.DigitalProcessAutoParams);
                GetDigitalReceiverSignalListSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.Receiver.Signals);
                GetDigitalTransmitterSignalListSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.Transmitter.Signals);
                GetDigitalProtectParamsSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.HfProtect);
                // This writer gets the whole Receiver object, while the earlier receiver write
                // took only its Signals.
                GetDigitalSignalizationSettingsSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.Receiver);
                GetDigitalSettingsSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.Settings);
                GetDigitalCompatableSaveAlgorithm().Save(saver, czgConfig.UpaskDigitalSettings.Compatable);
            }
            // This uses the same null-conditional test as the digital block. A config without a
            // line interface block writes none of the interface sections, including the command
            // matrix.
            if (czgConfig.BlockList?.LineInterfaceBlock != null)
            {
                // Five sections are written per line interface, grouped by interface. With two
                // interfaces, the output is general params, command params, signals, time slots
                // and SFP params for the first, then the same five for the second. Fresh writer
                // objects are created on every pass.
                czgConfig.UpaskInterfaceSettings.LineInterfaces.Each(lineInterface =>
                {
                    GetDigitalInterfaceParamsSaveAlgorithm().Save(saver, lineInterface.GeneralParams);
                    GetDigitalInterfaceCommandParamsSaveAlgorithm().Save(saver, lineInterface.CommandSetParams);
                    GetLineInterfaceSignalListSaveAlgorithm().Save(saver, lineInterface.GeneralParams.Signals);
                    GetLineInterfaceTimeSlotListSaveAlgorithm().Save(saver, lineInterface.TimeSlotParams);
                    GetLineInterfaceSfpModuleParamsSaveAlgorithm().Save(saver, lineInterface.SfpModuleParams);
                });
                // The command matrix is written once, after all interfaces, because it belongs to
                // the interface settings as a whole.
                GetLineInterfaceMatrixCommandSaveAlgorithm().Save(saver, czgConfig.UpaskInterfaceSettings.MatrixCommand);
            }
            // The IEC 104 and operational-control sections are written whichever blocks exist.
            GetCzgIec104CommandListSaveAlgorithm().Save(saver, czgConfig.Iec104CommandList);
            GetCzgIec104ClientListSaveAlgorithm().Save(saver, czgConfig.Iec104ClientList);
            GetOperationalControlSettingsGroupsSaveAlgorithm().Save(saver, czgConfig.OperationalControlSettings.Groups);
            GetOperationalControlSettingsMatrixSaveAlgorithm().Save(saver, czgConfig.OperationalControlSettings.MatrixList);
            GetOperationalControlSettingsVirtualKeysSaveAlgorithm().Save(saver, czgConfig.OperationalControlSettings.VirtualKeys);
            GetOperationalControlSettingsVariablesSaveAlgorithm().Save(saver, czgConfig.OperationalControlSettings.Variables);
        }

        /// <summary>
        /// This method and the other overrides that return a _4_5_1_3 type replace a writer the
        /// base class already declares. Calls made through the base factory therefore get the newer
        /// format.
        /// </summary>
        protected override CzgSlowLogicInputsSaveAlgorithm GetCzgSlowLogicInputsSaveAlgorithm()
        {
            return new CzgSlowLogicInputsSaveAlgorithm_4_5_1_3();
        }

        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_5_1_3();
        }

        /// <summary>
        /// This is a virtual factory for a section that this class adds. It returns a fresh
        /// instance on every call, so no state carries over between saves.
        /// </summary>
        protected virtual CzgDigitalReceiverSignalListSaveAlgorithm GetDigitalReceiverSignalListSaveAlgorithm()
        {
            return new CzgDigitalReceiverSignalListSaveAlgorithm();
        }

        protected virtual CzgDigitalTransmitterSignalListSaveAlgorithm GetDigitalTransmitterSignalListSaveAlgorithm()
        {
            return new CzgDigitalTransmitterSignalListSaveAlgorithm();
        }

        /// <summary>
        /// Despite the receiver name, this returns the digital process writer, and Save passes it
        /// DigitalProcessParams.
        /// </summary>
        protected virtual CzgDigitalProcessSaveAlgorithm GetDigitalReceiverSettingsSaveAlgorithm()
        {
            return new CzgDigitalProcessSaveAlgorithm();
        }

        protected virtual CzgDigitalProtectParamsSaveAlgorithm GetDigitalProtectParamsSaveAlgorithm()
        {
            return new CzgDigitalProtectParamsSaveAlgorithm();
        }

        protected virtual CzgDigitalSignalizationSaveAlgorithm GetDigitalSignalizationSettingsSaveAlgorithm()
        {
            return new CzgDigitalSignalizationSaveAlgorithm();
        }

        protected virtual CzgDigitalSettingsSaveAlgorithm GetDigitalSettingsSaveAlgorithm()
        {
            return new CzgDigitalSettingsSaveAlgorithm();
        }

        protected virtual CzgDigitalCompatableSaveAlgorithm GetDigitalCompatableSaveAlgorithm()
        {
            return new CzgDigitalCompatableSaveAlgorithm();
        }

        protected virtual CzgDigitalProcessAutoParamsSaveAlgorithm GetDigitalProcessAutoParamsSaveAlgorithm()
        {
            return new CzgDigitalProcessAutoParamsSaveAlgorithm();
        }

        protected virtual CzgDigitalInterfaceParamsSaveAlgorithm GetDigitalInterfaceParamsSaveAlgorithm()
        {
            return new CzgDigitalInterfaceParamsSaveAlgorithm();
        }

        protected virtual CzgDigitalInterfaceCommandParamsSaveAlgorithm GetDigitalInterfaceCommandParamsSaveAlgorithm()
        {
            return new CzgDigitalInterfaceCommandParamsSaveAlgorithm();
        }

        protected virtual CzgLineInterfaceSignalListSaveAlgorithm GetLineInterfaceSignalListSaveAlgorithm()
        {
            return new CzgLineInterfaceSignalListSaveAlgorithm();
        }

        protected virtual CzgLineInterfaceMatrixCommandSaveAlgorithm GetLineInterfaceMatrixCommandSaveAlgorithm()
        {
            return new CzgLineInterfaceMatrixCommandSaveAlgorithm();
        }

        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_5_1_3();
        }

        protected virtual CzgLineInterfaceTimeSlotListSaveAlgorithm GetLineInterfaceTimeSlotListSaveAlgorithm()
        {
            return new CzgLineInterfaceTimeSlotListSaveAlgorithm();
        }

        protected override CzgSlowLogicOutputsSaveAlgorithm GetCzgSlowLogicOutputsSaveAlgorithm()
        {
            return new CzgSlowLogicOutputsSaveAlgorithm_4_5_1_3();
        }

        protected virtual CzgSettlementCycleParamsSaveAlgorithm GetSettlementCycleParamSaveAlgorithm()
        {
            return new CzgSettlementCycleParamsSaveAlgorithm();
        }

        protected virtual CzgSettlementCycleSignalsSaveAlgorithm GetSettlementCycleSignalsSaveAlgorithm()
        {
            return new CzgSettlementCycleSignalsSaveAlgorithm();
        }

        /// <summary>
        /// This returns the automatic settlement writer, and Save passes it
        /// AutoSettlementSignalsList.
        /// </summary>
        protected virtual CzgAutoSettlementSignalsSaveAlgorithm GetSubSettlementSignalsSaveAlgorithm()
        {
            return new CzgAutoSettlementSignalsSaveAlgorithm();
        }

        protected override CzgModbusClientListSaveAlgorithm GetModbusClientsSaveAlgorithm()
        {
            return new CzgModbusClientListSaveAlgorithm_4_5_1_3();
        }

        protected override CzgMMSClientSaveAlgorithm GetCzgMMSClientSaveAlgorithm()
        {
            return new CzgMMSClientSaveAlgorithm_4_5_1_3();
        }

        protected virtual CzgLineInterfaceSfpModuleParamsSaveAlgorithm GetLineInterfaceSfpModuleParamsSaveAlgorithm()
        {
            return new CzgLineInterfaceSfpModuleParamsSaveAlgorithm();
        }

        protected virtual CzgIec104CommandListSaveAlgorithm_4_5_1_3 GetCzgIec104CommandListSaveAlgorithm()
        {
            return new CzgIec104CommandListSaveAlgorithm_4_5_1_3();
        }

        protected virtual CzgIec104ClientListSaveAlgorithm_4_5_1_3 GetCzgIec104ClientListSaveAlgorithm()
        {
            return new CzgIec104ClientListSaveAlgorithm_4_5_1_3();
        }

        protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
        {
            return new InGooseSettingsSaveAlgorithm_4_5_1_3();
        }

        protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
        {
            return new CzgSwitchControlsSaveAlgorithm_4_5_1_3();
        }

        protected override CZGInterfaceListSaveAlgorithm GetInterfaceListSaveAlgorithm()
        {
            return new CzgInterfacesSaveAlgorithm_4_5_1_3();
        }

        protected override IecDataSetListSaveAlgorithm GetIec61850DataSetListSaveAlgorithm()
        {
            return new IecDataSetListSaveAlgorithm_4_5_1_3();
        }

        /// <summary>
        /// Unlike the other factories, this one is public, so code outside the class hierarchy can
        /// get the report block writer.
        /// </summary>
        public override ReportBlockListSaveAlgorithm GetIec61850ReportBlockListSaveAlgorithm()
        {
            return new ReportBlockListSaveAlgorithm_4_5_1_3();
        }

        protected override CzgEthernetProtocolListSaveAlgorithm GetCzgEthernetProtocolsSaveAlgorithm()
        {
            return new CzgEthernetProtocolListSaveAlgorithm_4_5_1_3();
        }

        protected override CzgControlModeSourceSaveAlgorithm GetControlModeSourceSaveAlgorithm()
        {
            return new CzgControlModeSourceSaveAlgorithm_4_5_1_3();
        }

        protected override CzgIec104ClientServerSaveAlgorithm_4_5_1_2 GetCzgIec104ClientServerSaveAlgorithm()
        {
            return new CzgIec104ClientServerSaveAlgorithm_4_5_1_3();
        }

        /// <summary>
        /// The four operational-control factories supply the writers for groups, the matrix list,
        /// virtual keys and variables. Save calls them in that order as its final steps.
        /// </summary>
        protected virtual OperationalControlSettingsGroupsSaveAlgorithm GetOperationalControlSettingsGroupsSaveAlgorithm()
        {
            return new OperationalControlSettingsGroupsSaveAlgorithm();
        }

        protected virtual OperationalControlSettingsMatrixSaveAlgorithm GetOperationalControlSettingsMatrixSaveAlgorithm()
        {
            return new OperationalControlSettingsMatrixSaveAlgorithm();
        }

        protected virtual OperationalControlSettingsVKeysSaveAlgorithm GetOperationalControlSettingsVirtualKeysSaveAlgorithm()
        {
            return new OperationalControlSettingsVKeysSaveAlgorithm();
        }

        protected virtual OperationalControlSettingsVariablesSaveAlgorithm GetOperationalControlSettingsVariablesSaveAlgorithm()
        {
            return new OperationalControlSettingsVariablesSaveAlgorithm();
        }
    }
}
