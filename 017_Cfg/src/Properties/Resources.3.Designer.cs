namespace Cfg.Properties {
    public partial class Resources {
        
        public static string Expand_Submenu {
            get {
                return ResourceManager.GetString("Expand Submenu", resourceCulture);
            }
        }
        
        public static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        public static string ExpandProtectLogic {
            get {
                return ResourceManager.GetString("ExpandProtectLogic", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string Export_NoData {
            get {
                return ResourceManager.GetString("Export_NoData", resourceCulture);
            }
        }
        
        public static string ExportOperationCompleted {
            get {
                return ResourceManager.GetString("ExportOperationCompleted", resourceCulture);
            }
        }
        
        public static string ExportSCLFile {
            get {
                return ResourceManager.GetString("ExportSCLFile", resourceCulture);
            }
        }
        
        public static string ExportSCLFileError {
            get {
                return ResourceManager.GetString("ExportSCLFileError", resourceCulture);
            }
        }
        
        public static string ExportSettingsSuccess {
            get {
                return ResourceManager.GetString("ExportSettingsSuccess", resourceCulture);
            }
        }
        
        public static string ExportSettingsXmlMenuItem {
            get {
                return ResourceManager.GetString("ExportSettingsXmlMenuItem", resourceCulture);
            }
        }
        
        public static string Extended {
            get {
                return ResourceManager.GetString("Extended", resourceCulture);
            }
        }
        
        public static string ExternalPointSignalizPoint {
            get {
                return ResourceManager.GetString("ExternalPointSignalizPoint", resourceCulture);
            }
        }
        
        public static string ExternalSignalization {
            get {
                return ResourceManager.GetString("ExternalSignalization", resourceCulture);
            }
        }
        
        public static string FailedToEnterAdcCalibrationMode {
            get {
                return ResourceManager.GetString("FailedToEnterAdcCalibrationMode", resourceCulture);
            }
        }
        
        public static string FailedToReadCommitValues {
            get {
                return ResourceManager.GetString("FailedToReadCommitValues", resourceCulture);
            }
        }
        
        public static string FailedToReadValuesADCCalibration {
            get {
                return ResourceManager.GetString("FailedToReadValuesADCCalibration", resourceCulture);
            }
        }
        
        public static string FailedToReadValuesZeroOffset {
            get {
                return ResourceManager.GetString("FailedToReadValuesZeroOffset", resourceCulture);
            }
        }
        
        public static string FailedToWriteToAdcCalibrationBuffer {
            get {
                return ResourceManager.GetString("FailedToWriteToAdcCalibrationBuffer", resourceCulture);
            }
        }
        
        public static string FailedToWriteToAdcCoefficientBuffer {
            get {
                return ResourceManager.GetString("FailedToWriteToAdcCoefficientBuffer", resourceCulture);
            }
        }
        
        public static string FailedToWriteToTheBufferMasksForFixingAdcCoefficients {
            get {
                return ResourceManager.GetString("FailedToWriteToTheBufferMasksForFixingAdcCoefficients", resourceCulture);
            }
        }
        
        public static string FailedToWriteZeroOffsetBuffer {
            get {
                return ResourceManager.GetString("FailedToWriteZeroOffsetBuffer", resourceCulture);
            }
        }
        
        public static string FatalErrorLoadingEvents {
            get {
                return ResourceManager.GetString("FatalErrorLoadingEvents", resourceCulture);
            }
        }
        
        public static string Fields {
            get {
                return ResourceManager.GetString("Fields", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string File0NotFoundDeleteFilePathFromList {
            get {
                return ResourceManager.GetString("File0NotFoundDeleteFilePathFromList", resourceCulture);
            }
        }
        
        public static string File0NotUploaded {
            get {
                return ResourceManager.GetString("File0NotUploaded", resourceCulture);
            }
        }
        
        public static string FileCidIcd {
            get {
                return ResourceManager.GetString("FileCidIcd", resourceCulture);
            }
        }
        
        public static string FileCopyingError {
            get {
                return ResourceManager.GetString("FileCopyingError", resourceCulture);
            }
        }
        
        public static string FileExistsMessage {
            get {
                return ResourceManager.GetString("FileExistsMessage", resourceCulture);
            }
        }
        
        public static string FileFormatColon {
            get {
                return ResourceManager.GetString("FileFormatColon", resourceCulture);
            }
        }
        
        public static string FileManager {
            get {
                return ResourceManager.GetString("FileManager", resourceCulture);
            }
        }
        
        public static string FileManagerEnabled {
            get {
                return ResourceManager.GetString("FileManagerEnabled", resourceCulture);
            }
        }
        
        public static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        public static string FileNotAdded {
            get {
                return ResourceManager.GetString("FileNotAdded", resourceCulture);
            }
        }
        
        public static string FileNotFound0 {
            get {
                return ResourceManager.GetString("FileNotFound0", resourceCulture);
            }
        }
        
        public static string FileNotFoundInArchive0 {
            get {
                return ResourceManager.GetString("FileNotFoundInArchive0", resourceCulture);
            }
        }
        
        public static string FileNotFoundInTheRootDir {
            get {
                return ResourceManager.GetString("FileNotFoundInTheRootDir", resourceCulture);
            }
        }
        
        public static string FileNotFoundInTheRootDirOpenUsingLibVersion {
            get {
                return ResourceManager.GetString("FileNotFoundInTheRootDirOpenUsingLibVersion", resourceCulture);
            }
        }
        
        public static string FilePathTooLong {
            get {
                return ResourceManager.GetString("FilePathTooLong", resourceCulture);
            }
        }
        
        public static string FileReadOnlyError {
            get {
                return ResourceManager.GetString("FileReadOnlyError", resourceCulture);
            }
        }
        
        public static string FilesCopiedToTheTerminalRestartTheTerminalToApplyTheProgram {
            get {
                return ResourceManager.GetString("FilesCopiedToTheTerminalRestartTheTerminalToApplyTheProgram", resourceCulture);
            }
        }
        
        public static string FileStatusBarItem {
            get {
                return ResourceManager.GetString("FileStatusBarItem", resourceCulture);
            }
        }
        
        public static string FilesToReg {
            get {
                return ResourceManager.GetString("FilesToReg", resourceCulture);
            }
        }
        
        public static string FilesToSend {
            get {
                return ResourceManager.GetString("FilesToSend", resourceCulture);
            }
        }
        
        public static string FilesToSendArchieved {
            get {
                return ResourceManager.GetString("FilesToSendArchieved", resourceCulture);
            }
        }
        
        public static string FilesToSendArchievedWithout {
            get {
                return ResourceManager.GetString("FilesToSendArchievedWithout", resourceCulture);
            }
        }
        
        public static string FilesToSendGeneration {
            get {
                return ResourceManager.GetString("FilesToSendGeneration", resourceCulture);
            }
        }
        
        public static string FilesToSendGenerationError {
            get {
                return ResourceManager.GetString("FilesToSendGenerationError", resourceCulture);
            }
        }
        
        public static string FileSuccessGenerated {
            get {
                return ResourceManager.GetString("FileSuccessGenerated", resourceCulture);
            }
        }
        
        public static string FilesWaveFault {
            get {
                return ResourceManager.GetString("FilesWaveFault", resourceCulture);
            }
        }
        
        public static string FileUploadError {
            get {
                return ResourceManager.GetString("FileUploadError", resourceCulture);
            }
        }
        
        public static string FileUploadTerminalError {
            get {
                return ResourceManager.GetString("FileUploadTerminalError", resourceCulture);
            }
        }
        
        public static string FilterByNameSpace {
            get {
                return ResourceManager.GetString("FilterByNameSpace", resourceCulture);
            }
        }
        
        public static string FilterChannel {
            get {
                return ResourceManager.GetString("FilterChannel", resourceCulture);
            }
        }
        
        public static string FilterChannelHigherHarmonic {
            get {
                return ResourceManager.GetString("FilterChannelHigherHarmonic", resourceCulture);
            }
        }
        
        public static string FilterChannelHighSpeed {
            get {
                return ResourceManager.GetString("FilterChannelHighSpeed", resourceCulture);
            }
        }
        
        public static string FilterChannelMediumValue {
            get {
                return ResourceManager.GetString("FilterChannelMediumValue", resourceCulture);
            }
        }
        
        public static string FilterChannelNotUse {
            get {
                return ResourceManager.GetString("FilterChannelNotUse", resourceCulture);
            }
        }
        
        public static string Filters {
            get {
                return ResourceManager.GetString("Filters", resourceCulture);
            }
        }
        
        public static string FirstLineInterface {
            get {
                return ResourceManager.GetString("FirstLineInterface", resourceCulture);
            }
        }
        
        public static string FirstNew {
            get {
                return ResourceManager.GetString("FirstNew", resourceCulture);
            }
        }
        
        public static string FirstOld {
            get {
                return ResourceManager.GetString("FirstOld", resourceCulture);
            }
        }
        
        public static string Fix {
            get {
                return ResourceManager.GetString("Fix", resourceCulture);
            }
        }
        
        public static string Fixation {
            get {
                return ResourceManager.GetString("Fixation", resourceCulture);
            }
        }
        
        public static string FixedEncodingName {
            get {
                return ResourceManager.GetString("FixedEncodingName", resourceCulture);
            }
        }
        
        public static string FixingInAsu {
            get {
                return ResourceManager.GetString("FixingInAsu", resourceCulture);
            }
        }
        
        public static string FixingPointInAsu {
            get {
                return ResourceManager.GetString("FixingPointInAsu", resourceCulture);
            }
        }
        
        public static string FixPeriod {
            get {
                return ResourceManager.GetString("FixPeriod", resourceCulture);
            }
        }
        
        public static string Flag {
            get {
                return ResourceManager.GetString("Flag", resourceCulture);
            }
        }
        
        public static string FlexibleLogicOutputs {
            get {
                return ResourceManager.GetString("FlexibleLogicOutputs", resourceCulture);
            }
        }
        
        public static string FlexLogic {
            get {
                return ResourceManager.GetString("FlexLogic", resourceCulture);
            }
        }
        
        public static string FolderSaveOscillograms {
            get {
                return ResourceManager.GetString("FolderSaveOscillograms", resourceCulture);
            }
        }
        
        public static string ForceRemovalOfEmulation {
            get {
                return ResourceManager.GetString("ForceRemovalOfEmulation", resourceCulture);
            }
        }
        
        public static string ForceStartingAutoDownloadOscill {
            get {
                return ResourceManager.GetString("ForceStartingAutoDownloadOscill", resourceCulture);
            }
        }
        
        public static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }
        
        public static string FormationLog {
            get {
                return ResourceManager.GetString("FormationLog", resourceCulture);
            }
        }
        
        public static string FormationUserActionLog {
            get {
                return ResourceManager.GetString("FormationUserActionLog", resourceCulture);
            }
        }
        
        public static string FreeHddMb {
            get {
                return ResourceManager.GetString("FreeHddMb", resourceCulture);
            }
        }
        
        public static string FreeMemMb {
            get {
                return ResourceManager.GetString("FreeMemMb", resourceCulture);
            }
        }
        
        public static string Freq0 {
            get {
                return ResourceManager.GetString("Freq0", resourceCulture);
            }
        }
        
        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }
        
        public static string Frequency1Hz {
            get {
                return ResourceManager.GetString("Frequency1Hz", resourceCulture);
            }
        }
        
        public static string Frequency2Hz {
            get {
                return ResourceManager.GetString("Frequency2Hz", resourceCulture);
            }
        }
        
        public static string FrequencyPlan {
            get {
                return ResourceManager.GetString("FrequencyPlan", resourceCulture);
            }
        }
        
        public static string FullParity {
            get {
                return ResourceManager.GetString("FullParity", resourceCulture);
            }
        }
        
        public static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }
        
        public static string FunctionName_виртуальная_аналоговая_величина {
            get {
                return ResourceManager.GetString("FunctionName_виртуальная_аналоговая_величина", resourceCulture);
            }
        }
        
        public static string FunctionName_вычисление_диф__тока {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_диф__тока", resourceCulture);
            }
        }
        
        public static string FunctionName_вычисление_диф__тока_N_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_диф__тока_N_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        public static string FunctionName_вычисление_суммы_N_отрицательных_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_суммы_N_отрицательных_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        public static string FunctionName_вычисление_суммы_N_положительных_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_суммы_N_положительных_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        public static string FunctionName_вычисление_тормозного_тока_N_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_тормозного_тока_N_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        public static string FunctionName_вычитание_двух_аналоговых_величин {
            get {
                return ResourceManager.GetString("FunctionName_вычитание_двух_аналоговых_величин", resourceCulture);
            }
        }
        
        public static string FunctionName_полосовой_фильтр_Баттерворта {
            get {
                return ResourceManager.GetString("FunctionName_полосовой_фильтр_Баттерворта", resourceCulture);
            }
        }
        
        public static string FunctionName_приведение_одной_аналоговой_величины_к_номиналу_другой_аналоговой_величины {
            get {
                return ResourceManager.GetString("FunctionName_приведение_одной_аналоговой_величины_к_номиналу_другой_аналоговой_велич" +
                        "ины", resourceCulture);
            }
        }
        
        public static string FunctionName_прореживание_аналоговой_величины {
            get {
                return ResourceManager.GetString("FunctionName_прореживание_аналоговой_величины", resourceCulture);
            }
        }
        
        public static string FunctionName_разрешение_аналоговой_величины_от_входа_матрицы {
            get {
                return ResourceManager.GetString("FunctionName_разрешение_аналоговой_величины_от_входа_матрицы", resourceCulture);
            }
        }
        
        public static string FunctionName_сложение_двух_аналоговых_величин {
            get {
                return ResourceManager.GetString("FunctionName_сложение_двух_аналоговых_величин", resourceCulture);
            }
        }
        
        public static string FunctionName_умножение_аналоговой_величины_на_число___1__1_ {
            get {
                return ResourceManager.GetString("FunctionName_умножение_аналоговой_величины_на_число___1__1_", resourceCulture);
            }
        }
        
        public static string FunctionName_умножение_двух_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_умножение_двух_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        public static string FunctionName_универсальный_цифровой_фильтр {
            get {
                return ResourceManager.GetString("FunctionName_универсальный_цифровой_фильтр", resourceCulture);
            }
        }
        
        public static string FunctionName_фильтр_аналоговой_величины_на_25Гц {
            get {
                return ResourceManager.GetString("FunctionName_фильтр_аналоговой_величины_на_25Гц", resourceCulture);
            }
        }
        
        public static string FunctionName_Фильтр_обратной_последовательности {
            get {
                return ResourceManager.GetString("FunctionName_Фильтр_обратной_последовательности", resourceCulture);
            }
        }
        
        public static string FunctionName_фильтра_с_полосой_подавления_22_5_27_5_Гц {
            get {
                return ResourceManager.GetString("FunctionName_фильтра_с_полосой_подавления_22_5_27_5_Гц", resourceCulture);
            }
        }
        
        public static string FwdButtonText {
            get {
                return ResourceManager.GetString("FwdButtonText", resourceCulture);
            }
        }
        
        public static string Gate {
            get {
                return ResourceManager.GetString("Gate", resourceCulture);
            }
        }
        
        public static string GateAddress {
            get {
                return ResourceManager.GetString("GateAddress", resourceCulture);
            }
        }
        
        public static string GateIpAddressColon {
            get {
                return ResourceManager.GetString("GateIpAddressColon", resourceCulture);
            }
        }
        
        public static string GatePortColon {
            get {
                return ResourceManager.GetString("GatePortColon", resourceCulture);
            }
        }
        
        public static string Gateway {
            get {
                return ResourceManager.GetString("Gateway", resourceCulture);
            }
        }
        
        public static string GatherFilesToSendMenuItem {
            get {
                return ResourceManager.GetString("GatherFilesToSendMenuItem", resourceCulture);
            }
        }
        
        public static string GbTimeCorrectionGroupName {
            get {
                return ResourceManager.GetString("GbTimeCorrectionGroupName", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string General2 {
            get {
                return ResourceManager.GetString("General2", resourceCulture);
            }
        }
        
        public static string GenerateReport {
            get {
                return ResourceManager.GetString("GenerateReport", resourceCulture);
            }
        }
        
        public static string GetFilesError {
            get {
                return ResourceManager.GetString("GetFilesError", resourceCulture);
            }
        }
        
        public static string GetStarted {
            get {
                return ResourceManager.GetString("GetStarted", resourceCulture);
            }
        }
        
        public static string GettingTerminalInformation {
            get {
                return ResourceManager.GetString("GettingTerminalInformation", resourceCulture);
            }
        }
        
        public static string GooseClass {
            get {
                return ResourceManager.GetString("GooseClass", resourceCulture);
            }
        }
        
        public static string GooseClassName {
            get {
                return ResourceManager.GetString("GooseClassName", resourceCulture);
            }
        }
        
        public static string GooseConfigverion0 {
            get {
                return ResourceManager.GetString("GooseConfigverion0", resourceCulture);
            }
        }
        
        public static string GooseIdIsValidStringError {
            get {
                return ResourceManager.GetString("GooseIdIsValidStringError", resourceCulture);
            }
        }
        
        public static string GooseIdName0 {
            get {
                return ResourceManager.GetString("GooseIdName0", resourceCulture);
            }
        }
        
        public static string GooseImportMessagesNotFound {
            get {
                return ResourceManager.GetString("GooseImportMessagesNotFound", resourceCulture);
            }
        }
        
        public static string GooseSendingMinPeriodHeader1 {
            get {
                return ResourceManager.GetString("GooseSendingMinPeriodHeader1", resourceCulture);
            }
        }
        
        public static string GooseSendingPeriodHeader1 {
            get {
                return ResourceManager.GetString("GooseSendingPeriodHeader1", resourceCulture);
            }
        }
        
        public static string GooseSendingPeriodHeader2 {
            get {
                return ResourceManager.GetString("GooseSendingPeriodHeader2", resourceCulture);
            }
        }
        
        public static string GooseTestModeDisabled {
            get {
                return ResourceManager.GetString("GooseTestModeDisabled", resourceCulture);
            }
        }
        
        public static string GooseTestModeEnabled {
            get {
                return ResourceManager.GetString("GooseTestModeEnabled", resourceCulture);
            }
        }
        
        public static string GraphicalCharacteristic {
            get {
                return ResourceManager.GetString("GraphicalCharacteristic", resourceCulture);
            }
        }
        
        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        public static string Group0 {
            get {
                return ResourceManager.GetString("Group0", resourceCulture);
            }
        }
        
        public static string GroupColon {
            get {
                return ResourceManager.GetString("GroupColon", resourceCulture);
            }
        }
        
        public static string GroupConfigurationHeader {
            get {
                return ResourceManager.GetString("GroupConfigurationHeader", resourceCulture);
            }
        }
        
        public static string GroupNavigationHeader {
            get {
                return ResourceManager.GetString("GroupNavigationHeader", resourceCulture);
            }
        }
        
        public static string GroupPassword {
            get {
                return ResourceManager.GetString("GroupPassword", resourceCulture);
            }
        }
        
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string GroupSettingsGroupsHeader {
            get {
                return ResourceManager.GetString("GroupSettingsGroupsHeader", resourceCulture);
            }
        }
        
        public static string GroupSignal {
            get {
                return ResourceManager.GetString("GroupSignal", resourceCulture);
            }
        }
        
        public static string GroupTerminalHeader {
            get {
                return ResourceManager.GetString("GroupTerminalHeader", resourceCulture);
            }
        }
        
        public static string GsmInterfacesSetting {
            get {
                return ResourceManager.GetString("GsmInterfacesSetting", resourceCulture);
            }
        }
        
        public static string Hand {
            get {
                return ResourceManager.GetString("Hand", resourceCulture);
            }
        }
        
        public static string HandDesc {
            get {
                return ResourceManager.GetString("HandDesc", resourceCulture);
            }
        }
        
        public static string HardwareConfig {
            get {
                return ResourceManager.GetString("HardwareConfig", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Barcode {
            get {
                return ResourceManager.GetString("HardwareConfigView_Barcode", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Block {
            get {
                return ResourceManager.GetString("HardwareConfigView_Block", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_BlockHCVersion {
            get {
                return ResourceManager.GetString("HardwareConfigView_BlockHCVersion", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_BlockNumber {
            get {
                return ResourceManager.GetString("HardwareConfigView_BlockNumber", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_BlockType {
            get {
                return ResourceManager.GetString("HardwareConfigView_BlockType", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_BootloaderVersion {
            get {
                return ResourceManager.GetString("HardwareConfigView_BootloaderVersion", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_CardVersion {
            get {
                return ResourceManager.GetString("HardwareConfigView_CardVersion", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Group {
            get {
                return ResourceManager.GetString("HardwareConfigView_Group", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_HFBlockNumber {
            get {
                return ResourceManager.GetString("HardwareConfigView_HFBlockNumber", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Modification {
            get {
                return ResourceManager.GetString("HardwareConfigView_Modification", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Name {
            get {
                return ResourceManager.GetString("HardwareConfigView_Name", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Version0 {
            get {
                return ResourceManager.GetString("HardwareConfigView_Version0", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Version1 {
            get {
                return ResourceManager.GetString("HardwareConfigView_Version1", resourceCulture);
            }
        }
        
        public static string HardwareConfigView_Сode {
            get {
                return ResourceManager.GetString("HardwareConfigView_Сode", resourceCulture);
            }
        }
        
        public static string HardwareDiscreteInputs {
            get {
                return ResourceManager.GetString("HardwareDiscreteInputs", resourceCulture);
            }
        }
        
        public static string HardwareDiscreteOutputs {
            get {
                return ResourceManager.GetString("HardwareDiscreteOutputs", resourceCulture);
            }
        }
        
        public static string HardwareTimeSynchronization {
            get {
                return ResourceManager.GetString("HardwareTimeSynchronization", resourceCulture);
            }
        }
        
        public static string Harmonic {
            get {
                return ResourceManager.GetString("Harmonic", resourceCulture);
            }
        }
        
        public static string HasErrorInEventLog {
            get {
                return ResourceManager.GetString("HasErrorInEventLog", resourceCulture);
            }
        }
        
        public static string HasInformationPanel {
            get {
                return ResourceManager.GetString("HasInformationPanel", resourceCulture);
            }
        }
        
        public static string HaveChangesInItemMeasurementsIndication {
            get {
                return ResourceManager.GetString("HaveChangesInItemMeasurementsIndication", resourceCulture);
            }
        }
        
        public static string HeaderApplicationIdName0 {
            get {
                return ResourceManager.GetString("HeaderApplicationIdName0", resourceCulture);
            }
        }
        
        public static string HealthMonitorAddPatternDevice {
            get {
                return ResourceManager.GetString("HealthMonitorAddPatternDevice", resourceCulture);
            }
        }
        
        public static string HealthMonitorAmountPatterns {
            get {
                return ResourceManager.GetString("HealthMonitorAmountPatterns", resourceCulture);
            }
        }
        
        public static string HealthMonitorAutoUnion {
            get {
                return ResourceManager.GetString("HealthMonitorAutoUnion", resourceCulture);
            }
        }
        
        public static string HealthMonitorAutoUnionOscills {
            get {
                return ResourceManager.GetString("HealthMonitorAutoUnionOscills", resourceCulture);
            }
        }
        
        public static string HealthMonitorCatalogOscillDevLablel {
            get {
                return ResourceManager.GetString("HealthMonitorCatalogOscillDevLablel", resourceCulture);
            }
        }
        
        public static string HealthMonitorDecr {
            get {
                return ResourceManager.GetString("HealthMonitorDecr", resourceCulture);
            }
        }
        
        public static string HealthMonitorEncoding {
            get {
                return ResourceManager.GetString("HealthMonitorEncoding", resourceCulture);
            }
        }
        
        public static string HealthMonitorErrorMessageAutoUnionLookLog {
            get {
                return ResourceManager.GetString("HealthMonitorErrorMessageAutoUnionLookLog", resourceCulture);
            }
        }
        
        public static string HealthMonitorInvalidCharOfStringEngRusComma {
            get {
                return ResourceManager.GetString("HealthMonitorInvalidCharOfStringEngRusComma", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnion {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnion", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionAddOscills {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionAddOscills", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionConverting {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionConverting", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionDevice {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionDevice", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionExecute {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionExecute", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionOscilloramm {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionOscilloramm", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionOscills {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionOscills", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionOsillCollectionEmpy {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionOsillCollectionEmpy", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionOutOfRanageSignalDifferenceTiem {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionOutOfRanageSignalDifferenceTiem", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionOutputFileName {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionOutputFileName", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionRemoveAllOscills {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionRemoveAllOscills", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionRemoveOscills {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionRemoveOscills", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionStationName {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionStationName", resourceCulture);
            }
        }
        
        public static string HealthMonitorManualUnionTriggerPoint {
            get {
                return ResourceManager.GetString("HealthMonitorManualUnionTriggerPoint", resourceCulture);
            }
        }
        
        public static string HealthMonitorNamePattern {
            get {
                return ResourceManager.GetString("HealthMonitorNamePattern", resourceCulture);
            }
        }
        
        public static string HealthMonitorOutUnionOscillPath {
            get {
                return ResourceManager.GetString("HealthMonitorOutUnionOscillPath", resourceCulture);
            }
        }
        
        public static string HealthMonitorPattern {
            get {
                return ResourceManager.GetString("HealthMonitorPattern", resourceCulture);
            }
        }
        
        public static string HealthMonitorPatternRemove {
            get {
                return ResourceManager.GetString("HealthMonitorPatternRemove", resourceCulture);
            }
        }
        
        public static string HealthMonitorPatternSettings {
            get {
                return ResourceManager.GetString("HealthMonitorPatternSettings", resourceCulture);
            }
        }
        
        public static string HealthMonitorPermissibleTimeOfDivergenceSignals {
            get {
                return ResourceManager.GetString("HealthMonitorPermissibleTimeOfDivergenceSignals", resourceCulture);
            }
        }
        
        public static string HealthMonitorPrefixSignalLable {
            get {
                return ResourceManager.GetString("HealthMonitorPrefixSignalLable", resourceCulture);
            }
        }
        
        public static string HealthMonitorPrefixSignalLable_ {
            get {
                return ResourceManager.GetString("HealthMonitorPrefixSignalLable_", resourceCulture);
            }
        }
        
        public static string HealthMonitorSaveFormat {
            get {
                return ResourceManager.GetString("HealthMonitorSaveFormat", resourceCulture);
            }
        }
        
        public static string HealthMonitorSelectedPatternSettings {
            get {
                return ResourceManager.GetString("HealthMonitorSelectedPatternSettings", resourceCulture);
            }
        }
        
        public static string HealthMonitorSelectPatternForSettings {
            get {
                return ResourceManager.GetString("HealthMonitorSelectPatternForSettings", resourceCulture);
            }
        }
        
        public static string HealthMonitorSettingsUnion {
            get {
                return ResourceManager.GetString("HealthMonitorSettingsUnion", resourceCulture);
            }
        }
        
        public static string HealthMonitorUnionOscills {
            get {
                return ResourceManager.GetString("HealthMonitorUnionOscills", resourceCulture);
            }
        }
        
        public static string HealthMonitorUsingSimplingFrequencyMin {
            get {
                return ResourceManager.GetString("HealthMonitorUsingSimplingFrequencyMin", resourceCulture);
            }
        }
        
        public static string HealthMonitorWaitingPeriodOscillograms {
            get {
                return ResourceManager.GetString("HealthMonitorWaitingPeriodOscillograms", resourceCulture);
            }
        }
        
        public static string HelpFileNotFound {
            get {
                return ResourceManager.GetString("HelpFileNotFound", resourceCulture);
            }
        }
        
        public static string HF_Oscillography {
            get {
                return ResourceManager.GetString("HF_Oscillography", resourceCulture);
            }
        }
        
        public static string HfAttenuator20dBIsOn {
            get {
                return ResourceManager.GetString("HfAttenuator20dBIsOn", resourceCulture);
            }
        }
        
        public static string HfChannelMeasuring {
            get {
                return ResourceManager.GetString("HfChannelMeasuring", resourceCulture);
            }
        }
        
        public static string HfppCommandCount {
            get {
                return ResourceManager.GetString("HfppCommandCount", resourceCulture);
            }
        }
        
        public static string HfppCommandMode {
            get {
                return ResourceManager.GetString("HfppCommandMode", resourceCulture);
            }
        }
        
        public static string HfppDurationCommandCount {
            get {
                return ResourceManager.GetString("HfppDurationCommandCount", resourceCulture);
            }
        }
    }
}
