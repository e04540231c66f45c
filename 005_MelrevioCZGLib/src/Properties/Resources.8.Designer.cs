namespace Melrevio.CZGLib.Properties {
    public partial class Resources {
        
        public static string SwitchResourceType_Mechanical {
            get {
                return ResourceManager.GetString("SwitchResourceType_Mechanical", resourceCulture);
            }
        }
        
        public static string SwitchResourceType_Switching {
            get {
                return ResourceManager.GetString("SwitchResourceType_Switching", resourceCulture);
            }
        }
        
        public static string SwitchResourceVerificationRule_Verify_Error1 {
            get {
                return ResourceManager.GetString("SwitchResourceVerificationRule_Verify_Error1", resourceCulture);
            }
        }
        
        public static string SwitchResourceVerificationRule_Verify_Error2 {
            get {
                return ResourceManager.GetString("SwitchResourceVerificationRule_Verify_Error2", resourceCulture);
            }
        }
        
        public static string SwitchResourceVerificationRule_Verify_Error3 {
            get {
                return ResourceManager.GetString("SwitchResourceVerificationRule_Verify_Error3", resourceCulture);
            }
        }
        
        public static string SwitchResourceVerificationRule_Verify_Error4 {
            get {
                return ResourceManager.GetString("SwitchResourceVerificationRule_Verify_Error4", resourceCulture);
            }
        }
        
        public static string SyncMmsFcdaIntAddr_GetMmsClientVar___0___ {
            get {
                return ResourceManager.GetString("SyncMmsFcdaIntAddr_GetMmsClientVar___0___", resourceCulture);
            }
        }
        
        public static string SyncResourceOfSwitchesElement__0__ф__1_____2_ {
            get {
                return ResourceManager.GetString("SyncResourceOfSwitchesElement__0__ф__1_____2_", resourceCulture);
            }
        }
        
        public static string SyncResourceOfSwitchesElement__0__ф__1__вкл__точка__2___3__ {
            get {
                return ResourceManager.GetString("SyncResourceOfSwitchesElement__0__ф__1__вкл__точка__2___3__", resourceCulture);
            }
        }
        
        public static string SyncResourceOfSwitchesElement__0__ф__1__откл__точка__2___3__ {
            get {
                return ResourceManager.GetString("SyncResourceOfSwitchesElement__0__ф__1__откл__точка__2___3__", resourceCulture);
            }
        }
        
        public static string TelealarmTypeExtensions_Digital_input_block {
            get {
                return ResourceManager.GetString("TelealarmTypeExtensions_Digital_input_block", resourceCulture);
            }
        }
        
        public static string TelealarmTypeExtensions_GOOSE {
            get {
                return ResourceManager.GetString("TelealarmTypeExtensions_GOOSE", resourceCulture);
            }
        }
        
        public static string TelealarmTypeExtensions_mA_input {
            get {
                return ResourceManager.GetString("TelealarmTypeExtensions_mA_input", resourceCulture);
            }
        }
        
        public static string TelealarmTypeExtensions_MMS {
            get {
                return ResourceManager.GetString("TelealarmTypeExtensions_MMS", resourceCulture);
            }
        }
        
        public static string TelealarmTypeExtensions_Modbus {
            get {
                return ResourceManager.GetString("TelealarmTypeExtensions_Modbus", resourceCulture);
            }
        }
        
        public static string TelealarmTypeExtensions_Unknown_signal_type {
            get {
                return ResourceManager.GetString("TelealarmTypeExtensions_Unknown_signal_type", resourceCulture);
            }
        }
        
        public static string TelealarmTypeExtensions_МЭК_104 {
            get {
                return ResourceManager.GetString("TelealarmTypeExtensions_МЭК_104", resourceCulture);
            }
        }
        
        public static string TerminalSettingsView2_ChangeProgramSyncEthernetProtocol_HardwareSyncAutoOn {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeProgramSyncEthernetProtocol_HardwareSyncAutoOn", resourceCulture);
            }
        }
        
        public static string TerminalSettingsView2_InvalidBaseAddressProtocol103 {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_InvalidBaseAddressProtocol103", resourceCulture);
            }
        }
        
        public static string TestRelayVerificationRule_Verify {
            get {
                return ResourceManager.GetString("TestRelayVerificationRule_Verify", resourceCulture);
            }
        }
        
        public static string TheMaximumNetworkTrafficForBlockHasBeenExceeded {
            get {
                return ResourceManager.GetString("TheMaximumNetworkTrafficForBlockHasBeenExceeded", resourceCulture);
            }
        }
        
        public static string TheMaximumNumberOfSignalsHasBeenExceeded {
            get {
                return ResourceManager.GetString("TheMaximumNumberOfSignalsHasBeenExceeded", resourceCulture);
            }
        }
        
        public static string TheMaximumNumberOfThreadsHasBeenExceeded {
            get {
                return ResourceManager.GetString("TheMaximumNumberOfThreadsHasBeenExceeded", resourceCulture);
            }
        }
        
        public static string TheValidRange {
            get {
                return ResourceManager.GetString("TheValidRange", resourceCulture);
            }
        }
        
        public static string ThreeEnd {
            get {
                return ResourceManager.GetString("ThreeEnd", resourceCulture);
            }
        }
        
        public static string Thyristor {
            get {
                return ResourceManager.GetString("Thyristor", resourceCulture);
            }
        }
        
        public static string TNRpn {
            get {
                return ResourceManager.GetString("TNRpn", resourceCulture);
            }
        }
        
        public static string TrancieverBlockView_Reciever {
            get {
                return ResourceManager.GetString("TrancieverBlockView_Reciever", resourceCulture);
            }
        }
        
        public static string TrancieverBlockView_Tranciever {
            get {
                return ResourceManager.GetString("TrancieverBlockView_Tranciever", resourceCulture);
            }
        }
        
        public static string TrancieverBlockView_Transmitter {
            get {
                return ResourceManager.GetString("TrancieverBlockView_Transmitter", resourceCulture);
            }
        }
        
        public static string Transceiver {
            get {
                return ResourceManager.GetString("Transceiver", resourceCulture);
            }
        }
        
        public static string TransferMethod {
            get {
                return ResourceManager.GetString("TransferMethod", resourceCulture);
            }
        }
        
        public static string TransferMode_FixedDuration {
            get {
                return ResourceManager.GetString("TransferMode_FixedDuration", resourceCulture);
            }
        }
        
        public static string TransferMode_Following {
            get {
                return ResourceManager.GetString("TransferMode_Following", resourceCulture);
            }
        }
        
        public static string TransferModeCommand {
            get {
                return ResourceManager.GetString("TransferModeCommand", resourceCulture);
            }
        }
        
        public static string Truck {
            get {
                return ResourceManager.GetString("Truck", resourceCulture);
            }
        }
        
        public static string TruckSwitch {
            get {
                return ResourceManager.GetString("TruckSwitch", resourceCulture);
            }
        }
        
        public static string TruckWithFuses {
            get {
                return ResourceManager.GetString("TruckWithFuses", resourceCulture);
            }
        }
        
        public static string TruckWithTransformer {
            get {
                return ResourceManager.GetString("TruckWithTransformer", resourceCulture);
            }
        }
        
        public static string TwoFrequencyCons {
            get {
                return ResourceManager.GetString("TwoFrequencyCons", resourceCulture);
            }
        }
        
        public static string TwoFrequencyParall {
            get {
                return ResourceManager.GetString("TwoFrequencyParall", resourceCulture);
            }
        }
        
        public static string TypeLineInterface_C37_SFP {
            get {
                return ResourceManager.GetString("TypeLineInterface_C37_SFP", resourceCulture);
            }
        }
        
        public static string TypeLineInterface_C37_ST {
            get {
                return ResourceManager.GetString("TypeLineInterface_C37_ST", resourceCulture);
            }
        }
        
        public static string TypeLineInterface_E1_SFP {
            get {
                return ResourceManager.GetString("TypeLineInterface_E1_SFP", resourceCulture);
            }
        }
        
        public static string TypeLineInterface_OB_SFP {
            get {
                return ResourceManager.GetString("TypeLineInterface_OB_SFP", resourceCulture);
            }
        }
        
        public static string UnilateralWFL {
            get {
                return ResourceManager.GetString("UnilateralWFL", resourceCulture);
            }
        }
        
        public static string UnilateralWFLOverPAR {
            get {
                return ResourceManager.GetString("UnilateralWFLOverPAR", resourceCulture);
            }
        }
        
        public static string UPASK_HFPP {
            get {
                return ResourceManager.GetString("UPASK_HFPP", resourceCulture);
            }
        }
        
        public static string UPASK_HFPPK {
            get {
                return ResourceManager.GetString("UPASK_HFPPK", resourceCulture);
            }
        }
        
        public static string UPASK_Receiver {
            get {
                return ResourceManager.GetString("UPASK_Receiver", resourceCulture);
            }
        }
        
        public static string UPASK_Transceiver {
            get {
                return ResourceManager.GetString("UPASK_Transceiver", resourceCulture);
            }
        }
        
        public static string UPASK_Transmitter {
            get {
                return ResourceManager.GetString("UPASK_Transmitter", resourceCulture);
            }
        }
        
        public static string UpaskBlocksView2_AddOnlyOneBlock {
            get {
                return ResourceManager.GetString("UpaskBlocksView2_AddOnlyOneBlock", resourceCulture);
            }
        }
        
        public static string UPASKParametersVeryficationRule_Verify_UpaskSamePriorityInGroup {
            get {
                return ResourceManager.GetString("UPASKParametersVeryficationRule_Verify_UpaskSamePriorityInGroup", resourceCulture);
            }
        }
        
        public static string UpaskReceiver_HF_SPR_FAddress {
            get {
                return ResourceManager.GetString("UpaskReceiver_HF_SPR_FAddress", resourceCulture);
            }
        }
        
        public static string UpaskReciever_DigitalCmdTrans {
            get {
                return ResourceManager.GetString("UpaskReciever_DigitalCmdTrans", resourceCulture);
            }
        }
        
        public static string UpaskReciever_HF_R_RT_ {
            get {
                return ResourceManager.GetString("UpaskReciever_HF_R_RT_", resourceCulture);
            }
        }
        
        public static string UpaskReciever_HF_SR_FAddreess {
            get {
                return ResourceManager.GetString("UpaskReciever_HF_SR_FAddreess", resourceCulture);
            }
        }
        
        public static string UpaskReciever_R_RT_ {
            get {
                return ResourceManager.GetString("UpaskReciever_R_RT_", resourceCulture);
            }
        }
        
        public static string UpaskReciever_RecieveCmd {
            get {
                return ResourceManager.GetString("UpaskReciever_RecieveCmd", resourceCulture);
            }
        }
        
        public static string UpaskReciever_RecieveCmdHFPP {
            get {
                return ResourceManager.GetString("UpaskReciever_RecieveCmdHFPP", resourceCulture);
            }
        }
        
        public static string UpaskReciever_SR_FAddreess {
            get {
                return ResourceManager.GetString("UpaskReciever_SR_FAddreess", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_AutotestIntervals__Hour {
            get {
                return ResourceManager.GetString("UpaskStaticData_AutotestIntervals__Hour", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_AutotestIntervals_Min {
            get {
                return ResourceManager.GetString("UpaskStaticData_AutotestIntervals_Min", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_Groups_A {
            get {
                return ResourceManager.GetString("UpaskStaticData_Groups_A", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_Groups_B {
            get {
                return ResourceManager.GetString("UpaskStaticData_Groups_B", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_LowTrackLevelValues_Minus6 {
            get {
                return ResourceManager.GetString("UpaskStaticData_LowTrackLevelValues_Minus6", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_LowTrackLevelValues_Off {
            get {
                return ResourceManager.GetString("UpaskStaticData_LowTrackLevelValues_Off", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_Telemechanic200bps {
            get {
                return ResourceManager.GetString("UpaskStaticData_Telemechanic200bps", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_Telemechanic300bps {
            get {
                return ResourceManager.GetString("UpaskStaticData_Telemechanic300bps", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_TelemechanicOf {
            get {
                return ResourceManager.GetString("UpaskStaticData_TelemechanicOf", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_TermCommands_Reset {
            get {
                return ResourceManager.GetString("UpaskStaticData_TermCommands_Reset", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_TermCommands_ResetAutotest {
            get {
                return ResourceManager.GetString("UpaskStaticData_TermCommands_ResetAutotest", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_TermCommands_Start {
            get {
                return ResourceManager.GetString("UpaskStaticData_TermCommands_Start", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_TermCommands_StartAutotest {
            get {
                return ResourceManager.GetString("UpaskStaticData_TermCommands_StartAutotest", resourceCulture);
            }
        }
        
        public static string UpaskStaticData_TermCommands_Сброс_ResetIndication {
            get {
                return ResourceManager.GetString("UpaskStaticData_TermCommands_Сброс_ResetIndication", resourceCulture);
            }
        }
        
        public static string UpaskTransmitter_DigitalCmdRec {
            get {
                return ResourceManager.GetString("UpaskTransmitter_DigitalCmdRec", resourceCulture);
            }
        }
        
        public static string UpaskTransmitter_HF_ST_FAddress {
            get {
                return ResourceManager.GetString("UpaskTransmitter_HF_ST_FAddress", resourceCulture);
            }
        }
        
        public static string UpaskTransmitter_HF_T_RT_ {
            get {
                return ResourceManager.GetString("UpaskTransmitter_HF_T_RT_", resourceCulture);
            }
        }
        
        public static string UpaskTransmitter_SendCmd {
            get {
                return ResourceManager.GetString("UpaskTransmitter_SendCmd", resourceCulture);
            }
        }
        
        public static string UpaskTransmitter_ST_FAddress {
            get {
                return ResourceManager.GetString("UpaskTransmitter_ST_FAddress", resourceCulture);
            }
        }
        
        public static string UpaskTransmitter_T_RT_ {
            get {
                return ResourceManager.GetString("UpaskTransmitter_T_RT_", resourceCulture);
            }
        }
        
        public static string UserDynamicElement {
            get {
                return ResourceManager.GetString("UserDynamicElement", resourceCulture);
            }
        }
        
        public static string UserImageElement {
            get {
                return ResourceManager.GetString("UserImageElement", resourceCulture);
            }
        }
        
        public static string UseSlowLogicChanging {
            get {
                return ResourceManager.GetString("UseSlowLogicChanging", resourceCulture);
            }
        }
        
        public static string UseValidRevision {
            get {
                return ResourceManager.GetString("UseValidRevision", resourceCulture);
            }
        }
        
        public static string VAL {
            get {
                return ResourceManager.GetString("VAL", resourceCulture);
            }
        }
        
        public static string ValidationMacOrAppIdOrSvId {
            get {
                return ResourceManager.GetString("ValidationMacOrAppIdOrSvId", resourceCulture);
            }
        }
        
        public static string ValidationMacOrAppIdOrSvIdRule {
            get {
                return ResourceManager.GetString("ValidationMacOrAppIdOrSvIdRule", resourceCulture);
            }
        }
        
        public static string ValidNotChar {
            get {
                return ResourceManager.GetString("ValidNotChar", resourceCulture);
            }
        }
        
        public static string ValidNotCharNotParameter {
            get {
                return ResourceManager.GetString("ValidNotCharNotParameter", resourceCulture);
            }
        }
        
        public static string VectorGroupCorrectorControl_Name_already_in_use {
            get {
                return ResourceManager.GetString("VectorGroupCorrectorControl_Name_already_in_use", resourceCulture);
            }
        }
        
        public static string VectorGroupCorrectorControl_The_name_cannot_be_empty {
            get {
                return ResourceManager.GetString("VectorGroupCorrectorControl_The_name_cannot_be_empty", resourceCulture);
            }
        }
        
        public static string VectorGroupCorrectorVerificationRule_ZeroSequenceCurrent_ErrorMsg {
            get {
                return ResourceManager.GetString("VectorGroupCorrectorVerificationRule_ZeroSequenceCurrent_ErrorMsg", resourceCulture);
            }
        }
        
        public static string VectorGroupsOrderedRule_GetProblemResolver_Выполняется_сброс_группировки_векторов_с_нарушенной_целостностью_ {
            get {
                return ResourceManager.GetString("VectorGroupsOrderedRule_GetProblemResolver_Выполняется_сброс_группировки_векторов_с_нарушенной_целостностью_", resourceCulture);
            }
        }
        
        public static string VectorGroupsOrderedRule_Verify_Нарушена_целостность_группировки_некоторых_векторов__Группировка_этих_векторов_будут_сброшены_ {
            get {
                return ResourceManager.GetString("VectorGroupsOrderedRule_Verify_Нарушена_целостность_группировки_некоторых_векторов__Группировка_этих_векторов_будут_сброшены_", resourceCulture);
            }
        }
        
        public static string VerificationRule_CorrectorErrorPhsCTrat {
            get {
                return ResourceManager.GetString("VerificationRule_CorrectorErrorPhsCTrat", resourceCulture);
            }
        }
        
        public static string VerifyGSEControls {
            get {
                return ResourceManager.GetString("VerifyGSEControls", resourceCulture);
            }
        }
        
        public static string VersionAdjustments {
            get {
                return ResourceManager.GetString("VersionAdjustments", resourceCulture);
            }
        }
        
        public static string VirtualBlockBitsLinkError {
            get {
                return ResourceManager.GetString("VirtualBlockBitsLinkError", resourceCulture);
            }
        }
        
        public static string VirtualKeyOcsItem_OutputName {
            get {
                return ResourceManager.GetString("VirtualKeyOcsItem_OutputName", resourceCulture);
            }
        }
        
        public static string VoltageTransformerWithThreeWindings {
            get {
                return ResourceManager.GetString("VoltageTransformerWithThreeWindings", resourceCulture);
            }
        }
        
        public static string VoltageTransformerWithTwoWindings {
            get {
                return ResourceManager.GetString("VoltageTransformerWithTwoWindings", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WarningThereIsNameDuplicatesInDataSets {
            get {
                return ResourceManager.GetString("WarningThereIsNameDuplicatesInDataSets", resourceCulture);
            }
        }
        
        public static string WaveFaultDiscreteBlocksAbsent {
            get {
                return ResourceManager.GetString("WaveFaultDiscreteBlocksAbsent", resourceCulture);
            }
        }
        
        public static string WaveFaultLocation_SignalRPV {
            get {
                return ResourceManager.GetString("WaveFaultLocation_SignalRPV", resourceCulture);
            }
        }
        
        public static string WaveFaultLocation_StartOMPLine {
            get {
                return ResourceManager.GetString("WaveFaultLocation_StartOMPLine", resourceCulture);
            }
        }
        
        public static string WaveFaultLocationVerificationRule_NotAddedAnalogInputCurrentLink {
            get {
                return ResourceManager.GetString("WaveFaultLocationVerificationRule_NotAddedAnalogInputCurrentLink", resourceCulture);
            }
        }
        
        public static string WaveFaultLocationVerificationRule_NotAddedAnalogInputVoltageLink {
            get {
                return ResourceManager.GetString("WaveFaultLocationVerificationRule_NotAddedAnalogInputVoltageLink", resourceCulture);
            }
        }
        
        public static string WaveFaultLocationVerificationRule_NotAddedFileConfig {
            get {
                return ResourceManager.GetString("WaveFaultLocationVerificationRule_NotAddedFileConfig", resourceCulture);
            }
        }
        
        public static string WaveFaultLocationVerificationRule_NotAddedImosLink {
            get {
                return ResourceManager.GetString("WaveFaultLocationVerificationRule_NotAddedImosLink", resourceCulture);
            }
        }
        
        public static string WaveFaultLocationVerificationRule_StartVFLSelectItemImos {
            get {
                return ResourceManager.GetString("WaveFaultLocationVerificationRule_StartVFLSelectItemImos", resourceCulture);
            }
        }
        
        public static string Winding {
            get {
                return ResourceManager.GetString("Winding", resourceCulture);
            }
        }
        
        public static string WithPriority {
            get {
                return ResourceManager.GetString("WithPriority", resourceCulture);
            }
        }
        
        public static string WrongVector {
            get {
                return ResourceManager.GetString("WrongVector", resourceCulture);
            }
        }
        
        public static string Сommand_CahngePDo {
            get {
                return ResourceManager.GetString("Сommand_CahngePDo", resourceCulture);
            }
        }
        
        public static string Сommand_CahngePLn {
            get {
                return ResourceManager.GetString("Сommand_CahngePLn", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeDaName {
            get {
                return ResourceManager.GetString("Сommand_ChangeDaName", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeDesc {
            get {
                return ResourceManager.GetString("Сommand_ChangeDesc", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeDoName {
            get {
                return ResourceManager.GetString("Сommand_ChangeDoName", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeIntAddr {
            get {
                return ResourceManager.GetString("Сommand_ChangeIntAddr", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeLdinst {
            get {
                return ResourceManager.GetString("Сommand_ChangeLdinst", resourceCulture);
            }
        }
        
        public static string Сommand_ChangelnClass {
            get {
                return ResourceManager.GetString("Сommand_ChangelnClass", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeLnInst {
            get {
                return ResourceManager.GetString("Сommand_ChangeLnInst", resourceCulture);
            }
        }
        
        public static string Сommand_ChangePDa {
            get {
                return ResourceManager.GetString("Сommand_ChangePDa", resourceCulture);
            }
        }
        
        public static string Сommand_ChangePrefix {
            get {
                return ResourceManager.GetString("Сommand_ChangePrefix", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeServiceType {
            get {
                return ResourceManager.GetString("Сommand_ChangeServiceType", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeSrcCbName {
            get {
                return ResourceManager.GetString("Сommand_ChangeSrcCbName", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeSrcLdInst {
            get {
                return ResourceManager.GetString("Сommand_ChangeSrcLdInst", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeSrcLnClass {
            get {
                return ResourceManager.GetString("Сommand_ChangeSrcLnClass", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeSrcLnInst {
            get {
                return ResourceManager.GetString("Сommand_ChangeSrcLnInst", resourceCulture);
            }
        }
        
        public static string Сommand_ChangeSrcPrefix {
            get {
                return ResourceManager.GetString("Сommand_ChangeSrcPrefix", resourceCulture);
            }
        }
        
        public static string Сommand_СhangeIedName {
            get {
                return ResourceManager.GetString("Сommand_СhangeIedName", resourceCulture);
            }
        }
    }
}
