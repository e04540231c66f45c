namespace Melrevio.CZGLib.Properties {
    public partial class Resources {

        public static string IcdParser_ang_f {
            get {
                return ResourceManager.GetString("IcdParser_ang_f", resourceCulture);
            }
        }

        public static string IcdParser_AnIn {
            get {
                return ResourceManager.GetString("IcdParser_AnIn", resourceCulture);
            }
        }

        public static string IcdParser_apName {
            get {
                return ResourceManager.GetString("IcdParser_apName", resourceCulture);
            }
        }

        public static string IcdParser_APPID {
            get {
                return ResourceManager.GetString("IcdParser_APPID", resourceCulture);
            }
        }

        public static string IcdParser_BDA {
            get {
                return ResourceManager.GetString("IcdParser_BDA", resourceCulture);
            }
        }

        public static string IcdParser_BitString2 {
            get {
                return ResourceManager.GetString("IcdParser_BitString2", resourceCulture);
            }
        }

        public static string IcdParser_BOOLEAN {
            get {
                return ResourceManager.GetString("IcdParser_BOOLEAN", resourceCulture);
            }
        }

        public static string IcdParser_bType {
            get {
                return ResourceManager.GetString("IcdParser_bType", resourceCulture);
            }
        }

        public static string IcdParser_cbName {
            get {
                return ResourceManager.GetString("IcdParser_cbName", resourceCulture);
            }
        }

        public static string IcdParser_cnt {
            get {
                return ResourceManager.GetString("IcdParser_cnt", resourceCulture);
            }
        }

        public static string IcdParser_confRev {
            get {
                return ResourceManager.GetString("IcdParser_confRev", resourceCulture);
            }
        }

        public static string IcdParser_confVer {
            get {
                return ResourceManager.GetString("IcdParser_confVer", resourceCulture);
            }
        }

        public static string IcdParser_ConnectedAP {
            get {
                return ResourceManager.GetString("IcdParser_ConnectedAP", resourceCulture);
            }
        }

        public static string IcdParser_DA {
            get {
                return ResourceManager.GetString("IcdParser_DA", resourceCulture);
            }
        }

        public static string IcdParser_DAI {
            get {
                return ResourceManager.GetString("IcdParser_DAI", resourceCulture);
            }
        }

        public static string IcdParser_daName {
            get {
                return ResourceManager.GetString("IcdParser_daName", resourceCulture);
            }
        }

        public static string IcdParser_dataset {
            get {
                return ResourceManager.GetString("IcdParser_dataset", resourceCulture);
            }
        }

        public static string IcdParser_DataTypeTemplates {
            get {
                return ResourceManager.GetString("IcdParser_DataTypeTemplates", resourceCulture);
            }
        }

        public static string IcdParser_datSet {
            get {
                return ResourceManager.GetString("IcdParser_datSet", resourceCulture);
            }
        }

        public static string IcdParser_DAType {
            get {
                return ResourceManager.GetString("IcdParser_DAType", resourceCulture);
            }
        }

        public static string IcdParser_Dbpos {
            get {
                return ResourceManager.GetString("IcdParser_Dbpos", resourceCulture);
            }
        }

        public static string IcdParser_defaultVal {
            get {
                return ResourceManager.GetString("IcdParser_defaultVal", resourceCulture);
            }
        }

        public static string IcdParser_desc {
            get {
                return ResourceManager.GetString("IcdParser_desc", resourceCulture);
            }
        }

        public static string IcdParser_DO {
            get {
                return ResourceManager.GetString("IcdParser_DO", resourceCulture);
            }
        }

        public static string IcdParser_DOI {
            get {
                return ResourceManager.GetString("IcdParser_DOI", resourceCulture);
            }
        }

        public static string IcdParser_doName {
            get {
                return ResourceManager.GetString("IcdParser_doName", resourceCulture);
            }
        }

        public static string IcdParser_DOType {
            get {
                return ResourceManager.GetString("IcdParser_DOType", resourceCulture);
            }
        }

        public static string IcdParser_DPCSO {
            get {
                return ResourceManager.GetString("IcdParser_DPCSO", resourceCulture);
            }
        }

        public static string IcdParser_dU {
            get {
                return ResourceManager.GetString("IcdParser_dU", resourceCulture);
            }
        }

        public static string IcdParser_EnumType {
            get {
                return ResourceManager.GetString("IcdParser_EnumType", resourceCulture);
            }
        }

        public static string IcdParser_EnumVal {
            get {
                return ResourceManager.GetString("IcdParser_EnumVal", resourceCulture);
            }
        }

        public static string IcdParser_ExtRef {
            get {
                return ResourceManager.GetString("IcdParser_ExtRef", resourceCulture);
            }
        }

        public static string IcdParser_f {
            get {
                return ResourceManager.GetString("IcdParser_f", resourceCulture);
            }
        }

        public static string IcdParser_fc {
            get {
                return ResourceManager.GetString("IcdParser_fc", resourceCulture);
            }
        }

        public static string IcdParser_FCDA {
            get {
                return ResourceManager.GetString("IcdParser_FCDA", resourceCulture);
            }
        }

        public static string IcdParser_fixLength {
            get {
                return ResourceManager.GetString("IcdParser_fixLength", resourceCulture);
            }
        }

        public static string IcdParser_FLOAT32 {
            get {
                return ResourceManager.GetString("IcdParser_FLOAT32", resourceCulture);
            }
        }

        public static string IcdParser_general {
            get {
                return ResourceManager.GetString("IcdParser_general", resourceCulture);
            }
        }

        public static string IcdParser_GGIO {
            get {
                return ResourceManager.GetString("IcdParser_GGIO", resourceCulture);
            }
        }

        public static string IcdParser_gi {
            get {
                return ResourceManager.GetString("IcdParser_gi", resourceCulture);
            }
        }

        public static string IcdParser_giDS {
            get {
                return ResourceManager.GetString("IcdParser_giDS", resourceCulture);
            }
        }

        public static string IcdParser_giParams {
            get {
                return ResourceManager.GetString("IcdParser_giParams", resourceCulture);
            }
        }

        public static string IcdParser_gooseCB {
            get {
                return ResourceManager.GetString("IcdParser_gooseCB", resourceCulture);
            }
        }

        public static string IcdParser_gooseID {
            get {
                return ResourceManager.GetString("IcdParser_gooseID", resourceCulture);
            }
        }

        public static string IcdParser_GSE {
            get {
                return ResourceManager.GetString("IcdParser_GSE", resourceCulture);
            }
        }

        public static string IcdParser_GSEControl {
            get {
                return ResourceManager.GetString("IcdParser_GSEControl", resourceCulture);
            }
        }

        public static string IcdParser_id {
            get {
                return ResourceManager.GetString("IcdParser_id", resourceCulture);
            }
        }

        public static string IcdParser_idVLAN {
            get {
                return ResourceManager.GetString("IcdParser_idVLAN", resourceCulture);
            }
        }

        public static string IcdParser_IED {
            get {
                return ResourceManager.GetString("IcdParser_IED", resourceCulture);
            }
        }

        public static string IcdParser_iedName {
            get {
                return ResourceManager.GetString("IcdParser_iedName", resourceCulture);
            }
        }

        public static string IcdParser_Ind {
            get {
                return ResourceManager.GetString("IcdParser_Ind", resourceCulture);
            }
        }

        public static string IcdParser_inst {
            get {
                return ResourceManager.GetString("IcdParser_inst", resourceCulture);
            }
        }

        public static string IcdParser_instMag_f {
            get {
                return ResourceManager.GetString("IcdParser_instMag_f", resourceCulture);
            }
        }

        public static string IcdParser_INT {
            get {
                return ResourceManager.GetString("IcdParser_INT", resourceCulture);
            }
        }

        public static string IcdParser_intAddr {
            get {
                return ResourceManager.GetString("IcdParser_intAddr", resourceCulture);
            }
        }

        public static string IcdParser_LDevice {
            get {
                return ResourceManager.GetString("IcdParser_LDevice", resourceCulture);
            }
        }

        public static string IcdParser_ldInst {
            get {
                return ResourceManager.GetString("IcdParser_ldInst", resourceCulture);
            }
        }

        public static string IcdParser_LLN0 {
            get {
                return ResourceManager.GetString("IcdParser_LLN0", resourceCulture);
            }
        }

        public static string IcdParser_LN {
            get {
                return ResourceManager.GetString("IcdParser_LN", resourceCulture);
            }
        }

        public static string IcdParser_LN0 {
            get {
                return ResourceManager.GetString("IcdParser_LN0", resourceCulture);
            }
        }

        public static string IcdParser_lnClass {
            get {
                return ResourceManager.GetString("IcdParser_lnClass", resourceCulture);
            }
        }

        public static string IcdParser_lnInst {
            get {
                return ResourceManager.GetString("IcdParser_lnInst", resourceCulture);
            }
        }

        public static string IcdParser_LNodeType {
            get {
                return ResourceManager.GetString("IcdParser_LNodeType", resourceCulture);
            }
        }

        public static string IcdParser_lnType {
            get {
                return ResourceManager.GetString("IcdParser_lnType", resourceCulture);
            }
        }

        public static string IcdParser_MAC_Address {
            get {
                return ResourceManager.GetString("IcdParser_MAC_Address", resourceCulture);
            }
        }

        public static string IcdParser_macAddr {
            get {
                return ResourceManager.GetString("IcdParser_macAddr", resourceCulture);
            }
        }

        public static string IcdParser_mag_f {
            get {
                return ResourceManager.GetString("IcdParser_mag_f", resourceCulture);
            }
        }

        public static string IcdParser_name {
            get {
                return ResourceManager.GetString("IcdParser_name", resourceCulture);
            }
        }

        public static string IcdParser_noDataBeh {
            get {
                return ResourceManager.GetString("IcdParser_noDataBeh", resourceCulture);
            }
        }

        public static string IcdParser_ns2003 {
            get {
                return ResourceManager.GetString("IcdParser_ns2003", resourceCulture);
            }
        }

        public static string IcdParser_ns2017 {
            get {
                return ResourceManager.GetString("IcdParser_ns2017", resourceCulture);
            }
        }

        public static string IcdParser_num {
            get {
                return ResourceManager.GetString("IcdParser_num", resourceCulture);
            }
        }

        public static string IcdParser_P {
            get {
                return ResourceManager.GetString("IcdParser_P", resourceCulture);
            }
        }

        public static string IcdParser_Parse_appID {
            get {
                return ResourceManager.GetString("IcdParser_Parse_appID", resourceCulture);
            }
        }

        public static string IcdParser_Parse_DataSet {
            get {
                return ResourceManager.GetString("IcdParser_Parse_DataSet", resourceCulture);
            }
        }

        public static string IcdParser_Parse_Err {
            get {
                return ResourceManager.GetString("IcdParser_Parse_Err", resourceCulture);
            }
        }

        public static string IcdParser_prefix {
            get {
                return ResourceManager.GetString("IcdParser_prefix", resourceCulture);
            }
        }

        public static string IcdParser_Quality {
            get {
                return ResourceManager.GetString("IcdParser_Quality", resourceCulture);
            }
        }

        public static string IcdParser_SDI {
            get {
                return ResourceManager.GetString("IcdParser_SDI", resourceCulture);
            }
        }

        public static string IcdParser_SDO {
            get {
                return ResourceManager.GetString("IcdParser_SDO", resourceCulture);
            }
        }

        public static string IcdParser_serviceType {
            get {
                return ResourceManager.GetString("IcdParser_serviceType", resourceCulture);
            }
        }

        public static string IcdParser_SPS {
            get {
                return ResourceManager.GetString("IcdParser_SPS", resourceCulture);
            }
        }

        public static string IcdParser_srcCBName {
            get {
                return ResourceManager.GetString("IcdParser_srcCBName", resourceCulture);
            }
        }

        public static string IcdParser_srcLDInst {
            get {
                return ResourceManager.GetString("IcdParser_srcLDInst", resourceCulture);
            }
        }

        public static string IcdParser_srcLNClass {
            get {
                return ResourceManager.GetString("IcdParser_srcLNClass", resourceCulture);
            }
        }

        public static string IcdParser_srcLNInst {
            get {
                return ResourceManager.GetString("IcdParser_srcLNInst", resourceCulture);
            }
        }

        public static string IcdParser_srcPrefix {
            get {
                return ResourceManager.GetString("IcdParser_srcPrefix", resourceCulture);
            }
        }

        public static string IcdParser_ST {
            get {
                return ResourceManager.GetString("IcdParser_ST", resourceCulture);
            }
        }

        public static string IcdParser_stVal {
            get {
                return ResourceManager.GetString("IcdParser_stVal", resourceCulture);
            }
        }

        public static string IcdParser_Timestamp {
            get {
                return ResourceManager.GetString("IcdParser_Timestamp", resourceCulture);
            }
        }

        public static string IcdParser_type {
            get {
                return ResourceManager.GetString("IcdParser_type", resourceCulture);
            }
        }

        public static string IcdParser_useVLAN {
            get {
                return ResourceManager.GetString("IcdParser_useVLAN", resourceCulture);
            }
        }

        public static string IcdParser_Val {
            get {
                return ResourceManager.GetString("IcdParser_Val", resourceCulture);
            }
        }

        public static string IcdParser_VLAN_ID {
            get {
                return ResourceManager.GetString("IcdParser_VLAN_ID", resourceCulture);
            }
        }

        public static string IcdParser_VLAN_PRIORITY {
            get {
                return ResourceManager.GetString("IcdParser_VLAN_PRIORITY", resourceCulture);
            }
        }

        public static string IEC103 {
            get {
                return ResourceManager.GetString("IEC103", resourceCulture);
            }
        }

        public static string Iec103SignalsRegError {
            get {
                return ResourceManager.GetString("Iec103SignalsRegError", resourceCulture);
            }
        }

        public static string IEC103Slave {
            get {
                return ResourceManager.GetString("IEC103Slave", resourceCulture);
            }
        }

        public static string IEC104 {
            get {
                return ResourceManager.GetString("IEC104", resourceCulture);
            }
        }

        public static string Iec104_BL_string {
            get {
                return ResourceManager.GetString("Iec104_BL_string", resourceCulture);
            }
        }

        public static string Iec104_ConnectionWithServer {
            get {
                return ResourceManager.GetString("Iec104_ConnectionWithServer", resourceCulture);
            }
        }

        public static string Iec104_IV_string {
            get {
                return ResourceManager.GetString("Iec104_IV_string", resourceCulture);
            }
        }

        public static string Iec104_NT_string {
            get {
                return ResourceManager.GetString("Iec104_NT_string", resourceCulture);
            }
        }

        public static string Iec104_SB_string {
            get {
                return ResourceManager.GetString("Iec104_SB_string", resourceCulture);
            }
        }

        public static string IEC104Client {
            get {
                return ResourceManager.GetString("IEC104Client", resourceCulture);
            }
        }

        public static string Iec104ClientSignalsRegError {
            get {
                return ResourceManager.GetString("Iec104ClientSignalsRegError", resourceCulture);
            }
        }

        public static string Iec104S_AddressIsBusy {
            get {
                return ResourceManager.GetString("Iec104S_AddressIsBusy", resourceCulture);
            }
        }

        public static string Iec104S_DoubleCommands {
            get {
                return ResourceManager.GetString("Iec104S_DoubleCommands", resourceCulture);
            }
        }

        public static string Iec104S_DoublePoint {
            get {
                return ResourceManager.GetString("Iec104S_DoublePoint", resourceCulture);
            }
        }

        public static string Iec104S_IncorrectAddresses {
            get {
                return ResourceManager.GetString("Iec104S_IncorrectAddresses", resourceCulture);
            }
        }

        public static string Iec104S_IncorrectAddresses0 {
            get {
                return ResourceManager.GetString("Iec104S_IncorrectAddresses0", resourceCulture);
            }
        }

        public static string Iec104S_IncorrectAddresses2 {
            get {
                return ResourceManager.GetString("Iec104S_IncorrectAddresses2", resourceCulture);
            }
        }

        public static string Iec104S_IncorrectAddresses3 {
            get {
                return ResourceManager.GetString("Iec104S_IncorrectAddresses3", resourceCulture);
            }
        }

        public static string Iec104S_NotFindProtocol {
            get {
                return ResourceManager.GetString("Iec104S_NotFindProtocol", resourceCulture);
            }
        }

        public static string Iec104S_NotFindProtocolParam {
            get {
                return ResourceManager.GetString("Iec104S_NotFindProtocolParam", resourceCulture);
            }
        }

        public static string Iec104S_RegulatingCommands {
            get {
                return ResourceManager.GetString("Iec104S_RegulatingCommands", resourceCulture);
            }
        }

        public static string Iec104S_SetPointCommands {
            get {
                return ResourceManager.GetString("Iec104S_SetPointCommands", resourceCulture);
            }
        }

        public static string Iec104S_ShortFloating {
            get {
                return ResourceManager.GetString("Iec104S_ShortFloating", resourceCulture);
            }
        }

        public static string Iec104S_SingleCommands {
            get {
                return ResourceManager.GetString("Iec104S_SingleCommands", resourceCulture);
            }
        }

        public static string Iec104S_SinglePoint {
            get {
                return ResourceManager.GetString("Iec104S_SinglePoint", resourceCulture);
            }
        }

        public static string Iec104S_ValueWithTransient {
            get {
                return ResourceManager.GetString("Iec104S_ValueWithTransient", resourceCulture);
            }
        }

        public static string Iec104S_WithoutTimeStamp {
            get {
                return ResourceManager.GetString("Iec104S_WithoutTimeStamp", resourceCulture);
            }
        }

        public static string Iec104S_WithTimeStamp {
            get {
                return ResourceManager.GetString("Iec104S_WithTimeStamp", resourceCulture);
            }
        }

        public static string Iec61850AnalogDataSetsVerificationRule_AnalogDatasetContainsMeasurementsOfLogicalTypeMsg {
            get {
                return ResourceManager.GetString("Iec61850AnalogDataSetsVerificationRule_AnalogDatasetContainsMeasurementsOfLogicalTypeMsg", resourceCulture);
            }
        }

        public static string Iec61850AnalogDataSetsVerificationRule_GetProblemResolver_Descr {
            get {
                return ResourceManager.GetString("Iec61850AnalogDataSetsVerificationRule_GetProblemResolver_Descr", resourceCulture);
            }
        }

        public static string Iec61850AnalogDataSetsVerificationRule_Verify {
            get {
                return ResourceManager.GetString("Iec61850AnalogDataSetsVerificationRule_Verify", resourceCulture);
            }
        }

        public static string Iec61850AnalogDataSetsVerificationRule_Verify_Максимальное_кол_во_аналоговых_сигналов_протокола_IEC61850_вне_допустимого_диапазона____0___1__ {
            get {
                return ResourceManager.GetString("Iec61850AnalogDataSetsVerificationRule_Verify_Максимальное_кол_во_аналоговых_сигналов_протокола_IEC61850_вне_допустимого_диапазона____0___1__", resourceCulture);
            }
        }

        public static string Iec61850AnalogDataSetsVerificationRule_Verify1 {
            get {
                return ResourceManager.GetString("Iec61850AnalogDataSetsVerificationRule_Verify1", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_DiscreteOutputs {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_DiscreteOutputs", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Analog_Signals {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Analog_Signals", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Calculated_values {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Calculated_values", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Communication_Processor_System_Signals {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Communication_Processor_System_Signals", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Discrete_inputs {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Discrete_inputs", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Discrete_outputs {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Discrete_outputs", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Discrete_Signals {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Discrete_Signals", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Electronic_keys {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Electronic_keys", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Function_processor_system_signals {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Function_processor_system_signals", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Inbox_GOOSE {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Inbox_GOOSE", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_LED_Status {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_LED_Status", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_GetGroupName_Switching_devices {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_GetGroupName_Switching_devices", resourceCulture);
            }
        }

        public static string Iec61850DataImporter_GooseInImportedList {
            get {
                return ResourceManager.GetString("Iec61850DataImporter_GooseInImportedList", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_Group_number {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_Group_number", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_HasImportDS {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_HasImportDS", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_ImportDS_Missing_Signal_Description {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ImportDS_Missing_Signal_Description", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_ImportDS_Missing_signals_in_configuration {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ImportDS_Missing_signals_in_configuration", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_ImportDS_MissingSignalsConfigError {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ImportDS_MissingSignalsConfigError", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_ImportDS_MissingSignalsError {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ImportDS_MissingSignalsError", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_ImportDS_no_datasets_in_file {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ImportDS_no_datasets_in_file", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_Importing_Datasets {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_Importing_Datasets", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_LED_Status {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_LED_Status", resourceCulture);
            }
        }

        public static string IEC61850DataImporter_ParsingTypeError {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ParsingTypeError", resourceCulture);
            }
        }

        public static string Iec61850DiscreteDataSetsVerificationRule_AllowChangeRegister {
            get {
                return ResourceManager.GetString("Iec61850DiscreteDataSetsVerificationRule_AllowChangeRegister", resourceCulture);
            }
        }

        public static string Iec61850DiscreteDataSetsVerificationRule_AllowChangeRegisterRemove {
            get {
                return ResourceManager.GetString("Iec61850DiscreteDataSetsVerificationRule_AllowChangeRegisterRemove", resourceCulture);
            }
        }

        public static string Iec61850DiscreteDataSetsVerificationRule_AllowLedSignals {
            get {
                return ResourceManager.GetString("Iec61850DiscreteDataSetsVerificationRule_AllowLedSignals", resourceCulture);
            }
        }

        public static string Iec61850DiscreteDataSetsVerificationRule_DiscreteDatasetContainsNotLogicalTypeMsg {
            get {
                return ResourceManager.GetString("Iec61850DiscreteDataSetsVerificationRule_DiscreteDatasetContainsNotLogicalTypeMsg", resourceCulture);
            }
        }

        public static string Iec61850DiscreteDataSetsVerificationRuleResolverText {
            get {
                return ResourceManager.GetString("Iec61850DiscreteDataSetsVerificationRuleResolverText", resourceCulture);
            }
        }

        public static string Iec6185DataSets_OutGoose_SignalNotSupported {
            get {
                return ResourceManager.GetString("Iec6185DataSets_OutGoose_SignalNotSupported", resourceCulture);
            }
        }

        public static string Iec6185DataSets_SwitchControlSignals_Protokol_61850 {
            get {
                return ResourceManager.GetString("Iec6185DataSets_SwitchControlSignals_Protokol_61850", resourceCulture);
            }
        }

        public static string Iec61850InGooseSettingsViewModel_ApplicationId_Notunique {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_ApplicationId_Notunique", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_EntranceVirtualBlockSetSeveralGOOSEmessages {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_EntranceVirtualBlockSetSeveralGOOSEmessages", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_FixNotValidVLanEnabledAndVLanID {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_FixNotValidVLanEnabledAndVLanID", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_HasGOOSEMessageNotTiesBlock {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_HasGOOSEMessageNotTiesBlock", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_incomingGOSSEMessageConfiguredOneInputSameBlock {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_incomingGOSSEMessageConfiguredOneInputSameBlock", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_MessageFixedEncodingTypeNone {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_MessageFixedEncodingTypeNone", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_NotAddGOOSEMessages {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_NotAddGOOSEMessages", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_NotUniqueCombinationParametersMACandAppID {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_NotUniqueCombinationParametersMACandAppID", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_NotValidVLanEnabledAndVLanID {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_NotValidVLanEnabledAndVLanID", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_PresentEmptyIncomingGOOSEMessages {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_PresentEmptyIncomingGOOSEMessages", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_RemovingVInputGooseTypesOfBlocksNotUsedToSetIncomingGOOSE {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_RemovingVInputGooseTypesOfBlocksNotUsedToSetIncomingGOOSE", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_Verify_BlocksGOOSEInputsAreNotUsedInTheSettings {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_Verify_BlocksGOOSEInputsAreNotUsedInTheSettings", resourceCulture);
            }
        }

        public static string Iec61850InGooseVerificationRule_Verify_Неиспользуемые_блоки_виртуальных_входов_Goose_ {
            get {
                return ResourceManager.GetString("Iec61850InGooseVerificationRule_Verify_Неиспользуемые_блоки_виртуальных_входов_Goose_", resourceCulture);
            }
        }

        public static string Iec61850OutGooseSettingsViewModel_ApplicationId_Notunique {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_ApplicationId_Notunique", resourceCulture);
            }
        }

        public static string Iec61850OutGooseSettingsViewModel_ControlBlock_NotUnique {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_ControlBlock_NotUnique", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_MaxDataSetSize {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_MaxDataSetSize", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_OutGooseDataSetIsEmpty {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_OutGooseDataSetIsEmpty", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_OutGooseDataSetNameIsEmpty {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_OutGooseDataSetNameIsEmpty", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_priorityVLANValueMustBeInRange {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_priorityVLANValueMustBeInRange", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_ReportBlock_DataSet {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_ReportBlock_DataSet", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_ReportBlockDataSetNameIsEmpty {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_ReportBlockDataSetNameIsEmpty", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_Verify {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_Verify", resourceCulture);
            }
        }

        public static string Iec61850OutGooseVerificationRule_VLANValueMustBeInRange {
            get {
                return ResourceManager.GetString("Iec61850OutGooseVerificationRule_VLANValueMustBeInRange", resourceCulture);
            }
        }

        public static string IEC61850SampledValues_ProtocolMissingOrDisabled {
            get {
                return ResourceManager.GetString("IEC61850SampledValues_ProtocolMissingOrDisabled", resourceCulture);
            }
        }

        public static string IEC61850SampledValues_ProtocolMissingOrDisabled_GetProblemResolver_Descr {
            get {
                return ResourceManager.GetString("IEC61850SampledValues_ProtocolMissingOrDisabled_GetProblemResolver_Descr", resourceCulture);
            }
        }
    }
}
