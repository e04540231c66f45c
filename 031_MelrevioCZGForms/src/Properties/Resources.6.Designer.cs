namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {

        internal static string CzgControlSourceModeECU1 {
            get {
                return ResourceManager.GetString("CzgControlSourceModeECU1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По входам МОС.
        /// </summary>
        internal static string CzgControlSourceModeImos {
            get {
                return ResourceManager.GetString("CzgControlSourceModeImos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определено.
        /// </summary>
        internal static string CzgControlSourceModeUndefined {
            get {
                return ResourceManager.GetString("CzgControlSourceModeUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл фона мнемосхемы был успешно сохранён .
        /// </summary>
        internal static string CzgDocument2_SaveMnemoSchemeBackground_Файл_фона_мнемосхемы_был_успешно_сохранён_ {
            get {
                return ResourceManager.GetString("CzgDocument2_SaveMnemoSchemeBackground_Файл_фона_мнемосхемы_был_успешно_сохранён_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл фона мнемосхемы не был сохранён, т.к. тип проекта не ARH.
        /// </summary>
        internal static string CzgDocument2_SaveMnemoSchemeBackground_Файл_фона_мнемосхемы_не_был_сохранён__т_к__тип_проекта_не_ARH_ {
            get {
                return ResourceManager.GetString("CzgDocument2_SaveMnemoSchemeBackground_Файл_фона_мнемосхемы_не_был_сохранён__т_к__тип_проекта_не_ARH_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проект АРМ защит не загружен, загрузите проект АРМ защит и повторите операцию..
        /// </summary>
        internal static string CzgDocument2_SaveUserImages_Error {
            get {
                return ResourceManager.GetString("CzgDocument2_SaveUserImages_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно сохранить конфигурацию, т.к. элемент &apos;{0}&apos; связан с картинкой (GroupNumer = {1}, ImageNumer = {2}), отсутствующей в списке картинок сопротивления..
        /// </summary>
        internal static string CzgDocument2_SaveUserImagesElement_MissingImageError {
            get {
                return ResourceManager.GetString("CzgDocument2_SaveUserImagesElement_MissingImageError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнена команда &quot;{0}&quot;.
        /// </summary>
        internal static string CzgDocumentBase_CommandLog_CommandExecuted_Выполнена_команда___0___ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_CommandLog_CommandExecuted_Выполнена_команда___0___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнена ранее отменённая команда &quot;{0}&quot;.
        /// </summary>
        internal static string CzgDocumentBase_CommandLog_CommandRedone_Выполнена_ранее_отменённая_команда___0___ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_CommandLog_CommandRedone_Выполнена_ранее_отменённая_команда___0___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменена команда &quot;{0}&quot;.
        /// </summary>
        internal static string CzgDocumentBase_CommandLog_CommandUndone_Отменена_команда___0___ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_CommandLog_CommandUndone_Отменена_команда___0___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно загрузить библиотеку логики, загрузка отменена..
        /// </summary>
        internal static string CzgDocumentBase_LoadLogic_LibraryNotFound {
            get {
                return ResourceManager.GetString("CzgDocumentBase_LoadLogic_LibraryNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загружен файл логики {0}.
        /// </summary>
        internal static string CzgDocumentBase_LoadLogic_Загружен_файл_логики_ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_LoadLogic_Загружен_файл_логики_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загружена библиотека логики {0}.
        /// </summary>
        internal static string CzgDocumentBase_LoadLogic_Загружена_библиотека_логики_ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_LoadLogic_Загружена_библиотека_логики_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Схема логики не была загружена, т.к. она использует зарезервированный в системе сигнал &quot;{0}&quot;..
        /// </summary>
        internal static string CzgDocumentBase_LogicUsesReservedSignal {
            get {
                return ResourceManager.GetString("CzgDocumentBase_LogicUsesReservedSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создан файл конфигурации {0}.
        /// </summary>
        internal static string CzgDocumentBase_New_Создан_файл_конфигурации {
            get {
                return ResourceManager.GetString("CzgDocumentBase_New_Создан_файл_конфигурации", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыт файл конфигурации {0}.
        /// </summary>
        internal static string CzgDocumentBase_OpenWithUpgrading_Открыт_файл_конфигурации {
            get {
                return ResourceManager.GetString("CzgDocumentBase_OpenWithUpgrading_Открыт_файл_конфигурации", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неправильный формат файла .
        /// </summary>
        internal static string CzgDocumentBase_RemoveWrongComplexLines_Error {
            get {
                return ResourceManager.GetString("CzgDocumentBase_RemoveWrongComplexLines_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} ({1}).
        /// </summary>
        internal static string CzgDocumentBase_ReserveName {
            get {
                return ResourceManager.GetString("CzgDocumentBase_ReserveName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось найти схему логики, для которой загружен файл конфигурации. Укажите файл схемы логики вручную..
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_Could_not_find_schema_logic_file {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_Could_not_find_schema_logic_file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении файла фона мнемосхемы..
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_MnemoSavingError {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_MnemoSavingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении файла &quot;{0}&quot;. Не указан проект АРМ. Повторите сохранение еще раз..
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_MnemoSavingErrorExceptionMsg {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_MnemoSavingErrorExceptionMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл &quot;{0}&quot; не был сохранен, поскольку была отменена операция данного Windows на неавторизованный запуск программы..
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_MnemoUnauthorizedError {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_MnemoUnauthorizedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логика не скомпилирована из-за ошибок!.
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_Логика_не_скомпилирована_из_за_ошибок_ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_Логика_не_скомпилирована_из_за_ошибок_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логика успешно скомпилирована!.
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_Логика_успешно_скомпилирована_ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_Логика_успешно_скомпилирована_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Схема логики сохранена в файле &quot;{0}&quot;.
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_Схема_логики_сохранена_в_файле__0__ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_Схема_логики_сохранена_в_файле__0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл конфигурации сохранен.
        /// </summary>
        internal static string CzgDocumentBase_SaveAs_Файл_конфигурации_сохранен_ {
            get {
                return ResourceManager.GetString("CzgDocumentBase_SaveAs_Файл_конфигурации_сохранен_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Синхронизация логики с конфигурацией.
        /// </summary>
        internal static string CZGDocumentOperationDescription_ConfigAndLogicSync {
            get {
                return ResourceManager.GetString("CZGDocumentOperationDescription_ConfigAndLogicSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет создание файла конфигурации.
        /// </summary>
        internal static string CZGDocumentOperationDescription_CZGConfigCreating {
            get {
                return ResourceManager.GetString("CZGDocumentOperationDescription_CZGConfigCreating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка файла конфигурации.
        /// </summary>
        internal static string CZGDocumentOperationDescription_CZGConfigOpening {
            get {
                return ResourceManager.GetString("CZGDocumentOperationDescription_CZGConfigOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инициализация документа.
        /// </summary>
        internal static string CZGDocumentOperationDescription_DocumentInitializating {
            get {
                return ResourceManager.GetString("CZGDocumentOperationDescription_DocumentInitializating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка файла логики.
        /// </summary>
        internal static string CZGDocumentOperationDescription_LogicFileOpening {
            get {
                return ResourceManager.GetString("CZGDocumentOperationDescription_LogicFileOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка библиотеки входящих в редактор логики модулей.
        /// </summary>
        internal static string CZGDocumentOperationDescription_LogicLibraryOpening {
            get {
                return ResourceManager.GetString("CZGDocumentOperationDescription_LogicLibraryOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при импорте данных из таблицы входов шкафа.
        /// </summary>
        internal static string CzgDocumentViewBase_ImportShkafInputsTable_Ошибка_при_импорте_данных_из_таблицы_входов_шкафа_ {
            get {
                return ResourceManager.GetString("CzgDocumentViewBase_ImportShkafInputsTable_Ошибка_при_импорте_данных_из_таблицы_входов_шкафа_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CZG генератор - Ошибка!.
        /// </summary>
        internal static string CzgDocumentViewBase_LogErrorAndNotifyUser_CZG_генератор__Ошибка_ {
            get {
                return ResourceManager.GetString("CzgDocumentViewBase_LogErrorAndNotifyUser_CZG_генератор__Ошибка_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блоки.
        /// </summary>
        internal static string CzgDocumentViewTypes_BlocksView_Блоки {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes_BlocksView_Блоки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Векторы.
        /// </summary>
        internal static string CzgDocumentViewTypes2_ArmChainsView_Векторы {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_ArmChainsView_Векторы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Защиты.
        /// </summary>
        internal static string CzgDocumentViewTypes2_ArmProtectsView_Защиты {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_ArmProtectsView_Защиты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блоки.
        /// </summary>
        internal static string CzgDocumentViewTypes2_BlocksView_Блоки {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_BlocksView_Блоки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговые входы.
        /// </summary>
        internal static string CzgDocumentViewTypes2_ChainsView_Аналоговые_входы {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_ChainsView_Аналоговые_входы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на О проекте.
        /// </summary>
        internal static string CzgDocumentViewTypes2_CzgProjectStartupView_О_проекте {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_CzgProjectStartupView_О_проекте", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наборы данных.
        /// </summary>
        internal static string CzgDocumentViewTypes2_Iec61850DataSetView_Наборы_данных {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_Iec61850DataSetView_Наборы_данных", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Входящие GOOSE.
        /// </summary>
        internal static string CzgDocumentViewTypes2_Iec61850InGooseSettingsView_Входящие_GOOSE {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_Iec61850InGooseSettingsView_Входящие_GOOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные узлы.
        /// </summary>
        internal static string CzgDocumentViewTypes2_Iec61850NodesView_Дополнительные_узлы {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_Iec61850NodesView_Дополнительные_узлы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исходящие GOOSE.
        /// </summary>
        internal static string CzgDocumentViewTypes2_Iec61850OutGooseSettingsView_Исходящие_GOOSE {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_Iec61850OutGooseSettingsView_Исходящие_GOOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блоки отчётов.
        /// </summary>
        internal static string CzgDocumentViewTypes2_Iec61850ReportBlockView_Блоки_отчётов {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_Iec61850ReportBlockView_Блоки_отчётов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Display Output.
        /// </summary>
        internal static string CzgDocumentViewTypes2_IndicationMeasuringsView_Display_Output {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_IndicationMeasuringsView_Display_Output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Матрица выходных цепей.
        /// </summary>
        internal static string CzgDocumentViewTypes2_MatrixView_Матрица_выходных_цепей {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_MatrixView_Матрица_выходных_цепей", resourceCulture);
            }
        }
        
        internal static string CzgDocumentViewTypes2_MMSClientSettingsFormType_MMS_клиент {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_MMSClientSettingsFormType_MMS_клиент", resourceCulture);
            }
        }        
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на События.
        /// </summary>
        internal static string CzgDocumentViewTypes2_SystemEventsView_Title {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_SystemEventsView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модель данных стать.
        /// </summary>
        internal static string CzgDocumentViewTypesDataModel {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypesDataModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение типа выдержки времени DT{0}.
        /// </summary>
        internal static string CZGDTListForm_ChangeDtType_Изменение_типа_выдержки_времени_DT_0_ {
            get {
                return ResourceManager.GetString("CZGDTListForm_ChangeDtType_Изменение_типа_выдержки_времени_DT_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения выдержки времени DT{0}.
        /// </summary>
        internal static string CZGDTListForm_ChangeDtValue_Изменение_значения_выдержки_времени_DT_0_ {
            get {
                return ResourceManager.GetString("CZGDTListForm_ChangeDtValue_Изменение_значения_выдержки_времени_DT_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CZG генератор - Редактирование выдержек времени.
        /// </summary>
        internal static string CZGDTListForm_dtGrdVwDTList_CellValidating_CZG_генератор__Редактирование_выдержек_времени_ {
            get {
                return ResourceManager.GetString("CZGDTListForm_dtGrdVwDTList_CellValidating_CZG_генератор__Редактирование_выдержек_времени_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверно введено значение выдержки времени. Введите значение в диапазоне [{0}..{1}]..
        /// </summary>
        internal static string CZGDTListForm_dtGrdVwDTList_CellValidating_Неверно_введено_значение_выдержки_времени__Введите_значение_в_диапазоне_ {
            get {
                return ResourceManager.GetString("CZGDTListForm_dtGrdVwDTList_CellValidating_Неверно_введено_значение_выдержки_времени__Введите_значение_в_диапазоне_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверно введено значение выдержки времени. Введите неотрицательное число..
        /// </summary>
        internal static string CZGDTListForm_dtGrdVwDTList_CellValidating_Неверно_введено_значение_выдержки_времени__Введите_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("CZGDTListForm_dtGrdVwDTList_CellValidating_Неверно_введено_значение_выдержки_времени__Введите_неотрицательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на возврат.
        /// </summary>
        internal static string CZGDTListForm_dtTypeNames_возврат {
            get {
                return ResourceManager.GetString("CZGDTListForm_dtTypeNames_возврат", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на срабатывание.
        /// </summary>
        internal static string CZGDTListForm_dtTypeNames_срабатывание {
            get {
                return ResourceManager.GetString("CZGDTListForm_dtTypeNames_срабатывание", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление выдержек времени.
        /// </summary>
        internal static string CZGDTListForm_InsertNewDts_Добавление_выдержек_времени {
            get {
                return ResourceManager.GetString("CZGDTListForm_InsertNewDts_Добавление_выдержек_времени", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление выдержек времени(и).
        /// </summary>
        internal static string CZGDTListForm_RemoveDts_Удаление_выдержек_времени_ {
            get {
                return ResourceManager.GetString("CZGDTListForm_RemoveDts_Удаление_выдержек_времени_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление Ethernet протокола.
        /// </summary>
        internal static string CzgEthernetProtocolsCommands_AddEthernetProtocol_CreateCommand_Добавление_Ethernet_протокола {
            get {
                return ResourceManager.GetString("CzgEthernetProtocolsCommands_AddEthernetProtocol_CreateCommand_Добавление_Ethernet_протокола", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения дополнительного параметра Ethernet протокола.
        /// </summary>
        internal static string CzgEthernetProtocolsCommands_ChangeEthernetProtocolAdditionalParameterValue_CreateCommand_Изменение_значения_дополнительного_параметра_Ethernet_протокола {
            get {
                return ResourceManager.GetString("CzgEthernetProtocolsCommands_ChangeEthernetProtocolAdditionalParameterValue_CreateCommand_Изменение_значения_дополнительного_параметра_Ethernet_протокола", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение состояния работы Ethernet протокола.
        /// </summary>
        internal static string CzgEthernetProtocolsCommands_ChangeEthernetProtocolEnabled_CreateCommand_Изменение_состояния_работы_Ethernet_протокола {
            get {
                return ResourceManager.GetString("CzgEthernetProtocolsCommands_ChangeEthernetProtocolEnabled_CreateCommand_Изменение_состояния_работы_Ethernet_протокола", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разрешения программной синхронизации Ethernet протокола.
        /// </summary>
        internal static string CzgEthernetProtocolsCommands_ChangeEthernetProtocolProgramSyncEnabled_CreateCommand_Изменение_разрешения_программной_синхронизации_Ethernet_протокола {
            get {
                return ResourceManager.GetString("CzgEthernetProtocolsCommands_ChangeEthernetProtocolProgramSyncEnabled_CreateCommand_Изменение_разрешения_программной_синхронизации_Ethernet_протокола", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разрешения записи Ethernet протокола.
        /// </summary>
        internal static string CzgEthernetProtocolsCommands_ChangeEthernetProtocolWriteEnabled_CreateCommand_Изменение_разрешения_записи_Ethernet_протокола {
            get {
                return ResourceManager.GetString("CzgEthernetProtocolsCommands_ChangeEthernetProtocolWriteEnabled_CreateCommand_Изменение_разрешения_записи_Ethernet_протокола", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление Ethernet порта.
        /// </summary>
        internal static string CzgEthernetProtocolsCommands_RemoveEthernetProtocols_Удаление_Ethernet_порта {
            get {
                return ResourceManager.GetString("CzgEthernetProtocolsCommands_RemoveEthernetProtocols_Удаление_Ethernet_порта", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разрешения порта &quot;{0}&quot; интерфейса платы Hirschmann.
        /// </summary>
        internal static string CzgHirschmannCommands_ChangeHirschmannInterfaceEnabled_CreateCommand_Изменение_разрешения_порта__0__интерфейса_платы_Hirschmann {
            get {
                return ResourceManager.GetString("CzgHirschmannCommands_ChangeHirschmannInterfaceEnabled_CreateCommand_Изменение_разрешения_порта__0__интерфейса_платы_Hirschmann", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение параметра &quot;{1}&quot; платы Hirschmann (порт {0}).
        /// </summary>
        internal static string CzgHirschmannCommands_ChangeHirschmannParam {
            get {
                return ResourceManager.GetString("CzgHirschmannCommands_ChangeHirschmannParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение уставки.
        /// </summary>
        internal static string CZGLogicImporter_CreateDTElements_Значение_уставки {
            get {
                return ResourceManager.GetString("CZGLogicImporter_CreateDTElements_Значение_уставки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регулируемый элемент задержки на возврат.
        /// </summary>
        internal static string CZGLogicImporter_CreateDTElements_Регулируемый_элемент_задержки_на_возврат {
            get {
                return ResourceManager.GetString("CZGLogicImporter_CreateDTElements_Регулируемый_элемент_задержки_на_возврат", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется импорт логики из файла &quot;{0}&quot;....
        /// </summary>
        internal static string CZGLogicImporter_ImportLogic_Выполняется_импорт_логики_из_файла__0_ {
            get {
                return ResourceManager.GetString("CZGLogicImporter_ImportLogic_Выполняется_импорт_логики_из_файла__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт логики завершен..
        /// </summary>
        internal static string CZGLogicImporter_ImportLogic_Импорт_логики_завершен_ {
            get {
                return ResourceManager.GetString("CZGLogicImporter_ImportLogic_Импорт_логики_завершен_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение фиксации сигнала цепи &quot;{0}&quot; блока &quot;{1}&quot;.
        /// </summary>
        internal static string CZGMatrixForm_ChangeCurrentBlockCircuitFix_Изменение_фиксации_сигнала_цепи__0__блока__1_ {
            get {
                return ResourceManager.GetString("CZGMatrixForm_ChangeCurrentBlockCircuitFix_Изменение_фиксации_сигнала_цепи__0__блока__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение доступности для вывода цепи &quot;{0}&quot; блока &quot;{1}&quot;.
        /// </summary>
        internal static string CZGMatrixForm_ChangeCurrentBlockCircuitOutputEnable_Изменение_доступности_для_вывода_цепи__0__блока__1_ {
            get {
                return ResourceManager.GetString("CZGMatrixForm_ChangeCurrentBlockCircuitOutputEnable_Изменение_доступности_для_вывода_цепи__0__блока__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения матрицы срабатывания.
        /// </summary>
        internal static string CZGMatrixForm_ChangeCurrentBlockMatrixValue_Изменение_значения_матрицы_срабатывания {
            get {
                return ResourceManager.GetString("CZGMatrixForm_ChangeCurrentBlockMatrixValue_Изменение_значения_матрицы_срабатывания", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Матрица срабатывания.
        /// </summary>
        internal static string CZGMatrixForm_CZGMatrixForm_Матрица_срабатывания {
            get {
                return ResourceManager.GetString("CZGMatrixForm_CZGMatrixForm_Матрица_срабатывания", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешение вывода.
        /// </summary>
        internal static string CZGMatrixForm_CZGMatrixForm_Разрешение_вывода {
            get {
                return ResourceManager.GetString("CZGMatrixForm_CZGMatrixForm_Разрешение_вывода", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фиксация.
        /// </summary>
        internal static string CZGMatrixForm_CZGMatrixForm_Фиксация {
            get {
                return ResourceManager.GetString("CZGMatrixForm_CZGMatrixForm_Фиксация", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт входов матрицы из таблицы входов шкафа.
        /// </summary>
        internal static string CZGMatrixForm_ImportImosFromShkafInputsTable_Импорт_входов_матрицы_из_таблицы_входов_шкафа {
            get {
                return ResourceManager.GetString("CZGMatrixForm_ImportImosFromShkafInputsTable_Импорт_входов_матрицы_из_таблицы_входов_шкафа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт значений матрицы из таблицы входов шкафа.
        /// </summary>
        internal static string CZGMatrixForm_ImportMatrixValuesFromShkafInputsTable_Импорт_значений_матрицы_из_таблицы_входов_шкафа {
            get {
                return ResourceManager.GetString("CZGMatrixForm_ImportMatrixValuesFromShkafInputsTable_Импорт_значений_матрицы_из_таблицы_входов_шкафа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование битов блока.
        /// </summary>
        internal static string CZGMatrixForm_РедактированиеБитовБлока_Редактирование_битов_блока {
            get {
                return ResourceManager.GetString("CZGMatrixForm_РедактированиеБитовБлока_Редактирование_битов_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения матрицы отключения.
        /// </summary>
        internal static string CZGMatrixOffForm_ChangeMatrixData_Изменение_значения_матрицы_отключения_ {
            get {
                return ResourceManager.GetString("CZGMatrixOffForm_ChangeMatrixData_Изменение_значения_матрицы_отключения_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование входов матрицы.
        /// </summary>
        internal static string CZGMatrixOffForm_EditIMOSList_Редактирование_входов_матрицы {
            get {
                return ResourceManager.GetString("CZGMatrixOffForm_EditIMOSList_Редактирование_входов_матрицы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать цепи отключающих команд.
        /// </summary>
        internal static string CZGMatrixOffForm_EditOffCircuits_CommandName {
            get {
                return ResourceManager.GetString("CZGMatrixOffForm_EditOffCircuits_CommandName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Входы матрицы.
        /// </summary>
        internal static string CZGMatrixOffForm_MatrixInputs {
            get {
                return ResourceManager.GetString("CZGMatrixOffForm_MatrixInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выходы матрицы.
        /// </summary>
        internal static string CZGMatrixOffForm_MatrixOutputs {
            get {
                return ResourceManager.GetString("CZGMatrixOffForm_MatrixOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Передача в АСУ.
        /// </summary>
        internal static string CZGOscillographyForm_ASURegistrationColumnCaption_Передача_в_АСУ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ASURegistrationColumnCaption_Передача_в_АСУ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение общего времени осциллографирования.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeAllOscillTime_Изменение_общего_времени_осциллографирования {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeAllOscillTime_Изменение_общего_времени_осциллографирования", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Осциллографирование всех цепей.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeAllValuesInColumn_Осциллографирование_всех_цепей {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeAllValuesInColumn_Осциллографирование_всех_цепей", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешение регистрирования всех IMOS.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeAllValuesInColumn_Разрешение_регистрирования_всех_IMOS {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeAllValuesInColumn_Разрешение_регистрирования_всех_IMOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка пуска осциллографирования всех IMOS.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeAllValuesInColumn_Установка_пуска_осциллографирования_всех_IMOS {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeAllValuesInColumn_Установка_пуска_осциллографирования_всех_IMOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка разрешения в АСУ всех IMOS.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeAllValuesInColumn_Установка_разрешения_в_АСУ_всех_IMOS {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeAllValuesInColumn_Установка_разрешения_в_АСУ_всех_IMOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка разрешения осциллографирования всех IMOS.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeAllValuesInColumn_Установка_разрешения_осциллографирования_всех_IMOS {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeAllValuesInColumn_Установка_разрешения_осциллографирования_всех_IMOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка регистрирования всех IMOS.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeAllValuesInColumn_Установка_регистрирования_всех_IMOS {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeAllValuesInColumn_Установка_регистрирования_всех_IMOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение осциллографирования цепи &quot;{0}&quot;.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeChainOscillography_Изменение_осциллографирования_цепи__0_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeChainOscillography_Изменение_осциллографирования_цепи__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение регистрирования в АСУ IMOS &quot;{0}&quot;.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeImosAsuRegistration_Изменение_регистрирования_в_АСУ_IMOS__0_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeImosAsuRegistration_Изменение_регистрирования_в_АСУ_IMOS__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение возможности осциллографирования IMOS &quot;{0}&quot;.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeImosOscillographyEnable_Изменение_возможности_осциллографирования_IMOS__0_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeImosOscillographyEnable_Изменение_возможности_осциллографирования_IMOS__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение осциллографирования IMOS &quot;{0}&quot;.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeImosOscillographyStart_Изменение_осциллографирования_IMOS__0_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeImosOscillographyStart_Изменение_осциллографирования_IMOS__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение регистрации IMOS &quot;{0}&quot;.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeImosRegistration_Изменение_регистрации_IMOS__0_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeImosRegistration_Изменение_регистрации_IMOS__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение возможности регистрации IMOS &quot;{0}&quot;.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeImosRegistrationEnable_Изменение_возможности_регистрации_IMOS__0_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeImosRegistrationEnable_Изменение_возможности_регистрации_IMOS__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение максимального количества осциллограмм.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeMaxOscillCount_Изменение_максимального_количества_осциллограмм {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeMaxOscillCount_Изменение_максимального_количества_осциллограмм", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разрешения перезаписи осциллограмм.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeOscillogrammOverwriteEnable_Изменение_разрешения_перезаписи_осциллограмм {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeOscillogrammOverwriteEnable_Изменение_разрешения_перезаписи_осциллограмм", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение IMOS пуска осциллографа.
        /// </summary>
        internal static string CZGOscillographyForm_ChangeOscillographyStartIMOS_Изменение_IMOS_пуска_осциллографа {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangeOscillographyStartIMOS_Изменение_IMOS_пуска_осциллографа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение времени предрежима осциллографирования.
        /// </summary>
        internal static string CZGOscillographyForm_ChangePreModeOscillTime_Изменение_времени_предрежима_осциллографирования {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_ChangePreModeOscillTime_Изменение_времени_предрежима_осциллографирования", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IMOS пуска осциллографа.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_IMOS_пуска_осциллографа {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_IMOS_пуска_осциллографа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время предрежима, с.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Время_предрежима__с {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Время_предрежима__с", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Входы матрицы.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Входы_матрицы {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Входы_матрицы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. время осциллографирования, с.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Макс__время_осциллографирования__с {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Макс__время_осциллографирования__с", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное количество осциллограмм.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Максимальное_количество_осциллограмм {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Максимальное_количество_осциллограмм", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общее время осциллографирования, с.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Общее_время_осциллографирования__с {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Общее_время_осциллографирования__с", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Плавающий режим осциллографа.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Плавающий_режим_осциллографа {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Плавающий_режим_осциллографа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить перезапись осциллограмм.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Разрешить_перезапись_осциллограмм {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Разрешить_перезапись_осциллограмм", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепи.
        /// </summary>
        internal static string CZGOscillographyForm_CZGOscillographyForm_Цепи {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_CZGOscillographyForm_Цепи", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на а.
        /// </summary>
        internal static string CZGOscillographyForm_dtGrdVOscillography_CellPainting_а {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_dtGrdVOscillography_CellPainting_а", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на п.
        /// </summary>
        internal static string CZGOscillographyForm_dtGrdVOscillography_CellPainting_п {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_dtGrdVOscillography_CellPainting_п", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CZG генератор - АСУ и осциллографирование.
        /// </summary>
        internal static string CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_CZG_генератор__АСУ_и_осциллографирование_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_CZG_генератор__АСУ_и_осциллографирование_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение. Введите неотрицательное число..
        /// </summary>
        internal static string CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_неверное_значение__Введите_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_неверное_значение__Введите_неотрицательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено невероное значение. Введите целое неотрицательное число..
        /// </summary>
        internal static string CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_невероное_значение__Введите_целое_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_невероное_значение__Введите_целое_неотрицательное_число_", resourceCulture);
            }
        }
    }
}
