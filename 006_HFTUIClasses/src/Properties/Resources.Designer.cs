namespace HFTUIClasses.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("HFTUIClasses.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтверждение.
        /// </summary>
        internal static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap eng {
            get {
                object obj = ResourceManager.GetObject("eng", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}
        ///Проверьте права доступа.
        /// </summary>
        internal static string FileOpenError {
            get {
                return ResourceManager.GetString("FileOpenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}
        ///Проверьте права доступа.
        /// </summary>
        internal static string FileSaveError {
            get {
                return ResourceManager.GetString("FileSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение номера устройства.
        /// </summary>
        internal static string HFTMonitor_ChangingDeviceNumber {
            get {
                return ResourceManager.GetString("HFTMonitor_ChangingDeviceNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение задержки линии.
        /// </summary>
        internal static string HFTMonitor_ChangingLineDelay {
            get {
                return ResourceManager.GetString("HFTMonitor_ChangingLineDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение типа линии.
        /// </summary>
        internal static string HFTMonitor_ChangingLineType {
            get {
                return ResourceManager.GetString("HFTMonitor_ChangingLineType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение типа защиты.
        /// </summary>
        internal static string HFTMonitor_ChangingProtectionType {
            get {
                return ResourceManager.GetString("HFTMonitor_ChangingProtectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения задержки перекрытия.
        /// </summary>
        internal static string HFTMonitor_ChangingPulseOverlap {
            get {
                return ResourceManager.GetString("HFTMonitor_ChangingPulseOverlap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение удаленного машины.
        /// </summary>
        internal static string HFTMonitor_ChangingRemoteMachine {
            get {
                return ResourceManager.GetString("HFTMonitor_ChangingRemoteMachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на дБ.
        /// </summary>
        internal static string HFTMonitor_dB {
            get {
                return ResourceManager.GetString("HFTMonitor_dB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Критическая ошибка.
        /// </summary>
        internal static string HFTMonitor_DialogService_FatalError {
            get {
                return ResourceManager.GetString("HFTMonitor_DialogService_FatalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ethernet.
        /// </summary>
        internal static string HFTMonitor_Ethernet {
            get {
                return ResourceManager.GetString("HFTMonitor_Ethernet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Архив событий.
        /// </summary>
        internal static string HFTMonitor_EventRecorder {
            get {
                return ResourceManager.GetString("HFTMonitor_EventRecorder", resourceCulture);
            }
        }
        
        internal static string HFTMonitor_HTF {
            get {
                return ResourceManager.GetString("HFTMonitor_HTF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        internal static string HFTMonitor_Information {
            get {
                return ResourceManager.GetString("HFTMonitor_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный адрес.
        ///Возможны значения: 0, 8, 16, 24, 32, 40, 48.
        ///Для записи введенного числа нажимайте клавишу Enter.
        /// </summary>
        internal static string HFTMonitor_InvalidAddress {
            get {
                return ResourceManager.GetString("HFTMonitor_InvalidAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на мА.
        /// </summary>
        internal static string HFTMonitor_mA {
            get {
                return ResourceManager.GetString("HFTMonitor_mA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        internal static string HFTMonitor_Options {
            get {
                return ResourceManager.GetString("HFTMonitor_Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Осциллограммы.
        /// </summary>
        internal static string HFTMonitor_Oscillograms {
            get {
                return ResourceManager.GetString("HFTMonitor_Oscillograms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры системы.
        /// </summary>
        internal static string HFTMonitor_SystemParameters {
            get {
                return ResourceManager.GetString("HFTMonitor_SystemParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение.
        /// </summary>
        internal static string HFTMonitor_Value {
            get {
                return ResourceManager.GetString("HFTMonitor_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В.
        /// </summary>
        internal static string HFTMonitor_Volt {
            get {
                return ResourceManager.GetString("HFTMonitor_Volt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внесённые изменения не будут синхронизированы, будет синхронизировано только дата и время.
        ///
        ///Синхронизировать?.
        /// </summary>
        internal static string HTFMonitor_ChangesWillLost {
            get {
                return ResourceManager.GetString("HTFMonitor_ChangesWillLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HF тактовые синхронизации.
        /// </summary>
        internal static string HTFMonitor_ClockSyncByHF {
            get {
                return ResourceManager.GetString("HTFMonitor_ClockSyncByHF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продолжить синхронизирование даты и времени по ПК?.
        /// </summary>
        internal static string HTFMonitor_ContinueSettingDateTime {
            get {
                return ResourceManager.GetString("HTFMonitor_ContinueSettingDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продолжить синхронизирование?.
        /// </summary>
        internal static string HTFMonitor_ContinueSyncing {
            get {
                return ResourceManager.GetString("HTFMonitor_ContinueSyncing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление.
        /// </summary>
        internal static string HTFMonitor_Control {
            get {
                return ResourceManager.GetString("HTFMonitor_Control", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущее состояние.
        /// </summary>
        internal static string HTFMonitor_CurrentState {
            get {
                return ResourceManager.GetString("HTFMonitor_CurrentState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата.
        /// </summary>
        internal static string HTFMonitor_Date {
            get {
                return ResourceManager.GetString("HTFMonitor_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось получить время и дату с ПК.
        ///Для решения проблемы обратитесь к разработчику программы.
        /// </summary>
        internal static string HTFMonitor_DateTimeSyncError {
            get {
                return ResourceManager.GetString("HTFMonitor_DateTimeSyncError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время и дата синхронизируются с ПК.
        /// </summary>
        internal static string HTFMonitor_DateTimeSyncWithPC {
            get {
                return ResourceManager.GetString("HTFMonitor_DateTimeSyncWithPC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый пароль пользователя {0}.
        /// </summary>
        internal static string HTFMonitor_NewPassUser {
            get {
                return ResourceManager.GetString("HTFMonitor_NewPassUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор считывателя осциллограмм.
        /// </summary>
        internal static string HTFMonitor_SelectingWaveformViewer {
            get {
                return ResourceManager.GetString("HTFMonitor_SelectingWaveformViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить дату и время.
        /// </summary>
        internal static string HTFMonitor_SetDateTime {
            get {
                return ResourceManager.GetString("HTFMonitor_SetDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось синхронизировать дату и время с прибором.
        ///
        ///Обратитесь к программисту.
        /// </summary>
        internal static string HTFMonitor_SettingDateTimeError {
            get {
                return ResourceManager.GetString("HTFMonitor_SettingDateTimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период перед циклом (мес).
        /// </summary>
        internal static string HTFMonitor_TimeBeforeCocle {
            get {
                return ResourceManager.GetString("HTFMonitor_TimeBeforeCocle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим работы HFT AC.
        /// </summary>
        internal static string HTFMonitor_Tree_HFTACWorkMode {
            get {
                return ResourceManager.GetString("HTFMonitor_Tree_HFTACWorkMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущие время и дата.
        /// </summary>
        internal static string HTFMonitor_Tree_HFTCurrentDateTime {
            get {
                return ResourceManager.GetString("HTFMonitor_Tree_HFTCurrentDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Современные меры.
        /// </summary>
        internal static string HTFMonitor_Tree_HFTCurrentMeasures {
            get {
                return ResourceManager.GetString("HTFMonitor_Tree_HFTCurrentMeasures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим работы HFT.
        /// </summary>
        internal static string HTFMonitor_Tree_HFTWorkMode {
            get {
                return ResourceManager.GetString("HTFMonitor_Tree_HFTWorkMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время.
        /// </summary>
        internal static string HTFMonitor_TreeTime {
            get {
                return ResourceManager.GetString("HTFMonitor_TreeTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рабочий режим.
        /// </summary>
        internal static string HTFMonitor_WorkingMode {
            get {
                return ResourceManager.GetString("HTFMonitor_WorkingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка параметров...
        ///Левую кнопку мыши лучше пока не нажимать.
        /// </summary>
        internal static string LoadingParameters {
            get {
                return ResourceManager.GetString("LoadingParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка списка файлов...
        ///Левую кнопку мыши лучше пока не нажимать.
        /// </summary>
        internal static string LoadOscillList {
            get {
                return ResourceManager.GetString("LoadOscillList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтверждение.
        /// </summary>
        internal static string MainForm_Confirmation {
            get {
                return ResourceManager.GetString("MainForm_Confirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет установка соединения с прибором.
        /// </summary>
        internal static string MainForm_Connecting {
            get {
                return ResourceManager.GetString("MainForm_Connecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данная операция приведет к потере несохраненных данных, которые хранятся в оперативной памяти.
        ///
        ///Продолжить?.
        /// </summary>
        internal static string MainForm_DataWillBeLost {
            get {
                return ResourceManager.GetString("MainForm_DataWillBeLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string MainForm_Error {
            get {
                return ResourceManager.GetString("MainForm_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран интерфейс Aqua.
        /// </summary>
        internal static string MainForm_InitUI_Aqua {
            get {
                return ResourceManager.GetString("MainForm_InitUI_Aqua", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран синий интерфейс.
        /// </summary>
        internal static string MainForm_InitUI_Blue {
            get {
                return ResourceManager.GetString("MainForm_InitUI_Blue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран Breeze интерфейс.
        /// </summary>
        internal static string MainForm_InitUI_Breeze {
            get {
                return ResourceManager.GetString("MainForm_InitUI_Breeze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран Dark интерфейс.
        /// </summary>
        internal static string MainForm_InitUI_Dark {
            get {
                return ResourceManager.GetString("MainForm_InitUI_Dark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран Sybenor интерфейс.
        /// </summary>
        internal static string MainForm_InitUI_SYBENOR {
            get {
                return ResourceManager.GetString("MainForm_InitUI_SYBENOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран зеленый интерфейс.
        /// </summary>
        internal static string MainForm_InitUI_Green {
            get {
                return ResourceManager.GetString("MainForm_InitUI_Green", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран желтый интерфейс.
        /// </summary>
        internal static string MainForm_InitUI_Sand {
            get {
                return ResourceManager.GetString("MainForm_InitUI_Sand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбран голубой интерфейс.
        /// </summary>
        internal static string MainForm_InitUI_Sky {
            get {
                return ResourceManager.GetString("MainForm_InitUI_Sky", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для применения новых настроек языка необходимо закрыть и снова откыть программу..
        /// </summary>
        internal static string MainForm_LangButtonClick_RestartProgramToApplySettings {
            get {
                return ResourceManager.GetString("MainForm_LangButtonClick_RestartProgramToApplySettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключено.
        /// </summary>
        internal static string MainForm_Offline {
            get {
                return ResourceManager.GetString("MainForm_Offline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выйти из учетной записи?.
        /// </summary>
        internal static string MainForm_SignOutAccount {
            get {
                return ResourceManager.GetString("MainForm_SignOutAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переключение режима.
        /// </summary>
        internal static string MainForm_SwitchMode {
            get {
                return ResourceManager.GetString("MainForm_SwitchMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка подключения к прибору.
        /// </summary>
        internal static string MainForm_TerminalConnectionError {
            get {
                return ResourceManager.GetString("MainForm_TerminalConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авторизация пользователя.
        /// </summary>
        internal static string MainForm_UserAuthorization {
            get {
                return ResourceManager.GetString("MainForm_UserAuthorization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы точно уверены, что хотите записать новые параметры?.
        /// </summary>
        internal static string MainForm_WriteSettingsConfirmation {
            get {
                return ResourceManager.GetString("MainForm_WriteSettingsConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный пароль.
        /// </summary>
        internal static string MainForm_WrongPassword {
            get {
                return ResourceManager.GetString("MainForm_WrongPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение типа подключения.
        /// </summary>
        internal static string ManipulationTypeChanging {
            get {
                return ResourceManager.GetString("ManipulationTypeChanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка осциллограмм...
        ///Не отключайте устройство от ПК до завершения загрузки осциллограмм.
        /// </summary>
        internal static string OscillLoading {
            get {
                return ResourceManager.GetString("OscillLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись параметров...
        ///Не отключайте устройство от ПК до завершения записи параметров.
        /// </summary>
        internal static string ParamsWriting {
            get {
                return ResourceManager.GetString("ParamsWriting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет опрос состояния передатчика...
        /// </summary>
        internal static string ReadingReceiverSignals {
            get {
                return ResourceManager.GetString("ReadingReceiverSignals", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap rus {
            get {
                object obj = ResourceManager.GetObject("rus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение последнего измерения тока/напряжения фазы А{0}.
        /// </summary>
        internal static string StatePanelMeas1 {
            get {
                return ResourceManager.GetString("StatePanelMeas1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение последнего измерения тока/напряжения фазы B{0}.
        /// </summary>
        internal static string StatePanelMeas2 {
            get {
                return ResourceManager.GetString("StatePanelMeas2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение последнего измерения тока/напряжения фазы С{0}.
        /// </summary>
        internal static string StatePanelMeas3 {
            get {
                return ResourceManager.GetString("StatePanelMeas3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение тока нулевой последовательности.
        /// </summary>
        internal static string StatePanelMeas4 {
            get {
                return ResourceManager.GetString("StatePanelMeas4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение тока нулевой последовательности по соц. методу.
        /// </summary>
        internal static string StatePanelMeas5 {
            get {
                return ResourceManager.GetString("StatePanelMeas5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение кол-ва событий HFT.
        /// </summary>
        internal static string TermEventsCtrlEventsCount {
            get {
                return ResourceManager.GetString("TermEventsCtrlEventsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение событий HFT...
        ///Левую кнопку мыши лучше пока не нажимать.
        /// </summary>
        internal static string TermEventsCtrlReadingEvents {
            get {
                return ResourceManager.GetString("TermEventsCtrlReadingEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все несохраненные данные будут потеряны!
        ///Перезапустить прибор?.
        /// </summary>
        internal static string TermRestartConfirmation {
            get {
                return ResourceManager.GetString("TermRestartConfirmation", resourceCulture);
            }
        }
        
        internal static string ToolTipState {
            get {
                return ResourceManager.GetString("ToolTipState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапстить прибор..
        /// </summary>
        internal static string TreeBuilder_Testing {
            get {
                return ResourceManager.GetString("TreeBuilder_Testing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переключение режима.
        /// </summary>
        internal static string WorkModeChanging {
            get {
                return ResourceManager.GetString("WorkModeChanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы точно уверены, что хотите записать новые параметры?.
        /// </summary>
        internal static string WritingParamsConfirmation {
            get {
                return ResourceManager.GetString("WritingParamsConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи параметров.
        /// </summary>
        internal static string WritingParamsError {
            get {
                return ResourceManager.GetString("WritingParamsError", resourceCulture);
            }
        }
    }
}
