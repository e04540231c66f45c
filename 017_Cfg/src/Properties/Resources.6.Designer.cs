#pragma warning disable 1591

namespace Cfg.Properties {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    public partial class Resources {
        
        public static string NotNoneType {
            get {
                return ResourceManager.GetString("NotNoneType", resourceCulture);
            }
        }
        
        public static string NotReady {
            get {
                return ResourceManager.GetString("NotReady", resourceCulture);
            }
        }
        
        public static string NoTripping {
            get {
                return ResourceManager.GetString("NoTripping", resourceCulture);
            }
        }
        
        public static string NppSybenor {
            get {
                return ResourceManager.GetString("NppSybenor", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string NumberDaysColon {
            get {
                return ResourceManager.GetString("NumberDaysColon", resourceCulture);
            }
        }
        
        public static string NumberOfElementsAddedOutOfRange {
            get {
                return ResourceManager.GetString("NumberOfElementsAddedOutOfRange", resourceCulture);
            }
        }
        
        public static string NumberOfInclusions {
            get {
                return ResourceManager.GetString("NumberOfInclusions", resourceCulture);
            }
        }
        
        public static string NumberOfLoadEvents {
            get {
                return ResourceManager.GetString("NumberOfLoadEvents", resourceCulture);
            }
        }
        
        public static string NumberShortOfOutages {
            get {
                return ResourceManager.GetString("NumberShortOfOutages", resourceCulture);
            }
        }
        
        public static string NumeratorOdds {
            get {
                return ResourceManager.GetString("NumeratorOdds", resourceCulture);
            }
        }
        
        public static string NumEvents0 {
            get {
                return ResourceManager.GetString("NumEvents0", resourceCulture);
            }
        }
        
        public static string Object {
            get {
                return ResourceManager.GetString("Object", resourceCulture);
            }
        }
        
        public static string ObjectName {
            get {
                return ResourceManager.GetString("ObjectName", resourceCulture);
            }
        }
        
        public static string ObjectOfThisTypeHasTypeAllowsOnlyOne {
            get {
                return ResourceManager.GetString("ObjectOfThisTypeHasTypeAllowsOnlyOne", resourceCulture);
            }
        }
        
        public static string OcsMatrices {
            get {
                return ResourceManager.GetString("OcsMatrices", resourceCulture);
            }
        }
        
        public static string OcsVariables {
            get {
                return ResourceManager.GetString("OcsVariables", resourceCulture);
            }
        }
        
        public static string OcsVirtualKeys {
            get {
                return ResourceManager.GetString("OcsVirtualKeys", resourceCulture);
            }
        }
        
        public static string of {
            get {
                return ResourceManager.GetString("of", resourceCulture);
            }
        }
        
        public static string OffImos {
            get {
                return ResourceManager.GetString("OffImos", resourceCulture);
            }
        }
        
        public static string OffImosColumnHeader {
            get {
                return ResourceManager.GetString("OffImosColumnHeader", resourceCulture);
            }
        }
        
        public static string OfflineArhiveGeneration {
            get {
                return ResourceManager.GetString("OfflineArhiveGeneration", resourceCulture);
            }
        }
        
        public static string OfflineStatusBarItem {
            get {
                return ResourceManager.GetString("OfflineStatusBarItem", resourceCulture);
            }
        }
        
        public static string OffMatrix {
            get {
                return ResourceManager.GetString("OffMatrix", resourceCulture);
            }
        }
        
        public static string OffMatrixInputEditor {
            get {
                return ResourceManager.GetString("OffMatrixInputEditor", resourceCulture);
            }
        }
        
        public static string OffMatrixOutputsEditor {
            get {
                return ResourceManager.GetString("OffMatrixOutputsEditor", resourceCulture);
            }
        }
        
        public static string OffMatrixPlusHelp {
            get {
                return ResourceManager.GetString("OffMatrixPlusHelp", resourceCulture);
            }
        }
        
        public static string OffMatrixSquareHelp {
            get {
                return ResourceManager.GetString("OffMatrixSquareHelp", resourceCulture);
            }
        }
        
        public static string OffShortName {
            get {
                return ResourceManager.GetString("OffShortName", resourceCulture);
            }
        }
        
        public static string OffTable {
            get {
                return ResourceManager.GetString("OffTable", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string Old0Events {
            get {
                return ResourceManager.GetString("Old0Events", resourceCulture);
            }
        }
        
        public static string OneUserCanOnlyOneGroup {
            get {
                return ResourceManager.GetString("OneUserCanOnlyOneGroup", resourceCulture);
            }
        }
        
        public static string OnImos {
            get {
                return ResourceManager.GetString("OnImos", resourceCulture);
            }
        }
        
        public static string OnImosColumnHeader {
            get {
                return ResourceManager.GetString("OnImosColumnHeader", resourceCulture);
            }
        }
        
        public static string OnlyCharactersAllowedazAZ09 {
            get {
                return ResourceManager.GetString("OnlyCharactersAllowedazAZ09", resourceCulture);
            }
        }
        
        public static string OnlyDiginalAndRusEngAndPointsAndCommaSymbols {
            get {
                return ResourceManager.GetString("OnlyDiginalAndRusEngAndPointsAndCommaSymbols", resourceCulture);
            }
        }
        
        public static string OnlyOneMenuItemOrOneCommandOrMeasurementListCanBeAssignedTo {
            get {
                return ResourceManager.GetString("OnlyOneMenuItemOrOneCommandOrMeasurementListCanBeAssignedTo", resourceCulture);
            }
        }
        
        public static string OnResourceCount {
            get {
                return ResourceManager.GetString("OnResourceCount", resourceCulture);
            }
        }
        
        public static string OnShortName {
            get {
                return ResourceManager.GetString("OnShortName", resourceCulture);
            }
        }
        
        public static string OnTable {
            get {
                return ResourceManager.GetString("OnTable", resourceCulture);
            }
        }
        
        public static string OPCDataReport {
            get {
                return ResourceManager.GetString("OPCDataReport", resourceCulture);
            }
        }
        
        public static string OPCDataReportProgress {
            get {
                return ResourceManager.GetString("OPCDataReportProgress", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenArchiveForOfflineViewing0 {
            get {
                return ResourceManager.GetString("OpenArchiveForOfflineViewing0", resourceCulture);
            }
        }
        
        public static string OpenComtrade {
            get {
                return ResourceManager.GetString("OpenComtrade", resourceCulture);
            }
        }
        
        public static string OpenConfigFileFilter {
            get {
                return ResourceManager.GetString("OpenConfigFileFilter", resourceCulture);
            }
        }
        
        public static string OpenConfigMenuItem {
            get {
                return ResourceManager.GetString("OpenConfigMenuItem", resourceCulture);
            }
        }
        
        public static string OpenFileDialogFilter {
            get {
                return ResourceManager.GetString("OpenFileDialogFilter", resourceCulture);
            }
        }
        
        public static string OpenFolder {
            get {
                return ResourceManager.GetString("OpenFolder", resourceCulture);
            }
        }
        
        public static string OpenInNewWindow {
            get {
                return ResourceManager.GetString("OpenInNewWindow", resourceCulture);
            }
        }
        
        public static string OpenOscillFileFilter {
            get {
                return ResourceManager.GetString("OpenOscillFileFilter", resourceCulture);
            }
        }
        
        public static string OpenSearchBar {
            get {
                return ResourceManager.GetString("OpenSearchBar", resourceCulture);
            }
        }
        
        public static string OpenTosmartMonitor {
            get {
                return ResourceManager.GetString("OpenTosmartMonitor", resourceCulture);
            }
        }
        
        public static string OpenZipClickMenuItem {
            get {
                return ResourceManager.GetString("OpenZipClickMenuItem", resourceCulture);
            }
        }
        
        public static string OperatorLAPNU {
            get {
                return ResourceManager.GetString("OperatorLAPNU", resourceCulture);
            }
        }
        
        public static string OscError1 {
            get {
                return ResourceManager.GetString("OscError1", resourceCulture);
            }
        }
        
        public static string OscError10 {
            get {
                return ResourceManager.GetString("OscError10", resourceCulture);
            }
        }
        
        public static string OscError11 {
            get {
                return ResourceManager.GetString("OscError11", resourceCulture);
            }
        }
        
        public static string OscError12 {
            get {
                return ResourceManager.GetString("OscError12", resourceCulture);
            }
        }
        
        public static string OscError13 {
            get {
                return ResourceManager.GetString("OscError13", resourceCulture);
            }
        }
        
        public static string OscError14 {
            get {
                return ResourceManager.GetString("OscError14", resourceCulture);
            }
        }
        
        public static string OscError15 {
            get {
                return ResourceManager.GetString("OscError15", resourceCulture);
            }
        }
        
        public static string OscError16 {
            get {
                return ResourceManager.GetString("OscError16", resourceCulture);
            }
        }
        
        public static string OscError17 {
            get {
                return ResourceManager.GetString("OscError17", resourceCulture);
            }
        }
        
        public static string OscError18 {
            get {
                return ResourceManager.GetString("OscError18", resourceCulture);
            }
        }
        
        public static string OscError19 {
            get {
                return ResourceManager.GetString("OscError19", resourceCulture);
            }
        }
        
        public static string OscError2 {
            get {
                return ResourceManager.GetString("OscError2", resourceCulture);
            }
        }
        
        public static string OscError20 {
            get {
                return ResourceManager.GetString("OscError20", resourceCulture);
            }
        }
        
        public static string OscError21 {
            get {
                return ResourceManager.GetString("OscError21", resourceCulture);
            }
        }
        
        public static string OscError22 {
            get {
                return ResourceManager.GetString("OscError22", resourceCulture);
            }
        }
        
        public static string OscError3 {
            get {
                return ResourceManager.GetString("OscError3", resourceCulture);
            }
        }
        
        public static string OscError4 {
            get {
                return ResourceManager.GetString("OscError4", resourceCulture);
            }
        }
        
        public static string OscError5 {
            get {
                return ResourceManager.GetString("OscError5", resourceCulture);
            }
        }
        
        public static string OscError6 {
            get {
                return ResourceManager.GetString("OscError6", resourceCulture);
            }
        }
        
        public static string OscError7 {
            get {
                return ResourceManager.GetString("OscError7", resourceCulture);
            }
        }
        
        public static string OscError8 {
            get {
                return ResourceManager.GetString("OscError8", resourceCulture);
            }
        }
        
        public static string OscError9 {
            get {
                return ResourceManager.GetString("OscError9", resourceCulture);
            }
        }
        
        public static string OscillCountcolonSpace {
            get {
                return ResourceManager.GetString("OscillCountcolonSpace", resourceCulture);
            }
        }
        
        public static string OscillFolderSettings {
            get {
                return ResourceManager.GetString("OscillFolderSettings", resourceCulture);
            }
        }
        
        public static string OscillFreqName {
            get {
                return ResourceManager.GetString("OscillFreqName", resourceCulture);
            }
        }
        
        public static string OscillogramDownloadedToOldPath {
            get {
                return ResourceManager.GetString("OscillogramDownloadedToOldPath", resourceCulture);
            }
        }
        
        public static string OscillogramDownloadStarted0 {
            get {
                return ResourceManager.GetString("OscillogramDownloadStarted0", resourceCulture);
            }
        }
        
        public static string OscillogrammsCount {
            get {
                return ResourceManager.GetString("OscillogrammsCount", resourceCulture);
            }
        }
        
        public static string OscillogramNotFoundOnDiskAndRemoveFromList {
            get {
                return ResourceManager.GetString("OscillogramNotFoundOnDiskAndRemoveFromList", resourceCulture);
            }
        }
        
        public static string Oscillograms {
            get {
                return ResourceManager.GetString("Oscillograms", resourceCulture);
            }
        }
        
        public static string OscillographSettings {
            get {
                return ResourceManager.GetString("OscillographSettings", resourceCulture);
            }
        }
        
        public static string Oscillography {
            get {
                return ResourceManager.GetString("Oscillography", resourceCulture);
            }
        }
        
        public static string OscilloscopeLock {
            get {
                return ResourceManager.GetString("OscilloscopeLock", resourceCulture);
            }
        }
        
        public static string OscilloscopeStatus {
            get {
                return ResourceManager.GetString("OscilloscopeStatus", resourceCulture);
            }
        }
        
        public static string OscillsSuccessfullyConverted {
            get {
                return ResourceManager.GetString("OscillsSuccessfullyConverted", resourceCulture);
            }
        }
        
        public static string OscillsUnsuccessfullyConverted {
            get {
                return ResourceManager.GetString("OscillsUnsuccessfullyConverted", resourceCulture);
            }
        }
        
        public static string OscLoggingSpace {
            get {
                return ResourceManager.GetString("OscLoggingSpace", resourceCulture);
            }
        }
        
        public static string OscMailBodyDefault {
            get {
                return ResourceManager.GetString("OscMailBodyDefault", resourceCulture);
            }
        }
        
        public static string OscMailSubjectDefault {
            get {
                return ResourceManager.GetString("OscMailSubjectDefault", resourceCulture);
            }
        }
        
        public static string OscNameEmpty {
            get {
                return ResourceManager.GetString("OscNameEmpty", resourceCulture);
            }
        }
        
        public static string OscNameFormatNameRas {
            get {
                return ResourceManager.GetString("OscNameFormatNameRas", resourceCulture);
            }
        }
        
        public static string OscNameInvalid {
            get {
                return ResourceManager.GetString("OscNameInvalid", resourceCulture);
            }
        }
        
        public static string OscNameTag {
            get {
                return ResourceManager.GetString("OscNameTag", resourceCulture);
            }
        }
        
        public static string OscPoint {
            get {
                return ResourceManager.GetString("OscPoint", resourceCulture);
            }
        }
        
        public static string OscStartFall {
            get {
                return ResourceManager.GetString("OscStartFall", resourceCulture);
            }
        }
        
        public static string OscStartFallFull {
            get {
                return ResourceManager.GetString("OscStartFallFull", resourceCulture);
            }
        }
        
        public static string OscStartRise {
            get {
                return ResourceManager.GetString("OscStartRise", resourceCulture);
            }
        }
        
        public static string OscStartRiseFull {
            get {
                return ResourceManager.GetString("OscStartRiseFull", resourceCulture);
            }
        }
        
        public static string OscStatisticVisible {
            get {
                return ResourceManager.GetString("OscStatisticVisible", resourceCulture);
            }
        }
        
        public static string OSH {
            get {
                return ResourceManager.GetString("OSH", resourceCulture);
            }
        }
        
        public static string OurControl {
            get {
                return ResourceManager.GetString("OurControl", resourceCulture);
            }
        }
        
        public static string Out_of_work {
            get {
                return ResourceManager.GetString("Out_of_work", resourceCulture);
            }
        }
        
        public static string OutEditOffMatrixProgress {
            get {
                return ResourceManager.GetString("OutEditOffMatrixProgress", resourceCulture);
            }
        }
        
        public static string OutGoose {
            get {
                return ResourceManager.GetString("OutGoose", resourceCulture);
            }
        }
        
        public static string OutLevelControl {
            get {
                return ResourceManager.GetString("OutLevelControl", resourceCulture);
            }
        }
        
        public static string OutputNum01 {
            get {
                return ResourceManager.GetString("OutputNum01", resourceCulture);
            }
        }
        
        public static string OutputsMatrix {
            get {
                return ResourceManager.GetString("OutputsMatrix", resourceCulture);
            }
        }
        
        public static string OutputsProtects {
            get {
                return ResourceManager.GetString("OutputsProtects", resourceCulture);
            }
        }
        
        public static string OutputsProtectsFull {
            get {
                return ResourceManager.GetString("OutputsProtectsFull", resourceCulture);
            }
        }
        
        public static string OverwriteProtection {
            get {
                return ResourceManager.GetString("OverwriteProtection", resourceCulture);
            }
        }
        
        public static string PackageData {
            get {
                return ResourceManager.GetString("PackageData", resourceCulture);
            }
        }
        
        public static string PackegeDataWithoutTwoPointers {
            get {
                return ResourceManager.GetString("PackegeDataWithoutTwoPointers", resourceCulture);
            }
        }
        
        public static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        public static string PageNameHdrSettings {
            get {
                return ResourceManager.GetString("PageNameHdrSettings", resourceCulture);
            }
        }
        
        public static string PageNameInfSettings {
            get {
                return ResourceManager.GetString("PageNameInfSettings", resourceCulture);
            }
        }
        
        public static string PageNameNetWork {
            get {
                return ResourceManager.GetString("PageNameNetWork", resourceCulture);
            }
        }
        
        public static string PageNameSyncTime {
            get {
                return ResourceManager.GetString("PageNameSyncTime", resourceCulture);
            }
        }
        
        public static string PageSpace0 {
            get {
                return ResourceManager.GetString("PageSpace0", resourceCulture);
            }
        }
        
        public static string PageViewModelBase_ValidateStep_ErrorMessage {
            get {
                return ResourceManager.GetString("PageViewModelBase_ValidateStep_ErrorMessage", resourceCulture);
            }
        }
        
        public static string PageViewModelBase_ValidIDReportBlockValue {
            get {
                return ResourceManager.GetString("PageViewModelBase_ValidIDReportBlockValue", resourceCulture);
            }
        }
        
        public static string PageViewModelBase_ValueNotIncludedInRange {
            get {
                return ResourceManager.GetString("PageViewModelBase_ValueNotIncludedInRange", resourceCulture);
            }
        }
        
        public static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        public static string Parameter0Space {
            get {
                return ResourceManager.GetString("Parameter0Space", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string ParametersSpace {
            get {
                return ResourceManager.GetString("ParametersSpace", resourceCulture);
            }
        }
        
        public static string ParameterValidationError0 {
            get {
                return ResourceManager.GetString("ParameterValidationError0", resourceCulture);
            }
        }
        
        public static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string PasswordChangedSuccessReconnectNewPassword {
            get {
                return ResourceManager.GetString("PasswordChangedSuccessReconnectNewPassword", resourceCulture);
            }
        }
        
        public static string PasswordExpiration {
            get {
                return ResourceManager.GetString("PasswordExpiration", resourceCulture);
            }
        }
        
        public static string PasswordExpirationDesc {
            get {
                return ResourceManager.GetString("PasswordExpirationDesc", resourceCulture);
            }
        }
        
        public static string PasswordIsOutDateChangeRequired {
            get {
                return ResourceManager.GetString("PasswordIsOutDateChangeRequired", resourceCulture);
            }
        }
        
        public static string PasswordWillSatisfiedDaysChange {
            get {
                return ResourceManager.GetString("PasswordWillSatisfiedDaysChange", resourceCulture);
            }
        }
        
        public static string PasteGooseWithSignals {
            get {
                return ResourceManager.GetString("PasteGooseWithSignals", resourceCulture);
            }
        }
        
        public static string PathSybenorViewerLocator {
            get {
                return ResourceManager.GetString("PathSybenorViewerLocator", resourceCulture);
            }
        }
        
        public static string PauseButtonText {
            get {
                return ResourceManager.GetString("PauseButtonText", resourceCulture);
            }
        }
        
        public static string PauseButtonTooltip {
            get {
                return ResourceManager.GetString("PauseButtonTooltip", resourceCulture);
            }
        }
        
        public static string PcapFiles {
            get {
                return ResourceManager.GetString("PcapFiles", resourceCulture);
            }
        }
        
        public static string Pcs {
            get {
                return ResourceManager.GetString("Pcs", resourceCulture);
            }
        }
        
        public static string Period01 {
            get {
                return ResourceManager.GetString("Period01", resourceCulture);
            }
        }
        
        public static string PeriodColon {
            get {
                return ResourceManager.GetString("PeriodColon", resourceCulture);
            }
        }
        
        public static string PeriodMscolon {
            get {
                return ResourceManager.GetString("PeriodMscolon", resourceCulture);
            }
        }
        
        public static string PermissibleAgeOfObsoletePackagesMs {
            get {
                return ResourceManager.GetString("PermissibleAgeOfObsoletePackagesMs", resourceCulture);
            }
        }
        
        public static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        public static string Phase {
            get {
                return ResourceManager.GetString("Phase", resourceCulture);
            }
        }
        
        public static string PhaseA {
            get {
                return ResourceManager.GetString("PhaseA", resourceCulture);
            }
        }
        
        public static string PhaseB {
            get {
                return ResourceManager.GetString("PhaseB", resourceCulture);
            }
        }
        
        public static string PhaseC {
            get {
                return ResourceManager.GetString("PhaseC", resourceCulture);
            }
        }
        
        public static string PhaseOnOffFactorsTableHeader {
            get {
                return ResourceManager.GetString("PhaseOnOffFactorsTableHeader", resourceCulture);
            }
        }
        
        public static string PhysicalValueOscCollumnName {
            get {
                return ResourceManager.GetString("PhysicalValueOscCollumnName", resourceCulture);
            }
        }
        
        public static string PhysicalValueSignalCollumnName {
            get {
                return ResourceManager.GetString("PhysicalValueSignalCollumnName", resourceCulture);
            }
        }
        
        public static string PhysValueSignalsOscillography {
            get {
                return ResourceManager.GetString("PhysValueSignalsOscillography", resourceCulture);
            }
        }
        
        public static string PingIP {
            get {
                return ResourceManager.GetString("PingIP", resourceCulture);
            }
        }
        
        public static string PingTimeout {
            get {
                return ResourceManager.GetString("PingTimeout", resourceCulture);
            }
        }
        
        public static string PlaceNodeConstructionMethod {
            get {
                return ResourceManager.GetString("PlaceNodeConstructionMethod", resourceCulture);
            }
        }
        
        public static string Plus {
            get {
                return ResourceManager.GetString("Plus", resourceCulture);
            }
        }
        
        public static string PMWat {
            get {
                return ResourceManager.GetString("PMWat", resourceCulture);
            }
        }
        
        public static string PoorQuality {
            get {
                return ResourceManager.GetString("PoorQuality", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string PortColon {
            get {
                return ResourceManager.GetString("PortColon", resourceCulture);
            }
        }
        
        public static string PortDisabled {
            get {
                return ResourceManager.GetString("PortDisabled", resourceCulture);
            }
        }
        
        public static string PortEnabled {
            get {
                return ResourceManager.GetString("PortEnabled", resourceCulture);
            }
        }
        
        public static string PortName {
            get {
                return ResourceManager.GetString("PortName", resourceCulture);
            }
        }
        
        public static string PortSpeed {
            get {
                return ResourceManager.GetString("PortSpeed", resourceCulture);
            }
        }
        
        public static string PortsSettings {
            get {
                return ResourceManager.GetString("PortsSettings", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PositionSignaling {
            get {
                return ResourceManager.GetString("PositionSignaling", resourceCulture);
            }
        }
        
        public static string PowerOutput {
            get {
                return ResourceManager.GetString("PowerOutput", resourceCulture);
            }
        }
        
        public static string PowerOutputBuild {
            get {
                return ResourceManager.GetString("PowerOutputBuild", resourceCulture);
            }
        }
        
        public static string PrecisePoint {
            get {
                return ResourceManager.GetString("PrecisePoint", resourceCulture);
            }
        }
        
        public static string PrefixColon {
            get {
                return ResourceManager.GetString("PrefixColon", resourceCulture);
            }
        }
        
        public static string PrerecordTimeMaxAccidentTimeTimeAfterAnAccidentShouldNotExceedThisParameter {
            get {
                return ResourceManager.GetString("PrerecordTimeMaxAccidentTimeTimeAfterAnAccidentShouldNotExceedThisParameter", resourceCulture);
            }
        }
        
        public static string Primary {
            get {
                return ResourceManager.GetString("Primary", resourceCulture);
            }
        }
        
        public static string Priority {
            get {
                return ResourceManager.GetString("Priority", resourceCulture);
            }
        }
        
        public static string PriorityInGroup {
            get {
                return ResourceManager.GetString("PriorityInGroup", resourceCulture);
            }
        }
        
        public static string Proceed {
            get {
                return ResourceManager.GetString("Proceed", resourceCulture);
            }
        }
        
        public static string ProcessAborted {
            get {
                return ResourceManager.GetString("ProcessAborted", resourceCulture);
            }
        }
        
        public static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        public static string ProductName0 {
            get {
                return ResourceManager.GetString("ProductName0", resourceCulture);
            }
        }
        
        public static string ProductNameLapnu0 {
            get {
                return ResourceManager.GetString("ProductNameLapnu0", resourceCulture);
            }
        }
        
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        public static string Profile0 {
            get {
                return ResourceManager.GetString("Profile0", resourceCulture);
            }
        }
        
        public static string ProgramLanguageColon {
            get {
                return ResourceManager.GetString("ProgramLanguageColon", resourceCulture);
            }
        }
        
        public static string ProgramLining {
            get {
                return ResourceManager.GetString("ProgramLining", resourceCulture);
            }
        }
        
        public static string ProgramLinningsCountError {
            get {
                return ResourceManager.GetString("ProgramLinningsCountError", resourceCulture);
            }
        }
        
        public static string ProgramLinningsSostError {
            get {
                return ResourceManager.GetString("ProgramLinningsSostError", resourceCulture);
            }
        }
        
        public static string ProgrammOscillViewerColon {
            get {
                return ResourceManager.GetString("ProgrammOscillViewerColon", resourceCulture);
            }
        }
        
        public static string ProgramStartVersion {
            get {
                return ResourceManager.GetString("ProgramStartVersion", resourceCulture);
            }
        }
        
        public static string progress {
            get {
                return ResourceManager.GetString("progress", resourceCulture);
            }
        }
        
        public static string ProgressBar_StartingApp {
            get {
                return ResourceManager.GetString("ProgressBar_StartingApp", resourceCulture);
            }
        }
        
        public static string ProgressViewLoadFile {
            get {
                return ResourceManager.GetString("ProgressViewLoadFile", resourceCulture);
            }
        }
        
        public static string ProgressWindowTitle {
            get {
                return ResourceManager.GetString("ProgressWindowTitle", resourceCulture);
            }
        }
        
        public static string ProtectCalcFnsSettings {
            get {
                return ResourceManager.GetString("ProtectCalcFnsSettings", resourceCulture);
            }
        }
        
        public static string ProtectColon {
            get {
                return ResourceManager.GetString("ProtectColon", resourceCulture);
            }
        }
        
        public static string ProtectInternalCircuitsSettings {
            get {
                return ResourceManager.GetString("ProtectInternalCircuitsSettings", resourceCulture);
            }
        }
        
        public static string ProtectionStatus {
            get {
                return ResourceManager.GetString("ProtectionStatus", resourceCulture);
            }
        }
        
        public static string Protects {
            get {
                return ResourceManager.GetString("Protects", resourceCulture);
            }
        }
        
        public static string ProtectsOnOff {
            get {
                return ResourceManager.GetString("ProtectsOnOff", resourceCulture);
            }
        }
        
        public static string ProtectTypeWarning {
            get {
                return ResourceManager.GetString("ProtectTypeWarning", resourceCulture);
            }
        }
        
        public static string Protocol {
            get {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }
        
        public static string ProtocolColon {
            get {
                return ResourceManager.GetString("ProtocolColon", resourceCulture);
            }
        }
        
        public static string ProtocolDisabled {
            get {
                return ResourceManager.GetString("ProtocolDisabled", resourceCulture);
            }
        }
        
        public static string ProtocolEnabled {
            get {
                return ResourceManager.GetString("ProtocolEnabled", resourceCulture);
            }
        }
        
        public static string ProtocolName {
            get {
                return ResourceManager.GetString("ProtocolName", resourceCulture);
            }
        }
        
        public static string PrpReservation {
            get {
                return ResourceManager.GetString("PrpReservation", resourceCulture);
            }
        }
        
        public static string PulseAttenuation {
            get {
                return ResourceManager.GetString("PulseAttenuation", resourceCulture);
            }
        }
        
        public static string PulseGenerator {
            get {
                return ResourceManager.GetString("PulseGenerator", resourceCulture);
            }
        }
        
        public static string PulseShaper {
            get {
                return ResourceManager.GetString("PulseShaper", resourceCulture);
            }
        }
        
        public static string PulseShaperWithInterruption {
            get {
                return ResourceManager.GetString("PulseShaperWithInterruption", resourceCulture);
            }
        }
        
        public static string Purpose {
            get {
                return ResourceManager.GetString("Purpose", resourceCulture);
            }
        }
        
        public static string PurposeProgram {
            get {
                return ResourceManager.GetString("PurposeProgram", resourceCulture);
            }
        }
        
        public static string QMWr {
            get {
                return ResourceManager.GetString("QMWr", resourceCulture);
            }
        }
        
        public static string Quality {
            get {
                return ResourceManager.GetString("Quality", resourceCulture);
            }
        }
        
        public static string QuantityUpTo {
            get {
                return ResourceManager.GetString("QuantityUpTo", resourceCulture);
            }
        }
        
        public static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }
        
        public static string QueueByConnectionIntervalMs {
            get {
                return ResourceManager.GetString("QueueByConnectionIntervalMs", resourceCulture);
            }
        }
        
        public static string QueueСonnection {
            get {
                return ResourceManager.GetString("QueueСonnection", resourceCulture);
            }
        }
        
        public static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        public static string Range0 {
            get {
                return ResourceManager.GetString("Range0", resourceCulture);
            }
        }
        
        public static string RangeLimits {
            get {
                return ResourceManager.GetString("RangeLimits", resourceCulture);
            }
        }
        
        public static string RangeLimitsEnableName {
            get {
                return ResourceManager.GetString("RangeLimitsEnableName", resourceCulture);
            }
        }
        
        public static string RangeLimitsEnablePoint {
            get {
                return ResourceManager.GetString("RangeLimitsEnablePoint", resourceCulture);
            }
        }
        
        public static string ReachedLimitNumberUsersInTerminal {
            get {
                return ResourceManager.GetString("ReachedLimitNumberUsersInTerminal", resourceCulture);
            }
        }
        
        public static string ReactionDelayMs {
            get {
                return ResourceManager.GetString("ReactionDelayMs", resourceCulture);
            }
        }
        
        public static string ReadCoefficientsProgress {
            get {
                return ResourceManager.GetString("ReadCoefficientsProgress", resourceCulture);
            }
        }
        
        public static string ReadDataProgress {
            get {
                return ResourceManager.GetString("ReadDataProgress", resourceCulture);
            }
        }
        
        public static string ReadError {
            get {
                return ResourceManager.GetString("ReadError", resourceCulture);
            }
        }
        
        public static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }
        
        public static string ReadyState {
            get {
                return ResourceManager.GetString("ReadyState", resourceCulture);
            }
        }
        
        public static string Reassign {
            get {
                return ResourceManager.GetString("Reassign", resourceCulture);
            }
        }
        
        public static string RecCentralFreq {
            get {
                return ResourceManager.GetString("RecCentralFreq", resourceCulture);
            }
        }
        
        public static string Receiver {
            get {
                return ResourceManager.GetString("Receiver", resourceCulture);
            }
        }
        
        public static string ReceiverCalibration {
            get {
                return ResourceManager.GetString("ReceiverCalibration", resourceCulture);
            }
        }
        
        public static string ReceiverCommand {
            get {
                return ResourceManager.GetString("ReceiverCommand", resourceCulture);
            }
        }
    }
}
