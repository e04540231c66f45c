namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {

        internal static string BlocksView2_Changing_the_inversion_of_the_state_signal_of_a_discrete_input {
            get {
                return ResourceManager.GetString("BlocksView2_Changing_the_inversion_of_the_state_signal_of_a_discrete_input", resourceCulture);
            }
        }
        
        internal static string BlocksView2_Changing_the_maximum_waiting_time_for_a_discrete_input {
            get {
                return ResourceManager.GetString("BlocksView2_Changing_the_maximum_waiting_time_for_a_discrete_input", resourceCulture);
            }
        }
        
        internal static string BlocksView2_Changing_the_name_of_a_module {
            get {
                return ResourceManager.GetString("BlocksView2_Changing_the_name_of_a_module", resourceCulture);
            }
        }
        
        internal static string BlocksView2_ClearBlockBits_Очистка_названий_битов_блока {
            get {
                return ResourceManager.GetString("BlocksView2_ClearBlockBits_Очистка_названий_битов_блока", resourceCulture);
            }
        }
        
        internal static string BlocksView2_Custom {
            get {
                return ResourceManager.GetString("BlocksView2_Custom", resourceCulture);
            }
        }
        
        internal static string BlocksView2_dataGrdVwBlockBits_CellValidating_Введено_неверное_значение_выдержки_времени_ {
            get {
                return ResourceManager.GetString("BlocksView2_dataGrdVwBlockBits_CellValidating_Введено_неверное_значение_выдержки_времени_", resourceCulture);
            }
        }
        
        internal static string BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating__Введите_верное_значение_ {
            get {
                return ResourceManager.GetString("BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating__Введите_верное_значение_", resourceCulture);
            }
        }
        
        internal static string BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating_Редактор_блоков {
            get {
                return ResourceManager.GetString("BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating_Редактор_блоков", resourceCulture);
            }
        }
        
        internal static string BlocksView2_Modules {
            get {
                return ResourceManager.GetString("BlocksView2_Modules", resourceCulture);
            }
        }
        
        internal static string BlocksView2_None {
            get {
                return ResourceManager.GetString("BlocksView2_None", resourceCulture);
            }
        }
        
        internal static string BlocksView2_ReleaseThresholdInputErrorMsg {
            get {
                return ResourceManager.GetString("BlocksView2_ReleaseThresholdInputErrorMsg", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_DeleteConfirm {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_DeleteConfirm", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_IndicationBlockCanNotRemoved {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_IndicationBlockCanNotRemoved", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_PowerBlockCanNotRemoved {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_PowerBlockCanNotRemoved", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_SVBlockCanNotRemoved {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_SVBlockCanNotRemoved", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_WaveFaultInputsOutputBlocksDeleteError {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_WaveFaultInputsOutputBlocksDeleteError", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_Невозможно_удалить_блок_питания {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_Невозможно_удалить_блок_питания", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_Невозможно_удалить_блок_синхронизации {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_Невозможно_удалить_блок_синхронизации", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_Обнаружены_связанные_цепи_телеметрии_или_входящие_аналоговые_GOOSE_для_удаляемого_блока__Удалить_блок__При_этом_буду_удалены_цепи_телеметрии_и_входящие_GOOSE_ {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_Обнаружены_связанные_цепи_телеметрии_или_входящие_аналоговые_GOOSE_для_удаляемого_блока__Удалить_блок__При_этом_буду_удалены_цепи_телеметрии_и_входящие_GOOSE_", resourceCulture);
            }
        }
        
        internal static string BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_ {
            get {
                return ResourceManager.GetString("BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_", resourceCulture);
            }
        }
        
        internal static string BlocksView2_SetCircuitsName_Execute {
            get {
                return ResourceManager.GetString("BlocksView2_SetCircuitsName_Execute", resourceCulture);
            }
        }
        
        internal static string BlocksView2_ThresholdInputErrorMsg {
            get {
                return ResourceManager.GetString("BlocksView2_ThresholdInputErrorMsg", resourceCulture);
            }
        }
        
        internal static string BlocksView2_UpdateCurrentBlockParametersView_SyncTimeParams {
            get {
                return ResourceManager.GetString("BlocksView2_UpdateCurrentBlockParametersView_SyncTimeParams", resourceCulture);
            }
        }
        
        internal static string BlocksView2_UpdateCurrentBlockParametersView_Параметры_каналов_АЦП {
            get {
                return ResourceManager.GetString("BlocksView2_UpdateCurrentBlockParametersView_Параметры_каналов_АЦП", resourceCulture);
            }
        }
        
        internal static string BlocksView2_UpdateCurrentBlockParametersView_Сигналы_блока {
            get {
                return ResourceManager.GetString("BlocksView2_UpdateCurrentBlockParametersView_Сигналы_блока", resourceCulture);
            }
        }
        
        internal static string BlockView2_ConsoleAddr {
            get {
                return ResourceManager.GetString("BlockView2_ConsoleAddr", resourceCulture);
            }
        }
        
        internal static string BlockView2_NoAddressRequired {
            get {
                return ResourceManager.GetString("BlockView2_NoAddressRequired", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Box {
            get {
                object obj = ResourceManager.GetObject("Box", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap broken_link {
            get {
                object obj = ResourceManager.GetObject("broken-link", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap broken_link1 {
            get {
                object obj = ResourceManager.GetObject("broken-link1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string BusyImosAddresses {
            get {
                return ResourceManager.GetString("BusyImosAddresses", resourceCulture);
            }
        }
        
        internal static string Button {
            get {
                return ResourceManager.GetString("Button", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CalcChain {
            get {
                object obj = ResourceManager.GetObject("CalcChain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CalcMeasureCount {
            get {
                return ResourceManager.GetString("CalcMeasureCount", resourceCulture);
            }
        }
        
        internal static string CalculatedChainParametersViewModel2_FunctionDescription___Вторая_цепь_приводится_к_номиналу_первой_ {
            get {
                return ResourceManager.GetString("CalculatedChainParametersViewModel2_FunctionDescription___Вторая_цепь_приводится_к_номиналу_первой_", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_AddCalculatedValue {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_AddCalculatedValue", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_AddSettingCalculatedValue {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_AddSettingCalculatedValue", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedMeasuringDeadBand_CreateCommand_Изменение_значения_db_вычисляемого_измерения {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedMeasuringDeadBand_CreateCommand_Изменение_значения_db_вычисляемого_измерения", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedMeasuringIsVisible_CreateCommand_ChanngingIsVisible {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedMeasuringIsVisible_CreateCommand_ChanngingIsVisible", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedMeasuringMaxValue_CreateCommand_Изменение_максимального_значения_вычисляемого_измерения {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedMeasuringMaxValue_CreateCommand_Изменение_максимального_значения_вычисляемого_измерения", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedMeasuringOscillography_CreateCommand_Изменение_значения_Осциллографирование {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedMeasuringOscillography_CreateCommand_Изменение_значения_Осциллографирование", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedMeasuringRegistration_CreateCommand_Изменение_значения_Регистрация {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedMeasuringRegistration_CreateCommand_Изменение_значения_Регистрация", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedValueFormula {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedValueFormula", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedValueName {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedValueName", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedValueOutputFormat {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedValueOutputFormat", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedValueSmoothCoeff {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedValueSmoothCoeff", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedValueUnit {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedValueUnit", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeCalculatedValueUnitMode {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeCalculatedValueUnitMode", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangeGenericDigitalFilter {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangeGenericDigitalFilter", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_ChangePushToFP {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_ChangePushToFP", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Description {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Description", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Down {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Down", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_EditInLAPNU {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_EditInLAPNU", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Maximum_value {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Maximum_value", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Minimum_value {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Minimum_value", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_MoveCalculatedValuesUp {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_MoveCalculatedValuesUp", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Name {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Name", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_RemoveCalculatedValues {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_RemoveCalculatedValues", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_RemoveSettingCalculatedValue {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_RemoveSettingCalculatedValue", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Unit_Of_Measurement {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Unit_Of_Measurement", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Up {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Up", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsCommands_Value {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsCommands_Value", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringSettingList_Count {
            get {
                return ResourceManager.GetString("CalculatedMeasuringSettingList_Count", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_4_5_0_3_IncorrectSimbolInName {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_4_5_0_3_IncorrectSimbolInName", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_4_5_0_3_ValidateFormula_IncorrectFormula {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_4_5_0_3_ValidateFormula_IncorrectFormula", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_Copy {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_Copy", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating__Позиция_в_строке__ {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating__Позиция_в_строке__", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number_in_range {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number_in_range", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Percentage_Deadband_Value_should_be_non_negative_floating_point_number {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Percentage_Deadband_Value_should_be_non-negative_floating_point_number", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_The_maximum_value_should_be_non_negative_floating_point_number {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_The_maximum_value_should_be_non-negative_floating_point_number", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Value_must_be_a_positive_real_number {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Value_must_be_a_positive_real_number", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Ошибка_в_формуле__ {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Ошибка_в_формуле__", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_DataBindingComplete_Ошибка_в_формуле___0__Позиция_в_строке___1_ {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_DataBindingComplete_Ошибка_в_формуле___0__Позиция_в_строке___1_", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsView_NameCalculatedValueExceedsLength {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsView_NameCalculatedValueExceedsLength", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsViewModel_ChangeCalculatedMeasuringOscillography_MaxCount {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsViewModel_ChangeCalculatedMeasuringOscillography_MaxCount", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsViewModel_ChangeCalculatedMeasuringParams_Изменение_параметра {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsViewModel_ChangeCalculatedMeasuringParams_Изменение_параметра", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringsViewModel_pu {
            get {
                return ResourceManager.GetString("CalculatedMeasuringsViewModel_pu", resourceCulture);
            }
        }
        
        internal static string CalculatedMeasuringValue_Значение_введено_неверно__Требуется_ввести_положительное_число_ {
            get {
                return ResourceManager.GetString("CalculatedMeasuringValue_Значение_введено_неверно__Требуется_ввести_положительное_число_", resourceCulture);
            }
        }
        
        internal static string CalculationBlock {
            get {
                return ResourceManager.GetString("CalculationBlock", resourceCulture);
            }
        }
        
        internal static string CalculationBlockEditor_OnlyOneOutElement {
            get {
                return ResourceManager.GetString("CalculationBlockEditor_OnlyOneOutElement", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string CannotDisableAllServiceInterfaces {
            get {
                return ResourceManager.GetString("CannotDisableAllServiceInterfaces", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Chain_Group {
            get {
                object obj = ResourceManager.GetObject("Chain_Group", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Chain_Real {
            get {
                object obj = ResourceManager.GetObject("Chain_Real", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ChainFunctionAbsentLzg {
            get {
                return ResourceManager.GetString("ChainFunctionAbsentLzg", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Chain_Telemetry {
            get {
                object obj = ResourceManager.GetObject("Chain_Telemetry", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_ChainMode_Ошибка_изменения_режима_цепи_ {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_ChainMode_Ошибка_изменения_режима_цепи_", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_ChainMode_Режим_цепи_не_может_быть_изменён_на_указанное_значение_Данная_цепь_привязана_к_защите__с_которой_не_совместим_выбранный_режим_ {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_ChainMode_Режим_цепи_не_может_быть_изменён_на_указанное_значение_Данная_цепь_привязана_к_защите__с_которой_не_совместим_выбранный_режим_", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_DeadbandValueTitle_Deadband___0_ {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_DeadbandValueTitle_Deadband___0_", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_DeadbandValueTitle_V {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_DeadbandValueTitle_V", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainModesTitles_Линейная {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainModesTitles_Линейная", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainModesTitles_Неопределённая {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainModesTitles_Неопределённая", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainModesTitles_Нулевая {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainModesTitles_Нулевая", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainModesTitles_Фазная {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainModesTitles_Фазная", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainTypesTitles_Виртуальная {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainTypesTitles_Виртуальная", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainTypesTitles_Вычисляемая {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainTypesTitles_Вычисляемая", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainTypesTitles_Прореживаемая {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainTypesTitles_Прореживаемая", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainTypesTitles_Реальная {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainTypesTitles_Реальная", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_m_ChainTypesTitles_Телеметрия {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_m_ChainTypesTitles_Телеметрия", resourceCulture);
            }
        }
        
        internal static string ChainGeneralParametersViewModel2_Nominal_Ошибка_изменения_номинала_цепи__0___номинал_приводимой_цепи_по_датчику_должен_быть_не_меньше_базовой_ {
            get {
                return ResourceManager.GetString("ChainGeneralParametersViewModel2_Nominal_Ошибка_изменения_номинала_цепи__0___номинал_приводимой_цепи_по_датчику_должен_быть_не_меньше_базовой_", resourceCulture);
            }
        }
        
        internal static string ChainPhaseAnalogInputListItem_TemplateName_Аналоговый_вход {
            get {
                return ResourceManager.GetString("ChainPhaseAnalogInputListItem_TemplateName_Аналоговый_вход", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Deadband {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Deadband", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Deadband__A {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Deadband__A", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Коэфф__трансформации {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Коэфф__трансформации", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Линейная {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Линейная", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Название_фазы_цепи {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Название_фазы_цепи", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Название_цепи {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Название_цепи", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Неопределённая {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Неопределённая", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Номинал {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Номинал", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Нулевая {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Нулевая", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Режим_цепи {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Режим_цепи", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Тип_цепи {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Тип_цепи", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChainsView2_Фазная {
            get {
                return ResourceManager.GetString("ChainsView2_ChainsView2_Фазная", resourceCulture);
            }
        }
        
        internal static string ChainsView2_ChangeRealChainAnalogInput_Изменение_аналоговых_выходов_цепи__0_ {
            get {
                return ResourceManager.GetString("ChainsView2_ChangeRealChainAnalogInput_Изменение_аналоговых_выходов_цепи__0_", resourceCulture);
            }
        }
        
        internal static string ChainsView2_CreateChainAdducedToNominal_Приведение_цепей_по_номиналу {
            get {
                return ResourceManager.GetString("ChainsView2_CreateChainAdducedToNominal_Приведение_цепей_по_номиналу", resourceCulture);
            }
        }
        
        internal static string ChainsView2_MaxControlSignalNameLengthExceed {
            get {
                return ResourceManager.GetString("ChainsView2_MaxControlSignalNameLengthExceed", resourceCulture);
            }
        }
        
        internal static string ChainsView2_NotAdmissibleSymbol {
            get {
                return ResourceManager.GetString("ChainsView2_NotAdmissibleSymbol", resourceCulture);
            }
        }
        
        internal static string ChainsView2_PropertyValueCellValidating_DeadbandAbsolute_Value_must_be_positive_number {
            get {
                return ResourceManager.GetString("ChainsView2_PropertyValueCellValidating_DeadbandAbsolute_Value_must_be_positive_number", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadband {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadband", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadbandAbsolute {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadbandAbsolute", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadbandAbsoluteOfChain {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadbandAbsoluteOfChain", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadbandOfChain {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidDeadbandOfChain", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidNominal {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidNominal", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidTransformationCoefficient {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidTransformationCoefficient", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_Имя_цепи_не_может_быть_пустым_ {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_Имя_цепи_не_может_быть_пустым_", resourceCulture);
            }
        }
        
        internal static string ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_Редактирование_параметров_цепи {
            get {
                return ResourceManager.GetString("ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_Редактирование_параметров_цепи", resourceCulture);
            }
        }
        
        internal static string ChainsView2_Step {
            get {
                return ResourceManager.GetString("ChainsView2_Step", resourceCulture);
            }
        }
    }
}
