namespace Cfg.Properties {
    
    
    public partial class Resources {
        
        public static string LongLogin {
            get {
                return ResourceManager.GetString("LongLogin", resourceCulture);
            }
        }
        
        public static string LongPassword {
            get {
                return ResourceManager.GetString("LongPassword", resourceCulture);
            }
        }
        
        public static string LoopBackTest {
            get {
                return ResourceManager.GetString("LoopBackTest", resourceCulture);
            }
        }
        
        public static string LoopBackTestParam {
            get {
                return ResourceManager.GetString("LoopBackTestParam", resourceCulture);
            }
        }
        
        public static string LoopTestBad {
            get {
                return ResourceManager.GetString("LoopTestBad", resourceCulture);
            }
        }
        
        public static string LoopTestParameterDisabled {
            get {
                return ResourceManager.GetString("LoopTestParameterDisabled", resourceCulture);
            }
        }
        
        public static string LoopTestPrecessing {
            get {
                return ResourceManager.GetString("LoopTestPrecessing", resourceCulture);
            }
        }
        
        public static string LoopTestResults {
            get {
                return ResourceManager.GetString("LoopTestResults", resourceCulture);
            }
        }
        
        public static string LoopTestSuccess {
            get {
                return ResourceManager.GetString("LoopTestSuccess", resourceCulture);
            }
        }
        
        public static string LostCommunicationWithTerminal {
            get {
                return ResourceManager.GetString("LostCommunicationWithTerminal", resourceCulture);
            }
        }
        
        public static string LostConncetion {
            get {
                return ResourceManager.GetString("LostConncetion", resourceCulture);
            }
        }
        
        public static string LostConnectionIntervalMs {
            get {
                return ResourceManager.GetString("LostConnectionIntervalMs", resourceCulture);
            }
        }
        
        public static string MacAddress {
            get {
                return ResourceManager.GetString("MacAddress", resourceCulture);
            }
        }
        
        public static string MacAddressDiapason01 {
            get {
                return ResourceManager.GetString("MacAddressDiapason01", resourceCulture);
            }
        }
        
        public static string MacAddressMustContainOnlyCharAndNumbers {
            get {
                return ResourceManager.GetString("MacAddressMustContainOnlyCharAndNumbers", resourceCulture);
            }
        }
        
        public static string MagnitudeInAbsolute {
            get {
                return ResourceManager.GetString("MagnitudeInAbsolute", resourceCulture);
            }
        }
        
        public static string MagnitudeInNominals {
            get {
                return ResourceManager.GetString("MagnitudeInNominals", resourceCulture);
            }
        }
        
        public static string MagnitudeInPrimary {
            get {
                return ResourceManager.GetString("MagnitudeInPrimary", resourceCulture);
            }
        }
        
        public static string MailBody {
            get {
                return ResourceManager.GetString("MailBody", resourceCulture);
            }
        }
        
        public static string MailClientSettings {
            get {
                return ResourceManager.GetString("MailClientSettings", resourceCulture);
            }
        }
        
        public static string MailsAddress {
            get {
                return ResourceManager.GetString("MailsAddress", resourceCulture);
            }
        }
        
        public static string MailServer {
            get {
                return ResourceManager.GetString("MailServer", resourceCulture);
            }
        }
        
        public static string MailServerAddressColon {
            get {
                return ResourceManager.GetString("MailServerAddressColon", resourceCulture);
            }
        }
        
        public static string MailServerPortColon {
            get {
                return ResourceManager.GetString("MailServerPortColon", resourceCulture);
            }
        }
        
        public static string MailSubject {
            get {
                return ResourceManager.GetString("MailSubject", resourceCulture);
            }
        }
        
        public static string Main {
            get {
                return ResourceManager.GetString("Main", resourceCulture);
            }
        }
        
        public static string MainForm_OpenDocument_Версия_LZG_не_поддерживается {
            get {
                return ResourceManager.GetString("MainForm_OpenDocument_Версия_LZG_не_поддерживается", resourceCulture);
            }
        }
        
