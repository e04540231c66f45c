namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма длин имени и типа параметра превышает максимально допустимое количество символов {0}!.
        /// </summary>
        internal static string ChainsView2_SumLengthsParametersNameAndPhaseExceedsMaxCharacters {
            get {
                return ResourceManager.GetString("ChainsView2_SumLengthsParametersNameAndPhaseExceedsMaxCharacters", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Групповой ввод аналоговых сигналов.
        /// </summary>
        internal static string ChainsView2_toolStripButton4_Click_GroupAnalogInputs {
            get {
                return ResourceManager.GetString("ChainsView2_toolStripButton4_Click_GroupAnalogInputs", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номинал должен задаваться у базовой цепи!.
        /// </summary>
        internal static string ChainsView2_UpdateCurrentChainParametersView_Номинал_должен_задаваться_у_базовой_цепи_ {
            get {
                return ResourceManager.GetString("ChainsView2_UpdateCurrentChainParametersView_Номинал_должен_задаваться_у_базовой_цепи_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Векторные параметры.
        /// </summary>
        internal static string ChainsView2_VectorParameters {
            get {
                return ResourceManager.GetString("ChainsView2_VectorParameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отображать на графике векторной схемы.
        /// </summary>
        internal static string ChainsView2_VisibleStatusName {
            get {
                return ResourceManager.GetString("ChainsView2_VisibleStatusName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для масштабной функции другой цепи при назначении коэффициента должна быть задана некратная цепь! Невозможно сохранить.
        /// </summary>
        internal static string ChainsView2_WrongMulKoeff {
            get {
                return ResourceManager.GetString("ChainsView2_WrongMulKoeff", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Номера отсчетов должны быть положительными и количество подбираемых коэффициентов не может быть равно нулю!.
        /// </summary>
        internal static string ChainsView2_WrongToNominalFunctionParam {
            get {
                return ResourceManager.GetString("ChainsView2_WrongToNominalFunctionParam", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление цепей/.
        /// </summary>
        internal static string ChainsViewModel2_RemoveSelectedChainPhasesCommand_Удаление_цепей_ {
            get {
                return ResourceManager.GetString("ChainsViewModel2_RemoveSelectedChainPhasesCommand_Удаление_цепей_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепи не могут быть удалены , так как имеются зависимые цепи!.
        /// </summary>
        internal static string ChainsViewModel2_RemoveSelectedChainPhasesCommand_Цепи_не_могут_быть_удалены__так_как_имеются_зависимые_цепи_ {
            get {
                return ResourceManager.GetString("ChainsViewModel2_RemoveSelectedChainPhasesCommand_Цепи_не_могут_быть_удалены__так_как_имеются_зависимые_цепи_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя канала.
        /// </summary>
        internal static string ChanellName {
            get {
                return ResourceManager.GetString("ChanellName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переименование канала.
        /// </summary>
        internal static string ChanelNameChanging {
            get {
                return ResourceManager.GetString("ChanelNameChanging", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение номиальной частоты.
        /// </summary>
        internal static string ChangeBaseFrequency {
            get {
                return ResourceManager.GetString("ChangeBaseFrequency", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значений неккоректности расчетного измерения реальных входов.
        /// </summary>
        internal static string ChangeCalculatedMeasuringEnableInProFree {
            get {
                return ResourceManager.GetString("ChangeCalculatedMeasuringEnableInProFree", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить дату.
        /// </summary>
        internal static string ChangeDate {
            get {
                return ResourceManager.GetString("ChangeDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменен размер внутреннего блока защит.
        /// </summary>
        internal static string ChangedSamplePerformanceProtection {
            get {
                return ResourceManager.GetString("ChangedSamplePerformanceProtection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить Вход/Выход.
        /// </summary>
        internal static string ChangeESwitchECK_InpOutPosition {
            get {
                return ResourceManager.GetString("ChangeESwitchECK_InpOutPosition", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить имя ключа.
        /// </summary>
        internal static string ChangeESwitchECK_KeyName {
            get {
                return ResourceManager.GetString("ChangeESwitchECK_KeyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить имя положение ключа.
        /// </summary>
        internal static string ChangeESwitchECK_NamePositionKey {
            get {
                return ResourceManager.GetString("ChangeESwitchECK_NamePositionKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значений неккоректности измерения.
        /// </summary>
        internal static string ChangeFlagOfInvalidity {
            get {
                return ResourceManager.GetString("ChangeFlagOfInvalidity", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значений сброса сообщений.
        /// </summary>
        internal static string ChangeOperationalControlSettingsEnabled {
            get {
                return ResourceManager.GetString("ChangeOperationalControlSettingsEnabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение рабочей частоты.
        /// </summary>
        internal static string ChangeOscFrequency {
            get {
                return ResourceManager.GetString("ChangeOscFrequency", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменен флаг ошибок параметра.
        /// </summary>
        internal static string ChangeParameterError {
            get {
                return ResourceManager.GetString("ChangeParameterError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменен статус параметра.
        /// </summary>
        internal static string ChangeParameterState {
            get {
                return ResourceManager.GetString("ChangeParameterState", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение группы защит.
        /// </summary>
        internal static string ChangeProtectGroupMessage {
            get {
                return ResourceManager.GetString("ChangeProtectGroupMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение ограничения величин параметра.
        /// </summary>
        internal static string ChangeRangeLimit_CreateCommand {
            get {
                return ResourceManager.GetString("ChangeRangeLimit_CreateCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значений ограничения величин параметра.
        /// </summary>
        internal static string ChangeRangeLimitEnabled_CreateCommand {
            get {
                return ResourceManager.GetString("ChangeRangeLimitEnabled_CreateCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение сигнала.
        /// </summary>
        internal static string ChangeSignal {
            get {
                return ResourceManager.GetString("ChangeSignal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменен параметр управления расчетом ресурса.
        /// </summary>
        internal static string ChangeStartResourceCalcMode {
            get {
                return ResourceManager.GetString("ChangeStartResourceCalcMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение состояния.
        /// </summary>
        internal static string ChangeStateChange {
            get {
                return ResourceManager.GetString("ChangeStateChange", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Рабочая частота может отличаться от расчетной не более чем на {0} Гц и в диапазоне {1}-{2} Гц!.
        /// </summary>
        internal static string ChangeWorkingFrequencyInfoString {
            get {
                return ResourceManager.GetString("ChangeWorkingFrequencyInfoString", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения уставки в выключенном состоянии.
        /// </summary>
        internal static string ChangingSettingWhenoff {
            get {
                return ResourceManager.GetString("ChangingSettingWhenoff", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения уставки в включенном состоянии.
        /// </summary>
        internal static string ChangingSettingWhenon {
            get {
                return ResourceManager.GetString("ChangingSettingWhenon", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка задания отрицательного значения для {0} в элементе {1}!.
        /// </summary>
        internal static string CheckBoxList_Count_Попытка_задания_отрицательного_значения_ {
            get {
                return ResourceManager.GetString("CheckBoxList_Count_Попытка_задания_отрицательного_значения_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при экспоиорте настроек ICD и CID файла.
        /// </summary>
        internal static string CID_Export_Error {
            get {
                return ResourceManager.GetString("CID_Export_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение настроек IEC 61850.
        /// </summary>
        internal static string CidModelEditorForm_CommandName_ChangingIEC61850 {
            get {
                return ResourceManager.GetString("CidModelEditorForm_CommandName_ChangingIEC61850", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущая модель данных будет потеряна. Продолжить?.
        /// </summary>
        internal static string CidModelEditorForm_DataModelWilBeLost {
            get {
                return ResourceManager.GetString("CidModelEditorForm_DataModelWilBeLost", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При формировании модели данных возникли следующие ошибки.
        /// </summary>
        internal static string CidModelEditorForm_ErrorsInDataModel {
            get {
                return ResourceManager.GetString("CidModelEditorForm_ErrorsInDataModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт в ICD и CID файлы завершен успешно.
        /// </summary>
        internal static string CidModelEditorForm_ExportCompleted {
            get {
                return ResourceManager.GetString("CidModelEditorForm_ExportCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при экспоиорте настроек в ICD и CID файл.
        /// </summary>
        internal static string CidModelEditorForm_FileExportError {
            get {
                return ResourceManager.GetString("CidModelEditorForm_FileExportError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно изменить значение параметра. Некорректное значение..
        /// </summary>
        internal static string CidModelEditorForm_Message_IncorrectParameterValue {
            get {
                return ResourceManager.GetString("CidModelEditorForm_Message_IncorrectParameterValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибок в модели данных не обнаружено.
        /// </summary>
        internal static string CidModelEditorForm_NoErrorsFound {
            get {
                return ResourceManager.GetString("CidModelEditorForm_NoErrorsFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap clear_512 {
            get {
                object obj = ResourceManager.GetObject("clear-512", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные настройки.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_AddrObjectInfoSize {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_AddrObjectInfoSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер поля адреса объекта информации.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_APDUNoAcceptMaxCount {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_APDUNoAcceptMaxCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на APDU непринимаемое макс. значение.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_ASDUAdrLenth {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_ASDUAdrLenth", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина поля адреса ASDU.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_DispatchACKUponReceiptAPDU {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_DispatchACKUponReceiptAPDU", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время ожидания отправки подтверждения при получении APDU.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_FieldSize {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_FieldSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время ожидания установления соединения.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_TimeOutEstablishedConnected {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_TimeOutEstablishedConnected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время ожидания отправки тестовых блоков при долгом бездействии.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_TimeoutForSendingTestBlocksInCaseOfLongIdleTime {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_TimeoutForSendingTestBlocksInCaseOfLongIdleTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут на подтверждение при отсутствии сообщения данных.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_TimeoutOnAcknowledgementIfNoDataMessagePresent {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_TimeoutOnAcknowledgementIfNoDataMessagePresent", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время ожидания отправки и тестирования APDU.
        /// </summary>
        internal static string ClientIEC104_AdditionalOptions_TimeOutOnSenderOrTestingAPDU {
            get {
                return ResourceManager.GetString("ClientIEC104_AdditionalOptions_TimeOutOnSenderOrTestingAPDU", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес ASDU.
        /// </summary>
        internal static string ClientIEC104_ParamServer_AddrASDU {
            get {
                return ResourceManager.GetString("ClientIEC104_ParamServer_AddrASDU", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес сервера.
        /// </summary>
        internal static string ClientIEC104_ParamServer_IPServer {
            get {
                return ResourceManager.GetString("ClientIEC104_ParamServer_IPServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр.
        /// </summary>
        internal static string ClientIEC104_ParamServer_ParamName {
            get {
                return ResourceManager.GetString("ClientIEC104_ParamServer_ParamName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Порт.
        /// </summary>
        internal static string ClientIEC104_ParamServer_Port {
            get {
                return ResourceManager.GetString("ClientIEC104_ParamServer_Port", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие настройки.
        /// </summary>
        internal static string ClientIEC104_ParamSurvey_General {
            get {
                return ResourceManager.GetString("ClientIEC104_ParamSurvey_General", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Интервал опроса общий.
        /// </summary>
        internal static string ClientIEC104_ParamSurvey_IntervalGeneralSec {
            get {
                return ResourceManager.GetString("ClientIEC104_ParamSurvey_IntervalGeneralSec", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокол.
        /// </summary>
        internal static string ClientIEC104_Protocol {
            get {
                return ResourceManager.GetString("ClientIEC104_Protocol", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставка значений.
        /// </summary>
        internal static string ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Вставка_значений {
            get {
                return ResourceManager.GetString("ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Вставка_значений", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный формат данных..
        /// </summary>
        internal static string ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Неверный_формат_данных {
            get {
                return ResourceManager.GetString("ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Неверный_формат_данных", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное приведение типов.
        /// </summary>
        internal static string ClipboardToDataGridViewInserter_InvalidTypeCasting {
            get {
                return ResourceManager.GetString("ClipboardToDataGridViewInserter_InvalidTypeCasting", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap clock_16 {
            get {
                object obj = ResourceManager.GetObject("clock_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие настройки.
        /// </summary>
        internal static string Command_SettingsGeneral {
            get {
                return ResourceManager.GetString("Command_SettingsGeneral", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Индивидуальные настройки.
        /// </summary>
        internal static string Command_SettingsIndividual {
            get {
                return ResourceManager.GetString("Command_SettingsIndividual", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование матрицы формирования.
        /// </summary>
        internal static string CommandFormationMatrixEditor {
            get {
                return ResourceManager.GetString("CommandFormationMatrixEditor", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление сигнала цикла расчета.
        /// </summary>
        internal static string CommandName_Adding_a_Settlement_Cycle_Signal {
            get {
                return ResourceManager.GetString("CommandName_Adding_a_Settlement_Cycle_Signal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия КУ создана Melrevio.
        /// </summary>
        internal static string ConfigRevisionText {
            get {
                return ResourceManager.GetString("ConfigRevisionText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Config version author by Melrevio.
        /// </summary>
        internal static string ConfigRevisionTextEn {
            get {
                return ResourceManager.GetString("ConfigRevisionTextEn", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Config version author by Melrevio.
        /// </summary>
        internal static string ConfigRevisionTextEs {
            get {
                return ResourceManager.GetString("ConfigRevisionTextEs", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия КУ создана Melrevio.
        /// </summary>
        internal static string ConfigRevisionTextRu {
            get {
                return ResourceManager.GetString("ConfigRevisionTextRu", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект управления.
        /// </summary>
        internal static string ControlledFacility {
            get {
                return ResourceManager.GetString("ControlledFacility", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект управления (диспетчерское наименование).
        /// </summary>
        internal static string ControlledObjectToolTip {
            get {
                return ResourceManager.GetString("ControlledObjectToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление ip-адреса клиента.
        /// </summary>
        internal static string ControlPermissionForm_Add_client_IP_address {
            get {
                return ResourceManager.GetString("ControlPermissionForm_Add_client_IP_address", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Диспетчерское.
        /// </summary>
        internal static string ControlPermissionForm_Dispatching {
            get {
                return ResourceManager.GetString("ControlPermissionForm_Dispatching", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный формат ip-адреса.
        /// </summary>
        internal static string ControlPermissionForm_Invalid_IP_address_format {
            get {
                return ResourceManager.GetString("ControlPermissionForm_Invalid_IP_address_format", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение ip-адреса клиента.
        /// </summary>
        internal static string ControlPermissionForm_Move_client_IP_address {
            get {
                return ResourceManager.GetString("ControlPermissionForm_Move_client_IP_address", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление ip-адреса клиента.
        /// </summary>
        internal static string ControlPermissionForm_Removing_the_clients_IP_address {
            get {
                return ResourceManager.GetString("ControlPermissionForm_Removing_the_clients_IP_address", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Станция.
        /// </summary>
        internal static string ControlPermissionForm_Station {
            get {
                return ResourceManager.GetString("ControlPermissionForm_Station", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Включение режима разрешения подключения.
        /// </summary>
        internal static string ControlPermissionForm_Switching_the_connection_permission_mode {
            get {
                return ResourceManager.GetString("ControlPermissionForm_Switching_the_connection_permission_mode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование ip-адреса клиента.
        /// </summary>
        internal static string ControlPermissionModelItem_Editing_client_IP_address {
            get {
                return ResourceManager.GetString("ControlPermissionModelItem_Editing_client_IP_address", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование ip-адреса.
        /// </summary>
        internal static string ControlPermissionModelItem_Editing_IP_address {
            get {
                return ResourceManager.GetString("ControlPermissionModelItem_Editing_IP_address", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование управления подключением клиента.
        /// </summary>
        internal static string ControlPermissionModelItem_Editing_ManagementLevel {
            get {
                return ResourceManager.GetString("ControlPermissionModelItem_Editing_ManagementLevel", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование имени.
        /// </summary>
        internal static string ControlPermissionModelItem_Editing_Name {
            get {
                return ResourceManager.GetString("ControlPermissionModelItem_Editing_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование порта удаленного устройства.
        /// </summary>
        internal static string ControlPermissionModelItem_Editing_Port_RemoutDevice {
            get {
                return ResourceManager.GetString("ControlPermissionModelItem_Editing_Port_RemoutDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сигнала с управлением.
        /// </summary>
        internal static string ControlSignalName {
            get {
                return ResourceManager.GetString("ControlSignalName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CopySettings {
            get {
                object obj = ResourceManager.GetObject("CopySettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать.
        /// </summary>
        internal static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать дубликат.
        /// </summary>
        internal static string CreateDublicate {
            get {
                return ResourceManager.GetString("CreateDublicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепь тока сторон .
        /// </summary>
        internal static string CreateRealChainForm2_AddAllChains_Intc {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_AddAllChains_Intc", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепь тока линии.
        /// </summary>
        internal static string CreateRealChainForm2_AddAllChains_Itc {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_AddAllChains_Itc", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепь напряжения сторон .
        /// </summary>
        internal static string CreateRealChainForm2_AddAllChains_Untv {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_AddAllChains_Untv", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепь напряжения линии.
        /// </summary>
        internal static string CreateRealChainForm2_AddAllChains_Utv {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_AddAllChains_Utv", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление реальных цепей/.
        /// </summary>
        internal static string CreateRealChainForm2_CreateRealChainForm2_FormClosing_Добавление_реальных_цепей_ {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_CreateRealChainForm2_FormClosing_Добавление_реальных_цепей_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепь не может быть добавлена, Данные введедены неполностью, либо неверно!.
        /// </summary>
        internal static string CreateRealChainForm2_CreateRealChainForm2_FormClosing_Цепь_не_может_быть_добавлена__Данные_введедены_неполностью__либо_неверно_ {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_CreateRealChainForm2_FormClosing_Цепь_не_может_быть_добавлена__Данные_введедены_неполностью__либо_неверно_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цепь не может быть добавлена, не задан блок датчиков.
        /// </summary>
        internal static string CreateRealChainForm2_CreateRealChainForm2_FormClosing_Цепь_не_может_быть_добавлена__не_задан_блок_датчиков_ {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_CreateRealChainForm2_FormClosing_Цепь_не_может_быть_добавлена__не_задан_блок_датчиков_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание цепи.
        /// </summary>
        internal static string CreateRealChainForm2_CreatingRealChain {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_CreatingRealChain", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление реальной цепи.
        /// </summary>
        internal static string CreateRealChainForm2_Execute_Add_real_chain {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_Execute_Add_real_chain", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя цепи не может быть пустым- gДменЕжфтт не пустое.
        /// </summary>
        internal static string CreateRealChainForm2_txtBxChainName_Validating_Имя_цепи_не_может_быть_пустым_ {
            get {
                return ResourceManager.GetString("CreateRealChainForm2_txtBxChainName_Validating_Имя_цепи_не_может_быть_пустым_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задайте имя цепи.
        /// </summary>
        internal static string CreateTelemetryChain_buttonOk_Click_Задайте_имя_цепи_ {
            get {
                return ResourceManager.GetString("CreateTelemetryChain_buttonOk_Click_Задайте_имя_цепи_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбран блок.
        /// </summary>
        internal static string CreateTelemetryChain_buttonOk_Click_Не_выбран_блок_ {
            get {
                return ResourceManager.GetString("CreateTelemetryChain_buttonOk_Click_Не_выбран_блок_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбран вход блока.
        /// </summary>
        internal static string CreateTelemetryChain_buttonOk_Click_Не_выбран_вход_блока_ {
            get {
                return ResourceManager.GetString("CreateTelemetryChain_buttonOk_Click_Не_выбран_вход_блока_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание цепи.
        /// </summary>
        internal static string CreateTelemetryChain_TelemetryChainCreating {
            get {
                return ResourceManager.GetString("CreateTelemetryChain_TelemetryChainCreating", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени сигнала.
        /// </summary>
        internal static string CycleSignalItemViewModel_Change_signal_name {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Change_signal_name", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение ручного ввода.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_Manual_Entry {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_Manual_Entry", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение стыковки для контроля без изменений.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_non_change_control {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_non_change_control", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение первичной обработки.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_primary_processing {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_primary_processing", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение стыковки между наборами.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_Alignment_between_Kits {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_Alignment_between_Kits", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение действия по завершении счетчика фиксации корректности.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_commit_completion_action {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_commit_completion_action", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разницы между наборами.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_difference_between_bundles {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_difference_between_bundles", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение сигнала разрешения.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_enable_signal {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_enable_signal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение сигнала некорректности.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_invalid_signal {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_invalid_signal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение последней корректной фиксации.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_last_valid_commit {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_last_valid_commit", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение сигнала ручного ввода.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_manual_input_signal {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_manual_input_signal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение атрибута качества.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_quality_attribute {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_quality_attribute", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение ссылки источника.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_Source_Link {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_Source_Link", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение технологического диапазона.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_technology_range {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_technology_range", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение временного интервала первичной обработки.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_the_time_interval_of_primary_treatment {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_the_time_interval_of_primary_treatment", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение единиц измерения.
        /// </summary>
        internal static string CycleSignalItemViewModel_Changing_units_of_measurement {
            get {
                return ResourceManager.GetString("CycleSignalItemViewModel_Changing_units_of_measurement", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление сигнала.
        /// </summary>
        internal static string CycleSignalViewModel_Adding_a_signal {
            get {
                return ResourceManager.GetString("CycleSignalViewModel_Adding_a_signal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение сигнала.
        /// </summary>
        internal static string CycleSignalViewModel_Moving_the_signal {
            get {
                return ResourceManager.GetString("CycleSignalViewModel_Moving_the_signal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление сигнала.
        /// </summary>
        internal static string CycleSignalViewModel_RRemoving_a_signal {
            get {
                return ResourceManager.GetString("CycleSignalViewModel_RRemoving_a_signal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение коэффицента {0}-го канала {1}-го блока АЦП, с {2} на {3}.
        /// </summary>
        internal static string CZGADCChannelsForm_ChangeAdcChannelCoeff_Изменение_коэффицента__0__го_канала__1__го_блока_АЦП__с__2__на__3_ {
            get {
                return ResourceManager.GetString("CZGADCChannelsForm_ChangeAdcChannelCoeff_Изменение_коэффицента__0__го_канала__1__го_блока_АЦП__с__2__на__3_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Каналы АЦП.
        /// </summary>
        internal static string CZGADCChannelsForm_CZGADCChannelsForm_Каналы_АЦП {
            get {
                return ResourceManager.GetString("CZGADCChannelsForm_CZGADCChannelsForm_Каналы_АЦП", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на CZG-генератор/ Коэффициенты АЦП .
        /// </summary>
        internal static string CZGADCChannelsForm_dtGrdVwADCChannels_CellValidating_CZG_генератор__Коэффициенты_АЦП_ {
            get {
                return ResourceManager.GetString("CZGADCChannelsForm_dtGrdVwADCChannels_CellValidating_CZG_генератор__Коэффициенты_АЦП_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение коэффициента АЦП.
        ///Введите вещественное число в диапазоне [ -1 ; 1 ].
        /// </summary>
        internal static string CZGADCChannelsForm_dtGrdVwADCChannels_CellValidating_Введено_неверное_значение_коэффициента_АЦП__Введите_вещественное_число_в_диапазоне__1___1_ {
            get {
                return ResourceManager.GetString("CZGADCChannelsForm_dtGrdVwADCChannels_CellValidating_Введено_неверное_значение_коэффициента_АЦП__Введите_вещественное_число_в_диапазоне__1___1_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставка значений коэффициентов АЦП из буфера обмена.
        /// </summary>
        internal static string CZGADCChannelsForm_InsertAdcChannelsCoeffsValuesFromClipboard_Вставка_значений_коэффициентов_АЦП_из_буфера_обмена {
            get {
                return ResourceManager.GetString("CZGADCChannelsForm_InsertAdcChannelsCoeffsValuesFromClipboard_Вставка_значений_коэффициентов_АЦП_из_буфера_обмена", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка всех коэффициентов {0}-го блока АЦП в 1 .
        /// </summary>
        internal static string CZGADCChannelsForm_SetAllCoeffsOfBlockTo1_Установка_всех_коэффициентов__0__го_блока_АЦП_в_1 {
            get {
                return ResourceManager.GetString("CZGADCChannelsForm_SetAllCoeffsOfBlockTo1_Установка_всех_коэффициентов__0__го_блока_АЦП_в_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговые измерения.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Аналоговые_измерения {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Аналоговые_измерения", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Защитные измерения.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Защитные_измерения {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Защитные_измерения", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ресурс переключателя.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Ресурс_переключателя {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Ресурс_переключателя", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль/Угол.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetOrAddAnalogIzmNode_Модуль_Угол {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetOrAddAnalogIzmNode_Модуль_Угол", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль/Частота.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetOrAddAnalogIzmNode_Модуль_Частота {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetOrAddAnalogIzmNode_Модуль_Частота", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таблица включений.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetOrAddSwitchPhaseTableNode_Таблица_включений {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetOrAddSwitchPhaseTableNode_Таблица_включений", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таблица отключений.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetOrAddSwitchPhaseTableNode_Таблица_отключений {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetOrAddSwitchPhaseTableNode_Таблица_отключений", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Общее количество переключений.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Общее_количество_переключений {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Общее_количество_переключений", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ресурс переключателя в ().
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Ресурс_переключателя_в__ {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Ресурс_переключателя_в__", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Точка {0}.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Точка__0_ {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Точка__0_", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Внутренние измерения.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Внутренние_измерения {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Внутренние_измерения", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Входы.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Входы {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Входы", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выходы.
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Выходы {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Выходы", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}*/5 ({1}), Фаза {2} ({3}) .
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle__0__5___1___Фаза__2____3__ {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle__0__5___1___Фаза__2____3__", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль ,угол .
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle_Модуль__угол {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle_Модуль__угол", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль ,частота .
        /// </summary>
        internal static string CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle_Модуль__частота {
            get {
                return ResourceManager.GetString("CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle_Модуль__частота", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение Deadband цепи.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeChainDeadbandCommand_Изменение_Deadband_цепи {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeChainDeadbandCommand_Изменение_Deadband_цепи", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение режима цепи/.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeChainMode_CreateCommand_Изменение_режима_цепи_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeChainMode_CreateCommand_Изменение_режима_цепи_", resourceCulture);
            }
        }
    }
}
