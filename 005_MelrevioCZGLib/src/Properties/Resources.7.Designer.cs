namespace Melrevio.CZGLib.Properties {
    public partial class Resources {
        public static string PlaceOfControl {
            get {
                return ResourceManager.GetString("PlaceOfControl", resourceCulture);
            }
        }

        public static string PlaceOfControl2 {
            get {
                return ResourceManager.GetString("PlaceOfControl2", resourceCulture);
            }
        }

        public static string PresenceSlowLogicVerification_Verify_ErrorMessage {
            get {
                return ResourceManager.GetString("PresenceSlowLogicVerification_Verify_ErrorMessage", resourceCulture);
            }
        }

        public static string ProblemNameFiles {
            get {
                return ResourceManager.GetString("ProblemNameFiles", resourceCulture);
            }
        }

        public static string ProjectParametersVerificationRule_OutdatedVersionOfArchive {
            get {
                return ResourceManager.GetString("ProjectParametersVerificationRule_OutdatedVersionOfArchive", resourceCulture);
            }
        }

        public static string ProjectParametersVerificationRule_SwitchControlEnabledProtocolVerification {
            get {
                return ResourceManager.GetString("ProjectParametersVerificationRule_SwitchControlEnabledProtocolVerification", resourceCulture);
            }
        }

        public static string ProjectParametersVerificationRule_SwitchControlProtocolVerification {
            get {
                return ResourceManager.GetString("ProjectParametersVerificationRule_SwitchControlProtocolVerification", resourceCulture);
            }
        }

        public static string ProtectId5InputsError {
            get {
                return ResourceManager.GetString("ProtectId5InputsError", resourceCulture);
            }
        }

        public static string ProtectInputMustBeBindedOnAppropriateVectorType_VerifyProtect_Вход_с_номером__0__защиты__1____2___привязан_к_неверному_вектору__тип_входа_отличается_от_типа_привязанного_вектора_ {
            get {
                return ResourceManager.GetString("ProtectInputMustBeBindedOnAppropriateVectorType_VerifyProtect_Вход_с_номером__0__защиты__1____2___привязан_к_неверному_вектору__тип_входа_отличается_от_типа_привязанного_вектора_", resourceCulture);
            }
        }

        public static string ProtectInputPhaseItem_ToString_ф__ {
            get {
                return ResourceManager.GetString("ProtectInputPhaseItem_ToString_ф__", resourceCulture);
            }
        }

        public static string ProtectInputsMustBeBinded_InputIsNotCorrectAssigned {
            get {
                return ResourceManager.GetString("ProtectInputsMustBeBinded_InputIsNotCorrectAssigned", resourceCulture);
            }
        }

        public static string ProtectInputsMustBeBinded_VerifyProtect_Вход_с_номером__0__защиты__1____2___не_привязан_ {
            get {
                return ResourceManager.GetString("ProtectInputsMustBeBinded_VerifyProtect_Вход_с_номером__0__защиты__1____2___не_привязан_", resourceCulture);
            }
        }

        public static string ProtectionType {
            get {
                return ResourceManager.GetString("ProtectionType", resourceCulture);
            }
        }

        public static string ProtectNotFound {
            get {
                return ResourceManager.GetString("ProtectNotFound", resourceCulture);
            }
        }

        public static string ProtectSettingNotValid {
            get {
                return ResourceManager.GetString("ProtectSettingNotValid", resourceCulture);
            }
        }

        public static string ProtectSettingsImportError {
            get {
                return ResourceManager.GetString("ProtectSettingsImportError", resourceCulture);
            }
        }

        public static string ProtectSettingsUnitShouldBeCorrect_VerifyProtect_Неверное_значение_единицы_измерения_уставки__0__защиты__1___Единица_измерения_уставки_будет_исправлена_ {
            get {
                return ResourceManager.GetString("ProtectSettingsUnitShouldBeCorrect_VerifyProtect_Неверное_значение_единицы_измерения_уставки__0__защиты__1___Единица_измерения_уставки_будет_исправлена_", resourceCulture);
            }
        }

        public static string ProtectType {
            get {
                return ResourceManager.GetString("ProtectType", resourceCulture);
            }
        }

        public static string ProtectType_DFZ {
            get {
                return ResourceManager.GetString("ProtectType_DFZ", resourceCulture);
            }
        }

        public static string ProtectType_DFZPK10 {
            get {
                return ResourceManager.GetString("ProtectType_DFZPK10", resourceCulture);
            }
        }

        public static string ProtectType_DFZPK10NPM {
            get {
                return ResourceManager.GetString("ProtectType_DFZPK10NPM", resourceCulture);
            }
        }

        public static string ProtectType_DFZPK20 {
            get {
                return ResourceManager.GetString("ProtectType_DFZPK20", resourceCulture);
            }
        }

        public static string ProtectType_DFZPK20NPM {
            get {
                return ResourceManager.GetString("ProtectType_DFZPK20NPM", resourceCulture);
            }
        }

        public static string ProtectType_NZ {
            get {
                return ResourceManager.GetString("ProtectType_NZ", resourceCulture);
            }
        }

        public static string ProtectType_NZPK10 {
            get {
                return ResourceManager.GetString("ProtectType_NZPK10", resourceCulture);
            }
        }

        public static string ProtectType_NZPK20 {
            get {
                return ResourceManager.GetString("ProtectType_NZPK20", resourceCulture);
            }
        }

        public static string ProtectType_PPZ {
            get {
                return ResourceManager.GetString("ProtectType_PPZ", resourceCulture);
            }
        }

        public static string ProtectUnitNotFound {
            get {
                return ResourceManager.GetString("ProtectUnitNotFound", resourceCulture);
            }
        }

        public static string ProtectUstavkaValueCanNotBeUnique {
            get {
                return ResourceManager.GetString("ProtectUstavkaValueCanNotBeUnique", resourceCulture);
            }
        }

        public static string ProtectUstavkaValueMustBeApplyFormula {
            get {
                return ResourceManager.GetString("ProtectUstavkaValueMustBeApplyFormula", resourceCulture);
            }
        }

        public static string ProtectUstavkaValueMustBeInRange_GetProblemResolver_Значение_уставки_приводится_к_диапазону_ {
            get {
                return ResourceManager.GetString("ProtectUstavkaValueMustBeInRange_GetProblemResolver_Значение_уставки_приводится_к_диапазону_", resourceCulture);
            }
        }

        public static string ProtectUstavkaValueMustBeInRange_VerifyProtect_Setting_value__0_____1___of_protect__2_____3___in_setting_group__4_____5___is_out_of_range__Setting_value___6___Range___7______8__ {
            get {
                return ResourceManager.GetString("ProtectUstavkaValueMustBeInRange_VerifyProtect_Setting_value__0_____1___of_protect__2_____3___in_setting_group__4_____5___is_out_of_range__Setting_value___6___Range___7______8__", resourceCulture);
            }
        }

        public static string ProtectUstavkaValueMustBeInRange_VerifyProtect_Значение_уставки__0____1___защиты__2____3___не_входит_в_установленный_диапазон__Значение_уставки___4___Диапазон___5____6__ {
            get {
                return ResourceManager.GetString("ProtectUstavkaValueMustBeInRange_VerifyProtect_Значение_уставки__0____1___защиты__2____3___не_входит_в_установленный_диапазон__Значение_уставки___4___Диапазон___5____6__", resourceCulture);
            }
        }

        public static string ProtectVersionsInfo {
            get {
                return ResourceManager.GetString("ProtectVersionsInfo", resourceCulture);
            }
        }

        public static string RangeDoubleOr {
            get {
                return ResourceManager.GetString("RangeDoubleOr", resourceCulture);
            }
        }

        public static string RealVectorsShouldBeInOrderWithRealChains_GetSortProblemResolver_Msg {
            get {
                return ResourceManager.GetString("RealVectorsShouldBeInOrderWithRealChains_GetSortProblemResolver_Msg", resourceCulture);
            }
        }

        public static string RealVectorsShouldBeInOrderWithRealChains_Verify_1 {
            get {
                return ResourceManager.GetString("RealVectorsShouldBeInOrderWithRealChains_Verify_1", resourceCulture);
            }
        }

        public static string RealVectorsShouldBeInOrderWithRealChains_Verify_Err2 {
            get {
                return ResourceManager.GetString("RealVectorsShouldBeInOrderWithRealChains_Verify_Err2", resourceCulture);
            }
        }

        public static string RealVectorsShouldBeInOrderWithRealChainsSorting {
            get {
                return ResourceManager.GetString("RealVectorsShouldBeInOrderWithRealChainsSorting", resourceCulture);
            }
        }

        public static string RealVectorsShouldBeInOrderWithRealChainsVerifyError {
            get {
                return ResourceManager.GetString("RealVectorsShouldBeInOrderWithRealChainsVerifyError", resourceCulture);
            }
        }

        public static string ReceptionCircuit {
            get {
                return ResourceManager.GetString("ReceptionCircuit", resourceCulture);
            }
        }

        public static string RectangleElement {
            get {
                return ResourceManager.GetString("RectangleElement", resourceCulture);
            }
        }

        public static string RegistratorGroupsNamesStateDspName {
            get {
                return ResourceManager.GetString("RegistratorGroupsNamesStateDspName", resourceCulture);
            }
        }

        public static string RegistratorGroupsNamesStateSsfName {
            get {
                return ResourceManager.GetString("RegistratorGroupsNamesStateSsfName", resourceCulture);
            }
        }

        public static string RemoteDevice {
            get {
                return ResourceManager.GetString("RemoteDevice", resourceCulture);
            }
        }

        public static string RemoteDevice_AKPA_B {
            get {
                return ResourceManager.GetString("RemoteDevice_AKPA_B", resourceCulture);
            }
        }

        public static string RemoteDevice_ANKA_AVPA {
            get {
                return ResourceManager.GetString("RemoteDevice_ANKA_AVPA", resourceCulture);
            }
        }

        public static string RemoteDevice_AVZK_80 {
            get {
                return ResourceManager.GetString("RemoteDevice_AVZK_80", resourceCulture);
            }
        }

        public static string RemoteDevice_SYBENOR {
            get {
                return ResourceManager.GetString("RemoteDevice_SYBENOR", resourceCulture);
            }
        }

        public static string RemoteDevice_HFTO {
            get {
                return ResourceManager.GetString("RemoteDevice_HFTO", resourceCulture);
            }
        }

        public static string RemoteDevice_LineR {
            get {
                return ResourceManager.GetString("RemoteDevice_LineR", resourceCulture);
            }
        }

        public static string RemoteDevice_PVZ_90 {
            get {
                return ResourceManager.GetString("RemoteDevice_PVZ_90", resourceCulture);
            }
        }

        public static string RemoteDevice_PVZ_AK {
            get {
                return ResourceManager.GetString("RemoteDevice_PVZ_AK", resourceCulture);
            }
        }

        public static string RemoteDevice_PVZ_AKM {
            get {
                return ResourceManager.GetString("RemoteDevice_PVZ_AKM", resourceCulture);
            }
        }

        public static string RemoteDevice_PVZL {
            get {
                return ResourceManager.GetString("RemoteDevice_PVZL", resourceCulture);
            }
        }

        public static string RemoteDevice_PVZY {
            get {
                return ResourceManager.GetString("RemoteDevice_PVZY", resourceCulture);
            }
        }

        public static string RemoteDevice_PVZY_E {
            get {
                return ResourceManager.GetString("RemoteDevice_PVZY_E", resourceCulture);
            }
        }

        public static string RemoteDevice_STO_SOST {
            get {
                return ResourceManager.GetString("RemoteDevice_STO_SOST", resourceCulture);
            }
        }

        public static string RemoteManualStart {
            get {
                return ResourceManager.GetString("RemoteManualStart", resourceCulture);
            }
        }

        public static string RemoteStart {
            get {
                return ResourceManager.GetString("RemoteStart", resourceCulture);
            }
        }

        public static string ReportBlockListLoadAlgorithm_LoadComponentData_Не_найден_набор_данных_IEC61850_ {
            get {
                return ResourceManager.GetString("ReportBlockListLoadAlgorithm_LoadComponentData_Не_найден_набор_данных_IEC61850_", resourceCulture);
            }
        }

        public static string Reserv {
            get {
                return ResourceManager.GetString("Reserv", resourceCulture);
            }
        }

        public static string ReservedSupplyEventsError {
            get {
                return ResourceManager.GetString("ReservedSupplyEventsError", resourceCulture);
            }
        }

        public static string ReservRZ {
            get {
                return ResourceManager.GetString("ReservRZ", resourceCulture);
            }
        }

        public static string ResolveLogicFileSchema {
            get {
                return ResourceManager.GetString("ResolveLogicFileSchema", resourceCulture);
            }
        }

        public static string Reverse {
            get {
                return ResourceManager.GetString("Reverse", resourceCulture);
            }
        }

        public static string RL_CMNotFound {
            get {
                return ResourceManager.GetString("RL_CMNotFound", resourceCulture);
            }
        }

        public static string RL_NotContainMeasurements {
            get {
                return ResourceManager.GetString("RL_NotContainMeasurements", resourceCulture);
            }
        }

        public static string RL_NotContainTriggers {
            get {
                return ResourceManager.GetString("RL_NotContainTriggers", resourceCulture);
            }
        }

        public static string RL_SlowOutputItemNotFound {
            get {
                return ResourceManager.GetString("RL_SlowOutputItemNotFound", resourceCulture);
            }
        }

        public static string RolloutElementDown {
            get {
                return ResourceManager.GetString("RolloutElementDown", resourceCulture);
            }
        }

        public static string RolloutElementUp {
            get {
                return ResourceManager.GetString("RolloutElementUp", resourceCulture);
            }
        }

        public static string RolloutTransformerElement {
            get {
                return ResourceManager.GetString("RolloutTransformerElement", resourceCulture);
            }
        }

        public static string RPNStageNumberIndicator {
            get {
                return ResourceManager.GetString("RPNStageNumberIndicator", resourceCulture);
            }
        }

        public static string RZ_FAddress {
            get {
                return ResourceManager.GetString("RZ_FAddress", resourceCulture);
            }
        }

        public static string SCFormEnOff {
            get {
                return ResourceManager.GetString("SCFormEnOff", resourceCulture);
            }
        }

        public static string SCFormEnOn {
            get {
                return ResourceManager.GetString("SCFormEnOn", resourceCulture);
            }
        }

        public static string SCLImporter_AddReports {
            get {
                return ResourceManager.GetString("SCLImporter_AddReports", resourceCulture);
            }
        }

        public static string SCLImporter_ImportConnectedAP {
            get {
                return ResourceManager.GetString("SCLImporter_ImportConnectedAP", resourceCulture);
            }
        }

        public static string SCLImporter_ImportGooseIn {
            get {
                return ResourceManager.GetString("SCLImporter_ImportGooseIn", resourceCulture);
            }
        }

        public static string SCLImporter_ImportScd_Loading_file {
            get {
                return ResourceManager.GetString("SCLImporter_ImportScd_Loading_file", resourceCulture);
            }
        }

        public static string SCLImporter_NoDeviceInSCD {
            get {
                return ResourceManager.GetString("SCLImporter_NoDeviceInSCD", resourceCulture);
            }
        }

        public static string SCLImporter_VerifyDS {
            get {
                return ResourceManager.GetString("SCLImporter_VerifyDS", resourceCulture);
            }
        }

        public static string SCLImporter_VerifyReports {
            get {
                return ResourceManager.GetString("SCLImporter_VerifyReports", resourceCulture);
            }
        }

        public static string SCycleSignalItems_TIName {
            get {
                return ResourceManager.GetString("SCycleSignalItems_TIName", resourceCulture);
            }
        }

        public static string SCycleSignalItems_TSName {
            get {
                return ResourceManager.GetString("SCycleSignalItems_TSName", resourceCulture);
            }
        }

        public static string SelectedElementNotFind {
            get {
                return ResourceManager.GetString("SelectedElementNotFind", resourceCulture);
            }
        }

        public static string SensorOutputDiapasonChoiseListItem_SensorOutputDiapasonChoiseListItem__0___Вх___1____3____4____Выx___2__ {
            get {
                return ResourceManager.GetString("SensorOutputDiapasonChoiseListItem_SensorOutputDiapasonChoiseListItem__0___Вх___1____3____4____Выx___2__", resourceCulture);
            }
        }

        public static string Separated_4_4 {
            get {
                return ResourceManager.GetString("Separated_4_4", resourceCulture);
            }
        }

        public static string ServiceFuncParamsChanging {
            get {
                return ResourceManager.GetString("ServiceFuncParamsChanging", resourceCulture);
            }
        }

        public static string ServiceSigns {
            get {
                return ResourceManager.GetString("ServiceSigns", resourceCulture);
            }
        }

        public static string SettingSuiteList_DecoderSignal {
            get {
                return ResourceManager.GetString("SettingSuiteList_DecoderSignal", resourceCulture);
            }
        }

        public static string SettlementCicleVerificationRule_RoleNotSet {
            get {
                return ResourceManager.GetString("SettlementCicleVerificationRule_RoleNotSet", resourceCulture);
            }
        }

        public static string SettlementCycle_Iec61850_Mac_01_0c_cd_01_01__0_ {
            get {
                return ResourceManager.GetString("SettlementCycle_Iec61850_Mac_01_0c_cd_01_01__0_", resourceCulture);
            }
        }

        public static string SettlementCycle_Iec61850_Mac_01_0c_cd_01_02__0_ {
            get {
                return ResourceManager.GetString("SettlementCycle_Iec61850_Mac_01_0c_cd_01_02__0_", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_0_immutable_value {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_0_immutable_value", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_0_Out_of_range {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_0_Out_of_range", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_0_The_difference_between_the_sets {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_0_The_difference_between_the_sets", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_0_Value {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_0_Value", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_1_Value {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_1_Value", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_2_Fixing_the_last_reliable_value {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_2_Fixing_the_last_reliable_value", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_2_Manual_value_setting {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_2_Manual_value_setting", resourceCulture);
            }
        }

        public static string SettlementCycleSignal_GetSignalTypeName_2_Value {
            get {
                return ResourceManager.GetString("SettlementCycleSignal_GetSignalTypeName_2_Value", resourceCulture);
            }
        }

        public static string SettlementCycleSignals {
            get {
                return ResourceManager.GetString("SettlementCycleSignals", resourceCulture);
            }
        }

        public static string SeveralModbusClientsAreBoundServer {
            get {
                return ResourceManager.GetString("SeveralModbusClientsAreBoundServer", resourceCulture);
            }
        }

        public static string ShuntingReactor {
            get {
                return ResourceManager.GetString("ShuntingReactor", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_Equipment_data {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_Equipment_data", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_Gnd {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_Gnd", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_Input_phase_currents {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_Input_phase_currents", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_Input_zero_sequence_current {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_Input_zero_sequence_current", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_kV {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_kV", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_NCT {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_NCT", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_NCTrat {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_NCTrat", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_None {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_None", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_Output_signal_name {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_Output_signal_name", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_PhsCTrat {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_PhsCTrat", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_Signal_settings {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_Signal_settings", resourceCulture);
            }
        }

        public static string SideOfCorrectorViewModel_ZSE {
            get {
                return ResourceManager.GetString("SideOfCorrectorViewModel_ZSE", resourceCulture);
            }
        }

        public static string SignalHarmonicChaged_CalibrationRequired {
            get {
                return ResourceManager.GetString("SignalHarmonicChaged_CalibrationRequired", resourceCulture);
            }
        }

        public static string SignalHarmonicChaged_ChangeFrequencyGroup {
            get {
                return ResourceManager.GetString("SignalHarmonicChaged_ChangeFrequencyGroup", resourceCulture);
            }
        }

        public static string SignalParser_Parse_File_not_found {
            get {
                return ResourceManager.GetString("SignalParser_Parse_File_not_found", resourceCulture);
            }
        }

        public static string SignalsOfTypeNoneNotInserted {
            get {
                return ResourceManager.GetString("SignalsOfTypeNoneNotInserted", resourceCulture);
            }
        }

        public static string SignalSourceCalculatedMeasurings {
            get {
                return ResourceManager.GetString("SignalSourceCalculatedMeasurings", resourceCulture);
            }
        }

        public static string SignalSourceCaptionMMS {
            get {
                return ResourceManager.GetString("SignalSourceCaptionMMS", resourceCulture);
            }
        }

        public static string SignalSourceCaptionMnemo {
            get {
                return ResourceManager.GetString("SignalSourceCaptionMnemo", resourceCulture);
            }
        }

        public static string SignalSourceDialog_QualityGoose {
            get {
                return ResourceManager.GetString("SignalSourceDialog_QualityGoose", resourceCulture);
            }
        }

        public static string SignalSourceDialog_ValidityGoose {
            get {
                return ResourceManager.GetString("SignalSourceDialog_ValidityGoose", resourceCulture);
            }
        }

        public static string SignalSourceFastLogic {
            get {
                return ResourceManager.GetString("SignalSourceFastLogic", resourceCulture);
            }
        }

        public static string SignalSourceGoose {
            get {
                return ResourceManager.GetString("SignalSourceGoose", resourceCulture);
            }
        }

        public static string SignalSourceIsNotDefined {
            get {
                return ResourceManager.GetString("SignalSourceIsNotDefined", resourceCulture);
            }
        }

        public static string SignalSourceKeyboard {
            get {
                return ResourceManager.GetString("SignalSourceKeyboard", resourceCulture);
            }
        }

        public static string SignalSourceSlowLogicOutputs {
            get {
                return ResourceManager.GetString("SignalSourceSlowLogicOutputs", resourceCulture);
            }
        }

        public static string SignalSourceSystemEvent {
            get {
                return ResourceManager.GetString("SignalSourceSystemEvent", resourceCulture);
            }
        }

        public static string SizeOfInGooseOutMsgExceedsMaxApdu {
            get {
                return ResourceManager.GetString("SizeOfInGooseOutMsgExceedsMaxApdu", resourceCulture);
            }
        }

        public static string Slow {
            get {
                return ResourceManager.GetString("Slow", resourceCulture);
            }
        }

        public static string SlowLogicOutputsBool {
            get {
                return ResourceManager.GetString("SlowLogicOutputsBool", resourceCulture);
            }
        }

        public static string SlowLogicOutputsDp {
            get {
                return ResourceManager.GetString("SlowLogicOutputsDp", resourceCulture);
            }
        }

        public static string SNTPProtocolVerificationRule_CountSeverIncorrectly {
            get {
                return ResourceManager.GetString("SNTPProtocolVerificationRule_CountSeverIncorrectly", resourceCulture);
            }
        }

        public static string SNTPProtocolVerificationRule_FixIt {
            get {
                return ResourceManager.GetString("SNTPProtocolVerificationRule_FixIt", resourceCulture);
            }
        }

        public static string SNTPProtocolVerificationRule_IPAddresIsNotCorrect {
            get {
                return ResourceManager.GetString("SNTPProtocolVerificationRule_IPAddresIsNotCorrect", resourceCulture);
            }
        }

        public static string SNTPProtocolVerificationRule_IPaddressAndServerPortUnique {
            get {
                return ResourceManager.GetString("SNTPProtocolVerificationRule_IPaddressAndServerPortUnique", resourceCulture);
            }
        }

        public static string SNTPProtocolVerificationRule_ValueParameterInvalid {
            get {
                return ResourceManager.GetString("SNTPProtocolVerificationRule_ValueParameterInvalid", resourceCulture);
            }
        }

        public static string SoftwareSynchronizationInterfaceResolver_Description_SetInterfaceTimeSynchronisation {
            get {
                return ResourceManager.GetString("SoftwareSynchronizationInterfaceResolver_Description_SetInterfaceTimeSynchronisation", resourceCulture);
            }
        }

        public static string SoftwareSynchronizationVerificationRule_Verify_PTPInterfaceANdTimeSyncInterfaceMustMatch {
            get {
                return ResourceManager.GetString("SoftwareSynchronizationVerificationRule_Verify_PTPInterfaceANdTimeSyncInterfaceMustMatch", resourceCulture);
            }
        }

        public static string SoftwareSynchronizationVerificationRule_Verify_SoftTimeSyncWrongInterface {
            get {
                return ResourceManager.GetString("SoftwareSynchronizationVerificationRule_Verify_SoftTimeSyncWrongInterface", resourceCulture);
            }
        }

        public static string SoftwareSynchronizationVerificationRule_Verify_SoftTimeSyncWrongProtocol {
            get {
                return ResourceManager.GetString("SoftwareSynchronizationVerificationRule_Verify_SoftTimeSyncWrongProtocol", resourceCulture);
            }
        }

        public static string SourceCaption_AnalogInputs {
            get {
                return ResourceManager.GetString("SourceCaption_AnalogInputs", resourceCulture);
            }
        }

        public static string SourceCaption_Iec104Client {
            get {
                return ResourceManager.GetString("SourceCaption_Iec104Client", resourceCulture);
            }
        }

        public static string Spaced {
            get {
                return ResourceManager.GetString("Spaced", resourceCulture);
            }
        }

        public static string SPI {
            get {
                return ResourceManager.GetString("SPI", resourceCulture);
            }
        }

        public static string StartState {
            get {
                return ResourceManager.GetString("StartState", resourceCulture);
            }
        }

        public static string StateOfControl {
            get {
                return ResourceManager.GetString("StateOfControl", resourceCulture);
            }
        }

        public static string StateOfUnblockKey {
            get {
                return ResourceManager.GetString("StateOfUnblockKey", resourceCulture);
            }
        }

        public static string StateWork {
            get {
                return ResourceManager.GetString("StateWork", resourceCulture);
            }
        }

        public static string SVBlockView_ChangeInReportsCountForPeriod {
            get {
                return ResourceManager.GetString("SVBlockView_ChangeInReportsCountForPeriod", resourceCulture);
            }
        }

        public static string SVBlockView_Current {
            get {
                return ResourceManager.GetString("SVBlockView_Current", resourceCulture);
            }
        }

        public static string SVBlockView_CurrentAndVoltage {
            get {
                return ResourceManager.GetString("SVBlockView_CurrentAndVoltage", resourceCulture);
            }
        }

        public static string SVBlockView_FlowIdentifierMustBeUnique {
            get {
                return ResourceManager.GetString("SVBlockView_FlowIdentifierMustBeUnique", resourceCulture);
            }
        }

        public static string SVBlockView_MACAddressContainEnglishCharactersAndNumbers {
            get {
                return ResourceManager.GetString("SVBlockView_MACAddressContainEnglishCharactersAndNumbers", resourceCulture);
            }
        }

        public static string SVBlockView_MaximumNumberCharactersSvID {
            get {
                return ResourceManager.GetString("SVBlockView_MaximumNumberCharactersSvID", resourceCulture);
            }
        }

        public static string SVBlockView_SvIdContainEnglishCharactersAndNumbersExclusion {
            get {
                return ResourceManager.GetString("SVBlockView_SvIdContainEnglishCharactersAndNumbersExclusion", resourceCulture);
            }
        }

        public static string SVBlockView_Voltage {
            get {
                return ResourceManager.GetString("SVBlockView_Voltage", resourceCulture);
            }
        }

        public static string SVBlockViewDeleteASDU {
            get {
                return ResourceManager.GetString("SVBlockViewDeleteASDU", resourceCulture);
            }
        }

        public static string SvIdMustHave {
            get {
                return ResourceManager.GetString("SvIdMustHave", resourceCulture);
            }
        }

        public static string Switch_Breaker {
            get {
                return ResourceManager.GetString("Switch_Breaker", resourceCulture);
            }
        }

        public static string Switch_Common {
            get {
                return ResourceManager.GetString("Switch_Common", resourceCulture);
            }
        }

        public static string Switch_Other {
            get {
                return ResourceManager.GetString("Switch_Other", resourceCulture);
            }
        }

        public static string Switch_Per_phase {
            get {
                return ResourceManager.GetString("Switch_Per_phase", resourceCulture);
            }
        }

        public static string Switch_SubType0 {
            get {
                return ResourceManager.GetString("Switch_SubType0", resourceCulture);
            }
        }

        public static string Switch_SubType1 {
            get {
                return ResourceManager.GetString("Switch_SubType1", resourceCulture);
            }
        }

        public static string Switch_SubType2 {
            get {
                return ResourceManager.GetString("Switch_SubType2", resourceCulture);
            }
        }

        public static string Switch_Switch {
            get {
                return ResourceManager.GetString("Switch_Switch", resourceCulture);
            }
        }

        public static string Switch110Vertical {
            get {
                return ResourceManager.GetString("Switch110Vertical", resourceCulture);
            }
        }

        public static string Switch35kv {
            get {
                return ResourceManager.GetString("Switch35kv", resourceCulture);
            }
        }

        public static string SwitchControlDisable {
            get {
                return ResourceManager.GetString("SwitchControlDisable", resourceCulture);
            }
        }

        public static string SwitchControlEnable {
            get {
                return ResourceManager.GetString("SwitchControlEnable", resourceCulture);
            }
        }

        public static string SwitchControlPhase_phase__0_ {
            get {
                return ResourceManager.GetString("SwitchControlPhase_phase__0_", resourceCulture);
            }
        }

        public static string SwitchElement {
            get {
                return ResourceManager.GetString("SwitchElement", resourceCulture);
            }
        }
    }
}
