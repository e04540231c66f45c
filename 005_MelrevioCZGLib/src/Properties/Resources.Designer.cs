namespace Melrevio.CZGLib.Properties {
    public partial class Resources {
        
        public static string CzgBlockListLoadAlgorithm_4_0_5_0_LoadDigitalBlockCircuit_Не_найдено_состояние_шкафного_элемента_ {
            get {
                return ResourceManager.GetString("CzgBlockListLoadAlgorithm_4_0_5_0_LoadDigitalBlockCircuit_Не_найдено_состояние_шкафного_" +
                        "элемента_", resourceCulture);
            }
        }
        
        public static string CzgBlocksDiagRegistratorEvent2_Block_error {
            get {
                return ResourceManager.GetString("CzgBlocksDiagRegistratorEvent2_Block_error", resourceCulture);
            }
        }
        
        public static string CzgBlocksDiagRegistratorEvent2_Connect_error {
            get {
                return ResourceManager.GetString("CzgBlocksDiagRegistratorEvent2_Connect_error", resourceCulture);
            }
        }
        
        public static string CzgBlocksDiagRegistratorGroup_Title_Block_diagnostic {
            get {
                return ResourceManager.GetString("CzgBlocksDiagRegistratorGroup_Title_Block_diagnostic", resourceCulture);
            }
        }
        
        public static string CzgBlocksList2_GetComponentLanguageInfo__0___ключ__1___подключи_FullName {
            get {
                return ResourceManager.GetString("CzgBlocksList2_GetComponentLanguageInfo__0___ключ__1___подключи_FullName", resourceCulture);
            }
        }
        
        public static string CzgBlocksList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgBlocksList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }
        
        public static string CzgBlocksList2_SortReceptCircuitBlocksBy_Список_не_соответсвует_реальному_списку_блоков_ {
            get {
                return ResourceManager.GetString("CzgBlocksList2_SortReceptCircuitBlocksBy_Список_не_соответсвует_реальному_списку_блоков" +
                        "_", resourceCulture);
            }
        }
        
        public static string CzgBlocksLoadAlgorithm_4_1_0_0_CreateElements_LZG_блок_не_найден_ {
            get {
                return ResourceManager.GetString("CzgBlocksLoadAlgorithm_4_1_0_0_CreateElements_LZG_блок_не_найден_", resourceCulture);
            }
        }
        
        public static string CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_цифровой_вход_шкафа_ {
            get {
                return ResourceManager.GetString("CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_цифровой_вход_шкафа_", resourceCulture);
            }
        }
        
        public static string CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_элемент_шкафа_ {
            get {
                return ResourceManager.GetString("CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_элемент_шкафа_", resourceCulture);
            }
        }
        
        public static string CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_У_элемента_шкафа_не_найдено_состояние_ {
            get {
                return ResourceManager.GetString("CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_У_элемента_шкафа_не_найдено_состо" +
                        "яние_", resourceCulture);
            }
        }
        
        public static string CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_Блок_не_найден_ {
            get {
                return ResourceManager.GetString("CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_Блок_не_найден_", resourceCulture);
            }
        }
        
        public static string CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_В_блоке_не_найдена_указанная_приёмная_цепь_ {
            get {
                return ResourceManager.GetString("CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_В_блоке_не_найдена_указанная_приём" +
                        "ная_цепь_", resourceCulture);
            }
        }
        
        public static string CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_Указанный_блок_не_является_блоком_приёмных_цепей_ {
            get {
                return ResourceManager.GetString("CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_Указанный_блок_не_является_блоком_п" +
                        "риёмных_цепей_", resourceCulture);
            }
        }
        
        public static string CzgCalcMeasure_lengthNameExceeded {
            get {
                return ResourceManager.GetString("CzgCalcMeasure_lengthNameExceeded", resourceCulture);
            }
        }
        
        public static string CzgCalculatedMeasuresRegistratorGroup_Title_Вычисляемые_измерения {
            get {
                return ResourceManager.GetString("CzgCalculatedMeasuresRegistratorGroup_Title_Вычисляемые_измерения", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_индекс_переключателя_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_индекс_переключателя_", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_индекс_фазы_переключателя_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_индекс_фазы_переключателя_", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_номер_защиты_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_номер_защиты_", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_номер_измерения_защиты_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_номер_измерения_защиты_", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверый_номер_выхода_защиты_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверый_номер_выхода_защиты_", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_CreateElements_Неверный_номер_защиты_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_CreateElements_Неверный_номер_защиты_", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_CreateElements_Неверный_номер_измерения_защиты_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_CreateElements_Неверный_номер_измерения_защиты_", resourceCulture);
            }
        }
        
        public static string CZGCallIzmLoadAlgorithm_CreateElements_Неверый_номер_выхода_защиты_ {
            get {
                return ResourceManager.GetString("CZGCallIzmLoadAlgorithm_CreateElements_Неверый_номер_выхода_защиты_", resourceCulture);
            }
        }
        
        public static string CzgChain_AddChainException_ChainIsNotAttached {
            get {
                return ResourceManager.GetString("CzgChain_AddChainException_ChainIsNotAttached", resourceCulture);
            }
        }
        
        public static string CzgChainFrequencyGroupsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgChainFrequencyGroupsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }
        
        public static string CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0_LoadElementData_В_конфигурации_не_найдена_указанная_реальная_цепь_ {
            get {
                return ResourceManager.GetString("CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0_LoadElementData_В_конфигурации_не_найд" +
                        "ена_указанная_реальная_цепь_", resourceCulture);
            }
        }
        
        public static string CZGChainFunction_CZGChainFunction_Несоответствие_количества_аргументов_ {
            get {
                return ResourceManager.GetString("CZGChainFunction_CZGChainFunction_Несоответствие_количества_аргументов_", resourceCulture);
            }
        }
        
        public static string CZGChainList_AddChain_Ошибка_добавления_цепи__Цепь_уже_включена_в_конфигурацию_ {
            get {
                return ResourceManager.GetString("CZGChainList_AddChain_Ошибка_добавления_цепи__Цепь_уже_включена_в_конфигурацию_", resourceCulture);
            }
        }
        
        public static string CZGChainList_MoveTo_The_chain_not_exists_in_the_Chain_List_ {
            get {
                return ResourceManager.GetString("CZGChainList_MoveTo_The_chain_not_exists_in_the_Chain_List_", resourceCulture);
            }
        }
        
        public static string CZGChainList_MoveTo_Нарушение_порядка_типов_цепей_ {
            get {
                return ResourceManager.GetString("CZGChainList_MoveTo_Нарушение_порядка_типов_цепей_", resourceCulture);
            }
        }
        
        public static string CZGChainListLoadAlgorithm_LoadCalculatedChain_Цепь__0___1__ссылается_на_несуществующую_цепь_ {
            get {
                return ResourceManager.GetString("CZGChainListLoadAlgorithm_LoadCalculatedChain_Цепь__0___1__ссылается_на_несуществующую_" +
                        "цепь_", resourceCulture);
            }
        }
        
        public static string CZGChainListLoadAlgorithm_LoadRealChain_Датчик_номером__0__в_библиотеке_не_найден_ {
            get {
                return ResourceManager.GetString("CZGChainListLoadAlgorithm_LoadRealChain_Датчик_номером__0__в_библиотеке_не_найден_", resourceCulture);
            }
        }
        
        public static string CZGChainListLoadAlgorithm_LoadRealChain_У_библиотечного_датчика__0__не_найден_выход_с_номером__1__ {
            get {
                return ResourceManager.GetString("CZGChainListLoadAlgorithm_LoadRealChain_У_библиотечного_датчика__0__не_найден_выход_с_ном" +
                        "ером__1__", resourceCulture);
            }
        }
        
        public static string CzgChains_ControlSignalNameExceedsMaxCharacters {
            get {
                return ResourceManager.GetString("CzgChains_ControlSignalNameExceedsMaxCharacters", resourceCulture);
            }
        }
        
        public static string CzgChains_lengthNameCircuitAndChainPhaseExceeded {
            get {
                return ResourceManager.GetString("CzgChains_lengthNameCircuitAndChainPhaseExceeded", resourceCulture);
            }
        }
        
        public static string CzgChains_ReplaceDuplicatesID {
            get {
                return ResourceManager.GetString("CzgChains_ReplaceDuplicatesID", resourceCulture);
            }
        }
        
        public static string CzgChains_ReplaceHarmonicForCreatingVector {
            get {
                return ResourceManager.GetString("CzgChains_ReplaceHarmonicForCreatingVector", resourceCulture);
            }
        }
        
        public static string CzgChains_SumLengthsParametersNameAndPhaseExceedsMaxCharacters {
            get {
                return ResourceManager.GetString("CzgChains_SumLengthsParametersNameAndPhaseExceedsMaxCharacters", resourceCulture);
            }
        }
        
        public static string CzgChainsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgChainsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }
        
        public static string CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_В_LZG_не_найдена_функция_ {
            get {
                return ResourceManager.GetString("CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_В_LZG_не_найдена_функция_", resourceCulture);
            }
        }
        
        public static string CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_Не_найден_указанный_IMOS_ {
            get {
                return ResourceManager.GetString("CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_Не_найден_указанный_IMOS_", resourceCulture);
            }
        }
        
        public static string CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Блок_не_является_блоком_датчиков_ {
            get {
                return ResourceManager.GetString("CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Блок_не_является_блоком_датчиков_", resourceCulture);
            }
        }
        
        public static string CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_аналоговый_вход_ {
            get {
                return ResourceManager.GetString("CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_аналоговый_вход_", resourceCulture);
            }
        }
        
        public static string CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_блок_датчиков_ {
            get {
                return ResourceManager.GetString("CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_блок_датчиков_", resourceCulture);
            }
        }
        
        public static string CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_выход_датчика_ {
            get {
                return ResourceManager.GetString("CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_выход_датчика_", resourceCulture);
            }
        }
        
        public static string CZGClient_GetComponentLanguageInfo__0___ключ_Caption {
            get {
                return ResourceManager.GetString("CZGClient_GetComponentLanguageInfo__0___ключ_Caption", resourceCulture);
            }
        }
        
        public static string CZGClient_GetComponentLanguageInfo__0___ключ_Name {
            get {
                return ResourceManager.GetString("CZGClient_GetComponentLanguageInfo__0___ключ_Name", resourceCulture);
            }
        }
        
        public static string CZGClient_GetComponentLanguageInfo__0___ключ_ProtectObject {
            get {
                return ResourceManager.GetString("CZGClient_GetComponentLanguageInfo__0___ключ_ProtectObject", resourceCulture);
            }
        }
        
        public static string CzgConfig_IncorrectOscilloscopeFrequency {
            get {
                return ResourceManager.GetString("CzgConfig_IncorrectOscilloscopeFrequency", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Cabinet {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Cabinet", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Cabinet_number {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Cabinet_number", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Cabinet_serial_number {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Cabinet_serial_number", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Commentary_to_version_FS_on_EN {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Commentary_to_version_FS_on_EN", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Commentary_to_version_FS_on_RU {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Commentary_to_version_FS_on_RU", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Delivery_name {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Delivery_name", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Functional_scheme_version {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Functional_scheme_version", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Half_set {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Half_set", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Hardware_configuration {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Hardware_configuration", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Protected_object {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Protected_object", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_single {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_single", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Terminal {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Terminal", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Terminal_serial_number {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Terminal_serial_number", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_Unique_cabinet_number {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_Unique_cabinet_number", resourceCulture);
            }
        }
        
        public static string CzgConfig2_GetClientReport_User_configuration_version {
            get {
                return ResourceManager.GetString("CzgConfig2_GetClientReport_User_configuration_version", resourceCulture);
            }
        }
        
        public static string CzgConfigBase_Load_В_архиве__0__не_найден_файл_конфигурации_ {
            get {
                return ResourceManager.GetString("CzgConfigBase_Load_В_архиве__0__не_найден_файл_конфигурации_", resourceCulture);
            }
        }
        
        public static string CzgConfigBase_Load_NoFoundRsxInArhError {
            get {
                return ResourceManager.GetString("CzgConfigBase_Load_NoFoundRsxInArhError", resourceCulture);
            }
        }
        
        public static string CzgConfigBase_Load_RsxNotFoundError {
            get {
                return ResourceManager.GetString("CzgConfigBase_Load_RsxNotFoundError", resourceCulture);
            }
        }
        
        public static string CzgConfigBase_LoadFrom_Версия_файла_не_поддерживается_ {
            get {
                return ResourceManager.GetString("CzgConfigBase_LoadFrom_Версия_файла_не_поддерживается_", resourceCulture);
            }
        }
        
        public static string CzgConfigBase_LoadFrom_Не_найден_алгоритм_загрузки_конфигурации_для_версии_ {
            get {
                return ResourceManager.GetString("CzgConfigBase_LoadFrom_Не_найден_алгоритм_загрузки_конфигурации_для_версии_", resourceCulture);
            }
        }
        
        public static string CzgConfigBase_SaveTo_Не_найден_алгоритм_сохранения_конфигурации_версии_для_ {
            get {
                return ResourceManager.GetString("CzgConfigBase_SaveTo_Не_найден_алгоритм_сохранения_конфигурации_версии_для_", resourceCulture);
            }
        }
        
        public static string CzgConfigByLzgConverter_Convert_Не_найден_lzg_файл_для_версии_lzg__0_ {
            get {
                return ResourceManager.GetString("CzgConfigByLzgConverter_Convert_Не_найден_lzg_файл_для_версии_lzg__0_", resourceCulture);
            }
        }
        
        public static string CzgConfigByLzgConverter_Convert_Не_найден_файл_lzg {
            get {
                return ResourceManager.GetString("CzgConfigByLzgConverter_Convert_Не_найден_файл_lzg", resourceCulture);
            }
        }
        
        public static string CzgConfigChainsVerificationRule_IncorrectRangeLimits {
            get {
                return ResourceManager.GetString("CzgConfigChainsVerificationRule_IncorrectRangeLimits", resourceCulture);
            }
        }
        
        public static string CzgConfigChainsVerificationRule_ResetRangeSettings {
            get {
                return ResourceManager.GetString("CzgConfigChainsVerificationRule_ResetRangeSettings", resourceCulture);
            }
        }
        
        public static string CzgConfigChainsVerificationRule_Verify_InvalidDeadbandValue {
            get {
                return ResourceManager.GetString("CzgConfigChainsVerificationRule_Verify_InvalidDeadbandValue", resourceCulture);
            }
        }
        
        public static string CzgConfigControlModeSourceVerificationRule_LocalControlModeNotSelected {
            get {
                return ResourceManager.GetString("CzgConfigControlModeSourceVerificationRule_LocalControlModeNotSelected", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_Enable_Off {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_Enable_Off", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_Enable_On {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_Enable_On", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_InProtectionNotCorrespondQuantity {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_InProtectionNotCorrespondQuantity", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_InputsAnalog {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_InputsAnalog", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_InputsLogic {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_InputsLogic", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_Local_control {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_Local_control", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_Msg_Changed_KA_to_by_phase {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_Msg_Changed_KA_to_by_phase", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_Outputs {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_Outputs", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_Settings {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_Settings", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_The_switching_device___0___is_not_assigned_a__1_ {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_The_switching_device___0___is_not_assigned_a__1_", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_8_The_switching_device___0___is_not_assigned_a_per_phase_Local_control {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_8_The_switching_device___0___is_not_assigned_a_per_pha" +
                        "se_Local_control", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertTo_4_5_0_9_SubstitutionSign {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertTo_4_5_0_9_SubstitutionSign", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_ConvertZProtects_Zвх_ {
            get {
                return ResourceManager.GetString("CZGConfigConverter_ConvertZProtects_Zвх_", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_RemoveGooseOutputBlocks_Создан_новый_набор_данных__0_ {
            get {
                return ResourceManager.GetString("CZGConfigConverter_RemoveGooseOutputBlocks_Создан_новый_набор_данных__0_", resourceCulture);
            }
        }
        
        public static string CZGConfigConverter_RemoveGooseOutputBlocks_Удален_блок_VOutput_Goose__0_ {
            get {
                return ResourceManager.GetString("CZGConfigConverter_RemoveGooseOutputBlocks_Удален_блок_VOutput_Goose__0_", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__Количество_счётчиков_увеличено_до_трёх {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__Количество_счётчиков_увел" +
                        "ичено_до_трёх", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__обнулено_значение_счётчика__0_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__обнулено_значение_счётчик" +
                        "а__0_", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__скорректировано_значение_счётчика__0_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__скорректировано_значение_с" +
                        "чётчика__0_", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectChains_Скорректирован_номинал_приведённой_цепи__0_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectChains_Скорректирован_номинал_приведённой_цепи" +
                        "__0_", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectOffMatrix_TheTripCircuit_0_IsUnlinkedFromTheCircuit_1_ofTheBlock_2_3 {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectOffMatrix_TheTripCircuit_0_IsUnlinkedFromThe" +
                        "Circuit_1_ofTheBlock_2_3", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Вывод {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Вывод", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Вызов {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Вызов", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Готовность {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Готовность", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Работа {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Работа", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Сброс {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Сброс", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_1_0_CorrectImosFSAddresses_Б {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_1_0_CorrectImosFSAddresses_Б", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_1_1_0_CorrectImosFSAddresses_С {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_1_1_0_CorrectImosFSAddresses_С", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_3_0_0_CorrectImosFSAddresses_Б {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_3_0_0_CorrectImosFSAddresses_Б", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_3_0_0_CorrectImosFSAddresses_С {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_3_0_0_CorrectImosFSAddresses_С", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_3_0_0_DiscreteSignalsInIec61850DataSetsShouldRegister_Коррекция__Сигналы_в_дискретных_наборах_данных_должны_регистрироваться____ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_3_0_0_DiscreteSignalsInIec61850DataSetsShouldRegister_Корр" +
                        "екция__Сигналы_в_дискретных_наборах_данных_должны_регистрироваться____", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_3_0_0_DiscreteSignalsInIec61850DataSetsShouldRegister_Назначена_регистрация_входа_матрицы__0___1_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_3_0_0_DiscreteSignalsInIec61850DataSetsShouldRegister_Назна" +
                        "чена_регистрация_входа_матрицы__0___1_", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_Ethernet_USB_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_Ethernet_USB_", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortEthernet {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortEthernet", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortUsb {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortUsb", resourceCulture);
            }
        }
        
        public static string CzgConfigCorrectorAlgorithm_4_4_0_0_RemoveGooseOutputBlocks_Добавлен_дискретный_набор_данных__0_ {
            get {
                return ResourceManager.GetString("CzgConfigCorrectorAlgorithm_4_4_0_0_RemoveGooseOutputBlocks_Добавлен_дискретный_набор_да" +
                        "нных__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time to wait for the settings to be applied.
        ///   Its name is also the key of the LZG limit holding that time.
        /// </summary>
        public static string TimeWaitApplayingSettings {
            get {
                return ResourceManager.GetString("TimeWaitApplayingSettings", resourceCulture);
            }
        }
    }
}
