namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        internal static string SCycleSignalFormBase_install_1 {
            get {
                return ResourceManager.GetString("SCycleSignalFormBase_install_1", resourceCulture);
            }
        }
        
        internal static string SCycleSignalFormBase_Invalid_signal {
            get {
                return ResourceManager.GetString("SCycleSignalFormBase_Invalid_signal", resourceCulture);
            }
        }
        
        internal static string SCycleSignalFormBase_Manual_input_signal {
            get {
                return ResourceManager.GetString("SCycleSignalFormBase_Manual_input_signal", resourceCulture);
            }
        }
        
        internal static string SCycleSignalFormBase_No {
            get {
                return ResourceManager.GetString("SCycleSignalFormBase_No", resourceCulture);
            }
        }
        
        internal static string SCycleSignalFormBase_none {
            get {
                return ResourceManager.GetString("SCycleSignalFormBase_none", resourceCulture);
            }
        }
        
        internal static string SCycleSignalFormBase_Signs_of_quality {
            get {
                return ResourceManager.GetString("SCycleSignalFormBase_Signs_of_quality", resourceCulture);
            }
        }
        
        internal static string SdcExtensionFilter {
            get {
                return ResourceManager.GetString("SdcExtensionFilter", resourceCulture);
            }
        }
        
        internal static string SelectSignal {
            get {
                return ResourceManager.GetString("SelectSignal", resourceCulture);
            }
        }
        
        internal static string SensorAdcChannelsParametersEditor_ChangePreciseAdcChannelCoeff_Изменение_коэффициента_точного_канала_АЦП {
            get {
                return ResourceManager.GetString("SensorAdcChannelsParametersEditor_ChangePreciseAdcChannelCoeff_Изменение_коэффициента_точного_канала_АЦП", resourceCulture);
            }
        }
        
        internal static string SensorAdcChannelsParametersEditor_ChangePreciseAdcChannelZeroOffset_Изменение_смещения_нуля_точного_канала_АЦП {
            get {
                return ResourceManager.GetString("SensorAdcChannelsParametersEditor_ChangePreciseAdcChannelZeroOffset_Изменение_смещения_нуля_точного_канала_АЦП", resourceCulture);
            }
        }
        
        internal static string SensorAdcChannelsParametersEditor_ChangeRoughAdcChannelCoeff_Изменение_коэффициента_грубого_канала_АЦП {
            get {
                return ResourceManager.GetString("SensorAdcChannelsParametersEditor_ChangeRoughAdcChannelCoeff_Изменение_коэффициента_грубого_канала_АЦП", resourceCulture);
            }
        }
        
        internal static string SensorAdcChannelsParametersEditor_ChangeRoughAdcChannelZeroOffset_Изменение_смещения_нуля_грубого_канала_АЦП {
            get {
                return ResourceManager.GetString("SensorAdcChannelsParametersEditor_ChangeRoughAdcChannelZeroOffset_Изменение_смещения_нуля_грубого_канала_АЦП", resourceCulture);
            }
        }
        
        internal static string SensorAdcChannelsParametersEditor_dataGridView_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_число_в_диапазоне_0__1_ {
            get {
                return ResourceManager.GetString("SensorAdcChannelsParametersEditor_dataGridView_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_число_в_диапазоне_0__1_", resourceCulture);
            }
        }
        
        internal static string SensorAdcChannelsParametersEditor_dataGridView_CellValidating_Редактирование_каналов_АЦП {
            get {
                return ResourceManager.GetString("SensorAdcChannelsParametersEditor_dataGridView_CellValidating_Редактирование_каналов_АЦП", resourceCulture);
            }
        }
        
        internal static string SensorAdcChannelsParametersEditor_dtGrdVwZeroOffset_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_целое_число_ {
            get {
                return ResourceManager.GetString("SensorAdcChannelsParametersEditor_dtGrdVwZeroOffset_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_целое_число_", resourceCulture);
            }
        }
        
        internal static string ServerNumb {
            get {
                return ResourceManager.GetString("ServerNumb", resourceCulture);
            }
        }
        
        internal static string ServiceFunctionsParamsChanging {
            get {
                return ResourceManager.GetString("ServiceFunctionsParamsChanging", resourceCulture);
            }
        }
        
        internal static string SetpointPutOperation {
            get {
                return ResourceManager.GetString("SetpointPutOperation", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap setting {
            get {
                object obj = ResourceManager.GetObject("setting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SettingCommand_DoSettingsActiveGeneral {
            get {
                return ResourceManager.GetString("SettingCommand_DoSettingsActiveGeneral", resourceCulture);
            }
        }
        
        internal static string SettingCommand_DoSettingsIndividual {
            get {
                return ResourceManager.GetString("SettingCommand_DoSettingsIndividual", resourceCulture);
            }
        }
        
        internal static string SettingGroupsParamDialog_DoSettingsGeneral {
            get {
                return ResourceManager.GetString("SettingGroupsParamDialog_DoSettingsGeneral", resourceCulture);
            }
        }
        
        internal static string SettingGroupsParamDialog_DoSettingsIndividual {
            get {
                return ResourceManager.GetString("SettingGroupsParamDialog_DoSettingsIndividual", resourceCulture);
            }
        }
        
        internal static string SettingGroupsParamDialog_SettingsGeneral {
            get {
                return ResourceManager.GetString("SettingGroupsParamDialog_SettingsGeneral", resourceCulture);
            }
        }
        
        internal static string SettingMustBeInRange {
            get {
                return ResourceManager.GetString("SettingMustBeInRange", resourceCulture);
            }
        }
        
        internal static string SettingNotIncludedBeInNewRange {
            get {
                return ResourceManager.GetString("SettingNotIncludedBeInNewRange", resourceCulture);
            }
        }
        
        internal static string SettingsForAllGroupsChangedToCommon {
            get {
                return ResourceManager.GetString("SettingsForAllGroupsChangedToCommon", resourceCulture);
            }
        }
        
        internal static string SettingsValueCopyingError {
            get {
                return ResourceManager.GetString("SettingsValueCopyingError", resourceCulture);
            }
        }
        
        internal static string SettingsValuesCopiedSuccesfuly {
            get {
                return ResourceManager.GetString("SettingsValuesCopiedSuccesfuly", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap shape_group {
            get {
                object obj = ResourceManager.GetObject("shape_group", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ShIzmZa {
            get {
                object obj = ResourceManager.GetObject("ShIzmZa", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ShkafDigitalInputPresenter_Title__нет_ {
            get {
                return ResourceManager.GetString("ShkafDigitalInputPresenter_Title__нет_", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalInputsView_AddShkafDigitalInput_Добавление_входы_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalInputsView_AddShkafDigitalInput_Добавление_входы_шкафа", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalInputsView_ChangeShkafInputInputTerminal_Изменение_входной_клеммы_входа_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalInputsView_ChangeShkafInputInputTerminal_Изменение_входной_клеммы_входа_шкафа", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalInputsView_ChangeShkafInputName_Изменение_имени_входа_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalInputsView_ChangeShkafInputName_Изменение_имени_входа_шкафа", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalInputsView_ChangeShkafInputOutputTerminal_Изменение_выходной_клеммы_входа_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalInputsView_ChangeShkafInputOutputTerminal_Изменение_выходной_клеммы_входа_шкафа", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalInputsView_RemoveShkafDigitalInputs_Удаление_входов_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalInputsView_RemoveShkafDigitalInputs_Удаление_входов_шкафа", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalOutputsView_dtGrdVwBlockCircuits_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_целое_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("ShkafDigitalOutputsView_dtGrdVwBlockCircuits_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_целое_неотрицательное_число_", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalOutputsView_dtGrdVwBlockCircuits_CellValidating_Клеммники_блоков {
            get {
                return ResourceManager.GetString("ShkafDigitalOutputsView_dtGrdVwBlockCircuits_CellValidating_Клеммники_блоков", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalOutputsView_ImportShkafDigitalOutputsFromShkafInputsTable_Импорт_цифровых_выходов_шкафа__клеммников__из_таблицы_входов_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalOutputsView_ImportShkafDigitalOutputsFromShkafInputsTable_Импорт_цифровых_выходов_шкафа__клеммников__из_таблицы_входов_шкафа", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalOutputsView_InsertShkafDigitalOutput_Добавление_цифрового_выхода_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalOutputsView_InsertShkafDigitalOutput_Добавление_цифрового_выхода_шкафа", resourceCulture);
            }
        }
        
        internal static string ShkafDigitalOutputsView_RemoveShkafDigitalOutputs_Удаление_цифровых_выходов_шкафа {
            get {
                return ResourceManager.GetString("ShkafDigitalOutputsView_RemoveShkafDigitalOutputs_Удаление_цифровых_выходов_шкафа", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Абсолюты {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Абсолюты", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Вторичные_значения {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Вторичные_значения", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Единица_измер__модуля_вектора {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Единица_измер__модуля_вектора", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Единица_измер__тока {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Единица_измер__тока", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Коэфф__сглаживания {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Коэфф__сглаживания", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Название {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Название", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Номиналы {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Номиналы", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Первичные_значения {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Первичные_значения", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Текст_на_LCD {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Текст_на_LCD", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_dtGrdCallIzmProperties_CellValidating_Неверно_введено_значение_коэффициента_сглаживания__Введите_вещественное_число_ {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_dtGrdCallIzmProperties_CellValidating_Неверно_введено_значение_коэффициента_сглаживания__Введите_вещественное_число_", resourceCulture);
            }
        }
        
        internal static string ShKeyIzmZaForm_dtGrdCallIzmProperties_CellValidating_Редактор_шкафных_измерений {
            get {
                return ResourceManager.GetString("ShKeyIzmZaForm_dtGrdCallIzmProperties_CellValidating_Редактор_шкафных_измерений", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap signal {
            get {
                object obj = ResourceManager.GetObject("signal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap signal1 {
            get {
                object obj = ResourceManager.GetObject("signal1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap signal2 {
            get {
                object obj = ResourceManager.GetObject("signal2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap signal3 {
            get {
                object obj = ResourceManager.GetObject("signal3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SignalAttach {
            get {
                return ResourceManager.GetString("SignalAttach", resourceCulture);
            }
        }
        
        internal static string SignalFilter {
            get {
                return ResourceManager.GetString("SignalFilter", resourceCulture);
            }
        }
        
        internal static string SignalGenerationViewModel_Changing_the_signal_generation {
            get {
                return ResourceManager.GetString("SignalGenerationViewModel_Changing_the_signal_generation", resourceCulture);
            }
        }
        
        internal static string SignalsNumber {
            get {
                return ResourceManager.GetString("SignalsNumber", resourceCulture);
            }
        }
        
        internal static string SignalSourceDialog_CalcMeas {
            get {
                return ResourceManager.GetString("SignalSourceDialog_CalcMeas", resourceCulture);
            }
        }
        
        internal static string SignalSourceDialog_EmptyNodeCount {
            get {
                return ResourceManager.GetString("SignalSourceDialog_EmptyNodeCount", resourceCulture);
            }
        }
        
        internal static string SignalSourceDialog_Input_goose {
            get {
                return ResourceManager.GetString("SignalSourceDialog_Input_goose", resourceCulture);
            }
        }
        
        internal static string SignalSourceDialog_QualityGoose {
            get {
                return ResourceManager.GetString("SignalSourceDialog_QualityGoose", resourceCulture);
            }
        }
        
        internal static string SignalSourceDialog_SwitchControl {
            get {
                return ResourceManager.GetString("SignalSourceDialog_SwitchControl", resourceCulture);
            }
        }
        
        internal static string SignalSourceDialog_ValidityGoose {
            get {
                return ResourceManager.GetString("SignalSourceDialog_ValidityGoose", resourceCulture);
            }
        }
        
        internal static string SignalTypeAnalogInputs {
            get {
                return ResourceManager.GetString("SignalTypeAnalogInputs", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_CalculatedValues {
            get {
                return ResourceManager.GetString("SignalTypeDialog_CalculatedValues", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_FastLogic {
            get {
                return ResourceManager.GetString("SignalTypeDialog_FastLogic", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_GOOSE {
            get {
                return ResourceManager.GetString("SignalTypeDialog_GOOSE", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_Keyboard {
            get {
                return ResourceManager.GetString("SignalTypeDialog_Keyboard", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_MMS {
            get {
                return ResourceManager.GetString("SignalTypeDialog_MMS", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_MnemonicScheme {
            get {
                return ResourceManager.GetString("SignalTypeDialog_MnemonicScheme", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_Modbus {
            get {
                return ResourceManager.GetString("SignalTypeDialog_Modbus", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_SelectAll {
            get {
                return ResourceManager.GetString("SignalTypeDialog_SelectAll", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_Settlement_cycle {
            get {
                return ResourceManager.GetString("SignalTypeDialog_Settlement_cycle", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialog_SystemServiceSignals {
            get {
                return ResourceManager.GetString("SignalTypeDialog_SystemServiceSignals", resourceCulture);
            }
        }
        
        internal static string SignalTypeDialogDesigner_SignalFilter {
            get {
                return ResourceManager.GetString("SignalTypeDialogDesigner_SignalFilter", resourceCulture);
            }
        }
        
        internal static string SizeOfOscillographySlice {
            get {
                return ResourceManager.GetString("SizeOfOscillographySlice", resourceCulture);
            }
        }
        
        internal static string SlowLogicAddSignal {
            get {
                return ResourceManager.GetString("SlowLogicAddSignal", resourceCulture);
            }
        }
        
        internal static string SlowLogicAutoLink {
            get {
                return ResourceManager.GetString("SlowLogicAutoLink", resourceCulture);
            }
        }
        
        internal static string SlowLogicChange {
            get {
                return ResourceManager.GetString("SlowLogicChange", resourceCulture);
            }
        }
        
        internal static string SlowLogicDataType {
            get {
                return ResourceManager.GetString("SlowLogicDataType", resourceCulture);
            }
        }
        
        internal static string SlowLogicDescription {
            get {
                return ResourceManager.GetString("SlowLogicDescription", resourceCulture);
            }
        }
        
        internal static string SlowLogicEditingAddress {
            get {
                return ResourceManager.GetString("SlowLogicEditingAddress", resourceCulture);
            }
        }
        
        internal static string SlowLogicEditingDesc {
            get {
                return ResourceManager.GetString("SlowLogicEditingDesc", resourceCulture);
            }
        }
        
        internal static string SlowLogicEditingTableInputs {
            get {
                return ResourceManager.GetString("SlowLogicEditingTableInputs", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputBool {
            get {
                return ResourceManager.GetString("SlowLogicInputBool", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputDP {
            get {
                return ResourceManager.GetString("SlowLogicInputDP", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputFloat {
            get {
                return ResourceManager.GetString("SlowLogicInputFloat", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputs {
            get {
                return ResourceManager.GetString("SlowLogicInputs", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputSchemeError {
            get {
                return ResourceManager.GetString("SlowLogicInputSchemeError", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputsForm_Oscillography {
            get {
                return ResourceManager.GetString("SlowLogicInputsForm_Oscillography", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputsFormSignal {
            get {
                return ResourceManager.GetString("SlowLogicInputsFormSignal", resourceCulture);
            }
        }
        
        internal static string SlowLogicInputWithSameAddress {
            get {
                return ResourceManager.GetString("SlowLogicInputWithSameAddress", resourceCulture);
            }
        }
        
        internal static string SlowLogicMoveSignal {
            get {
                return ResourceManager.GetString("SlowLogicMoveSignal", resourceCulture);
            }
        }
        
        internal static string SlowLogicNumber {
            get {
                return ResourceManager.GetString("SlowLogicNumber", resourceCulture);
            }
        }
        
        internal static string SlowLogicOutputs {
            get {
                return ResourceManager.GetString("SlowLogicOutputs", resourceCulture);
            }
        }
        
        internal static string SlowLogicPeriodChanging {
            get {
                return ResourceManager.GetString("SlowLogicPeriodChanging", resourceCulture);
            }
        }
        
        internal static string SlowLogicRemove {
            get {
                return ResourceManager.GetString("SlowLogicRemove", resourceCulture);
            }
        }
        
        internal static string SlowLogicSource {
            get {
                return ResourceManager.GetString("SlowLogicSource", resourceCulture);
            }
        }
        
        internal static string SlowLogicTitle {
            get {
                return ResourceManager.GetString("SlowLogicTitle", resourceCulture);
            }
        }
        
        internal static string SlowLogigSendToFP {
            get {
                return ResourceManager.GetString("SlowLogigSendToFP", resourceCulture);
            }
        }
        
        internal static string SmoothCoeff {
            get {
                return ResourceManager.GetString("SmoothCoeff", resourceCulture);
            }
        }
        
        internal static string SmoothRough {
            get {
                return ResourceManager.GetString("SmoothRough", resourceCulture);
            }
        }
        
        internal static string SmvMACControl_textBox1_Validating_Длина_идентификатора_потока_должны_быть_от_10_до_34_ {
            get {
                return ResourceManager.GetString("SmvMACControl_textBox1_Validating_Длина_идентификатора_потока_должны_быть_от_10_до_34_", resourceCulture);
            }
        }
        
        internal static string SmvMACControl_textBox2_Validating_Длина_MAC_адреса_должна_находиться_в_диапазоне_от_12_до_17_символов_ {
            get {
                return ResourceManager.GetString("SmvMACControl_textBox2_Validating_Длина_MAC_адреса_должна_находиться_в_диапазоне_от_12_до_17_символов_", resourceCulture);
            }
        }
        
        internal static string SmvSensorBlockView_UpdateView_Поток__0_ {
            get {
                return ResourceManager.GetString("SmvSensorBlockView_UpdateView_Поток__0_", resourceCulture);
            }
        }
        
        internal static string SmvSensorBlockView_UpdateView_разрешение_виртуального_блока {
            get {
                return ResourceManager.GetString("SmvSensorBlockView_UpdateView_разрешение_виртуального_блока", resourceCulture);
            }
        }
        
        internal static string SpecSymbolTable_SpecSymbolButton_Click__0__в_буфере_обмена_ {
            get {
                return ResourceManager.GetString("SpecSymbolTable_SpecSymbolButton_Click__0__в_буфере_обмена_", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap split {
            get {
                object obj = ResourceManager.GetObject("split", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SsfSignalType {
            get {
                return ResourceManager.GetString("SsfSignalType", resourceCulture);
            }
        }
        
        internal static string StartProcess_SybenorLocator_Error {
            get {
                return ResourceManager.GetString("StartProcess_SybenorLocator_Error", resourceCulture);
            }
        }
        
        internal static string StartSignalStatusOff {
            get {
                return ResourceManager.GetString("StartSignalStatusOff", resourceCulture);
            }
        }
        
        internal static string StartSignalStatusOn {
            get {
                return ResourceManager.GetString("StartSignalStatusOn", resourceCulture);
            }
        }
        
        internal static string StartTrafficRecording {
            get {
                return ResourceManager.GetString("StartTrafficRecording", resourceCulture);
            }
        }
        
        internal static string StartUpask {
            get {
                return ResourceManager.GetString("StartUpask", resourceCulture);
            }
        }
        
        internal static string SubElEnIndustry {
            get {
                return ResourceManager.GetString("SubElEnIndustry", resourceCulture);
            }
        }
        
        internal static string SubSystemLogicViewForm_ViewName_Подсхема_логики {
            get {
                return ResourceManager.GetString("SubSystemLogicViewForm_ViewName_Подсхема_логики", resourceCulture);
            }
        }
        
        internal static string SVBlockView_SvIdContainEnglishCharactersAndNumbers {
            get {
                return ResourceManager.GetString("SVBlockView_SvIdContainEnglishCharactersAndNumbers", resourceCulture);
            }
        }
        
        internal static string SVBlockViewAddASDU {
            get {
                return ResourceManager.GetString("SVBlockViewAddASDU", resourceCulture);
            }
        }
        
        internal static string SVBlockViewASDUDataSetTypeChange {
            get {
                return ResourceManager.GetString("SVBlockViewASDUDataSetTypeChange", resourceCulture);
            }
        }
        
        internal static string SVBlockViewEditASDU {
            get {
                return ResourceManager.GetString("SVBlockViewEditASDU", resourceCulture);
            }
        }
        
        internal static string SVBlockViewMacAddressEditCmd {
            get {
                return ResourceManager.GetString("SVBlockViewMacAddressEditCmd", resourceCulture);
            }
        }
        
        internal static string SVIDMustBeUnique {
            get {
                return ResourceManager.GetString("SVIDMustBeUnique", resourceCulture);
            }
        }
        
        internal static string SVIDParamsEmpty {
            get {
                return ResourceManager.GetString("SVIDParamsEmpty", resourceCulture);
            }
        }
        
        internal static string SVIDParamsMustContainOnlyDigitsAndLatinSymbols {
            get {
                return ResourceManager.GetString("SVIDParamsMustContainOnlyDigitsAndLatinSymbols", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Switch_add {
            get {
                object obj = ResourceManager.GetObject("Switch_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Switch_add_3x {
            get {
                object obj = ResourceManager.GetObject("Switch_add_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SwitchControlEditing {
            get {
                return ResourceManager.GetString("SwitchControlEditing", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm__SWIncomingSignalMap {
            get {
                return ResourceManager.GetString("SwitchControlForm__SWIncomingSignalMap", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_BlockOfVirtualInputs {
            get {
                return ResourceManager.GetString("SwitchControlForm_BlockOfVirtualInputs", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_ChangeSwitchResourceType {
            get {
                return ResourceManager.GetString("SwitchControlForm_ChangeSwitchResourceType", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_ChangingCurrentSwitch {
            get {
                return ResourceManager.GetString("SwitchControlForm_ChangingCurrentSwitch", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_ChangingPermissionDisplaySwitch {
            get {
                return ResourceManager.GetString("SwitchControlForm_ChangingPermissionDisplaySwitch", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_ChangingStatusImplementation {
            get {
                return ResourceManager.GetString("SwitchControlForm_ChangingStatusImplementation", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_Common {
            get {
                return ResourceManager.GetString("SwitchControlForm_Common", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_Earthing_switch_ {
            get {
                return ResourceManager.GetString("SwitchControlForm_Earthing_switch.", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_InGooseDPS {
            get {
                return ResourceManager.GetString("SwitchControlForm_InGooseDPS", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_InitializeView_LoadBreak {
            get {
                return ResourceManager.GetString("SwitchControlForm_InitializeView_LoadBreak", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_InitializeView_Other {
            get {
                return ResourceManager.GetString("SwitchControlForm_InitializeView_Other", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_InitializeView_Switch {
            get {
                return ResourceManager.GetString("SwitchControlForm_InitializeView_Switch", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_ManagementPermission {
            get {
                return ResourceManager.GetString("SwitchControlForm_ManagementPermission", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_Per_phase {
            get {
                return ResourceManager.GetString("SwitchControlForm_Per_phase", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_Position_signaling {
            get {
                return ResourceManager.GetString("SwitchControlForm_Position_signaling", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_reserve {
            get {
                return ResourceManager.GetString("SwitchControlForm_reserve", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_SCSourceChanging {
            get {
                return ResourceManager.GetString("SwitchControlForm_SCSourceChanging", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_SubstitutionSign {
            get {
                return ResourceManager.GetString("SwitchControlForm_SubstitutionSign", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_SubType0 {
            get {
                return ResourceManager.GetString("SwitchControlForm_SubType0", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_SubType1 {
            get {
                return ResourceManager.GetString("SwitchControlForm_SubType1", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_SubType2 {
            get {
                return ResourceManager.GetString("SwitchControlForm_SubType2", resourceCulture);
            }
        }
        
        internal static string SwitchControlForm_tscbLocalControl_SelectedIndexChanged {
            get {
                return ResourceManager.GetString("SwitchControlForm_tscbLocalControl_SelectedIndexChanged", resourceCulture);
            }
        }
        
        internal static string SwitchControlModel_SwitchControlName_switchNameExists_ {
            get {
                return ResourceManager.GetString("SwitchControlModel_SwitchControlName_switchNameExists_", resourceCulture);
            }
        }
        
        internal static string SwitchControlMoving {
            get {
                return ResourceManager.GetString("SwitchControlMoving", resourceCulture);
            }
        }
        
        internal static string SwitchOperationDegreeEditor_ChangeSwitchPhaseOperationDegree_Изменение_значения__0__й_ступени_срабатывания_фазы__1__переключателя__2_ {
            get {
                return ResourceManager.GetString("SwitchOperationDegreeEditor_ChangeSwitchPhaseOperationDegree_Изменение_значения__0__й_ступени_срабатывания_фазы__1__переключателя__2_", resourceCulture);
            }
        }
        
        internal static string SwitchOperationDegreeEditor_dataGridView1_CellValidating_RangeError {
            get {
                return ResourceManager.GetString("SwitchOperationDegreeEditor_dataGridView1_CellValidating_RangeError", resourceCulture);
            }
        }
    }
}
