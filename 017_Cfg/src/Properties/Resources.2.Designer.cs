namespace Cfg.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    public partial class Resources {
        
        public static string DIO_InputLinkExists {
            get {
                return ResourceManager.GetString("DIO_InputLinkExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на адрес приемника.
        /// </summary>
        public static string DIO_RecAddr {
            get {
                return ResourceManager.GetString("DIO_RecAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарезервированные адреса.
        /// </summary>
                public static string DIO_RecAddrReserv {
            get {
                return ResourceManager.GetString("DIO_RecAddrReserv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ работы приемника.
        /// </summary>
                public static string DIO_RecInOut {
            get {
                return ResourceManager.GetString("DIO_RecInOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        public static string DIO_Speed {
            get {
                return ResourceManager.GetString("DIO_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стоповый бит.
        /// </summary>
                public static string DIO_StopBits {
            get {
                return ResourceManager.GetString("DIO_StopBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейс синхронизирующей линии.
        /// </summary>
                public static string DIO_SyncLineInterface {
            get {
                return ResourceManager.GetString("DIO_SyncLineInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Порог времени.
        /// </summary>
                public static string DIO_TimeThresHold {
            get {
                return ResourceManager.GetString("DIO_TimeThresHold", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарезервированные адреса.
        /// </summary>
                public static string DIO_TransAddrReserv {
            get {
                return ResourceManager.GetString("DIO_TransAddrReserv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ работы передатчика.
        /// </summary>
                public static string DIO_TransferInOut {
            get {
                return ResourceManager.GetString("DIO_TransferInOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес передатчикa.
        /// </summary>
                public static string DIO_TransmAddr {
            get {
                return ResourceManager.GetString("DIO_TransmAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип интерфейса линии.
        /// </summary>
                public static string DIO_TypeLineInterface {
            get {
                return ResourceManager.GetString("DIO_TypeLineInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прямой.
        /// </summary>
        public static string Direct {
            get {
                return ResourceManager.GetString("Direct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}
        ///
        ///Каталог не найден. Удалить путь из списка?.
        /// </summary>
                public static string Directory0NotFoundRemovePathFromList {
            get {
                return ResourceManager.GetString("Directory0NotFoundRemovePathFromList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключить.
        /// </summary>
        public static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление оперативными блокировками запрещены.
        /// </summary>
        public static string DisableAllowed {
            get {
                return ResourceManager.GetString("DisableAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Терминал [{0}] отключен при использовании оперативных блокировок «ОДОЗИ».
        /// </summary>
        public static string DisabledTerminal0 {
            get {
                return ResourceManager.GetString("DisabledTerminal0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запретить расширенные функции работы с файлами.
        /// </summary>
                public static string DisableExtendedFileFunction {
            get {
                return ResourceManager.GetString("DisableExtendedFileFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запретить включение изменения настроек в режиме просмотра.
        /// </summary>
                public static string DisableOpenTestMode {
            get {
                return ResourceManager.GetString("DisableOpenTestMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсоединиться от терминала.
        /// </summary>
                public static string DisconnectButtonClick {
            get {
                return ResourceManager.GetString("DisconnectButtonClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить работу с терминалом.
        /// </summary>
                public static string DisconnectButtonTooltip {
            get {
                return ResourceManager.GetString("DisconnectButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Программа отсоединена от терминала.
        /// </summary>
                public static string Disconnected {
            get {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется отсоединение от терминала...
        /// </summary>
                public static string Disconnecting {
            get {
                return ResourceManager.GetString("Disconnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсоединяемся...
        /// </summary>
                public static string DisconnectingAll {
            get {
                return ResourceManager.GetString("DisconnectingAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется отсоединение...
        /// </summary>
                public static string DisconnectProcess {
            get {
                return ResourceManager.GetString("DisconnectProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введен вход дискретный.
        /// </summary>
        public static string DiscreteInputEntered {
            get {
                return ResourceManager.GetString("DiscreteInputEntered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретные входы.
        /// </summary>
        public static string DiscreteInputs {
            get {
                return ResourceManager.GetString("DiscreteInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить ко всем.
        /// </summary>
                public static string DiscreteInputsSettingsView_ApplyToAll {
            get {
                return ResourceManager.GetString("DiscreteInputsSettingsView_ApplyToAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретные выходы.
        /// </summary>
        public static string DiscreteOutputs {
            get {
                return ResourceManager.GetString("DiscreteOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретные сигналы.
        /// </summary>
        public static string DiscreteSignals {
            get {
                return ResourceManager.GetString("DiscreteSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль исправности диспетчера задач.
        /// </summary>
                public static string DispatcherSignalName {
            get {
                return ResourceManager.GetString("DispatcherSignalName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диспетчеризация.
        /// </summary>
        public static string Dispatching {
            get {
                return ResourceManager.GetString("Dispatching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индикация.
        /// </summary>
        public static string Display {
            get {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат.
        /// </summary>
        public static string DisplayFormat {
            get {
                return ResourceManager.GetString("DisplayFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим индикации аналоговых величин в терминале.
        /// </summary>
                public static string DisplayModeAnalogValuesInTerminal {
            get {
                return ResourceManager.GetString("DisplayModeAnalogValuesInTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индикация событий в меню на дисплее терминала.
        /// </summary>
                public static string DisplayOfEventsInTheMenuOnTheTerminalDisplay {
            get {
                return ResourceManager.GetString("DisplayOfEventsInTheMenuOnTheTerminalDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Т.(Тсз).
        /// </summary>
        public static string DisplayPoint {
            get {
                return ResourceManager.GetString("DisplayPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на режим индикации. Уставки могут быть изменены.
        /// </summary>
                public static string DisplaySettingsMode {
            get {
                return ResourceManager.GetString("DisplaySettingsMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Типа.
        /// </summary>
        public static string DisplayType {
            get {
                return ResourceManager.GetString("DisplayType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на не отображать.
        /// </summary>
        public static string DoNotDisplay {
            get {
                return ResourceManager.GetString("DoNotDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не отображать соединяемый терминал.
        /// </summary>
                public static string DoNotDisplayConnectedTerm {
            get {
                return ResourceManager.GetString("DoNotDisplayConnectedTerm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не показывать это окно.
        /// </summary>
                public static string DoNotShowThisDialog {
            get {
                return ResourceManager.GetString("DoNotShowThisDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Увеличить удвоенный период.
        /// </summary>
                public static string DoubleIncreasePeriodEnabled {
            get {
                return ResourceManager.GetString("DoubleIncreasePeriodEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При большой нагрузке в терминале, возможно, придется установить в „да“.
        /// </summary>
                public static string DoubleIncreasePeriodEnabledDesc {
            get {
                return ResourceManager.GetString("DoubleIncreasePeriodEnabledDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка завершена.
        /// </summary>
                public static string DownloadComplete {
            get {
                return ResourceManager.GetString("DownloadComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На устройстве сохранена осциллограмма: .
        /// </summary>
                public static string DownloadedOscillogramSpace {
            get {
                return ResourceManager.GetString("DownloadedOscillogramSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подкачка ПО терминала.
        /// </summary>
                public static string DownloadTerminalSoftware {
            get {
                return ResourceManager.GetString("DownloadTerminalSoftware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вниз.
        /// </summary>
                public static string DownMenuItem {
            get {
                return ResourceManager.GetString("DownMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диагностика работы DSP.
        /// </summary>
        public static string DspDiagnostics {
            get {
                return ResourceManager.GetString("DspDiagnostics", resourceCulture);
            }
        }
        
        public static string DspError {
            get {
                return ResourceManager.GetString("DspError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свободное время (в процентах) процессора DSP.
        /// </summary>
                public static string DspIdleTime {
            get {
                return ResourceManager.GetString("DspIdleTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние DSP.
        /// </summary>
        public static string DspStates {
            get {
                return ResourceManager.GetString("DspStates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рабочая частота DSP.
        /// </summary>
        public static string DspWorkingFreq {
            get {
                return ResourceManager.GetString("DspWorkingFreq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер сигнала «{0}» выходит за границы файла с условными обозначениями каналов.
        /// </summary>
                public static string DSSwIndexOutOfRange {
            get {
                return ResourceManager.GetString("DSSwIndexOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Динамический IP адрес.
        /// </summary>
        public static string DynamicIpEnable {
            get {
                return ResourceManager.GetString("DynamicIpEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ресурс ЭКА.
        /// </summary>
        public static string Eck {
            get {
                return ResourceManager.GetString("Eck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Источник индикации контроля ресурса ЭКА.
        /// </summary>
                public static string ECK1SourceIndicationMeasurings {
            get {
                return ResourceManager.GetString("ECK1SourceIndicationMeasurings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Источник уставок режима контроля ресурса ЭКА 1.
        /// </summary>
                public static string ECK1SourceManagementMode {
            get {
                return ResourceManager.GetString("ECK1SourceManagementMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление ЭКА.
        /// </summary>
        public static string EckManagement {
            get {
                return ResourceManager.GetString("EckManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Несущий сигнал ЭКА.
        /// </summary>
        public static string EckName {
            get {
                return ResourceManager.GetString("EckName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не сброшен сигнал «Несущая ЭКА».
        /// </summary>
                public static string ECKSignalNotReset {
            get {
                return ResourceManager.GetString("ECKSignalNotReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка управления.
        /// </summary>
        public static string EcuControlError {
            get {
                return ResourceManager.GetString("EcuControlError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароли.
        /// </summary>
        public static string ECUPasswords {
            get {
                return ResourceManager.GetString("ECUPasswords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать неактивные группы.
        /// </summary>
                public static string EditInactiveGroups {
            get {
                return ResourceManager.GetString("EditInactiveGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка.
        /// </summary>
                public static string Editing {
            get {
                return ResourceManager.GetString("Editing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование сигналов.
        /// </summary>
                public static string EditingSignals {
            get {
                return ResourceManager.GetString("EditingSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYBENORLocator.exe не найден. Укажите путь к SYBENORLocator.exe вручную..
        /// </summary>
                public static string SybenorLocator_NotFound_SpecifyPath {
            get {
                return ResourceManager.GetString("SybenorLocator_NotFound_SpecifyPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Электроэнергия.
        /// </summary>
                public static string ElectricPower {
            get {
                return ResourceManager.GetString("ElectricPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Почта отправителя:.
        /// </summary>
                public static string EmailFromColon {
            get {
                return ResourceManager.GetString("EmailFromColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В кому перечислите E-mail'ы получателей:.
        /// </summary>
                public static string EmailTosColon {
            get {
                return ResourceManager.GetString("EmailTosColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каталог не содержит файлов конфигурации.
        /// </summary>
                public static string EmptyDirectory {
            get {
                return ResourceManager.GetString("EmptyDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим эмуляции:.
        /// </summary>
                public static string EmulationModeSpace {
            get {
                return ResourceManager.GetString("EmulationModeSpace", resourceCulture);
            }
        }
        
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на отображать в режиме калибровки (входные дискреты).
        /// </summary>
                public static string EnableCalibrationMode {
            get {
                return ResourceManager.GetString("EnableCalibrationMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетевые пакеты управления разрешены.
        /// </summary>
        public static string EnableControlPackets {
            get {
                return ResourceManager.GetString("EnableControlPackets", resourceCulture);
            }
        }
        
        public static string EnabledOff {
            get {
                return ResourceManager.GetString("EnabledOff", resourceCulture);
            }
        }
        
        public static string EnabledOn {
            get {
                return ResourceManager.GetString("EnabledOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить интерфейс линии.
        /// </summary>
        public static string EnableLineInterface {
            get {
                return ResourceManager.GetString("EnableLineInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Огнаничение интервалов резервирования адресов.
        /// </summary>
        public static string EnableReserving {
            get {
                return ResourceManager.GetString("EnableReserving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать защищенное соединение:.
        /// </summary>
                public static string EnableSslColon {
            get {
                return ResourceManager.GetString("EnableSslColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить VLAN.
        /// </summary>
        public static string EnableVLAN {
            get {
                return ResourceManager.GetString("EnableVLAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включение режима имитации терминала....
        /// </summary>
        public static string EnablingSimulation {
            get {
                return ResourceManager.GetString("EnablingSimulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на После двух секунд терминал будет переведен в режим имитации.
        ///  Это безопасная операция, аппаратные функции в терминале выполняться не будут..
        /// </summary>
                public static string EnablingSimulationDesc {
            get {
                return ResourceManager.GetString("EnablingSimulationDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включить режим имитации до повторного пуска.
        /// </summary>
        public static string EnablingSimulationForPass {
            get {
                return ResourceManager.GetString("EnablingSimulationForPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Окончание преобразования в формат comtrade.
        /// </summary>
        public static string EndConvertingToComtrade {
            get {
                return ResourceManager.GetString("EndConvertingToComtrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работа с терминалом...
        /// </summary>
                public static string EndRequestOscillograms {
            get {
                return ResourceManager.GetString("EndRequestOscillograms", resourceCulture);
            }
        }
        
        public static string EnglishNameShort {
            get {
                return ResourceManager.GetString("EnglishNameShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вход.
        /// </summary>
        public static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вести корректировку.
        /// </summary>
        public static string EnterCorrection {
            get {
                return ResourceManager.GetString("EnterCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP-адрес шлюза:.
        /// </summary>
                public static string EnterGateIpAddressColon {
            get {
                return ResourceManager.GetString("EnterGateIpAddressColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP-адрес терминала:.
        /// </summary>
                public static string EnterIpAddressTerminalColon {
            get {
                return ResourceManager.GetString("EnterIpAddressTerminalColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите число.
        /// </summary>
        public static string EnterNumber {
            get {
                return ResourceManager.GetString("EnterNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ввод защиты.
        /// </summary>
                public static string EnterProtect {
            get {
                return ResourceManager.GetString("EnterProtect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В случае настройки защиты должны быть введены значения измеренные прибором передающим радиосигнал в зоне действия защиты для всех значимых радиочастот (48-500 кГц).
        /// </summary>
                public static string EnterValuesMeasuredDeviceTransmittingHfSignal {
            get {
                return ResourceManager.GetString("EnterValuesMeasuredDeviceTransmittingHfSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В случае настройки защиты должны быть введены значения, измеренные прибором, передающим сигнал или имитирующий команду.
        /// </summary>
                public static string EnterValuesMeasuredDeviceTransmittingSignalOrCommand {
            get {
                return ResourceManager.GetString("EnterValuesMeasuredDeviceTransmittingSignalOrCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ввод.
        /// </summary>
        public static string Entrance {
            get {
                return ResourceManager.GetString("Entrance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error.
        /// </summary>
        public static string Error0 {
            get {
                return ResourceManager.GetString("Error0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лимит активных сессий пользователя {0}  достигнут.
        /// </summary>
                public static string ErrorActiveUserSessionLimit0 {
            get {
                return ResourceManager.GetString("ErrorActiveUserSessionLimit0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при попытке применить конфигурацию..
        /// </summary>
                public static string ErrorApplyingConfig {
            get {
                return ResourceManager.GetString("ErrorApplyingConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обнаружены одинаковые номера приоритетов внутри группы.
        /// </summary>
                public static string ErrorAreIdenticalPriorityNumbersWithinTheGroup {
            get {
                return ResourceManager.GetString("ErrorAreIdenticalPriorityNumbersWithinTheGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка аутентификации.
        /// </summary>
        public static string ErrorAuthentication {
            get {
                return ResourceManager.GetString("ErrorAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка побитового суммирования.
        /// </summary>
        public static string ErrorBitSum {
            get {
                return ResourceManager.GetString("ErrorBitSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения из буфера.
        /// </summary>
        public static string ErrorBufferRead {
            get {
                return ResourceManager.GetString("ErrorBufferRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя файла cfg.omp содержит нечитаемые символы.
        /// </summary>
                public static string ErrorCfgOmpFileName {
            get {
                return ResourceManager.GetString("ErrorCfgOmpFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи в буфер активной группы уставок.
        /// </summary>
                public static string ErrorChangeSettingGroup {
            get {
                return ResourceManager.GetString("ErrorChangeSettingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи в буфер состояния.
        /// </summary>
                public static string ErrorChangeState01 {
            get {
                return ResourceManager.GetString("ErrorChangeState01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка файла конфигурации и передача ее в прибор закончилась неудачей..
        /// </summary>
                public static string ErrorCheckCfgFileAndUploadFailed {
            get {
                return ResourceManager.GetString("ErrorCheckCfgFileAndUploadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описанный в sh.ini конфигурационный файл не найден..
        /// </summary>
                public static string ErrorConfDescribedInShIniIsNotFound {
            get {
                return ResourceManager.GetString("ErrorConfDescribedInShIniIsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка подключения {0} к {1}.
        /// </summary>
        public static string ErrorConnectingTo01 {
            get {
                return ResourceManager.GetString("ErrorConnectingTo01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка преобразования в формат comtrade.
        /// </summary>
                public static string ErrorConvertingToComtrade {
            get {
                return ResourceManager.GetString("ErrorConvertingToComtrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка передачи данных страницы {0}.
        /// </summary>
                public static string ErrorDataUpdatingPage0 {
            get {
                return ResourceManager.GetString("ErrorDataUpdatingPage0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка передачи данных страницы {0}-{1}.
        /// </summary>
                public static string ErrorDataUpdatingPage012 {
            get {
                return ResourceManager.GetString("ErrorDataUpdatingPage012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка декодирования.
        /// </summary>
                public static string ErrorDecode {
            get {
                return ResourceManager.GetString("ErrorDecode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка преобразования считанных с терминала осциллограмм.
        /// </summary>
                public static string ErrorDownloadedOscillograms {
            get {
                return ResourceManager.GetString("ErrorDownloadedOscillograms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при импорте (в секции «Смещение нуля АЦП и калибровки»).
        /// </summary>
                public static string ErrorDuringImportInZeroOffsetSection {
            get {
                return ResourceManager.GetString("ErrorDuringImportInZeroOffsetSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error from terminal {0}.
        /// </summary>
                public static string ErrorFromterminal0 {
            get {
                return ResourceManager.GetString("ErrorFromterminal0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при получении списка групп и прав пользователя..
        /// </summary>
                public static string ErrorGettingListOfGroupsAndPermissionsFromUser {
            get {
                return ResourceManager.GetString("ErrorGettingListOfGroupsAndPermissionsFromUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка пполучения списка пользователей..
        /// </summary>
                public static string ErrorGettingUserList {
            get {
                return ResourceManager.GetString("ErrorGettingUserList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка получения информации о правах пользователя..
        /// </summary>
                public static string ErrorGettingUserPermission {
            get {
                return ResourceManager.GetString("ErrorGettingUserPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации буферов выполнения описания конфигурации..
        /// </summary>
                public static string ErrorInitializingConfigurationDescriptionBuffers {
            get {
                return ResourceManager.GetString("ErrorInitializingConfigurationDescriptionBuffers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации карты памяти. .
        /// </summary>
                public static string ErrorInitMemMap {
            get {
                return ResourceManager.GetString("ErrorInitMemMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации таблицы описания конфигурации {0}..
        /// </summary>
                public static string ErrorInitMemMap0 {
            get {
                return ResourceManager.GetString("ErrorInitMemMap0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации буфера защиты..
        /// </summary>
                public static string ErrorInitProtectToPoin {
            get {
                return ResourceManager.GetString("ErrorInitProtectToPoin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в имени канала.
        /// </summary>
                public static string ErrorInTheChannelName {
            get {
                return ResourceManager.GetString("ErrorInTheChannelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка Load.
        /// </summary>
                public static string ErrorLoad {
            get {
                return ResourceManager.GetString("ErrorLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке файла событий..
        /// </summary>
                public static string ErrorLoadEventFile {
            get {
                return ResourceManager.GetString("ErrorLoadEventFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке всех данных aclbuffer..
        /// </summary>
                public static string ErrorLoadingAllAclbufferData {
            get {
                return ResourceManager.GetString("ErrorLoadingAllAclbufferData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки файла событий..
        /// </summary>
                public static string ErrorLoadingEventFile {
            get {
                return ResourceManager.GetString("ErrorLoadingEventFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке событий.
        /// </summary>
                public static string ErrorLoadingLog {
            get {
                return ResourceManager.GetString("ErrorLoadingLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке данных администрирования пользователей..
        /// </summary>
                public static string ErrorLoadingUserAdministrationData {
            get {
                return ResourceManager.GetString("ErrorLoadingUserAdministrationData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке журнала безопасности.
        /// </summary>
                public static string ErrorLoadSecurityLog {
            get {
                return ResourceManager.GetString("ErrorLoadSecurityLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код 0, ошибки нет..
        /// </summary>
                public static string ErrorMsgCode1 {
            get {
                return ResourceManager.GetString("ErrorMsgCode1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код 1, ошибка диапазона группы посылок Goose сообщений.
        /// </summary>
                public static string ErrorMsgCode2 {
            get {
                return ResourceManager.GetString("ErrorMsgCode2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код 2, конфликт адресов MAC. Внутри группы Goose сообщений нельзя использовать одинаковые адреса У сообщений с неуникальными адресами выставлен признак ошибки «X».
        /// </summary>
                public static string ErrorMsgCode3 {
            get {
                return ResourceManager.GetString("ErrorMsgCode3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код 3, недопустимое число было задано для Max/Min time.
        /// </summary>
                public static string ErrorMsgCode4 {
            get {
                return ResourceManager.GetString("ErrorMsgCode4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код 4, ошибка в уникальном номере посылки внутри группы.
        /// </summary>
                public static string ErrorMsgCode5 {
            get {
                return ResourceManager.GetString("ErrorMsgCode5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код 6, ошибка в номере версии посылки GOOSE сообщения.
        /// </summary>
                public static string ErrorMsgCode6 {
            get {
                return ResourceManager.GetString("ErrorMsgCode6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код 7, ошибка в имени GOOSE области.
        /// </summary>
                public static string ErrorMsgCode7 {
            get {
                return ResourceManager.GetString("ErrorMsgCode7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для преобразования выделенной осциллограммы необходимо программное обеспечение Microsoft EXCEL, установите Micro-soft EXCEL или отмените преобразование..
        /// </summary>
                public static string ErrorNotFoundExcel {
            get {
                return ResourceManager.GetString("ErrorNotFoundExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл {0} не найден..
        /// </summary>
                public static string ErrorNotFoundOscillViewer0 {
            get {
                return ResourceManager.GetString("ErrorNotFoundOscillViewer0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка!.
        /// </summary>
        public static string ErrorOnly {
            get {
                return ResourceManager.GetString("ErrorOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при открытии архива для офлайн-просмотра {0}..
        /// </summary>
                public static string ErrorOpeningArchiveForOfflineViewing0 {
            get {
                return ResourceManager.GetString("ErrorOpeningArchiveForOfflineViewing0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось открыть узел.
        /// </summary>
        public static string ErrorOpenOscillNode {
            get {
                return ResourceManager.GetString("ErrorOpenOscillNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при упаковке файла конфигурации.
        /// </summary>
                public static string ErrorPackingConfigFile {
            get {
                return ResourceManager.GetString("ErrorPackingConfigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при упаковке файла конфигурации {0}.
        /// </summary>
                public static string ErrorPackingConfigFile0 {
            get {
                return ResourceManager.GetString("ErrorPackingConfigFile0", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Ищет локализованную строку, похожую на Error parsing .CommandResults.xml.
        /// </summary>
                public static string ErrorParsingAclcommandCommandResults {
            get {
                return ResourceManager.GetString("ErrorParsingAclcommandCommandResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка разбора конфигурационного файла.
        /// </summary>
                public static string ErrorParsingConfigurationFile {
            get {
                return ResourceManager.GetString("ErrorParsingConfigurationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при разборе файла событий..
        /// </summary>
                public static string ErrorparsingEventFile {
            get {
                return ResourceManager.GetString("ErrorparsingEventFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при разборе файла {0}.
        /// </summary>
                public static string ErrorParsingFile {
            get {
                return ResourceManager.GetString("ErrorParsingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при чтении сетпоинта №{0}..
        /// </summary>
                public static string ErrorParsingSetpointNo0 {
            get {
                return ResourceManager.GetString("ErrorParsingSetpointNo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при разборе файла уставок.
        /// </summary>
                public static string ErrorParsingSettingsFile {
            get {
                return ResourceManager.GetString("ErrorParsingSettingsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при разборе файла sh.ini .
        /// </summary>
                public static string ErrorParsingShIniFile {
            get {
                return ResourceManager.GetString("ErrorParsingShIniFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка разбора свитч-путей {0}.
        /// </summary>
                public static string ErrorParsingThePathSwitchOptions {
            get {
                return ResourceManager.GetString("ErrorParsingThePathSwitchOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при разборе файла version.ini .
        /// </summary>
                public static string ErrorParsingVersionIniFile {
            get {
                return ResourceManager.GetString("ErrorParsingVersionIniFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении операции...
        /// </summary>
        public static string ErrorPerformingOperation {
            get {
                return ResourceManager.GetString("ErrorPerformingOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка сигнала пункта.
        /// </summary>
        public static string ErrorPointSignal {
            get {
                return ResourceManager.GetString("ErrorPointSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения данных страницы {0}-{1}.
        /// </summary>
                public static string ErrorReadData012 {
            get {
                return ResourceManager.GetString("ErrorReadData012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при чтении .CommandResults.xml.
        /// </summary>
                public static string ErrorReadingAclcommandCommandResults {
            get {
                return ResourceManager.GetString("ErrorReadingAclcommandCommandResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения версии ВПО EMCO_H7.
        /// </summary>
                public static string ErrorReadingAclVersion {
            get {
                return ResourceManager.GetString("ErrorReadingAclVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения сигналов состояния терминала.
        /// </summary>
                public static string ErrorReadingterminalStatusSignals {
            get {
                return ResourceManager.GetString("ErrorReadingterminalStatusSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при считывании файла уставок.
        /// </summary>
                public static string ErrorReadingTheSettingsFile {
            get {
                return ResourceManager.GetString("ErrorReadingTheSettingsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения блока памяти {0}..
        /// </summary>
                public static string ErrorReadMemoryIntoBlock0 {
            get {
                return ResourceManager.GetString("ErrorReadMemoryIntoBlock0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения информации о защите {0}..
        /// </summary>
                public static string ErrorReadProtectDescription0 {
            get {
                return ResourceManager.GetString("ErrorReadProtectDescription0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения активной группы уставок.
        /// </summary>
                public static string ErrorReadSettingsGroup {
            get {
                return ResourceManager.GetString("ErrorReadSettingsGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения буфера имитации.
        /// </summary>
                public static string ErrorReadSimulationBuffer {
            get {
                return ResourceManager.GetString("ErrorReadSimulationBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения буфера рле.
        /// </summary>
                public static string ErrorReadTwflBuffer {
            get {
                return ResourceManager.GetString("ErrorReadTwflBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при повторном обновлении узла.
        /// </summary>
                public static string ErrorRepeatUpdatingNode {
            get {
                return ResourceManager.GetString("ErrorRepeatUpdatingNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении..
        /// </summary>
        public static string ErrorSaving {
            get {
                return ResourceManager.GetString("ErrorSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении файла.
        /// </summary>
                public static string ErrorSavingFile {
            get {
                return ResourceManager.GetString("ErrorSavingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении файла конфигурации профиля..
        /// </summary>
                public static string ErrorSavingProfileSettingsFile {
            get {
                return ResourceManager.GetString("ErrorSavingProfileSettingsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обнаружены ошибки в конфигурации:{0}.
        /// </summary>
                public static string ErrorsDetectedInConfig {
            get {
                return ResourceManager.GetString("ErrorsDetectedInConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при отправке данных на сервер.
        /// </summary>
                public static string ErrorSendingDataToServer {
            get {
                return ResourceManager.GetString("ErrorSendingDataToServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при отправке осциллограммы на почтовый сервер: {0}.
        /// </summary>
                public static string ErrorSendingOscillogramByEmail {
            get {
                return ResourceManager.GetString("ErrorSendingOscillogramByEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка установки базового пути для сохранения осциллограмм.
        /// </summary>
                public static string ErrorSetBasePathSaveOscill {
            get {
                return ResourceManager.GetString("ErrorSetBasePathSaveOscill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка суммирования.
        /// </summary>
        public static string ErrorSetSum {
            get {
                return ResourceManager.GetString("ErrorSetSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при отправке команды терминалу.
        /// </summary>
                public static string ErrorStateTerminal {
            get {
                return ResourceManager.GetString("ErrorStateTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка распаковки архива.
        /// </summary>
                public static string ErrorUnpackingArchive {
            get {
                return ResourceManager.GetString("ErrorUnpackingArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка распаковки архива {0}.
        /// </summary>
                public static string ErrorUnpackingArchive0 {
            get {
                return ResourceManager.GetString("ErrorUnpackingArchive0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка распаковки файлов журнала безопасности.
        /// </summary>
                public static string ErrorUnpackingSecurityLogFiles {
            get {
                return ResourceManager.GetString("ErrorUnpackingSecurityLogFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка во время распаковки осциллограммы.
        /// </summary>
                public static string ErrorUnpackOacillogram {
            get {
                return ResourceManager.GetString("ErrorUnpackOacillogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обновления {0}.
        /// </summary>
        public static string ErrorUpdating0 {
            get {
                return ResourceManager.GetString("ErrorUpdating0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обновления node {0}, {1}.
        /// </summary>
                public static string ErrorUpdatingNodes01 {
            get {
                return ResourceManager.GetString("ErrorUpdatingNodes01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при обновлении страницы {0}.
        /// </summary>
                public static string ErrorUpdatingPage0 {
            get {
                return ResourceManager.GetString("ErrorUpdatingPage0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при передаче в терминал конфигурации: [{0}].
        /// </summary>
                public static string ErrorUploadConfigFile {
            get {
                return ResourceManager.GetString("ErrorUploadConfigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при передаче файла конфигурации в терминал.
        /// </summary>
                public static string ErrorUploadConfigFileToTerminal {
            get {
                return ResourceManager.GetString("ErrorUploadConfigFileToTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при передаче файла конфигурации в терминал - {0}.
        /// </summary>
                public static string ErrorUploadConfigFileToTerminal0 {
            get {
                return ResourceManager.GetString("ErrorUploadConfigFileToTerminal0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при передаче файла конфигурации...
        /// </summary>
                public static string ErrorUploadDspConfigFile {
            get {
                return ResourceManager.GetString("ErrorUploadDspConfigFile", resourceCulture);
            }
        }
         
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Проверьте адрес терминала.
        /// </summary>
        public static string ErrorValidationAddressTerminal {
            get {
                return ResourceManager.GetString("ErrorValidationAddressTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Неправильный IP-адрес.
        /// </summary>
                public static string ErrorValidationIpAddress {
            get {
                return ResourceManager.GetString("ErrorValidationIpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Неправильный IP-адрес шлюза.
        /// </summary>
                public static string ErrorValidationIpAddressGate {
            get {
                return ResourceManager.GetString("ErrorValidationIpAddressGate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Неправильный IP-адрес для шлюза.
        /// </summary>
                public static string ErrorValidationIpAddressToGate {
            get {
                return ResourceManager.GetString("ErrorValidationIpAddressToGate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Неправильный порт.
        /// </summary>
                public static string ErrorValidationPort {
            get {
                return ResourceManager.GetString("ErrorValidationPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Проверьте TCP-порт.
        /// </summary>
                public static string ErrorValidationTcpPort {
            get {
                return ResourceManager.GetString("ErrorValidationTcpPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при запросе уникального ключа..
        /// </summary>
                public static string ErrorWhenRequestingUniqueKey {
            get {
                return ResourceManager.GetString("ErrorWhenRequestingUniqueKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при работе с осциллограммой: {0}.
        /// </summary>
                public static string ErrorWorkOscillogram0 {
            get {
                return ResourceManager.GetString("ErrorWorkOscillogram0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка WriteCommand sub_write_config.
        /// </summary>
                public static string ErrorWriteCofigWriteCommand {
            get {
                return ResourceManager.GetString("ErrorWriteCofigWriteCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка передачи данных страницы {0}-{1}.
        /// </summary>
                public static string ErrorWriteData01 {
            get {
                return ResourceManager.GetString("ErrorWriteData01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка WriteCommand sub_write_config.
        /// </summary>
                public static string ErrorWritingAclcommandCommand {
            get {
                return ResourceManager.GetString("ErrorWritingAclcommandCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при записи команды смены группы уставок.
        /// </summary>
                public static string ErrorWritingCommandToChangeTheSettingGroup {
            get {
                return ResourceManager.GetString("ErrorWritingCommandToChangeTheSettingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи файла.
        /// </summary>
        public static string ErrorWritingFiles {
            get {
                return ResourceManager.GetString("ErrorWritingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при записи параметров для тестового рел..
        /// </summary>
                public static string ErrorWritingTestRelayParameters {
            get {
                return ResourceManager.GetString("ErrorWritingTestRelayParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи в буфер имитации.
        /// </summary>
                public static string ErrorWritingToBuffer {
            get {
                return ResourceManager.GetString("ErrorWritingToBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оценочные значения.
        /// </summary>
        public static string EstimatedValues {
            get {
                return ResourceManager.GetString("EstimatedValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Событие.
        /// </summary>
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда создания файла событий завершилась неудачей..
        /// </summary>
                public static string EventFileCreationCommandFailed {
            get {
                return ResourceManager.GetString("EventFileCreationCommandFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Журнал событий.
        /// </summary>
        public static string EventLog {
            get {
                return ResourceManager.GetString("EventLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название события.
        /// </summary>
        public static string EventName {
            get {
                return ResourceManager.GetString("EventName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистратор событий.
        /// </summary>
        public static string EventRegistrator {
            get {
                return ResourceManager.GetString("EventRegistrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на События.
        /// </summary>
        public static string Events {
            get {
                return ResourceManager.GetString("Events", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Точный канал.
        /// </summary>
        public static string ExactChannel {
            get {
                return ResourceManager.GetString("ExactChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение одного из двух настраиваемых параметров в сообщении GOOSE – номер набора данных, смещение маркера данных заголовка сообщения GOOSE – превышает максимально допустимое..
        /// </summary>
                public static string ExceededMaximumSizeOfInGooseMessage {
            get {
                return ResourceManager.GetString("ExceededMaximumSizeOfInGooseMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operation requires excellent terminal mode. Please switch to mode «Excellent»..
        /// </summary>
                public static string ExcellentTerminalModeRequired {
            get {
                return ResourceManager.GetString("ExcellentTerminalModeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокол обмена.
        /// </summary>
        public static string ExchangeProtocol {
            get {
                return ResourceManager.GetString("ExchangeProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение команды....
        /// </summary>
                public static string ExecuteCommandProgress {
            get {
                return ResourceManager.GetString("ExecuteCommandProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выход.
        /// </summary>
                public static string ExitMenuItem {
            get {
                return ResourceManager.GetString("ExitMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть программу при закрытии окна.
        /// </summary>
                public static string ExitProgramOnCloseWindow {
            get {
                return ResourceManager.GetString("ExitProgramOnCloseWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Развернуть.
        /// </summary>
        public static string Expand {
            get {
                return ResourceManager.GetString("Expand", resourceCulture);
            }
        }
    }
}
