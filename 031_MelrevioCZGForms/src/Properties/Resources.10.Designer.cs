namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Изменение описания логического элемента на английском
        /// </summary>
        internal static string LogicElementsEditor2_ChangeLeDescEn_Изменение_описания_логического_элемента_на_английском {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeLeDescEn_Изменение_описания_логического_элемента_на_ан" +
                        "глийском", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение описания логического элемента на испанском
        /// </summary>
        internal static string LogicElementsEditor2_ChangeLeDescEn_Изменение_описания_логического_элемента_на_испанском {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeLeDescEn_Изменение_описания_логического_элемента_на_ис" +
                        "панском", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение описания логического элемента на испанском
        /// </summary>
        internal static string LogicElementsEditor2_ChangeLeDescEs_Изменение_описания_логического_элемента_на_испанском {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeLeDescEs_Изменение_описания_логического_элемента_на_ис" +
                        "панском", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение описания логического элемента на русском
        /// </summary>
        internal static string LogicElementsEditor2_ChangeLeDescRu_Изменение_описания_логического_элемента_на_русском {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeLeDescRu_Изменение_описания_логического_элемента_на_ру" +
                        "сском", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Переименование логического элемента
        /// </summary>
        internal static string LogicElementsEditor2_ChangeLogicElementSettingValue {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeLogicElementSettingValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение имени логического элемента
        /// </summary>
        internal static string LogicElementsEditor2_ChangeLogicElementSettingValue_Изменение_имени_логического_элемента {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeLogicElementSettingValue_Изменение_имени_логического_э" +
                        "лемента", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение периода генератора импульсов
        /// </summary>
        internal static string LogicElementsEditor2_ChangePulseGeneratorPeriod_Изменение_периода_генератора_импульсов {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangePulseGeneratorPeriod_Изменение_периода_генератора_импу" +
                        "льсов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение ширины импульсов генератора импульсов
        /// </summary>
        internal static string LogicElementsEditor2_ChangePulseGeneratorPulseWidth_Изменение_ширины_импульсов_генератора_импульсов {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangePulseGeneratorPulseWidth_Изменение_ширины_импульсов_ген" +
                        "ератора_импульсов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение разрешения редактирования уставки в АРМ
        /// </summary>
        internal static string LogicElementsEditor2_ChangeSettingChangeable_Изменение_разрешения_редактирования_уставки_в_АРМ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeSettingChangeable_Изменение_разрешения_редактирования_у" +
                        "ставки_в_АРМ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение параметра отображения в Конфигураторе
        /// </summary>
        internal static string LogicElementsEditor2_ChangeSettingVisible_Изменение_параметра_отображения_в_Конфигураторе {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeSettingVisible_Изменение_параметра_отображения_в_Конфиг" +
                        "ураторе", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Введённое значение вне допустимого диапазона (0-9999 999)
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapaso" +
                        "neInteger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Введённое значение вне допустимого диапазона
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Введённое_значение_вне_допустимого_диапазона {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Введённое_значение_вне_доп" +
                        "устимого_диапазона", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Введённое значение вне допустимого диапазона (0-9999 999)
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Введённое_значение_вне_допустимого_диапазона_0__9999_999_ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Введённое_значение_вне_доп" +
                        "устимого_диапазона_0__9999_999_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   граница диапазона
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_граница_диапазона {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_граница_диапазона", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение находится вне диапустимого диапазона значений
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Значение_находится_вне_диапустимого_диапазона_значений {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Значение_находится_вне_диа" +
                        "пустимого_диапазона_значений", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Неверный формат. Значения должны быть целочисленными и перечислены через запятую.
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат__Значения_должны_быть_целочисленными_и_перечислены_через_запятую_ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат__Значения" +
                        "_должны_быть_целочисленными_и_перечислены_через_запятую_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Неверный формат максимального значения счетчика ступеней.
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат_максимального_значения_счетчика_ступеней {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат_максималь" +
                        "ного_значения_счетчика_ступеней", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Неверный формат минимального значения счетчика ступеней.
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат_минимального_значения_счетчика_ступеней {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат_минимальн" +
                        "ого_значения_счетчика_ступеней", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Неверный формат начального значения счетчика ступеней.
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат_начального_значения_счетчика_ступеней {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат_начальног" +
                        "о_значения_счетчика_ступеней", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Редактирование логических элементов
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Редактирование_логических_элементов {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Редактирование_логических" +
                        "_элементов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Уставка имеет неверный формат. Введите неотрицательное число.
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_имеет_неверный_формат__Введите_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_имеет_неверный_фор" +
                        "мат__Введите_неотрицательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Уставка счётчика имеет неверный формат. Введите неотрицательное целое число.
        /// </summary>
        internal static string LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_счётчика_имеет_неверный_формат__Введите_неотрицательное_целое_число_ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_счётчика_имеет_не" +
                        "верный_формат__Введите_неотрицательное_целое_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Переместить к защите
        /// </summary>
        internal static string LogicElementsEditor2_MoveDtElementsToProtect_Переместить_к_защите {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_MoveDtElementsToProtect_Переместить_к_защите", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Перемещение логических элементов вниз
        /// </summary>
        internal static string LogicElementsEditor2_MoveLogicElementsDown_Перемещение_логических_элементов_вниз_ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_MoveLogicElementsDown_Перемещение_логических_элементов_вниз_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Перемещение логических элементов вверх
        /// </summary>
        internal static string LogicElementsEditor2_MoveLogicElementsUp_Перемещение_логических_элементов_вверх_ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_MoveLogicElementsUp_Перемещение_логических_элементов_вверх_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Параметр
        /// </summary>
        internal static string LogicElementsEditor2_OnInitalizing_SettingTitle {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_OnInitalizing_SettingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Максимум
        /// </summary>
        internal static string LogicElementsEditor2_OnUpdatingView_Максимум {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_OnUpdatingView_Максимум", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (с)
        /// </summary>
        internal static string LogicElementsEditor2_OnUpdatingView_Максимум__с {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_OnUpdatingView_Максимум__с", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Минимум
        /// </summary>
        internal static string LogicElementsEditor2_OnUpdatingView_Минимум {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_OnUpdatingView_Минимум", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (с)
        /// </summary>
        internal static string LogicElementsEditor2_OnUpdatingView_Минимум__с {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_OnUpdatingView_Минимум__с", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Вставка значений
        /// </summary>
        internal static string LogicElementsEditor2_PasteValues {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_PasteValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Удаление логических элементов
        /// </summary>
        internal static string LogicElementsEditor2_RemoveLogicElements_Удаление_логических_элементов {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_RemoveLogicElements_Удаление_логических_элементов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Настройка индивидуальна для каждой группы
        /// </summary>
        internal static string LogicElementsEditor2_Setting_is_common_for_all_groups {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_Setting_is_common_for_all_groups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Настройка общая для всех групп
        /// </summary>
        internal static string LogicElementsEditor2_Setting_is_individual_for_each_group {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_Setting_is_individual_for_each_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение dead level &apos;{0}&apos; выходит за пределы допустимого диапазона &apos;{1}&quot;-&quot;{2}&apos; в группе &apos;{3}&apos;
        /// </summary>
        internal static string LogicElementsEditor2_The_dead_level__0__is_not_in_the_valid_range___1____2___in_the_group___3__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_dead_level__0__is_not_in_the_valid_range___1____2___in_th" +
                        "e_group___3__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение initial step '{0}' выходит за пределы допустимого диапазона '{1}&quot;-&quot;{2}' в группе '{3}'
        /// </summary>
        internal static string LogicElementsEditor2_The_initial_step__0__is_not_in_the_valid_range___1____2___in_the_group___3__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_initial_step__0__is_not_in_the_valid_range___1____2___in_" +
                        "the_group___3__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение max step &apos;{0}&apos; не может быть меньше чем dead level &apos;{1}&apos; в группе &apos;{2}&apos;
        /// </summary>
        internal static string LogicElementsEditor2_The_maximum_step__0__can_not_be_less_than_the_dead_level__1__in_the_group___2__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_maximum_step__0__can_not_be_less_than_the_dead_level__1__" +
                        "in_the_group___2__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение max step &apos;{0}&apos; не может быть меньше чем initial step &apos;{1}&apos; в группе &apos;{2}&apos;
        /// </summary>
        internal static string LogicElementsEditor2_The_maximum_step__0__can_not_be_less_than_the_initial_step__1__in_the_group___2__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_maximum_step__0__can_not_be_less_than_the_initial_step__1" +
                        "__in_the_group___2__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение max step &apos;{0}&apos; не может быть меньше чем min step &apos;{1}&apos; в группе &apos;{2}&apos;
        /// </summary>
        internal static string LogicElementsEditor2_The_maximum_step__0__can_not_be_less_than_the_minimum_step__1__in_the_group___2__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_maximum_step__0__can_not_be_less_than_the_minimum_step__1" +
                        "__in_the_group___2__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение min step &apos;{0}&apos; не может быть больше чем dead level &apos;{1}&apos; в группе &apos;{2}&apos;
        /// </summary>
        internal static string LogicElementsEditor2_The_minimum_step__0__can_not_be_more_than_the_dead_level__1__in_the_group___2__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_minimum_step__0__can_not_be_more_than_the_dead_level__1__" +
                        "in_the_group___2__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение min step &apos;{0}&apos; не может быть больше чем initial step &apos;{1}&apos; в группе &apos;{2}&apos;
        /// </summary>
        internal static string LogicElementsEditor2_The_minimum_step__0__can_not_be_more_than_the_initial_step__1__in_the_group___2__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_minimum_step__0__can_not_be_more_than_the_initial_step__1" +
                        "__in_the_group___2__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Значение min step '{0}' не может быть больше чем max step '{1}' в группе '{2}'
        /// </summary>
        internal static string LogicElementsEditor2_The_minimum_step__0__can_not_be_more_than_the_maximum_step__1__in_the_group___2__ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_The_minimum_step__0__can_not_be_more_than_the_maximum_step__1" +
                        "__in_the_group___2__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Редактор логических признаков
        /// </summary>
        internal static string LogicElementsEditorCP_Title {
            get {
                return ResourceManager.GetString("LogicElementsEditorCP_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение частоты логики
        /// </summary>
        internal static string LogicFrequencyEditing {
            get {
                return ResourceManager.GetString("LogicFrequencyEditing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ввод перемещён
        /// </summary>
        internal static string LogicInputsCommands_InputMoved {
            get {
                return ResourceManager.GetString("LogicInputsCommands_InputMoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Библиотека логики
        /// </summary>
        internal static string LogicLibraryForm_LogicLibraryForm_Библиотека_логики {
            get {
                return ResourceManager.GetString("LogicLibraryForm_LogicLibraryForm_Библиотека_логики", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Компонент с таким же адресом, но другим типом уже существует в матрице
        /// </summary>
        internal static string LogicOutputViewModel_SameAddressDifferentType {
            get {
                return ResourceManager.GetString("LogicOutputViewModel_SameAddressDifferentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Схема
        /// </summary>
        internal static string LogicSchemeEditor_Схема {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Схема", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Изменение размера зоны возврата
        /// </summary>
        internal static string LogicSettingDeadLevelError {
            get {
                return ResourceManager.GetString("LogicSettingDeadLevelError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} Значение {1} записано в {2}
        /// </summary>
        internal static string LogicSignalAndSetpointPutOperation {
            get {
                return ResourceManager.GetString("LogicSignalAndSetpointPutOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Буфер времени цикла расчета
        /// </summary>
        internal static string LogicView2_Calculation_cycle_signal_buffer {
            get {
                return ResourceManager.GetString("LogicView2_Calculation_cycle_signal_buffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Файл options.xml не содержит ни одного тэга Language
        /// </summary>
        internal static string LogicView2_Configuration_LanguageNot_Found {
            get {
                return ResourceManager.GetString("LogicView2_Configuration_LanguageNot_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Приём команд ТУ
        /// </summary>
        internal static string LogicView2_DigitalCmdRec {
            get {
                return ResourceManager.GetString("LogicView2_DigitalCmdRec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Передача команд ТУ
        /// </summary>
        internal static string LogicView2_DigitalCmdTrans {
            get {
                return ResourceManager.GetString("LogicView2_DigitalCmdTrans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Приём УПАСК
        /// </summary>
        internal static string LogicView2_DigitalUpaskReceiver {
            get {
                return ResourceManager.GetString("LogicView2_DigitalUpaskReceiver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Передача УПАСК
        /// </summary>
        internal static string LogicView2_DigitalUpaskTransmit {
            get {
                return ResourceManager.GetString("LogicView2_DigitalUpaskTransmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Удалена связь с входом матрицы для служебного сигнала {0}
        /// </summary>
        internal static string LogicView2_DisableConnectionWithServiceSignalMatrixInputs_Удалена_связь_с_входом_матрицы_для_служебного_сигнала__0__ {
            get {
                return ResourceManager.GetString("LogicView2_DisableConnectionWithServiceSignalMatrixInputs_Удалена_связь_с_входом_м" +
                        "атрицы_для_служебного_сигнала__0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Состояние линейных интерфейсов
        /// </summary>
        internal static string LogicView2_LineInterfaceState {
            get {
                return ResourceManager.GetString("LogicView2_LineInterfaceState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Уставки пользовательского элемента ({0})
        /// </summary>
        internal static string LogicView2_LogicView2_EditUserElementSettingsHandler_Уставки_пользовательского_элемента__0_ {
            get {
                return ResourceManager.GetString("LogicView2_LogicView2_EditUserElementSettingsHandler_Уставки_пользовательского_элем" +
                        "ента__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Уставки ФБ {0}
        /// </summary>
        internal static string LogicView2_OnOpenFuncBlockPropsWindowsHandlerSettings {
            get {
                return ResourceManager.GetString("LogicView2_OnOpenFuncBlockPropsWindowsHandlerSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Входные интерфейсные сигналы
        /// </summary>
        internal static string LogicView2_ReceiverInterfaceSignals {
            get {
                return ResourceManager.GetString("LogicView2_ReceiverInterfaceSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Входные сигналы
        /// </summary>
        internal static string LogicView2_ReceiverSignals {
            get {
                return ResourceManager.GetString("LogicView2_ReceiverSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Состояние приемников
        /// </summary>
        internal static string LogicView2_ReceiverState {
            get {
                return ResourceManager.GetString("LogicView2_ReceiverState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Состояние приемников-2
        /// </summary>
        internal static string LogicView2_ReceiverStateTwo {
            get {
                return ResourceManager.GetString("LogicView2_ReceiverStateTwo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Связь дублируется в логике, все дубликаты будут удалены
        /// </summary>
        internal static string LogicView2_ResetLogicDuplicateLinks_ErrorMsg {
            get {
                return ResourceManager.GetString("LogicView2_ResetLogicDuplicateLinks_ErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Состояния блока диагностики
        /// </summary>
        internal static string LogicView2_SVDiagnosticBuffer {
            get {
                return ResourceManager.GetString("LogicView2_SVDiagnosticBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Коммутационные аппараты
        /// </summary>
        internal static string LogicView2_SwitchingDevices {
            get {
                return ResourceManager.GetString("LogicView2_SwitchingDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Матрица доступа
        /// </summary>
        internal static string LogicView2_SyncAccessMatrixOutputs_Матрица_доступа {
            get {
                return ResourceManager.GetString("LogicView2_SyncAccessMatrixOutputs_Матрица_доступа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Матрица доступа успешно синхронизирована!
        /// </summary>
        internal static string LogicView2_SyncAccessMatrixOutputs_Матрица_доступа_успешно_синхронизирована_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncAccessMatrixOutputs_Матрица_доступа_успешно_синхронизирована_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация выходов матрицы доступа ...
        /// </summary>
        internal static string LogicView2_SyncAccessMatrixOutputs_Синхронизация_выходов_матрицы_доступа___ {
            get {
                return ResourceManager.GetString("LogicView2_SyncAccessMatrixOutputs_Синхронизация_выходов_матрицы_доступа___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Буфер срабатывания алгоритма ГЛЗ
        /// </summary>
        internal static string LogicView2_SyncCalculatedResultBuffer {
            get {
                return ResourceManager.GetString("LogicView2_SyncCalculatedResultBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация ChRoms
        /// </summary>
        internal static string LogicView2_SyncCHroms_Синхронизация_ChRoms {
            get {
                return ResourceManager.GetString("LogicView2_SyncCHroms_Синхронизация_ChRoms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация счётчиков
        /// </summary>
        internal static string LogicView2_SyncCounters_Синхронизация_счётчиков {
            get {
                return ResourceManager.GetString("LogicView2_SyncCounters_Синхронизация_счётчиков", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Буфер состояний DSP процессора
        /// </summary>
        internal static string LogicView2_SyncDspStatesBuffer {
            get {
                return ResourceManager.GetString("LogicView2_SyncDspStatesBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DSP.События ФП
        /// </summary>
        internal static string LogicView2_SyncDspStatesBuffer_EventsFP {
            get {
                return ResourceManager.GetString("LogicView2_SyncDspStatesBuffer_EventsFP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация событий ФП выполнена успешно
        /// </summary>
        internal static string LogicView2_SyncDspStatesBuffer_SyncingEventsFPSuccess {
            get {
                return ResourceManager.GetString("LogicView2_SyncDspStatesBuffer_SyncingEventsFPSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Количество выдержек времени в логичесакой схему превышает количество выдержек времени в конфигурации. Выдержка времени \"{0}\" удалена из логической схемы.
        /// </summary>
        internal static string LogicView2_SyncDTs_Количество_выдержек_времени_в_логичесакой_схеме_превышает_количество_выдержек_времени_в_конфигурации__Выдержка_времени__0__удалена_из_логической_схемы_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncDTs_Количество_выдержек_времени_в_логичесакой_схеме_превышает_количе" +
                        "ство_выдержек_времени_в_конфигурации__Выдержка_времени__0__удалена_из_логической_с" +
                        "хемы_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Количество элементов в конфигурации превышает количество элементов в логике. Логический элемент \"{0}\" будет удален из конфигурации.
        /// </summary>
        internal static string LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элемент" +
                        "ов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация выдержек времени ...
        /// </summary>
        internal static string LogicView2_SyncDTs_Синхронизация_выдержек_времени___ {
            get {
                return ResourceManager.GetString("LogicView2_SyncDTs_Синхронизация_выдержек_времени___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Гибкая логика - 
        /// </summary>
        internal static string LogicView2_SyncFlexDTs_Гибкая_логика__ {
            get {
                return ResourceManager.GetString("LogicView2_SyncFlexDTs_Гибкая_логика__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация блоков ГибкойЛогики ...
        /// </summary>
        internal static string LogicView2_SyncFlexLogic_Message {
            get {
                return ResourceManager.GetString("LogicView2_SyncFlexLogic_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Добавлен выходной элемент {0} - {1}
        /// </summary>
        internal static string LogicView2_SyncFlexMatrixOutputs_Added_output_element_0___1_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncFlexMatrixOutputs_Added_output_element_0_-_1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ошибка при обработке элемента {0} не найден соответствующий ему элемент в библиотеке логики
        /// </summary>
        internal static string LogicView2_SyncFlexMatrixOutputs_Error_synchronizing_element__0__ {
            get {
                return ResourceManager.GetString("LogicView2_SyncFlexMatrixOutputs_Error_synchronizing_element__0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Использован элемент {0} - {1}
        /// </summary>
        internal static string LogicView2_SyncFlexMatrixOutputs_Use_the_element_0___1_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncFlexMatrixOutputs_Use_the_element_0_-_1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Количество ФБ в конфигурации превышает количество ФБ в логической схеме. ФБ \"{0}\" будет удален.
        /// </summary>
        internal static string LogicView2_SyncFunctionalBlocks_Количество_ФБ_в_конфигурации_превышает_количество_ФБ_в_логической_схеме__ФБ__0__ббудет_удален_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncFunctionalBlocks_Количество_ФБ_в_конфигурации_превышает_количество_Ф" +
                        "Б_в_логической_схеме__ФБ__0__ббудет_удален_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   К {0} - {1}
        /// </summary>
        internal static string LogicView2_SyncKeyboardEvents_К_0___1_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncKeyboardEvents_К_0___1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация событий клавиатуры ...
        /// </summary>
        internal static string LogicView2_SyncKeyboardEvents_Синхронизация_событий_клавиатуры_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncKeyboardEvents_Синхронизация_событий_клавиатуры_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   События клавиатуры
        /// </summary>
        internal static string LogicView2_SyncKeyboardEvents_События_клавиатуры {
            get {
                return ResourceManager.GetString("LogicView2_SyncKeyboardEvents_События_клавиатуры", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Элемент событий клавиатуры успешно синхронизирован!
        /// </summary>
        internal static string LogicView2_SyncKeyboardEvents_Элемент_событий_клавиатуры_успешно_синхронизирован_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncKeyboardEvents_Элемент_событий_клавиатуры_успешно_синхронизирован_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   В библиотеке не найден элемент выходов измерительных органов!
        /// </summary>
        internal static string LogicView2_SyncMeasuringOrgansOutputs_В_библиотеке_не_найден_элемент_выходов_измерительных_органов_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncMeasuringOrgansOutputs_В_библиотеке_не_найден_элемент_выходов_измери" +
                        "тельных_органов_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   В логику не удалось добавить элемент выходов измерительных органов!
        /// </summary>
        internal static string LogicView2_SyncMeasuringOrgansOutputs_В_логику_не_удалось_добавить_элемент_выходов_измерительных_органов_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncMeasuringOrgansOutputs_В_логику_не_удалось_добавить_элемент_выходов_и" +
                        "змерительных_органов_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация выходов измерительных органов ...
        /// </summary>
        internal static string LogicView2_SyncMeasuringOrgansOutputs_Синхронизация_выходов_измерительных_органов___ {
            get {
                return ResourceManager.GetString("LogicView2_SyncMeasuringOrgansOutputs_Синхронизация_выходов_измерительных_органов___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Элемент выходов измерительных органов добавлен из библиотеки!
        /// </summary>
        internal static string LogicView2_SyncMeasuringOrgansOutputs_Элемент_выходов_измерительных_органов_добавлен_из_библиотеки_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncMeasuringOrgansOutputs_Элемент_выходов_измерительных_органов_добавле" +
                        "н_из_библиотеки_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Элемент выходов измерительных органов успешно синхронизирован!
        /// </summary>
        internal static string LogicView2_SyncMeasuringOrgansOutputs_Элемент_выходов_измерительных_органов_успешно_синхронизирован_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncMeasuringOrgansOutputs_Элемент_выходов_измерительных_органов_успешно" +
                        "_синхронизирован_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выключатели мнемосхемы
        /// </summary>
        internal static string LogicView2_SyncMnemoSwitchesControlElement_Выключатели_мнемосхемы {
            get {
                return ResourceManager.GetString("LogicView2_SyncMnemoSwitchesControlElement_Выключатели_мнемосхемы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация буфера мнемосхемы ...
        /// </summary>
        internal static string LogicView2_SyncMnemoSwitchesControlElement_Синхронизация_буфера_мнемосхемы_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncMnemoSwitchesControlElement_Синхронизация_буфера_мнемосхемы_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Receiving chains corrected = {0}
        /// </summary>
        internal static string LogicView2_SyncPrcList_Receiving_chains_corrected__0_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncPrcList_Receiving_chains_corrected__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   П 
        /// </summary>
        internal static string LogicView2_SyncPrcList_П {
            get {
                return ResourceManager.GetString("LogicView2_SyncPrcList_П", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация приёмных цепей...
        /// </summary>
        internal static string LogicView2_SyncPrcList_Синхронизация_приёмных_цепей___ {
            get {
                return ResourceManager.GetString("LogicView2_SyncPrcList_Синхронизация_приёмных_цепей___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация программных накладок
        /// </summary>
        internal static string LogicView2_SyncProgramLinings_Синхронизация_программных_накладок {
            get {
                return ResourceManager.GetString("LogicView2_SyncProgramLinings_Синхронизация_программных_накладок", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация защит ...
        /// </summary>
        internal static string LogicView2_SyncProtects_Синхронизация_защит___ {
            get {
                return ResourceManager.GetString("LogicView2_SyncProtects_Синхронизация_защит___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация генераторов импульсов ...
        /// </summary>
        internal static string LogicView2_SyncPulseGenerators_Синхронизация_генераторов_импульсов___ {
            get {
                return ResourceManager.GetString("LogicView2_SyncPulseGenerators_Синхронизация_генераторов_импульсов___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация служебных сигналов ...
        /// </summary>
        internal static string LogicView2_SyncServiceSignals_Синхронизация_служебных_сигналов_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncServiceSignals_Синхронизация_служебных_сигналов_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Служебные сигналы
        /// </summary>
        internal static string LogicView2_SyncServiceSignals_Служебные_сигналы {
            get {
                return ResourceManager.GetString("LogicView2_SyncServiceSignals_Служебные_сигналы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Элемент \"служебные сигналы\" синхронизирован!
        /// </summary>
        internal static string LogicView2_SyncServiceSignals_Элемент_служебные_сигналы_синхронизирован_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncServiceSignals_Элемент_служебные_сигналы_синхронизирован_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Активная группа уставок
        /// </summary>
        internal static string LogicView2_SyncSettingGroupsBuffer_ActiveSettingsGroup {
            get {
                return ResourceManager.GetString("LogicView2_SyncSettingGroupsBuffer_ActiveSettingsGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Готово!
        /// </summary>
        internal static string LogicView2_SyncSettingGroupsBuffer_Done {
            get {
                return ResourceManager.GetString("LogicView2_SyncSettingGroupsBuffer_Done", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Группа уставок
        /// </summary>
        internal static string LogicView2_SyncSettingGroupsBuffer_SettingGroup {
            get {
                return ResourceManager.GetString("LogicView2_SyncSettingGroupsBuffer_SettingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация групп уставок
        /// </summary>
        internal static string LogicView2_SyncSettingGroupsBuffer_SyncSettingsGroups {
            get {
                return ResourceManager.GetString("LogicView2_SyncSettingGroupsBuffer_SyncSettingsGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Буфер свойств блоков SMV
        /// </summary>
        internal static string LogicView2_SyncSmvInputPropertiesBuffer_Буфер_свойств_блоков_SMV {
            get {
                return ResourceManager.GetString("LogicView2_SyncSmvInputPropertiesBuffer_Буфер_свойств_блоков_SMV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация блоков Smv
        /// </summary>
        internal static string LogicView2_SyncSmvInputPropertiesBuffer_Синхронизация_блоков_Smv {
            get {
                return ResourceManager.GetString("LogicView2_SyncSmvInputPropertiesBuffer_Синхронизация_блоков_Smv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация буфера свойст блоков Smv выполнена успешно!
        /// </summary>
        internal static string LogicView2_SyncSmvInputPropertiesBuffer_Синхронизация_буфера_свойст_блоков_Smv_выполнена_успешно_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncSmvInputPropertiesBuffer_Синхронизация_буфера_свойст_блоков_Smv_выпо" +
                        "лнена_успешно_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CP.События ФП
        /// </summary>
        internal static string LogicView2_SyncSsfStatesBuffer_EventsCP {
            get {
                return ResourceManager.GetString("LogicView2_SyncSsfStatesBuffer_EventsCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация событий ЦП
        /// </summary>
        internal static string LogicView2_SyncSsfStatesBuffer_SyncEventsCP {
            get {
                return ResourceManager.GetString("LogicView2_SyncSsfStatesBuffer_SyncEventsCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация событий ЦП выполнена успешно
        /// </summary>
        internal static string LogicView2_SyncSsfStatesBuffer_SyncingEventsCPSuccess {
            get {
                return ResourceManager.GetString("LogicView2_SyncSsfStatesBuffer_SyncingEventsCPSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация моностабильных констант ...
        /// </summary>
        internal static string LogicView2_SyncTMOCs_Синхронизация_моностабильных_констант {
            get {
                return ResourceManager.GetString("LogicView2_SyncTMOCs_Синхронизация_моностабильных_констант", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация моностабильных констант с прерыванием...
        /// </summary>
        internal static string LogicView2_SyncTMOIs_Синхронизация_моностабильных_констант_с_прерыванием___ {
            get {
                return ResourceManager.GetString("LogicView2_SyncTMOIs_Синхронизация_моностабильных_констант_с_прерыванием___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Буффер телеметрии приемопередатчика
        /// </summary>
        internal static string LogicView2_SyncTrancieverBuffer {
            get {
                return ResourceManager.GetString("LogicView2_SyncTrancieverBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Буфер состояния линий приемопередатчика синхронизирован!
        /// </summary>
        internal static string LogicView2_SyncTrancieverDone {
            get {
                return ResourceManager.GetString("LogicView2_SyncTrancieverDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Готовность виртуальных входов
        /// </summary>
        internal static string LogicView2_SyncVirtualBufferReadyBits_Готовность_виртуальных_входов {
            get {
                return ResourceManager.GetString("LogicView2_SyncVirtualBufferReadyBits_Готовность_виртуальных_входов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Синхронизация битов готовности блоков виртуальных входов ...
        /// </summary>
        internal static string LogicView2_SyncVirtualBufferReadyBits_Синхронизация_битов_готовности_блоков_виртуальных_входов_ {
            get {
                return ResourceManager.GetString("LogicView2_SyncVirtualBufferReadyBits_Синхронизация_битов_готовности_блоков_виртуал" +
                        "ьных_входов_", resourceCulture);
            }
        }
    }
}
