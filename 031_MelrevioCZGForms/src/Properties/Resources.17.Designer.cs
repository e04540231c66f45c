namespace Melrevio.CZGForms.Properties
{
    internal partial class Resources
    {
        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterCentralFreq
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterCentralFreq", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterCmdLevelControl
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterCmdLevelControl", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterDigitalRecieve
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterDigitalRecieve", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterIsOn
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterIsOn", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterNominalBandwidth
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterNominalBandwidth", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterOutLevelControl
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterOutLevelControl", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSecureSignalFreq
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSecureSignalFreq", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSecureSignCmdLevel
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSecureSignCmdLevel", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalCmdName
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalCmdName", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalDigitalRecieve
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalDigitalRecieve", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalFrequency1
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalFrequency1", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalGroup
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalGroup", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalInOut
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalInOut", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalInputLink
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalInputLink", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalPriority
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalPriority", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalReassignCmd
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalReassignCmd", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalTrackingCmd
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalTrackingCmd", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDuration
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDuration", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDurationForAll
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDurationForAll", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterSpectrumIsInverse
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterSpectrumIsInverse", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterTelemechanic
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterTelemechanic", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterTelemechanicFreq
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterTelemechanicFreq", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterTrackingCmdWithoutLimit
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterTrackingCmdWithoutLimit", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ServiceResetSignal
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ServiceResetSignal", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_ServiceStartSignal
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_ServiceStartSignal", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_SetUpaskRecieverDefaultValues
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_SetUpaskRecieverDefaultValues", resourceCulture); }
        }

        internal static string UpaskSettingsCommand_SetUpaskTransmitterDefaultValues
        {
            get { return ResourceManager.GetString("UpaskSettingsCommand_SetUpaskTransmitterDefaultValues", resourceCulture); }
        }

        internal static string UPASKSettingsForm_ResetAutotest
        {
            get { return ResourceManager.GetString("UPASKSettingsForm_ResetAutotest", resourceCulture); }
        }

        internal static string UPASKSettingsForm_ResetCmd
        {
            get { return ResourceManager.GetString("UPASKSettingsForm_ResetCmd", resourceCulture); }
        }

        internal static string UPASKSettingsForm_ResetIndication
        {
            get { return ResourceManager.GetString("UPASKSettingsForm_ResetIndication", resourceCulture); }
        }

        internal static string UPASKSettingsForm_StartAutotest
        {
            get { return ResourceManager.GetString("UPASKSettingsForm_StartAutotest", resourceCulture); }
        }

        internal static string UPASKSettingsForm_StartCmd
        {
            get { return ResourceManager.GetString("UPASKSettingsForm_StartCmd", resourceCulture); }
        }

        internal static string UpaskSignalNoiseBlockingTimeChanging
        {
            get { return ResourceManager.GetString("UpaskSignalNoiseBlockingTimeChanging", resourceCulture); }
        }

        internal static string UPASKViewModel_SameNameCommand
        {
            get { return ResourceManager.GetString("UPASKViewModel_SameNameCommand", resourceCulture); }
        }

        internal static string UpdateAdditionalInfo
        {
            get { return ResourceManager.GetString("UpdateAdditionalInfo", resourceCulture); }
        }

        internal static string UpdatedElementProtectGroupMessage
        {
            get { return ResourceManager.GetString("UpdatedElementProtectGroupMessage", resourceCulture); }
        }

        internal static string UpdateManufacturInfo
        {
            get { return ResourceManager.GetString("UpdateManufacturInfo", resourceCulture); }
        }

        internal static string UserDataForm_AddItemClick
        {
            get { return ResourceManager.GetString("UserDataForm_AddItemClick", resourceCulture); }
        }

        internal static string UserDataForm_MovingUserData
        {
            get { return ResourceManager.GetString("UserDataForm_MovingUserData", resourceCulture); }
        }

        internal static string UserDataForm_OnAddressChanged
        {
            get { return ResourceManager.GetString("UserDataForm_OnAddressChanged", resourceCulture); }
        }

        internal static string UserDataForm_OnDestDataTypeChanged
        {
            get { return ResourceManager.GetString("UserDataForm_OnDestDataTypeChanged", resourceCulture); }
        }

        internal static string UserDataForm_OnGroupChanged
        {
            get { return ResourceManager.GetString("UserDataForm_OnGroupChanged", resourceCulture); }
        }

        internal static string UserDataForm_OnNameChanged
        {
            get { return ResourceManager.GetString("UserDataForm_OnNameChanged", resourceCulture); }
        }

        internal static string UserDataForm_OnSignalChanged_Change_signal
        {
            get { return ResourceManager.GetString("UserDataForm_OnSignalChanged_Change_signal", resourceCulture); }
        }

        internal static string UserDataForm_RemoveItemClick
        {
            get { return ResourceManager.GetString("UserDataForm_RemoveItemClick", resourceCulture); }
        }

        internal static string UseSlowLogicChanging
        {
            get { return ResourceManager.GetString("UseSlowLogicChanging", resourceCulture); }
        }

        internal static string ValueMustBeEqual
        {
            get { return ResourceManager.GetString("ValueMustBeEqual", resourceCulture); }
        }

        internal static string ValueMustBeGreatOrEqual
        {
            get { return ResourceManager.GetString("ValueMustBeGreatOrEqual", resourceCulture); }
        }

        internal static string ValueMustBeInAllowedRange
        {
            get { return ResourceManager.GetString("ValueMustBeInAllowedRange", resourceCulture); }
        }

        internal static string ValueMustBeInRange
        {
            get { return ResourceManager.GetString("ValueMustBeInRange", resourceCulture); }
        }

        internal static string ValueMustBeInRange_2
        {
            get { return ResourceManager.GetString("ValueMustBeInRange_2", resourceCulture); }
        }

        internal static string ValueMustBeInRange_3
        {
            get { return ResourceManager.GetString("ValueMustBeInRange_3", resourceCulture); }
        }

        internal static string ValueMustBeLessOrEqual
        {
            get { return ResourceManager.GetString("ValueMustBeLessOrEqual", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Adding_a_Current_Signal_Corrector
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Adding_a_Current_Signal_Corrector", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Change_PhaseKTT
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Change_PhaseKTT", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_a_connection_group
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_a_connection_group", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_Gnd
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_Gnd", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_GroundCCT
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_GroundCCT", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_input_phase_currents
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_input_phase_currents", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_NCT
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_NCT", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_NCTpol
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_NCTpol", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_PhsCTpol
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_PhsCTpol", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_Snom
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_Snom", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_the_input_zero_sequence_current
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_the_input_zero-sequence_current", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_the_name_of_the_corrector
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_the_name_of_the_corrector", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_the_number_of_sides
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_the_number_of_sides", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_the_output_signal
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_the_output_signal", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_Unom
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_Unom", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Changing_ZSE
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Changing_ZSE", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Corrector__0_
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Corrector__0_", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_delete_connector_error
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_delete_connector_error", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_delete_side_error
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_delete_side_error", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_I_0_L_123
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_I_0_L_123", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_None
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_None", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Removing_current_signal_correctors
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Removing_current_signal_correctors", resourceCulture); }
        }

        internal static string VectorGroupCorrectorControl_Setting_side__0_
        {
            get { return ResourceManager.GetString("VectorGroupCorrectorControl_Setting_side__0_", resourceCulture); }
        }

        internal static System.Drawing.Bitmap VectorList
        {
            get
            {
                object obj = ResourceManager.GetObject("VectorList", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static System.Drawing.Bitmap verify
        {
            get
            {
                object obj = ResourceManager.GetObject("verify", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static string VersionFSSpanish
        {
            get { return ResourceManager.GetString("VersionFSSpanish", resourceCulture); }
        }

        internal static System.Drawing.Bitmap view_tree
        {
            get
            {
                object obj = ResourceManager.GetObject("view_tree", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static string VirtualAnalogBlockView_dataGridViewInputs_CellEndEdit_Максимальное_значение_беззнаковой_величины_не_может_быть_меньше_0
        {
            get { return ResourceManager.GetString("VirtualAnalogBlockView_dataGridViewInputs_CellEndEdit_Максимальное_значение_беззнаковой_величины_не_может_быть_меньше_0", resourceCulture); }
        }

        internal static string VirtualAnalogBlockView_dataGridViewInputs_DataError_Введите_число_
        {
            get { return ResourceManager.GetString("VirtualAnalogBlockView_dataGridViewInputs_DataError_Введите_число_", resourceCulture); }
        }

        internal static string VirtualAnalogBlockView_toolStripButtonRemove_Click_Нельзя_удалить_аналоговый_вход__нарушается_целостность_конфигурации__Аналоговый_вход_уже_используется_в_цепях__его_надо_отвязать_
        {
            get { return ResourceManager.GetString("VirtualAnalogBlockView_toolStripButtonRemove_Click_Нельзя_удалить_аналоговый_вход__нарушается_целостность_конфигурации__Аналоговый_вход_уже_используется_в_цепях__его_надо_отвязать_", resourceCulture); }
        }

        internal static string VirtualAnalogBlockView_UpdateView_Напряжение
        {
            get { return ResourceManager.GetString("VirtualAnalogBlockView_UpdateView_Напряжение", resourceCulture); }
        }

        internal static string VirtualAnalogBlockView_UpdateView_Ток
        {
            get { return ResourceManager.GetString("VirtualAnalogBlockView_UpdateView_Ток", resourceCulture); }
        }

        internal static string VirtualAnalogBlockViewNotDeleteAnalogInput
        {
            get { return ResourceManager.GetString("VirtualAnalogBlockViewNotDeleteAnalogInput", resourceCulture); }
        }

        internal static string VirtualBlockDisabled
        {
            get { return ResourceManager.GetString("VirtualBlockDisabled", resourceCulture); }
        }

        internal static string VirtualInputsMappingForm_AddingEntriesInputsSignalCard
        {
            get { return ResourceManager.GetString("VirtualInputsMappingForm_AddingEntriesInputsSignalCard", resourceCulture); }
        }

        internal static string VirtualInputsMappingForm_ErrorMaxVInputs
        {
            get { return ResourceManager.GetString("VirtualInputsMappingForm_ErrorMaxVInputs", resourceCulture); }
        }

        internal static string VirtualInputsMappingForm_RemoveEntriesInputsSignalCard
        {
            get { return ResourceManager.GetString("VirtualInputsMappingForm_RemoveEntriesInputsSignalCard", resourceCulture); }
        }

        internal static string VirtualInputsMappingForm_SourceAlreadyInUse
        {
            get { return ResourceManager.GetString("VirtualInputsMappingForm_SourceAlreadyInUse", resourceCulture); }
        }

        internal static string VirtualInputsMappingForm_VirtualInputsSignalNameChanging
        {
            get { return ResourceManager.GetString("VirtualInputsMappingForm_VirtualInputsSignalNameChanging", resourceCulture); }
        }

        internal static string Warning
        {
            get { return ResourceManager.GetString("Warning", resourceCulture); }
        }

        internal static string WarningCountFlagsPushToFP
        {
            get { return ResourceManager.GetString("WarningCountFlagsPushToFP", resourceCulture); }
        }

        internal static string WaveBlockViewAddBlock
        {
            get { return ResourceManager.GetString("WaveBlockViewAddBlock", resourceCulture); }
        }

        internal static string WaveBlockViewDeleteBlock
        {
            get { return ResourceManager.GetString("WaveBlockViewDeleteBlock", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeARN
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeARN", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeCommunicationInterface
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeCommunicationInterface", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangedAddressOnBus
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangedAddressOnBus", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeDataBytes
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeDataBytes", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangedAttemptCount
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangedAttemptCount", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangedLibraryBlock
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangedLibraryBlock", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangedName
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangedName", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangedTimeOut
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangedTimeOut", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeGatewayEthernetInterface
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeGatewayEthernetInterface", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeIpAddressEthernetInterface
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeIpAddressEthernetInterface", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeMaskEthernetInterface
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeMaskEthernetInterface", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeParity
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeParity", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangePassword
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangePassword", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangePort
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangePort", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangePortEthernetInterface
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangePortEthernetInterface", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangePortGSMInterface
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangePortGSMInterface", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangePpsSource
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangePpsSource", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeSpeedPort
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeSpeedPort", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeStopBits
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeStopBits", resourceCulture); }
        }

        internal static string WaveFaultLocation_ChangeUserName
        {
            get { return ResourceManager.GetString("WaveFaultLocation_ChangeUserName", resourceCulture); }
        }

        internal static string WaveFaultLocation_FileConfigExist
        {
            get { return ResourceManager.GetString("WaveFaultLocation_FileConfigExist", resourceCulture); }
        }

        internal static string WaveFaultLocationSensorBlocks
        {
            get { return ResourceManager.GetString("WaveFaultLocationSensorBlocks", resourceCulture); }
        }

        internal static string WaveFaultLzgBlockIncorrect
        {
            get { return ResourceManager.GetString("WaveFaultLzgBlockIncorrect", resourceCulture); }
        }

        internal static string WaveFaultSignals_LinkOscillography
        {
            get { return ResourceManager.GetString("WaveFaultSignals_LinkOscillography", resourceCulture); }
        }

        internal static string Week_Fri
        {
            get { return ResourceManager.GetString("Week_Fri", resourceCulture); }
        }

        internal static string Week_Mon
        {
            get { return ResourceManager.GetString("Week_Mon", resourceCulture); }
        }

        internal static string Week_Sat
        {
            get { return ResourceManager.GetString("Week_Sat", resourceCulture); }
        }

        internal static string Week_Sun
        {
            get { return ResourceManager.GetString("Week_Sun", resourceCulture); }
        }

        internal static string Week_Thu
        {
            get { return ResourceManager.GetString("Week_Thu", resourceCulture); }
        }

        internal static string Week_Tue
        {
            get { return ResourceManager.GetString("Week_Tue", resourceCulture); }
        }

        internal static string Week_Wed
        {
            get { return ResourceManager.GetString("Week_Wed", resourceCulture); }
        }

        internal static string WorkingFreqItem_WorkingFreqItem_Hz
        {
            get { return ResourceManager.GetString("WorkingFreqItem_WorkingFreqItem_Hz", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Wrong
        {
            get
            {
                object obj = ResourceManager.GetObject("Wrong", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static System.Drawing.Bitmap Wrong1
        {
            get
            {
                object obj = ResourceManager.GetObject("Wrong1", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static System.Drawing.Bitmap Wrong2
        {
            get
            {
                object obj = ResourceManager.GetObject("Wrong2", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static System.Drawing.Bitmap Wrong3
        {
            get
            {
                object obj = ResourceManager.GetObject("Wrong3", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static string WrongDestAddress
        {
            get { return ResourceManager.GetString("WrongDestAddress", resourceCulture); }
        }

        internal static string WrongDestAddressDec
        {
            get { return ResourceManager.GetString("WrongDestAddressDec", resourceCulture); }
        }

        internal static string WrongSourceAddress
        {
            get { return ResourceManager.GetString("WrongSourceAddress", resourceCulture); }
        }

        internal static string WrongSourceAddressDec
        {
            get { return ResourceManager.GetString("WrongSourceAddressDec", resourceCulture); }
        }

        internal static string WrongSourceMask
        {
            get { return ResourceManager.GetString("WrongSourceMask", resourceCulture); }
        }

        internal static string WrongSourceMask_Type
        {
            get { return ResourceManager.GetString("WrongSourceMask_Type", resourceCulture); }
        }

        internal static string WrongSourceMaskDec
        {
            get { return ResourceManager.GetString("WrongSourceMaskDec", resourceCulture); }
        }

        internal static string WrongVector
        {
            get { return ResourceManager.GetString("WrongVector", resourceCulture); }
        }

        internal static System.Drawing.Bitmap YellowLed
        {
            get
            {
                object obj = ResourceManager.GetObject("YellowLed", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static System.Drawing.Bitmap YellowLed24
        {
            get
            {
                object obj = ResourceManager.GetObject("YellowLed24", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
    }
}