        public static string MaintainanceStatusBarItem {
            get {
                return ResourceManager.GetString("MaintainanceStatusBarItem", resourceCulture);
            }
        }
        
        public static string MainViewModel_AuthNeeded {
            get {
                return ResourceManager.GetString("MainViewModel_AuthNeeded", resourceCulture);
            }
        }
        
        public static string MainViewModel_ImportSettings {
            get {
                return ResourceManager.GetString("MainViewModel_ImportSettings", resourceCulture);
            }
        }
        
        public static string MainWindow_ActivateServiceFunction_EnterKey {
            get {
                return ResourceManager.GetString("MainWindow_ActivateServiceFunction_EnterKey", resourceCulture);
            }
        }
        
        public static string MainWindow_ActivateServiceFunction_IncorrectKey {
            get {
                return ResourceManager.GetString("MainWindow_ActivateServiceFunction_IncorrectKey", resourceCulture);
            }
        }
        
        public static string MainWindow_ActivateServiceFunction_Key {
            get {
                return ResourceManager.GetString("MainWindow_ActivateServiceFunction_Key", resourceCulture);
            }
        }
        
        public static string MainWindow_ConvertOscillClick_Configuration_files {
            get {
                return ResourceManager.GetString("MainWindow_ConvertOscillClick_Configuration_files", resourceCulture);
            }
        }
        
        public static string MainWindow_ErrorReport {
            get {
                return ResourceManager.GetString("MainWindow_ErrorReport", resourceCulture);
            }
        }
        
        public static string MainWindow_ErrorReportGeneration {
            get {
                return ResourceManager.GetString("MainWindow_ErrorReportGeneration", resourceCulture);
            }
        }
        
        public static string MainWindow_HelpButton {
            get {
                return ResourceManager.GetString("MainWindow_HelpButton", resourceCulture);
            }
        }
        
        public static string MainWindow_Mode {
            get {
                return ResourceManager.GetString("MainWindow_Mode", resourceCulture);
            }
        }
        
        public static string MainWindow_OpenFileClick_Configuration_files_arh_hft {
            get {
                return ResourceManager.GetString("MainWindow_OpenFileClick_Configuration_files_arh_hft", resourceCulture);
            }
        }
        
        public static string MainWindow_Service {
            get {
                return ResourceManager.GetString("MainWindow_Service", resourceCulture);
            }
        }
        
        public static string MainWindow_SettingsNotRecorded {
            get {
                return ResourceManager.GetString("MainWindow_SettingsNotRecorded", resourceCulture);
            }
        }
        
        public static string MainWindow_SettingsRecorded {
            get {
                return ResourceManager.GetString("MainWindow_SettingsRecorded", resourceCulture);
            }
        }
        
        public static string MainWindow_UnsuccessfulAttemptToEnterLoginPassword {
            get {
                return ResourceManager.GetString("MainWindow_UnsuccessfulAttemptToEnterLoginPassword", resourceCulture);
            }
        }
        
        public static string MainWindow_UserGeneratedInformationSecurityLog {
            get {
                return ResourceManager.GetString("MainWindow_UserGeneratedInformationSecurityLog", resourceCulture);
            }
        }
        
        public static string MainWindow_Working_mode {
            get {
                return ResourceManager.GetString("MainWindow_Working_mode", resourceCulture);
            }
        }
        
        public static string MainWindow_WriteSettings_Click_Write_parameters_ {
            get {
                return ResourceManager.GetString("MainWindow_WriteSettings_Click_Write_parameters_", resourceCulture);
            }
        }
        
        public static string MainWindow_WrongLoginOrPassword {
            get {
                return ResourceManager.GetString("MainWindow_WrongLoginOrPassword", resourceCulture);
            }
        }
        
        public static string MainWindowRequestClose {
            get {
                return ResourceManager.GetString("MainWindowRequestClose", resourceCulture);
            }
        }
        
