namespace Cfg.Properties {
    public partial class Resources {
        
        public static string ChangeOperatingModeDesc {
            get {
                return ResourceManager.GetString("ChangeOperatingModeDesc", resourceCulture);
            }
        }
        
        public static string ChangeOperatingModeForPass {
            get {
                return ResourceManager.GetString("ChangeOperatingModeForPass", resourceCulture);
            }
        }
        
        public static string ChangeOscEnable {
            get {
                return ResourceManager.GetString("ChangeOscEnable", resourceCulture);
            }
        }
        
        public static string ChangeOscillography {
            get {
                return ResourceManager.GetString("ChangeOscillography", resourceCulture);
            }
        }
        
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        public static string ChangeProgramSyncEthernetProtocol_HardwareSyncAutoOn {
            get {
                return ResourceManager.GetString("ChangeProgramSyncEthernetProtocol_HardwareSyncAutoOn", resourceCulture);
            }
        }
        
        public static string ChangeStateFromEck {
            get {
                return ResourceManager.GetString("ChangeStateFromEck", resourceCulture);
            }
        }
        
        public static string ChangeTheActiveSettingGroupTo0 {
            get {
                return ResourceManager.GetString("ChangeTheActiveSettingGroupTo0", resourceCulture);
            }
        }
        
        public static string ChangeThemeError {
            get {
                return ResourceManager.GetString("ChangeThemeError", resourceCulture);
            }
        }
        
        public static string ChangeViewAdcCalibration {
            get {
                return ResourceManager.GetString("ChangeViewAdcCalibration", resourceCulture);
            }
        }
        
        public static string ChannelReservationLinkBackup {
            get {
                return ResourceManager.GetString("ChannelReservationLinkBackup", resourceCulture);
            }
        }
        
        public static string CheckMailServer {
            get {
                return ResourceManager.GetString("CheckMailServer", resourceCulture);
            }
        }
        
        public static string CheckTestMode {
            get {
                return ResourceManager.GetString("CheckTestMode", resourceCulture);
            }
        }
        
        public static string ChekedAll {
            get {
                return ResourceManager.GetString("ChekedAll", resourceCulture);
            }
        }
        
        public static string ChengeTerminalToTestMode {
            get {
                return ResourceManager.GetString("ChengeTerminalToTestMode", resourceCulture);
            }
        }
        
        public static string Choose1File {
            get {
                return ResourceManager.GetString("Choose1File", resourceCulture);
            }
        }
        
        public static string ClearEventLog {
            get {
                return ResourceManager.GetString("ClearEventLog", resourceCulture);
            }
        }
        
        public static string Client {
            get {
                return ResourceManager.GetString("Client", resourceCulture);
            }
        }
        
        public static string ClientName {
            get {
                return ResourceManager.GetString("ClientName", resourceCulture);
            }
        }
        
