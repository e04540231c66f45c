namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        internal static string SwitchOperationDegreeEditor_dataGridView1_CellValidating_Неверно_введено_значение_ступени_срабатывания_фазы__Введите_число_ {
            get {
                return ResourceManager.GetString("SwitchOperationDegreeEditor_dataGridView1_CellValidating_Неверно_введено_значение_ступени" +
                        "_срабатывания_фазы__Введите_число_", resourceCulture);
            }
        }
        
        internal static string SwitchOperationDegreeEditor_dataGridView1_CellValidating_Редактор_ступеней_срабатывания {
            get {
                return ResourceManager.GetString("SwitchOperationDegreeEditor_dataGridView1_CellValidating_Редактор_ступеней_срабатывания", resourceCulture);
            }
        }
        
        internal static string SwitchOperationDegreeEditor_SwitchOperationDegreeEditor_Ступень_ {
            get {
                return ResourceManager.GetString("SwitchOperationDegreeEditor_SwitchOperationDegreeEditor_Ступень_", resourceCulture);
            }
        }
        
        internal static string SwitchPhaseOnOffFactorEditor_ChangeSwitchPhaseConditionParameter_Изменение__0__фазы__1__переключателя__2_ {
            get {
                return ResourceManager.GetString("SwitchPhaseOnOffFactorEditor_ChangeSwitchPhaseConditionParameter_Изменение__0__фазы__1__переключ" +
                        "ателя__2_", resourceCulture);
            }
        }
        
        internal static string SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_Включения {
            get {
                return ResourceManager.GetString("SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_Включения", resourceCulture);
            }
        }
        
        internal static string SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_команды_включения {
            get {
                return ResourceManager.GetString("SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_команды_включения", resourceCulture);
            }
        }
        
        internal static string SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_команды_отключения {
            get {
                return ResourceManager.GetString("SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_команды_отключения", resourceCulture);
            }
        }
        
        internal static string SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_Отключения {
            get {
                return ResourceManager.GetString("SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_Отключения", resourceCulture);
            }
        }
        
        internal static string SwitchPhaseOnOffFactorEditor_UpdateView__нет_ {
            get {
                return ResourceManager.GetString("SwitchPhaseOnOffFactorEditor_UpdateView__нет_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_AddPoint_Включения {
            get {
                return ResourceManager.GetString("SwitchResourceControl_AddPoint_Включения", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_AddPoint_Добавление_точки_в_таблицу__0__переключателя__1_ {
            get {
                return ResourceManager.GetString("SwitchResourceControl_AddPoint_Добавление_точки_в_таблицу__0__переключателя__1_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_AddPoint_Отключения {
            get {
                return ResourceManager.GetString("SwitchResourceControl_AddPoint_Отключения", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_ChangeCzgSwitchPhaseStartSwitchesCount_Изменение_начального_количества_переключений_в_таблице__0__переключателя__1__фазы__2_ {
            get {
                return ResourceManager.GetString("SwitchResourceControl_ChangeCzgSwitchPhaseStartSwitchesCount_Изменение_начального_количества_" +
                        "переключений_в_таблице__0__переключателя__1__фазы__2_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_ChangeCzgSwitchTablePointCurrentValue_Изменение_тока_точки_в_таблице__0__переключателя__1_ {
            get {
                return ResourceManager.GetString("SwitchResourceControl_ChangeCzgSwitchTablePointCurrentValue_Изменение_тока_точки_в_таблице__0_" +
                        "_переключателя__1_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_ChangeCzgSwitchTablePointSwitchesCount_Изменение_количества_переключений_точки_в_таблице__0__переключателя__1_ {
            get {
                return ResourceManager.GetString("SwitchResourceControl_ChangeCzgSwitchTablePointSwitchesCount_Изменение_количества_переключен" +
                        "ий_точки_в_таблице__0__переключателя__1_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_dataGridView1_CellValidating_Редактирование_переключателя {
            get {
                return ResourceManager.GetString("SwitchResourceControl_dataGridView1_CellValidating_Редактирование_переключателя", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_MustBeInRange {
            get {
                return ResourceManager.GetString("SwitchResourceControl_MustBeInRange", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_RemovePoint_Удаление_точки_из_таблицы__0__переключателя__1_ {
            get {
                return ResourceManager.GetString("SwitchResourceControl_RemovePoint_Удаление_точки_из_таблицы__0__переключателя__1_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_SwitchResourceControl_Кол_во_переключений {
            get {
                return ResourceManager.GetString("SwitchResourceControl_SwitchResourceControl_Кол_во_переключений", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_SwitchResourceControl_Начальное_количество_переключений {
            get {
                return ResourceManager.GetString("SwitchResourceControl_SwitchResourceControl_Начальное_количество_переключений", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_SwitchResourceControl_Ток__кА {
            get {
                return ResourceManager.GetString("SwitchResourceControl_SwitchResourceControl_Ток__кА", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_UpdateView_Кол_во_включений {
            get {
                return ResourceManager.GetString("SwitchResourceControl_UpdateView_Кол_во_включений", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_UpdateView_Кол_во_отключений {
            get {
                return ResourceManager.GetString("SwitchResourceControl_UpdateView_Кол_во_отключений", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_UpdateView_Начальное_кол_во_включений {
            get {
                return ResourceManager.GetString("SwitchResourceControl_UpdateView_Начальное_кол_во_включений", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_UpdateView_Начальное_кол_во_отключений {
            get {
                return ResourceManager.GetString("SwitchResourceControl_UpdateView_Начальное_кол_во_отключений", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControl_UpdateView_фаза_ {
            get {
                return ResourceManager.GetString("SwitchResourceControl_UpdateView_фаза_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceControlNewValueForAllPhases {
            get {
                return ResourceManager.GetString("SwitchResourceControlNewValueForAllPhases", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_AddSwitch_MaxCount {
            get {
                return ResourceManager.GetString("SwitchResourceForm_AddSwitch_MaxCount", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_AddSwitch_Добавление_выключателя {
            get {
                return ResourceManager.GetString("SwitchResourceForm_AddSwitch_Добавление_выключателя", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_AddSwitchPhaseNodeToSwitchList_Сохраняемые_вектора {
            get {
                return ResourceManager.GetString("SwitchResourceForm_AddSwitchPhaseNodeToSwitchList_Сохраняемые_вектора", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_ChangeCzgSwitchDT1_Изменение_времени_прохождения_сигнала__Выключатель_выключен__выключателя__0_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_ChangeCzgSwitchDT1_Изменение_времени_прохождения_сигнала__Выключатель_выкл" +
                        "ючен__выключателя__0_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_ChangeCzgSwitchDT2_Изменение_времени_прохождения_сигнала__Выключатель_включен__выключателя__0_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_ChangeCzgSwitchDT2_Изменение_времени_прохождения_сигнала__Выключатель_включ" +
                        "ен__выключателя__0_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_ChangeCzgSwitchDT3_Изменение_времени_прохождения_сигнала__Команда_выключения_выключатель__выключателя__0_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_ChangeCzgSwitchDT3_Изменение_времени_прохождения_сигнала__Команда_выключе" +
                        "ния_выключатель__выключателя__0_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_ChangeCzgSwitchDT4_Изменение_времени_прохождения_сигнала__Команда_включения_выключатель__выключателя__0_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_ChangeCzgSwitchDT4_Изменение_времени_прохождения_сигнала__Команда_включени" +
                        "я_выключатель__выключателя__0_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_ChangeCzgSwitchResourceCountState_Изменение_состояния_выполнения_подсчета_ресурса_выключателя__0_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_ChangeCzgSwitchResourceCountState_Изменение_состояния_выполнения_подсчета_р" +
                        "есурса_выключателя__0_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_ChangeResourceCalculatingShowing_Изменение_разрешения_отображения_подсчета_ресурса_выключателя__0_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_ChangeResourceCalculatingShowing_Изменение_разрешения_отображения_подсчета_" +
                        "ресурса_выключателя__0_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_ChangeSwitchName_Изменение_имени_выключателя__0__на__1_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_ChangeSwitchName_Изменение_имени_выключателя__0__на__1_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_EditSwitchPhaseVectors_Редактирование_векторов_фазы__0__выключателя__1_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_EditSwitchPhaseVectors_Редактирование_векторов_фазы__0__выключателя__1_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_NameMustBeNonEmpty {
            get {
                return ResourceManager.GetString("SwitchResourceForm_NameMustBeNonEmpty", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_RemoveSwitch_Удаление_выключателя__0_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_RemoveSwitch_Удаление_выключателя__0_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_RemoveVectorFromSwitchPhase_Удаление_вектора__0__фазы__1__ключа__2_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_RemoveVectorFromSwitchPhase_Удаление_вектора__0__фазы__1__ключа__2_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_txtBxDTx_Validating___Редактирование_переключателя_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_txtBxDTx_Validating___Редактирование_переключателя_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_txtBxDTx_Validating_Введенное_значение_имеет_неверный_формат__Введите_целое_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_txtBxDTx_Validating_Введенное_значение_имеет_неверный_формат__Введите_цело" +
                        "е_неотрицательное_число_", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_UpdateCurrentSwitchView_Выключатель__ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_UpdateCurrentSwitchView_Выключатель__", resourceCulture);
            }
        }
        
        internal static string SwitchResourceForm_UpdateCurrentSwitchView_Выключатель___нет_ {
            get {
                return ResourceManager.GetString("SwitchResourceForm_UpdateCurrentSwitchView_Выключатель___нет_", resourceCulture);
            }
        }
        
        internal static string SwitchWithSameName {
            get {
                return ResourceManager.GetString("SwitchWithSameName", resourceCulture);
            }
        }
        
        internal static string SyncBlockView_Modification_SelectedIndexChanged_Изменена_модификация_стандарта_синхронизации_времени {
            get {
                return ResourceManager.GetString("SyncBlockView_Modification_SelectedIndexChanged_Изменена_модификация_стандарта_синхронизации" +
                        "_времени", resourceCulture);
            }
        }
        
        internal static string SyncBlockView_Standard_SelectedIndexChanged_Изменен_стандарт_синхронизации_времени {
            get {
                return ResourceManager.GetString("SyncBlockView_Standard_SelectedIndexChanged_Изменен_стандарт_синхронизации_времени", resourceCulture);
            }
        }
        
        internal static string SyncBlockView_SyncEnabled_CheckedChanged_Вкл_выкл_синхронизации_времени {
            get {
                return ResourceManager.GetString("SyncBlockView_SyncEnabled_CheckedChanged_Вкл_выкл_синхронизации_времени", resourceCulture);
            }
        }
        
        internal static string SyncFunctionalBlocks {
            get {
                return ResourceManager.GetString("SyncFunctionalBlocks", resourceCulture);
            }
        }
        
        internal static string SyncGRTriggers {
            get {
                return ResourceManager.GetString("SyncGRTriggers", resourceCulture);
            }
        }
        
        internal static string SyncingCalcMeasuringBuffer {
            get {
                return ResourceManager.GetString("SyncingCalcMeasuringBuffer", resourceCulture);
            }
        }
        
        internal static string SyncingCalcMeasuringBufferDone {
            get {
                return ResourceManager.GetString("SyncingCalcMeasuringBufferDone", resourceCulture);
            }
        }
        
        internal static string SyncProtectGroupFrames {
            get {
                return ResourceManager.GetString("SyncProtectGroupFrames", resourceCulture);
            }
        }
        
        internal static string SyncTriggersSuccess {
            get {
                return ResourceManager.GetString("SyncTriggersSuccess", resourceCulture);
            }
        }
        
        internal static string tbPgControlMode_WorkAndControl {
            get {
                return ResourceManager.GetString("tbPgControlMode_WorkAndControl", resourceCulture);
            }
        }
        
        internal static string TcpProtocolParamChange {
            get {
                return ResourceManager.GetString("TcpProtocolParamChange", resourceCulture);
            }
        }
        
        internal static string TelealarmSignal_SchemeEditing {
            get {
                return ResourceManager.GetString("TelealarmSignal_SchemeEditing", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ActivationSignalOccupiedSettingGroup {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ActivationSignalOccupiedSettingGroup", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_AddSerialProtocol_Добавление_последовательного_протокола {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_AddSerialProtocol_Добавление_последовательного_протокола", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_AddSettingSuite {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_AddSettingSuite", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_CalcMeasurandsEditing {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_CalcMeasurandsEditing", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_cbModbusProtectLevelChanging {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_cbModbusProtectLevelChanging", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_Change_the_response_threshold {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_Change_the_response_threshold", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeActiveGateway {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeActiveGateway", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeAdditionalEthernetAddressCmdMsg {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeAdditionalEthernetAddressCmdMsg", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeAdditionalEthernetGatewayCmdMsg {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeAdditionalEthernetGatewayCmdMsg", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeAdditionalEthernetMacAddressCmdMsg {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeAdditionalEthernetMacAddressCmdMsg", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeAdditionalEthernetMaskCmdMsg {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeAdditionalEthernetMaskCmdMsg", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeAdditionalEthernetRedundancyCmdMsg {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeAdditionalEthernetRedundancyCmdMsg", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeAdditionalEthernetSelectedPotsCmdMsg {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeAdditionalEthernetSelectedPotsCmdMsg", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeAdditionalEthernetSpeedCmdMsg {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeAdditionalEthernetSpeedCmdMsg", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeClassVoltage {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeClassVoltage", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_changeCommonMatrixForAllSettingGroup {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_changeCommonMatrixForAllSettingGroup", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeControlModeParameterAuthorizationRequest {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeControlModeParameterAuthorizationRequest", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeControlModeParameterRelayControlModeLikeIEC {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeControlModeParameterRelayControlModeLikeIEC", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeEnableEthernetSwitching_Command {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeEnableEthernetSwitching_Command", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeEthernetAddress {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeEthernetAddress", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeEthernetGateway {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeEthernetGateway", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeEthernetMask {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeEthernetMask", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeFlashMemory {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeFlashMemory", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeFunctionalityCode {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeFunctionalityCode", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeHardwareSyncCalibratingValue {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeHardwareSyncCalibratingValue", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeHardwareSyncEnable {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeHardwareSyncEnable", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeHardwareSyncFixEdge {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeHardwareSyncFixEdge", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeHardwareSyncPeriodDeviationValue {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeHardwareSyncPeriodDeviationValue", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeHardwareSyncReceptCircuit {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeHardwareSyncReceptCircuit", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeHardwareSyncTimeDelay {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeHardwareSyncTimeDelay", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeHardwareTimeSyncSignalPeriod {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeHardwareTimeSyncSignalPeriod", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeInterfaceEnabled {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeInterfaceEnabled", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeInterfaceWritePermission {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeInterfaceWritePermission", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeLanguage {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeLanguage", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeModbuRtuNetworkAddress {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeModbuRtuNetworkAddress", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeModbusRtuComPortDelay {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeModbusRtuComPortDelay", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeModbusRtuComPortProgramProtocol {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeModbusRtuComPortProgramProtocol", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeModbusRtuComPortSpeed {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeModbusRtuComPortSpeed", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeNameSettingGroup {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeNameSettingGroup", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeParameter {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeParameter", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangePingIP {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangePingIP", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangePingTimeout {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangePingTimeout", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangePrimaryInterfaceIndex_Command {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangePrimaryInterfaceIndex_Command", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeProgramSyncEthernetProtocol {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeProgramSyncEthernetProtocol", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeProgramSyncEthernetProtocol_Разрешено_редактирование_аппаратной_синхронизации_ {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeProgramSyncEthernetProtocol_Разрешено_редактирование_аппаратной_с" +
                        "инхронизации_", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangePrpParameterValue_Changing_PRP_parameter {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangePrpParameterValue_Changing_PRP_parameter", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSecondaryInterfaceIndex_Command {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSecondaryInterfaceIndex_Command", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSerialPortProtocol_Изменение_протокола_последовательного_порта {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSerialPortProtocol_Изменение_протокола_последовательного_порта", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSerialProtocolAdditionalParameterValue_Изменение_параметра_последовательного_протокола {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSerialProtocolAdditionalParameterValue_Изменение_параметра_последо" +
                        "вательного_протокола", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSerialProtocolEnabled_Изменение_состояния_работы_последовательного_протокола {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSerialProtocolEnabled_Изменение_состояния_работы_последовательного_" +
                        "протокола", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSerialProtocolWriteEnabled_Изменение_разрешения_записи_последовательного_протокола {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSerialProtocolWriteEnabled_Изменение_разрешения_записи_последовате" +
                        "льного_протокола", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSettingSuiteImosActivating {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSettingSuiteImosActivating", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeShouldPasswordRequestSwitchGroup {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeShouldPasswordRequestSwitchGroup", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSleepTime_Editing_SleepModeTime {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSleepTime_Editing_SleepModeTime", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSoftwareSyncAutomaticSeasonTimeCorrection {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSoftwareSyncAutomaticSeasonTimeCorrection", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSoftwareSyncInterface {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSoftwareSyncInterface", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSoftwareSyncTimeCorrection {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSoftwareSyncTimeCorrection", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSourceTerminalManagementModeChange {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSourceTerminalManagementModeChange", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeStationCode {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeStationCode", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeSwitchingSourceSettingGroup {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeSwitchingSourceSettingGroup", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTerminalAddress {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTerminalAddress", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTerminalTcpIpSettingBetweenTime {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTerminalTcpIpSettingBetweenTime", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTerminalTcpIpSettingCheckPeriod {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTerminalTcpIpSettingCheckPeriod", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTerminalTcpIpSettingSendTime {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTerminalTcpIpSettingSendTime", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTestRelayCircuit {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTestRelayCircuit", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTimeCorrectionEnabled {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTimeCorrectionEnabled", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTimeOnSwitchTo {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTimeOnSwitchTo", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeTransitionSignalLocalControlMode {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeTransitionSignalLocalControlMode", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeUseFlexLogic_Разрешение_гибкой_логики_изменено_на__0_ {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeUseFlexLogic_Разрешение_гибкой_логики_изменено_на__0_", resourceCulture);
            }
        }
        
        internal static string TerminalSettingsView2_ChangeUsePing {
            get {
                return ResourceManager.GetString("TerminalSettingsView2_ChangeUsePing", resourceCulture);
            }
        }
    }
}