        public static string Malfunction {
            get {
                return ResourceManager.GetString("Malfunction", resourceCulture);
            }
        }
        
        public static string ManagementLevel {
            get {
                return ResourceManager.GetString("ManagementLevel", resourceCulture);
            }
        }
        
        public static string ManagementPermission {
            get {
                return ResourceManager.GetString("ManagementPermission", resourceCulture);
            }
        }
        
        public static string ManStart {
            get {
                return ResourceManager.GetString("ManStart", resourceCulture);
            }
        }
        
        public static string ManufactureInfo {
            get {
                return ResourceManager.GetString("ManufactureInfo", resourceCulture);
            }
        }
        
        public static string Mark {
            get {
                return ResourceManager.GetString("Mark", resourceCulture);
            }
        }
        
        public static string MarkAllChannelsOfTheCurrentBlockInTheCurrentRange {
            get {
                return ResourceManager.GetString("MarkAllChannelsOfTheCurrentBlockInTheCurrentRange", resourceCulture);
            }
        }
        
        public static string MarkByRemoteHost {
            get {
                return ResourceManager.GetString("MarkByRemoteHost", resourceCulture);
            }
        }
        
        public static string Marker0 {
            get {
                return ResourceManager.GetString("Marker0", resourceCulture);
            }
        }
        
        public static string MatrixFormationCommand {
            get {
                return ResourceManager.GetString("MatrixFormationCommand", resourceCulture);
            }
        }
        
        public static string MatrixInputEmulationEnabled {
            get {
                return ResourceManager.GetString("MatrixInputEmulationEnabled", resourceCulture);
            }
        }
        
        public static string MatrixInputs {
            get {
                return ResourceManager.GetString("MatrixInputs", resourceCulture);
            }
        }
        
        public static string MatrixInputsEmulationDisabled {
            get {
                return ResourceManager.GetString("MatrixInputsEmulationDisabled", resourceCulture);
            }
        }
        
        public static string MatrixInterfaceDisabled {
            get {
                return ResourceManager.GetString("MatrixInterfaceDisabled", resourceCulture);
            }
        }
        
        public static string MatrixOffSettingsError {
            get {
                return ResourceManager.GetString("MatrixOffSettingsError", resourceCulture);
            }
        }
        
        public static string MatrixOffSizeError {
            get {
                return ResourceManager.GetString("MatrixOffSizeError", resourceCulture);
            }
        }
        
        public static string MatrixOutputs {
            get {
                return ResourceManager.GetString("MatrixOutputs", resourceCulture);
            }
        }
        
        public static string MatrixOutputSettingsError {
            get {
                return ResourceManager.GetString("MatrixOutputSettingsError", resourceCulture);
            }
        }
        
        public static string MatrixTest {
            get {
                return ResourceManager.GetString("MatrixTest", resourceCulture);
            }
        }
        
        public static string Maximize {
            get {
                return ResourceManager.GetString("Maximize", resourceCulture);
            }
        }
        
        public static string MaximumCrashTime {
            get {
                return ResourceManager.GetString("MaximumCrashTime", resourceCulture);
            }
        }
        
        public static string MaximumGooseMessagesColut0 {
            get {
                return ResourceManager.GetString("MaximumGooseMessagesColut0", resourceCulture);
            }
        }
        
        public static string MaximumLength128Bytes {
            get {
                return ResourceManager.GetString("MaximumLength128Bytes", resourceCulture);
            }
        }
        
        public static string MaximumNodeIndexReached {
            get {
                return ResourceManager.GetString("MaximumNodeIndexReached", resourceCulture);
            }
        }
        
        public static string MaximumOscillogrammsCount {
            get {
                return ResourceManager.GetString("MaximumOscillogrammsCount", resourceCulture);
            }
        }
        
        public static string MaxLengthValue {
            get {
                return ResourceManager.GetString("MaxLengthValue", resourceCulture);
            }
        }
        