        public static string ClientOptions {
            get {
                return ResourceManager.GetString("ClientOptions", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string ClosedConfiguration0 {
            get {
                return ResourceManager.GetString("ClosedConfiguration0", resourceCulture);
            }
        }
        
        public static string CloseOpenConfig {
            get {
                return ResourceManager.GetString("CloseOpenConfig", resourceCulture);
            }
        }
        
        public static string CmdOff {
            get {
                return ResourceManager.GetString("CmdOff", resourceCulture);
            }
        }
        
        public static string CmdOffImos {
            get {
                return ResourceManager.GetString("CmdOffImos", resourceCulture);
            }
        }
        
        public static string CmdOn {
            get {
                return ResourceManager.GetString("CmdOn", resourceCulture);
            }
        }
        
        public static string CmdOnImos {
            get {
                return ResourceManager.GetString("CmdOnImos", resourceCulture);
            }
        }
        
        public static string CmdSignalStockLevel {
            get {
                return ResourceManager.GetString("CmdSignalStockLevel", resourceCulture);
            }
        }
        
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        public static string CodeSection {
            get {
                return ResourceManager.GetString("CodeSection", resourceCulture);
            }
        }
        
        public static string CoeffPoint {
            get {
                return ResourceManager.GetString("CoeffPoint", resourceCulture);
            }
        }
        
        public static string CoeffPointAdc {
            get {
                return ResourceManager.GetString("CoeffPointAdc", resourceCulture);
            }
        }
        
        public static string Coeffs {
            get {
                return ResourceManager.GetString("Coeffs", resourceCulture);
            }
        }
        
        public static string Coeffs_ImportFile_Empty {
            get {
                return ResourceManager.GetString("Coeffs_ImportFile_Empty", resourceCulture);
            }
        }
        
        public static string Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        public static string CollapseAndExpandAll {
            get {
                return ResourceManager.GetString("CollapseAndExpandAll", resourceCulture);
            }
        }
        
        public static string CollapseInterface {
            get {
                return ResourceManager.GetString("CollapseInterface", resourceCulture);
            }
        }
        
        public static string CollapseMenu_CollapseAll {
            get {
                return ResourceManager.GetString("CollapseMenu_CollapseAll", resourceCulture);
            }
        }
        
        public static string CollapseMenu_ExpandAll {
            get {
                return ResourceManager.GetString("CollapseMenu_ExpandAll", resourceCulture);
            }
        }

        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        public static string ColorOnVectorChart {
            get {
                return ResourceManager.GetString("ColorOnVectorChart", resourceCulture);
            }
        }
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }
        
        public static string ColumnAtribIec18650 {
            get {
                return ResourceManager.GetString("ColumnAtribIec18650", resourceCulture);
            }
        }
        
        public static string ColumnParameter {
            get {
                return ResourceManager.GetString("ColumnParameter", resourceCulture);
            }
        }
        
        public static string ColumnValue {
            get {
                return ResourceManager.GetString("ColumnValue", resourceCulture);
            }
        }
        
        public static string CommandCompletedSuccess {
            get {
                return ResourceManager.GetString("CommandCompletedSuccess", resourceCulture);
            }
        }
        
        public static string CommandExecuteError {
            get {
                return ResourceManager.GetString("CommandExecuteError", resourceCulture);
            }
        }
        
        public static string CommandExecutionError {
            get {
                return ResourceManager.GetString("CommandExecutionError", resourceCulture);
            }
        }
        
        public static string CommandFormatTerminal {
            get {
                return ResourceManager.GetString("CommandFormatTerminal", resourceCulture);
            }
        }
        
        public static string CommandIndex {
            get {
                return ResourceManager.GetString("CommandIndex", resourceCulture);
            }
        }
        
        public static string Commands {
            get {
                return ResourceManager.GetString("Commands", resourceCulture);
            }
        }
        
        public static string CommandsButtonText {
            get {
                return ResourceManager.GetString("CommandsButtonText", resourceCulture);
            }
        }
        
        public static string CommandsButtonTooltip {
            get {
                return ResourceManager.GetString("CommandsButtonTooltip", resourceCulture);
            }
        }
        
        public static string CommandSetParameters {
            get {
                return ResourceManager.GetString("CommandSetParameters", resourceCulture);
            }
        }
        
        public static string CommandSetsParameters {
            get {
                return ResourceManager.GetString("CommandSetsParameters", resourceCulture);
            }
        }
        
        public static string CommandSpace0 {
            get {
                return ResourceManager.GetString("CommandSpace0", resourceCulture);
            }
        }
        
        public static string CommandTable {
            get {
                return ResourceManager.GetString("CommandTable", resourceCulture);
            }
        }
        
        public static string CommandWriteSettingsFailed {
            get {
                return ResourceManager.GetString("CommandWriteSettingsFailed", resourceCulture);
            }
        }
        
        public static string CommonOffMatrix {
            get {
                return ResourceManager.GetString("CommonOffMatrix", resourceCulture);
            }
        }
        
        public static string CommonParameters {
            get {
                return ResourceManager.GetString("CommonParameters", resourceCulture);
            }
        }
        
        public static string Communication {
            get {
                return ResourceManager.GetString("Communication", resourceCulture);
            }
        }
        
        public static string CommunicationDiagnosticsHtmlTemplate {
            get {
                return ResourceManager.GetString("CommunicationDiagnosticsHtmlTemplate", resourceCulture);
            }
        }
        
        public static string CommunicationDiagnosticsTable {
            get {
                return ResourceManager.GetString("CommunicationDiagnosticsTable", resourceCulture);
            }
        }
        
        public static string CommunicationInterface {
            get {
                return ResourceManager.GetString("CommunicationInterface", resourceCulture);
            }
        }
        
        public static string CommunicationProtocols {
            get {
                return ResourceManager.GetString("CommunicationProtocols", resourceCulture);
            }
        }
        
        public static string CommunicationTerminalIsPresent {
            get {
                return ResourceManager.GetString("CommunicationTerminalIsPresent", resourceCulture);
            }
        }
        
        public static string CompactFlashSize {
            get {
                return ResourceManager.GetString("CompactFlashSize", resourceCulture);
            }
        }
        
        public static string Compatable {
            get {
                return ResourceManager.GetString("Compatable", resourceCulture);
            }
        }
        
        public static string CompatableParams {
            get {
                return ResourceManager.GetString("CompatableParams", resourceCulture);
            }
        }
        
        public static string ComPortColon {
            get {
                return ResourceManager.GetString("ComPortColon", resourceCulture);
            }
        }
        
        public static string ConfigFile {
            get {
                return ResourceManager.GetString("ConfigFile", resourceCulture);
            }
        }
        
        public static string ConfigFileLine {
            get {
                return ResourceManager.GetString("ConfigFileLine", resourceCulture);
            }
        }        
        public static string ConfigSettingsExcel {
            get {
                return ResourceManager.GetString("ConfigSettingsExcel", resourceCulture);
            }
        }
        
        public static string ConfigurationCompareError {
            get {
                return ResourceManager.GetString("ConfigurationCompareError", resourceCulture);
            }
        }
        
        public static string Configurationi {
            get {
                return ResourceManager.GetString("Configurationi", resourceCulture);
            }
        }
        
        public static string ConfigurationOpen0 {
            get {
                return ResourceManager.GetString("ConfigurationOpen0", resourceCulture);
            }
        }
        
        public static string ConfiguringIncomingSVStreamsIEC61850 {
            get {
                return ResourceManager.GetString("ConfiguringIncomingSVStreamsIEC61850", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        public static string ConfirmTheOperation {
            get {
                return ResourceManager.GetString("ConfirmTheOperation", resourceCulture);
            }
        }
        
        public static string ConfNoFoundInArhcive {
            get {
                return ResourceManager.GetString("ConfNoFoundInArhcive", resourceCulture);
            }
        }
        
        public static string ConnectButtonText {
            get {
                return ResourceManager.GetString("ConnectButtonText", resourceCulture);
            }
        }
        
        public static string ConnectButtonTooltip {
            get {
                return ResourceManager.GetString("ConnectButtonTooltip", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string Connecteding {
            get {
                return ResourceManager.GetString("Connecteding", resourceCulture);
            }
        }
        
        public static string ConnectingAll {
            get {
                return ResourceManager.GetString("ConnectingAll", resourceCulture);
            }
        }
        
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }
        
        public static string Connection0 {
            get {
                return ResourceManager.GetString("Connection0", resourceCulture);
            }
        }
        
        public static string ConnectionNotRestored {
            get {
                return ResourceManager.GetString("ConnectionNotRestored", resourceCulture);
            }
        }
        
        public static string ConnectionToTerminal {
            get {
                return ResourceManager.GetString("ConnectionToTerminal", resourceCulture);
            }
        }
        
        public static string ConnectionType {
            get {
                return ResourceManager.GetString("ConnectionType", resourceCulture);
            }
        }
        
        public static string ConnectionTypeColon {
            get {
                return ResourceManager.GetString("ConnectionTypeColon", resourceCulture);
            }
        }
        
        public static string ConnectionView_HFT {
            get {
                return ResourceManager.GetString("ConnectionView_HFT", resourceCulture);
            }
        }
        
        public static string ConnectionViewRtuByTcp {
            get {
                return ResourceManager.GetString("ConnectionViewRtuByTcp", resourceCulture);
            }
        }
        
        public static string ConnectionWithTerminalLost {
            get {
                return ResourceManager.GetString("ConnectionWithTerminalLost", resourceCulture);
            }
        }
        
        public static string ConnectTheDeviceAndApplyTheFollowingValuesToTheChannels {
            get {
                return ResourceManager.GetString("ConnectTheDeviceAndApplyTheFollowingValuesToTheChannels", resourceCulture);
            }
        }
        
        public static string ConnectTheDeviceAndPerChannelSensorOutputRating {
            get {
                return ResourceManager.GetString("ConnectTheDeviceAndPerChannelSensorOutputRating", resourceCulture);
            }
        }
        
        public static string ConnectView_ConnectButton_Click_Port_not_selected {
            get {
                return ResourceManager.GetString("ConnectView_ConnectButton_Click_Port_not_selected", resourceCulture);
            }
        }
        
        public static string ConsoleEck {
            get {
                return ResourceManager.GetString("ConsoleEck", resourceCulture);
            }
        }
        
        public static string ConsoleEckNumber {
            get {
                return ResourceManager.GetString("ConsoleEckNumber", resourceCulture);
            }
        }
        
        public static string Control {
            get {
                return ResourceManager.GetString("Control", resourceCulture);
            }
        }
        
        public static string ControlBlock {
            get {
                return ResourceManager.GetString("ControlBlock", resourceCulture);
            }
        }
        
        public static string ControlBlockName0 {
            get {
                return ResourceManager.GetString("ControlBlockName0", resourceCulture);
            }
        }
        
        public static string ControlBlockSV {
            get {
                return ResourceManager.GetString("ControlBlockSV", resourceCulture);
            }
        }
        
        public static string ControlEckNotAvailable {
            get {
                return ResourceManager.GetString("ControlEckNotAvailable", resourceCulture);
            }
        }
        
        public static string ControledLines {
            get {
                return ResourceManager.GetString("ControledLines", resourceCulture);
            }
        }
        
        public static string ControlInMnemoscheme {
            get {
                return ResourceManager.GetString("ControlInMnemoscheme", resourceCulture);
            }
        }
        
        public static string ControlledFacility {
            get {
                return ResourceManager.GetString("ControlledFacility", resourceCulture);
            }
        }
        
        public static string ControlMode {
            get {
                return ResourceManager.GetString("ControlMode", resourceCulture);
            }
        }
        
        public static string ControlModeLocalColon {
            get {
                return ResourceManager.GetString("ControlModeLocalColon", resourceCulture);
            }
        }
        
        public static string ControlModeSpace {
            get {
                return ResourceManager.GetString("ControlModeSpace", resourceCulture);
            }
        }
        
        public static string ControlOutput {
            get {
                return ResourceManager.GetString("ControlOutput", resourceCulture);
            }
        }
        
        public static string ControlUnitAndPowerSupply {
            get {
                return ResourceManager.GetString("ControlUnitAndPowerSupply", resourceCulture);
            }
        }
        
        public static string ConvertComtrade {
            get {
                return ResourceManager.GetString("ConvertComtrade", resourceCulture);
            }
        }
        
        public static string ConvertOscill {
            get {
                return ResourceManager.GetString("ConvertOscill", resourceCulture);
            }
        }
        
        public static string ConvertOscillToComtradeButtonText {
            get {
                return ResourceManager.GetString("ConvertOscillToComtradeButtonText", resourceCulture);
            }
        }
        
        public static string ConvertOscillToComtradeToolTip {
            get {
                return ResourceManager.GetString("ConvertOscillToComtradeToolTip", resourceCulture);
            }
        }
        
        public static string CopyGooseWithSignals {
            get {
                return ResourceManager.GetString("CopyGooseWithSignals", resourceCulture);
            }
        }
        
        public static string CorrectionWork300VertionTerminal {
            get {
                return ResourceManager.GetString("CorrectionWork300VertionTerminal", resourceCulture);
            }
        }
        
        public static string CouldNotConnectToTerminal {
            get {
                return ResourceManager.GetString("CouldNotConnectToTerminal", resourceCulture);
            }
        }
        
        public static string CouldNotConnectToTerminalTextBlock {
            get {
                return ResourceManager.GetString("CouldNotConnectToTerminalTextBlock", resourceCulture);
            }
        }
        
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        public static string Counters {
            get {
                return ResourceManager.GetString("Counters", resourceCulture);
            }
        }
        
        public static string CountInputsTheRange {
            get {
                return ResourceManager.GetString("CountInputsTheRange", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string CreateAndEditProfiles {
            get {
                return ResourceManager.GetString("CreateAndEditProfiles", resourceCulture);
            }
        }
        
        public static string CreateANewUser {
            get {
                return ResourceManager.GetString("CreateANewUser", resourceCulture);
            }
        }
        
        public static string CreateFolder {
            get {
                return ResourceManager.GetString("CreateFolder", resourceCulture);
            }
        }
        
        public static string CreateNewGroup {
            get {
                return ResourceManager.GetString("CreateNewGroup", resourceCulture);
            }
        }
        
        public static string CtlModel {
            get {
                return ResourceManager.GetString("CtlModel", resourceCulture);
            }
        }
        
        public static string CurentOnOutput {
            get {
                return ResourceManager.GetString("CurentOnOutput", resourceCulture);
            }
        }
        
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        public static string CurrentA {
            get {
                return ResourceManager.GetString("CurrentA", resourceCulture);
            }
        }
        
        public static string CurrentGooseMessagesWillBeDeleted {
            get {
                return ResourceManager.GetString("CurrentGooseMessagesWillBeDeleted", resourceCulture);
            }
        }
        
        public static string CurrentkA {
            get {
                return ResourceManager.GetString("CurrentkA", resourceCulture);
            }
        }
        
        public static string CurrentProfileDoesNotContainAComplete {
            get {
                return ResourceManager.GetString("CurrentProfileDoesNotContainAComplete", resourceCulture);
            }
        }
        
        public static string CurrentStreamChangesRequireTerminalReboot {
            get {
                return ResourceManager.GetString("CurrentStreamChangesRequireTerminalReboot", resourceCulture);
            }
        }
        
        public static string CurrentTime {
            get {
                return ResourceManager.GetString("CurrentTime", resourceCulture);
            }
        }
        
        public static string CurrentTimeRemaining {
            get {
                return ResourceManager.GetString("CurrentTimeRemaining", resourceCulture);
            }
        }
        
        public static string CurrentValues {
            get {
                return ResourceManager.GetString("CurrentValues", resourceCulture);
            }
        }
        
        public static string CustomVectorZ {
            get {
                return ResourceManager.GetString("CustomVectorZ", resourceCulture);
            }
        }
        
        public static string DashComPort {
            get {
                return ResourceManager.GetString("DashComPort", resourceCulture);
            }
        }
        
        public static string DashSybenor200 {
            get {
                return ResourceManager.GetString("DashSybenor200", resourceCulture);
            }
        }
        
        public static string DashMelrevio00 {
            get {
                return ResourceManager.GetString("DashMelrevio00", resourceCulture);
            }
        }
        
        public static string DashSybenor50 {
            get {
                return ResourceManager.GetString("DashSybenor50", resourceCulture);
            }
        }
        
        public static string DashGlassyGate {
            get {
                return ResourceManager.GetString("DashGlassyGate", resourceCulture);
            }
        }
        
        public static string DashTcpIp {
            get {
                return ResourceManager.GetString("DashTcpIp", resourceCulture);
            }
        }
        
        public static string DashUsb {
            get {
                return ResourceManager.GetString("DashUsb", resourceCulture);
            }
        }
        
        public static string DataAndTime {
            get {
                return ResourceManager.GetString("DataAndTime", resourceCulture);
            }
        }
        
        public static string DataBufferingTimeName {
            get {
                return ResourceManager.GetString("DataBufferingTimeName", resourceCulture);
            }
        }
        
        public static string DataBytes {
            get {
                return ResourceManager.GetString("DataBytes", resourceCulture);
            }
        }
        
        public static string DataFactotyTerm {
            get {
                return ResourceManager.GetString("DataFactotyTerm", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_HeaderReceiver {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_HeaderReceiver", resourceCulture);
            }
        }
        
        public static string DataInBufferIncorrect {
            get {
                return ResourceManager.GetString("DataInBufferIncorrect", resourceCulture);
            }
        }
        
        public static string DataIncomingGoosePacket {
            get {
                return ResourceManager.GetString("DataIncomingGoosePacket", resourceCulture);
            }
        }
        
        public static string DataRelease {
            get {
                return ResourceManager.GetString("DataRelease", resourceCulture);
            }
        }
        
        public static string DataSet {
            get {
                return ResourceManager.GetString("DataSet", resourceCulture);
            }
        }
        
        public static string DataSet0 {
            get {
                return ResourceManager.GetString("DataSet0", resourceCulture);
            }
        }
        
        public static string DataSetColon {
            get {
                return ResourceManager.GetString("DataSetColon", resourceCulture);
            }
        }
        
        public static string DataSetEmulation {
            get {
                return ResourceManager.GetString("DataSetEmulation", resourceCulture);
            }
        }
        
        public static string DataSets {
            get {
                return ResourceManager.GetString("DataSets", resourceCulture);
            }
        }
        
        public static string DataType {
            get {
                return ResourceManager.GetString("DataType", resourceCulture);
            }
        }
        
        public static string DataWasEnteredSuccessfuly {
            get {
                return ResourceManager.GetString("DataWasEnteredSuccessfuly", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateTag {
            get {
                return ResourceManager.GetString("DateTag", resourceCulture);
            }
        }
        
        public static string Day_genetiv {
            get {
                return ResourceManager.GetString("Day_genetiv", resourceCulture);
            }
        }
        
        public static string Day_nominative {
            get {
                return ResourceManager.GetString("Day_nominative", resourceCulture);
            }
        }
        
        public static string Days_left {
            get {
                return ResourceManager.GetString("Days_left", resourceCulture);
            }
        }
        
        public static string Days_plural {
            get {
                return ResourceManager.GetString("Days_plural", resourceCulture);
            }
        }
        
        public static string DdmFunctionEnabled {
            get {
                return ResourceManager.GetString("DdmFunctionEnabled", resourceCulture);
            }
        }
        
        public static string Deadband {
            get {
                return ResourceManager.GetString("Deadband", resourceCulture);
            }
        }
        
        public static string DeadbandAbsolutFull {
            get {
                return ResourceManager.GetString("DeadbandAbsolutFull", resourceCulture);
            }
        }
        
        public static string DeadbandPercent {
            get {
                return ResourceManager.GetString("DeadbandPercent", resourceCulture);
            }
        }
        
        public static string DeadbandPercentFull {
            get {
                return ResourceManager.GetString("DeadbandPercentFull", resourceCulture);
            }
        }
        
        public static string DeadLevelsNumbers {
            get {
                return ResourceManager.GetString("DeadLevelsNumbers", resourceCulture);
            }
        }
        
        public static string DecoderSignal {
            get {
                return ResourceManager.GetString("DecoderSignal", resourceCulture);
            }
        }
        
        public static string DecoderSignalName {
            get {
                return ResourceManager.GetString("DecoderSignalName", resourceCulture);
            }
        }
        
        public static string DecoderSignalNotReset {
            get {
                return ResourceManager.GetString("DecoderSignalNotReset", resourceCulture);
            }
        }
        
        public static string DecrBitCommand {
            get {
                return ResourceManager.GetString("DecrBitCommand", resourceCulture);
            }
        }
        
        public static string DecryptUserActionLog {
            get {
                return ResourceManager.GetString("DecryptUserActionLog", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DefaultMenuItemNumName {
            get {
                return ResourceManager.GetString("DefaultMenuItemNumName", resourceCulture);
            }
        }
        
        public static string DefaultValue {
            get {
                return ResourceManager.GetString("DefaultValue", resourceCulture);
            }
        }
        
        public static string Deg {
            get {
                return ResourceManager.GetString("Deg", resourceCulture);
            }
        }
        
        public static string Degree0 {
            get {
                return ResourceManager.GetString("Degree0", resourceCulture);
            }
        }
        
        public static string DegreesGridViewNameColumnHeader {
            get {
                return ResourceManager.GetString("DegreesGridViewNameColumnHeader", resourceCulture);
            }
        }
        
        public static string DelayBeforeReturningToTheMainStream {
            get {
                return ResourceManager.GetString("DelayBeforeReturningToTheMainStream", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteAll {
            get {
                return ResourceManager.GetString("DeleteAll", resourceCulture);
            }
        }
        
        public static string DeleteAllSignalsFromDataSet {
            get {
                return ResourceManager.GetString("DeleteAllSignalsFromDataSet", resourceCulture);
            }
        }
        
        public static string DeleteMenuItem {
            get {
                return ResourceManager.GetString("DeleteMenuItem", resourceCulture);
            }
        }
        
        public static string DeleteSelectedSignalsFromDataSet {
            get {
                return ResourceManager.GetString("DeleteSelectedSignalsFromDataSet", resourceCulture);
            }
        }
        
        public static string DeliveryParameters {
            get {
                return ResourceManager.GetString("DeliveryParameters", resourceCulture);
            }
        }
        
        public static string DenominatorOdds {
            get {
                return ResourceManager.GetString("DenominatorOdds", resourceCulture);
            }
        }
        
        public static string DescBaseVector {
            get {
                return ResourceManager.GetString("DescBaseVector", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DescriptionOfActivePointStatePoint {
            get {
                return ResourceManager.GetString("DescriptionOfActivePointStatePoint", resourceCulture);
            }
        }
        
        public static string DescriptionOfActiveState {
            get {
                return ResourceManager.GetString("DescriptionOfActiveState", resourceCulture);
            }
        }
        
        public static string DescriptionOfNoActivePointStatePoint {
            get {
                return ResourceManager.GetString("DescriptionOfNoActivePointStatePoint", resourceCulture);
            }
        }
        
        public static string DescriptionOfNoActiveState {
            get {
                return ResourceManager.GetString("DescriptionOfNoActiveState", resourceCulture);
            }
        }
        
        public static string DestType {
            get {
                return ResourceManager.GetString("DestType", resourceCulture);
            }
        }
        
        public static string DetectedOscillogramTerminal {
            get {
                return ResourceManager.GetString("DetectedOscillogramTerminal", resourceCulture);
            }
        }
        
        public static string DeviceNameCanNotBeEmpty {
            get {
                return ResourceManager.GetString("DeviceNameCanNotBeEmpty", resourceCulture);
            }
        }
        
        public static string DeviceNum {
            get {
                return ResourceManager.GetString("DeviceNum", resourceCulture);
            }
        }
        
        public static string DevicesName {
            get {
                return ResourceManager.GetString("DevicesName", resourceCulture);
            }
        }
        
        public static string DiagnosticGooseLogs {
            get {
                return ResourceManager.GetString("DiagnosticGooseLogs", resourceCulture);
            }
        }
        
        public static string DiagnosticsSpace {
            get {
                return ResourceManager.GetString("DiagnosticsSpace", resourceCulture);
            }
        }
        
        public static string DiagnosticSvLogs {
            get {
                return ResourceManager.GetString("DiagnosticSvLogs", resourceCulture);
            }
        }
        
        public static string Diagram {
            get {
                return ResourceManager.GetString("Diagram", resourceCulture);
            }
        }
        
        public static string DialogFilerDocX {
            get {
                return ResourceManager.GetString("DialogFilerDocX", resourceCulture);
            }
        }
        
        public static string DialogFilerXML {
            get {
                return ResourceManager.GetString("DialogFilerXML", resourceCulture);
            }
        }
        
        public static string Diapason {
            get {
                return ResourceManager.GetString("Diapason", resourceCulture);
            }
        }
        
        public static string DiapasonColon {
            get {
                return ResourceManager.GetString("DiapasonColon", resourceCulture);
            }
        }
        
        public static string Diff {
            get {
                return ResourceManager.GetString("Diff", resourceCulture);
            }
        }
        
        public static string DifferingValuesOnly {
            get {
                return ResourceManager.GetString("DifferingValuesOnly", resourceCulture);
            }
        }
        
        public static string DigitalCommunicationChannels {
            get {
                return ResourceManager.GetString("DigitalCommunicationChannels", resourceCulture);
            }
        }
        
        public static string DigitalDiscreteInputs {
            get {
                return ResourceManager.GetString("DigitalDiscreteInputs", resourceCulture);
            }
        }
        
        public static string DigitalDiscreteOutputs {
            get {
                return ResourceManager.GetString("DigitalDiscreteOutputs", resourceCulture);
            }
        }
        
        public static string DigitalInterface_FO_CS {
            get {
                return ResourceManager.GetString("DigitalInterface_FO_CS", resourceCulture);
            }
        }
        
        public static string DigitalInterfaceControl {
            get {
                return ResourceManager.GetString("DigitalInterfaceControl", resourceCulture);
            }
        }
        
        public static string DigitalProcessControl {
            get {
                return ResourceManager.GetString("DigitalProcessControl", resourceCulture);
            }
        }
        
        public static string DigitalReceiver {
            get {
                return ResourceManager.GetString("DigitalReceiver", resourceCulture);
            }
        }
        
        public static string DigitalTransmission {
            get {
                return ResourceManager.GetString("DigitalTransmission", resourceCulture);
            }
        }
        
        public static string DIO_CmdCount {
            get {
                return ResourceManager.GetString("DIO_CmdCount", resourceCulture);
            }
        }
        
        public static string DIO_CmdReserv {
            get {
                return ResourceManager.GetString("DIO_CmdReserv", resourceCulture);
            }
        }
        
        public static string DIO_CommandDuration {
            get {
                return ResourceManager.GetString("DIO_CommandDuration", resourceCulture);
            }
        }
        
        public static string DIO_CommandNumber {
            get {
                return ResourceManager.GetString("DIO_CommandNumber", resourceCulture);
            }
        }
        
        public static string DIO_CommandTransferMode {
            get {
                return ResourceManager.GetString("DIO_CommandTransferMode", resourceCulture);
            }
        }
        
        public static string DIO_ControlParity {
            get {
                return ResourceManager.GetString("DIO_ControlParity", resourceCulture);
            }
        }
        
        public static string DIO_DataBytes {
            get {
                return ResourceManager.GetString("DIO_DataBytes", resourceCulture);
            }
        }
        
        public static string DIO_EnableCmdRec {
            get {
                return ResourceManager.GetString("DIO_EnableCmdRec", resourceCulture);
            }
        }
        
        public static string DIO_EnableCmdTransm {
            get {
                return ResourceManager.GetString("DIO_EnableCmdTransm", resourceCulture);
            }
        }
        
        public static string DIO_EnableLineInterface {
            get {
                return ResourceManager.GetString("DIO_EnableLineInterface", resourceCulture);
            }
        }
        
        public static string DIO_EnableLoopbackTest {
            get {
                return ResourceManager.GetString("DIO_EnableLoopbackTest", resourceCulture);
            }
        }
    }
}
