namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        internal static string DynamicIpEnabledChanging {
            get {
                return ResourceManager.GetString("DynamicIpEnabledChanging", resourceCulture);
            }
        }

        internal static string EckAlreadyInUseDataModel {
            get {
                return ResourceManager.GetString("EckAlreadyInUseDataModel", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap edit_column {
            get {
                object obj = ResourceManager.GetObject("edit-column", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EditBlockSignals {
            get {
                return ResourceManager.GetString("EditBlockSignals", resourceCulture);
            }
        }
        
        internal static string EditingDisableRecalcFlag {
            get {
                return ResourceManager.GetString("EditingDisableRecalcFlag", resourceCulture);
            }
        }
        
        internal static string EditorElectronicKeyState_ECKstateChangedSuccessfully {
            get {
                return ResourceManager.GetString("EditorElectronicKeyState_ECKstateChangedSuccessfully", resourceCulture);
            }
        }
        
        internal static string EditorElectronicKeyState_ECKstateNotChanged {
            get {
                return ResourceManager.GetString("EditorElectronicKeyState_ECKstateNotChanged", resourceCulture);
            }
        }
        
        internal static string EditorElectronicKeyState_OperationNotFinished {
            get {
                return ResourceManager.GetString("EditorElectronicKeyState_OperationNotFinished", resourceCulture);
            }
        }
        
        internal static string ElectronicKeysControlView_ArmStateHeaderText {
            get {
                return ResourceManager.GetString("ElectronicKeysControlView_ArmStateHeaderText", resourceCulture);
            }
        }

        internal static string ElectronicKeysControlViewModel_ChangingECUToState {
            get {
                return ResourceManager.GetString("ElectronicKeysControlViewModel_ChangingECUToState", resourceCulture);
            }
        }
        
        internal static string ElectronicKeysControlViewModel_ChangingStatusECU {
            get {
                return ResourceManager.GetString("ElectronicKeysControlViewModel_ChangingStatusECU", resourceCulture);
            }
        }
        
        internal static string ElectronicKeysControlViewModel_GroupSettingChangeover {
            get {
                return ResourceManager.GetString("ElectronicKeysControlViewModel_GroupSettingChangeover", resourceCulture);
            }
        }
        
        internal static string ElectronicKeySignalType {
            get {
                return ResourceManager.GetString("ElectronicKeySignalType", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap EllipsisButton {
            get {
                object obj = ResourceManager.GetObject("EllipsisButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string EM_AddNewCategoryFrom {
            get {
                return ResourceManager.GetString("EM_AddNewCategoryFrom", resourceCulture);
            }
        }
        
        internal static string EM_AddNewEmp {
            get {
                return ResourceManager.GetString("EM_AddNewEmp", resourceCulture);
            }
        }
        
        internal static string EM_AddTZError {
            get {
                return ResourceManager.GetString("EM_AddTZError", resourceCulture);
            }
        }
        
        internal static string EM_AddTzFromCategory {
            get {
                return ResourceManager.GetString("EM_AddTzFromCategory", resourceCulture);
            }
        }
        
        internal static string EM_AddTZInCurrentPositionError {
            get {
                return ResourceManager.GetString("EM_AddTZInCurrentPositionError", resourceCulture);
            }
        }

        internal static string EM_ApplyCategoryFromDays {
            get {
                return ResourceManager.GetString("EM_ApplyCategoryFromDays", resourceCulture);
            }
        }

        internal static string EM_ApplyCategoryFromSelectedDays {
            get {
                return ResourceManager.GetString("EM_ApplyCategoryFromSelectedDays", resourceCulture);
            }
        }
        
        internal static string EM_ApplyTo {
            get {
                return ResourceManager.GetString("EM_ApplyTo", resourceCulture);
            }
        }
        
        internal static string EM_Attention {
            get {
                return ResourceManager.GetString("EM_Attention", resourceCulture);
            }
        }

        internal static string EM_CategoryRemoved {
            get {
                return ResourceManager.GetString("EM_CategoryRemoved", resourceCulture);
            }
        }
        
        internal static string EM_CategoryRename {
            get {
                return ResourceManager.GetString("EM_CategoryRename", resourceCulture);
            }
        }

        internal static string EM_CopySettings {
            get {
                return ResourceManager.GetString("EM_CopySettings", resourceCulture);
            }
        }
        
        internal static string EM_CounterChanged {
            get {
                return ResourceManager.GetString("EM_CounterChanged", resourceCulture);
            }
        }
        
        internal static string EM_CurrentCellNotEdit {
            get {
                return ResourceManager.GetString("EM_CurrentCellNotEdit", resourceCulture);
            }
        }
        
        internal static string EM_ExportError {
            get {
                return ResourceManager.GetString("EM_ExportError", resourceCulture);
            }
        }

        internal static string EM_Import {
            get {
                return ResourceManager.GetString("EM_Import", resourceCulture);
            }
        }
        
        internal static string EM_ImportError {
            get {
                return ResourceManager.GetString("EM_ImportError", resourceCulture);
            }
        }
        
        internal static string EM_ImportSettings {
            get {
                return ResourceManager.GetString("EM_ImportSettings", resourceCulture);
            }
        }

        internal static string EM_ImportSuccessfull {
            get {
                return ResourceManager.GetString("EM_ImportSuccessfull", resourceCulture);
            }
        }
        
        internal static string EM_IntegrationTimeChanged {
            get {
                return ResourceManager.GetString("EM_IntegrationTimeChanged", resourceCulture);
            }
        }

        internal static string EM_MergeTZ {
            get {
                return ResourceManager.GetString("EM_MergeTZ", resourceCulture);
            }
        }
        
        internal static string EM_Minute {
            get {
                return ResourceManager.GetString("EM_Minute", resourceCulture);
            }
        }
        
        internal static string EM_Minutes {
            get {
                return ResourceManager.GetString("EM_Minutes", resourceCulture);
            }
        }

        internal static string EM_Minutes2 {
            get {
                return ResourceManager.GetString("EM_Minutes2", resourceCulture);
            }
        }

        internal static string EM_Month {
            get {
                return ResourceManager.GetString("EM_Month", resourceCulture);
            }
        }
        
        internal static string EM_NameMaxLength {
            get {
                return ResourceManager.GetString("EM_NameMaxLength", resourceCulture);
            }
        }
        
        internal static string EM_NameTaken {
            get {
                return ResourceManager.GetString("EM_NameTaken", resourceCulture);
            }
        }
        
        internal static string EM_PointNameTaken {
            get {
                return ResourceManager.GetString("EM_PointNameTaken", resourceCulture);
            }
        }
        
        internal static string EM_RemoveEmp {
            get {
                return ResourceManager.GetString("EM_RemoveEmp", resourceCulture);
            }
        }
        
        internal static string EM_Rename {
            get {
                return ResourceManager.GetString("EM_Rename", resourceCulture);
            }
        }
        
        internal static string EM_SelectCategory {
            get {
                return ResourceManager.GetString("EM_SelectCategory", resourceCulture);
            }
        }
        
        internal static string EM_SetDayCategoryError {
            get {
                return ResourceManager.GetString("EM_SetDayCategoryError", resourceCulture);
            }
        }
        
        internal static string EM_SettingsCopyFrom {
            get {
                return ResourceManager.GetString("EM_SettingsCopyFrom", resourceCulture);
            }
        }

        internal static string EM_SplitTZ {
            get {
                return ResourceManager.GetString("EM_SplitTZ", resourceCulture);
            }
        }
        
        internal static string EM_TariffAccountingChanged {
            get {
                return ResourceManager.GetString("EM_TariffAccountingChanged", resourceCulture);
            }
        }
        
        internal static string EM_TariffChanged {
            get {
                return ResourceManager.GetString("EM_TariffChanged", resourceCulture);
            }
        }
        
        internal static string EM_TariffNumber {
            get {
                return ResourceManager.GetString("EM_TariffNumber", resourceCulture);
            }
        }
        
        internal static string EM_TariffShedule {
            get {
                return ResourceManager.GetString("EM_TariffShedule", resourceCulture);
            }
        }
        
        internal static string EM_TimeRound {
            get {
                return ResourceManager.GetString("EM_TimeRound", resourceCulture);
            }
        }
        
        internal static string EM_TzParamChanged {
            get {
                return ResourceManager.GetString("EM_TzParamChanged", resourceCulture);
            }
        }
        
        internal static string EM_Year {
            get {
                return ResourceManager.GetString("EM_Year", resourceCulture);
            }
        }
        
        internal static string EmergencyModeTime {
            get {
                return ResourceManager.GetString("EmergencyModeTime", resourceCulture);
            }
        }

        internal static string EmptyDeviceName {
            get {
                return ResourceManager.GetString("EmptyDeviceName", resourceCulture);
            }
        }
        
        internal static string EnteredWrongCharWaiting {
            get {
                return ResourceManager.GetString("EnteredWrongCharWaiting", resourceCulture);
            }
        }
        
        internal static string EnteredWrongDataBits {
            get {
                return ResourceManager.GetString("EnteredWrongDataBits", resourceCulture);
            }
        }
        
        internal static string EnteredWrongDataBits_Range {
            get {
                return ResourceManager.GetString("EnteredWrongDataBits_Range", resourceCulture);
            }
        }
        
        internal static string EnteredWrongStopBits {
            get {
                return ResourceManager.GetString("EnteredWrongStopBits", resourceCulture);
            }
        }
        
        internal static string EnteredWrongStopBits_Range {
            get {
                return ResourceManager.GetString("EnteredWrongStopBits_Range", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ErrorAddingOfProtect {
            get {
                return ResourceManager.GetString("ErrorAddingOfProtect", resourceCulture);
            }
        }
        
        internal static string ErrorAddingOfSNTP {
            get {
                return ResourceManager.GetString("ErrorAddingOfSNTP", resourceCulture);
            }
        }
        
        internal static string ErrorAddName {
            get {
                return ResourceManager.GetString("ErrorAddName", resourceCulture);
            }
        }
        
        internal static string ErrorCharsFileName {
            get {
                return ResourceManager.GetString("ErrorCharsFileName", resourceCulture);
            }
        }
        
        internal static string ErrorCharsFileNamesForSettings {
            get {
                return ResourceManager.GetString("ErrorCharsFileNamesForSettings", resourceCulture);
            }
        }
        
        internal static string ErrorEditing {
            get {
                return ResourceManager.GetString("ErrorEditing", resourceCulture);
            }
        }
        
        internal static string ErrorFileNameForSettings {
            get {
                return ResourceManager.GetString("ErrorFileNameForSettings", resourceCulture);
            }
        }
        
        internal static string ErrorFileNameForSettingsOrProvider {
            get {
                return ResourceManager.GetString("ErrorFileNameForSettingsOrProvider", resourceCulture);
            }
        }
        
        internal static string ErrorInitializationParameters {
            get {
                return ResourceManager.GetString("ErrorInitializationParameters", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLengthFileName {
            get {
                return ResourceManager.GetString("ErrorMaxLengthFileName", resourceCulture);
            }
        }
        
        internal static string ErrorMessageViewModel_Level_Warning {
            get {
                return ResourceManager.GetString("ErrorMessageViewModel_Level_Warning", resourceCulture);
            }
        }
        
        internal static string ErrorRemoveOfProtectView2 {
            get {
                return ResourceManager.GetString("ErrorRemoveOfProtectView2", resourceCulture);
            }
        }
        
        internal static string ESwitchKeys_NotAdmissibleSymbol_0 {
            get {
                return ResourceManager.GetString("ESwitchKeys_NotAdmissibleSymbol_0", resourceCulture);
            }
        }
        
        internal static string ExecuteCommand_VirtualInputsMoving {
            get {
                return ResourceManager.GetString("ExecuteCommand_VirtualInputsMoving", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap export_2 {
            get {
                object obj = ResourceManager.GetObject("export_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap expot {
            get {
                object obj = ResourceManager.GetObject("expot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FacilityVoltage_Class {
            get {
                return ResourceManager.GetString("FacilityVoltage Class", resourceCulture);
            }
        }
        
        internal static string FacilityVoltageClass {
            get {
                return ResourceManager.GetString("FacilityVoltageClass", resourceCulture);
            }
        }
        
        internal static string FastLogic {
            get {
                return ResourceManager.GetString("FastLogic", resourceCulture);
            }
        }
        
        internal static string FastLogicOutputs {
            get {
                return ResourceManager.GetString("FastLogicOutputs", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap fcda {
            get {
                object obj = ResourceManager.GetObject("fcda", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FileNotAdded {
            get {
                return ResourceManager.GetString("FileNotAdded", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Filter {
            get {
                object obj = ResourceManager.GetObject("Filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FlagNotSet_InputFunction_WFL_ToolTip {
            get {
                return ResourceManager.GetString("FlagNotSet_InputFunction_WFL_ToolTip", resourceCulture);
            }
        }
        
        internal static string FlagOfInvalidity {
            get {
                return ResourceManager.GetString("FlagOfInvalidity", resourceCulture);
            }
        }
        
        internal static string FlagSet_InputFunction_WFL_ToolTip {
            get {
                return ResourceManager.GetString("FlagSet_InputFunction_WFL_ToolTip", resourceCulture);
            }
        }
        
        internal static string FlashItem_FlashItem_No {
            get {
                return ResourceManager.GetString("FlashItem_FlashItem_No", resourceCulture);
            }
        }
        
        internal static string FlexLogicLibraryForm_FlexLogicLibraryForm_Зарезервированные_элементы_гибкой_логики {
            get {
                return ResourceManager.GetString("FlexLogicLibraryForm_FlexLogicLibraryForm_Зарезервированные_элементы_гибкой_логики", resourceCulture);
            }
        }
        
        internal static string FlexMatrixOutName {
            get {
                return ResourceManager.GetString("FlexMatrixOutName", resourceCulture);
            }
        }
        
        internal static string ForAllNextSignals {
            get {
                return ResourceManager.GetString("ForAllNextSignals", resourceCulture);
            }
        }
        
        internal static string ForbiddenSymbols {
            get {
                return ResourceManager.GetString("ForbiddenSymbols", resourceCulture);
            }
        }
        
        internal static string ForSelectedSignals {
            get {
                return ResourceManager.GetString("ForSelectedSignals", resourceCulture);
            }
        }
        
        internal static string FrequencyGroupForm_LoadConfig__0_я_группа {
            get {
                return ResourceManager.GetString("FrequencyGroupForm_LoadConfig__0_я_группа", resourceCulture);
            }
        }
        
        internal static string FrequencyGroupForm_MaxFreqGroup {
            get {
                return ResourceManager.GetString("FrequencyGroupForm_MaxFreqGroup", resourceCulture);
            }
        }
        
        internal static string FrequencyGroupForm_SaveConfig_Редактирование_частотных_групп {
            get {
                return ResourceManager.GetString("FrequencyGroupForm_SaveConfig_Редактирование_частотных_групп", resourceCulture);
            }
        }
        
        internal static string FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click__0__я_группа {
            get {
                return ResourceManager.GetString("FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click__0__я_группа", resourceCulture);
            }
        }
        
        internal static string FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click_CZG_generator__Добавление_частотной_группы_ {
            get {
                return ResourceManager.GetString("FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click_CZG_generator__Добавление_частотной_группы_", resourceCulture);
            }
        }
        
        internal static string FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click_Ошибка_добавления_частотной_группы__превышен_размер_памяти_DSP_ {
            get {
                return ResourceManager.GetString("FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click_Ошибка_добавления_частотной_группы__превышен_размер_памяти_DSP_", resourceCulture);
            }
        }
        
        internal static string FRTriggerWillBeRemoved {
            get {
                return ResourceManager.GetString("FRTriggerWillBeRemoved", resourceCulture);
            }
        }
        
        internal static string FunctionName_виртуальная_аналоговая_величина {
            get {
                return ResourceManager.GetString("FunctionName_виртуальная_аналоговая_величина", resourceCulture);
            }
        }
        
        internal static string FunctionName_вычисление_диф__тока {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_диф__тока", resourceCulture);
            }
        }
        
        internal static string FunctionName_вычисление_диф__тока_N_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_диф__тока_N_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        internal static string FunctionName_вычисление_суммы_N_отрицательных_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_суммы_N_отрицательных_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        internal static string FunctionName_вычисление_суммы_N_положительных_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_суммы_N_положительных_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        internal static string FunctionName_вычисление_тормозного_тока_N_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_вычисление_тормозного_тока_N_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        internal static string FunctionName_вычитание_двух_аналоговых_величин {
            get {
                return ResourceManager.GetString("FunctionName_вычитание_двух_аналоговых_величин", resourceCulture);
            }
        }
        
        internal static string FunctionName_полосовой_фильтр_Баттерворта {
            get {
                return ResourceManager.GetString("FunctionName_полосовой_фильтр_Баттерворта", resourceCulture);
            }
        }
        
        internal static string FunctionName_приведение_одной_аналоговой_величины_к_номиналу_другой_аналоговой_величины {
            get {
                return ResourceManager.GetString("FunctionName_приведение_одной_аналоговой_величины_к_номиналу_другой_аналоговой_величины", resourceCulture);
            }
        }
        
        internal static string FunctionName_прореживание_аналоговой_величины {
            get {
                return ResourceManager.GetString("FunctionName_прореживание_аналоговой_величины", resourceCulture);
            }
        }
        
        internal static string FunctionName_разрешение_аналоговой_величины_от_входа_матрицы {
            get {
                return ResourceManager.GetString("FunctionName_разрешение_аналоговой_величины_от_входа_матрицы", resourceCulture);
            }
        }
        
        internal static string FunctionName_сложение_двух_аналоговых_величин {
            get {
                return ResourceManager.GetString("FunctionName_сложение_двух_аналоговых_величин", resourceCulture);
            }
        }
        
        internal static string FunctionName_умножение_аналоговой_величины_на_число___1__1_ {
            get {
                return ResourceManager.GetString("FunctionName_умножение_аналоговой_величины_на_число___1__1_", resourceCulture);
            }
        }
        
        internal static string FunctionName_умножение_двух_аналоговых_величин__двойная_точность_ {
            get {
                return ResourceManager.GetString("FunctionName_умножение_двух_аналоговых_величин__двойная_точность_", resourceCulture);
            }
        }
        
        internal static string FunctionName_универсальный_цифровой_фильтр {
            get {
                return ResourceManager.GetString("FunctionName_универсальный_цифровой_фильтр", resourceCulture);
            }
        }
        
        internal static string FunctionName_фильтр_аналоговой_величины_на_25Гц {
            get {
                return ResourceManager.GetString("FunctionName_фильтр_аналоговой_величины_на_25Гц", resourceCulture);
            }
        }
        
        internal static string FunctionName_Фильтр_обратной_последовательности {
            get {
                return ResourceManager.GetString("FunctionName_Фильтр_обратной_последовательности", resourceCulture);
            }
        }
        
        internal static string FunctionName_фильтра_с_полосой_подавления_22_5_27_5_Гц {
            get {
                return ResourceManager.GetString("FunctionName_фильтра_с_полосой_подавления_22_5_27_5_Гц", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Galka {
            get {
                object obj = ResourceManager.GetObject("Galka", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GatewayFormatError {
            get {
                return ResourceManager.GetString("GatewayFormatError", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GreenLed {
            get {
                object obj = ResourceManager.GetObject("GreenLed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GreenLed24 {
            get {
                object obj = ResourceManager.GetObject("GreenLed24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string HardwareRevisionText {
            get {
                return ResourceManager.GetString("HardwareRevisionText", resourceCulture);
            }
        }
        
        internal static string HardwareRevisionTextEn {
            get {
                return ResourceManager.GetString("HardwareRevisionTextEn", resourceCulture);
            }
        }
        
        internal static string HardwareRevisionTextEs {
            get {
                return ResourceManager.GetString("HardwareRevisionTextEs", resourceCulture);
            }
        }
        
        internal static string HardwareRevisionTextRu {
            get {
                return ResourceManager.GetString("HardwareRevisionTextRu", resourceCulture);
            }
        }
        
        internal static string HideElementsInSchemeFP {
            get {
                return ResourceManager.GetString("HideElementsInSchemeFP", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap iec_61850 {
            get {
                object obj = ResourceManager.GetObject("iec-61850", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Iec103MasterTitle {
            get {
                return ResourceManager.GetString("Iec103MasterTitle", resourceCulture);
            }
        }

        internal static string Iec104AddSignalServer {
            get {
                return ResourceManager.GetString("Iec104AddSignalServer", resourceCulture);
            }
        }
        
        internal static string Iec104Client_AddressError {
            get {
                return ResourceManager.GetString("Iec104Client_AddressError", resourceCulture);
            }
        }
        
        internal static string Iec104Client_AddressesAdded {
            get {
                return ResourceManager.GetString("Iec104Client_AddressesAdded", resourceCulture);
            }
        }
        
        internal static string Iec104Client_RemoveSignal {
            get {
                return ResourceManager.GetString("Iec104Client_RemoveSignal", resourceCulture);
            }
        }
        
        internal static string Iec104ClientMoveSignal {
            get {
                return ResourceManager.GetString("Iec104ClientMoveSignal", resourceCulture);
            }
        }
        
        internal static string iec104errort1t2 {
            get {
                return ResourceManager.GetString("iec104errort1t2", resourceCulture);
            }
        }
        
        internal static string Iec104Protocol_ServerNameError_NameTaken {
            get {
                return ResourceManager.GetString("Iec104Protocol_ServerNameError_NameTaken", resourceCulture);
            }
        }
        
        internal static string Iec104S_AddClient {
            get {
                return ResourceManager.GetString("Iec104S_AddClient", resourceCulture);
            }
        }
        
        internal static string Iec104S_AddControlCommand {
            get {
                return ResourceManager.GetString("Iec104S_AddControlCommand", resourceCulture);
            }
        }
        
        internal static string Iec104S_AsduAddressSizeDesc {
            get {
                return ResourceManager.GetString("Iec104S_AsduAddressSizeDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_BaseAddressIsBusy {
            get {
                return ResourceManager.GetString("Iec104S_BaseAddressIsBusy", resourceCulture);
            }
        }
        
        internal static string Iec104S_BuffEventsDesc {
            get {
                return ResourceManager.GetString("Iec104S_BuffEventsDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_BusyPort {
            get {
                return ResourceManager.GetString("Iec104S_BusyPort", resourceCulture);
            }
        }
        
        internal static string Iec104S_ClientAddressDesc {
            get {
                return ResourceManager.GetString("Iec104S_ClientAddressDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_ClientPortDesc {
            get {
                return ResourceManager.GetString("Iec104S_ClientPortDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_ClientPropertyChanged {
            get {
                return ResourceManager.GetString("Iec104S_ClientPropertyChanged", resourceCulture);
            }
        }
        
        internal static string Iec104S_CommandNameChanged {
            get {
                return ResourceManager.GetString("Iec104S_CommandNameChanged", resourceCulture);
            }
        }
        
        internal static string Iec104S_Commands {
            get {
                return ResourceManager.GetString("Iec104S_Commands", resourceCulture);
            }
        }
        
        internal static string Iec104S_CtlModelChanged {
            get {
                return ResourceManager.GetString("Iec104S_CtlModelChanged", resourceCulture);
            }
        }
        
        internal static string Iec104S_DeleteClient {
            get {
                return ResourceManager.GetString("Iec104S_DeleteClient", resourceCulture);
            }
        }
        
        internal static string Iec104S_DeleteControlCommand {
            get {
                return ResourceManager.GetString("Iec104S_DeleteControlCommand", resourceCulture);
            }
        }
        
        internal static string Iec104S_DeleteManyControlCommands {
            get {
                return ResourceManager.GetString("Iec104S_DeleteManyControlCommands", resourceCulture);
            }
        }
        
        internal static string Iec104S_DoublePoint {
            get {
                return ResourceManager.GetString("Iec104S_DoublePoint", resourceCulture);
            }
        }
        
        internal static string Iec104S_Error_Format {
            get {
                return ResourceManager.GetString("Iec104S_Error_Format", resourceCulture);
            }
        }
        
        internal static string Iec104S_FieldSizeDesc {
            get {
                return ResourceManager.GetString("Iec104S_FieldSizeDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_GeneralAsduAddressDesc {
            get {
                return ResourceManager.GetString("Iec104S_GeneralAsduAddressDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_GeneralInteg {
            get {
                return ResourceManager.GetString("Iec104S_GeneralInteg", resourceCulture);
            }
        }
        
        internal static string Iec104S_GroupName {
            get {
                return ResourceManager.GetString("Iec104S_GroupName", resourceCulture);
            }
        }
        
        internal static string Iec104S_GroupPropertyChagned {
            get {
                return ResourceManager.GetString("Iec104S_GroupPropertyChagned", resourceCulture);
            }
        }
        
        internal static string Iec104S_GroupSurvey {
            get {
                return ResourceManager.GetString("Iec104S_GroupSurvey", resourceCulture);
            }
        }
        
        internal static string Iec104S_Iec103PrimarySignals {
            get {
                return ResourceManager.GetString("Iec104S_Iec103PrimarySignals", resourceCulture);
            }
        }
        
        internal static string Iec104S_Iec104ClientSignals {
            get {
                return ResourceManager.GetString("Iec104S_Iec104ClientSignals", resourceCulture);
            }
        }
        
        internal static string Iec104S_InGoose {
            get {
                return ResourceManager.GetString("Iec104S_InGoose", resourceCulture);
            }
        }
        
        internal static string Iec104S_IpFormatError {
            get {
                return ResourceManager.GetString("Iec104S_IpFormatError", resourceCulture);
            }
        }
        
        internal static string Iec104S_LocalPortDesc {
            get {
                return ResourceManager.GetString("Iec104S_LocalPortDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_ManageCommands {
            get {
                return ResourceManager.GetString("Iec104S_ManageCommands", resourceCulture);
            }
        }
        
        internal static string Iec104S_MaxApduDesc {
            get {
                return ResourceManager.GetString("Iec104S_MaxApduDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_NameCannotBeEmpty {
            get {
                return ResourceManager.GetString("Iec104S_NameCannotBeEmpty", resourceCulture);
            }
        }
        
        internal static string Iec104S_NameDesc {
            get {
                return ResourceManager.GetString("Iec104S_NameDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_NoFreeAddresses {
            get {
                return ResourceManager.GetString("Iec104S_NoFreeAddresses", resourceCulture);
            }
        }
        
        internal static string Iec104S_NotFindCtlModelInLzg {
            get {
                return ResourceManager.GetString("Iec104S_NotFindCtlModelInLzg", resourceCulture);
            }
        }
        
        internal static string Iec104S_NotFindVM {
            get {
                return ResourceManager.GetString("Iec104S_NotFindVM", resourceCulture);
            }
        }
        
        internal static string Iec104S_ObjInfoAddressSizeDesc {
            get {
                return ResourceManager.GetString("Iec104S_ObjInfoAddressSizeDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_AsduAddressSize {
            get {
                return ResourceManager.GetString("Iec104S_P_AsduAddressSize", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_BufferingEvents {
            get {
                return ResourceManager.GetString("Iec104S_P_BufferingEvents", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_ClientAddress {
            get {
                return ResourceManager.GetString("Iec104S_P_ClientAddress", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_ClientPort {
            get {
                return ResourceManager.GetString("Iec104S_P_ClientPort", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_FieldSize {
            get {
                return ResourceManager.GetString("Iec104S_P_FieldSize", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_GeneralAsduAddress {
            get {
                return ResourceManager.GetString("Iec104S_P_GeneralAsduAddress", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_LocalPort {
            get {
                return ResourceManager.GetString("Iec104S_P_LocalPort", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_MaxApduCount {
            get {
                return ResourceManager.GetString("Iec104S_P_MaxApduCount", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_Name {
            get {
                return ResourceManager.GetString("Iec104S_P_Name", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_ObjInfoAddrSize {
            get {
                return ResourceManager.GetString("Iec104S_P_ObjInfoAddrSize", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_SendAck {
            get {
                return ResourceManager.GetString("Iec104S_P_SendAck", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_SendingInterval {
            get {
                return ResourceManager.GetString("Iec104S_P_SendingInterval", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_SendOscill {
            get {
                return ResourceManager.GetString("Iec104S_P_SendOscill", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_T1 {
            get {
                return ResourceManager.GetString("Iec104S_P_T1", resourceCulture);
            }
        }
    }
}
