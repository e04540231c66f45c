namespace Melrevio.CZGLib.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Удален блок {0} типа VOutput_Goose.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_4_4_0_0_RemoveGooseOutputBlocks_Удален_блок__0__типа_VOutput_Goose {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_4_0_0_RemoveGooseOutputBlocks_Удален_блок__0__ти" +
                    "па_VOutput_Goose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to При переносе блоков логических элементов между модулями может не сохраниться корректная привязка к выходным дискретным сигналам.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_4_5_0_2_CorrectLogicElementSettings {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_5_0_2_CorrectLogicElementSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to При переносе блоков логических элементов между модулями может не сохраниться корректная привязка к объекту Value min или Value max.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_4_5_0_3_CorrectLogicElementsMinMaxSettings {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_5_0_3_CorrectLogicElementsMinMaxSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Изменение адреса ДСП.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_4_5_0_6_CorrectUpaskData_DSPChanging {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_5_0_6_CorrectUpaskData_DSPChanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимальное количество сообщений GOOSE удвоенного периода увеличено в 2 раза.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_MessageGooseDoubleIncreasePeriodCount_msg {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_MessageGooseD" +
                    "oubleIncreasePeriodCount_msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Количество сообщений GOOSE передающихся с минимальным периодом увеличено с 3-х до 4-х.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_MessageGooseMinPeriodCount_msg {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_MessageGooseM" +
                    "inPeriodCount_msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметр &quot;VLAN ID&quot; включен.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_VLanID_msg {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_VLanID_msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Коррекция: Реальные цепи были отсортированы в порядке их каналов АЦП. Раннее порядок был нарушен, и терминал показывал некорректные данные на мнемосхеме и на лицевой панели.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_CorrectChanis_Коррекция__Реальные_цепи_были_отсортированы_в_порядке_их_каналов_АЦП__Раннее_порядок_был_нарушен_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_CorrectChanis_Коррекция__Реальные_цепи_были_отсортиро" +
                    "ваны_в_порядке_их_каналов_АЦП__Раннее_порядок_был_нарушен_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Адреса ИМОС и их состояния в группах. Таблица обновлена: назначены адреса 1-16 для ИМОС с 17 по 32 (Технологические ИМОС) в 1-й, 2-й, 3-й и 4-й группы ФС.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_CorrectImosFSAddresses {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_CorrectImosFSAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Коррекция: защите {0} назначена протокольная защита {1}.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция__защите__0__назначена_протокольная_защита__1__ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция__защите__0__назначена_прото" +
                    "кольная_защита__1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Коррекция: параметр “использование в АРМ” измерения {0} защиты {1} установлено в “true” для поддержки миганий в терминале.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция__параметр__использование_в_АРМ__измерения__0__защиты__1__установлено_в_true {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция__параметр__использование_в" +
                    "_АРМ__измерения__0__защиты__1__установлено_в_true", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Коррекция использования фаз выхода “{0}” защиты “{1}”.
        /// </summary>
        public static string CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция_использования_фаз_выхода___0__защиты__1_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция_использования_фаз_выхода___" +
                    "0__защиты__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сохраните конфигурацию в терминал и перезагрузите его.
        /// </summary>
        public static string CzgConfigEthernetPorts_ServiceOrTurnedPortsProblemResolver {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPorts_ServiceOrTurnedPortsProblemResolver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Все интерфейсы Ethernet отключены или не имеют сервисных функций терминала.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_AllInterfaceDisabledOrNoService {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_AllInterfaceDisabledOrNoService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректный протокол на интерфейсе Ethernet.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_IncorrectProtocol {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_IncorrectProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Клиента ModBus TCP не существует на данном терминале.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_ModBusTcpNotExists {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_ModBusTcpNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сервисные функции терминала не доступны, поскольку установлен не корректный протокол.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сервисные функции терминала не доступны, поскольку установлен не корректный протокол ERP.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable_new_ERP {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable_new_" +
                    "ERP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сервисные функции терминала не доступны, поскольку коммутатор не настроен.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable_new_Switch {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable_new_" +
                    "Switch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Для портов {0} маска дублируется с IP-адресом и IP-адресом шлюза.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_Verify_AddrAndGatewaySubnet {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_Verify_AddrAndGatewaySubnet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Для портов {0} неверные маска и IP-адрес.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_Verify_AddrAndMaskError {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_Verify_AddrAndMaskError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Для портов {0} неверные маска и IP-адрес шлюза.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_Verify_GatewayAndMaskError {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_Verify_GatewayAndMaskError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Hirschmann&quot; выключен.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_Verify_Hirschmann {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_Verify_Hirschmann", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Для портов {0} неверная маска.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_Verify_MaskError {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_Verify_MaskError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP-адреса на {0} портах совпадают.
        /// </summary>
        public static string CzgConfigEthernetPortsVerificationRule_Verify_The_IP_addresses_of_the_ports__0__are_the_same {
            get {
                return ResourceManager.GetString("CzgConfigEthernetPortsVerificationRule_Verify_The_IP_addresses_of_the_ports__0__" +
                    "are_the_same", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не найден lzg-файл для указанной версии ADV {0}.
        /// </summary>
        public static string CzgConfigFactory_OpenWithUpgrading_Не_найден_lzg_файл_для_указанной_версии_ADV__0__ {
            get {
                return ResourceManager.GetString("CzgConfigFactory_OpenWithUpgrading_Не_найден_lzg_файл_для_указанной_версии_ADV__0" +
                    "__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не задан тип CompactFlash.
        /// </summary>
        public static string CzgConfigFlashVerificationRule_Verify_Не_задан_тип_CompactFlash_ {
            get {
                return ResourceManager.GetString("CzgConfigFlashVerificationRule_Verify_Не_задан_тип_CompactFlash_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to я группа.
        /// </summary>
        public static string CZGConfigFrequencyGroupManager_AddFrequencyGroup__я_группа {
            get {
                return ResourceManager.GetString("CZGConfigFrequencyGroupManager_AddFrequencyGroup__я_группа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Адрес имоса совпадает с адресом другого имоса.
        /// </summary>
        public static string CzgConfigImosVerificationRule_ImosAddressDuplicate {
            get {
                return ResourceManager.GetString("CzgConfigImosVerificationRule_ImosAddressDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Б.
        /// </summary>
        public static string CzgConfigInitializationAlgorithm_4_1_0_0_InitializeImos_Б {
            get {
                return ResourceManager.GetString("CzgConfigInitializationAlgorithm_4_1_0_0_InitializeImos_Б", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to С.
        /// </summary>
        public static string CzgConfigInitializationAlgorithm_4_1_0_0_InitializeImos_С {
            get {
                return ResourceManager.GetString("CzgConfigInitializationAlgorithm_4_1_0_0_InitializeImos_С", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Заданная цепь не содержится в конфигурации (масштабный коэффициент).
        /// </summary>
        public static string CzgConfigIntegrityManager_IsChainRestricted_Заданная_цепь_не_содержится_в_конфигурации_ {
            get {
                return ResourceManager.GetString("CzgConfigIntegrityManager_IsChainRestricted_Заданная_цепь_не_содержится_в_конфигу" +
                    "рации_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Конфигурация не содержит данный вектор (диапазоны векторов).
        /// </summary>
        public static string CzgConfigIntegrityManager_IsVectorRestricted_Конфигурация_не_содержит_данный_вектор_ {
            get {
                return ResourceManager.GetString("CzgConfigIntegrityManager_IsVectorRestricted_Конфигурация_не_содержит_данный_вект" +
                    "ор_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Английский.
        /// </summary>
        public static string CzgConfigLanguageManager_CzgConfigLanguageTitleList_Английский {
            get {
                return ResourceManager.GetString("CzgConfigLanguageManager_CzgConfigLanguageTitleList_Английский", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Испанский.
        /// </summary>
        public static string CzgConfigLanguageManager_CzgConfigLanguageTitleList_Испанский {
            get {
                return ResourceManager.GetString("CzgConfigLanguageManager_CzgConfigLanguageTitleList_Испанский", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Русский.
        /// </summary>
        public static string CzgConfigLanguageManager_CzgConfigLanguageTitleList_Русский {
            get {
                return ResourceManager.GetString("CzgConfigLanguageManager_CzgConfigLanguageTitleList_Русский", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка в построении алгоритма загрузки, обнаружены неразрешимые циклические связи между компонентами.
        /// </summary>
        public static string CzgConfigLoadAlgorithmBase_Load_Ошибка_в_построении_алгоритма_загрузки__обнаружены_неразрешимые_циклические_связи_между_компонентами_ {
            get {
                return ResourceManager.GetString("CzgConfigLoadAlgorithmBase_Load_Ошибка_в_построении_алгоритма_загрузки__обнаружены" +
                    "_неразрешимые_циклические_связи_между_компонентами_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Индекс ссылочного элемента цепи больше максимального; значение индекса равно нулю.
        /// </summary>
        public static string CZGConfigLoadErrorMessage_ChainReferanceIndexOutOfRange {
            get {
                return ResourceManager.GetString("CZGConfigLoadErrorMessage_ChainReferanceIndexOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сигналы из матрицы отключений, которые были назначены, как сигнал &quot;Пропадание питания терминала&quot; вставлены в группу &quot;Остальное&quot;.
        /// </summary>
        public static string CzgConfigMatrixOffCorretion {
            get {
                return ResourceManager.GetString("CzgConfigMatrixOffCorretion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вход удаления выбранной цепи отключения привязан к цепи отключения, извещающей о запуске ресурса самодиагностикой &quot;отката&quot; (эта цепь не удаляется).
        /// </summary>
        public static string CzgConfigMatrixOffVerificationRule_DeletingConnectionLEDsWithTripChains {
            get {
                return ResourceManager.GetString("CzgConfigMatrixOffVerificationRule_DeletingConnectionLEDsWithTripChains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не определены цепи отключения &quot;Неисправности выпрямителей&quot; и &quot;Неисправности выпрямителей, выдающих предаварийное значение выходного напряжения&quot;.
        /// </summary>
        public static string CzgConfigMatrixOffVerificationRule_ledsSelectCircuitOff {
            get {
                return ResourceManager.GetString("CzgConfigMatrixOffVerificationRule_ledsSelectCircuitOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пустая матрица отключений.
        /// </summary>
        public static string CzgConfigMatrixOffVerificationRule_nullCircuitOff {
            get {
                return ResourceManager.GetString("CzgConfigMatrixOffVerificationRule_nullCircuitOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удаление выбранной цепи отключения &quot;Ресурс занят&quot; имеет смысл только в случае ресурса &quot;Общие ресурсы&quot;.
        /// </summary>
        public static string CzgConfigMatrixOffVerificationRule_RemovalTripCircuit {
            get {
                return ResourceManager.GetString("CzgConfigMatrixOffVerificationRule_RemovalTripCircuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отсутствует в матрице отключений.
        /// </summary>
        public static string CzgConfigMatrixOffVerificationRule_Verify_Отсутствует_в_матрице_отключений__Imos {
            get {
                return ResourceManager.GetString("CzgConfigMatrixOffVerificationRule_Verify_Отсутствует_в_матрице_отключений__Imos", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ошибка в картинках мнемосхемы.
        /// </summary>
        public static string CzgConfigMnemopictImagesVerificationRule_Verify_MnemoschemeImagesError {
            get {
                return ResourceManager.GetString("CzgConfigMnemopictImagesVerificationRule_Verify_MnemoschemeImagesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in the Modbus parameters. .
        /// </summary>
        public static string CzgConfigModbusClientsVerificationRule_Verify_Error_in_the_Modbus_parameters__ {
            get {
                return ResourceManager.GetString("CzgConfigModbusClientsVerificationRule_Verify_Error_in_the_Modbus_parameters__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Превышение максимального времени записи осциллограммы. Задано общее время записи- {0} (максимум- {1}).
        /// </summary>
        public static string CzgConfigOscillographySettingsVerificationRule_Verify_Превышение_максимального_времени_записи_осциллограммы__Задано_общее_время_записи__0___максимум__1__ {
            get {
                return ResourceManager.GetString("CzgConfigOscillographySettingsVerificationRule_Verify_Превышение_максимального_вр" +
                    "емени_записи_осциллограммы__Задано_общее_время_записи__0___максимум__1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Превышение максимального кол-ва осциллограмм. Задано- {0} (максимум- {1}).
        /// </summary>
        public static string CzgConfigOscillographySettingsVerificationRule_Verify_Превышение_максимального_кол_ва_осциллограмм__Задано__0___максимум__1__ {
            get {
                return ResourceManager.GetString("CzgConfigOscillographySettingsVerificationRule_Verify_Превышение_максимального_ко" +
                    "л_ва_осциллограмм__Задано__0___максимум__1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exceeding the maximum size of oscillography slice - {0} words. .
        /// </summary>
        public static string CzgConfigOscillographySliceSizeVerificationRule_ExceedingTheMaximumSizeOfOscillographySlice_0_words {
            get {
                return ResourceManager.GetString("CzgConfigOscillographySliceSizeVerificationRule_ExceedingTheMaximumSizeOfOscillo" +
                    "graphySlice_0_words", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сокращение наименования поставки.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_GetProblemResolverDeliveryName_Сокращение_наименования_поставки {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_GetProblemResolverDeliveryName_Сокращение_наи" +
                    "менования_поставки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сокращение наименования защищаемого объекта.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_GetProblemResolverProtectedObject_Сокращение_наименования_защищаемого_объекта {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_GetProblemResolverProtectedObject_Сокращение_н" +
                    "аименования_защищаемого_объекта", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сокращение наименования шкафа.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_GetProblemResolverShkafName_Сокращение_наименования_шкафа {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_GetProblemResolverShkafName_Сокращение_наимено" +
                    "вания_шкафа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сокращение наименования терминала.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_GetProblemResolverTerminalName_Сокращение_наименования_терминала {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_GetProblemResolverTerminalName_Сокращение_наиме" +
                    "нования_терминала", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Длина поля &quot;Защищаемый объект&quot; превышает 31 символ.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Защищаемый_объект__превышает_31_символ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Защищаемый_объект__превышае" +
                    "т_31_символ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Длина поля &quot;Наименование поставки&quot; превышает 31 символ.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_поставки__превышает_31_символ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_поставки__прев" +
                    "ышает_31_символ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Длина поля &quot;Наименование терминала&quot; превышает 19 символов.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_терминала__превышает_19_символов {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_терминала__пре" +
                    "вышает_19_символов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Длина поля &quot;Наименование шкафа&quot; превышает 19 символов.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_шкафа__превышает_19_символов {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_шкафа__превыша" +
                    "ет_19_символов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Заводской номер терминала должен быть в диапазоне [{0}-{1}].
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_терминала_должен_быть_в_диапазоне___0___1__ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_терминала_должен_быть_в" +
                    "_диапазоне___0___1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Заводской номер шкафа должен быть в диапазоне [{0}-{1}].
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_шкафа_должен_быть_в_диапазоне___0___1__ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_шкафа_должен_быть_в_диа" +
                    "пазоне___0___1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не задан защищаемый объект.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Не_задан_защищаемый_объект_ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Не_задан_защищаемый_объект_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не задано наименование поставки.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_поставки_ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_поставки_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не задано наименование терминала.
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_терминала {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_терминала", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не задано наименование шкафа..
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_шкафа_ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_шкафа_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Номер шкафа должен быть в диапазоне [{0}-{1}].
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Номер_шкафа_должен_быть_в_диапазоне___0___1__ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Номер_шкафа_должен_быть_в_диапазоне___0" +
                    "___1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Уникальный номер шкафа должен быть в диапазоне [{0}-{1}].
        /// </summary>
        public static string CzgConfigPropertiesVerificationRule_Verify_Уникальный_номер_шкафа_должен_быть_в_диапазоне___0___1__ {
            get {
                return ResourceManager.GetString("CzgConfigPropertiesVerificationRule_Verify_Уникальный_номер_шкафа_должен_быть_в_ди" +
                    "апазоне___0___1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Протокол PTP выключить нельзя.
        /// </summary>
        public static string CzgConfigProtocol_PTPProtocolCanNotBeTurned {
            get {
                return ResourceManager.GetString("CzgConfigProtocol_PTPProtocolCanNotBeTurned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Недопустимое значение параметра. Указанному значению параметра не соответствует ни один правильный элемент списка..
        /// </summary>
        public static string CzgConfigProtocolVerificationRule_ParamerterRangeVerify {
            get {
                return ResourceManager.GetString("CzgConfigProtocolVerificationRule_ParamerterRangeVerify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выключен интерфейс, необходимый для работы выбранного протокола..
        /// </summary>
        public static string CzgConfigProtocolVerificationRule_Verify_ProtocolInterfaceErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigProtocolVerificationRule_Verify_ProtocolInterfaceErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Показ на дисплее и регистрация&lt;br&gt;Разрешить регистрацию..
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_DisplayEnableProblemResolver_Enable_registration_and_registration_permission {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_DisplayEnableProblemResolver_Enable_registrat" +
                    "ion_and_registration_permission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Разрешить регистрацию.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Enable_registration_permission {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Enable_registration_permission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В Регистраторе не определены сигналы &quot;Доступен магистральный канал 1 GOOSE&quot; и &quot;Доступен магистральный канал 2 GOOSE&quot;.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_GooseRegistrationErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_GooseRegistrationErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В регистраторе не определены сигналы &quot;Доступен локальный контроль&quot; и &quot;В режиме локального управления оперативными ресурсами&quot;..
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_LocalControlImosNotAllowErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_LocalControlImosNotAllowErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В регистраторе при включенном запрете регистрации отсутствуют группы, указанные ниже.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_LocalControlModeImosRegistarationErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_LocalControlModeImosRegistarationErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Всегда регистрировать.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Remove_registration {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Remove_registration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запрет на екране.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_RemoveShowingOnDisplay {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_RemoveShowingOnDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Установить значения по умолчанию.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_SetDefaultPermissionAndRegistration {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_SetDefaultPermissionAndRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В регистраторе при запрете коммутации ресурса Коммутатор &quot;A&quot; отсутствуют группы, указанные ниже..
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_SwitchGroupImosANotAllowErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_SwitchGroupImosANotAllowErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В Регистраторе не определен сигнал &quot;Коммутация ресурса «Коммутатор А» запрещена&quot;.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_SwitchGroupImosRegistrationErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_SwitchGroupImosRegistrationErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В регистраторе при запрете коммутации одного из ресурсов отсутствуют группы, указанные ниже.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_SwitchingResourceRegistrationErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_SwitchingResourceRegistrationErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Состояние выделено на дисплее и разрешена регистрация.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Verify_DisplayError {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Verify_DisplayError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В регистраторе не определены сигналы &quot;Запрет GOOSE (магистраль 1)&quot; и &quot;Запрет GOOSE (магистраль 2)&quot;.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Verify_GooseNotAllowErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Verify_GooseNotAllowErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Состояние не выделено на дисплее, но запрещена регистрация.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Verify_RegistrationAllowError {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Verify_RegistrationAllowError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Состояние выделено на дисплее, но запрещен показ на дисплее.
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Verify_RegistrationEnableError {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Verify_RegistrationEnableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Состояние ДСП и ФС не может быть выделено на дисплее или запрещена регистрация..
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Verify_StateDSPandSSFmustBeDefault {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Verify_StateDSPandSSFmustBeDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В регистраторе при запрете коммутации &quot;Коммутатор А&quot; и (или)  &quot;Коммутатор B&quot; разрешен показ неисправности ресурса на дисплее и регистрация..
        /// </summary>
        public static string CzgConfigRegistratorVerificationRule_Verify_SwitchingResourceNotAllowErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigRegistratorVerificationRule_Verify_SwitchingResourceNotAllowErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не назначены уставки &apos;{0}&apos;: блок {1} и сигнал {2} назначены сигналу &apos;{3}&apos;..
        /// </summary>
        public static string CzgConfigSettingsSetVerificationRule_ActivationSignalDifferent {
            get {
                return ResourceManager.GetString("CzgConfigSettingsSetVerificationRule_ActivationSignalDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Установки &apos;Активация уставок по ЭЧК&apos; и &apos;Режим работы ЭЧК&apos; активны одновременно..
        /// </summary>
        public static string CzgConfigSettingsSetVerificationRule_ActivationSignalsECK {
            get {
                return ResourceManager.GetString("CzgConfigSettingsSetVerificationRule_ActivationSignalsECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не назначены уставки &apos;{0}&apos;: блок {1} и сигнал {2} не назначены.
        /// </summary>
        public static string CzgConfigSettingsSetVerificationRule_ActivationSignalsFilled {
            get {
                return ResourceManager.GetString("CzgConfigSettingsSetVerificationRule_ActivationSignalsFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметр сигнала расшифровки является входом расшифровщика &apos;{0}&apos;, а назначенный блок {1} сигнал {2} является сигналом &apos;{3}&apos;..
        /// </summary>
        public static string CzgConfigSettingsSetVerificationRule_DecodersSignalDifferent {
            get {
                return ResourceManager.GetString("CzgConfigSettingsSetVerificationRule_DecodersSignalDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не назначен сигнал расшифровки блок {0} и сигнал {1} у входа расшифровщика &apos;{2}&apos;..
        /// </summary>
        public static string CzgConfigSettingsSetVerificationRule_DecodersSignalsFilled {
            get {
                return ResourceManager.GetString("CzgConfigSettingsSetVerificationRule_DecodersSignalsFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В настройках уставок в таблице {0} и параметр &quot;{1}&quot; указан ресурс &quot;{2}&quot;, которого нет в списке ресурсов..
        /// </summary>
        public static string CzgConfigSettingsSetVerificationRule_ImosIsAbsentInImosList {
            get {
                return ResourceManager.GetString("CzgConfigSettingsSetVerificationRule_ImosIsAbsentInImosList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметр &apos;Контролировать уставку ручного ввода отдельным сигналом&apos; указывает на ручной ввод уставок/ буферную память, а параметр &apos;Назначение сигнала запрета автоматической смены уставки&apos; указывает на автоматический ввод уставок..
        /// </summary>
        public static string CzgConfigSettlementCycleVerificationRule_ManualEnterAndAllowSignal_errorMessage {
            get {
                return ResourceManager.GetString("CzgConfigSettlementCycleVerificationRule_ManualEnterAndAllowSignal_errorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to При частоте дискретизации ДСП = 1000 Гц не реализуется надежный контроль частоты за счет анализа 9 гармоник..
        /// </summary>
        public static string CzgConfigSVBlockDependenciesVerificationRule_DSP_1000Hz {
            get {
                return ResourceManager.GetString("CzgConfigSVBlockDependenciesVerificationRule_DSP_1000Hz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Канал {0} не связан  с цепью {1}..
        /// </summary>
        public static string CzgConfigSVBlockDependenciesVerificationRuleDSP {
            get {
                return ResourceManager.GetString("CzgConfigSVBlockDependenciesVerificationRuleDSP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Состояния ключей, которые относятся к одному сигналу Goose&quot;  включены одновременно для {0} ключей.
        /// </summary>
        public static string CzgConfigSwitchControl_StatesOfSwitchControlReferToSameInGooseSignal {
            get {
                return ResourceManager.GetString("CzgConfigSwitchControl_StatesOfSwitchControlReferToSameInGooseSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В терминале отсутствует сигнального реле для сообщения в ПТК о положении коммутационных аппаратов. Сигналы в DiscreteInputsOut, содержащие описание ИМОС ручными и аппаратными ключами: Цифровые выходы.{0}  Подтверждение положения  Цифровые выходы.{1} Подтверждение коммутации АВ о включении  Цифровые выходы.{2} Подтверждение коммутации АВ об отключении  Цифровые выходы.{3} Подтверждение коммутации ШР о включении  Цифровые выходы.{4} Подтверждение коммутации ШР об отключении  .
        /// </summary>
        public static string CzgConfigSwitchControlVerificationRule_mmsSignalImosesNoMsg {
            get {
                return ResourceManager.GetString("CzgConfigSwitchControlVerificationRule_mmsSignalImosesNoMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to При запрете ресурса &quot;Выключатели или Шинный разъединитель&quot; не будет вырабатываться блокировка выхода назначенная на &quot;скользящий осциллограф&quot;. .
        /// </summary>
        public static string CzgConfigSwitchControlVerificationRule_switchingDevicesNotAllowErrorMsg {
            get {
                return ResourceManager.GetString("CzgConfigSwitchControlVerificationRule_switchingDevicesNotAllowErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Старая ДОС; Выделить диапазон по частоте 45-55 Гц&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__01v_Cf_mb__DOS_ {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__01v_Cf_mb__DOS_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;CF не целевой; Выделить диапазон по частоте 45-55 Гц&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__02v_CF_Target_Old_50_Гц___ROF_ {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__02v_CF_Target_Old_50_Гц___ROF_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;CF; Выделить диапазон по частоте 45-55 Гц&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__03v_CF_Target_0_5___100_Гц_ {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__03v_CF_Target_0_5___100_Гц_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;CF SMPS; Выделить диапазон по частоте 45-55 Гц&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__04v_CF_Target_0_5___100_Гц_ {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__04v_CF_Target_0_5___100_Гц_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;CF; Выделить диапазон по частоте 8-53 Гц&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__05v_CF_Target_0_5___100_Гц_ {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__05v_CF_Target_0_5___100_Гц_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;CF SMPS; Выделить диапазон по частоте 8-53 Гц&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__06v_CF_Target_0_5___100_Гц_ {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__06v_CF_Target_0_5___100_Гц_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;CF SMPS; Выделить диапазон по частоте 8-100 Гц&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__07v_CF_Target_0_5___100_Гц_ {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__07v_CF_Target_0_5___100_Гц_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Новая ДОС; Новая ДСП&quot;.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__08v_M300_Platform {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__08v_M300_Platform", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Мини-логика.
        /// </summary>
        public static string CzgConfigTypeManager_ConfigTypeTitleList__09v_MiniLogic {
            get {
                return ResourceManager.GetString("CzgConfigTypeManager_ConfigTypeTitleList__09v_MiniLogic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Неправильно сделаны настройки контроля доступа по Ethernet-портам!На Ethernet-портах {0} заданы одинаковые IP-адреса!Установите поочередно каждый рубильник в положение &apos;Вкл.&apos; и для каждого перенастройте доступ на порту {0} таким образом, чтобы получившиеся диапазоны IP-адресов разных Ethernet-портов не пересекались..
        /// </summary>
        public static string CzgControlPermissionVerificationRule_DuplicateIPAddressesError {
            get {
                return ResourceManager.GetString("CzgControlPermissionVerificationRule_DuplicateIPAddressesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Медленная логика.
        /// </summary>
        public static string CzgCpLogicRegistratorGroup2_Title_Slow_logic {
            get {
                return ResourceManager.GetString("CzgCpLogicRegistratorGroup2_Title_Slow_logic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректная привязка блока цифровых входов.
        /// </summary>
        public static string CzgDocumentBase_некорректная_привязка_блока_цифровых_входов {
            get {
                return ResourceManager.GetString("CzgDocumentBase_некорректная_привязка_блока_цифровых_входов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to удалена вычисляемая величина из мнемосхемы.
        /// </summary>
        public static string CzgDocumentBase_удалена_вычисляемая_величина_из_мнемосхемы {
            get {
                return ResourceManager.GetString("CzgDocumentBase_удалена_вычисляемая_величина_из_мнемосхемы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to удалена вычисляемая величина из набора данных.
        /// </summary>
        public static string CzgDocumentBase_удалена_вычисляемая_величина_из_набора_данных {
            get {
                return ResourceManager.GetString("CzgDocumentBase_удалена_вычисляемая_величина_из_набора_данных", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input SV (Magnetizing branch MU).
        /// </summary>
        public static string CzgDocumentViewTypes2_Incoming_SV {
            get {
                return ResourceManager.GetString("CzgDocumentViewTypes2_Incoming_SV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Индекс за пределами диапазона списка.
        /// </summary>
        public static string CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_ {
            get {
                return ResourceManager.GetString("CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка при загрузке элемента {0} секции {1}.
        /// </summary>
        public static string CzgElementLoadException_Message_Ошибка_при_загрузке_элемента__0__секции__1__ {
            get {
                return ResourceManager.GetString("CzgElementLoadException_Message_Ошибка_при_загрузке_элемента__0__секции__1__", resourceCulture);
            }
        }
    }
}
