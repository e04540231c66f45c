namespace Cfg.Properties {
    
    
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    public partial class Resources {
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Настройка защит
        ///&lt;SubMenu&gt;
        ///
        ///	&lt;MenuItem Type=&quot;Table&quot; Name=&quot;CarryLineProtCFG&quot; Content=&quot;Токовая защита ВЛ&quot;&gt;
        ///		&lt;AllowDisallow Name=&quot;ALLOWTOKZDPTIME1OPTIONS2&quot; Name_0=&quot;ALLOWTOKZDPTIME2OPTIONS2&quot; Name_1=&quot;ALLOWTOKZDPTIME3OPTIONS2&quot; Name_2=&quot;ALLOWTOKZDPTIME4OPTIONS2&quot; Name_3=&quot;ALLOWTOKZDPTIME5OPTIONS2&quot; /&gt;
        ///		&lt;OnOff Name=&quot;ALLOWZDIT1OPTIONS1&quot; Name_0=&quot;ALLOWZDIT2OPTIONS1&quot; Name_1=&quot;ALLOWZDIT3OPTIONS1&quot; Name_2=&quot;ALLOWZDIT4OPTIONS1&quot; Name_3=&quot;I04MTZ03OPTIONS2&quot; Name_4=&quot;I07MTZ04OPTIONS2&quot; Name_5=&quot;I10MTZ _6=&quot;ALLOWZDMTZ1OPTIONS2&quot; Name_7=&quot;ALLOWZDMTZ4OPTIONS2&quot; /&gt;
        ///	&lt;/MenuItem&gt;
        ///	&lt;MenuItem Type=&quot;Table&quot; Name=&quot;CarryLineProt6CFG&quot; Content=&quot;Дистанционная защита ВЛ&quot;&gt;
        ///		&lt;AllowDisallow Name=&quot;ALLOWRSTOPDZDELAY1OPTIONS9&quot; Name_0=&quot;ALLOWRSTOPDZDELAY2OPTIONS9&quot; Name_1=&quot;ALLOWRSTOPDZDELAY3OPTIONS9&quot; Name_2=&quot;ALLOWRSTOPDZDELAY4OPTIONS9&quot; Name_3=&quot;ALLOWRSTOPDZDELAY5OPTIONS9&quot; Name_4=&quot;ALLOWRSTOPDZDELAY6OPTIONS9&quot; Name_5=&quot;ALLOWPOWEROUTOFSTEP1OPTIONS16&quot; Name_6=&quot;ALLOWPOWEROUTOFSTEP2OPTIONS16&quot; Name_7=&quot;ALLOWPOWEROUTOFSTEP3OPTIONS16&quot; Name_8=&quot;ALLOWPOWEROUTOFSTEP4OPTIONS16&quot; Name_9=&quot;ALLOWPOWEROUTOFSTEP5OPTIONS16&quot; Name_10=&quot;ALLOWPOWEROUTOFSTEP6OPTIONS16&quot; Name_11=&quot;ALLOWPOWEROUTOFSTEP7OPTIONS16&quot; Name_12=&quot;ALLOWPOWEROUTOFSTEP8OPTIONS16&quot; Name_13=&quot;ALLOWPOWEROUTOFSTEP9OPTIONS16&quot; Name_14=&quot;ALLOWPOWEROUTOF [остаток строки не уместился]&quot;;.
        /// </summary>
        public static string HFProtectSettings {
            get {
                return ResourceManager.GetString("HFProtectSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Команда записи Приемник.
        /// </summary>
        public static string HFReceiverCommand {
            get {
                return ResourceManager.GetString("HFReceiverCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Команда записи Передатчик.
        /// </summary>
        public static string HFTransmitterCommand {
            get {
                return ResourceManager.GetString("HFTransmitterCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Текущие измерения.
        /// </summary>
        public static string HFTTerminalInfoControl_Current_measures {
            get {
                return ResourceManager.GetString("HFTTerminalInfoControl_Current_measures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Влм. ток.
        /// </summary>
        public static string HFTTerminalInfoControl_I_line {
            get {
                return ResourceManager.GetString("HFTTerminalInfoControl_I_line", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Pп.
        /// </summary>
        public static string HFTTerminalInfoControl_Pp {
            get {
                return ResourceManager.GetString("HFTTerminalInfoControl_Pp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Время опроса канала.
        /// </summary>
        public static string HFTTerminalInfoControl_Time_to_cycle_AC {
            get {
                return ResourceManager.GetString("HFTTerminalInfoControl_Time_to_cycle_AC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Влм. напр..
        /// </summary>
        public static string HFTTerminalInfoControl_U_line {
            get {
                return ResourceManager.GetString("HFTTerminalInfoControl_U_line", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Pс1 относительно Pп.
        /// </summary>
        public static string HFTTerminalInfoControl_Рc1 {
            get {
                return ResourceManager.GetString("HFTTerminalInfoControl_Рc1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Pс2 относительно Pп.
        /// </summary>
        public static string HFTTerminalInfoControl_Рc2 {
            get {
                return ResourceManager.GetString("HFTTerminalInfoControl_Рc2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Провода ВЧ.
        /// </summary>
        public static string HFTTermoinalInfoControl_AC_work_mode {
            get {
                return ResourceManager.GetString("HFTTermoinalInfoControl_AC_work_mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Ошибка чтения HF команды.
        /// </summary>
        public static string HFTWorkModeViewModel_OnUpdateTimer_Writing_command_error {
            get {
                return ResourceManager.GetString("HFTWorkModeViewModel_OnUpdateTimer_Writing_command_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Скрыть панель поиска.
        /// </summary>
        public static string HideSearchBar {
            get {
                return ResourceManager.GetString("HideSearchBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Тестирование команд каналов ВЧ.
        /// </summary>
        public static string HighFrequencyCommandTesting {
            get {
                return ResourceManager.GetString("HighFrequencyCommandTesting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Тестирование команд ЛС.
        /// </summary>
        public static string HighLineInterfaceCommandTesting {
            get {
                return ResourceManager.GetString("HighLineInterfaceCommandTesting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Идентификаторы наборов GOOSE входящих приложений с одинаковыми значениями mac-адреса подписки данных не уникальны.
        /// </summary>
        public static string IdentifiersOfGooseInboxApplicationWithSameMacAddressUniqueValues {
            get {
                return ResourceManager.GetString("IdentifiersOfGooseInboxApplicationWithSameMacAddressUniqueValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную ID VLAN.
        /// </summary>
        public static string IDVLAN {
            get {
                return ResourceManager.GetString("IDVLAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректное значение &apos;ID VLAN&apos;.
        /// </summary>
        public static string IdVlanError {
            get {
                return ResourceManager.GetString("IdVlanError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную МЭК-60870-5-103.
        /// </summary>
        public static string IEC60870_5_103 {
            get {
                return ResourceManager.GetString("IEC60870_5_103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную МЭК-60870-5-104.
        /// </summary>
        public static string IEC60870_5_104 {
            get {
                return ResourceManager.GetString("IEC60870_5_104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Запущен процесс импорта данных из файла конфигурации станции МЭК-61850.
        /// </summary>
        public static string IEC61850DataImporter_ImportStartedMessage {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ImportStartedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Аналоговые.
        /// </summary>
        public static string Iec61850DataSetsViewModel_Analog {
            get {
                return ResourceManager.GetString("Iec61850DataSetsViewModel_Analog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Вспомогательные.
        /// </summary>
        public static string Iec61850DataSetsViewModel_Auxiliary {
            get {
                return ResourceManager.GetString("Iec61850DataSetsViewModel_Auxiliary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Дискретные.
        /// </summary>
        public static string Iec61850DataSetsViewModel_Digital {
            get {
                return ResourceManager.GetString("Iec61850DataSetsViewModel_Digital", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Достигнуто максимальное количество наборов данных/узлов.
        /// </summary>
        public static string Iec61850DataSetsViewModel_MaxCountAchieved {
            get {
                return ResourceManager.GetString("Iec61850DataSetsViewModel_MaxCountAchieved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Добавлено максимальное количество наборов данных в одну цепочку, всего {0} наборов данных.
        /// </summary>
        public static string Iec61850DataSetsViewModel_MaximumChainCountAdded {
            get {
                return ResourceManager.GetString("Iec61850DataSetsViewModel_MaximumChainCountAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Смешанные.
        /// </summary>
        public static string Iec61850DataSetsViewModel_Mixed {
            get {
                return ResourceManager.GetString("Iec61850DataSetsViewModel_Mixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Вспомогательные сигналы ({0}).
        /// </summary>
        public static string Iec61850DataSetViewMode_AuxiliarySignals {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewMode_AuxiliarySignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Дополнительные узлы.
        /// </summary>
        public static string Iec61850DataSetViewModel_AdditionalNodes {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_AdditionalNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Аналоговые входы.
        /// </summary>
        public static string Iec61850DataSetViewModel_AnalogInputs {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_AnalogInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Состояния блоков.
        /// </summary>
        public static string Iec61850DataSetViewModel_BlockStates {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_BlockStates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Расчетные величины.
        /// </summary>
        public static string Iec61850DataSetViewModel_CalculatedValues {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_CalculatedValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Дискретные входы.
        /// </summary>
        public static string Iec61850DataSetViewModel_DiscreteInputs {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_DiscreteInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Дискретные выходы.
        /// </summary>
        public static string Iec61850DataSetViewModel_DiscreteOutputs {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_DiscreteOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Состояния DSP.
        /// </summary>
        public static string Iec61850DataSetViewModel_DSPstates {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_DSPstates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Состояние светодиодов.
        /// </summary>
        public static string Iec61850DataSetViewModel_LedState {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_LedState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Логические сигналы.
        /// </summary>
        public static string Iec61850DataSetViewModel_LogicalSignals {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_LogicalSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Сигналы ССФ.
        /// </summary>
        public static string Iec61850DataSetViewModel_SSFsignals {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_SSFsignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Состояния входной GOOSE подписки.
        /// </summary>
        public static string Iec61850DataSetViewModel_StateofInputGOOSEsubscription {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_StateofInputGOOSEsubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Органы управления.
        /// </summary>
        public static string Iec61850DataSetViewModel_SwitchControls {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_SwitchControls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Сменены свойства в Наборе EKC....
        /// </summary>
        public static string Iec61850DataSetViewModel_UpdateProperties_EKC {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_UpdateProperties_EKC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную В строковых значениях и длинном имени есть некорректные символы.
        /// </summary>
        public static string Iec61850Helper_IncorrectSymbolsInStringOrLongName {
            get {
                return ResourceManager.GetString("Iec61850Helper_IncorrectSymbolsInStringOrLongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Подробнее в логе....
        /// </summary>
        public static string Iec61850InGooseItemsView_DetailsInLog {
            get {
                return ResourceManager.GetString("Iec61850InGooseItemsView_DetailsInLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Ошибка при импорте файла.
        /// </summary>
        public static string Iec61850InGooseItemsView_ErrorFileImport {
            get {
                return ResourceManager.GetString("Iec61850InGooseItemsView_ErrorFileImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Есть GOOSE подписки, которые отличаются от уже добавленных. Добавить в список импорта?.
        /// </summary>
        public static string Iec61850InGooseItemsView_GooseInImportList {
            get {
                return ResourceManager.GetString("Iec61850InGooseItemsView_GooseInImportList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Наборы данных для отчетных блоков и GOOSE режимов должны быть разными.
        /// </summary>
        public static string Iec61850OutGoosePacketViewModel_DataSets_for_ReportBlocks_and_OutGoose_must_be_different {
            get {
                return ResourceManager.GetString("Iec61850OutGoosePacketViewModel_DataSets_for_ReportBlocks_and_OutGoose_must_be_differe" +
                        "nt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Буферизуемый аналоговые.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_BufferedAnalog {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_BufferedAnalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Буферизуемый вспомогательные.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_BufferedAuxiliary {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_BufferedAuxiliary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Буферизуемый дискретные.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_BufferedDiscrete {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_BufferedDiscrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Буферизуемый смешанные.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_BufferedMixed {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_BufferedMixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную {0}.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_CountOfCopyOfReportBlock {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_CountOfCopyOfReportBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Удалите выделенных представителей из набора данных, которые превышают максимальную длину идентификатора отчетного блока (65 символов).
        /// </summary>
        public static string Iec61850ReportBlockViewModel_IDReportBlockMaxLengthChar {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_IDReportBlockMaxLengthChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную 02)Отчетные блоки.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_ReportBlock {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_ReportBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Идентификатор отчетного блока (RptID).
        /// </summary>
        public static string Iec61850ReportBlockViewModel_ReportBlockIdentifier {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_ReportBlockIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Небуферизуемый аналоговые.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_UnbufferedAnalog {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_UnbufferedAnalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Небуфериуемый вспомогательные.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_UnbufferedAuxiliary {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_UnbufferedAuxiliary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Небуферизуемый дискретные.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_UnbufferedDiscrete {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_UnbufferedDiscrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Небуферизуемый смешанные.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_UnbufferedMixed {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_UnbufferedMixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную DsID указан и должен соответствовать Набору данных, из которого любой из отчетных блоков сформирован.
        /// </summary>
        public static string Iec61850ReportBlockViewModel_ValidDataSet {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_ValidDataSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Имя устройства:Серийный номер устройства:Модификация:Полное имя программного обеспечения.
        /// </summary>
        public static string IedNameSerialNumber {
            get {
                return ResourceManager.GetString("IedNameSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Эмуляция.
        /// </summary>
        public static string ImosEmulation {
            get {
                return ResourceManager.GetString("ImosEmulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Ненормальное.
        /// </summary>
        public static string ImosSignalSeriousnessAbnormal {
            get {
                return ResourceManager.GetString("ImosSignalSeriousnessAbnormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Предупредительное.
        /// </summary>
        public static string ImosSignalSeriousnessWarning {
            get {
                return ResourceManager.GetString("ImosSignalSeriousnessWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Импорт.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Импорт входных GOOSE.
        /// </summary>
        public static string ImportGooseIn {
            get {
                return ResourceManager.GetString("ImportGooseIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Импорт сигналов успешно завершен.
        /// </summary>
        public static string ImportSettingsComplete {
            get {
                return ResourceManager.GetString("ImportSettingsComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную При импорте сигналов отображалась ошибка.
        /// </summary>
        public static string ImportSettingsError {
            get {
                return ResourceManager.GetString("ImportSettingsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Импорт сигналов из файла конфигурации....
        /// </summary>
        public static string ImportSettingsProgress {
            get {
                return ResourceManager.GetString("ImportSettingsProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Импорт из xml стратегии.
        /// </summary>
        public static string ImportSettingsXmlMenuItem {
            get {
                return ResourceManager.GetString("ImportSettingsXmlMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Невозможно импортировать стратегию из этого файла: {0}.
        /// </summary>
        public static string ImpossibleIpmortThisFile {
            get {
                return ResourceManager.GetString("ImpossibleIpmortThisFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Устройство отсутствует или связь недоступна....
        /// </summary>
        public static string InAbsenceOfCommunication {
            get {
                return ResourceManager.GetString("InAbsenceOfCommunication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входящий SV.
        /// </summary>
        public static string IncomingSV {
            get {
                return ResourceManager.GetString("IncomingSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Напряжение (ДС).
        /// </summary>
        public static string IncomingSV_DC_CurrentVoltage {
            get {
                return ResourceManager.GetString("IncomingSV_DC_CurrentVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Название сигнала.
        /// </summary>
        public static string IncomingSV_Signal_name {
            get {
                return ResourceManager.GetString("IncomingSV_Signal_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Список входящих SV.
        /// </summary>
        public static string IncomingSVList {
            get {
                return ResourceManager.GetString("IncomingSVList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректный формат цифрового значения.
        /// </summary>
        public static string IncorrectNumberFormat {
            get {
                return ResourceManager.GetString("IncorrectNumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную В архиве некорректный файл осциллограммы.
        /// </summary>
        public static string InCorrectOscillFileInArh {
            get {
                return ResourceManager.GetString("InCorrectOscillFileInArh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректный диапазон коэффициентов.
        /// </summary>
        public static string IncorrectRangeOfCoefficients {
            get {
                return ResourceManager.GetString("IncorrectRangeOfCoefficients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Increment Bit.
        /// </summary>
        public static string IncrBitCommand {
            get {
                return ResourceManager.GetString("IncrBitCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Индекс.
        /// </summary>
        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Измерения в журнале.
        /// </summary>
        public static string IndicationMeasurings {
            get {
                return ResourceManager.GetString("IndicationMeasurings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Выполняется редактирование матрицы ЛС....
        /// </summary>
        public static string InEditOffMatrixProgress {
            get {
                return ResourceManager.GetString("InEditOffMatrixProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную ...
        /// </summary>
        public static string Inf {
            get {
                return ResourceManager.GetString("Inf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Информация.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Информационное.
        /// </summary>
        public static string Informational {
            get {
                return ResourceManager.GetString("Informational", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входящие GOOSE.
        /// </summary>
        public static string InGoose {
            get {
                return ResourceManager.GetString("InGoose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входящие GOOSE (DPS).
        /// </summary>
        public static string InGooseDPS {
            get {
                return ResourceManager.GetString("InGooseDPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Установка времени на запуск процедуры калибровки.
        /// </summary>
        public static string InitTimeForStartCalibration {
            get {
                return ResourceManager.GetString("InitTimeForStartCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную In/Out.
        /// </summary>
        public static string InOut {
            get {
                return ResourceManager.GetString("InOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную In/Out, В/В.
        /// </summary>
        public static string InOutMeasururingUnits {
            get {
                return ResourceManager.GetString("InOutMeasururingUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Контроль уровня входного сигнала команд.
        /// </summary>
        public static string InputCmdSignalLevel {
            get {
                return ResourceManager.GetString("InputCmdSignalLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входной GOOSE.
        /// </summary>
        public static string InputGoose {
            get {
                return ResourceManager.GetString("InputGoose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входной GOOSE (Raw).
        /// </summary>
        public static string InputGooseRaw {
            get {
                return ResourceManager.GetString("InputGooseRaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Связь входа.
        /// </summary>
        public static string InputLink {
            get {
                return ResourceManager.GetString("InputLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Имя вх..
        /// </summary>
        public static string InputName {
            get {
                return ResourceManager.GetString("InputName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную № 01.
        /// </summary>
        public static string InputNum01 {
            get {
                return ResourceManager.GetString("InputNum01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входы/выходы защит и автоматики.
        /// </summary>
        public static string InputOutputProtects {
            get {
                return ResourceManager.GetString("InputOutputProtects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Контроль уровня входного сигнала контроля безопасности.
        /// </summary>
        public static string InputSequritySignalLevel {
            get {
                return ResourceManager.GetString("InputSequritySignalLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входной сигнал.
        /// </summary>
        public static string InputSignal {
            get {
                return ResourceManager.GetString("InputSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Вход.
        /// </summary>
        public static string InsideIn {
            get {
                return ResourceManager.GetString("InsideIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Уст..
        /// </summary>
        public static string Install {
            get {
                return ResourceManager.GetString("Install", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Уставка.
        /// </summary>
        public static string Installation {
            get {
                return ResourceManager.GetString("Installation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Уставки.
        /// </summary>
        public static string InstallationParameters {
            get {
                return ResourceManager.GetString("InstallationParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Номер представителя (instance):.
        /// </summary>
        public static string InstanceNumberColon {
            get {
                return ResourceManager.GetString("InstanceNumberColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Инструкция.
        /// </summary>
        public static string Instruction {
            get {
                return ResourceManager.GetString("Instruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входящее SV.
        /// </summary>
        public static string InSv {
            get {
                return ResourceManager.GetString("InSv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Интерфейс.
        /// </summary>
        public static string Interface {
            get {
                return ResourceManager.GetString("Interface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Интерфейс для связи с ПДУ.
        /// </summary>
        public static string InterfaceForCommunicationWithRremoteDevice {
            get {
                return ResourceManager.GetString("InterfaceForCommunicationWithRremoteDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Масштаб интерфейса, %.
        /// </summary>
        public static string InterfaceScalePrecent {
            get {
                return ResourceManager.GetString("InterfaceScalePrecent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную T перерыва.
        /// </summary>
        public static string InterruptTime {
            get {
                return ResourceManager.GetString("InterruptTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Длина string или longString содержит некорректные символы.
        /// </summary>
        public static string InvalidCharOfStringOrLongLength {
            get {
                return ResourceManager.GetString("InvalidCharOfStringOrLongLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректная структура файла.
        /// </summary>
        public static string InvalidFileStructure {
            get {
                return ResourceManager.GetString("InvalidFileStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректный формат. Значения должны быть целочисленными и разделены запятыми.
        /// </summary>
        public static string InvalidFormatValuesMustBeIntegerAndSeparatedByCommas {
            get {
                return ResourceManager.GetString("InvalidFormatValuesMustBeIntegerAndSeparatedByCommas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректный формат адреса почтового сервера.
        /// </summary>
        public static string InvalidMailServerAddressFormat {
            get {
                return ResourceManager.GetString("InvalidMailServerAddressFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Неверно указан адрес отправителя для почтового оповещения при получении осциллограммы.
        /// </summary>
        public static string InvalidOscEmailFrom {
            get {
                return ResourceManager.GetString("InvalidOscEmailFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Неверно указан получатель #0 для почтового оповещения при получении осциллограммы.
        /// </summary>
        public static string InvalidOscEmailTo0 {
            get {
                return ResourceManager.GetString("InvalidOscEmailTo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Указанных получателей для почтового оповещения при получении осциллограммы не должно быть пусто.
        /// </summary>
        public static string InvalidOscEmailToEmpty {
            get {
                return ResourceManager.GetString("InvalidOscEmailToEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Логин почтового сервера для отправки осциллограммы не должен быть пустым.
        /// </summary>
        public static string InvalidOscLoginEmpty {
            get {
                return ResourceManager.GetString("InvalidOscLoginEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Указанное письмо для почтового оповещения при получении осциллограммы не должно быть пустым.
        /// </summary>
        public static string InvalidOscMailBodyEmpty {
            get {
                return ResourceManager.GetString("InvalidOscMailBodyEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Указанная тема письма для почтового оповещения при получении осциллограммы не должна быть пустым.
        /// </summary>
        public static string InvalidOscMailSubjectEmpty {
            get {
                return ResourceManager.GetString("InvalidOscMailSubjectEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Пароль почтового сервера для отправки осциллограммы не должен быть пустым.
        /// </summary>
        public static string InvalidOscPasswordEmpty {
            get {
                return ResourceManager.GetString("InvalidOscPasswordEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректный формат файла стратегии.
        /// </summary>
        public static string InvalidSettingsFileFormat {
            get {
                return ResourceManager.GetString("InvalidSettingsFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректное имя пользователя. Необходимо использовать только латинские буквы и цифры.
        /// </summary>
        public static string InvalidUsername {
            get {
                return ResourceManager.GetString("InvalidUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Некорректное имя пользователя или пароль, попробуйте снова.
        /// </summary>
        public static string InvalidUsernameAndPassword {
            get {
                return ResourceManager.GetString("InvalidUsernameAndPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Инверсный.
        /// </summary>
        public static string Inverse {
            get {
                return ResourceManager.GetString("Inverse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Инверсия.
        /// </summary>
        public static string Invert {
            get {
                return ResourceManager.GetString("Invert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную IP-адрес.
        /// </summary>
        public static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную IP-адрес ПДУ:.
        /// </summary>
        public static string IpAddressTerminalColon {
            get {
                return ResourceManager.GetString("IpAddressTerminalColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Аппаратная синхронизация времени по IRIG-B.
        /// </summary>
        public static string IrigbHardwareTimeSynchronization {
            get {
                return ResourceManager.GetString("IrigbHardwareTimeSynchronization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Характеристика не поддерживается устройством..
        /// </summary>
        public static string IsAvailable {
            get {
                return ResourceManager.GetString("IsAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Ошибка выполнения команды &apos;{0}&apos;..
        /// </summary>
        public static string IsPresentCommandError {
            get {
                return ResourceManager.GetString("IsPresentCommandError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Запрещено удалять единственную учетную запись администратора..
        /// </summary>
        public static string ItIsForbiddenToDeleteASingleAdministratorAccount {
            get {
                return ResourceManager.GetString("ItIsForbiddenToDeleteASingleAdministratorAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Журналы.
        /// </summary>
        public static string JournalsButtonText {
            get {
                return ResourceManager.GetString("JournalsButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Журналы.
        /// </summary>
        public static string JournalsHeaderText {
            get {
                return ResourceManager.GetString("JournalsHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Клавиатурный ввод:.
        /// </summary>
        public static string Keyboard {
            get {
                return ResourceManager.GetString("Keyboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Ключ активирован.
        /// </summary>
        public static string KeyHasBeenActivated {
            get {
                return ResourceManager.GetString("KeyHasBeenActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Позиция ключа....
        /// </summary>
        public static string KeyPosition {
            get {
                return ResourceManager.GetString("KeyPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Позиция:.
        /// </summary>
        public static string KeyPositionName {
            get {
                return ResourceManager.GetString("KeyPositionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Базовое ПО.
        /// </summary>
        public static string Kit {
            get {
                return ResourceManager.GetString("Kit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Язык интерфейса:.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Для изменения языка необходимо перезапустить программу до сохранения введенных изменений. Перезапустить программу?.
        /// </summary>
        public static string LanguageChange {
            get {
                return ResourceManager.GetString("LanguageChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Последнее обновление конфигурации устройства:.
        /// </summary>
        public static string LastConfigUpdateData {
            get {
                return ResourceManager.GetString("LastConfigUpdateData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Последнее обновление микропрограммы устройства:.
        /// </summary>
        public static string LastCoreUpdateData {
            get {
                return ResourceManager.GetString("LastCoreUpdateData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Последнее соединение: .
        /// </summary>
        public static string LastСonnection {
            get {
                return ResourceManager.GetString("LastСonnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Младший значащий бит.
        /// </summary>
        public static string LeastSignificantBit {
            get {
                return ResourceManager.GetString("LeastSignificantBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Младший значащий бит отображения измерения, отражаемого в данном столбце.
        /// </summary>
        public static string LeastSignificantBitToolTip {
            get {
                return ResourceManager.GetString("LeastSignificantBitToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Цвет светодиода.
        /// </summary>
        public static string LedColor {
            get {
                return ResourceManager.GetString("LedColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Все диоды зеленым.
        /// </summary>
        public static string LedDiagnisticksEck_AllLedColorGreen {
            get {
                return ResourceManager.GetString("LedDiagnisticksEck_AllLedColorGreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Все диоды красным.
        /// </summary>
        public static string LedDiagnisticksEck_AllLedColorRed {
            get {
                return ResourceManager.GetString("LedDiagnisticksEck_AllLedColorRed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Включить все диоды.
        /// </summary>
        public static string LedDiagnisticksEck_AllLedOff {
            get {
                return ResourceManager.GetString("LedDiagnisticksEck_AllLedOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Диагностика светодиодов объекта CSC.
        /// </summary>
        public static string LedDiagnostics {
            get {
                return ResourceManager.GetString("LedDiagnostics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Светодиоды.
        /// </summary>
        public static string Leds {
            get {
                return ResourceManager.GetString("Leds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Матрица светодиодов.
        /// </summary>
        public static string LedsMatrix {
            get {
                return ResourceManager.GetString("LedsMatrix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Режим проверки работы светодиодов выключен.
        /// </summary>
        public static string LedTestModeOff {
            get {
                return ResourceManager.GetString("LedTestModeOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Режим проверки работы светодиодов включен.
        /// </summary>
        public static string LedTestModeOn {
            get {
                return ResourceManager.GetString("LedTestModeOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Нижний предел.
        /// </summary>
        public static string LimitsBottom {
            get {
                return ResourceManager.GetString("LimitsBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Верхний и нижний пределы.
        /// </summary>
        public static string LimitsHighTop {
            get {
                return ResourceManager.GetString("LimitsHighTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Нижний и нижний пределы.
        /// </summary>
        public static string LimitsLowBottom {
            get {
                return ResourceManager.GetString("LimitsLowBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Максимум.
        /// </summary>
        public static string LimitsMaximum {
            get {
                return ResourceManager.GetString("LimitsMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Минимум.
        /// </summary>
        public static string LimitsMinimum {
            get {
                return ResourceManager.GetString("LimitsMinimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Верхний предел.
        /// </summary>
        public static string LimitsTop {
            get {
                return ResourceManager.GetString("LimitsTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Аналоговый канал.
        /// </summary>
        public static string LineAK {
            get {
                return ResourceManager.GetString("LineAK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Задержка линии.
        /// </summary>
        public static string LineDelay {
            get {
                return ResourceManager.GetString("LineDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Линейный интерфейс.
        /// </summary>
        public static string LineInterface {
            get {
                return ResourceManager.GetString("LineInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Привязка сигналов к линейному интерфейсу.
        /// </summary>
        public static string LineInterface_SignalBinding {
            get {
                return ResourceManager.GetString("LineInterface_SignalBinding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры линейного интерфейса.
        /// </summary>
        public static string LineInterfaceParam {
            get {
                return ResourceManager.GetString("LineInterfaceParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Треб.исп.лог.сигн..
        /// </summary>
        public static string LineInterfaceParameterDisabled {
            get {
                return ResourceManager.GetString("LineInterfaceParameterDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Состояние SFP-модуля.
        /// </summary>
        public static string LineInterfaceSFPModuleState {
            get {
                return ResourceManager.GetString("LineInterfaceSFPModuleState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры состояния линейного интерфейса.
        /// </summary>
        public static string LineInterfaceState {
            get {
                return ResourceManager.GetString("LineInterfaceState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Режим тестирования выключен.
        /// </summary>
        public static string LineInterfaceTestModeDisabled {
            get {
                return ResourceManager.GetString("LineInterfaceTestModeDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Режим тестирования включен.
        /// </summary>
        public static string LineInterfaceTestModeEnabled {
            get {
                return ResourceManager.GetString("LineInterfaceTestModeEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Тестирование команд.
        /// </summary>
        public static string LineInterfaceTimeSlot_CommandParams {
            get {
                return ResourceManager.GetString("LineInterfaceTimeSlot_CommandParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Тестирование команд ДРС.
        /// </summary>
        public static string LineInterfaceTimeSlot_ReservCommandParams {
            get {
                return ResourceManager.GetString("LineInterfaceTimeSlot_ReservCommandParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Имя ЛС.
        /// </summary>
        public static string LineName {
            get {
                return ResourceManager.GetString("LineName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Тип ЛС.
        /// </summary>
        public static string LineType {
            get {
                return ResourceManager.GetString("LineType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Список пустой..
        /// </summary>
        public static string ListEmpty {
            get {
                return ResourceManager.GetString("ListEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Список потоков SV.
        /// </summary>
        public static string ListOfSvStreams {
            get {
                return ResourceManager.GetString("ListOfSvStreams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Невозможно заполнить список доступных ПДУ. Попробуйте перезапустить программу или проверить состояние Ключей доступа..
        /// </summary>
        public static string ListTerminalEmptyToClickUpdate {
            get {
                return ResourceManager.GetString("ListTerminalEmptyToClickUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную 100 % нагрузки.
        /// </summary>
        public static string Load100 {
            get {
                return ResourceManager.GetString("Load100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Загрузить все события.
        /// </summary>
        public static string LoadAllEvents {
            get {
                return ResourceManager.GetString("LoadAllEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Чтение данных объекта.
        /// </summary>
        public static string LoadConfig {
            get {
                return ResourceManager.GetString("LoadConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Загрузка параметров SFP модуля....
        /// </summary>
        public static string LoadDDMSFPModuleParameters {
            get {
                return ResourceManager.GetString("LoadDDMSFPModuleParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Загружено {0} событий журнала безопасности.
        /// </summary>
        public static string LoadedSecurityLog {
            get {
                return ResourceManager.GetString("LoadedSecurityLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Найдены ошибки, приведшие к сбою загрузки..
        /// </summary>
        public static string LoadErrorsFound {
            get {
                return ResourceManager.GetString("LoadErrorsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Выполняется загрузка {0} события журнала событий....
        /// </summary>
        public static string LoadEventsProgress {
            get {
                return ResourceManager.GetString("LoadEventsProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Загрузка данных....
        /// </summary>
        public static string LoadingData {
            get {
                return ResourceManager.GetString("LoadingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Загрузка списка событий....
        /// </summary>
        public static string LoadingListEventsProgress {
            get {
                return ResourceManager.GetString("LoadingListEventsProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Выполняется загрузка {0} записи журнала....
        /// </summary>
        public static string LoadingLogsProgress {
            get {
                return ResourceManager.GetString("LoadingLogsProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Загрузка данных таблицы....
        /// </summary>
        public static string LoadingTableProgress {
            get {
                return ResourceManager.GetString("LoadingTableProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Локальное.
        /// </summary>
        public static string Local {
            get {
                return ResourceManager.GetString("Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Местное управление.
        /// </summary>
        public static string LocalControl {
            get {
                return ResourceManager.GetString("LocalControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Журнал не заполнен.
        /// </summary>
        public static string LogEmpty {
            get {
                return ResourceManager.GetString("LogEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Журнал сформирован.
        /// </summary>
        public static string LogGenerated {
            get {
                return ResourceManager.GetString("LogGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Логирование.
        /// </summary>
        public static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Включить ведение журнала:.
        /// </summary>
        public static string LoggingEnabledColon {
            get {
                return ResourceManager.GetString("LoggingEnabledColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Логика.
        /// </summary>
        public static string Logic {
            get {
                return ResourceManager.GetString("Logic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Эмуляция ЛС не активна.
        /// </summary>
        public static string LogicEmulationDisabled {
            get {
                return ResourceManager.GetString("LogicEmulationDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Эмуляция ЛС активна.
        /// </summary>
        public static string LogicEmulationEnabled {
            get {
                return ResourceManager.GetString("LogicEmulationEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входы логики.
        /// </summary>
        public static string LogicEmulationInputs {
            get {
                return ResourceManager.GetString("LogicEmulationInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Разные версии файла при попытке записи логики на устройство. Заменить логику в файле?.
        /// </summary>
        public static string LogicFileDiffer {
            get {
                return ResourceManager.GetString("LogicFileDiffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &apos;Логика&apos; является едиственным доступным подпунктом.
        ///Пункт меню &apos;Логика&apos; будет содержить подпункты только при подключении к ПЭП.
        /// </summary>
        public static string LogicMenuItemWillContainSubItems {
            get {
                return ResourceManager.GetString("LogicMenuItemWillContainSubItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Выходы логики.
        /// </summary>
        public static string LogicOutputs {
            get {
                return ResourceManager.GetString("LogicOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Логический сигнал.
        /// </summary>
        public static string LogicSignal {
            get {
                return ResourceManager.GetString("LogicSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Логические сигналы.
        /// </summary>
        public static string LogicSignals {
            get {
                return ResourceManager.GetString("LogicSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Тестирование логики.
        /// </summary>
        public static string LogicTest {
            get {
                return ResourceManager.GetString("LogicTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Логин.
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Перед использованием необходимо выполнить вход..
        /// </summary>
        public static string LoginRequired {
            get {
                return ResourceManager.GetString("LoginRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Перед использованием необходимо выполнить вход под учетной записью администратора..
        /// </summary>
        public static string LoginRequiredAsAdmin {
            get {
                return ResourceManager.GetString("LoginRequiredAsAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Выйти из аккаунта.
        /// </summary>
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Выйти из текущей учетной записи..
        /// </summary>
        public static string LogoutUserClick {
            get {
                return ResourceManager.GetString("LogoutUserClick", resourceCulture);
            }
        }
    }
}