        public static string MaxOscillographyTime {
            get {
                return ResourceManager.GetString("MaxOscillographyTime", resourceCulture);
            }
        }
        
        public static string MaxPointLevel {
            get {
                return ResourceManager.GetString("MaxPointLevel", resourceCulture);
            }
        }
        
        public static string MaxPointValue {
            get {
                return ResourceManager.GetString("MaxPointValue", resourceCulture);
            }
        }
        
        public static string MaxValue {
            get {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }
        
        public static string MaxWaitTimeForApplySettings {
            get {
                return ResourceManager.GetString("MaxWaitTimeForApplySettings", resourceCulture);
            }
        }
        
        public static string McfReport_ErrCodeDescription_Err1 {
            get {
                return ResourceManager.GetString("McfReport_ErrCodeDescription_Err1", resourceCulture);
            }
        }
        
        public static string McfReport_ErrCodeDescription_Err2 {
            get {
                return ResourceManager.GetString("McfReport_ErrCodeDescription_Err2", resourceCulture);
            }
        }
        
        public static string McfReport_ErrCodeDescription_Err3 {
            get {
                return ResourceManager.GetString("McfReport_ErrCodeDescription_Err3", resourceCulture);
            }
        }
        
        public static string McfReport_ErrCodeDescription_Err4 {
            get {
                return ResourceManager.GetString("McfReport_ErrCodeDescription_Err4", resourceCulture);
            }
        }
        
        public static string McfReport_ErrCodeDescription_Err5 {
            get {
                return ResourceManager.GetString("McfReport_ErrCodeDescription_Err5", resourceCulture);
            }
        }
        
        public static string McfReport_ErrCodeDescription_Err6 {
            get {
                return ResourceManager.GetString("McfReport_ErrCodeDescription_Err6", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_CalculationAlgorithmOfFLO {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_CalculationAlgorithmOfFLO", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_DateOfCreationWaveform {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_DateOfCreationWaveform", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_Done {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_Done", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_ErrorCode {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_ErrorCode", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_FLOReport {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_FLOReport", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_NotDone {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_NotDone", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_NumberOfSecurityConfiguration {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_NumberOfSecurityConfiguration", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_OutputStateOfProtectionAfterCalculation {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_OutputStateOfProtectionAfterCalculation", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_ProtectionOfMeasurementsAfterCalculation {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_ProtectionOfMeasurementsAfterCalculation", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_Setpoints {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_Setpoints", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_SizeOfWaveforms {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_SizeOfWaveforms", resourceCulture);
            }
        }
        
        public static string McfReport_GetReportStrings_WaveformFile {
            get {
                return ResourceManager.GetString("McfReport_GetReportStrings_WaveformFile", resourceCulture);
            }
        }
        
        public static string MeasLogDownload {
            get {
                return ResourceManager.GetString("MeasLogDownload", resourceCulture);
            }
        }
        
        public static string MeasLogFileDownloadError {
            get {
                return ResourceManager.GetString("MeasLogFileDownloadError", resourceCulture);
            }
        }
        
        public static string MeasLogLogNotFind {
            get {
                return ResourceManager.GetString("MeasLogLogNotFind", resourceCulture);
            }
        }
        
        public static string MeasLogName {
            get {
                return ResourceManager.GetString("MeasLogName", resourceCulture);
            }
        }
        
        public static string MeasLogParseError {
            get {
                return ResourceManager.GetString("MeasLogParseError", resourceCulture);
            }
        }
        
        public static string MeasurerCorrection {
            get {
                return ResourceManager.GetString("MeasurerCorrection", resourceCulture);
            }
        }
        
        public static string Measuring {
            get {
                return ResourceManager.GetString("Measuring", resourceCulture);
            }
        }
        
        public static string MeasuringOransCountError {
            get {
                return ResourceManager.GetString("MeasuringOransCountError", resourceCulture);
            }
        }
        
        public static string MeasuringOransSettingsError {
            get {
                return ResourceManager.GetString("MeasuringOransSettingsError", resourceCulture);
            }
        }
        
        public static string MeasuringOransSostError {
            get {
                return ResourceManager.GetString("MeasuringOransSostError", resourceCulture);
            }
        }
        
        public static string MemMapEnabled {
            get {
                return ResourceManager.GetString("MemMapEnabled", resourceCulture);
            }
        }
        
        public static string Memory {
            get {
                return ResourceManager.GetString("Memory", resourceCulture);
            }
        }
        
        public static string MemoryMap {
            get {
                return ResourceManager.GetString("MemoryMap", resourceCulture);
            }
        }
        
        public static string Menu_HFT {
            get {
                return ResourceManager.GetString("Menu_HFT", resourceCulture);
            }
        }
        
        public static string MenuEditingField {
            get {
                return ResourceManager.GetString("MenuEditingField", resourceCulture);
            }
        }
        
        public static string MenuItems {
            get {
                return ResourceManager.GetString("MenuItems", resourceCulture);
            }
        }
        
        public static string MenuPaneTitle {
            get {
                return ResourceManager.GetString("MenuPaneTitle", resourceCulture);
            }
        }
        
        public static string MenuViewModel_IncomingGoose {
            get {
                return ResourceManager.GetString("MenuViewModel_IncomingGoose", resourceCulture);
            }
        }
        
        public static string MenuViewModel_Vector_group_corrector {
            get {
                return ResourceManager.GetString("MenuViewModel_Vector_group_corrector", resourceCulture);
            }
        }
        
        public static string MessageGooseDoubleIncreasePeriod {
            get {
                return ResourceManager.GetString("MessageGooseDoubleIncreasePeriod", resourceCulture);
            }
        }
        
        public static string MessageGooseMinPeriod {
            get {
                return ResourceManager.GetString("MessageGooseMinPeriod", resourceCulture);
            }
        }
        
        public static string Minimize {
            get {
                return ResourceManager.GetString("Minimize", resourceCulture);
            }
        }
        
        public static string MinimumRemainingTime {
            get {
                return ResourceManager.GetString("MinimumRemainingTime", resourceCulture);
            }
        }
        
        public static string MinPointLevel {
            get {
                return ResourceManager.GetString("MinPointLevel", resourceCulture);
            }
        }
        
        public static string MissingDataToDisplay {
            get {
                return ResourceManager.GetString("MissingDataToDisplay", resourceCulture);
            }
        }
        
        public static string Mnemoscheme {
            get {
                return ResourceManager.GetString("Mnemoscheme", resourceCulture);
            }
        }
        
        public static string MnemoschemeSwitches {
            get {
                return ResourceManager.GetString("MnemoschemeSwitches", resourceCulture);
            }
        }
        
        public static string ModbusDataDescription {
            get {
                return ResourceManager.GetString("ModbusDataDescription", resourceCulture);
            }
        }
        
        public static string ModbusDataDescriptionProgress {
            get {
                return ResourceManager.GetString("ModbusDataDescriptionProgress", resourceCulture);
            }
        }
        
        public static string ModbusProtect {
            get {
                return ResourceManager.GetString("ModbusProtect", resourceCulture);
            }
        }
        
        public static string ModbusProtectLevel {
            get {
                return ResourceManager.GetString("ModbusProtectLevel", resourceCulture);
            }
        }
        
        public static string Mode {
            get {
                return ResourceManager.GetString("Mode", resourceCulture);
            }
        }
        
        public static string ModeIsOff {
            get {
                return ResourceManager.GetString("ModeIsOff", resourceCulture);
            }
        }
        
        public static string ModeIsOn {
            get {
                return ResourceManager.GetString("ModeIsOn", resourceCulture);
            }
        }
        
        public static string ModelingMode {
            get {
                return ResourceManager.GetString("ModelingMode", resourceCulture);
            }
        }
        
        public static string Modes {
            get {
                return ResourceManager.GetString("Modes", resourceCulture);
            }
        }
        
        public static string ModeStatusBarItem {
            get {
                return ResourceManager.GetString("ModeStatusBarItem", resourceCulture);
            }
        }
        
        public static string Modification {
            get {
                return ResourceManager.GetString("Modification", resourceCulture);
            }
        }
        
        public static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        public static string MovedToNewPathOscillorgamFiles {
            get {
                return ResourceManager.GetString("MovedToNewPathOscillorgamFiles", resourceCulture);
            }
        }
        
        public static string MoveSignalsDown10Positions {
            get {
                return ResourceManager.GetString("MoveSignalsDown10Positions", resourceCulture);
            }
        }
        
        public static string MoveSignalsDown1Position {
            get {
                return ResourceManager.GetString("MoveSignalsDown1Position", resourceCulture);
            }
        }
        
        public static string MoveSignalsUp10Positions {
            get {
                return ResourceManager.GetString("MoveSignalsUp10Positions", resourceCulture);
            }
        }
        
        public static string MoveSignalsUp1Position {
            get {
                return ResourceManager.GetString("MoveSignalsUp1Position", resourceCulture);
            }
        }
        
        public static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        public static string MoveUpOneLevel {
            get {
                return ResourceManager.GetString("MoveUpOneLevel", resourceCulture);
            }
        }
        
        public static string MovingColon {
            get {
                return ResourceManager.GetString("MovingColon", resourceCulture);
            }
        }
        
        public static string MovingFile01 {
            get {
                return ResourceManager.GetString("MovingFile01", resourceCulture);
            }
        }
        
        public static string MulticastMACaddressAppIDAndSvIDOIincomingSVMustHaveUniqueValues {
            get {
                return ResourceManager.GetString("MulticastMACaddressAppIDAndSvIDOIincomingSVMustHaveUniqueValues", resourceCulture);
            }
        }
        
        public static string MulticastMACAdress {
            get {
                return ResourceManager.GetString("MulticastMACAdress", resourceCulture);
            }
        }
        
        public static string MultipleEdit_Copy {
            get {
                return ResourceManager.GetString("MultipleEdit_Copy", resourceCulture);
            }
        }
        
        public static string MultipleEdit_Paste {
            get {
                return ResourceManager.GetString("MultipleEdit_Paste", resourceCulture);
            }
        }
        
        public static string MultipleEdit_RemoveAll {
            get {
                return ResourceManager.GetString("MultipleEdit_RemoveAll", resourceCulture);
            }
        }
        
        public static string MultipleEdit_SelectAll {
            get {
                return ResourceManager.GetString("MultipleEdit_SelectAll", resourceCulture);
            }
        }
        
        public static string MustBeEnableTestServiceFunction {
            get {
                return ResourceManager.GetString("MustBeEnableTestServiceFunction", resourceCulture);
            }
        }
        
        public static string MustBeInRange {
            get {
                return ResourceManager.GetString("MustBeInRange", resourceCulture);
            }
        }
        
        public static string N0InGroupPoint {
            get {
                return ResourceManager.GetString("N0InGroupPoint", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameButton {
            get {
                return ResourceManager.GetString("NameButton", resourceCulture);
            }
        }
        
        public static string NameByIec61850 {
            get {
                return ResourceManager.GetString("NameByIec61850", resourceCulture);
            }
        }
        
        public static string NameCannotBeEmpty {
            get {
                return ResourceManager.GetString("NameCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string NameColon {
            get {
                return ResourceManager.GetString("NameColon", resourceCulture);
            }
        }
        
        public static string NameFileColon {
            get {
                return ResourceManager.GetString("NameFileColon", resourceCulture);
            }
        }
        
        public static string NameFormatColon {
            get {
                return ResourceManager.GetString("NameFormatColon", resourceCulture);
            }
        }
        
        public static string NameFullColon {
            get {
                return ResourceManager.GetString("NameFullColon", resourceCulture);
            }
        }
        
        public static string NameLengthCannotBeMoreThan0Characters {
            get {
                return ResourceManager.GetString("NameLengthCannotBeMoreThan0Characters", resourceCulture);
            }
        }
        
        public static string NameMustBeUnique {
            get {
                return ResourceManager.GetString("NameMustBeUnique", resourceCulture);
            }
        }
        
        public static string NamePrefixColon {
            get {
                return ResourceManager.GetString("NamePrefixColon", resourceCulture);
            }
        }
        
        public static string NameSelectCannotBeEmpty {
            get {
                return ResourceManager.GetString("NameSelectCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string NameShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("NameShouldNotBeEmpty", resourceCulture);
            }
        }
        
        public static string NeedConnectServicePortError {
            get {
                return ResourceManager.GetString("NeedConnectServicePortError", resourceCulture);
            }
        }
        
        public static string NeedRestartAfterUpdate {
            get {
                return ResourceManager.GetString("NeedRestartAfterUpdate", resourceCulture);
            }
        }
        
        public static string NeedRestartAfterUpdateSwitchControl {
            get {
                return ResourceManager.GetString("NeedRestartAfterUpdateSwitchControl", resourceCulture);
            }
        }
        
        public static string NetMaskFormatError {
            get {
                return ResourceManager.GetString("NetMaskFormatError", resourceCulture);
            }
        }
        
        public static string NetworkAdapterColon {
            get {
                return ResourceManager.GetString("NetworkAdapterColon", resourceCulture);
            }
        }
        
        public static string NetworkDiagnostics {
            get {
                return ResourceManager.GetString("NetworkDiagnostics", resourceCulture);
            }
        }
        
        public static string NetworkInterface {
            get {
                return ResourceManager.GetString("NetworkInterface", resourceCulture);
            }
        }
        
        public static string NetWorkInterfacesSetting {
            get {
                return ResourceManager.GetString("NetWorkInterfacesSetting", resourceCulture);
            }
        }
        
        public static string NetworkMask {
            get {
                return ResourceManager.GetString("NetworkMask", resourceCulture);
            }
        }
        
        public static string NewCfgFileNotCompatibleWithNewTerminalSoftware {
            get {
                return ResourceManager.GetString("NewCfgFileNotCompatibleWithNewTerminalSoftware", resourceCulture);
            }
        }
        
        public static string NewCfgFileNotCompatibleWithNewTerminalSoftwareAndSelectNewFile {
            get {
                return ResourceManager.GetString("NewCfgFileNotCompatibleWithNewTerminalSoftwareAndSelectNewFile", resourceCulture);
            }
        }
        
        public static string NewConfigurationFilesAreNotCompatible {
            get {
                return ResourceManager.GetString("NewConfigurationFilesAreNotCompatible", resourceCulture);
            }
        }
        
        public static string NewFolder {
            get {
                return ResourceManager.GetString("NewFolder", resourceCulture);
            }
        }
        
        public static string NewPassword {
            get {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }
        
        public static string NewSignalAddress {
            get {
                return ResourceManager.GetString("NewSignalAddress", resourceCulture);
            }
        }
        
        public static string NewSignalName {
            get {
                return ResourceManager.GetString("NewSignalName", resourceCulture);
            }
        }
        
        public static string NewSoftwareFileNotCompatibleWithTerminalCfgAndSelectNewFile {
            get {
                return ResourceManager.GetString("NewSoftwareFileNotCompatibleWithTerminalCfgAndSelectNewFile", resourceCulture);
            }
        }
        
        public static string NextN {
            get {
                return ResourceManager.GetString("NextN", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoAccess {
            get {
                return ResourceManager.GetString("NoAccess", resourceCulture);
            }
        }
        
        public static string NoConnectedTerminals {
            get {
                return ResourceManager.GetString("NoConnectedTerminals", resourceCulture);
            }
        }
        
        public static string NoConnectionsPoint {
            get {
                return ResourceManager.GetString("NoConnectionsPoint", resourceCulture);
            }
        }
        
        public static string NoDataBehaviourName {
            get {
                return ResourceManager.GetString("NoDataBehaviourName", resourceCulture);
            }
        }
        
        public static string NoDataPoint {
            get {
                return ResourceManager.GetString("NoDataPoint", resourceCulture);
            }
        }
        
        public static string NodeOfThisTypeHasTypeAllowsOnlyOne {
            get {
                return ResourceManager.GetString("NodeOfThisTypeHasTypeAllowsOnlyOne", resourceCulture);
            }
        }
        
        public static string NodePlaceTypeDeviceNodeName {
            get {
                return ResourceManager.GetString("NodePlaceTypeDeviceNodeName", resourceCulture);
            }
        }
        
        public static string NodePlaceTypeProtectObjectNodeName {
            get {
                return ResourceManager.GetString("NodePlaceTypeProtectObjectNodeName", resourceCulture);
            }
        }
        
        public static string NodePlaceTypeStationNodeName {
            get {
                return ResourceManager.GetString("NodePlaceTypeStationNodeName", resourceCulture);
            }
        }
        
        public static string NodeStartDateTypeSubNodeYMDPath {
            get {
                return ResourceManager.GetString("NodeStartDateTypeSubNodeYMDPath", resourceCulture);
            }
        }
        
        public static string NodeStartDateTypeSubNodeYMpDPath {
            get {
                return ResourceManager.GetString("NodeStartDateTypeSubNodeYMpDPath", resourceCulture);
            }
        }
        
        public static string NodeStartDateTypeSubNodeYpMpDPath {
            get {
                return ResourceManager.GetString("NodeStartDateTypeSubNodeYpMpDPath", resourceCulture);
            }
        }
        
        public static string NodeWithThisNumberIsAlreadyInList0 {
            get {
                return ResourceManager.GetString("NodeWithThisNumberIsAlreadyInList0", resourceCulture);
            }
        }
        
        public static string NoFoundSignalWitchId0 {
            get {
                return ResourceManager.GetString("NoFoundSignalWitchId0", resourceCulture);
            }
        }
        
        public static string NoGroup {
            get {
                return ResourceManager.GetString("NoGroup", resourceCulture);
            }
        }
        
        public static string NoiseLevelat4kHz {
            get {
                return ResourceManager.GetString("NoiseLevelat4kHz", resourceCulture);
            }
        }
        
        public static string NoLogsFound {
            get {
                return ResourceManager.GetString("NoLogsFound", resourceCulture);
            }
        }
        
        public static string NoMalfunction {
            get {
                return ResourceManager.GetString("NoMalfunction", resourceCulture);
            }
        }
        
        public static string NominalBandwidth {
            get {
                return ResourceManager.GetString("NominalBandwidth", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoSet {
            get {
                return ResourceManager.GetString("NoSet", resourceCulture);
            }
        }
        
        public static string NoSignedReports {
            get {
                return ResourceManager.GetString("NoSignedReports", resourceCulture);
            }
        }
        
        public static string Not {
            get {
                return ResourceManager.GetString("Not", resourceCulture);
            }
        }
        
        public static string Not_Work_and_not_out_of_work {
            get {
                return ResourceManager.GetString("Not_Work_and_not_out_of_work", resourceCulture);
            }
        }
        
        public static string NoTerminalsFound {
            get {
                return ResourceManager.GetString("NoTerminalsFound", resourceCulture);
            }
        }
        
        public static string NoTestRelaySetInTerminalParameters {
            get {
                return ResourceManager.GetString("NoTestRelaySetInTerminalParameters", resourceCulture);
            }
        }
        
        public static string NotFoundComPort {
            get {
                return ResourceManager.GetString("NotFoundComPort", resourceCulture);
            }
        }
        
        public static string NotFoundOscillAndStart {
            get {
                return ResourceManager.GetString("NotFoundOscillAndStart", resourceCulture);
            }
        }
    }
}
