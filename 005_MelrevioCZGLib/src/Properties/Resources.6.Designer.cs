namespace Melrevio.CZGLib.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    public partial class Resources {

        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. количество цепочек дискретных данных - {0}. Добавление невозможно..
        /// </summary>
        public static string IecDataSet__MaximumChainCountAddError {
            get {
                return ResourceManager.GetString("IecDataSet__MaximumChainCountAddError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. кол-во {0} - достигнуто....
        /// </summary>
        public static string IecDataSet_MaxCountAchieved {
            get {
                return ResourceManager.GetString("IecDataSet_MaxCountAchieved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индекс секции (Section) выходит за пределы допустимых значений.
        /// </summary>
        public static string IecDataSetListLoadAlgorithm_LoadComponentData_Section_index_is_out_of_range {
            get {
                return ResourceManager.GetString("IecDataSetListLoadAlgorithm_LoadComponentData_Section_index_is_out_of_range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вычисляемое измерение некорректного типа.
        /// </summary>
        public static string IecDataSetListLoadAlgorithm_LoadComponentData_Вычисляемое_измерение_некорректного_типа {
            get {
                return ResourceManager.GetString("IecDataSetListLoadAlgorithm_LoadComponentData_Вычисляемое_измерение_некорректного_типа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индекс данных находится за пределами допустимых значений. Минимальное значение {0}, максимальное значение {1}, текущее значение {2}.
        /// </summary>
        public static string IecDataSetListLoadAlgorithm_LoadComponentData_Индекс_данных_находится_за_пределами_допустимых_значений {
            get {
                return ResourceManager.GetString("IecDataSetListLoadAlgorithm_LoadComponentData_Индекс_данных_находится_за_пределами_допустимых" +
                        "_значений", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал некорректного типа.
        /// </summary>
        public static string IecDataSetListLoadAlgorithm_LoadComponentData_Сигнал_некорректного_типа {
            get {
                return ResourceManager.GetString("IecDataSetListLoadAlgorithm_LoadComponentData_Сигнал_некорректного_типа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на К+
        ///---------
        ///58 - Выход {0} загружен напряжением от сигнала
        /// 
        ///57 - Выход {0} отключен напряжением от сигнала
        /// 
        ///53 - Выход {0} загружен ошибкой
        /// 
        ///52 - Выход {0} отключен ошибкой
        /// 
        ///50 - Выход {0} ошибка: короткое замыкание
        /// 
        ///34 - Выход {0} выключен логикой
        /// 
        ///30 - Выход {0} сбросился
        /// .
        /// </summary>
        public static string Imos_HF_R_FAddress {
            get {
                return ResourceManager.GetString("Imos_HF_R_FAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на К~
        ///---------
        ///58 - Выход {0} загружен напряжением от сигнала
        /// 
        ///57 - Выход {0} отключен напряжением от сигнала
        /// 
        ///53 - Выход {0} загружен ошибкой
        /// 
        ///52 - Выход {0} отключен ошибкой
        /// 
        ///50 - Выход {0} ошибка: короткое замыкание
        /// 
        ///34 - Выход {0} выключен логикой
        /// 
        ///30 - Выход {0} сбросился
        /// .
        /// </summary>
        public static string Imos_HF_T_FAddress {
            get {
                return ResourceManager.GetString("Imos_HF_T_FAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие события по связи
        /// 56 - Инт. {0} Получен сигнал "Отказ-Е"
        /// 59 - Инт. {0} Сброс с памяти сигнала "Отказ-Е"
        /// 38 - Инт. {0} Сброшен сигнал  "Вход-ресивера Вкл."
        ///
        ///Разрыв канала связи
        /// 39 - Инт. {0} Разрыв линии связи
        /// 40 - Инт. {0} Установился канал связи
        /// 41 - Инт. {0} Переключение несущей
        /// 42 - Инт. {0} Аварийное восстановление цифрового сигнала
        /// 43 - Инт. {0} Аварийное сохранение цифрового сигнала
        /// 46 - Инт. {0} Прекращение разрыва линии связи
        ///
        ///ВЧ Прередатчик
        /// 51 - Инт. {0} Сброс ошибки или отсутствия передатчика
        /// 50 - Инт. {0} Ошибка или отсутствие передатчика
        ///
        ///ВЧ Приемник
        /// 33 - Инт. {0} Вход-ресивера выключен - снижение уровня сигнала (или АРУ)
        ///
        ///ВТО
        /// 55 - Инт. {0} Вых Сброс ошибки связи с ВТО
        /// 34 - Инт. {0} Вых Ошибка связи с В [остаток строки обрезан]&quot;;.
        /// </summary>
        public static string Imos_Line_OP_IR_FAddress {
            get {
                return ResourceManager.GetString("Imos_Line_OP_IR_FAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие команды
        /// 52 - Инт. {0} Передать сигнал "Отказ-Е"
        /// 53 - Инт. {0} Снять сигнал "Отказ-Е"
        ///
        ///Прередатчик аппаратуры высокочастотной связи
        /// 41 - Инт. {0} Пуск. Передача. Ручное управление.
        /// 50 - Инт. {0} Выключить передачу
        /// 51 - Инт. {0} Выполнить переключение несущей
        /// 55 - Инт. {0} Выбор приёмника (для одной несущей задается нулевой номер)
        /// 57 - Инт. {0} Пуск ППРС (макс. 2.8 сек.)
        ///
        ///Похожие на устройство связи
        /// 00 - Инт. {0} Устройства не заданы
        ///
        ///Входы ВЧ Приемника
        /// 33 - Инт. {0} Пуск. Выключить автоматический выбор приёмника (ОПРС, ВТО)
        /// 44 - Инт. {0} Пуск с искусственной задержкой (макс. 2,8 сек)
        /// 45 - Инт. {0} Выключить автоматическое торможение (для номера несущей =0)
        ///
        ///Входы взаимодействия с другими устройствами
        /// 77 - Инт. {0} Выключить автоматический вывод обходного присоединения (в [остаток строки обрезан]&quot;;.
        /// </summary>
        public static string Imos_Line_OP_IT_FAddress {
            get {
                return ResourceManager.GetString("Imos_Line_OP_IT_FAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на К
        ///250- Начать файлоформировательный режим
        /// 
        ///251 - Завершить файлоформировательный режим
        /// 
        ///255 - Полный сброс терминала .
        /// </summary>
        public static string Imos_R_FAddress {
            get {
                return ResourceManager.GetString("Imos_R_FAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на РРС опрос П~
        ///00 - Нет сообщений
        /// 
        ///02 - Пуск РРС
        /// 
        ///04 - Пуск с задержкой равной задержке РРС
        /// 
        ///10 - Пуск. Перейти в режим опроса, ожидать бланкировку по суммарной мощности
        /// 
        ///12 - Пуск. Перейти в режим опроса, ожидать бланкировку по суммарной мощности, с задержкой равной задержке РРС
        /// 
        ///25 - Разрешить пуск при резком
        /// 
        ///27 - Запретить пуск при резком
        /// 
        ///60 - Пуск. Резкое уменьшение суммарной мощности
        /// 
        ///61 - Стоп. Резкое уменьшение суммарной мощности
        /// 
        ///105 - Выключить распознавание резкого уменьшения  суммарной мощности 
        /// 
        ///106 - Включить распознавание резкого уменьшен [остаток строки обрезан]&quot;;.
        /// </summary>
        public static string Imos_T_FAddress {
            get {
                return ResourceManager.GetString("Imos_T_FAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на -&gt; .
        /// </summary>
        public static string ImosFSAddressPrefix {
            get {
                return ResourceManager.GetString("ImosFSAddressPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Begin 3 missed GOOSE messages.
        /// </summary>
        public static string ImosGooseInValidity {
            get {
                return ResourceManager.GetString("ImosGooseInValidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Ищет локализованную строку, похожую на Выберите файл дискретных проекций IEC 61850.
        ///Допустимые расширения – xml, cid.
        ///
        ///Выберите файл дискретных проекций IEC 61850.
        ///Допустимые расширения – &lt;Файл&gt; SCD.
        /// </summary>
        public static string ImportDataSets {
            get {
                return ResourceManager.GetString("ImportDataSets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string IName {
            get {
                return ResourceManager.GetString("IName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индикация - 42, 43, 44, 45, 46, 47, 48, 49, 53 отсутствует.
        /// </summary>
        public static string IncorrectDisplayFlags {
            get {
                return ResourceManager.GetString("IncorrectDisplayFlags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В блоке Быстрая логика были обнаружены две одинаковые ссылки .
        ///Уберите, пожалуйста, одну из них..
        /// </summary>
        public static string IncorrectFastLogicSignals {
            get {
                return ResourceManager.GetString("IncorrectFastLogicSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректное содержимое файла..
        /// </summary>
        public static string IncorrectFileContents {
            get {
                return ResourceManager.GetString("IncorrectFileContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующие внутренние соединения на Схеме соединений являются некорректными и были удалены: {0}.
        ///Копирование может продолжиться успешно, но рекомендуется откорректировать Схему соединений и произвести повторное копирование..
        /// </summary>
        public static string InCorrectLinkPrivateElementsRemoved {
            get {
                return ResourceManager.GetString("InCorrectLinkPrivateElementsRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для специальных функций, параметры должны быть определенного типа, а также добавлены в проект и иметь определенное назначение. Убедитесь, что параметры добавлены в проект..
        /// </summary>
        public static string IncorrectServiceFuncParamsSettings {
            get {
                return ResourceManager.GetString("IncorrectServiceFuncParamsSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректные символы в {0} ИД:{1}.
        /// </summary>
        public static string IncorrectSymbolsInGooseIdName {
            get {
                return ResourceManager.GetString("IncorrectSymbolsInGooseIdName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показатели аналоговых входов.
        /// </summary>
        public static string IndicationMeasuring_AnalogInputs {
            get {
                return ResourceManager.GetString("IndicationMeasuring_AnalogInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения вычисляемых измерений.
        /// </summary>
        public static string IndicationMeasuring_CalculatedValues {
            get {
                return ResourceManager.GetString("IndicationMeasuring_CalculatedValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния дискретных команд.
        /// </summary>
        public static string IndicationMeasuring_Commands {
            get {
                return ResourceManager.GetString("IndicationMeasuring_Commands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния пунктов меню конфигурации.
        /// </summary>
        public static string IndicationMeasuring_MenuItems {
            get {
                return ResourceManager.GetString("IndicationMeasuring_MenuItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния дискретных признаков мнемопанели.
        /// </summary>
        public static string IndicationMeasuring_MimicPanel {
            get {
                return ResourceManager.GetString("IndicationMeasuring_MimicPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния защит и предупредительной сигнализации, сокеты приема GOOSE.
        /// </summary>
        public static string IndicationMeasuring_Protections {
            get {
                return ResourceManager.GetString("IndicationMeasuring_Protections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показатели.
        /// </summary>
        public static string IndicationMeasuringList_MeasurementIndication {
            get {
                return ResourceManager.GetString("IndicationMeasuringList_MeasurementIndication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден указанный аналоговый вход период интеграции {0}, аналоговый вход {1}.
        /// </summary>
        public static string IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_аналоговый_вход_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_аналоговый_вход_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден указанный аналоговый вход защиты {0}, аналоговый вход {1}.
        /// </summary>
        public static string IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_аналоговый_вход_защиты_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_аналоговый_вход_" +
                        "защиты_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден указанный вектор защиты {0}, вектор {1}.
        /// </summary>
        public static string IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_вектор_защиты_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_вектор_защиты_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден указанный выход защиты {0}, выход {1}.
        /// </summary>
        public static string IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_выход_защиты_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_выход_защиты_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдена указанная защита {0}.
        /// </summary>
        public static string IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдена_указанная_защита_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдена_указанная_защита_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдено вычисляемое измерение защиты {0} вычисляемое измерение {1}.
        /// </summary>
        public static string IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдено_вычисляемое_измерение_защиты {
            get {
                return ResourceManager.GetString("IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдено_вычисляемое_измерение_защ" +
                        "иты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдено указанное вычисляемое измерение {0}.
        /// </summary>
        public static string IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдено_указанное_вычисляемое_измерение_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдено_указанное_вычисляемое_изме" +
                        "рение_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигналы.
        /// </summary>
        public static string InGooseBool {
            get {
                return ResourceManager.GetString("InGooseBool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверять достоверность между данными и состоянием. (Т.е. если в пакете A есть сигнал В, то он автоматически переключится в состояние «достоверный» без необходимости явного присутствия бита достоверности в сигнале). Данные должны обновляться не чаще, чем раз в 100 мс (итого 1 байт)..
        /// </summary>
        public static string InGoosePacketSettings_Validity {
            get {
                return ResourceManager.GetString("InGoosePacketSettings_Validity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка правил заполнения MAC-адреса.
        ///
        ///Проверка выполняется для сообщения класса 1,3 согласно ГОСТ Р МЭК 61850-8-1:
        ///- поля Destination и Source не должны совпадать;
        ///- групповой адрес поля Destination должен быть следующего вида 01-0C-CD-01-00-01 - 01-0C-CD-01-01-FF согласно ГОСТ Р МЭК 61850-8-1.
        /// </summary>
        public static string InGooseVerificationRule_MacAddressStandardValidation {
            get {
                return ResourceManager.GetString("InGooseVerificationRule_MacAddressStandardValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максималь. число цепочек по блок. приема {0} достигнуто..
        /// </summary>
        public static string InputBlocks_ReceptCircuitsContainsMaxCount {
            get {
                return ResourceManager.GetString("InputBlocks_ReceptCircuitsContainsMaxCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на заменен..
        /// </summary>
        public static string InterfaceIsReplaced {
            get {
                return ResourceManager.GetString("InterfaceIsReplaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}ы входа и выхода интерфейсов переключения должны принадлежать к существующим. ИД: {1}.
        /// </summary>
        public static string InterfaceSwitchingVerificationRule_IncorrectData {
            get {
                return ResourceManager.GetString("InterfaceSwitchingVerificationRule_IncorrectData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на    ИД: {0}.
        ///    На вашем SCD-файле включено PRP резервирование основных сетей, но не подключены правила переключения. Резервирование не будет работать. Необходимо выбрать способ проверки работоспособности устройств в основных сетях..
        /// </summary>
        public static string InterfaceSwitchingVerificationRule_Verify_Error {
            get {
                return ResourceManager.GetString("InterfaceSwitchingVerificationRule_Verify_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные резервирования ПРП для устройства были скорректированы..
        /// </summary>
        public static string InterfaceSwitchingVerificationRule_Verify_PRPReservingDataWasCorrected {
            get {
                return ResourceManager.GetString("InterfaceSwitchingVerificationRule_Verify_PRPReservingDataWasCorrected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внутр..
        /// </summary>
        public static string Internal {
            get {
                return ResourceManager.GetString("Internal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на прерывается.
        /// </summary>
        public static string InterraptionWith {
            get {
                return ResourceManager.GetString("InterraptionWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на не прерывается.
        /// </summary>
        public static string InterraptionWithOut {
            get {
                return ResourceManager.GetString("InterraptionWithOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры сети в описании не корректны.
        ///Адреса ИА, ведущего и РУ должны быть в разных подсетях.
        /// </summary>
        public static string IPMustBeInDifferentSubnets {
            get {
                return ResourceManager.GetString("IPMustBeInDifferentSubnets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cодержимое файла журналов содержит ошибки уникального индекса записи..
        /// </summary>
        public static string JournalUniqIndexError {
            get {
                return ResourceManager.GetString("JournalUniqIndexError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на КА.
        /// </summary>
        public static string KA {
            get {
                return ResourceManager.GetString("KA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 4 кГц.
        /// </summary>
        public static string kHZ4 {
            get {
                return ResourceManager.GetString("kHZ4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 8 кГц.
        /// </summary>
        public static string kHZ8 {
            get {
                return ResourceManager.GetString("kHZ8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на К1
        ///--------
        ///240- Включить режим отладки с дополнительными сообщениями
        /// 
        ///241 - Отключить режим отладки с дополнительными сообщениями
        /// </summary>
        public static string KS_FAddress {
            get {
                return ResourceManager.GetString("KS_FAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Метка.
        /// </summary>
        public static string LabelElement {
            get {
                return ResourceManager.GetString("LabelElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Светодиод.
        /// </summary>
        public static string LampElement {
            get {
                return ResourceManager.GetString("LampElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретная проекция не может быть привязана к светодиоду статуса..
        /// </summary>
        public static string LedStatesIec61850DiscreteDataSetsVerificationRuleErrMsg {
            get {
                return ResourceManager.GetString("LedStatesIec61850DiscreteDataSetsVerificationRuleErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Линия.
        /// </summary>
        public static string LineElement {
            get {
                return ResourceManager.GetString("LineElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство связи.
        /// </summary>
        public static string LineInterface {
            get {
                return ResourceManager.GetString("LineInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие - состояние.
        /// </summary>
        public static string LineInterface_CommandReserv_LI_Level {
            get {
                return ResourceManager.GetString("LineInterface_CommandReserv_LI_Level", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВТО – состояние.
        /// </summary>
        public static string LineInterface_CommandReserv_TC_Level {
            get {
                return ResourceManager.GetString("LineInterface_CommandReserv_TC_Level", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение при отключении.
        /// </summary>
        public static string LineInterface_CommandReserv_ValOff {
            get {
                return ResourceManager.GetString("LineInterface_CommandReserv_ValOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Привязка сигналов.
        /// </summary>
        public static string LineInterface_SignalBinding {
            get {
                return ResourceManager.GetString("LineInterface_SignalBinding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Телемеханика.
        /// </summary>
        public static string LineInterface_Telemehanic {
            get {
                return ResourceManager.GetString("LineInterface_Telemehanic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство связи {1}.
        /// </summary>
        public static string LineInterfaceIndex {
            get {
                return ResourceManager.GetString("LineInterfaceIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команды приемника.
        /// </summary>
        public static string LineInterfaceReciever_Cmd {
            get {
                return ResourceManager.GetString("LineInterfaceReciever_Cmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Телемеханика не может занимать больше 31 временного слота..
        /// </summary>
        public static string LineInterfaceSettings_ErrorTelemehanicTimeSlot {
            get {
                return ResourceManager.GetString("LineInterfaceSettings_ErrorTelemehanicTimeSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Число сигналов не может быть больше 62..
        /// </summary>
        public static string LineInterfaceSettings_InCorrectSignalCount {
            get {
                return ResourceManager.GetString("LineInterfaceSettings_InCorrectSignalCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное время слота.
        /// </summary>
        public static string LineInterfaceSettings_InCorrectTimeSlot {
            get {
                return ResourceManager.GetString("LineInterfaceSettings_InCorrectTimeSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Число временных слотов не может быть больше 32..
        /// </summary>
        public static string LineInterfaceSettings_InCorrectTimeSlotCount {
            get {
                return ResourceManager.GetString("LineInterfaceSettings_InCorrectTimeSlotCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное значение для интерфейса с ИД {0}..
        /// </summary>
        public static string LineInterfaceSettings_MatrixImosError {
            get {
                return ResourceManager.GetString("LineInterfaceSettings_MatrixImosError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для нормальной работы сигнальных интерфейсов необходимо включить передачу и прием сигналов..
        /// </summary>
        public static string LineInterfaceSettings_SignalsInterfaceNotEnabled {
            get {
                return ResourceManager.GetString("LineInterfaceSettings_SignalsInterfaceNotEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команды слота.
        /// </summary>
        public static string LineInterfaceTimeSlot_CommandParams {
            get {
                return ResourceManager.GetString("LineInterfaceTimeSlot_CommandParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Резервные команды слота.
        /// </summary>
        public static string LineInterfaceTimeSlot_ReservCommandParams {
            get {
                return ResourceManager.GetString("LineInterfaceTimeSlot_ReservCommandParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команды передатчика.
        /// </summary>
        public static string LineInterfaceTransmitter_SendCmd {
            get {
                return ResourceManager.GetString("LineInterfaceTransmitter_SendCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SFP-модуль аппаратуры связи: Ток смещения лазерного диода .
        /// </summary>
        public static string LineInterfaceUnit_SfpModule_Current {
            get {
                return ResourceManager.GetString("LineInterfaceUnit_SfpModule_Current", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SFP-модуль аппаратуры связи: Уровень оптической мощности на входе – воспринимаемой от линии .
        /// </summary>
        public static string LineInterfaceUnit_SfpModule_ReceiverPower {
            get {
                return ResourceManager.GetString("LineInterfaceUnit_SfpModule_ReceiverPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SFP-модуль аппаратуры связи: Температура ВОМД .
        /// </summary>
        public static string LineInterfaceUnit_SfpModule_Temperature {
            get {
                return ResourceManager.GetString("LineInterfaceUnit_SfpModule_Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SFP-модуль аппаратуры связи: Уровень оптической мощности на выходе .
        /// </summary>
        public static string LineInterfaceUnit_SfpModule_TransmitterPower {
            get {
                return ResourceManager.GetString("LineInterfaceUnit_SfpModule_TransmitterPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SFP-модуль аппаратуры связи: Напряжение питания .
        /// </summary>
        public static string LineInterfaceUnit_SfpModule_Voltage {
            get {
                return ResourceManager.GetString("LineInterfaceUnit_SfpModule_Voltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Связь.
        /// </summary>
        public static string LinkElement {
            get {
                return ResourceManager.GetString("LinkElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при попытке чтения блоков с БИ100.
        /// 
        ///Подробное описание ошибки в файле журнала: {0}.
        /// </summary>
        public static string LoadAlgorithm_ErrorReadBlockBi100X {
            get {
                return ResourceManager.GetString("LoadAlgorithm_ErrorReadBlockBi100X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Местное управление.
        /// </summary>
        public static string LocalControl {
            get {
                return ResourceManager.GetString("LocalControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блокировка выхода.
        /// </summary>
        public static string Lock {
            get {
                return ResourceManager.GetString("Lock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должно выполняться условие: Уровень входа при восстановлении - 0.5 &gt; Установившийся уровень на входе &gt; Уровень входа при срабатывании + 0.5.
        /// </summary>
        public static string LogicElement_ChRomIncorrectDeadLevels {
            get {
                return ResourceManager.GetString("LogicElement_ChRomIncorrectDeadLevels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставляемый элемент типа {0} не входит в диапазон {1}..{2}.
        /// </summary>
        public static string LogicElement_InsertingElementIsNotInRange {
            get {
                return ResourceManager.GetString("LogicElement_InsertingElementIsNotInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставляемый элемент типа {0} не входит в диапазон {1}..{2}.
        ///{3} должно быть больше {4}..
        /// </summary>
        public static string LogicElement_InsertingElementPulseLengthIsNotInRange {
            get {
                return ResourceManager.GetString("LogicElement_InsertingElementPulseLengthIsNotInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставляемый элемент типа {0} не входит в диапазон {1}..{2}.
        ///{3} должно быть больше {4}..
        /// </summary>
        public static string LogicElement_InsertingElementPulsePeriodIsNotInRange {
            get {
                return ResourceManager.GetString("LogicElement_InsertingElementPulsePeriodIsNotInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно быть больше или равно значению минимума..
        /// </summary>
        public static string LogicElement_MaximumValueError {
            get {
                return ResourceManager.GetString("LogicElement_MaximumValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно быть меньше или равно значению максимума..
        /// </summary>
        public static string LogicElement_MinimumValueError {
            get {
                return ResourceManager.GetString("LogicElement_MinimumValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} должно быть в диапазоне {1} .. {2} ({3}), и должно быть больше или равно {4}.
        /// </summary>
        public static string LogicElement_Ninit_IsNotInRange {
            get {
                return ResourceManager.GetString("LogicElement_Ninit_IsNotInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} должно быть в диапазоне {1} .. {2} ({3}), и должно быть больше или равно {4}.
        /// </summary>
        public static string LogicElement_Nmax_IsNotInRange {
            get {
                return ResourceManager.GetString("LogicElement_Nmax_IsNotInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} должно быть в диапазоне {1} .. {2} ({3}), и должно быть больше или равно {4}.
        /// </summary>
        public static string LogicElement_Nmin_IsNotInRange {
            get {
                return ResourceManager.GetString("LogicElement_Nmin_IsNotInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден узел логических элементов ИД = {0}.
        /// </summary>
        public static string LogicElementsNodeNotFound {
            get {
                return ResourceManager.GetString("LogicElementsNodeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опорный параметр не обнаружен..
        /// </summary>
        public static string LogicElementsParamNotFound {
            get {
                return ResourceManager.GetString("LogicElementsParamNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать логические сигналы для дискретной проекции IEC 61850..
        /// </summary>
        public static string LogicSignalsDiscreteDataSetsVerificationRuleErrMsg {
            get {
                return ResourceManager.GetString("LogicSignalsDiscreteDataSetsVerificationRuleErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес расширяемого блока {1} {0} - уже в используется..
        /// </summary>
        public static string LogInfoMessageError_ExtensibleBlockAddressBusy {
            get {
                return ResourceManager.GetString("LogInfoMessageError_ExtensibleBlockAddressBusy", resourceCulture);
            }
        }
        
        public static string Logo {
            get {
                return ResourceManager.GetString("Logo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден файл библиотеки.
        /// </summary>
        public static string LZGConfig_Load_Не_найден_файл_библиотеки {
            get {
                return ResourceManager.GetString("LZGConfig_Load_Не_найден_файл_библиотеки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В LZG файле не указана версия библиотеки..
        /// </summary>
        public static string LzgConfig2_Load_В_LZG_файле_не_указана_версия_библиотеки_ {
            get {
                return ResourceManager.GetString("LzgConfig2_Load_В_LZG_файле_не_указана_версия_библиотеки_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия LZG файла не поддерживается..
        /// </summary>
        public static string LzgConfig2_Load_Версия_LZG_файла_не_поддерживается_ {
            get {
                return ResourceManager.GetString("LzgConfig2_Load_Версия_LZG_файла_не_поддерживается_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        public static string LzgLimitsList_Corrector_No {
            get {
                return ResourceManager.GetString("LzgLimitsList_Corrector_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        public static string LzgLimitsList_Corrector_Yes {
            get {
                return ResourceManager.GetString("LzgLimitsList_Corrector_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный тип измерения входа {0} защиты {1}.
        /// </summary>
        public static string LzgProtectListLoadAlgorithm_4_0_0_0_LoadInputs_Неверный_тип_измерения_входа___0__защиты__1_ {
            get {
                return ResourceManager.GetString("LzgProtectListLoadAlgorithm_4_0_0_0_LoadInputs_Неверный_тип_измерения_входа___0__защиты__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдена единица измерения.
        /// </summary>
        public static string LzgProtectListLoadAlgorithm_4_0_0_0_LoadSettings_Не_найдена_единица_измерения_ {
            get {
                return ResourceManager.GetString("LzgProtectListLoadAlgorithm_4_0_0_0_LoadSettings_Не_найдена_единица_измерения_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный тип входа датчика.
        /// </summary>
        public static string LzgSensorOutputParametersList_Load_Неизвестный_тип_входа_датчика_ {
            get {
                return ResourceManager.GetString("LzgSensorOutputParametersList_Load_Неизвестный_тип_входа_датчика_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден параметр датчика с номером {0}.
        /// </summary>
        public static string LzgSensorsList2_LoadBlock_Не_найден_параметр_датчика_с_номером__0_ {
            get {
                return ResourceManager.GetString("LzgSensorsList2_LoadBlock_Не_найден_параметр_датчика_с_номером__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рекомендуем обновить Протокол до наиболее новой версии.
        /// </summary>
        public static string LZGversionBelowRecommended {
            get {
                return ResourceManager.GetString("LZGversionBelowRecommended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Принимаемое сообщение класса 1'.
        /// </summary>
        public static string MacAddressGooseClassOne {
            get {
                return ResourceManager.GetString("MacAddressGooseClassOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Принимаемое сообщение класса 2'.
        /// </summary>
        public static string MacAddressGooseClassTwo {
            get {
                return ResourceManager.GetString("MacAddressGooseClassTwo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MAC-адрес должен заполняться..
        /// </summary>
        public static string MacAddressMustHave {
            get {
                return ResourceManager.GetString("MacAddressMustHave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MAC-адреса должны иметь согласно ГРМЭК 61850-8-1 group diapason: 01-0C-CD-01-00-00 - 01-0C-CD-01-01-FF.
        /// </summary>
        public static string MACMustBeInRange {
            get {
                return ResourceManager.GetString("MACMustBeInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес терминала для журнала событий: .
        /// </summary>
        public static string MainForm_UpdateTerminalInfo_TermAddr {
            get {
                return ResourceManager.GetString("MainForm_UpdateTerminalInfo_TermAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вручную.
        /// </summary>
        public static string Manuall {
            get {
                return ResourceManager.GetString("Manuall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вручную.
        /// </summary>
        public static string Manually {
            get {
                return ResourceManager.GetString("Manually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок: Матрица дискретных сигналов; ИД: {0}; Имя: {1}; Адрес: {2}.
        /// </summary>
        public static string MatrixInput {
            get {
                return ResourceManager.GetString("MatrixInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Матрица дискретных сигналов {0}; Адрес {1}.
        /// </summary>
        public static string MatrixInputsName {
            get {
                return ResourceManager.GetString("MatrixInputsName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на столбец: {0}.
        /// </summary>
        public static string MatrixOcsItemColumn {
            get {
                return ResourceManager.GetString("MatrixOcsItemColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на строка: {0}.
        /// </summary>
        public static string MatrixOcsItemLine {
            get {
                return ResourceManager.GetString("MatrixOcsItemLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. допустимое кол-во аналоговых входов - достигнуто.
        /// </summary>
        public static string MaximumAllowableNumberOfAnalogInputs {
            get {
                return ResourceManager.GetString("MaximumAllowableNumberOfAnalogInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. допустимое кол-во аналоговых входов - {0} достигнуто.
        /// </summary>
        public static string MaximumAllowableNumberOfAnalogInputsCurrentCount {
            get {
                return ResourceManager.GetString("MaximumAllowableNumberOfAnalogInputsCurrentCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дифференцирующее звено.
        /// </summary>
        public static string MeasureElement {
            get {
                return ResourceManager.GetString("MeasureElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MMS клиентская сигнал. 
        ///Если прописан ип-адрес, то его нужно записать в квадратные скобки.
        /// </summary>
        public static string MMSClientSignalName {
            get {
                return ResourceManager.GetString("MMSClientSignalName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к данной проекции не является корректным. Выберете другой файл проекций IEC 61850 и произведите повторный загрузочный контроль LZE файла. Более подробное описание в файле журнала..
        /// </summary>
        public static string MmsFcdaPathError {
            get {
                return ResourceManager.GetString("MmsFcdaPathError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно выполнить обратную ссылку на домашнюю страницу..
        /// </summary>
        public static string MnemopictVerificationRule_ImpossibleBackLinkHomePage {
            get {
                return ResourceManager.GetString("MnemopictVerificationRule_ImpossibleBackLinkHomePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный диапазон страниц для ссылки на страницу с индексом..
        /// </summary>
        public static string MnemopictVerificationRule_InvalidRangeLinkIndexPage {
            get {
                return ResourceManager.GetString("MnemopictVerificationRule_InvalidRangeLinkIndexPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение! Для выбранной ссылки обновление страницы не предусматривается..
        /// </summary>
        public static string MnemopictVerificationRule_LinkRefresh {
            get {
                return ResourceManager.GetString("MnemopictVerificationRule_LinkRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно передать управление с данной страницы..
        /// </summary>
        public static string MnemopictVerificationRule_PageUnreachableTheLink {
            get {
                return ResourceManager.GetString("MnemopictVerificationRule_PageUnreachableTheLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вертикальный дисплей должен быть ссылкой на страницу, определяемую через ссылку от дисплея..
        /// </summary>
        public static string MnemopictVerificationRule_VerticalDisplayNotLink {
            get {
                return ResourceManager.GetString("MnemopictVerificationRule_VerticalDisplayNotLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдено вычисляемое измерение {0} для измерения в мнемосхеме {1}.
        /// </summary>
        public static string MnemoSchemeLoadAlgorithm_LoadMnemoSchemeElement_Не_найдено_вычисляемое_измерение_для_измерения_в_мнемосхеме_ {
            get {
                return ResourceManager.GetString("MnemoSchemeLoadAlgorithm_LoadMnemoSchemeElement_Не_найдено_вычисляемое_измерение_для_измерения" +
                        "_в_мнемосхеме_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдено вычисляемое измерение {0} для переключаемого элемента в мнемосхеме {1}.
        /// </summary>
        public static string MnemoSchemeLoadAlgorithm_LoadMnemoSchemeElement_Не_найдено_вычисляемое_измерение_для_переключаемого_элемента_в_мнемосхеме_ {
            get {
                return ResourceManager.GetString("MnemoSchemeLoadAlgorithm_LoadMnemoSchemeElement_Не_найдено_вычисляемое_измерение_для_переключаем" +
                        "ого_элемента_в_мнемосхеме_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клиент Modbus.
        /// </summary>
        public static string ModBusClientFunction {
            get {
                return ResourceManager.GetString("ModBusClientFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для функций чтения 1-4 длина маски (относительный объём) должно находиться в диапазоне 1-2.
        /// </summary>
        public static string ModbusClientRequest_MaskaValidate {
            get {
                return ResourceManager.GetString("ModbusClientRequest_MaskaValidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Функции чтения индикации не поддерживаются, чтобы чтение состояний происходило необходимо выбрать регистр в поле регистр.
        /// </summary>
        public static string ModbusClientRequest_Validate_0_Function {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_0_Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cумма фактора и смещения превышает максимальное значение {0} диапазона значений для регистров типа WORD(32 бит)..
        /// </summary>
        public static string ModbusClientRequest_Validate_16_Function {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_16_Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина маски (относительный объём) не соответствует выбранной функции.
        /// </summary>
        public static string ModbusClientRequest_Validate_Function {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный адрес назначения в параметрах &apos;{0}&apos;.
        /// </summary>
        public static string ModbusClientRequest_Validate_Incorrect_destination_address_in_the_parameters__0_ {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_Incorrect_destination_address_in_the_parameters__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный множитель в параметрах &apos;{0}&apos;.
        /// </summary>
        public static string ModbusClientRequest_Validate_Incorrect_factor_in_the_parameters__0_ {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_Incorrect_factor_in_the_parameters__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректное смещение в параметрах &apos;{0}&apos;.
        /// </summary>
        public static string ModbusClientRequest_Validate_Incorrect_offset_in_the_parametes___0_ {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_Incorrect_offset_in_the_parametes___0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный адрес источника в параметрах &apos;{0}&apos;.
        /// </summary>
        public static string ModbusClientRequest_Validate_Incorrect_source_address_in_the_parameters___0_ {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_Incorrect_source_address_in_the_parameters___0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректная маска источника в параметрах &apos;{0}&apos;.
        /// </summary>
        public static string ModbusClientRequest_Validate_Incorrect_source_mask_in_the_parameters__0_ {
            get {
                return ResourceManager.GetString("ModbusClientRequest_Validate_Incorrect_source_mask_in_the_parameters__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При выборе функций 15 и 16 максимальной длиной маски является 124..
        /// </summary>
        public static string ModbusClientRequest_ValidateFunction {
            get {
                return ResourceManager.GetString("ModbusClientRequest_ValidateFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверная маска по {0}.
        /// </summary>
        public static string ModbusRTUClientIncorrectMask {
            get {
                return ResourceManager.GetString("ModbusRTUClientIncorrectMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер Modbus RTU является общим для всех клиентов RTU. 
        ///Выберите общий сервер..
        /// </summary>
        public static string ModbusRTUClientNotNullSever {
            get {
                return ResourceManager.GetString("ModbusRTUClientNotNullSever", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для Modbus RTU требуется задать общий сервер.
        /// </summary>
        public static string ModbusRTUClientVerificationRule_ModbusRTUClientsHasCommonServers {
            get {
                return ResourceManager.GetString("ModbusRTUClientVerificationRule_ModbusRTUClientsHasCommonServers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимально допустимое число клиентов составляет {0}. Устраните лишние подключения..
        /// </summary>
        public static string ModbusTCPClientIncorrectIndex {
            get {
                return ResourceManager.GetString("ModbusTCPClientIncorrectIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимально допустимое число клиентов для протокола Modbus TCP составляет {0}. Устраните лишние подключения..
        /// </summary>
        public static string ModbusTCPVerificationRule_Verify_NumberOfClientsForModbusTCPProtocol {
            get {
                return ResourceManager.GetString("ModbusTCPVerificationRule_Verify_NumberOfClientsForModbusTCPProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подвижная земля.
        /// </summary>
        public static string MovableGround {
            get {
                return ResourceManager.GetString("MovableGround", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Групповой адрес.
        /// </summary>
        public static string MulticastMacAddress {
            get {
                return ResourceManager.GetString("MulticastMacAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корректный формат MAC-адреса 05-0C-CD-01-01-FF . Групповой адрес должен быть в диапазоне 01-0C-CD-01-00-01 - 01-0C-CD-01-01-FF согласно ГОСТ  МЭК 61850-8-1 .
        /// </summary>
        public static string MulticastMacAddress_Validating {
            get {
                return ResourceManager.GetString("MulticastMacAddress_Validating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на должно находиться в диапазоне {0}..{1}.
        /// </summary>
        public static string MustBeInRange {
            get {
                return ResourceManager.GetString("MustBeInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр не может содержать отрицательное значение.
        ///ИД параметра {0}..
        /// </summary>
        public static string NegativeParamValueError {
            get {
                return ResourceManager.GetString("NegativeParamValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет свободных портов для подключения..
        /// </summary>
        public static string NoFreePorts {
            get {
                return ResourceManager.GetString("NoFreePorts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        public static string NoPriority {
            get {
                return ResourceManager.GetString("NoPriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нормальное.
        /// </summary>
        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден ведомый терминал со следующими параметрами : {0}.
        ///Проверьте, пожалуйста, раздел ведомых терминала в проекте..
        /// </summary>
        public static string NotFindImos {
            get {
                return ResourceManager.GetString("NotFindImos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден библиотечный функциональный блок.
        /// </summary>
        public static string NotFoundLibFuncBlock {
            get {
                return ResourceManager.GetString("NotFoundLibFuncBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задан библиотечный функциональный блок.
        /// </summary>
        public static string NotSetLibFuncBlock {
            get {
                return ResourceManager.GetString("NotSetLibFuncBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на из {0}.
        /// </summary>
        public static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на выключено.
        /// </summary>
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на включено.
        /// </summary>
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Число сигнальных каналов не может быть равно 1..
        /// </summary>
        public static string OneCountSignalChannel {
            get {
                return ResourceManager.GetString("OneCountSignalChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должны применяться разные частоты..
        /// </summary>
        public static string OneFrequency {
            get {
                return ResourceManager.GetString("OneFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Один.
        /// </summary>
        public static string OneWay {
            get {
                return ResourceManager.GetString("OneWay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок: Локальные стартовые органы; ИД: {0}; Имя: {1}; Адрес: {2}.
        /// </summary>
        public static string OP_S_Address {
            get {
                return ResourceManager.GetString("OP_S_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вручную.
        /// </summary>
        public static string OperatorManualStart {
            get {
                return ResourceManager.GetString("OperatorManualStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оператором.
        /// </summary>
        public static string OperatorStart {
            get {
                return ResourceManager.GetString("OperatorStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные осциллографирования.
        /// </summary>
        public static string OscillographSettings {
            get {
                return ResourceManager.GetString("OscillographSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Электр..
        /// </summary>
        public static string OscillographySettingsResolver_Description {
            get {
                return ResourceManager.GetString("OscillographySettingsResolver_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать Dec.
        /// </summary>
        public static string OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_dec {
            get {
                return ResourceManager.GetString("OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_dec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать Hex. Пример: -&gt;128A-.
        /// </summary>
        public static string OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_hex {
            get {
                return ResourceManager.GetString("OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_hex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр конфигурационного номера ревизии должен быть во диапазоне 1..4294967295.
        /// </summary>
        public static string OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid {
            get {
                return ResourceManager.GetString("OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка правил заполнения MAC-адреса.
        ///
        ///Проверка выполняется для сообщения класса 1,3 согласно ГОСТ Р МЭК 61850-8-1:
        ///- поля Destination и Source не должны совпадать;
        ///- групповой адрес поля Destination должен быть следующего вида 01-0C-CD-01-00-01 - 01-0C-CD-01-01-FF согласно ГОСТ Р МЭК 61850-8-1.
        /// </summary>
        public static string OutGooseVerificationRule_MacAddressStandardValidation {
            get {
                return ResourceManager.GetString("OutGooseVerificationRule_MacAddressStandardValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние выхода.
        /// </summary>
        public static string OutputState {
            get {
                return ResourceManager.GetString("OutputState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для приема данных является не допустимым Период приема GOOSE-сообщения должен больше 0 и быть кратным числу {0}..
        /// </summary>
        public static string PeriodValueError {
            get {
                return ResourceManager.GetString("PeriodValueError", resourceCulture);
            }
        }
    }
}
