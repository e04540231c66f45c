namespace Cfg.Properties {
    public partial class Resources {
        public static string ReceiverOn {
            get {
                return ResourceManager.GetString("ReceiverOn", resourceCulture);
            }
        }
        public static string ReceiverPower {
            get {
                return ResourceManager.GetString("ReceiverPower", resourceCulture);
            }
        }
        public static string ReceiverSelectionWindow_ChoiceOfReceivers {
            get {
                return ResourceManager.GetString("ReceiverSelectionWindow_ChoiceOfReceivers", resourceCulture);
            }
        }
        public static string ReceiverSelectionWindow_DataModel {
            get {
                return ResourceManager.GetString("ReceiverSelectionWindow_DataModel", resourceCulture);
            }
        }
        public static string ReceiverSelectionWindow_receptores {
            get {
                return ResourceManager.GetString("ReceiverSelectionWindow_receptores", resourceCulture);
            }
        }
        public static string ReceiverSetCount {
            get {
                return ResourceManager.GetString("ReceiverSetCount", resourceCulture);
            }
        }
        public static string ReceiverState {
            get {
                return ResourceManager.GetString("ReceiverState", resourceCulture);
            }
        }
        public static string ReceiverTelem {
            get {
                return ResourceManager.GetString("ReceiverTelem", resourceCulture);
            }
        }
        public static string ReceiverTestModeDisabled {
            get {
                return ResourceManager.GetString("ReceiverTestModeDisabled", resourceCulture);
            }
        }
        public static string ReceiverTestModeEnabled {
            get {
                return ResourceManager.GetString("ReceiverTestModeEnabled", resourceCulture);
            }
        }
        public static string RecentFilesMenuItem {
            get {
                return ResourceManager.GetString("RecentFilesMenuItem", resourceCulture);
            }
        }
        public static string RecentOpenConfigurations {
            get {
                return ResourceManager.GetString("RecentOpenConfigurations", resourceCulture);
            }
        }
        public static string RecentOpenZip {
            get {
                return ResourceManager.GetString("RecentOpenZip", resourceCulture);
            }
        }
        public static string RecieverIsBlocked {
            get {
                return ResourceManager.GetString("RecieverIsBlocked", resourceCulture);
            }
        }
        public static string RecieverSignals {
            get {
                return ResourceManager.GetString("RecieverSignals", resourceCulture);
            }
        }
        public static string RecieverUnBlocked {
            get {
                return ResourceManager.GetString("RecieverUnBlocked", resourceCulture);
            }
        }
        public static string Reconnect {
            get {
                return ResourceManager.GetString("Reconnect", resourceCulture);
            }
        }
        public static string ReconnectedToTerminal0 {
            get {
                return ResourceManager.GetString("ReconnectedToTerminal0", resourceCulture);
            }
        }
        public static string Reconnecting {
            get {
                return ResourceManager.GetString("Reconnecting", resourceCulture);
            }
        }
        public static string RecordCzgInCompressedFormat {
            get {
                return ResourceManager.GetString("RecordCzgInCompressedFormat", resourceCulture);
            }
        }
        public static string RecordProcessPcap {
            get {
                return ResourceManager.GetString("RecordProcessPcap", resourceCulture);
            }
        }
        public static string RegGroup_Block_diagnostics {
            get {
                return ResourceManager.GetString("RegGroup_Block_diagnostics", resourceCulture);
            }
        }
        public static string RegGroup_Block_errors {
            get {
                return ResourceManager.GetString("RegGroup_Block_errors", resourceCulture);
            }
        }
        public static string RegGroup3DSP {
            get {
                return ResourceManager.GetString("RegGroup3DSP", resourceCulture);
            }
        }
        public static string RegGroup3SSF {
            get {
                return ResourceManager.GetString("RegGroup3SSF", resourceCulture);
            }
        }
        public static string regGroupDiscreteOutputs {
            get {
                return ResourceManager.GetString("regGroupDiscreteOutputs", resourceCulture);
            }
        }
        public static string Registration {
            get {
                return ResourceManager.GetString("Registration", resourceCulture);
            }
        }
        public static string RegistrationAndOscillography {
            get {
                return ResourceManager.GetString("RegistrationAndOscillography", resourceCulture);
            }
        }
        public static string Registrator {
            get {
                return ResourceManager.GetString("Registrator", resourceCulture);
            }
        }
        public static string RegistratorEvent_DisplayQualityBitsValues {
            get {
                return ResourceManager.GetString("RegistratorEvent_DisplayQualityBitsValues", resourceCulture);
            }
        }
        public static string RegistratorEvent_QualityBitString {
            get {
                return ResourceManager.GetString("RegistratorEvent_QualityBitString", resourceCulture);
            }
        }
        public static string RegistratorPcap {
            get {
                return ResourceManager.GetString("RegistratorPcap", resourceCulture);
            }
        }
        public static string RegistratorPcap_dtGrdVwRegistratorPcap_CellValidating_ {
            get {
                return ResourceManager.GetString("RegistratorPcap_dtGrdVwRegistratorPcap_CellValidating_", resourceCulture);
            }
        }
        public static string RegistratorPcap_Form_Title {
            get {
                return ResourceManager.GetString("RegistratorPcap_Form_Title", resourceCulture);
            }
        }
        public static string RegOfflineGeneration {
            get {
                return ResourceManager.GetString("RegOfflineGeneration", resourceCulture);
            }
        }
        public static string RegPoint {
            get {
                return ResourceManager.GetString("RegPoint", resourceCulture);
            }
        }
        public static string RelativeNominalLevel {
            get {
                return ResourceManager.GetString("RelativeNominalLevel", resourceCulture);
            }
        }
        public static string Relay {
            get {
                return ResourceManager.GetString("Relay", resourceCulture);
            }
        }
        public static string RelayTestModeDisabled {
            get {
                return ResourceManager.GetString("RelayTestModeDisabled", resourceCulture);
            }
        }
        public static string RelayTestModeEnabled {
            get {
                return ResourceManager.GetString("RelayTestModeEnabled", resourceCulture);
            }
        }
        public static string RelTime {
            get {
                return ResourceManager.GetString("RelTime", resourceCulture);
            }
        }
        public static string Remote {
            get {
                return ResourceManager.GetString("Remote", resourceCulture);
            }
        }
        public static string RemoteControl {
            get {
                return ResourceManager.GetString("RemoteControl", resourceCulture);
            }
        }
        public static string RemoteControlEck {
            get {
                return ResourceManager.GetString("RemoteControlEck", resourceCulture);
            }
        }
        public static string RemoteControlRights {
            get {
                return ResourceManager.GetString("RemoteControlRights", resourceCulture);
            }
        }
        public static string RemoteDevice {
            get {
                return ResourceManager.GetString("RemoteDevice", resourceCulture);
            }
        }
        public static string RemoteManStart {
            get {
                return ResourceManager.GetString("RemoteManStart", resourceCulture);
            }
        }
        public static string RemoteManStartOne {
            get {
                return ResourceManager.GetString("RemoteManStartOne", resourceCulture);
            }
        }
        public static string RemoteManStartTwo {
            get {
                return ResourceManager.GetString("RemoteManStartTwo", resourceCulture);
            }
        }
        public static string RemoteReset {
            get {
                return ResourceManager.GetString("RemoteReset", resourceCulture);
            }
        }
        public static string RemoteResetOne {
            get {
                return ResourceManager.GetString("RemoteResetOne", resourceCulture);
            }
        }
        public static string RemoteResetTwo {
            get {
                return ResourceManager.GetString("RemoteResetTwo", resourceCulture);
            }
        }
        public static string RemoteStart {
            get {
                return ResourceManager.GetString("RemoteStart", resourceCulture);
            }
        }
        public static string RemoteStartOne {
            get {
                return ResourceManager.GetString("RemoteStartOne", resourceCulture);
            }
        }
        public static string RemoteStartTwo {
            get {
                return ResourceManager.GetString("RemoteStartTwo", resourceCulture);
            }
        }
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        public static string RemoveAllFromBookmarks {
            get {
                return ResourceManager.GetString("RemoveAllFromBookmarks", resourceCulture);
            }
        }
        public static string RemoveAllPeromissinInGroup {
            get {
                return ResourceManager.GetString("RemoveAllPeromissinInGroup", resourceCulture);
            }
        }
        public static string RemoveAllUsersInGroup {
            get {
                return ResourceManager.GetString("RemoveAllUsersInGroup", resourceCulture);
            }
        }
        public static string RemoveFromBookmarks {
            get {
                return ResourceManager.GetString("RemoveFromBookmarks", resourceCulture);
            }
        }
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        public static string RenameFileError {
            get {
                return ResourceManager.GetString("RenameFileError", resourceCulture);
            }
        }
        public static string RenameFolder {
            get {
                return ResourceManager.GetString("RenameFolder", resourceCulture);
            }
        }
        public static string Repeat {
            get {
                return ResourceManager.GetString("Repeat", resourceCulture);
            }
        }
        public static string Replace {
            get {
                return ResourceManager.GetString("Replace", resourceCulture);
            }
        }
        public static string ReplaceFIle {
            get {
                return ResourceManager.GetString("ReplaceFIle", resourceCulture);
            }
        }
        public static string Report0 {
            get {
                return ResourceManager.GetString("Report0", resourceCulture);
            }
        }
        public static string Report103ProtocolDataProgress {
            get {
                return ResourceManager.GetString("Report103ProtocolDataProgress", resourceCulture);
            }
        }
        public static string Report104ProtocolDataProgress {
            get {
                return ResourceManager.GetString("Report104ProtocolDataProgress", resourceCulture);
            }
        }
        public static string ReportBlocks {
            get {
                return ResourceManager.GetString("ReportBlocks", resourceCulture);
            }
        }
        public static string ReportBlocksUsingThisDatasetWillBeDeletedProceed {
            get {
                return ResourceManager.GetString("ReportBlocksUsingThisDatasetWillBeDeletedProceed", resourceCulture);
            }
        }
        public static string ReportConfigurationVersionName {
            get {
                return ResourceManager.GetString("ReportConfigurationVersionName", resourceCulture);
            }
        }
        public static string ReportFieldsName1 {
            get {
                return ResourceManager.GetString("ReportFieldsName1", resourceCulture);
            }
        }
        public static string ReportFieldsName2 {
            get {
                return ResourceManager.GetString("ReportFieldsName2", resourceCulture);
            }
        }
        public static string ReportFieldsName3 {
            get {
                return ResourceManager.GetString("ReportFieldsName3", resourceCulture);
            }
        }
        public static string ReportFieldsName4 {
            get {
                return ResourceManager.GetString("ReportFieldsName4", resourceCulture);
            }
        }
        public static string ReportFieldsName5 {
            get {
                return ResourceManager.GetString("ReportFieldsName5", resourceCulture);
            }
        }
        public static string ReportFieldsName6 {
            get {
                return ResourceManager.GetString("ReportFieldsName6", resourceCulture);
            }
        }
        public static string ReportFieldsName7 {
            get {
                return ResourceManager.GetString("ReportFieldsName7", resourceCulture);
            }
        }
        public static string ReportFieldsName8 {
            get {
                return ResourceManager.GetString("ReportFieldsName8", resourceCulture);
            }
        }
        public static string ReportGenerationError {
            get {
                return ResourceManager.GetString("ReportGenerationError", resourceCulture);
            }
        }
        public static string ReportProtocolData {
            get {
                return ResourceManager.GetString("ReportProtocolData", resourceCulture);
            }
        }
        public static string Reports {
            get {
                return ResourceManager.GetString("Reports", resourceCulture);
            }
        }
        public static string ReportTransferOptionsName1 {
            get {
                return ResourceManager.GetString("ReportTransferOptionsName1", resourceCulture);
            }
        }
        public static string ReportTransferOptionsName2 {
            get {
                return ResourceManager.GetString("ReportTransferOptionsName2", resourceCulture);
            }
        }
        public static string ReportTransferOptionsName3 {
            get {
                return ResourceManager.GetString("ReportTransferOptionsName3", resourceCulture);
            }
        }
        public static string ReportTransferOptionsName4 {
            get {
                return ResourceManager.GetString("ReportTransferOptionsName4", resourceCulture);
            }
        }
        public static string ReportTransferOptionsName5 {
            get {
                return ResourceManager.GetString("ReportTransferOptionsName5", resourceCulture);
            }
        }
        public static string ReportWaveFaultLocation {
            get {
                return ResourceManager.GetString("ReportWaveFaultLocation", resourceCulture);
            }
        }
        public static string RequestDeleteAllTerminals {
            get {
                return ResourceManager.GetString("RequestDeleteAllTerminals", resourceCulture);
            }
        }
        public static string RequestDeleteСonnection {
            get {
                return ResourceManager.GetString("RequestDeleteСonnection", resourceCulture);
            }
        }
        public static string RequestForCommunicationWithSavedTerminals {
            get {
                return ResourceManager.GetString("RequestForCommunicationWithSavedTerminals", resourceCulture);
            }
        }
        public static string RequestMoveFileTo {
            get {
                return ResourceManager.GetString("RequestMoveFileTo", resourceCulture);
            }
        }
        public static string RequestOscillograms {
            get {
                return ResourceManager.GetString("RequestOscillograms", resourceCulture);
            }
        }
        public static string RequiredReAuthentication {
            get {
                return ResourceManager.GetString("RequiredReAuthentication", resourceCulture);
            }
        }
        public static string ReservingSettings {
            get {
                return ResourceManager.GetString("ReservingSettings", resourceCulture);
            }
        }
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        public static string ResetAlarmMenuItem {
            get {
                return ResourceManager.GetString("ResetAlarmMenuItem", resourceCulture);
            }
        }
        public static string ResetErrorEventLog {
            get {
                return ResourceManager.GetString("ResetErrorEventLog", resourceCulture);
            }
        }
        public static string ResetErrorsSuccess {
            get {
                return ResourceManager.GetString("ResetErrorsSuccess", resourceCulture);
            }
        }
        public static string ResetFixation {
            get {
                return ResourceManager.GetString("ResetFixation", resourceCulture);
            }
        }
        public static string ResetTimeOrigin {
            get {
                return ResourceManager.GetString("ResetTimeOrigin", resourceCulture);
            }
        }
        public static string ResetTo0 {
            get {
                return ResourceManager.GetString("ResetTo0", resourceCulture);
            }
        }
        public static string ResidualResourcePercent {
            get {
                return ResourceManager.GetString("ResidualResourcePercent", resourceCulture);
            }
        }
        public static string Resource {
            get {
                return ResourceManager.GetString("Resource", resourceCulture);
            }
        }
        public static string ResourceCount {
            get {
                return ResourceManager.GetString("ResourceCount", resourceCulture);
            }
        }
        public static string ResourceOfSwitche {
            get {
                return ResourceManager.GetString("ResourceOfSwitche", resourceCulture);
            }
        }
        public static string ResourceTypeColumnHeader {
            get {
                return ResourceManager.GetString("ResourceTypeColumnHeader", resourceCulture);
            }
        }
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }
        public static string RestoreFirmwareMenuItem {
            get {
                return ResourceManager.GetString("RestoreFirmwareMenuItem", resourceCulture);
            }
        }
        public static string RestResource {
            get {
                return ResourceManager.GetString("RestResource", resourceCulture);
            }
        }
        public static string ResultTestCommand {
            get {
                return ResourceManager.GetString("ResultTestCommand", resourceCulture);
            }
        }
        public static string ReturnDtMsFull {
            get {
                return ResourceManager.GetString("ReturnDtMsFull", resourceCulture);
            }
        }
        public static string ReturnDtMsShort {
            get {
                return ResourceManager.GetString("ReturnDtMsShort", resourceCulture);
            }
        }
        public static string ReturnPoint {
            get {
                return ResourceManager.GetString("ReturnPoint", resourceCulture);
            }
        }
        public static string ReturnPreviousValues {
            get {
                return ResourceManager.GetString("ReturnPreviousValues", resourceCulture);
            }
        }
        public static string ReturnPreviousValuesProcess {
            get {
                return ResourceManager.GetString("ReturnPreviousValuesProcess", resourceCulture);
            }
        }
        public static string ReverseCurrent180 {
            get {
                return ResourceManager.GetString("ReverseCurrent180", resourceCulture);
            }
        }
        public static string RootAccessEnabled {
            get {
                return ResourceManager.GetString("RootAccessEnabled", resourceCulture);
            }
        }
        public static string RoughChannel {
            get {
                return ResourceManager.GetString("RoughChannel", resourceCulture);
            }
        }
        public static string RoughPoint {
            get {
                return ResourceManager.GetString("RoughPoint", resourceCulture);
            }
        }
        public static string RunningOnAnotherComputer {
            get {
                return ResourceManager.GetString("RunningOnAnotherComputer", resourceCulture);
            }
        }
        public static string RussianNameShort {
            get {
                return ResourceManager.GetString("RussianNameShort", resourceCulture);
            }
        }
        public static string SameKeyAlreadyActivated {
            get {
                return ResourceManager.GetString("SameKeyAlreadyActivated", resourceCulture);
            }
        }
        public static string SameNameCommand {
            get {
                return ResourceManager.GetString("SameNameCommand", resourceCulture);
            }
        }
        public static string Sample {
            get {
                return ResourceManager.GetString("Sample", resourceCulture);
            }
        }
        public static string SampledValuesModule {
            get {
                return ResourceManager.GetString("SampledValuesModule", resourceCulture);
            }
        }
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        public static string SaveComtrade {
            get {
                return ResourceManager.GetString("SaveComtrade", resourceCulture);
            }
        }
        public static string SaveConfigError {
            get {
                return ResourceManager.GetString("SaveConfigError", resourceCulture);
            }
        }
        public static string SaveConfigMenuItem {
            get {
                return ResourceManager.GetString("SaveConfigMenuItem", resourceCulture);
            }
        }
        public static string SaveConfigSuccess {
            get {
                return ResourceManager.GetString("SaveConfigSuccess", resourceCulture);
            }
        }
        public static string SaveConfigurationChanges {
            get {
                return ResourceManager.GetString("SaveConfigurationChanges", resourceCulture);
            }
        }
        public static string SaveLog {
            get {
                return ResourceManager.GetString("SaveLog", resourceCulture);
            }
        }
        public static string SavePermissionAsName {
            get {
                return ResourceManager.GetString("SavePermissionAsName", resourceCulture);
            }
        }
        public static string SaveProgress {
            get {
                return ResourceManager.GetString("SaveProgress", resourceCulture);
            }
        }
        public static string SaveProtectionValueProgress {
            get {
                return ResourceManager.GetString("SaveProtectionValueProgress", resourceCulture);
            }
        }
        public static string SaveSecurityLog {
            get {
                return ResourceManager.GetString("SaveSecurityLog", resourceCulture);
            }
        }
        public static string SaveShlibLzgMenuItem {
            get {
                return ResourceManager.GetString("SaveShlibLzgMenuItem", resourceCulture);
            }
        }
        public static string SaveUserActionLog {
            get {
                return ResourceManager.GetString("SaveUserActionLog", resourceCulture);
            }
        }
        public static string Saving {
            get {
                return ResourceManager.GetString("Saving", resourceCulture);
            }
        }
        public static string SavingConfiguration {
            get {
                return ResourceManager.GetString("SavingConfiguration", resourceCulture);
            }
        }
        public static string Scale {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }
        public static string Scale100Precent {
            get {
                return ResourceManager.GetString("Scale100Precent", resourceCulture);
            }
        }
        public static string ScaleLogicDown {
            get {
                return ResourceManager.GetString("ScaleLogicDown", resourceCulture);
            }
        }
        public static string ScaleLogicUp {
            get {
                return ResourceManager.GetString("ScaleLogicUp", resourceCulture);
            }
        }
        public static string ScalePx0Sec {
            get {
                return ResourceManager.GetString("ScalePx0Sec", resourceCulture);
            }
        }
        public static string ScanTerminals {
            get {
                return ResourceManager.GetString("ScanTerminals", resourceCulture);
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
        public static string SCFormLocalControl {
            get {
                return ResourceManager.GetString("SCFormLocalControl", resourceCulture);
            }
        }
        public static string SCFormOffCircuit {
            get {
                return ResourceManager.GetString("SCFormOffCircuit", resourceCulture);
            }
        }
        public static string SCFormOnCircuit {
            get {
                return ResourceManager.GetString("SCFormOnCircuit", resourceCulture);
            }
        }
        public static string SCFormStOff {
            get {
                return ResourceManager.GetString("SCFormStOff", resourceCulture);
            }
        }
        public static string SCFormStOn {
            get {
                return ResourceManager.GetString("SCFormStOn", resourceCulture);
            }
        }
        public static string Scheme {
            get {
                return ResourceManager.GetString("Scheme", resourceCulture);
            }
        }
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        public static string SearchDown {
            get {
                return ResourceManager.GetString("SearchDown", resourceCulture);
            }
        }
        public static string SearchFilesDirectory {
            get {
                return ResourceManager.GetString("SearchFilesDirectory", resourceCulture);
            }
        }
        public static string SearchForTerminalsOnTheLocalNetwork {
            get {
                return ResourceManager.GetString("SearchForTerminalsOnTheLocalNetwork", resourceCulture);
            }
        }
        public static string SearchProgress {
            get {
                return ResourceManager.GetString("SearchProgress", resourceCulture);
            }
        }
        public static string SearchTerminal {
            get {
                return ResourceManager.GetString("SearchTerminal", resourceCulture);
            }
        }
        public static string SearchTerminalProgress {
            get {
                return ResourceManager.GetString("SearchTerminalProgress", resourceCulture);
            }
        }
        public static string SearchUp {
            get {
                return ResourceManager.GetString("SearchUp", resourceCulture);
            }
        }
        public static string Sec {
            get {
                return ResourceManager.GetString("Sec", resourceCulture);
            }
        }
        public static string Secondary {
            get {
                return ResourceManager.GetString("Secondary", resourceCulture);
            }
        }
        public static string SecondLineInterface {
            get {
                return ResourceManager.GetString("SecondLineInterface", resourceCulture);
            }
        }
        public static string SecureSignalStockLevel {
            get {
                return ResourceManager.GetString("SecureSignalStockLevel", resourceCulture);
            }
        }
        public static string SecureSignalWarningLevel {
            get {
                return ResourceManager.GetString("SecureSignalWarningLevel", resourceCulture);
            }
        }
        public static string SecurityLogNotFound {
            get {
                return ResourceManager.GetString("SecurityLogNotFound", resourceCulture);
            }
        }
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        public static string SelectComPort {
            get {
                return ResourceManager.GetString("SelectComPort", resourceCulture);
            }
        }
        public static string SelectComPortColon {
            get {
                return ResourceManager.GetString("SelectComPortColon", resourceCulture);
            }
        }
        public static string SelectedDatasetSignalsColon {
            get {
                return ResourceManager.GetString("SelectedDatasetSignalsColon", resourceCulture);
            }
        }
        public static string Selection {
            get {
                return ResourceManager.GetString("Selection", resourceCulture);
            }
        }
        public static string SelectionActiveItemOnFirstColumn {
            get {
                return ResourceManager.GetString("SelectionActiveItemOnFirstColumn", resourceCulture);
            }
        }
        public static string SelectNewCofigFileColon {
            get {
                return ResourceManager.GetString("SelectNewCofigFileColon", resourceCulture);
            }
        }
        public static string SelectNewCoreterminalColon {
            get {
                return ResourceManager.GetString("SelectNewCoreterminalColon", resourceCulture);
            }
        }
        public static string SelectOscillToViewer {
            get {
                return ResourceManager.GetString("SelectOscillToViewer", resourceCulture);
            }
        }
        public static string SelectOsctillToSaveSelectCtrl {
            get {
                return ResourceManager.GetString("SelectOsctillToSaveSelectCtrl", resourceCulture);
            }
        }
        public static string SelectProgress {
            get {
                return ResourceManager.GetString("SelectProgress", resourceCulture);
            }
        }
        public static string SelectSettingGroup {
            get {
                return ResourceManager.GetString("SelectSettingGroup", resourceCulture);
            }
        }
        public static string SelectTreminalToConncetionColon {
            get {
                return ResourceManager.GetString("SelectTreminalToConncetionColon", resourceCulture);
            }
        }
        public static string SelectTypeConnection {
            get {
                return ResourceManager.GetString("SelectTypeConnection", resourceCulture);
            }
        }
        public static string SelectUsbDevice {
            get {
                return ResourceManager.GetString("SelectUsbDevice", resourceCulture);
            }
        }
        public static string SendErrorView_AttachLog {
            get {
                return ResourceManager.GetString("SendErrorView_AttachLog", resourceCulture);
            }
        }
        public static string SendErrorView_AttachProjectFile {
            get {
                return ResourceManager.GetString("SendErrorView_AttachProjectFile", resourceCulture);
            }
        }
        public static string SendErrorView_AttachScreenshot {
            get {
                return ResourceManager.GetString("SendErrorView_AttachScreenshot", resourceCulture);
            }
        }
        public static string SendErrorView_AttachSysInfo {
            get {
                return ResourceManager.GetString("SendErrorView_AttachSysInfo", resourceCulture);
            }
        }
        public static string SendErrorView_Description {
            get {
                return ResourceManager.GetString("SendErrorView_Description", resourceCulture);
            }
        }
        public static string SendErrorView_ReportNotSent {
            get {
                return ResourceManager.GetString("SendErrorView_ReportNotSent", resourceCulture);
            }
        }
        public static string SendErrorView_ReportSentSuccessfully {
            get {
                return ResourceManager.GetString("SendErrorView_ReportSentSuccessfully", resourceCulture);
            }
        }
        public static string SendErrorView_Send {
            get {
                return ResourceManager.GetString("SendErrorView_Send", resourceCulture);
            }
        }
        public static string SendErrorView_Title {
            get {
                return ResourceManager.GetString("SendErrorView_Title", resourceCulture);
            }
        }
        public static string SendErrorView_YourEmail {
            get {
                return ResourceManager.GetString("SendErrorView_YourEmail", resourceCulture);
            }
        }
        public static string SendErrorView_YourName {
            get {
                return ResourceManager.GetString("SendErrorView_YourName", resourceCulture);
            }
        }
        public static string SendErrorView_YourType {
            get {
                return ResourceManager.GetString("SendErrorView_YourType", resourceCulture);
            }
        }
        public static string SendingByEmailColon {
            get {
                return ResourceManager.GetString("SendingByEmailColon", resourceCulture);
            }
        }
        public static string SendingOscillogramsByEmail {
            get {
                return ResourceManager.GetString("SendingOscillogramsByEmail", resourceCulture);
            }
        }
        public static string SendStatisticsAndBugsToDevelopers {
            get {
                return ResourceManager.GetString("SendStatisticsAndBugsToDevelopers", resourceCulture);
            }
        }
        public static string Sensitivity {
            get {
                return ResourceManager.GetString("Sensitivity", resourceCulture);
            }
        }
        public static string Sensor {
            get {
                return ResourceManager.GetString("Sensor", resourceCulture);
            }
        }
        public static string SensorOutput {
            get {
                return ResourceManager.GetString("SensorOutput", resourceCulture);
            }
        }
        public static string SeqSignalStockLevel {
            get {
                return ResourceManager.GetString("SeqSignalStockLevel", resourceCulture);
            }
        }
        public static string SequritySignalFrequency {
            get {
                return ResourceManager.GetString("SequritySignalFrequency", resourceCulture);
            }
        }
        public static string SerialPorts {
            get {
                return ResourceManager.GetString("SerialPorts", resourceCulture);
            }
        }
        public static string Server0 {
            get {
                return ResourceManager.GetString("Server0", resourceCulture);
            }
        }
        public static string ServerAvailable {
            get {
                return ResourceManager.GetString("ServerAvailable", resourceCulture);
            }
        }
        public static string ServerNotAvailable {
            get {
                return ResourceManager.GetString("ServerNotAvailable", resourceCulture);
            }
        }
        public static string Service {
            get {
                return ResourceManager.GetString("Service", resourceCulture);
            }
        }
        public static string ServiceFunctions {
            get {
                return ResourceManager.GetString("ServiceFunctions", resourceCulture);
            }
        }
        public static string ServiceMenu {
            get {
                return ResourceManager.GetString("ServiceMenu", resourceCulture);
            }
        }
        public static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }
        public static string SetDateTimeMenuItem {
            get {
                return ResourceManager.GetString("SetDateTimeMenuItem", resourceCulture);
            }
        }
        public static string SetManually {
            get {
                return ResourceManager.GetString("SetManually", resourceCulture);
            }
        }
        public static string SetNameColon {
            get {
                return ResourceManager.GetString("SetNameColon", resourceCulture);
            }
        }
        public static string SetNumberActiveSessions {
            get {
                return ResourceManager.GetString("SetNumberActiveSessions", resourceCulture);
            }
        }
        public static string SetOscillViewerInSettings {
            get {
                return ResourceManager.GetString("SetOscillViewerInSettings", resourceCulture);
            }
        }
        public static string SetPoint {
            get {
                return ResourceManager.GetString("SetPoint", resourceCulture);
            }
        }
        public static string SetPointIn1 {
            get {
                return ResourceManager.GetString("SetPointIn1", resourceCulture);
            }
        }
        public static string SetpointTypeDiffersWithReadoutType {
            get {
                return ResourceManager.GetString("SetpointTypeDiffersWithReadoutType", resourceCulture);
            }
        }
        public static string SetReactionDelayForAllComandsMs {
            get {
                return ResourceManager.GetString("SetReactionDelayForAllComandsMs", resourceCulture);
            }
        }
        public static string SetReleaseDateLaterFactoryDate {
            get {
                return ResourceManager.GetString("SetReleaseDateLaterFactoryDate", resourceCulture);
            }
        }
        public static string SetReleaseDateMenuItem {
            get {
                return ResourceManager.GetString("SetReleaseDateMenuItem", resourceCulture);
            }
        }
        public static string SetTheValueOfAllCoefficients {
            get {
                return ResourceManager.GetString("SetTheValueOfAllCoefficients", resourceCulture);
            }
        }
        public static string SetTimeOrigin {
            get {
                return ResourceManager.GetString("SetTimeOrigin", resourceCulture);
            }
        }
        public static string SetTimeWindowTitle {
            get {
                return ResourceManager.GetString("SetTimeWindowTitle", resourceCulture);
            }
        }
        public static string SettingDateTimeInTerminal {
            get {
                return ResourceManager.GetString("SettingDateTimeInTerminal", resourceCulture);
            }
        }
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        public static string SettingsAutoUnionPathHm {
            get {
                return ResourceManager.GetString("SettingsAutoUnionPathHm", resourceCulture);
            }
        }
        public static string SettingsButtonText {
            get {
                return ResourceManager.GetString("SettingsButtonText", resourceCulture);
            }
        }
    }
}
