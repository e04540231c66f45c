namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        internal static string TerminalSettingsView2_ChangeWorkingFrequency_IncorrectFrequencyForProtects {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeWorkingFrequency_IncorrectFrequencyForProtects", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingActiveSettingGroup {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingActiveSettingGroup", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingDecoderSignal {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingDecoderSignal", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingDelayInSerialPortCharacters {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingDelayInSerialPortCharacters", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingNumberSettingGroups {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingNumberSettingGroups", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingParitySerialPort {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingParitySerialPort", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingSerialPortBitsNumber {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingSerialPortBitsNumber", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingSerialPortStopBitsNumber {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingSerialPortStopBitsNumber", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingSpeedSerialPort {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingSpeedSerialPort", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingSwitchingSignal {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingSwitchingSignal", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangingSynchronizationSource {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangingSynchronizationSource", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ConditionBaseAddressProtocol103 {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ConditionBaseAddressProtocol103", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_CopyingSettingValuesBetweenGroups {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_CopyingSettingValuesBetweenGroups", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dataGridViewAdditionalEthernetPorts_CellValidating_MACAddressFormatError {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dataGridViewAdditionalEthernetPorts_CellValidating_MACAddressFo" +
                        "rmatError", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dataGridViewDspStates_CellEndEdit_CustomParam {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dataGridViewDspStates_CellEndEdit_CustomParam", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dataGridViewDspStates_CellEndEdit_Fixation {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dataGridViewDspStates_CellEndEdit_Fixation", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dataGridViewDspStates_CellEndEdit_Type {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dataGridViewDspStates_CellEndEdit_Type", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dataGridViewHirshmanParams_CellValidating_Range_Error", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_DecoderSignal {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_DecoderSignal", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_DefaultMenuChanged {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_DefaultMenuChanged", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dtGrdComPorts_CellValidating {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dtGrdComPorts_CellValidating", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dtGrdComPorts_CellValidating_2 {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dtGrdComPorts_CellValidating_2", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dtGrdVwEthernetProtocolAdditionalParameters_CellValidating_Значение_должно_быть_в_диапазоне_от__0_F4__до__1_F4_ {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dtGrdVwEthernetProtocolAdditionalParameters_CellValidating_Знач" +
                        "ение_должно_быть_в_диапазоне_от__0_F4__до__1_F4_", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dtGrdVwEthernetProtocolAdditionalParameters_CellValidating_Значение_не_является_числом_ {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dtGrdVwEthernetProtocolAdditionalParameters_CellValidating_Знач" +
                        "ение_не_является_числом_", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_dtGrdVwEthernetProtocolAdditionalParameters_CellValidating_Параметр_может_иметь_значения___0__ {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_dtGrdVwEthernetProtocolAdditionalParameters_CellValidating_Пара" +
                        "метр_может_иметь_значения___0__", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ECK1SourceIndicationMeasurings {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ECK1SourceIndicationMeasurings", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ECK1SourceManagementMode {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ECK1SourceManagementMode", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ECK1SourceSettingGroup {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ECK1SourceSettingGroup", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_Logic_signals_by_connections {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_Logic_signals_by_connections", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_LoginTimeoutEditing {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_LoginTimeoutEditing", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_NameSettingMaxLength {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_NameSettingMaxLength", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_NameSettingNotNull {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_NameSettingNotNull", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_NameSettingUnique {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_NameSettingUnique", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_No {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_No", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_None {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_None", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_Not_assigned {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_Not_assigned", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_OnInitalizing_Группы_уставок {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_OnInitalizing_Группы_уставок", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_RemoveSelectedSerialProtocols_Удаление_последовательного_протокола {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_RemoveSelectedSerialProtocols_Удаление_последовательного_протоко" +
                        "ла", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_RemoveSettingSuites {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_RemoveSettingSuites", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_RS485 {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_RS485", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_SettlementCycleEditing {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_SettlementCycleEditing", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_SignalOccupieDecoder {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_SignalOccupieDecoder", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_tbSleepTime_Validating_DisplaySettings {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_tbSleepTime_Validating_DisplaySettings", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_TerminalSettingsView2_Front {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_TerminalSettingsView2_Front", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_TerminalSettingsView2_Spad {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_TerminalSettingsView2_Spad", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_The_IP_address_is_the_same_as_0_ {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_The_IP_address_is_the_same_as_0_", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_UpdateHardwareTimeSyncSettingsView__None {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_UpdateHardwareTimeSyncSettingsView__None", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_UpdateHirschmannPropertiesView_Порт__0_ {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_UpdateHirschmannPropertiesView_Порт__0_", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_UpdateSettingSuiteListView__None {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_UpdateSettingSuiteListView__None", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_UpdateSettlementCycleParameters_none {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_UpdateSettlementCycleParameters_none", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_USB {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_USB", resourceCulture);
            }
        }
        
        internal static string TerritoryEnSystem {
            get {
                return ResourceManager.GetString("TerritoryEnSystem", resourceCulture);
            }
        }
        
        internal static string TextBoxEnSystemToolTip {
            get {
                return ResourceManager.GetString("TextBoxEnSystemToolTip", resourceCulture);
            }
        }
        
        internal static string TextBoxSubEnIndustryToolTip {
            get {
                return ResourceManager.GetString("TextBoxSubEnIndustryToolTip", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ThirdStateMark {
            get {
                object obj = ResourceManager.GetObject("ThirdStateMark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ToolTip_NotUseSymbolInName_ {
            get {
                return ResourceManager.GetString("ToolTip_NotUseSymbolInName_", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_ChangeControlPacketResolution {
            get {
                return ResourceManager.GetString("TrancieverBlockView_ChangeControlPacketResolution", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_ChangeDestination {
            get {
                return ResourceManager.GetString("TrancieverBlockView_ChangeDestination", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_ChangeLocStripes {
            get {
                return ResourceManager.GetString("TrancieverBlockView_ChangeLocStripes", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_ChangeMACaddressControlPackets {
            get {
                return ResourceManager.GetString("TrancieverBlockView_ChangeMACaddressControlPackets", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_ChangeTransferMethod {
            get {
                return ResourceManager.GetString("TrancieverBlockView_ChangeTransferMethod", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_ChangingNumberSignals {
            get {
                return ResourceManager.GetString("TrancieverBlockView_ChangingNumberSignals", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_Function {
            get {
                return ResourceManager.GetString("TrancieverBlockView_Function", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_LocationStripes {
            get {
                return ResourceManager.GetString("TrancieverBlockView_LocationStripes", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_Reciever {
            get {
                return ResourceManager.GetString("TrancieverBlockView_Reciever", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_SignalsCount {
            get {
                return ResourceManager.GetString("TrancieverBlockView_SignalsCount", resourceCulture);
            }
        }
        
        internal static string TrancieverBlockView_TransferMethod {
            get {
                return ResourceManager.GetString("TrancieverBlockView_TransferMethod", resourceCulture);
            }
        }
        
        internal static string Transceiver {
            get {
                return ResourceManager.GetString("Transceiver", resourceCulture);
            }
        }
        
        internal static string TransmitterSignalItem_BlockLink_Block_Bit {
            get {
                return ResourceManager.GetString("TransmitterSignalItem_BlockLink_Block_Bit", resourceCulture);
            }
        }
        
        internal static string TransmitterSignalItem_CheckSamePriorities {
            get {
                return ResourceManager.GetString("TransmitterSignalItem_CheckSamePriorities", resourceCulture);
            }
        }
        
        internal static string TransmitterSignalItem_LogicSignal__0__ {
            get {
                return ResourceManager.GetString("TransmitterSignalItem_LogicSignal__0__", resourceCulture);
            }
        }
        
        internal static string TruncValueMustBeInRange {
            get {
                return ResourceManager.GetString("TruncValueMustBeInRange", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap UCFImg {
            get {
                object obj = ResourceManager.GetObject("UCFImg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string UDFSettingsForm_tbG_Validating_Вы_ввели_неверное_число_ {
            get {
                return ResourceManager.GetString("UDFSettingsForm_tbG_Validating_Вы_ввели_неверное_число_", resourceCulture);
            }
        }
        
        internal static string UDFSettingsForm_tbN_Validating_Необходимо_ввести_число_от_0_до_20_ {
            get {
                return ResourceManager.GetString("UDFSettingsForm_tbN_Validating_Необходимо_ввести_число_от_0_до_20_", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Undo {
            get {
                object obj = ResourceManager.GetObject("Undo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap unlink {
            get {
                object obj = ResourceManager.GetObject("unlink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap unlink1 {
            get {
                object obj = ResourceManager.GetObject("unlink1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Up_Strelka {
            get {
                object obj = ResourceManager.GetObject("Up_Strelka", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Up_Strelka1 {
            get {
                object obj = ResourceManager.GetObject("Up_Strelka1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Up_Strelka2 {
            get {
                object obj = ResourceManager.GetObject("Up_Strelka2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Up_Strelka3 {
            get {
                object obj = ResourceManager.GetObject("Up_Strelka3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string UPASK_Transceiver {
            get {
                return ResourceManager.GetString("UPASK_Transceiver", resourceCulture);
            }
        }
        
        internal static string UpaskDigitalSettingsCommand_Change {
            get {
                return ResourceManager.GetString("UpaskDigitalSettingsCommand_Change", resourceCulture);
            }
        }
        
        internal static string UpaskFaultSecureSignalLevel {
            get {
                return ResourceManager.GetString("UpaskFaultSecureSignalLevel", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeByteShift {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeByteShift", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeCmdReserv {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeCmdReserv", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeControlParity {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeControlParity", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeDataBytes {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeDataBytes", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeEnableCmdRec {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeEnableCmdRec", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeEnableCmdTrans {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeEnableCmdTrans", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeEnableLineInterface {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeEnableLineInterface", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeInOutFunctionDDM {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeInOutFunctionDDM", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeLoopbackTest {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeLoopbackTest", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeRecAddres {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeRecAddres", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeRecAddrReserv {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeRecAddrReserv", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeSFPModuleControl {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeSFPModuleControl", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeSFPModuleSetting {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeSFPModuleSetting", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeSFPModuleThresHoldDownErr {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeSFPModuleThresHoldDownErr", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeSFPModuleThresHoldDownWarn {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeSFPModuleThresHoldDownWarn", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeSFPModuleThresHoldUpWarn {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeSFPModuleThresHoldUpWarn", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeSpeed {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeSpeed", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeSyncLineInterface {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeSyncLineInterface", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeTimeThresHold {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeTimeThresHold", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeTransAddres {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeTransAddres", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeTransAddrReserv {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeTransAddrReserv", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeTypeInterface {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeTypeInterface", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_ChangeTypeLineInterface {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_ChangeTypeLineInterface", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettings_SetUpaskLineInterface {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettings_SetUpaskLineInterface", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettingsChangeStopBits {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettingsChangeStopBits", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettingsCommand_ChangeSignalInputBinding {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettingsCommand_ChangeSignalInputBinding", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettingsCommand_ChangeSignalRecInOut {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettingsCommand_ChangeSignalRecInOut", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettingsCommand_ChangeSignalTransferDuration {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettingsCommand_ChangeSignalTransferDuration", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettingsCommand_ChangeSignalTransferInOut {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettingsCommand_ChangeSignalTransferInOut", resourceCulture);
            }
        }
        
        internal static string UpaskInterfaceSettingsCommand_ChangeSignalTransferMode {
            get {
                return ResourceManager.GetString("UpaskInterfaceSettingsCommand_ChangeSignalTransferMode", resourceCulture);
            }
        }
        
        internal static string UpaskIntrefaceSettings_ChangeCmdCount {
            get {
                return ResourceManager.GetString("UpaskIntrefaceSettings_ChangeCmdCount", resourceCulture);
            }
        }
        
        internal static string UpaskIntrefaceSettings_ChangeSFPModuleThresHoldUpErr {
            get {
                return ResourceManager.GetString("UpaskIntrefaceSettings_ChangeSFPModuleThresHoldUpErr", resourceCulture);
            }
        }
        
        internal static string UpaskLineInterfaceTranceiver {
            get {
                return ResourceManager.GetString("UpaskLineInterfaceTranceiver", resourceCulture);
            }
        }
        
        internal static string UpaskManageControl_StateWritingError {
            get {
                return ResourceManager.GetString("UpaskManageControl_StateWritingError", resourceCulture);
            }
        }
        
        internal static string UpaskReassigningCmdChanging {
            get {
                return ResourceManager.GetString("UpaskReassigningCmdChanging", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeLineInterfaceSignalTransferDurationForAll {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeLineInterfaceSignalTransferDurationForAll", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverAttenuatorIsOn_CreateCommand_Вкл_выкл_аттенюатора {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverAttenuatorIsOn_CreateCommand_Вкл_выкл_аттенюат" +
                        "ора", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverBlockSignalNoiseLevel {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverBlockSignalNoiseLevel", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverCentralFreq {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverCentralFreq", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverDigitalTrans {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverDigitalTrans", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverIsBlocked {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverIsBlocked", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverIsOn {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverIsOn", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverLevelControl {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverLevelControl", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverNominalBandwidth {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverNominalBandwidth", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSecureSignalFreq {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSecureSignalFreq", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSecureSignStockWarningLevel {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSecureSignStockWarningLevel", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSensitivity {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSensitivity", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSignalCmdName {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSignalCmdName", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSignalDigitalTransmission {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSignalDigitalTransmission", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSignalFrequency1 {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSignalFrequency1", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSignalInOut {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSignalInOut", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelay {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelay", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelayForAll {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelayForAll", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverSpectrumIsInverse {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverSpectrumIsInverse", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverTelemechanic {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverTelemechanic", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverTelemechanicFreq {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverTelemechanicFreq", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverUnBlocked {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverUnBlocked", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskRecieverWarningSignalNoiseLevel {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskRecieverWarningSignalNoiseLevel", resourceCulture);
            }
        }
        
        internal static string UpaskSettingsCommand_ChangeUpaskTransmitterAlarmSecureSignLevel {
            get {
                return ResourceManager.GetString("UpaskSettingsCommand_ChangeUpaskTransmitterAlarmSecureSignLevel", resourceCulture);
            }
        }
    }
}
