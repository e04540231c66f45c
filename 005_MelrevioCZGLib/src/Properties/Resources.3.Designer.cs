namespace Melrevio.CZGLib.Properties {
    public partial class Resources {

        public static string CzgElementParameterLoadException_Message_Ошибка_в_значении_параметра__0__ {
            get {
                return ResourceManager.GetString("CzgElementParameterLoadException_Message_Ошибка_в_значении_параметра__0__", resourceCulture);
            }
        }

        public static string CzgElementParameterOutOfRangeLoadExcepton_Message_Параметр_находится_вне_допустимого_диапазона_ {
            get {
                return ResourceManager.GetString("CzgElementParameterOutOfRangeLoadExcepton_Message_Параметр_находится_вне_допустимого_диапазона_", resourceCulture);
            }
        }

        public static string CzgEthernetProtocolListLoadAlgorithm_CreateElements_В_lzg_файле_не_найден_указанный_программный_протокол_ {
            get {
                return ResourceManager.GetString("CzgEthernetProtocolListLoadAlgorithm_CreateElements_В_lzg_файле_не_найден_указанный_программный_протокол_", resourceCulture);
            }
        }

        public static string CZGFileTemplate {
            get {
                return ResourceManager.GetString("CZGFileTemplate", resourceCulture);
            }
        }

        public static string CZGFrequencyGroupList_Add_Ошибка_добавления_частотной_группы__превышен_размер_памяти_ {
            get {
                return ResourceManager.GetString("CZGFrequencyGroupList_Add_Ошибка_добавления_частотной_группы__превышен_размер_памяти_", resourceCulture);
            }
        }

        public static string CZGFrequencyGroupList_CZGFrequencyGroupList__0_я_группа {
            get {
                return ResourceManager.GetString("CZGFrequencyGroupList_CZGFrequencyGroupList__0_я_группа", resourceCulture);
            }
        }

        public static string CzgGooseInDiagRegistratorGroup_Title {
            get {
                return ResourceManager.GetString("CzgGooseInDiagRegistratorGroup_Title", resourceCulture);
            }
        }

        public static string CzgImos_BanDestinationSignalDiagnosticLEDsAssignedOutputRelays {
            get {
                return ResourceManager.GetString("CzgImos_BanDestinationSignalDiagnosticLEDsAssignedOutputRelays", resourceCulture);
            }
        }

        public static string CzgImos_lengthNameExceeded {
            get {
                return ResourceManager.GetString("CzgImos_lengthNameExceeded", resourceCulture);
            }
        }

        public static string CzgImos_RegistrationStateError {
            get {
                return ResourceManager.GetString("CzgImos_RegistrationStateError", resourceCulture);
            }
        }

        public static string CzgImos_RemoveRegistrationFlag {
            get {
                return ResourceManager.GetString("CzgImos_RemoveRegistrationFlag", resourceCulture);
            }
        }

        public static string CzgImos_SignalDiagnosticLEDsAssignedOutputRelays {
            get {
                return ResourceManager.GetString("CzgImos_SignalDiagnosticLEDsAssignedOutputRelays", resourceCulture);
            }
        }

        public static string CzgImos2_PreferredName_Б {
            get {
                return ResourceManager.GetString("CzgImos2_PreferredName_Б", resourceCulture);
            }
        }

        public static string CzgImos2_PreferredName_Ввод {
            get {
                return ResourceManager.GetString("CzgImos2_PreferredName_Ввод", resourceCulture);
            }
        }

        public static string CZGIMOSRegistratorGroup_Title_Входы_матрицы {
            get {
                return ResourceManager.GetString("CZGIMOSRegistratorGroup_Title_Входы_матрицы", resourceCulture);
            }
        }

        public static string CzgImosRegistratorGroup2_Title_Входы_матрицы {
            get {
                return ResourceManager.GetString("CzgImosRegistratorGroup2_Title_Входы_матрицы", resourceCulture);
            }
        }

        public static string CzgLogicElementsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgLogicElementsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }

        public static string CzgLogicElementVerificationRule_ReductionAllowedValue {
            get {
                return ResourceManager.GetString("CzgLogicElementVerificationRule_ReductionAllowedValue", resourceCulture);
            }
        }

        public static string CzgLogicElementVerificationRule_Verify_The_initial_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__ {
            get {
                return ResourceManager.GetString("CzgLogicElementVerificationRule_Verify_The_initial_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__", resourceCulture);
            }
        }

        public static string CzgLogicElementVerificationRule_Verify_The_maximum_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__ {
            get {
                return ResourceManager.GetString("CzgLogicElementVerificationRule_Verify_The_maximum_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__", resourceCulture);
            }
        }

        public static string CzgLogicElementVerificationRule_Verify_The_minimum_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__ {
            get {
                return ResourceManager.GetString("CzgLogicElementVerificationRule_Verify_The_minimum_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__", resourceCulture);
            }
        }

        public static string CZGMatrix_CZGMatrix_Отсутствие_Е1 {
            get {
                return ResourceManager.GetString("CZGMatrix_CZGMatrix_Отсутствие_Е1", resourceCulture);
            }
        }

        public static string CZGMatrix_CZGMatrix_Пуск_осцилл__от_клав_ {
            get {
                return ResourceManager.GetString("CZGMatrix_CZGMatrix_Пуск_осцилл__от_клав_", resourceCulture);
            }
        }

        public static string CZGMatrix_CZGMatrix_Пуск_осциллографа {
            get {
                return ResourceManager.GetString("CZGMatrix_CZGMatrix_Пуск_осциллографа", resourceCulture);
            }
        }

        public static string CZGMatrix_ImosCount_Число_входов_матрицы_не_может_быть_отрицательным_ {
            get {
                return ResourceManager.GetString("CZGMatrix_ImosCount_Число_входов_матрицы_не_может_быть_отрицательным_", resourceCulture);
            }
        }

        public static string CzgMatrix2_GetComponentLanguageInfo__0___ключ__1___подключи_FsName {
            get {
                return ResourceManager.GetString("CzgMatrix2_GetComponentLanguageInfo__0___ключ__1___подключи_FsName", resourceCulture);
            }
        }

        public static string CzgMatrix2_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgMatrix2_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }

        public static string CzgMatrixLoadAlgorithm_4_1_0_0_LoadImosProperties_В_конфигурации_нет_запрашиваемой_защиты_ {
            get {
                return ResourceManager.GetString("CzgMatrixLoadAlgorithm_4_1_0_0_LoadImosProperties_В_конфигурации_нет_запрашиваемой_защиты_", resourceCulture);
            }
        }

        public static string CZGMatrixOutRegistratorGroup_Title_Выходы_матрицы {
            get {
                return ResourceManager.GetString("CZGMatrixOutRegistratorGroup_Title_Выходы_матрицы", resourceCulture);
            }
        }

        public static string CZGMatrixRowOutputBlock_IsBitChanged_Неверное_значение_индекса_бита_ {
            get {
                return ResourceManager.GetString("CZGMatrixRowOutputBlock_IsBitChanged_Неверное_значение_индекса_бита_", resourceCulture);
            }
        }

        public static string CZGMatrixRowOutputBlock_this_Неверное_значение_индекса_бита__значение_должно_быть_в_диапазоне_0__31_ {
            get {
                return ResourceManager.GetString("CZGMatrixRowOutputBlock_this_Неверное_значение_индекса_бита__значение_должно_быть_в_диапазоне_0__31_", resourceCulture);
            }
        }

        public static string CzgModbusClients_DataCanNotBeProcessed {
            get {
                return ResourceManager.GetString("CzgModbusClients_DataCanNotBeProcessed", resourceCulture);
            }
        }

        public static string CZGObject_RestoreFromMemento_Сувенир_не_принадлежит_данному_объекту_ {
            get {
                return ResourceManager.GetString("CZGObject_RestoreFromMemento_Сувенир_не_принадлежит_данному_объекту_", resourceCulture);
            }
        }

        public static string CZGOffMatrix_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CZGOffMatrix_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }

        public static string CZGOffMatrix_GetComponentLanguageInfo__0___ключ__1___подключи_ShortName {
            get {
                return ResourceManager.GetString("CZGOffMatrix_GetComponentLanguageInfo__0___ключ__1___подключи_ShortName", resourceCulture);
            }
        }

        public static string CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_блок_ {
            get {
                return ResourceManager.GetString("CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_блок_", resourceCulture);
            }
        }

        public static string CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Указанная_цепь_не_является_выходной_цифровой_ {
            get {
                return ResourceManager.GetString("CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Указанная_цепь_не_является_выходной_цифровой_", resourceCulture);
            }
        }

        public static string CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Указанный_блок_не_является_цифровым_ {
            get {
                return ResourceManager.GetString("CzgOffMatrixLoadAlgorithm_4_1_0_0_LoadElementData_Указанный_блок_не_является_цифровым_", resourceCulture);
            }
        }

        public static string CzgProtect_CorrectionParametersProtectionSamples {
            get {
                return ResourceManager.GetString("CzgProtect_CorrectionParametersProtectionSamples", resourceCulture);
            }
        }

        public static string CzgProtect_SecuritySampleParametersIncorrect {
            get {
                return ResourceManager.GetString("CzgProtect_SecuritySampleParametersIncorrect", resourceCulture);
            }
        }

        public static string CzgProtectGroupList_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgProtectGroupList_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }

        public static string CZGProtectGroupLoadAlgorithm_4_3_0_0_LoadElementData_Не_найдена_защита_для_частотной_группуы_ {
            get {
                return ResourceManager.GetString("CZGProtectGroupLoadAlgorithm_4_3_0_0_LoadElementData_Не_найдена_защита_для_частотной_группуы_", resourceCulture);
            }
        }

        public static string CZGProtectList_AddProtectWithAddingProtectVectors_Ошибка_добавления_защиты__нет_места_для_защитных_векторов_ {
            get {
                return ResourceManager.GetString("CZGProtectList_AddProtectWithAddingProtectVectors_Ошибка_добавления_защиты__нет_места_для_защитных_векторов_", resourceCulture);
            }
        }

        public static string CZGProtectList_MoveTo_Данная_защита_в_конфигурации_не_найдена_ {
            get {
                return ResourceManager.GetString("CZGProtectList_MoveTo_Данная_защита_в_конфигурации_не_найдена_", resourceCulture);
            }
        }

        public static string CZGProtectList_MoveTo_Задана_неверная_позиция_ {
            get {
                return ResourceManager.GetString("CZGProtectList_MoveTo_Задана_неверная_позиция_", resourceCulture);
            }
        }

        public static string CZGProtectListLoadAlgorithm_4_0_3_0_LoadProtectGeneralParameters_В_LZG_не_найдена_библиотечная_защита_ {
            get {
                return ResourceManager.GetString("CZGProtectListLoadAlgorithm_4_0_3_0_LoadProtectGeneralParameters_В_LZG_не_найдена_библиотечная_защита_", resourceCulture);
            }
        }

        public static string CZGProtectListLoadAlgorithm_CreateElements_Ошибка_загрузки_защиты__в_библиотеке_не_найдена_защита_ {
            get {
                return ResourceManager.GetString("CZGProtectListLoadAlgorithm_CreateElements_Ошибка_загрузки_защиты__в_библиотеке_не_найдена_защита_", resourceCulture);
            }
        }

        public static string CZGProtectOnOffRegistratorGroup_Title_Ввод_вывод_ио {
            get {
                return ResourceManager.GetString("CZGProtectOnOffRegistratorGroup_Title_Ввод_вывод_ио", resourceCulture);
            }
        }

        public static string CzgProtectsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgProtectsList2_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }

        public static string CzgProtectsListLoadAlgorithm_4_1_0_0_CreateElements_В_библиотеке_не_найдена_указанная_защита_ {
            get {
                return ResourceManager.GetString("CzgProtectsListLoadAlgorithm_4_1_0_0_CreateElements_В_библиотеке_не_найдена_указанная_защита_", resourceCulture);
            }
        }

        public static string CzgProtectsListLoadAlgorithm_4_1_0_0_CreateElements_Не_указана_библиотечная_защита_ {
            get {
                return ResourceManager.GetString("CzgProtectsListLoadAlgorithm_4_1_0_0_CreateElements_Не_указана_библиотечная_защита_", resourceCulture);
            }
        }

        public static string CzgProtectsListLoadAlgorithm_4_1_0_0_LoadElementData_CountMsgDoesNotMatch {
            get {
                return ResourceManager.GetString("CzgProtectsListLoadAlgorithm_4_1_0_0_LoadElementData_CountMsgDoesNotMatch", resourceCulture);
            }
        }

        public static string CzgProtectsListLoadAlgorithm_4_1_0_0_LoadElementData_InfoSettingsCountMsg {
            get {
                return ResourceManager.GetString("CzgProtectsListLoadAlgorithm_4_1_0_0_LoadElementData_InfoSettingsCountMsg", resourceCulture);
            }
        }

        public static string CzgProtectsListLoadAlgorithm_4_1_0_0_LoadProtectInput_Не_найден_аналоговый_вход_ {
            get {
                return ResourceManager.GetString("CzgProtectsListLoadAlgorithm_4_1_0_0_LoadProtectInput_Не_найден_аналоговый_вход_", resourceCulture);
            }
        }

        public static string CzgProtectsListLoadAlgorithm_4_1_0_0_LoadProtectsDataErrorMsg {
            get {
                return ResourceManager.GetString("CzgProtectsListLoadAlgorithm_4_1_0_0_LoadProtectsDataErrorMsg", resourceCulture);
            }
        }

        public static string CzgProtectsListLoadAlgorithm_4_1_1_0_LoadLogicalInputs_Неверная_ссылка_на_вход_матрицы_ {
            get {
                return ResourceManager.GetString("CzgProtectsListLoadAlgorithm_4_1_1_0_LoadLogicalInputs_Неверная_ссылка_на_вход_матрицы_", resourceCulture);
            }
        }

        public static string CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Значение_устаки__Ввод_вывод_ио_ {
            get {
                return ResourceManager.GetString("CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Значение_устаки__Ввод_вывод_ио_", resourceCulture);
            }
        }

        public static string CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Значение_устаки__Разрешение__ввода_вывода_защиты_ {
            get {
                return ResourceManager.GetString("CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Значение_устаки__Разрешение__ввода_вывода_защиты_", resourceCulture);
            }
        }

        public static string CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Номер_буфера_в_логике__с_которой_выводится_защита___0____не_выводится__1___номер_бита_в_буфере_с_1 {
            get {
                return ResourceManager.GetString("CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Номер_буфера_в_логике__с_которой_выводится_защита___0____не_выводится__1___номер_бита_в_буфере_с_1", resourceCulture);
            }
        }

        public static string CzgProtectsOnOffRegistratorGroup2_Title_Ввод_вывод_ио {
            get {
                return ResourceManager.GetString("CzgProtectsOnOffRegistratorGroup2_Title_Ввод_вывод_ио", resourceCulture);
            }
        }

        public static string CZGReactingBody_SetLibraryReactingBodyImpl_Incorrect_value_ {
            get {
                return ResourceManager.GetString("CZGReactingBody_SetLibraryReactingBodyImpl_Incorrect_value_", resourceCulture);
            }
        }

        public static string CZGReactingBody_SetLibraryReactingBodyImpl_Сраб_ {
            get {
                return ResourceManager.GetString("CZGReactingBody_SetLibraryReactingBodyImpl_Сраб_", resourceCulture);
            }
        }

        public static string CzgReceptBlockCircuit2_SourceName__Quality {
            get {
                return ResourceManager.GetString("CzgReceptBlockCircuit2_SourceName__Quality", resourceCulture);
            }
        }

        public static string CzgReceptBlockCircuit2_SourceName__Quality_ {
            get {
                return ResourceManager.GetString("CzgReceptBlockCircuit2_SourceName__Quality_", resourceCulture);
            }
        }

        public static string CzgReceptBlockCircuit2_SourceName__Switch {
            get {
                return ResourceManager.GetString("CzgReceptBlockCircuit2_SourceName__Switch", resourceCulture);
            }
        }

        public static string CzgReceptBlockCircuit2_SourceName__Validity_ {
            get {
                return ResourceManager.GetString("CzgReceptBlockCircuit2_SourceName__Validity_", resourceCulture);
            }
        }

        public static string CZGReceptCircuitRegistratorGroup_Title_Приёмные_цепи {
            get {
                return ResourceManager.GetString("CZGReceptCircuitRegistratorGroup_Title_Приёмные_цепи", resourceCulture);
            }
        }

        public static string CzgReceptCircutsRegistratorGroup2_Title_Приёмные_цепи {
            get {
                return ResourceManager.GetString("CzgReceptCircutsRegistratorGroup2_Title_Приёмные_цепи", resourceCulture);
            }
        }

        public static string CzgRegistrator2_RegistratorGroupRules_Block_errors {
            get {
                return ResourceManager.GetString("CzgRegistrator2_RegistratorGroupRules_Block_errors", resourceCulture);
            }
        }

        public static string CzgRegistrator2_RegistratorGroupRules_Settlement_cycle {
            get {
                return ResourceManager.GetString("CzgRegistrator2_RegistratorGroupRules_Settlement_cycle", resourceCulture);
            }
        }

        public static string CzgRegistratorParameters_EventLog {
            get {
                return ResourceManager.GetString("CzgRegistratorParameters_EventLog", resourceCulture);
            }
        }

        public static string CZGROKReturnUstavka_CZGROKReturnUstavka_Kвозврата {
            get {
                return ResourceManager.GetString("CZGROKReturnUstavka_CZGROKReturnUstavka_Kвозврата", resourceCulture);
            }
        }

        public static string CZGROUSrabUstavka_CZGROUSrabUstavka_Срабатывание {
            get {
                return ResourceManager.GetString("CZGROUSrabUstavka_CZGROUSrabUstavka_Срабатывание", resourceCulture);
            }
        }

        public static string CzgSCycleSignalsVerificationRule_IncorrectScheme {
            get {
                return ResourceManager.GetString("CzgSCycleSignalsVerificationRule_IncorrectScheme", resourceCulture);
            }
        }

        public static string CzgSCycleSignalsVerificationRule_SignalErrorMsg {
            get {
                return ResourceManager.GetString("CzgSCycleSignalsVerificationRule_SignalErrorMsg", resourceCulture);
            }
        }

        public static string CZGSettingSuite_ReservedECUDescActive {
            get {
                return ResourceManager.GetString("CZGSettingSuite_ReservedECUDescActive", resourceCulture);
            }
        }

        public static string CZGSettingSuite_ReservedECUDescPassive {
            get {
                return ResourceManager.GetString("CZGSettingSuite_ReservedECUDescPassive", resourceCulture);
            }
        }

        public static string CZGSettingSuiteList_SettingGroup {
            get {
                return ResourceManager.GetString("CZGSettingSuiteList_SettingGroup", resourceCulture);
            }
        }

        public static string CZGSettingSuiteListLoadAlgorithm_LoadElementData_Не_найден_вход_матрицы_ {
            get {
                return ResourceManager.GetString("CZGSettingSuiteListLoadAlgorithm_LoadElementData_Не_найден_вход_матрицы_", resourceCulture);
            }
        }

        public static string CzgShkafDigitalOutputList_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CzgShkafDigitalOutputList_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }

        public static string CzgShkafDigitalOutputList_GetComponentLanguageInfo__0___ключ__1___подключи_SwitchName {
            get {
                return ResourceManager.GetString("CzgShkafDigitalOutputList_GetComponentLanguageInfo__0___ключ__1___подключи_SwitchName", resourceCulture);
            }
        }

        public static string CzgShkafDigitalOutputListLoadAlgorithm_4_0_5_0_LoadElementData_Не_найден_элемент_шкафа_в_Lzg_ {
            get {
                return ResourceManager.GetString("CzgShkafDigitalOutputListLoadAlgorithm_4_0_5_0_LoadElementData_Не_найден_элемент_шкафа_в_Lzg_", resourceCulture);
            }
        }

        public static string CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_В_блоке_не_найдена_указанная_цепь_ {
            get {
                return ResourceManager.GetString("CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_В_блоке_не_найдена_указанная_цепь_", resourceCulture);
            }
        }

        public static string CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_указанный_блок_ {
            get {
                return ResourceManager.GetString("CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_указанный_блок_", resourceCulture);
            }
        }

        public static string CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_элемент_шкафа_в_Lzg_ {
            get {
                return ResourceManager.GetString("CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_элемент_шкафа_в_Lzg_", resourceCulture);
            }
        }

        public static string CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Указанный_блок_не_является_блоком_реле_ {
            get {
                return ResourceManager.GetString("CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Указанный_блок_не_является_блоком_реле_", resourceCulture);
            }
        }

        public static string CzgSideOfVectorGroupCorrector_Side {
            get {
                return ResourceManager.GetString("CzgSideOfVectorGroupCorrector_Side", resourceCulture);
            }
        }

        public static string CzgSoftSettings_LanguageSettings {
            get {
                return ResourceManager.GetString("CzgSoftSettings_LanguageSettings", resourceCulture);
            }
        }

        public static string CzgSoftSettings_PrimaryValues {
            get {
                return ResourceManager.GetString("CzgSoftSettings_PrimaryValues", resourceCulture);
            }
        }

        public static string CzgSoftSettings_SecondaryValues {
            get {
                return ResourceManager.GetString("CzgSoftSettings_SecondaryValues", resourceCulture);
            }
        }

        public static string CzgSoftSettings_SettingsAСS {
            get {
                return ResourceManager.GetString("CzgSoftSettings_SettingsAСS", resourceCulture);
            }
        }

        public static string CzgSoftSettings_SettingsHardwareTimeSynchronization {
            get {
                return ResourceManager.GetString("CzgSoftSettings_SettingsHardwareTimeSynchronization", resourceCulture);
            }
        }

        public static string CzgSoftSettings_SystemParameters {
            get {
                return ResourceManager.GetString("CzgSoftSettings_SystemParameters", resourceCulture);
            }
        }

        public static string CzgSoftSettings_TerminalNetworkSettings {
            get {
                return ResourceManager.GetString("CzgSoftSettings_TerminalNetworkSettings", resourceCulture);
            }
        }

        public static string CzgSoftSettings_TimeSynchronizationSettings {
            get {
                return ResourceManager.GetString("CzgSoftSettings_TimeSynchronizationSettings", resourceCulture);
            }
        }

        public static string CzgSVBlock_GetDataSetNames_Common {
            get {
                return ResourceManager.GetString("CzgSVBlock_GetDataSetNames_Common", resourceCulture);
            }
        }

        public static string CzgSwitchControl_AutomaticallyRegistrationSignals {
            get {
                return ResourceManager.GetString("CzgSwitchControl_AutomaticallyRegistrationSignals", resourceCulture);
            }
        }

        public static string CzgSwitchControl_CommandsOfSwitchingControlNotFilled {
            get {
                return ResourceManager.GetString("CzgSwitchControl_CommandsOfSwitchingControlNotFilled", resourceCulture);
            }
        }

        public static string CzgSwitchControl_CommandsOfSwitchingControlReferTooneIMOS {
            get {
                return ResourceManager.GetString("CzgSwitchControl_CommandsOfSwitchingControlReferTooneIMOS", resourceCulture);
            }
        }

        public static string CzgSwitchControl_DigitalInputsAssignedSignalRecording {
            get {
                return ResourceManager.GetString("CzgSwitchControl_DigitalInputsAssignedSignalRecording", resourceCulture);
            }
        }

        public static string CzgSwitchControl_EnAndDisPermissionNotSet {
            get {
                return ResourceManager.GetString("CzgSwitchControl_EnAndDisPermissionNotSet", resourceCulture);
            }
        }

        public static string CzgSwitchControl_EnOrDisPermissionNotSet {
            get {
                return ResourceManager.GetString("CzgSwitchControl_EnOrDisPermissionNotSet", resourceCulture);
            }
        }

        public static string CzgSwitchControl_KA {
            get {
                return ResourceManager.GetString("CzgSwitchControl_KA", resourceCulture);
            }
        }

        public static string CzgSwitchControl_KA_ErrorMsgByPhase {
            get {
                return ResourceManager.GetString("CzgSwitchControl_KA_ErrorMsgByPhase", resourceCulture);
            }
        }

        public static string CzgSwitchControl_ProtocolNotCorrespondInterface {
            get {
                return ResourceManager.GetString("CzgSwitchControl_ProtocolNotCorrespondInterface", resourceCulture);
            }
        }

        public static string CzgSwitchControl_SignalsOfSwitchingControlNotFilled {
            get {
                return ResourceManager.GetString("CzgSwitchControl_SignalsOfSwitchingControlNotFilled", resourceCulture);
            }
        }

        public static string CzgSwitchControl_StatesOfSwitchingControlReferTooneIMOS {
            get {
                return ResourceManager.GetString("CzgSwitchControl_StatesOfSwitchingControlReferTooneIMOS", resourceCulture);
            }
        }

        public static string CzgSwitchControl_swName_FrequentNames {
            get {
                return ResourceManager.GetString("CzgSwitchControl_swName+FrequentNames", resourceCulture);
            }
        }

        public static string CZGSwitchList_GetComponentLanguageInfo__0___ключ__1___подключи_Name {
            get {
                return ResourceManager.GetString("CZGSwitchList_GetComponentLanguageInfo__0___ключ__1___подключи_Name", resourceCulture);
            }
        }

        public static string CZGSwitchPhaseLoadAlgorithm_LoadSwitchPhaseConditions_Неизвестный_тип_условия_переключения_переключателя_ {
            get {
                return ResourceManager.GetString("CZGSwitchPhaseLoadAlgorithm_LoadSwitchPhaseConditions_Неизвестный_тип_условия_переключения_переключателя_", resourceCulture);
            }
        }

        public static string CzgUserData_UserData {
            get {
                return ResourceManager.GetString("CzgUserData_UserData", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_1 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_1", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_2 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_2", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_3 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_3", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_4 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_4", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_5 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_5", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_6 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_6", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_7 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_7", resourceCulture);
            }
        }

        public static string CzgUserDataItem_Validate_8 {
            get {
                return ResourceManager.GetString("CzgUserDataItem_Validate_8", resourceCulture);
            }
        }

        public static string CzgUserDataVerificationRule_Verify {
            get {
                return ResourceManager.GetString("CzgUserDataVerificationRule_Verify", resourceCulture);
            }
        }

        public static string CZGVectorFunction_CZGVectorFunction_Несоответсвие_количеств_операндов_ {
            get {
                return ResourceManager.GetString("CZGVectorFunction_CZGVectorFunction_Несоответсвие_количеств_операндов_", resourceCulture);
            }
        }

        public static string CZGVectorList_Insert_Ошибка_вставки_вектора__Указанная_позиция_не_соответсвует_типу_данного_вектора_ {
            get {
                return ResourceManager.GetString("CZGVectorList_Insert_Ошибка_вставки_вектора__Указанная_позиция_не_соответсвует_типу_данного_вектора_", resourceCulture);
            }
        }

        public static string CZGVectorList_Insert_Ошибка_добавления_вектора__Память_векторов_переполнена_ {
            get {
                return ResourceManager.GetString("CZGVectorList_Insert_Ошибка_добавления_вектора__Память_векторов_переполнена_", resourceCulture);
            }
        }

        public static string CZGVectorList_MoveTo_The_vector_not_exists_in_the_Vector_List_ {
            get {
                return ResourceManager.GetString("CZGVectorList_MoveTo_The_vector_not_exists_in_the_Vector_List_", resourceCulture);
            }
        }

        public static string CZGVectorList_MoveTo_Нарушение_порядка_типов_векторов_ {
            get {
                return ResourceManager.GetString("CZGVectorList_MoveTo_Нарушение_порядка_типов_векторов_", resourceCulture);
            }
        }
    }
}
