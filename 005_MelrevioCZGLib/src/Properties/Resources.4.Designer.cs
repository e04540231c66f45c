namespace Melrevio.CZGLib.Properties {
    public partial class Resources {
        
        public static string CZGVectorListLoadAlgorithm_3_x_x_x_LoadCalculatedVectors__нет_ {
            get {
                return ResourceManager.GetString("CZGVectorListLoadAlgorithm_3_x_x_x_LoadCalculatedVectors__нет_", resourceCulture);
            }
        }
        
        public static string CZGVectorListLoadAlgorithm_CreateElements_component {
            get {
                return ResourceManager.GetString("CZGVectorListLoadAlgorithm_CreateElements_component", resourceCulture);
            }
        }
        
        public static string CZGVectorListLoadAlgorithm_LoadRealVector__ссылается_на_несуществующую_цепь_ {
            get {
                return ResourceManager.GetString("CZGVectorListLoadAlgorithm_LoadRealVector__ссылается_на_несуществующую_цепь_", resourceCulture);
            }
        }
        
        public static string CZGVectorListLoadAlgorithm_LoadRealVector_Вектор__ {
            get {
                return ResourceManager.GetString("CZGVectorListLoadAlgorithm_LoadRealVector_Вектор__", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_daNameToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_daNameToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_descToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_descToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_doNameToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_doNameToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_iedNameToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_iedNameToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_intAddrToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_intAddrToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_ldinstToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_ldinstToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_lnClassToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_lnClassToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_lninstToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_lninstToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_pDAToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_pDAToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_pDOToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_pDOToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_pLNToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_pLNToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_prefixToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_prefixToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_pServTToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_pServTToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_serviceTypeToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_serviceTypeToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_srcCBNameToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_srcCBNameToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_srcLDinstToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_srcLDinstToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_srcLNClassToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_srcLNClassToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_srcLNinstToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_srcLNinstToolTip", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_srcPrefixToolTip {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_srcPrefixToolTip", resourceCulture);
            }
        }
        
        public static string DataSetChange {
            get {
                return ResourceManager.GetString("DataSetChange", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_Name_Incorrect_Symbols {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_Name_Incorrect_Symbols", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_Name_Недопустимые_символы_в_строке {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_Name_Недопустимые_символы_в_строке", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_AdditionalNodes {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_AdditionalNodes", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_AuxiliarySignals {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_AuxiliarySignals", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_CalculatedValues {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_CalculatedValues", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Cостояния_подписки_на_входящие_Goose_сообщения {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Cостояния_подписки_на_входящие_Goose_сообщения", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_DiscreteInputs {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_DiscreteInputs", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_DiscreteOutputs {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_DiscreteOutputs", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_EKC {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_EKC", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_LogicalSignals {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_LogicalSignals", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Аналоговые_входы {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Аналоговые_входы", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Коммутационные_аппараты {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Коммутационные_аппараты", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Сигналы_SSF {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Сигналы_SSF", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Сигналы_состояния_DSP {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Сигналы_состояния_DSP", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Состояние_светодиодов {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Состояние_светодиодов", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Состояния_исправности_блоков {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Состояния_исправности_блоков", resourceCulture);
            }
        }
        
        public static string DDT_sensor_polling_protocol {
            get {
                return ResourceManager.GetString("DDT_sensor_polling_protocol", resourceCulture);
            }
        }
        
        public static string Degree0 {
            get {
                return ResourceManager.GetString("Degree0", resourceCulture);
            }
        }
        
        public static string Delay_GetSettingUnit_s {
            get {
                return ResourceManager.GetString("Delay_GetSettingUnit_s", resourceCulture);
            }
        }
        
        public static string Description_of_input_data {
            get {
                return ResourceManager.GetString("Description_of_input_data", resourceCulture);
            }
        }
        
        public static string DeviceNumber {
            get {
                return ResourceManager.GetString("DeviceNumber", resourceCulture);
            }
        }
        
        public static string DgViewModel_State_SensorStateChanging {
            get {
                return ResourceManager.GetString("DgViewModel_State_SensorStateChanging", resourceCulture);
            }
        }
        
        public static string DiagnosticBlocksForm2_GetBlockStateStr_CriticalError {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_GetBlockStateStr_CriticalError", resourceCulture);
            }
        }
        
        public static string DiagnosticBlocksForm2_GetBlockStateStr_CriticalErrorConnection {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_GetBlockStateStr_CriticalErrorConnection", resourceCulture);
            }
        }
        
        public static string DiagnosticBlocksForm2_GetBlockStateStr_Normal {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_GetBlockStateStr_Normal", resourceCulture);
            }
        }
        
        public static string DiagnosticBlocksForm2_GetBlockStateStr_Warning {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_GetBlockStateStr_Warning", resourceCulture);
            }
        }
        
        public static string DiagnosticBlocksForm2_GetBlockStateStr_WarningConnection {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_GetBlockStateStr_WarningConnection", resourceCulture);
            }
        }
        
        public static string DiagnosticBlocksForm2_GetBlockStateStr_WarningError {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_GetBlockStateStr_WarningError", resourceCulture);
            }
        }
        
        public static string Dialog_Caption_Add {
            get {
                return ResourceManager.GetString("Dialog_Caption_Add", resourceCulture);
            }
        }
        
        public static string Dialog_Caption_Cancel {
            get {
                return ResourceManager.GetString("Dialog_Caption_Cancel", resourceCulture);
            }
        }
        
        public static string Dialog_Caption_Disable {
            get {
                return ResourceManager.GetString("Dialog_Caption_Disable", resourceCulture);
            }
        }
        
        public static string Dialog_Caption_Enable {
            get {
                return ResourceManager.GetString("Dialog_Caption_Enable", resourceCulture);
            }
        }
        
        public static string Dialog_Caption_ManagementProhibited {
            get {
                return ResourceManager.GetString("Dialog_Caption_ManagementProhibited", resourceCulture);
            }
        }
        
        public static string Dialog_Caption_Reduce {
            get {
                return ResourceManager.GetString("Dialog_Caption_Reduce", resourceCulture);
            }
        }
        
        public static string Dialog_Caption_Сonfirm {
            get {
                return ResourceManager.GetString("Dialog_Caption_Сonfirm", resourceCulture);
            }
        }
        
        public static string Dialog_Title__name_ {
            get {
                return ResourceManager.GetString("Dialog_Title__name_", resourceCulture);
            }
        }
        
        public static string Dialog_Title_Disable__name_ {
            get {
                return ResourceManager.GetString("Dialog_Title_Disable__name_", resourceCulture);
            }
        }
        
        public static string Dialog_Title_Enable__name_ {
            get {
                return ResourceManager.GetString("Dialog_Title_Enable__name_", resourceCulture);
            }
        }
        
        public static string Dialog_Title_Management__name_ {
            get {
                return ResourceManager.GetString("Dialog_Title_Management__name_", resourceCulture);
            }
        }
        
        public static string DialogWindow {
            get {
                return ResourceManager.GetString("DialogWindow", resourceCulture);
            }
        }
        
        public static string DigitalTransceiver {
            get {
                return ResourceManager.GetString("DigitalTransceiver", resourceCulture);
            }
        }
        
        public static string DigitalUPASKParametersVeryficationRule_HFPPKSignals {
            get {
                return ResourceManager.GetString("DigitalUPASKParametersVeryficationRule_HFPPKSignals", resourceCulture);
            }
        }
        
        public static string DigitalUPASKParametersVeryficationRule_HFPPSignals {
            get {
                return ResourceManager.GetString("DigitalUPASKParametersVeryficationRule_HFPPSignals", resourceCulture);
            }
        }
        
        public static string DigitalUpaskVerification_BlockSignalCountNotEqualsCmdSignalsCount {
            get {
                return ResourceManager.GetString("DigitalUpaskVerification_BlockSignalCountNotEqualsCmdSignalsCount", resourceCulture);
            }
        }
        
        public static string DigitalUpaskVerification_ReceiverSignalsNotValid {
            get {
                return ResourceManager.GetString("DigitalUpaskVerification_ReceiverSignalsNotValid", resourceCulture);
            }
        }
        
        public static string DigitalUpaskVerification_TransmitterSignalsNotValid {
            get {
                return ResourceManager.GetString("DigitalUpaskVerification_TransmitterSignalsNotValid", resourceCulture);
            }
        }
        
        public static string DIO_LineInterfaceEven {
            get {
                return ResourceManager.GetString("DIO_LineInterfaceEven", resourceCulture);
            }
        }
        
        public static string DIO_LineInterfaceOdd {
            get {
                return ResourceManager.GetString("DIO_LineInterfaceOdd", resourceCulture);
            }
        }
        
        public static string DIO_TypeInterface_422 {
            get {
                return ResourceManager.GetString("DIO_TypeInterface_422", resourceCulture);
            }
        }
        
        public static string DIO_TypeInterface_485 {
            get {
                return ResourceManager.GetString("DIO_TypeInterface_485", resourceCulture);
            }
        }
        
        public static string Direct {
            get {
                return ResourceManager.GetString("Direct", resourceCulture);
            }
        }
        
        public static string DisableIncorrectDisplayFlags {
            get {
                return ResourceManager.GetString("DisableIncorrectDisplayFlags", resourceCulture);
            }
        }
        
        public static string Disconnected {
            get {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }
        
        public static string DiscreteOutputsIec61850DiscreteDataSetsVerificationRuleErrMsg {
            get {
                return ResourceManager.GetString("DiscreteOutputsIec61850DiscreteDataSetsVerificationRuleErrMsg", resourceCulture);
            }
        }
        
        public static string DotConnector {
            get {
                return ResourceManager.GetString("DotConnector", resourceCulture);
            }
        }
        
        public static string DoubleEndCombine {
            get {
                return ResourceManager.GetString("DoubleEndCombine", resourceCulture);
            }
        }
        
        public static string DoubleEndSpiced {
            get {
                return ResourceManager.GetString("DoubleEndSpiced", resourceCulture);
            }
        }
        
        public static string DoubleReactor {
            get {
                return ResourceManager.GetString("DoubleReactor", resourceCulture);
            }
        }
        
        public static string DspFrequencyErrorSvAsdu {
            get {
                return ResourceManager.GetString("DspFrequencyErrorSvAsdu", resourceCulture);
            }
        }
        
        public static string DZGLoader_Load_Версия_файла_DZG_не_поддерживается__ {
            get {
                return ResourceManager.GetString("DZGLoader_Load_Версия_файла_DZG_не_поддерживается__", resourceCulture);
            }
        }
        
        public static string ECSR_CfgCreatedFromOldCfg {
            get {
                return ResourceManager.GetString("ECSR_CfgCreatedFromOldCfg", resourceCulture);
            }
        }
        
        public static string ECSRCodeError {
            get {
                return ResourceManager.GetString("ECSRCodeError", resourceCulture);
            }
        }
        
        public static string ECSRErrorState {
            get {
                return ResourceManager.GetString("ECSRErrorState", resourceCulture);
            }
        }
        
        public static string ECSRErrorWriteDSP {
            get {
                return ResourceManager.GetString("ECSRErrorWriteDSP", resourceCulture);
            }
        }
        
        public static string ECSRExeption {
            get {
                return ResourceManager.GetString("ECSRExeption", resourceCulture);
            }
        }
        
        public static string ECSRNotSaveSettings {
            get {
                return ResourceManager.GetString("ECSRNotSaveSettings", resourceCulture);
            }
        }
        
        public static string ECSRUnknownError {
            get {
                return ResourceManager.GetString("ECSRUnknownError", resourceCulture);
            }
        }
        
        public static string ECSRWaitingTimeout {
            get {
                return ResourceManager.GetString("ECSRWaitingTimeout", resourceCulture);
            }
        }
        
        public static string Element_en {
            get {
                return ResourceManager.GetString("Element_en", resourceCulture);
            }
        }
        
        public static string Element_es {
            get {
                return ResourceManager.GetString("Element_es", resourceCulture);
            }
        }
        
        public static string Element_ru {
            get {
                return ResourceManager.GetString("Element_ru", resourceCulture);
            }
        }
        
        public static string EllipseElement {
            get {
                return ResourceManager.GetString("EllipseElement", resourceCulture);
            }
        }
        
        public static string EM_AttributeReadError {
            get {
                return ResourceManager.GetString("EM_AttributeReadError", resourceCulture);
            }
        }
        
        public static string EM_Category {
            get {
                return ResourceManager.GetString("EM_Category", resourceCulture);
            }
        }
        
        public static string EM_Holiday {
            get {
                return ResourceManager.GetString("EM_Holiday", resourceCulture);
            }
        }
        
        public static string EM_IO_ParamChanged {
            get {
                return ResourceManager.GetString("EM_IO_ParamChanged", resourceCulture);
            }
        }
        
        public static string EM_IT_ParamChanged {
            get {
                return ResourceManager.GetString("EM_IT_ParamChanged", resourceCulture);
            }
        }
        
        public static string EM_NotFoundInfo {
            get {
                return ResourceManager.GetString("EM_NotFoundInfo", resourceCulture);
            }
        }
        
        public static string EM_Protect_InputsChanged {
            get {
                return ResourceManager.GetString("EM_Protect_InputsChanged", resourceCulture);
            }
        }
        
        public static string EM_Saturday {
            get {
                return ResourceManager.GetString("EM_Saturday", resourceCulture);
            }
        }
        
        public static string EM_Sunday {
            get {
                return ResourceManager.GetString("EM_Sunday", resourceCulture);
            }
        }
        
        public static string EM_TA_Off {
            get {
                return ResourceManager.GetString("EM_TA_Off", resourceCulture);
            }
        }
        
        public static string EM_TA_On {
            get {
                return ResourceManager.GetString("EM_TA_On", resourceCulture);
            }
        }
        
        public static string EM_TariffNotSelected {
            get {
                return ResourceManager.GetString("EM_TariffNotSelected", resourceCulture);
            }
        }
        
        public static string EM_TS_Changed {
            get {
                return ResourceManager.GetString("EM_TS_Changed", resourceCulture);
            }
        }
        
        public static string EM_Working {
            get {
                return ResourceManager.GetString("EM_Working", resourceCulture);
            }
        }
        
        public static string EmptyDeviceNameFor61850 {
            get {
                return ResourceManager.GetString("EmptyDeviceNameFor61850", resourceCulture);
            }
        }
        
        public static string EquipmentImosSetting_ManualStart {
            get {
                return ResourceManager.GetString("EquipmentImosSetting_ManualStart", resourceCulture);
            }
        }
        
        public static string EquipmentImosSetting_SwitchOff {
            get {
                return ResourceManager.GetString("EquipmentImosSetting_SwitchOff", resourceCulture);
            }
        }
        
        public static string EquipmentImosSetting_SwitchOn {
            get {
                return ResourceManager.GetString("EquipmentImosSetting_SwitchOn", resourceCulture);
            }
        }
        
        public static string EquipmentImosSetting_SwitchPhaseOff {
            get {
                return ResourceManager.GetString("EquipmentImosSetting_SwitchPhaseOff", resourceCulture);
            }
        }
        
        public static string EquipmentImosSetting_SwitchPhaseOn {
            get {
                return ResourceManager.GetString("EquipmentImosSetting_SwitchPhaseOn", resourceCulture);
            }
        }
        
        public static string EquipmentType_Battery {
            get {
                return ResourceManager.GetString("EquipmentType_Battery", resourceCulture);
            }
        }
        
        public static string EquipmentType_BusSection {
            get {
                return ResourceManager.GetString("EquipmentType_BusSection", resourceCulture);
            }
        }
        
        public static string EquipmentType_Generator {
            get {
                return ResourceManager.GetString("EquipmentType_Generator", resourceCulture);
            }
        }
        
        public static string EquipmentType_None {
            get {
                return ResourceManager.GetString("EquipmentType_None", resourceCulture);
            }
        }
        
        public static string EquipmentType_PowerLineAndSwitches {
            get {
                return ResourceManager.GetString("EquipmentType_PowerLineAndSwitches", resourceCulture);
            }
        }
        
        public static string EquipmentType_ShuntReactor {
            get {
                return ResourceManager.GetString("EquipmentType_ShuntReactor", resourceCulture);
            }
        }
        
        public static string EquipmentType_Switch {
            get {
                return ResourceManager.GetString("EquipmentType_Switch", resourceCulture);
            }
        }
        
        public static string EquipmentType_Transformer {
            get {
                return ResourceManager.GetString("EquipmentType_Transformer", resourceCulture);
            }
        }
        
        public static string ErrorCalculatedChainRule {
            get {
                return ResourceManager.GetString("ErrorCalculatedChainRule", resourceCulture);
            }
        }
        
        public static string ErrorChainRule {
            get {
                return ResourceManager.GetString("ErrorChainRule", resourceCulture);
            }
        }
        
        public static string ErrorDataLoad {
            get {
                return ResourceManager.GetString("ErrorDataLoad", resourceCulture);
            }
        }
        
        public static string ErrorDigitalBlockAddres_BlockAddresOccupied {
            get {
                return ResourceManager.GetString("ErrorDigitalBlockAddres_BlockAddresOccupied", resourceCulture);
            }
        }
        
        public static string ErrorIec61850MmsClientSamePath {
            get {
                return ResourceManager.GetString("ErrorIec61850MmsClientSamePath", resourceCulture);
            }
        }
        
        public static string ErrorInCalcMeasFormula {
            get {
                return ResourceManager.GetString("ErrorInCalcMeasFormula", resourceCulture);
            }
        }
        
        public static string ErrorLogMess_CorrectImos_InvalidCountSignalAndCountEck {
            get {
                return ResourceManager.GetString("ErrorLogMess_CorrectImos_InvalidCountSignalAndCountEck", resourceCulture);
            }
        }
        
        public static string ErrorPatternControlBlock {
            get {
                return ResourceManager.GetString("ErrorPatternControlBlock", resourceCulture);
            }
        }
        
        public static string ErrorTextLengh {
            get {
                return ResourceManager.GetString("ErrorTextLengh", resourceCulture);
            }
        }
        
        public static string ErrorWhenImportingCHromFromXML {
            get {
                return ResourceManager.GetString("ErrorWhenImportingCHromFromXML", resourceCulture);
            }
        }
        
        public static string ErrorWhenLoading {
            get {
                return ResourceManager.GetString("ErrorWhenLoading", resourceCulture);
            }
        }
        
        public static string ErrorWhenSaving {
            get {
                return ResourceManager.GetString("ErrorWhenSaving", resourceCulture);
            }
        }
        
        public static string EventRecorderGroup {
            get {
                return ResourceManager.GetString("EventRecorderGroup", resourceCulture);
            }
        }
        
        public static string ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseOfConfigurationFileError {
            get {
                return ResourceManager.GetString("ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseOfConfigurationFileError", resourceCulture);
            }
        }
        
        public static string ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseOfLzgFileError {
            get {
                return ResourceManager.GetString("ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseOfLzgFileError", resourceCulture);
            }
        }
        
        public static string Export_AllFilter {
            get {
                return ResourceManager.GetString("Export_AllFilter", resourceCulture);
            }
        }
        
        public static string Export_HtmlFilter {
            get {
                return ResourceManager.GetString("Export_HtmlFilter", resourceCulture);
            }
        }
        
        public static string Export_XlsxFilter {
            get {
                return ResourceManager.GetString("Export_XlsxFilter", resourceCulture);
            }
        }
        
        public static string ExportImport_XMLFilter {
            get {
                return ResourceManager.GetString("ExportImport_XMLFilter", resourceCulture);
            }
        }
        
        public static string External {
            get {
                return ResourceManager.GetString("External", resourceCulture);
            }
        }
        
        public static string Fast {
            get {
                return ResourceManager.GetString("Fast", resourceCulture);
            }
        }
        
        public static string FaultState {
            get {
                return ResourceManager.GetString("FaultState", resourceCulture);
            }
        }
        
        public static string FirstState {
            get {
                return ResourceManager.GetString("FirstState", resourceCulture);
            }
        }
        
        public static string FlexMatrixInputsElementName {
            get {
                return ResourceManager.GetString("FlexMatrixInputsElementName", resourceCulture);
            }
        }
        
        public static string FlexMatrixInputsName {
            get {
                return ResourceManager.GetString("FlexMatrixInputsName", resourceCulture);
            }
        }
        
        public static string Fluent {
            get {
                return ResourceManager.GetString("Fluent", resourceCulture);
            }
        }
        
        public static string Formation {
            get {
                return ResourceManager.GetString("Formation", resourceCulture);
            }
        }
        
        public static string FP {
            get {
                return ResourceManager.GetString("FP", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_chainDCInNotNullGroup {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_chainDCInNotNullGroup", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_chainErrorCurrentAndVoltageList {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_chainErrorCurrentAndVoltageList", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_chainErrorSensorInputType {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_chainErrorSensorInputType", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_errorSelectCalculationLinear {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_errorSelectCalculationLinear", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_hasBaseChainNotInEachGroup {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_hasBaseChainNotInEachGroup", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_hasNullGroup {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_hasNullGroup", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_isNotCorrectForVersion {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_isNotCorrectForVersion", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_MaxFreqGroup {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_MaxFreqGroup", resourceCulture);
            }
        }
        
        public static string FraquencyGroupVerificationRule_removeNullGroup {
            get {
                return ResourceManager.GetString("FraquencyGroupVerificationRule_removeNullGroup", resourceCulture);
            }
        }
        
        public static string FreeAddressNotExists {
            get {
                return ResourceManager.GetString("FreeAddressNotExists", resourceCulture);
            }
        }
        
        public static string FromDataSetReovedSignalBecauseItIsDisabled {
            get {
                return ResourceManager.GetString("FromDataSetReovedSignalBecauseItIsDisabled", resourceCulture);
            }
        }
        
        public static string FunctionalCodeVerificationRule_Verify_Не_выбран_код_функционального_назначения {
            get {
                return ResourceManager.GetString("FunctionalCodeVerificationRule_Verify_Не_выбран_код_функционального_назначения", resourceCulture);
            }
        }
        
        public static string FunctionalCodeVerificationRule_Verify_Не_выбрано_наименование_объекта_ {
            get {
                return ResourceManager.GetString("FunctionalCodeVerificationRule_Verify_Не_выбрано_наименование_объекта_", resourceCulture);
            }
        }
        
        public static string GateWay_Changed {
            get {
                return ResourceManager.GetString("GateWay_Changed", resourceCulture);
            }
        }
        
        public static string GateWay_ManySelectedError {
            get {
                return ResourceManager.GetString("GateWay_ManySelectedError", resourceCulture);
            }
        }
        
        public static string GateWay_NotSelectError {
            get {
                return ResourceManager.GetString("GateWay_NotSelectError", resourceCulture);
            }
        }
        
        public static string GatewayResolver_Description {
            get {
                return ResourceManager.GetString("GatewayResolver_Description", resourceCulture);
            }
        }
        
        public static string GeneratorDynamicElement {
            get {
                return ResourceManager.GetString("GeneratorDynamicElement", resourceCulture);
            }
        }
        
        public static string GeneratorElement {
            get {
                return ResourceManager.GetString("GeneratorElement", resourceCulture);
            }
        }
        
        public static string GOOSE_In {
            get {
                return ResourceManager.GetString("GOOSE_In", resourceCulture);
            }
        }
        
        public static string GooseInSignals {
            get {
                return ResourceManager.GetString("GooseInSignals", resourceCulture);
            }
        }
        
        public static string GoosePacketSettingsViewModel_Идентификатор_GOOSE {
            get {
                return ResourceManager.GetString("GoosePacketSettingsViewModel_Идентификатор_GOOSE", resourceCulture);
            }
        }
        
        public static string GoosePacketSettingsViewModel_Контрольный_блок {
            get {
                return ResourceManager.GetString("GoosePacketSettingsViewModel_Контрольный_блок", resourceCulture);
            }
        }
        
        public static string GroundElement {
            get {
                return ResourceManager.GetString("GroundElement", resourceCulture);
            }
        }
        
        public static string HardTimeSyncSettingsVerificationRule_SourceIsNotSelected {
            get {
                return ResourceManager.GetString("HardTimeSyncSettingsVerificationRule_SourceIsNotSelected", resourceCulture);
            }
        }
        
        public static string HardTimeSyncSettingsVerificationRule_Verify_HardwareSync {
            get {
                return ResourceManager.GetString("HardTimeSyncSettingsVerificationRule_Verify_HardwareSync", resourceCulture);
            }
        }
        
        public static string HF_R1_Address {
            get {
                return ResourceManager.GetString("HF_R1_Address", resourceCulture);
            }
        }
        
        public static string HF_R2_Address {
            get {
                return ResourceManager.GetString("HF_R2_Address", resourceCulture);
            }
        }
        
        public static string HFPP_Name {
            get {
                return ResourceManager.GetString("HFPP_Name", resourceCulture);
            }
        }
        
        public static string HfWorkState {
            get {
                return ResourceManager.GetString("HfWorkState", resourceCulture);
            }
        }
        
        public static string IcdParser_AccessPoint {
            get {
                return ResourceManager.GetString("IcdParser_AccessPoint", resourceCulture);
            }
        }
    }
}
