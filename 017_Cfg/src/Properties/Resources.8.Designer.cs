namespace Cfg.Properties {
    public partial class Resources {
        public static string SettingsButtonTooltip {
            get {
                return ResourceManager.GetString("SettingsButtonTooltip", resourceCulture);
            }
        }
        public static string SettingsCreateAndEditProfiles {
            get {
                return ResourceManager.GetString("SettingsCreateAndEditProfiles", resourceCulture);
            }
        }
        public static string SettingsGroupChangeConfirmation {
            get {
                return ResourceManager.GetString("SettingsGroupChangeConfirmation", resourceCulture);
            }
        }
        public static string SettingsGroupChangeInfo {
            get {
                return ResourceManager.GetString("SettingsGroupChangeInfo", resourceCulture);
            }
        }
        public static string SettingsGroupChangeProgress {
            get {
                return ResourceManager.GetString("SettingsGroupChangeProgress", resourceCulture);
            }
        }
        public static string SettingsGroupLocalControl {
            get {
                return ResourceManager.GetString("SettingsGroupLocalControl", resourceCulture);
            }
        }
        public static string SettingsGroups {
            get {
                return ResourceManager.GetString("SettingsGroups", resourceCulture);
            }
        }
        public static string SettingsGroupsDiff {
            get {
                return ResourceManager.GetString("SettingsGroupsDiff", resourceCulture);
            }
        }
        public static string SettingSignalization {
            get {
                return ResourceManager.GetString("SettingSignalization", resourceCulture);
            }
        }
        public static string SettingsOfLogicElements {
            get {
                return ResourceManager.GetString("SettingsOfLogicElements", resourceCulture);
            }
        }
        public static string SettingsOfProtect {
            get {
                return ResourceManager.GetString("SettingsOfProtect", resourceCulture);
            }
        }
        public static string SettingsProtects {
            get {
                return ResourceManager.GetString("SettingsProtects", resourceCulture);
            }
        }
        public static string SettingsProtects0 {
            get {
                return ResourceManager.GetString("SettingsProtects0", resourceCulture);
            }
        }
        public static string SettingsRegistrationAndOscillography {
            get {
                return ResourceManager.GetString("SettingsRegistrationAndOscillography", resourceCulture);
            }
        }
        public static string SettingSuiteListCount {
            get {
                return ResourceManager.GetString("SettingSuiteListCount", resourceCulture);
            }
        }
        public static string SettingUpCommunicationWithRremoteDevice {
            get {
                return ResourceManager.GetString("SettingUpCommunicationWithRremoteDevice", resourceCulture);
            }
        }
        public static string SetTransferingDurationForAllCommandsMs {
            get {
                return ResourceManager.GetString("SetTransferingDurationForAllCommandsMs", resourceCulture);
            }
        }
        public static string SetTransferingDurationForAllLiCommandsMs {
            get {
                return ResourceManager.GetString("SetTransferingDurationForAllLiCommandsMs", resourceCulture);
            }
        }
        public static string SetTypeForAllSignals {
            get {
                return ResourceManager.GetString("SetTypeForAllSignals", resourceCulture);
            }
        }
        public static string SetTypeForSelectedGroup {
            get {
                return ResourceManager.GetString("SetTypeForSelectedGroup", resourceCulture);
            }
        }
        public static string SFPModuleParameters {
            get {
                return ResourceManager.GetString("SFPModuleParameters", resourceCulture);
            }
        }
        public static string SFPModuleParams {
            get {
                return ResourceManager.GetString("SFPModuleParams", resourceCulture);
            }
        }
        public static string ShouldPasswordRequestSwitchGroup {
            get {
                return ResourceManager.GetString("ShouldPasswordRequestSwitchGroup", resourceCulture);
            }
        }
        public static string ShowAllEvent {
            get {
                return ResourceManager.GetString("ShowAllEvent", resourceCulture);
            }
        }
        public static string ShowUserElement {
            get {
                return ResourceManager.GetString("ShowUserElement", resourceCulture);
            }
        }
        public static string ShowWindow {
            get {
                return ResourceManager.GetString("ShowWindow", resourceCulture);
            }
        }
        public static string Signal {
            get {
                return ResourceManager.GetString("Signal", resourceCulture);
            }
        }
        public static string SignalAlreadyExistInAnalogOutputsWarning {
            get {
                return ResourceManager.GetString("SignalAlreadyExistInAnalogOutputsWarning", resourceCulture);
            }
        }
        public static string SignalCommandLevel {
            get {
                return ResourceManager.GetString("SignalCommandLevel", resourceCulture);
            }
        }
        public static string SignalDisplayOnly {
            get {
                return ResourceManager.GetString("SignalDisplayOnly", resourceCulture);
            }
        }
        public static string SignalGroup {
            get {
                return ResourceManager.GetString("SignalGroup", resourceCulture);
            }
        }
        public static string Signaling {
            get {
                return ResourceManager.GetString("Signaling", resourceCulture);
            }
        }
        public static string SignalizationNotSelected {
            get {
                return ResourceManager.GetString("SignalizationNotSelected", resourceCulture);
            }
        }
        public static string SignalizationParameters {
            get {
                return ResourceManager.GetString("SignalizationParameters", resourceCulture);
            }
        }
        public static string SignalName {
            get {
                return ResourceManager.GetString("SignalName", resourceCulture);
            }
        }
        public static string SignalNameDisplay {
            get {
                return ResourceManager.GetString("SignalNameDisplay", resourceCulture);
            }
        }
        public static string SignalNameDisplay_SourceDispatcher {
            get {
                return ResourceManager.GetString("SignalNameDisplay_SourceDispatcher", resourceCulture);
            }
        }
        public static string SignalNoiseBlockLevel {
            get {
                return ResourceManager.GetString("SignalNoiseBlockLevel", resourceCulture);
            }
        }
        public static string SignalNoiseLevel {
            get {
                return ResourceManager.GetString("SignalNoiseLevel", resourceCulture);
            }
        }
        public static string SignalNoiseStock {
            get {
                return ResourceManager.GetString("SignalNoiseStock", resourceCulture);
            }
        }
        public static string SignalNoiseWarningLevel {
            get {
                return ResourceManager.GetString("SignalNoiseWarningLevel", resourceCulture);
            }
        }
        public static string SignalOccupieDecoder {
            get {
                return ResourceManager.GetString("SignalOccupieDecoder", resourceCulture);
            }
        }
        public static string SignalsDelayGroupBoxHeader {
            get {
                return ResourceManager.GetString("SignalsDelayGroupBoxHeader", resourceCulture);
            }
        }
        public static string SignalSource {
            get {
                return ResourceManager.GetString("SignalSource", resourceCulture);
            }
        }
        public static string SignalTransitTimesMs {
            get {
                return ResourceManager.GetString("SignalTransitTimesMs", resourceCulture);
            }
        }
        public static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        public static string SignInOfUser {
            get {
                return ResourceManager.GetString("SignInOfUser", resourceCulture);
            }
        }
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        public static string SizeColon {
            get {
                return ResourceManager.GetString("SizeColon", resourceCulture);
            }
        }
        public static string SlowCheck {
            get {
                return ResourceManager.GetString("SlowCheck", resourceCulture);
            }
        }
        public static string SlowLogic {
            get {
                return ResourceManager.GetString("SlowLogic", resourceCulture);
            }
        }
        public static string SlowLogicSettings {
            get {
                return ResourceManager.GetString("SlowLogicSettings", resourceCulture);
            }
        }
        public static string SmoothCoeffName {
            get {
                return ResourceManager.GetString("SmoothCoeffName", resourceCulture);
            }
        }
        public static string SmoothCoeffPointName {
            get {
                return ResourceManager.GetString("SmoothCoeffPointName", resourceCulture);
            }
        }
        public static string SmoothRough {
            get {
                return ResourceManager.GetString("SmoothRough", resourceCulture);
            }
        }
        public static string SmvBlockStates {
            get {
                return ResourceManager.GetString("SmvBlockStates", resourceCulture);
            }
        }
        public static string SmvStreamProperties {
            get {
                return ResourceManager.GetString("SmvStreamProperties", resourceCulture);
            }
        }
        public static string SoftwareProtocol {
            get {
                return ResourceManager.GetString("SoftwareProtocol", resourceCulture);
            }
        }
        public static string SoftwareTimeSynchronization {
            get {
                return ResourceManager.GetString("SoftwareTimeSynchronization", resourceCulture);
            }
        }
        public static string SoftwareUpdateViewModel_AnErrorOccurredWhileUpdatingConfiguration {
            get {
                return ResourceManager.GetString("SoftwareUpdateViewModel_AnErrorOccurredWhileUpdatingConfiguration", resourceCulture);
            }
        }
        public static string SoftwareUpdateViewModel_AnErrorOccurredWhileUpdatingTerminalSoftware {
            get {
                return ResourceManager.GetString("SoftwareUpdateViewModel_AnErrorOccurredWhileUpdatingTerminalSoftware", resourceCulture);
            }
        }
        public static string SoftwareVersion {
            get {
                return ResourceManager.GetString("SoftwareVersion", resourceCulture);
            }
        }
        public static string SortByDateColon {
            get {
                return ResourceManager.GetString("SortByDateColon", resourceCulture);
            }
        }
        public static string SortingWaveTriggering {
            get {
                return ResourceManager.GetString("SortingWaveTriggering", resourceCulture);
            }
        }
        public static string SourceType {
            get {
                return ResourceManager.GetString("SourceType", resourceCulture);
            }
        }
        public static string SpeedColon {
            get {
                return ResourceManager.GetString("SpeedColon", resourceCulture);
            }
        }
        public static string SsfSignals {
            get {
                return ResourceManager.GetString("SsfSignals", resourceCulture);
            }
        }
        public static string SSFStates {
            get {
                return ResourceManager.GetString("SSFStates", resourceCulture);
            }
        }
        public static string Standart {
            get {
                return ResourceManager.GetString("Standart", resourceCulture);
            }
        }
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        public static string StartAK {
            get {
                return ResourceManager.GetString("StartAK", resourceCulture);
            }
        }
        public static string StartColon {
            get {
                return ResourceManager.GetString("StartColon", resourceCulture);
            }
        }
        public static string StartConvertingtoComtrade0 {
            get {
                return ResourceManager.GetString("StartConvertingtoComtrade0", resourceCulture);
            }
        }
        public static string StartCountColumn {
            get {
                return ResourceManager.GetString("StartCountColumn", resourceCulture);
            }
        }
        public static string StartCountColumnGroup {
            get {
                return ResourceManager.GetString("StartCountColumnGroup", resourceCulture);
            }
        }
        public static string StartDateNodeConstructionMethod {
            get {
                return ResourceManager.GetString("StartDateNodeConstructionMethod", resourceCulture);
            }
        }
        public static string StartDateNodeYMD {
            get {
                return ResourceManager.GetString("StartDateNodeYMD", resourceCulture);
            }
        }
        public static string StartDateNodeYMpD {
            get {
                return ResourceManager.GetString("StartDateNodeYMpD", resourceCulture);
            }
        }
        public static string StartDateNodeYpMpD {
            get {
                return ResourceManager.GetString("StartDateNodeYpMpD", resourceCulture);
            }
        }
        public static string StartDuration {
            get {
                return ResourceManager.GetString("StartDuration", resourceCulture);
            }
        }
        public static string StartFrom0To1 {
            get {
                return ResourceManager.GetString("StartFrom0To1", resourceCulture);
            }
        }
        public static string StartFrom1To0 {
            get {
                return ResourceManager.GetString("StartFrom1To0", resourceCulture);
            }
        }
        public static string StartOscillMenuItemText {
            get {
                return ResourceManager.GetString("StartOscillMenuItemText", resourceCulture);
            }
        }
        public static string StartOscillSuccess {
            get {
                return ResourceManager.GetString("StartOscillSuccess", resourceCulture);
            }
        }
        public static string StartPcapSuccess {
            get {
                return ResourceManager.GetString("StartPcapSuccess", resourceCulture);
            }
        }
        public static string StartPN {
            get {
                return ResourceManager.GetString("StartPN", resourceCulture);
            }
        }
        public static string StartPointLevel {
            get {
                return ResourceManager.GetString("StartPointLevel", resourceCulture);
            }
        }
        public static string StartRecorder {
            get {
                return ResourceManager.GetString("StartRecorder", resourceCulture);
            }
        }
        public static string StartRecordingPcap {
            get {
                return ResourceManager.GetString("StartRecordingPcap", resourceCulture);
            }
        }
        public static string StartResource {
            get {
                return ResourceManager.GetString("StartResource", resourceCulture);
            }
        }
        public static string StartSendingOscillogramByEmail {
            get {
                return ResourceManager.GetString("StartSendingOscillogramByEmail", resourceCulture);
            }
        }
        public static string StartTest {
            get {
                return ResourceManager.GetString("StartTest", resourceCulture);
            }
        }
        public static string StartTestCommand {
            get {
                return ResourceManager.GetString("StartTestCommand", resourceCulture);
            }
        }
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        public static string StateDsp {
            get {
                return ResourceManager.GetString("StateDsp", resourceCulture);
            }
        }
        public static string StatesAndCommandsHftViewModel_Disabled {
            get {
                return ResourceManager.GetString("StatesAndCommandsHftViewModel_Disabled", resourceCulture);
            }
        }
        public static string StatesAndCommandsHftViewModel_In_work {
            get {
                return ResourceManager.GetString("StatesAndCommandsHftViewModel_In_work", resourceCulture);
            }
        }
        public static string StatesAndCommandsHftViewModel_Malfunction {
            get {
                return ResourceManager.GetString("StatesAndCommandsHftViewModel_Malfunction", resourceCulture);
            }
        }
        public static string StatesAndCommandsHftViewModel_Receiver_test {
            get {
                return ResourceManager.GetString("StatesAndCommandsHftViewModel_Receiver_test", resourceCulture);
            }
        }
        public static string StatesAndCommandsHftViewModel_Transmitter_test {
            get {
                return ResourceManager.GetString("StatesAndCommandsHftViewModel_Transmitter_test", resourceCulture);
            }
        }
        public static string StatesBarSignalName01 {
            get {
                return ResourceManager.GetString("StatesBarSignalName01", resourceCulture);
            }
        }
        public static string StatesDefect {
            get {
                return ResourceManager.GetString("StatesDefect", resourceCulture);
            }
        }
        public static string StatesOut {
            get {
                return ResourceManager.GetString("StatesOut", resourceCulture);
            }
        }
        public static string StateSsf {
            get {
                return ResourceManager.GetString("StateSsf", resourceCulture);
            }
        }
        public static string Station {
            get {
                return ResourceManager.GetString("Station", resourceCulture);
            }
        }
        public static string StatusRequest {
            get {
                return ResourceManager.GetString("StatusRequest", resourceCulture);
            }
        }
        public static string Step {
            get {
                return ResourceManager.GetString("Step", resourceCulture);
            }
        }
        public static string Steps_counter {
            get {
                return ResourceManager.GetString("Steps counter", resourceCulture);
            }
        }
        public static string StockAK {
            get {
                return ResourceManager.GetString("StockAK", resourceCulture);
            }
        }
        public static string StockKS {
            get {
                return ResourceManager.GetString("StockKS", resourceCulture);
            }
        }
        public static string StockRK {
            get {
                return ResourceManager.GetString("StockRK", resourceCulture);
            }
        }
        public static string StockRP {
            get {
                return ResourceManager.GetString("StockRP", resourceCulture);
            }
        }
        public static string StockTwoAK {
            get {
                return ResourceManager.GetString("StockTwoAK", resourceCulture);
            }
        }
        public static string StockTwoKS {
            get {
                return ResourceManager.GetString("StockTwoKS", resourceCulture);
            }
        }
        public static string StockTwoRK {
            get {
                return ResourceManager.GetString("StockTwoRK", resourceCulture);
            }
        }
        public static string StockTwoRP {
            get {
                return ResourceManager.GetString("StockTwoRP", resourceCulture);
            }
        }
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        public static string StopBits {
            get {
                return ResourceManager.GetString("StopBits", resourceCulture);
            }
        }
        public static string Stream {
            get {
                return ResourceManager.GetString("Stream", resourceCulture);
            }
        }
        public static string Submit1Denominations {
            get {
                return ResourceManager.GetString("Submit1Denominations", resourceCulture);
            }
        }
        public static string Submit3Denominations {
            get {
                return ResourceManager.GetString("Submit3Denominations", resourceCulture);
            }
        }
        public static string SubstitutionSign {
            get {
                return ResourceManager.GetString("SubstitutionSign", resourceCulture);
            }
        }
        public static string SubType {
            get {
                return ResourceManager.GetString("SubType", resourceCulture);
            }
        }
        public static string SuccessDownloadOscillogram0 {
            get {
                return ResourceManager.GetString("SuccessDownloadOscillogram0", resourceCulture);
            }
        }
        public static string SuccessLogin {
            get {
                return ResourceManager.GetString("SuccessLogin", resourceCulture);
            }
        }
        public static string SuccessSendingOscillogramByEmail {
            get {
                return ResourceManager.GetString("SuccessSendingOscillogramByEmail", resourceCulture);
            }
        }
        public static string SupervisionMAC {
            get {
                return ResourceManager.GetString("SupervisionMAC", resourceCulture);
            }
        }
        public static string Supply1RatingCurrent {
            get {
                return ResourceManager.GetString("Supply1RatingCurrent", resourceCulture);
            }
        }
        public static string SupportsTerminalsColon {
            get {
                return ResourceManager.GetString("SupportsTerminalsColon", resourceCulture);
            }
        }
        public static string SVConfigurationVersionConfRev {
            get {
                return ResourceManager.GetString("SVConfigurationVersionConfRev", resourceCulture);
            }
        }
        public static string SvID {
            get {
                return ResourceManager.GetString("SvID", resourceCulture);
            }
        }
        public static string SvIdCharMaxCount0 {
            get {
                return ResourceManager.GetString("SvIdCharMaxCount0", resourceCulture);
            }
        }
        public static string SvIdMustBeUnique {
            get {
                return ResourceManager.GetString("SvIdMustBeUnique", resourceCulture);
            }
        }
        public static string SvIdMustContainOnlyCharAndNumbers {
            get {
                return ResourceManager.GetString("SvIdMustContainOnlyCharAndNumbers", resourceCulture);
            }
        }
        public static string SvIdMustNotBeEmpty {
            get {
                return ResourceManager.GetString("SvIdMustNotBeEmpty", resourceCulture);
            }
        }
        public static string SVReservation {
            get {
                return ResourceManager.GetString("SVReservation", resourceCulture);
            }
        }
        public static string SvTestModeDisabled {
            get {
                return ResourceManager.GetString("SvTestModeDisabled", resourceCulture);
            }
        }
        public static string SvTestModeEnabled {
            get {
                return ResourceManager.GetString("SvTestModeEnabled", resourceCulture);
            }
        }
        public static string SwitchColon {
            get {
                return ResourceManager.GetString("SwitchColon", resourceCulture);
            }
        }
        public static string SwitchControlState0 {
            get {
                return ResourceManager.GetString("SwitchControlState0", resourceCulture);
            }
        }
        public static string SwitchControlState1 {
            get {
                return ResourceManager.GetString("SwitchControlState1", resourceCulture);
            }
        }
        public static string SwitchControlState2 {
            get {
                return ResourceManager.GetString("SwitchControlState2", resourceCulture);
            }
        }
        public static string SwitchControlState3 {
            get {
                return ResourceManager.GetString("SwitchControlState3", resourceCulture);
            }
        }
        public static string SwitchEcuToState {
            get {
                return ResourceManager.GetString("SwitchEcuToState", resourceCulture);
            }
        }
        public static string SwitchingModeColon {
            get {
                return ResourceManager.GetString("SwitchingModeColon", resourceCulture);
            }
        }
        public static string SwitchNameWitchNameAlreadyExists {
            get {
                return ResourceManager.GetString("SwitchNameWitchNameAlreadyExists", resourceCulture);
            }
        }
        public static string SwitchOffCommand {
            get {
                return ResourceManager.GetString("SwitchOffCommand", resourceCulture);
            }
        }
        public static string SwitchOffCount {
            get {
                return ResourceManager.GetString("SwitchOffCount", resourceCulture);
            }
        }
        public static string SwitchOnCommand {
            get {
                return ResourceManager.GetString("SwitchOnCommand", resourceCulture);
            }
        }
        public static string SwitchOnCount {
            get {
                return ResourceManager.GetString("SwitchOnCount", resourceCulture);
            }
        }
        public static string SwitchPositionOff {
            get {
                return ResourceManager.GetString("SwitchPositionOff", resourceCulture);
            }
        }
        public static string SwitchPositionOn {
            get {
                return ResourceManager.GetString("SwitchPositionOn", resourceCulture);
            }
        }
        public static string SwitchReset {
            get {
                return ResourceManager.GetString("SwitchReset", resourceCulture);
            }
        }
        public static string SwitchSourceSettings {
            get {
                return ResourceManager.GetString("SwitchSourceSettings", resourceCulture);
            }
        }
        public static string SwitchTerminalToOutOfServiceMode {
            get {
                return ResourceManager.GetString("SwitchTerminalToOutOfServiceMode", resourceCulture);
            }
        }
        public static string SwitchUnits {
            get {
                return ResourceManager.GetString("SwitchUnits", resourceCulture);
            }
        }
        public static string SynchronizationEnabledName {
            get {
                return ResourceManager.GetString("SynchronizationEnabledName", resourceCulture);
            }
        }
        public static string SyncSignalPeriodName {
            get {
                return ResourceManager.GetString("SyncSignalPeriodName", resourceCulture);
            }
        }
        public static string SyncSignalSourceReceptCircuitname {
            get {
                return ResourceManager.GetString("SyncSignalSourceReceptCircuitname", resourceCulture);
            }
        }
        public static string SyncSource {
            get {
                return ResourceManager.GetString("SyncSource", resourceCulture);
            }
        }
        public static string SystemParameters {
            get {
                return ResourceManager.GetString("SystemParameters", resourceCulture);
            }
        }
        public static string T200_Authorization_TryAgainLater {
            get {
                return ResourceManager.GetString("T200_Authorization_TryAgainLater", resourceCulture);
            }
        }
        public static string T200_CreateReports_Data_for_protocol_61850_8_1_saved {
            get {
                return ResourceManager.GetString("T200_CreateReports_Data_for_protocol_61850-8-1_saved", resourceCulture);
            }
        }
        public static string T200_CreateReports_Modbus_parameters_in_xml_format_are_saved {
            get {
                return ResourceManager.GetString("T200_CreateReports_Modbus_parameters_in_xml_format_are_saved", resourceCulture);
            }
        }
        public static string T200_CreateReports_Settings_report_saved {
            get {
                return ResourceManager.GetString("T200_CreateReports_Settings_report_saved", resourceCulture);
            }
        }
        public static string T200_CreateReports_The_settings_form_has_been_saved {
            get {
                return ResourceManager.GetString("T200_CreateReports_The_settings_form_has_been_saved", resourceCulture);
            }
        }
        public static string T200_GenerateReportSettingGroups {
            get {
                return ResourceManager.GetString("T200_GenerateReportSettingGroups", resourceCulture);
            }
        }
        public static string T200_GenerateSettingsReport {
            get {
                return ResourceManager.GetString("T200_GenerateSettingsReport", resourceCulture);
            }
        }
        public static string T200_ModbusXmlFormat {
            get {
                return ResourceManager.GetString("T200_ModbusXmlFormat", resourceCulture);
            }
        }
        public static string T200_SettingReportGeneration {
            get {
                return ResourceManager.GetString("T200_SettingReportGeneration", resourceCulture);
            }
        }
        public static string T200_SettingsReport {
            get {
                return ResourceManager.GetString("T200_SettingsReport", resourceCulture);
            }
        }
        public static string T200_SheetOfSetpoints {
            get {
                return ResourceManager.GetString("T200_SheetOfSetpoints", resourceCulture);
            }
        }
        public static string T200_TerminalSystem {
            get {
                return ResourceManager.GetString("T200_TerminalSystem", resourceCulture);
            }
        }
        public static string T200_UnsuccessfulAttemptToConfirmPassword {
            get {
                return ResourceManager.GetString("T200_UnsuccessfulAttemptToConfirmPassword", resourceCulture);
            }
        }
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        public static string TableAndDiagram {
            get {
                return ResourceManager.GetString("TableAndDiagram", resourceCulture);
            }
        }
        public static string TagsAllowedColon {
            get {
                return ResourceManager.GetString("TagsAllowedColon", resourceCulture);
            }
        }
        public static string TcpIpSettings {
            get {
                return ResourceManager.GetString("TcpIpSettings", resourceCulture);
            }
        }
        public static string TelemechanicFrequency {
            get {
                return ResourceManager.GetString("TelemechanicFrequency", resourceCulture);
            }
        }
        public static string Telemehanic {
            get {
                return ResourceManager.GetString("Telemehanic", resourceCulture);
            }
        }
        public static string TelemehanicParam {
            get {
                return ResourceManager.GetString("TelemehanicParam", resourceCulture);
            }
        }
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        public static string TemperatureCPU {
            get {
                return ResourceManager.GetString("TemperatureCPU", resourceCulture);
            }
        }
        public static string TermDescription_ProtectLevel_High {
            get {
                return ResourceManager.GetString("TermDescription_ProtectLevel_High", resourceCulture);
            }
        }
        public static string TermDescription_ProtectLevel_Low {
            get {
                return ResourceManager.GetString("TermDescription_ProtectLevel_Low", resourceCulture);
            }
        }
        public static string TermDescription_ProtectLevel_Medium {
            get {
                return ResourceManager.GetString("TermDescription_ProtectLevel_Medium", resourceCulture);
            }
        }
        public static string TermDescription_ProtectLevel_None {
            get {
                return ResourceManager.GetString("TermDescription_ProtectLevel_None", resourceCulture);
            }
        }
        public static string TermianlFuncCodeName {
            get {
                return ResourceManager.GetString("TermianlFuncCodeName", resourceCulture);
            }
        }
        public static string Terminal2xx {
            get {
                return ResourceManager.GetString("Terminal2xx", resourceCulture);
            }
        }
        public static string TerminalAddressColon {
            get {
                return ResourceManager.GetString("TerminalAddressColon", resourceCulture);
            }
        }
        public static string TerminalConnected {
            get {
                return ResourceManager.GetString("TerminalConnected", resourceCulture);
            }
        }
        public static string TerminalDisconnected {
            get {
                return ResourceManager.GetString("TerminalDisconnected", resourceCulture);
            }
        }
        public static string TerminalDisconnecting {
            get {
                return ResourceManager.GetString("TerminalDisconnecting", resourceCulture);
            }
        }
        public static string TerminalDocuments {
            get {
                return ResourceManager.GetString("TerminalDocuments", resourceCulture);
            }
        }
        public static string TerminalDocuments_FileCopyError {
            get {
                return ResourceManager.GetString("TerminalDocuments_FileCopyError", resourceCulture);
            }
        }
        public static string TerminalDocuments_FileSizeLargerAllowed {
            get {
                return ResourceManager.GetString("TerminalDocuments_FileSizeLargerAllowed", resourceCulture);
            }
        }
        public static string TerminalDocuments_Size50Mb {
            get {
                return ResourceManager.GetString("TerminalDocuments_Size50Mb", resourceCulture);
            }
        }
        public static string TerminalDocumentsView_DirectoryIsEmpty {
            get {
                return ResourceManager.GetString("TerminalDocumentsView_DirectoryIsEmpty", resourceCulture);
            }
        }
        public static string TerminalDocumentsView_ErrorArchivingFile {
            get {
                return ResourceManager.GetString("TerminalDocumentsView_ErrorArchivingFile", resourceCulture);
            }
        }
        public static string TerminalDocumentsView_ErrorOpeningFile {
            get {
                return ResourceManager.GetString("TerminalDocumentsView_ErrorOpeningFile", resourceCulture);
            }
        }
        public static string TerminalDocumentsView_ErrorSavingFile {
            get {
                return ResourceManager.GetString("TerminalDocumentsView_ErrorSavingFile", resourceCulture);
            }
        }
        public static string TerminalDocumentsView_FactoryDocs {
            get {
                return ResourceManager.GetString("TerminalDocumentsView_FactoryDocs", resourceCulture);
            }
        }
        public static string TerminalDocumentsView_SelectFile {
            get {
                return ResourceManager.GetString("TerminalDocumentsView_SelectFile", resourceCulture);
            }
        }
        public static string TerminalDocumentsView_UserDocs {
            get {
                return ResourceManager.GetString("TerminalDocumentsView_UserDocs", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_Busy {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_Busy", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_FileDeletion {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_FileDeletion", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_FileWasSuccessfullySaved {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_FileWasSuccessfullySaved", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_Free {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_Free", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_kByte {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_kByte", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_NoFreeSpace {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_NoFreeSpace", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_Total {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_Total", resourceCulture);
            }
        }
        public static string TerminalDocumentsViewModel_WarningText {
            get {
                return ResourceManager.GetString("TerminalDocumentsViewModel_WarningText", resourceCulture);
            }
        }
        public static string TerminalFunctionalityCodeNotSet {
            get {
                return ResourceManager.GetString("TerminalFunctionalityCodeNotSet", resourceCulture);
            }
        }
        public static string TerminalInfoControl_mode_of_operation_ {
            get {
                return ResourceManager.GetString("TerminalInfoControl_mode_of_operation_", resourceCulture);
            }
        }
        public static string TerminalIsConnected {
            get {
                return ResourceManager.GetString("TerminalIsConnected", resourceCulture);
            }
        }
        public static string TerminalLoaded0 {
            get {
                return ResourceManager.GetString("TerminalLoaded0", resourceCulture);
            }
        }
        public static string TerminalLogs {
            get {
                return ResourceManager.GetString("TerminalLogs", resourceCulture);
            }
        }
        public static string TerminalMode {
            get {
                return ResourceManager.GetString("TerminalMode", resourceCulture);
            }
        }
        public static string TerminalModeRequired {
            get {
                return ResourceManager.GetString("TerminalModeRequired", resourceCulture);
            }
        }
    }
}
