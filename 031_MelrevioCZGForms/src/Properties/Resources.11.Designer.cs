namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        internal static string LogicView2_SyncVirtualBufferReadyBits_Элемент_битов_готовности_блоков_виртуальных_входов_успешно_синхронизирован_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncVirtualBufferReadyBits_Элемент_битов_готовности_блоков_виртуальных_входов_успешно_синхронизирован_", resourceCulture);
            }
        }
        
        internal static string LogicView2_TransmitterInterfaceSignals {
            get {
                return ResourceManager.GetString("LogicView2_TransmitterInterfaceSignals", resourceCulture);
            }
        }
        
        internal static string LogicView2_TransmitterSignals {
            get {
                return ResourceManager.GetString("LogicView2_TransmitterSignals", resourceCulture);
            }
        }
        
        internal static string LogicView2_TransmitterState {
            get {
                return ResourceManager.GetString("LogicView2_TransmitterState", resourceCulture);
            }
        }
        
        internal static string LogicView2_UpdateCzgImosPropertiesByLogicImos_Изменен_адрес_входа_матрицы_I_0__в_CZG {
            get {
                return ResourceManager.GetString("LogicView2_UpdateCzgImosPropertiesByLogicImos_Изменен_адрес_входа_матрицы_I_0__в_CZG", resourceCulture);
            }
        }
        
        internal static string LogicView2_UpdateLogicImosPropertiesByCzgImos_Коррекция_метки_входа_матрицы_I {
            get {
                return ResourceManager.GetString("LogicView2_UpdateLogicImosPropertiesByCzgImos_Коррекция_метки_входа_матрицы_I", resourceCulture);
            }
        }
        
        internal static string LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_имени_выхода_элемента__Ввод_вывод_ио {
            get {
                return ResourceManager.GetString("LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_имени_выхода_элемента__Ввод_вывод_ио", resourceCulture);
            }
        }
        
        internal static string LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_метки_выхода_элемента__Ввод_вывод_ио {
            get {
                return ResourceManager.GetString("LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_метки_выхода_элемента__Ввод_вывод_ио", resourceCulture);
            }
        }
        
        internal static string LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_номера_бита_выхода_элемента__Ввод_вывод_ио {
            get {
                return ResourceManager.GetString("LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_номера_бита_выхода_элемента__Ввод_вывод_ио", resourceCulture);
            }
        }
        
        internal static string LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_номера_выхода_элемента__Ввод_вывод_ио {
            get {
                return ResourceManager.GetString("LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_номера_выхода_элемента__Ввод_вывод_ио", resourceCulture);
            }
        }
        
        internal static string LogicView2_UpdateProtectElementFromCzgProtect_В_логике_изменилась_свойства_выхода__0__защиты__1_ {
            get {
                return ResourceManager.GetString("LogicView2_UpdateProtectElementFromCzgProtect_В_логике_изменилась_свойства_выхода__0__защиты__1_", resourceCulture);
            }
        }
        
        internal static string LogicViewCP_SlowLogicOutputAdded {
            get {
                return ResourceManager.GetString("LogicViewCP_SlowLogicOutputAdded", resourceCulture);
            }
        }
        
        internal static string LogicViewCP_SlowLogicOutputsDeleted {
            get {
                return ResourceManager.GetString("LogicViewCP_SlowLogicOutputsDeleted", resourceCulture);
            }
        }
        
        internal static string LogicViewCP_SyncOutputBuffer_Outputs {
            get {
                return ResourceManager.GetString("LogicViewCP_SyncOutputBuffer_Outputs", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize_____Максимально_допустимый_размер_логики__1__ {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize_____Максимально_допустимый_размер_логики__1__", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize_____Текущий_размер_логики__0__ {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize_____Текущий_размер_логики__0__", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize__Данная_логика_работать_не_будет__Обратитесь_к_разработчикам_ПО_ {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize__Данная_логика_работать_не_будет__Обратитесь_к_разработчикам_ПО_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize_Данный_проект_работать_не_будет__Обратитесь_к_разработчикам_ПО {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize_Данный_проект_работать_не_будет__Обратитесь_к_разработчикам_ПО", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize_Компиляция_логики {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize_Компиляция_логики", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize_Максимально_допустимый_суммарный_размер__1__ {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize_Максимально_допустимый_суммарный_размер__1__", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize_Превышение_допустимого_размера_логики__ {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize_Превышение_допустимого_размера_логики__", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_CheckLogicSize_Текущий_суммарный_размер_логики__вычисляемых_векторов_и_матрицы__0__ {
            get {
                return ResourceManager.GetString("LogicViewForm_CheckLogicSize_Текущий_суммарный_размер_логики__вычисляемых_векторов_и_матрицы__0__", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_ImportDtElement_В_логику_вставлена_выдержка_времени__0_ {
            get {
                return ResourceManager.GetString("LogicViewForm_ImportDtElement_В_логику_вставлена_выдержка_времени__0_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_ImportElementsFromCzg_Импортирование_данных_конфигурации_в_логику {
            get {
                return ResourceManager.GetString("LogicViewForm_ImportElementsFromCzg_Импортирование_данных_конфигурации_в_логику", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_LinkLogicMatrixInputsWithCzg_Вставлен_логический_элемент__Входы_матрицы_ {
            get {
                return ResourceManager.GetString("LogicViewForm_LinkLogicMatrixInputsWithCzg_Вставлен_логический_элемент__Входы_матрицы_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_LinkLogicMatrixInputsWithCzg_Из_логического_элемент__Входы_матрицы__удалены_лишние_входы {
            get {
                return ResourceManager.GetString("LogicViewForm_LinkLogicMatrixInputsWithCzg_Из_логического_элемент__Входы_матрицы__удалены_лишние_входы", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_OnElementRemoving_Нельзя_удалять_выдержки_времени_из_главной_схемы_Удалите_из_таблицы_выдержек_времени_ {
            get {
                return ResourceManager.GetString("LogicViewForm_OnElementRemoving_Нельзя_удалять_выдержки_времени_из_главной_схемы_Удалите_из_таблицы_выдержек_времени_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_OnLogicSchemeElementAdding_Нельзя_добавлять_выдержки_времени_в_главной_схеме_Добавьте_в_таблице_выдержек_времени_ {
            get {
                return ResourceManager.GetString("LogicViewForm_OnLogicSchemeElementAdding_Нельзя_добавлять_выдержки_времени_в_главной_схеме_Добавьте_в_таблице_выдержек_времени_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_ProtectList_ProtectAdded_Ошибка_добавления_защиты__0__в_логику__Нет_элемента_в_библиотеке_ {
            get {
                return ResourceManager.GetString("LogicViewForm_ProtectList_ProtectAdded_Ошибка_добавления_защиты__0__в_логику__Нет_элемента_в_библиотеке_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_ProtectList_ProtectAdded_Редактор_логики__Добавление_защиты_ {
            get {
                return ResourceManager.GetString("LogicViewForm_ProtectList_ProtectAdded_Редактор_логики__Добавление_защиты_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_ProtectList_ReactingBodyTypeChanged_Ошибка_изменения_типа_РО__в_библиотеке_не_найден_целевой_РО_ {
            get {
                return ResourceManager.GetString("LogicViewForm_ProtectList_ReactingBodyTypeChanged_Ошибка_изменения_типа_РО__в_библиотеке_не_найден_целевой_РО_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_RemoveDtsFormScheme_Выдержка_времени__0__была_удалена_из_главной_схемы_ {
            get {
                return ResourceManager.GetString("LogicViewForm_RemoveDtsFormScheme_Выдержка_времени__0__была_удалена_из_главной_схемы_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_RemoveDtsFormScheme_Выдержка_времени__0__подсхемы_элемента__1__была_переименована_в__2__ {
            get {
                return ResourceManager.GetString("LogicViewForm_RemoveDtsFormScheme_Выдержка_времени__0__подсхемы_элемента__1__была_переименована_в__2__", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_RestoreCzgLogicIntegrity_Синхронизация_конфигурации_и_логики {
            get {
                return ResourceManager.GetString("LogicViewForm_RestoreCzgLogicIntegrity_Синхронизация_конфигурации_и_логики", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncDTs_Синхронизация_выдержек_времени___ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncDTs_Синхронизация_выдержек_времени___", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncImos_In_the_scheme_of_logic_matrix_inputs_is_removed___0_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncImos_In_the_scheme_of_logic_matrix_inputs_is_removed___0_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncImos_Добавлен_вход_матрицы_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncImos_Добавлен_вход_матрицы_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncMatrixOutputs_Added_matrix_output___0__ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncMatrixOutputs_Added matrix output \"{0}\"", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncMatrixOutputs_Error_synchronizing_element__Matrix_outputs_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncMatrixOutputs_Error synchronizing element \"Matrix outputs\"", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncMatrixOutputs_Matrix_output___0___removed {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncMatrixOutputs_Matrix output \"{0}\" removed", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncPrcList_П {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncPrcList_П", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncPrcList_Синхронизация_приёмных_цепей___ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncPrcList_Синхронизация_приёмных_цепей___", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncPrcList_Скорректирована_приёмная_цепь__0_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncPrcList_Скорректирована_приёмная_цепь__0_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncProgramLinings_Синхронизация_программных_накладок {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncProgramLinings_Синхронизация_программных_накладок", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncProtects_В_логику_добавлена_защита_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncProtects_В_логику_добавлена_защита_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncProtects_Из_логики_удалена_защита_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncProtects_Из_логики_удалена_защита_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncProtects_Синхронизация_защит___ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncProtects_Синхронизация_защит___", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncProtectsInputOutput_Ошибка_синхронизации_логики_и_конфигурации__В_библиотеке_логики_не_найден_элемент_ввода_вывода_защит_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncProtectsInputOutput_Ошибка_синхронизации_логики_и_конфигурации__В_библиотеке_логики_не_найден_элемент_ввода_вывода_защит_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncProtectsInputOutput_Синхронизация_ввода_вывода_защит____ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncProtectsInputOutput_Синхронизация_ввода_вывода_защит____", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncResourceOfSwitchesElement_В_логике_удалён_пустой_буфер_ресурса_выключателей_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncResourceOfSwitchesElement_В_логике_удалён_пустой_буфер_ресурса_выключателей_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncResourceOfSwitchesElement_Ресурс_выключателей {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncResourceOfSwitchesElement_Ресурс_выключателей", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_SyncResourceOfSwitchesElement_Синхронизация_буфера_ресурса_переключателей_ {
            get {
                return ResourceManager.GetString("LogicViewForm_SyncResourceOfSwitchesElement_Синхронизация_буфера_ресурса_переключателей_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_UpdateLogicImosPropertiesByCzgImos_Скорректировано_имя_входа_матрицы_I {
            get {
                return ResourceManager.GetString("LogicViewForm_UpdateLogicImosPropertiesByCzgImos_Скорректировано_имя_входа_матрицы_I", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_UpdateLogicProtectInOutFromCzgProtect_ {
            get {
                return ResourceManager.GetString("LogicViewForm_UpdateLogicProtectInOutFromCzgProtect_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_UpdateLogicProtectInOutFromCzgProtect__ {
            get {
                return ResourceManager.GetString("LogicViewForm_UpdateLogicProtectInOutFromCzgProtect__", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_UpdateLogicProtectInOutFromCzgProtect___ {
            get {
                return ResourceManager.GetString("LogicViewForm_UpdateLogicProtectInOutFromCzgProtect___", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_UpdateLogicProtectInOutFromCzgProtect_1 {
            get {
                return ResourceManager.GetString("LogicViewForm_UpdateLogicProtectInOutFromCzgProtect_1", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_UpdateLogicSchemeProtectOfCzgProtect_Изменен_элемент_защиты_на_логической_схеме_для_защиты_ {
            get {
                return ResourceManager.GetString("LogicViewForm_UpdateLogicSchemeProtectOfCzgProtect_Изменен_элемент_защиты_на_логической_схеме_для_защиты_", resourceCulture);
            }
        }
        
        internal static string LogicViewForm_ViewName_Логика {
            get {
                return ResourceManager.GetString("LogicViewForm_ViewName_Логика", resourceCulture);
            }
        }
        
        internal static string LogicViewFP_SlowLogicOutputs {
            get {
                return ResourceManager.GetString("LogicViewFP_SlowLogicOutputs", resourceCulture);
            }
        }
        
        internal static string LogicViewFP_Title {
            get {
                return ResourceManager.GetString("LogicViewFP_Title", resourceCulture);
            }
        }
        
        internal static string MACMustBeUnique {
            get {
                return ResourceManager.GetString("MACMustBeUnique", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Magnifier2 {
            get {
                object obj = ResourceManager.GetObject("Magnifier2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ManufacterInfo {
            get {
                return ResourceManager.GetString("ManufacterInfo", resourceCulture);
            }
        }
        
        internal static string MatrixCommandsRemoveReceiverCommand {
            get {
                return ResourceManager.GetString("MatrixCommandsRemoveReceiverCommand", resourceCulture);
            }
        }
        
        internal static string MatrixCommandsRemoveUserCommand {
            get {
                return ResourceManager.GetString("MatrixCommandsRemoveUserCommand", resourceCulture);
            }
        }
        
        internal static string MatrixCommandsSetReceiverCommand {
            get {
                return ResourceManager.GetString("MatrixCommandsSetReceiverCommand", resourceCulture);
            }
        }
        
        internal static string MatrixCommandsSetUserCommand {
            get {
                return ResourceManager.GetString("MatrixCommandsSetUserCommand", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П1_Откл_ЗТ {
            get {
                return ResourceManager.GetString("MatrixInputs_П1_Откл_ЗТ", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П10_Откл {
            get {
                return ResourceManager.GetString("MatrixInputs_П10_Откл", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П11_Отсутств_U {
            get {
                return ResourceManager.GetString("MatrixInputs_П11_Отсутств_U", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П12_Авт_ШП {
            get {
                return ResourceManager.GetString("MatrixInputs_П12_Авт_ШП", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П13_Пруж_взвд {
            get {
                return ResourceManager.GetString("MatrixInputs_П13_Пруж_взвд", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П2_Откл_СУСВ {
            get {
                return ResourceManager.GetString("MatrixInputs_П2_Откл_СУСВ", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П3_Откл_ЗДЗ {
            get {
                return ResourceManager.GetString("MatrixInputs_П3_Откл_ЗДЗ", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П4_Откл_ДЗШ {
            get {
                return ResourceManager.GetString("MatrixInputs_П4_Откл_ДЗШ", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П5_Откл_УРОВ {
            get {
                return ResourceManager.GetString("MatrixInputs_П5_Откл_УРОВ", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П6_Контр_ТН {
            get {
                return ResourceManager.GetString("MatrixInputs_П6_Контр_ТН", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П7_ТУ {
            get {
                return ResourceManager.GetString("MatrixInputs_П7_ТУ", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П8_Синхр_вкл {
            get {
                return ResourceManager.GetString("MatrixInputs_П8_Синхр_вкл", resourceCulture);
            }
        }
        
        internal static string MatrixInputs_П9_Вкл_U {
            get {
                return ResourceManager.GetString("MatrixInputs_П9_Вкл_U", resourceCulture);
            }
        }
        
        internal static string MatrixView2_ReloadMatirxInputs_Изменение_назначения_сигналов {
            get {
                return ResourceManager.GetString("MatrixView2_ReloadMatirxInputs_Изменение_назначения_сигналов", resourceCulture);
            }
        }
        
        internal static string MatrixView2_ReloadMatirxInputs_Реле {
            get {
                return ResourceManager.GetString("MatrixView2_ReloadMatirxInputs_Реле", resourceCulture);
            }
        }
        
        internal static string MatrixView2_ReloadMatirxInputs_Фиксация {
            get {
                return ResourceManager.GetString("MatrixView2_ReloadMatirxInputs_Фиксация", resourceCulture);
            }
        }
        
        internal static string MaximumAllowableNumberOfAnalogInputs {
            get {
                return ResourceManager.GetString("MaximumAllowableNumberOfAnalogInputs", resourceCulture);
            }
        }
        
        internal static string MaxValue {
            get {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_antecedent {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_antecedent", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_averaging {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_averaging", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_Control_of_non_change_Δ_t1_s {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_Control_of_non_change_Δ_t1_s", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_Difference_between_sets__Δ__t2__s_ {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_Difference_between_sets__Δ__t2__s_", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_maximum_x_ {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_maximum_x_", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_median {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_median", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_Primary_processing_method {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_Primary_processing_method", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_Technological_range__Min__Max_ {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_Technological_range__Min__Max_", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_Time_interval_of_primary_processing_s {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_Time_interval_of_primary_processing_s", resourceCulture);
            }
        }
        
        internal static string MeasurementCycleSignalForm_Unit {
            get {
                return ResourceManager.GetString("MeasurementCycleSignalForm_Unit", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap merge {
            get {
                object obj = ResourceManager.GetObject("merge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MessageWarning_ResettingIncomingGooseMsgSettings {
            get {
                return ResourceManager.GetString("MessageWarning_ResettingIncomingGooseMsgSettings", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap mmsclient {
            get {
                object obj = ResourceManager.GetObject("mmsclient", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MMSClientSettingsForm_actImport_Execute_Файлы_SCL__ICD_IID_SSD_SCD_CID_SED____cid____icd___iid___ssd___scd___sed {
            get {
                return ResourceManager.GetString("MMSClientSettingsForm_actImport_Execute_Файлы_SCL__ICD_IID_SSD_SCD_CID_SED____cid____icd___iid___ssd___scd___sed", resourceCulture);
            }
        }
        
        internal static string MMSClientSettingsForm_ClearAllDatasets {
            get {
                return ResourceManager.GetString("MMSClientSettingsForm_ClearAllDatasets", resourceCulture);
            }
        }
        
        internal static string MMSClientSettingsForm_MaxClientCount {
            get {
                return ResourceManager.GetString("MMSClientSettingsForm_MaxClientCount", resourceCulture);
            }
        }
        
        internal static string MMSClientSettingsForm_Snapshot {
            get {
                return ResourceManager.GetString("MMSClientSettingsForm_Snapshot", resourceCulture);
            }
        }
        
        internal static string MMSClientSignalType {
            get {
                return ResourceManager.GetString("MMSClientSignalType", resourceCulture);
            }
        }
        
        internal static string MMSClientTreeBuilder_UnlinkedRCB {
            get {
                return ResourceManager.GetString("MMSClientTreeBuilder_UnlinkedRCB", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_AddDataSet {
            get {
                return ResourceManager.GetString("ModbusClientsView_AddDataSet", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_AddingQueryParameter {
            get {
                return ResourceManager.GetString("ModbusClientsView_AddingQueryParameter", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_AddRequest {
            get {
                return ResourceManager.GetString("ModbusClientsView_AddRequest", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_AddServer {
            get {
                return ResourceManager.GetString("ModbusClientsView_AddServer", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_dtGrdVwDataProperties_CellValidating_MultiplicatorMustBeInt {
            get {
                return ResourceManager.GetString("ModbusClientsView_dtGrdVwDataProperties_CellValidating_MultiplicatorMustBeInt", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_dtGrdVwDataProperties_CellValidating_OffsetMustBeInt {
            get {
                return ResourceManager.GetString("ModbusClientsView_dtGrdVwDataProperties_CellValidating_OffsetMustBeInt", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_Help {
            get {
                return ResourceManager.GetString("ModbusClientsView_Help", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_Help_4509 {
            get {
                return ResourceManager.GetString("ModbusClientsView_Help_4509", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_RemoveDataSet {
            get {
                return ResourceManager.GetString("ModbusClientsView_RemoveDataSet", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_RemoveQueryParameter {
            get {
                return ResourceManager.GetString("ModbusClientsView_RemoveQueryParameter", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_RemoveRequest {
            get {
                return ResourceManager.GetString("ModbusClientsView_RemoveRequest", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_RemoveServer {
            get {
                return ResourceManager.GetString("ModbusClientsView_RemoveServer", resourceCulture);
            }
        }
        
        internal static string ModbusClientsView_ToolStripMenuItemAddServer_Click_ {
            get {
                return ResourceManager.GetString("ModbusClientsView_ToolStripMenuItemAddServer_Click_", resourceCulture);
            }
        }
        
        internal static string ModbusClientsViewDataSetString {
            get {
                return ResourceManager.GetString("ModbusClientsViewDataSetString", resourceCulture);
            }
        }
        
        internal static string ModbusClientsViewMultiply {
            get {
                return ResourceManager.GetString("ModbusClientsViewMultiply", resourceCulture);
            }
        }
        
        internal static string ModbusClientsViewOffset {
            get {
                return ResourceManager.GetString("ModbusClientsViewOffset", resourceCulture);
            }
        }
        
        internal static string ModbusClientsViewRequestFunctionString {
            get {
                return ResourceManager.GetString("ModbusClientsViewRequestFunctionString", resourceCulture);
            }
        }
        
        internal static string ModbusClientsViewServersString {
            get {
                return ResourceManager.GetString("ModbusClientsViewServersString", resourceCulture);
            }
        }
        
        internal static string ModbusClientsViewTextFor0 {
            get {
                return ResourceManager.GetString("ModbusClientsViewTextFor0", resourceCulture);
            }
        }
        
        internal static string ModbusClientsViewTextFor1 {
            get {
                return ResourceManager.GetString("ModbusClientsViewTextFor1", resourceCulture);
            }
        }
        
        internal static string ModeTimeBeforeAccident {
            get {
                return ResourceManager.GetString("ModeTimeBeforeAccident", resourceCulture);
            }
        }
        
        internal static string NameDelivery {
            get {
                return ResourceManager.GetString("NameDelivery", resourceCulture);
            }
        }
        
        internal static string NameMustBeUnique {
            get {
                return ResourceManager.GetString("NameMustBeUnique", resourceCulture);
            }
        }
        
        internal static string NetMaskFormatError {
            get {
                return ResourceManager.GetString("NetMaskFormatError", resourceCulture);
            }
        }
        
        internal static string NetMaskValueError {
            get {
                return ResourceManager.GetString("NetMaskValueError", resourceCulture);
            }
        }
        
        internal static string NetworkAddressFirstOctetZero {
            get {
                return ResourceManager.GetString("NetworkAddressFirstOctetZero", resourceCulture);
            }
        }
        
        internal static string NetworkAddressFormatError {
            get {
                return ResourceManager.GetString("NetworkAddressFormatError", resourceCulture);
            }
        }
        
        internal static string NetworkAddressInvalidSizeOctetError {
            get {
                return ResourceManager.GetString("NetworkAddressInvalidSizeOctetError", resourceCulture);
            }
        }
        
        internal static string NetworkInterfaceChangeSv {
            get {
                return ResourceManager.GetString("NetworkInterfaceChangeSv", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlock_comboBoxEthernetPortsMode_SelectedIndexChanged_Изменение_режима {
            get {
                return ResourceManager.GetString("NetworkSensorBlock_comboBoxEthernetPortsMode_SelectedIndexChanged_Изменение_режима", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlock_numericCurrentScaleFactror_ValueChanged_Изменение_токового_множителя {
            get {
                return ResourceManager.GetString("NetworkSensorBlock_numericCurrentScaleFactror_ValueChanged_Изменение_токового_множителя", resourceCulture);
            }
        }
        
        internal static string NetworkSensorBlock_numericVoltageScaleFactror_ValueChanged_Изменение_множителя_напряжения {
            get {
                return ResourceManager.GetString("NetworkSensorBlock_numericVoltageScaleFactror_ValueChanged_Изменение_множителя_напряжения", resourceCulture);
            }
        }
    }
}
