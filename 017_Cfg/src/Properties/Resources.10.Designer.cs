namespace Cfg.Properties {
    public partial class Resources {

        public static string UpdatePageBtnText {
            get {
                return ResourceManager.GetString("UpdatePageBtnText", resourceCulture);
            }
        }

        public static string UpdatePageBtnTooltip {
            get {
                return ResourceManager.GetString("UpdatePageBtnTooltip", resourceCulture);
            }
        }

        public static string UpdateProgress {
            get {
                return ResourceManager.GetString("UpdateProgress", resourceCulture);
            }
        }

        public static string UpdateSoftwareSuccess {
            get {
                return ResourceManager.GetString("UpdateSoftwareSuccess", resourceCulture);
            }
        }

        public static string UpdateSoftwareTerminal {
            get {
                return ResourceManager.GetString("UpdateSoftwareTerminal", resourceCulture);
            }
        }

        public static string UpdatingToAnOldVersionUsingThisMethodIsNotPossible {
            get {
                return ResourceManager.GetString("UpdatingToAnOldVersionUsingThisMethodIsNotPossible", resourceCulture);
            }
        }

        public static string Upload {
            get {
                return ResourceManager.GetString("Upload", resourceCulture);
            }
        }

        public static string UploadConfigSuccess {
            get {
                return ResourceManager.GetString("UploadConfigSuccess", resourceCulture);
            }
        }

        public static string UploadedColon {
            get {
                return ResourceManager.GetString("UploadedColon", resourceCulture);
            }
        }

        public static string UpMenuItem {
            get {
                return ResourceManager.GetString("UpMenuItem", resourceCulture);
            }
        }

        public static string UsbDeviceColon {
            get {
                return ResourceManager.GetString("UsbDeviceColon", resourceCulture);
            }
        }

        public static string UsedProtocolConverters {
            get {
                return ResourceManager.GetString("UsedProtocolConverters", resourceCulture);
            }
        }

        public static string UseGateColon {
            get {
                return ResourceManager.GetString("UseGateColon", resourceCulture);
            }
        }

        public static string UseIpAddrList {
            get {
                return ResourceManager.GetString("UseIpAddrList", resourceCulture);
            }
        }

        public static string UsePing {
            get {
                return ResourceManager.GetString("UsePing", resourceCulture);
            }
        }

        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        public static string UserActionEmpty {
            get {
                return ResourceManager.GetString("UserActionEmpty", resourceCulture);
            }
        }

        public static string UserActionLogGenerated {
            get {
                return ResourceManager.GetString("UserActionLogGenerated", resourceCulture);
            }
        }

        public static string UserAdministration {
            get {
                return ResourceManager.GetString("UserAdministration", resourceCulture);
            }
        }

        public static string UserAdministration_User_not_added_to_group_Error_text {
            get {
                return ResourceManager.GetString("UserAdministration_User_not_added_to_group_Error_text", resourceCulture);
            }
        }

        public static string UserAdministrationView_AddedPermission {
            get {
                return ResourceManager.GetString("UserAdministrationView_AddedPermission", resourceCulture);
            }
        }

        public static string UserAdministrationView_AddUser {
            get {
                return ResourceManager.GetString("UserAdministrationView_AddUser", resourceCulture);
            }
        }

        public static string UserAdministrationView_EntryUser {
            get {
                return ResourceManager.GetString("UserAdministrationView_EntryUser", resourceCulture);
            }
        }

        public static string UserAdministrationView_ExitUser {
            get {
                return ResourceManager.GetString("UserAdministrationView_ExitUser", resourceCulture);
            }
        }

        public static string UserAdministrationView_RemovePermission {
            get {
                return ResourceManager.GetString("UserAdministrationView_RemovePermission", resourceCulture);
            }
        }

        public static string UserAdministrationView_RemoveUser {
            get {
                return ResourceManager.GetString("UserAdministrationView_RemoveUser", resourceCulture);
            }
        }

        public static string UserAdministrationView_СhangeUserPassword {
            get {
                return ResourceManager.GetString("UserAdministrationView_СhangeUserPassword", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_MaximumLengthCharacters {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_MaximumLengthCharacters", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_MinMaxLengthCharacter {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_MinMaxLengthCharacter", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_NameAlreadyExists {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_NameAlreadyExists", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_NotValidf_Prefix {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_NotValidf_Prefix", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_PasswordAlreadyExists {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_PasswordAlreadyExists", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_RemovingGroup {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_RemovingGroup", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_RemovingUser {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_RemovingUser", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_SaveChanges {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_SaveChanges", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_StringEmpty {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_StringEmpty", resourceCulture);
            }
        }

        public static string UserAdministrationViewModel_ValidNumbers {
            get {
                return ResourceManager.GetString("UserAdministrationViewModel_ValidNumbers", resourceCulture);
            }
        }

        public static string UserColon {
            get {
                return ResourceManager.GetString("UserColon", resourceCulture);
            }
        }

        public static string UserData {
            get {
                return ResourceManager.GetString("UserData", resourceCulture);
            }
        }

        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }

        public static string UserRightsRequired {
            get {
                return ResourceManager.GetString("UserRightsRequired", resourceCulture);
            }
        }

        public static string Users {
            get {
                return ResourceManager.GetString("Users", resourceCulture);
            }
        }

        public static string Using {
            get {
                return ResourceManager.GetString("Using", resourceCulture);
            }
        }

        public static string ValidationProgress {
            get {
                return ResourceManager.GetString("ValidationProgress", resourceCulture);
            }
        }

        public static string ValidControlBlockErrorString {
            get {
                return ResourceManager.GetString("ValidControlBlockErrorString", resourceCulture);
            }
        }

        public static string ValidDataSetErrorString {
            get {
                return ResourceManager.GetString("ValidDataSetErrorString", resourceCulture);
            }
        }

        public static string Validity_period {
            get {
                return ResourceManager.GetString("Validity_period", resourceCulture);
            }
        }

        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }

        public static string Value0F1Hz {
            get {
                return ResourceManager.GetString("Value0F1Hz", resourceCulture);
            }
        }

        public static string Value0F3OfValue1F2 {
            get {
                return ResourceManager.GetString("Value0F3OfValue1F2", resourceCulture);
            }
        }

        public static string Value0IsNominal {
            get {
                return ResourceManager.GetString("Value0IsNominal", resourceCulture);
            }
        }

        public static string ValueCannotBeEmpty {
            get {
                return ResourceManager.GetString("ValueCannotBeEmpty", resourceCulture);
            }
        }

        public static string ValueColon {
            get {
                return ResourceManager.GetString("ValueColon", resourceCulture);
            }
        }

        public static string ValueLabel {
            get {
                return ResourceManager.GetString("ValueLabel", resourceCulture);
            }
        }

        public static string ValueNonNegativeNumber {
            get {
                return ResourceManager.GetString("ValueNonNegativeNumber", resourceCulture);
            }
        }

        public static string ValueNotInRange0 {
            get {
                return ResourceManager.GetString("ValueNotInRange0", resourceCulture);
            }
        }

        public static string ValueOnDeactivate {
            get {
                return ResourceManager.GetString("ValueOnDeactivate", resourceCulture);
            }
        }

        public static string ValuePrimary {
            get {
                return ResourceManager.GetString("ValuePrimary", resourceCulture);
            }
        }

        public static string ValuePrimary0 {
            get {
                return ResourceManager.GetString("ValuePrimary0", resourceCulture);
            }
        }

        public static string ValueRelative {
            get {
                return ResourceManager.GetString("ValueRelative", resourceCulture);
            }
        }

        public static string ValueRelative0 {
            get {
                return ResourceManager.GetString("ValueRelative0", resourceCulture);
            }
        }

        public static string ValueRelativePoint {
            get {
                return ResourceManager.GetString("ValueRelativePoint", resourceCulture);
            }
        }

        public static string ValueSecondary {
            get {
                return ResourceManager.GetString("ValueSecondary", resourceCulture);
            }
        }

        public static string ValueSecondary0 {
            get {
                return ResourceManager.GetString("ValueSecondary0", resourceCulture);
            }
        }

        public static string VectorDiagram {
            get {
                return ResourceManager.GetString("VectorDiagram", resourceCulture);
            }
        }

        public static string VectorGroupCorrectorSettingsView_Settings_of_side {
            get {
                return ResourceManager.GetString("VectorGroupCorrectorSettingsView_Settings_of_side", resourceCulture);
            }
        }

        public static string VectorNum012 {
            get {
                return ResourceManager.GetString("VectorNum012", resourceCulture);
            }
        }

        public static string Vectors {
            get {
                return ResourceManager.GetString("Vectors", resourceCulture);
            }
        }

        public static string VerifyConfig {
            get {
                return ResourceManager.GetString("VerifyConfig", resourceCulture);
            }
        }

        public static string VerifyConfigProgress {
            get {
                return ResourceManager.GetString("VerifyConfigProgress", resourceCulture);
            }
        }

        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }

        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }

        public static string VirtualInputAvailability {
            get {
                return ResourceManager.GetString("VirtualInputAvailability", resourceCulture);
            }
        }

        public static string VLanEnabledName {
            get {
                return ResourceManager.GetString("VLanEnabledName", resourceCulture);
            }
        }

        public static string VLanIDName0 {
            get {
                return ResourceManager.GetString("VLanIDName0", resourceCulture);
            }
        }

        public static string VLanPriorityName {
            get {
                return ResourceManager.GetString("VLanPriorityName", resourceCulture);
            }
        }

        public static string Voltage {
            get {
                return ResourceManager.GetString("Voltage", resourceCulture);
            }
        }

        public static string VoltageOnOutput {
            get {
                return ResourceManager.GetString("VoltageOnOutput", resourceCulture);
            }
        }

        public static string Wait {
            get {
                return ResourceManager.GetString("Wait", resourceCulture);
            }
        }

        public static string WaitForTheActionToExpire {
            get {
                return ResourceManager.GetString("WaitForTheActionToExpire", resourceCulture);
            }
        }

        public static string waiting {
            get {
                return ResourceManager.GetString("waiting", resourceCulture);
            }
        }

        public static string Warn {
            get {
                return ResourceManager.GetString("Warn", resourceCulture);
            }
        }

        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        public static string WarningSignalization {
            get {
                return ResourceManager.GetString("WarningSignalization", resourceCulture);
            }
        }

        public static string WarnPointSignal {
            get {
                return ResourceManager.GetString("WarnPointSignal", resourceCulture);
            }
        }

        public static string WarnStateTerminal {
            get {
                return ResourceManager.GetString("WarnStateTerminal", resourceCulture);
            }
        }

        public static string WarPointSignalizPoint {
            get {
                return ResourceManager.GetString("WarPointSignalizPoint", resourceCulture);
            }
        }

        public static string WarState {
            get {
                return ResourceManager.GetString("WarState", resourceCulture);
            }
        }

        public static string WaveFaultLocation {
            get {
                return ResourceManager.GetString("WaveFaultLocation", resourceCulture);
            }
        }

        public static string WaveFaultLocation_InputFunction {
            get {
                return ResourceManager.GetString("WaveFaultLocation_InputFunction", resourceCulture);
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
        
        public static string WaveformSourceFilesChanged {
            get {
                return ResourceManager.GetString("WaveformSourceFilesChanged", resourceCulture);
            }
        }

        public static string WaveformViewerNotFound {
            get {
                return ResourceManager.GetString("WaveformViewerNotFound", resourceCulture);
            }
        }

        public static string WFL_ParametersLines {
            get {
                return ResourceManager.GetString("WFL_ParametersLines", resourceCulture);
            }
        }

        public static string WhenOffMs {
            get {
                return ResourceManager.GetString("WhenOffMs", resourceCulture);
            }
        }

        public static string WhenOnMs {
            get {
                return ResourceManager.GetString("WhenOnMs", resourceCulture);
            }
        }

        public static string WindowHideButProgrammContinueRun {
            get {
                return ResourceManager.GetString("WindowHideButProgrammContinueRun", resourceCulture);
            }
        }

        public static string Wine_MaxLenthPath_InfoMsg {
            get {
                return ResourceManager.GetString("Wine_MaxLenthPath_InfoMsg", resourceCulture);
            }
        }

        public static string WithAFrequencyOfHz {
            get {
                return ResourceManager.GetString("WithAFrequencyOfHz", resourceCulture);
            }
        }

        public static string WordCountColon {
            get {
                return ResourceManager.GetString("WordCountColon", resourceCulture);
            }
        }

        public static string Work {
            get {
                return ResourceManager.GetString("Work", resourceCulture);
            }
        }

        public static string Work_and_out_of_work {
            get {
                return ResourceManager.GetString("Work_and_out_of_work", resourceCulture);
            }
        }

        public static string WorkDtMsFull {
            get {
                return ResourceManager.GetString("WorkDtMsFull", resourceCulture);
            }
        }

        public static string WorkDtMsShort {
            get {
                return ResourceManager.GetString("WorkDtMsShort", resourceCulture);
            }
        }

        public static string WorkingFreqName {
            get {
                return ResourceManager.GetString("WorkingFreqName", resourceCulture);
            }
        }

        public static string WorkWithLogic {
            get {
                return ResourceManager.GetString("WorkWithLogic", resourceCulture);
            }
        }

        public static string Write {
            get {
                return ResourceManager.GetString("Write", resourceCulture);
            }
        }

        public static string WriteButtonText {
            get {
                return ResourceManager.GetString("WriteButtonText", resourceCulture);
            }
        }

        public static string WriteButtonTooltip {
            get {
                return ResourceManager.GetString("WriteButtonTooltip", resourceCulture);
            }
        }

        public static string WriteCoefficients {
            get {
                return ResourceManager.GetString("WriteCoefficients", resourceCulture);
            }
        }

        public static string WriteCoefficientsProcess {
            get {
                return ResourceManager.GetString("WriteCoefficientsProcess", resourceCulture);
            }
        }

        public static string WriteEnabled {
            get {
                return ResourceManager.GetString("WriteEnabled", resourceCulture);
            }
        }

        public static string WriteProgress {
            get {
                return ResourceManager.GetString("WriteProgress", resourceCulture);
            }
        }

        public static string WriteSettingsProgress {
            get {
                return ResourceManager.GetString("WriteSettingsProgress", resourceCulture);
            }
        }

        public static string WriteSettingsProgress2 {
            get {
                return ResourceManager.GetString("WriteSettingsProgress2", resourceCulture);
            }
        }

        public static string WriteSettingsTitle {
            get {
                return ResourceManager.GetString("WriteSettingsTitle", resourceCulture);
            }
        }

        public static string WritingSettingsToTheTerminal {
            get {
                return ResourceManager.GetString("WritingSettingsToTheTerminal", resourceCulture);
            }
        }

        public static string WrongPassword {
            get {
                return ResourceManager.GetString("WrongPassword", resourceCulture);
            }
        }

        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }

        public static string YouMustEnterIpAddressGate {
            get {
                return ResourceManager.GetString("YouMustEnterIpAddressGate", resourceCulture);
            }
        }

        public static string YouMustEnterIpAddressTerminal {
            get {
                return ResourceManager.GetString("YouMustEnterIpAddressTerminal", resourceCulture);
            }
        }

        public static string YouMustSelectAtLeastOneChannel {
            get {
                return ResourceManager.GetString("YouMustSelectAtLeastOneChannel", resourceCulture);
            }
        }

        public static string YouMustSelectOneTerminal {
            get {
                return ResourceManager.GetString("YouMustSelectOneTerminal", resourceCulture);
            }
        }

        public static string YouRecentlyUsedPasswordChooseAnotherOne {
            get {
                return ResourceManager.GetString("YouRecentlyUsedPasswordChooseAnotherOne", resourceCulture);
            }
        }

        public static string ZeroOffsets {
            get {
                return ResourceManager.GetString("ZeroOffsets", resourceCulture);
            }
        }

        public static string ZeroOffsetsError {
            get {
                return ResourceManager.GetString("ZeroOffsetsError", resourceCulture);
            }
        }

        public static string ZeroOffsetsErrorNoResponse {
            get {
                return ResourceManager.GetString("ZeroOffsetsErrorNoResponse", resourceCulture);
            }
        }

        public static string ZeroOffsetsHeader {
            get {
                return ResourceManager.GetString("ZeroOffsetsHeader", resourceCulture);
            }
        }

        public static string ZeroOffsetsSpace {
            get {
                return ResourceManager.GetString("ZeroOffsetsSpace", resourceCulture);
            }
        }

        public static string ZoomIn {
            get {
                return ResourceManager.GetString("ZoomIn", resourceCulture);
            }
        }

        public static string ZoomOut {
            get {
                return ResourceManager.GetString("ZoomOut", resourceCulture);
            }
        }

        public static string СollapseEverything {
            get {
                return ResourceManager.GetString("СollapseEverything", resourceCulture);
            }
        }
    }
}
