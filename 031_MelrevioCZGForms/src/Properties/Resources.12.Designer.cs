namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        internal static string NetworkSensorBlock_textBoxMacAdress_TextChanged_Изменение_MAC_адреса {
            get {
                return ResourceManager.GetString("NetworkSensorBlock_textBoxMacAdress_TextChanged_Изменение_MAC_адреса", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlock_textBoxMacAdress_Validating_Значение_должно_состоять_из_12_символов_в_HEX_формате {
            get {
                return ResourceManager.GetString("NetworkSensorBlock_textBoxMacAdress_Validating_Значение_должно_состоять_из_12_символов_в_HEX_формате", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlock_textBoxMacAdress_Validating_Неверное_значение {
            get {
                return ResourceManager.GetString("NetworkSensorBlock_textBoxMacAdress_Validating_Неверное_значение", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlock_textBoxSMV_ID_TextChanged_Изменение_идентификатора {
            get {
                return ResourceManager.GetString("NetworkSensorBlock_textBoxSMV_ID_TextChanged_Изменение_идентификатора", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlockStream_checkBoxEnabled_CheckedChanged_Изменение_разрешения_потока___ {
            get {
                return ResourceManager.GetString("NetworkSensorBlockStream_checkBoxEnabled_CheckedChanged_Изменение_разрешения_потока___", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlockStream_comboBoxMeasureType_SelectedIndexChanged_Изменение_типа_аналоговых_данных___ {
            get {
                return ResourceManager.GetString("NetworkSensorBlockStream_comboBoxMeasureType_SelectedIndexChanged_Изменение_типа_аналоговых_данных___", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlockStream_comboBoxSVID_SelectedIndexChanged_Изменение_SVID___ {
            get {
                return ResourceManager.GetString("NetworkSensorBlockStream_comboBoxSVID_SelectedIndexChanged_Изменение_SVID___", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlockStream_numericScaleFactor_ValueChanged_Изменение_множителя___ {
            get {
                return ResourceManager.GetString("NetworkSensorBlockStream_numericScaleFactor_ValueChanged_Изменение_множителя___", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlockStream_textBoxMacAdress_Validated_Изменение_MAC_адреса {
            get {
                return ResourceManager.GetString("NetworkSensorBlockStream_textBoxMacAdress_Validated_Изменение_MAC_адреса", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlockStream_textBoxMacAdress_Validating_Задан_неверный_MAC_адрес_ {
            get {
                return ResourceManager.GetString("NetworkSensorBlockStream_textBoxMacAdress_Validating_Задан_неверный_MAC_адрес_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_btnRealAddChain_Click_Добавлен_реальный_вектор__0___1_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_btnRealAddChain_Click_Добавлен_реальный_вектор__0___1_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_btnRealAddChain_Click_Добавлена_реальная_цепь__0___1_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_btnRealAddChain_Click_Добавлена_реальная_цепь__0___1_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_btnRealAddChain_Click_Добавление_реальных_цепей {
            get {
                return ResourceManager.GetString("NewRealChainForm_btnRealAddChain_Click_Добавление_реальных_цепей", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_btnRealAddChain_Click_Ошибка_добавления_реальных_цепей__нет_свободных_каналов_АЦП_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_btnRealAddChain_Click_Ошибка_добавления_реальных_цепей__нет_свободных_каналов_АЦП_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_cmbBxSensor_Validated_Выберите_датчик_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_cmbBxSensor_Validated_Выберите_датчик_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_GetADCBlockTitle_АЦП__0_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_GetADCBlockTitle_АЦП__0_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_LogErrorAndNotifyUser_Ошибка_Добавление_реальных_цепей_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_LogErrorAndNotifyUser_Ошибка_Добавление_реальных_цепей_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_txtBxChainName_Validated_Введите_наименование_цепи_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_txtBxChainName_Validated_Введите_наименование_цепи_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_UpdateAdcBlockList_Отсутствуют_блоки_АЦП_с_необходимым_количеством_свободных_каналов_ {
            get {
                return ResourceManager.GetString("NewRealChainForm_UpdateAdcBlockList_Отсутствуют_блоки_АЦП_с_необходимым_количеством_свободных_каналов_", resourceCulture);
            }
        }
        
        internal static string NewRealChainForm_UpdateSensorList_Отсутствуют_датчики {
            get {
                return ResourceManager.GetString("NewRealChainForm_UpdateSensorList_Отсутствуют_датчики", resourceCulture);
            }
        }
        
        internal static string OcsParameterChanging {
            get {
                return ResourceManager.GetString("OcsParameterChanging", resourceCulture);
            }
        }
        
        internal static string OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_CZG_generator_Редактор_цепей_отключения_ {
            get {
                return ResourceManager.GetString("OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_CZG_generator_Редактор_цепей_отключения_", resourceCulture);
            }
        }
        
        internal static string OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Введенное_значение_уже_используется_другой_цепью_отключения__Пожалуйста__введите_правильное_значение_ {
            get {
                return ResourceManager.GetString("OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Введенное_значение_уже_используется_другой_цепью_отключения__Пожалуйста__введите_правильное_значение_", resourceCulture);
            }
        }
        
        internal static string OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Введенное_имя_уже_используется_другим_элементом_логики_ {
            get {
                return ResourceManager.GetString("OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Введенное_имя_уже_используется_другим_элементом_логики_", resourceCulture);
            }
        }
        
        internal static string OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Значение_метки_цепи_отключения_не_м_б__пустым__Пожалуйста__введите_правильное_значение_ {
            get {
                return ResourceManager.GetString("OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Значение_метки_цепи_отключения_не_м_б__пустым__Пожалуйста__введите_правильное_значение_", resourceCulture);
            }
        }
        
        internal static string OffCircuitsEditor_UpdateCurrentBlockView__нет_ {
            get {
                return ResourceManager.GetString("OffCircuitsEditor_UpdateCurrentBlockView__нет_", resourceCulture);
            }
        }
        
        internal static string OffMatrixEditing {
            get {
                return ResourceManager.GetString("OffMatrixEditing", resourceCulture);
            }
        }
        
        internal static string OffMatrixEditor {
            get {
                return ResourceManager.GetString("OffMatrixEditor", resourceCulture);
            }
        }
        
        internal static string OffMatrixView2_ApplyValueToAllGroups {
            get {
                return ResourceManager.GetString("OffMatrixView2_ApplyValueToAllGroups", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        internal static string OpeningFileError {
            get {
                return ResourceManager.GetString("OpeningFileError", resourceCulture);
            }
        }
        
        internal static string OperationalControlSettingsGroups {
            get {
                return ResourceManager.GetString("OperationalControlSettingsGroups", resourceCulture);
            }
        }
        
        internal static string OperationalControlSettingsNoGroup {
            get {
                return ResourceManager.GetString("OperationalControlSettingsNoGroup", resourceCulture);
            }
        }
        
        internal static string OscGroupName {
            get {
                return ResourceManager.GetString("OscGroupName", resourceCulture);
            }
        }
        
        internal static string OscillDownStart {
            get {
                return ResourceManager.GetString("OscillDownStart", resourceCulture);
            }
        }
        
        internal static string OscillFrontStart {
            get {
                return ResourceManager.GetString("OscillFrontStart", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ChangeOscillgramsCount_Изменение_количества_осциллограмм {
            get {
                return ResourceManager.GetString("OscillographyView2_ChangeOscillgramsCount_Изменение_количества_осциллограмм", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ChangeOscillographyMaximumCrashTime_Изменение_максимального_времени_аварии {
            get {
                return ResourceManager.GetString("OscillographyView2_ChangeOscillographyMaximumCrashTime_Изменение_максимального_времени_аварии", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ChangeOscillographyTimeAfterCrash_Changing_time_after_accident {
            get {
                return ResourceManager.GetString("OscillographyView2_ChangeOscillographyTimeAfterCrash_Changing_time_after_accident", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ChangeOscillographyTimeAfterCrash_Изменение_времени_после_аварии {
            get {
                return ResourceManager.GetString("OscillographyView2_ChangeOscillographyTimeAfterCrash_Изменение_времени_после_аварии", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ChangeOscillographyTimeBeforCrash_Change_time_before_accident {
            get {
                return ResourceManager.GetString("OscillographyView2_ChangeOscillographyTimeBeforCrash_Change_time_before_accident", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ChangeOscillographyTimeBeforCrash_Изменение_времени_предаварии {
            get {
                return ResourceManager.GetString("OscillographyView2_ChangeOscillographyTimeBeforCrash_Изменение_времени_предаварии", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ChangeOverwrittngOscillogramsAvailability_Изменение_разрешения_перезаписи_осциллограмм {
            get {
                return ResourceManager.GetString("OscillographyView2_ChangeOverwrittngOscillogramsAvailability_Изменение_разрешения_перезаписи_" +
                        "осциллограмм", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ControlSignalNameChanging {
            get {
                return ResourceManager.GetString("OscillographyView2_ControlSignalNameChanging", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_ {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating__ {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating__", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_1 {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_1", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_IntegerAndInRange {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_IntegerAndInRange", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Permissible_Value_Exceeded {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Permissible_Value_Exceeded", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Введенное_значение_имеет_нев" +
                        "ерный_формат__Введите_неотрицательное_число_", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Превышено_допустимое_значение {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Превышено_допустимое_значени" +
                        "е", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Редактирование_параметров_осциллографирования {
            get {
                return ResourceManager.GetString("OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Редактирование_параметров_ос" +
                        "циллографирования", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_Install {
            get {
                return ResourceManager.GetString("OscillographyView2_Install", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_InstallAll {
            get {
                return ResourceManager.GetString("OscillographyView2_InstallAll", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Время_после_аварии__с {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Время_после_аварии__с", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Время_предаварии__с {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Время_предаварии__с", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Количество_осциллограмм {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Количество_осциллограмм", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Макс__длительность_осциллограммы__с {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Макс__длительность_осциллограммы__с", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Макс__кол_во_осциллограмм {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Макс__кол_во_осциллограмм", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Максимальное_время_аварии__с {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Максимальное_время_аварии__с", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Перезапись_осциллограмм_разрешена {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Перезапись_осциллограмм_разрешена", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_OscillographyParametersTitles_Упаковка_дискретных_сигналов {
            get {
                return ResourceManager.GetString("OscillographyView2_m_OscillographyParametersTitles_Упаковка_дискретных_сигналов", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_SignalsColumnsTitles_OscillEnabled {
            get {
                return ResourceManager.GetString("OscillographyView2_m_SignalsColumnsTitles_OscillEnabled", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_SignalsColumnsTitles_Осциллографирование {
            get {
                return ResourceManager.GetString("OscillographyView2_m_SignalsColumnsTitles_Осциллографирование", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_SignalsColumnsTitles_Пуск_осциллографирования {
            get {
                return ResourceManager.GetString("OscillographyView2_m_SignalsColumnsTitles_Пуск_осциллографирования", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_SignalsColumnsTitles_Разрешение_пуска_осциллографа {
            get {
                return ResourceManager.GetString("OscillographyView2_m_SignalsColumnsTitles_Разрешение_пуска_осциллографа", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_SignalsGroupsTitles_Входы_матрицы {
            get {
                return ResourceManager.GetString("OscillographyView2_m_SignalsGroupsTitles_Входы_матрицы", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_SignalsGroupsTitles_Вычисляемые_измерения {
            get {
                return ResourceManager.GetString("OscillographyView2_m_SignalsGroupsTitles_Вычисляемые_измерения", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_m_SignalsGroupsTitles_Цепи {
            get {
                return ResourceManager.GetString("OscillographyView2_m_SignalsGroupsTitles_Цепи", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_OscillographyView2_ {
            get {
                return ResourceManager.GetString("OscillographyView2_OscillographyView2_", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_OscillographyView2_Количество_осциллограмм_не_должно_превышать_данное_значение_ {
            get {
                return ResourceManager.GetString("OscillographyView2_OscillographyView2_Количество_осциллограмм_не_должно_превышать_данное_знач" +
                        "ение_", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_OscillParamsChanging {
            get {
                return ResourceManager.GetString("OscillographyView2_OscillParamsChanging", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_Reset {
            get {
                return ResourceManager.GetString("OscillographyView2_Reset", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_ResetAll {
            get {
                return ResourceManager.GetString("OscillographyView2_ResetAll", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_SlowLogicInputs {
            get {
                return ResourceManager.GetString("OscillographyView2_SlowLogicInputs", resourceCulture);
            }
        }
        
        internal static string OscillographyView2_SlowLogicOutputs {
            get {
                return ResourceManager.GetString("OscillographyView2_SlowLogicOutputs", resourceCulture);
            }
        }
        
        internal static string OscillView_ValueCannotBeGreaterMaximum {
            get {
                return ResourceManager.GetString("OscillView_ValueCannotBeGreaterMaximum", resourceCulture);
            }
        }
        
        internal static string OutputMatrixEditing {
            get {
                return ResourceManager.GetString("OutputMatrixEditing", resourceCulture);
            }
        }
        
        internal static string Param_Port1_приоритет {
            get {
                return ResourceManager.GetString("Param_Port1_приоритет", resourceCulture);
            }
        }
        
        internal static string Parameter_Value_Changing {
            get {
                return ResourceManager.GetString("Parameter_Value_Changing", resourceCulture);
            }
        }
        
        internal static string PathSybenorLocator {
            get {
                return ResourceManager.GetString("PathSybenorLocator", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap pencils {
            get {
                object obj = ResourceManager.GetObject("pencils", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap phase_add {
            get {
                object obj = ResourceManager.GetObject("phase_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PhysicalValueSignals {
            get {
                return ResourceManager.GetString("PhysicalValueSignals", resourceCulture);
            }
        }
        
        internal static string PositiveInt32FormatErrorMessage {
            get {
                return ResourceManager.GetString("PositiveInt32FormatErrorMessage", resourceCulture);
            }
        }
        
        internal static string PPSRedundancyModule {
            get {
                return ResourceManager.GetString("PPSRedundancyModule", resourceCulture);
            }
        }
        
        internal static string PrefaultTimeMustBeMoreModeTimeBeforeAccident {
            get {
                return ResourceManager.GetString("PrefaultTimeMustBeMoreModeTimeBeforeAccident", resourceCulture);
            }
        }
        
        internal static string PresetDIForm_Editing_DWx_Templates {
            get {
                return ResourceManager.GetString("PresetDIForm_Editing_DWx_Templates", resourceCulture);
            }
        }
        
        internal static string PresetDIForm_Name_must_be_unique {
            get {
                return ResourceManager.GetString("PresetDIForm_Name_must_be_unique", resourceCulture);
            }
        }
        
        internal static string PresetDIForm_TemplateN {
            get {
                return ResourceManager.GetString("PresetDIForm_TemplateN", resourceCulture);
            }
        }
        
        internal static string PresetDIForm_UsedTemplatesError {
            get {
                return ResourceManager.GetString("PresetDIForm_UsedTemplatesError", resourceCulture);
            }
        }
        
        internal static string PresetDIForm_Value_cannot_be_empty {
            get {
                return ResourceManager.GetString("PresetDIForm_Value_cannot_be_empty", resourceCulture);
            }
        }
        
        internal static string ProgramLiningsForm_ChangeProgramLiningFullName_Изменение_полного_имени_программной_накладки__0_ {
            get {
                return ResourceManager.GetString("ProgramLiningsForm_ChangeProgramLiningFullName_Изменение_полного_имени_программной_накладки__" +
                        "0_", resourceCulture);
            }
        }
        
        internal static string ProgramLiningsForm_ChangeProgramLiningsCount_Изменение_количества_программных_накладок {
            get {
                return ResourceManager.GetString("ProgramLiningsForm_ChangeProgramLiningsCount_Изменение_количества_программных_накладок", resourceCulture);
            }
        }
        
        internal static string ProgramLiningsForm_ChangeProgramLiningValue_Изменение_значения_программной_накладки__0_ {
            get {
                return ResourceManager.GetString("ProgramLiningsForm_ChangeProgramLiningValue_Изменение_значения_программной_накладки__0_", resourceCulture);
            }
        }
        
        internal static string ProgramLiningsForm_ProgramLiningsForm_Программные_накладки {
            get {
                return ResourceManager.GetString("ProgramLiningsForm_ProgramLiningsForm_Программные_накладки", resourceCulture);
            }
        }
        
        internal static string ProgrammedInputsParameterEditing {
            get {
                return ResourceManager.GetString("ProgrammedInputsParameterEditing", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Protect_New {
            get {
                object obj = ResourceManager.GetObject("Protect_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProtectCalledFunctionResultsView_ChangeProtectCalledFunctionsResultOscillography_Изменение_осциллографирования_расчётного_значения_защиты___0___ {
            get {
                return ResourceManager.GetString("ProtectCalledFunctionResultsView_ChangeProtectCalledFunctionsResultOscillography_Изменение_ос" +
                        "циллографирования_расчётного_значения_защиты___0___", resourceCulture);
            }
        }
        
        internal static string ProtectCalledFunctionResultsView_ProtectCalledFunctionResultsView_Расчётные_параметры_защиты {
            get {
                return ResourceManager.GetString("ProtectCalledFunctionResultsView_ProtectCalledFunctionResultsView_Расчётные_параметры_защиты", resourceCulture);
            }
        }
        
        internal static string ProtectInputsControl_ChangeCurrentProtectInputBinding_Изменение_привязки__1__го_входа_защиты__0_ {
            get {
                return ResourceManager.GetString("ProtectInputsControl_ChangeCurrentProtectInputBinding_Изменение_привязки__1__го_входа_защиты_" +
                        "_0_", resourceCulture);
            }
        }
        
        internal static string ProtectInputsControl_ChangeCurrentProtectInputPhaseUsing_Изменение_использования_фаз_привязки__0__го_входа_защиты__1_ {
            get {
                return ResourceManager.GetString("ProtectInputsControl_ChangeCurrentProtectInputPhaseUsing_Изменение_использования_фаз_привязки" +
                        "__0__го_входа_защиты__1_", resourceCulture);
            }
        }
        
        internal static string ProtectInputsControl_GetVectorTitle__нет_ {
            get {
                return ResourceManager.GetString("ProtectInputsControl_GetVectorTitle__нет_", resourceCulture);
            }
        }
        
        internal static string ProtectInputsControl_UpdateView_Аналоговый_вход {
            get {
                return ResourceManager.GetString("ProtectInputsControl_UpdateView_Аналоговый_вход", resourceCulture);
            }
        }
        
        internal static string ProtectInputsControl_UpdateView_Напряжен__вход {
            get {
                return ResourceManager.GetString("ProtectInputsControl_UpdateView_Напряжен__вход", resourceCulture);
            }
        }
        
        internal static string ProtectInputsControl_UpdateView_Сопротивлен__вход {
            get {
                return ResourceManager.GetString("ProtectInputsControl_UpdateView_Сопротивлен__вход", resourceCulture);
            }
        }
        
        internal static string ProtectInputsControl_UpdateView_Токовый_вход {
            get {
                return ResourceManager.GetString("ProtectInputsControl_UpdateView_Токовый_вход", resourceCulture);
            }
        }
        
        internal static string ProtectInternalCircuitsResultsView_ChangeProtectInternalCircuitResultOscillography {
            get {
                return ResourceManager.GetString("ProtectInternalCircuitsResultsView_ChangeProtectInternalCircuitResultOscillography", resourceCulture);
            }
        }
        
        internal static string ProtectInternalCircuitsResultsView_TitleText {
            get {
                return ResourceManager.GetString("ProtectInternalCircuitsResultsView_TitleText", resourceCulture);
            }
        }
        
        internal static string ProtectionGroupForm_toolStripButtonAdd_Click_Группа_0_ {
            get {
                return ResourceManager.GetString("ProtectionGroupForm_toolStripButtonAdd_Click_Группа_0_", resourceCulture);
            }
        }
        
        internal static string ProtectionGroupNoneString {
            get {
                return ResourceManager.GetString("ProtectionGroupNoneString", resourceCulture);
            }
        }
        
        internal static string ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Время__в_тактах_DSP_ {
            get {
                return ResourceManager.GetString("ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Время__в_тактах_DSP_", resourceCulture);
            }
        }
        
        internal static string ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Выборки__0__23_ {
            get {
                return ResourceManager.GetString("ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Выборки__0__23_", resourceCulture);
            }
        }
        
        internal static string ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Распределение_времени_DSP_по_выборкам {
            get {
                return ResourceManager.GetString("ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Распределение_времени_DSP_по_выбор" +
                        "кам", resourceCulture);
            }
        }
        
        internal static string ProtectSignalType {
            get {
                return ResourceManager.GetString("ProtectSignalType", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_AddProtect_IncorrectProtectForFrequency {
            get {
                return ResourceManager.GetString("ProtectsView2_AddProtect_IncorrectProtectForFrequency", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_AddProtect_Добавление_защиты__0_ {
            get {
                return ResourceManager.GetString("ProtectsView2_AddProtect_Добавление_защиты__0_", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeCurrentProtectSamples_Изменение_выборок_защиты__0_ {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeCurrentProtectSamples_Изменение_выборок_защиты__0_", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectDescription_Изменение_описания_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectDescription_Изменение_описания_защиты", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectDiscreteSignalBinding_Изменение_привязки_дискретного_входа_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectDiscreteSignalBinding_Изменение_привязки_дискретного_входа_защиты", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectGroup_Изменение_принадлежности_к_группе_защит {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectGroup_Изменение_принадлежности_к_группе_защит", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectInputBinding_Изменение_привязки_аналогового_входа_защиты_ {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectInputBinding_Изменение_привязки_аналогового_входа_защиты_", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectName_Изменение_имени_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectName_Изменение_имени_защиты", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectOutputUsing_Изменение_использования_выхода {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectOutputUsing_Изменение_использования_выхода", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectSettingDescription_Изменение_описания_уставки_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectSettingDescription_Изменение_описания_уставки_защиты", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectSettingDiapasonUniqueness_Изменение_состояния_уникальности_уставки_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectSettingDiapasonUniqueness_Изменение_состояния_уникальности_уставки_" +
                        "защиты", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectSettingMaximum_Изменение_максимума_уставки_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectSettingMaximum_Изменение_максимума_уставки_защиты", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectSettingMinimum_Изменение_минимума_уставки_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectSettingMinimum_Изменение_минимума_уставки_защиты", resourceCulture);
            }
        }
        
        internal static string ProtectsView2_ChangeProtectSettingUnitMode_Изменение_типа_единицы_измерения_уставки_защиты {
            get {
                return ResourceManager.GetString("ProtectsView2_ChangeProtectSettingUnitMode_Изменение_типа_единицы_измерения_уставки_защиты", resourceCulture);
            }
        }
    }
}
