namespace Melrevio.CZGWpfPresentation.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melrevio.CZGWpfPresentation.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutProject {
            get {
                return ResourceManager.GetString("AboutProject", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddDataSet {
            get {
                return ResourceManager.GetString("AddDataSet", resourceCulture);
            }
        }
        
        public static string AddSlaveCommand {
            get {
                return ResourceManager.GetString("AddSlaveCommand", resourceCulture);
            }
        }
        
        public static string AddSource {
            get {
                return ResourceManager.GetString("AddSource", resourceCulture);
            }
        }
        
        public static string AddSvToolTip {
            get {
                return ResourceManager.GetString("AddSvToolTip", resourceCulture);
            }
        }
        
        public static string AddVarCommand {
            get {
                return ResourceManager.GetString("AddVarCommand", resourceCulture);
            }
        }
        
        public static string AllMeasures {
            get {
                return ResourceManager.GetString("AllMeasures", resourceCulture);
            }
        }
        
        public static string AnalogInputListMeasuringTreeNode_AnalogInputListMeasuringTreeNode_Аналоговые_входы {
            get {
                return ResourceManager.GetString("AnalogInputListMeasuringTreeNode_AnalogInputListMeasuringTreeNode_Аналоговые_входы" +
                        "", resourceCulture);
            }
        }
        
        public static string AnalogSet {
            get {
                return ResourceManager.GetString("AnalogSet", resourceCulture);
            }
        }
        
        public static string AppIDToolTip {
            get {
                return ResourceManager.GetString("AppIDToolTip", resourceCulture);
            }
        }
        
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        public static string AttachLog {
            get {
                return ResourceManager.GetString("AttachLog", resourceCulture);
            }
        }
        
        public static string AttachProjectFile {
            get {
                return ResourceManager.GetString("AttachProjectFile", resourceCulture);
            }
        }
        
        public static string AttachScreenshot {
            get {
                return ResourceManager.GetString("AttachScreenshot", resourceCulture);
            }
        }
        
        public static string AttachSysInfo {
            get {
                return ResourceManager.GetString("AttachSysInfo", resourceCulture);
            }
        }
        
        public static string AuxSet {
            get {
                return ResourceManager.GetString("AuxSet", resourceCulture);
            }
        }
        
        public static string BeforeStart {
            get {
                return ResourceManager.GetString("BeforeStart", resourceCulture);
            }
        }
        
        public static string Bitstring2State0 {
            get {
                return ResourceManager.GetString("Bitstring2State0", resourceCulture);
            }
        }
        
        public static string Bitstring2State0Short {
            get {
                return ResourceManager.GetString("Bitstring2State0Short", resourceCulture);
            }
        }
        
        public static string Bitstring2State1 {
            get {
                return ResourceManager.GetString("Bitstring2State1", resourceCulture);
            }
        }
        
        public static string Bitstring2State2 {
            get {
                return ResourceManager.GetString("Bitstring2State2", resourceCulture);
            }
        }
        
        public static string Bitstring2State3 {
            get {
                return ResourceManager.GetString("Bitstring2State3", resourceCulture);
            }
        }
        
        public static string Bitstring2State3Short {
            get {
                return ResourceManager.GetString("Bitstring2State3Short", resourceCulture);
            }
        }
        
        public static string Button_ToolTip_AddAll {
            get {
                return ResourceManager.GetString("Button.ToolTip_AddAll", resourceCulture);
            }
        }
        
        public static string Button_ToolTip_RemoveAll {
            get {
                return ResourceManager.GetString("Button.ToolTip_RemoveAll", resourceCulture);
            }
        }
        
        public static string Buttons {
            get {
                return ResourceManager.GetString("Buttons", resourceCulture);
            }
        }
        
        public static string CalculatedMeasuringListTreeNode_CalculatedMeasuringListTreeNode_Вычисляемые_измерения {
            get {
                return ResourceManager.GetString("CalculatedMeasuringListTreeNode_CalculatedMeasuringListTreeNode_Вычисляемые_измерения" +
                        "", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ChangingAnswerTimeoutCommand {
            get {
                return ResourceManager.GetString("ChangingAnswerTimeoutCommand", resourceCulture);
            }
        }
        
        public static string ChangingAppIdDec {
            get {
                return ResourceManager.GetString("ChangingAppIdDec", resourceCulture);
            }
        }
        
        public static string ChangingAppIdHex {
            get {
                return ResourceManager.GetString("ChangingAppIdHex", resourceCulture);
            }
        }
        
        public static string ChangingConnectionInterval {
            get {
                return ResourceManager.GetString("ChangingConnectionInterval", resourceCulture);
            }
        }
        
        public static string ChangingDataRequestIntervalCommand {
            get {
                return ResourceManager.GetString("ChangingDataRequestIntervalCommand", resourceCulture);
            }
        }
        
        public static string ChangingDelayReturnToMainStream {
            get {
                return ResourceManager.GetString("ChangingDelayReturnToMainStream", resourceCulture);
            }
        }
        
        public static string ChangingDoubleIncreaseMessagePeriod {
            get {
                return ResourceManager.GetString("ChangingDoubleIncreaseMessagePeriod", resourceCulture);
            }
        }
        
        public static string ChangingDoubleIncreasePeriodEnabled {
            get {
                return ResourceManager.GetString("ChangingDoubleIncreasePeriodEnabled", resourceCulture);
            }
        }
        
        public static string ChangingEnableVlan {
            get {
                return ResourceManager.GetString("ChangingEnableVlan", resourceCulture);
            }
        }
        
        public static string ChangingEnName {
            get {
                return ResourceManager.GetString("ChangingEnName", resourceCulture);
            }
        }
        
        public static string ChangingEsName {
            get {
                return ResourceManager.GetString("ChangingEsName", resourceCulture);
            }
        }
        
        public static string ChangingFilterType {
            get {
                return ResourceManager.GetString("ChangingFilterType", resourceCulture);
            }
        }
        
        public static string ChangingGeneralRequestPeriod {
            get {
                return ResourceManager.GetString("ChangingGeneralRequestPeriod", resourceCulture);
            }
        }
        
        public static string ChangingGooseSendingMinPeriod {
            get {
                return ResourceManager.GetString("ChangingGooseSendingMinPeriod", resourceCulture);
            }
        }
        
        public static string ChangingIdVlan {
            get {
                return ResourceManager.GetString("ChangingIdVlan", resourceCulture);
            }
        }
        
        public static string ChangingLogicalDevice {
            get {
                return ResourceManager.GetString("ChangingLogicalDevice", resourceCulture);
            }
        }
        
        public static string ChangingLogicalNode {
            get {
                return ResourceManager.GetString("ChangingLogicalNode", resourceCulture);
            }
        }
        
        public static string ChangingMessageGooseMinPeriod {
            get {
                return ResourceManager.GetString("ChangingMessageGooseMinPeriod", resourceCulture);
            }
        }
        
        public static string ChangingNetAddress {
            get {
                return ResourceManager.GetString("ChangingNetAddress", resourceCulture);
            }
        }
        
        public static string ChangingRequestTimeoutCommand {
            get {
                return ResourceManager.GetString("ChangingRequestTimeoutCommand", resourceCulture);
            }
        }
        
        public static string ChangingReservationSV {
            get {
                return ResourceManager.GetString("ChangingReservationSV", resourceCulture);
            }
        }
        
        public static string ChangingRetryCountCommand {
            get {
                return ResourceManager.GetString("ChangingRetryCountCommand", resourceCulture);
            }
        }
        
        public static string ChangingRuName {
            get {
                return ResourceManager.GetString("ChangingRuName", resourceCulture);
            }
        }
        
        public static string ChangingSelectBlock {
            get {
                return ResourceManager.GetString("ChangingSelectBlock", resourceCulture);
            }
        }
        
        public static string ChangingSVConfigVersion {
            get {
                return ResourceManager.GetString("ChangingSVConfigVersion", resourceCulture);
            }
        }
        
        public static string ChangingTypeBox {
            get {
                return ResourceManager.GetString("ChangingTypeBox", resourceCulture);
            }
        }
        
        public static string ChangingValueDataSetType {
            get {
                return ResourceManager.GetString("ChangingValueDataSetType", resourceCulture);
            }
        }
        
        public static string ChangingVarAddressTypeCommand {
            get {
                return ResourceManager.GetString("ChangingVarAddressTypeCommand", resourceCulture);
            }
        }
        
        public static string ChangingVarEnNameCommand {
            get {
                return ResourceManager.GetString("ChangingVarEnNameCommand", resourceCulture);
            }
        }
        
        public static string ChangingVarEsNameCommand {
            get {
                return ResourceManager.GetString("ChangingVarEsNameCommand", resourceCulture);
            }
        }
        
        public static string ChangingVarRuNameCommand {
            get {
                return ResourceManager.GetString("ChangingVarRuNameCommand", resourceCulture);
            }
        }
        
        public static string ChangingVarTypeCommand {
            get {
                return ResourceManager.GetString("ChangingVarTypeCommand", resourceCulture);
            }
        }
        
        public static string CommentOnDataSet {
            get {
                return ResourceManager.GetString("CommentOnDataSet", resourceCulture);
            }
        }
        
        public static string ConfDesc {
            get {
                return ResourceManager.GetString("ConfDesc", resourceCulture);
            }
        }
        
        public static string ControlBlockToolTip {
            get {
                return ResourceManager.GetString("ControlBlockToolTip", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__дн__назад {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__дн__назад", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__мес__назад {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__мес__назад", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__мин__назад {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__мин__назад", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__ч__назад {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__ч__назад", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_вчера {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_вчера", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_год {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_год", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_год_назад {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_год_назад", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_лет {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_лет", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_прошло_больше_года {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_прошло_больше_года", resourceCulture);
            }
        }
        
        public static string CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_прошло_меньше_минуты {
            get {
                return ResourceManager.GetString("CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_прошло_меньше_минуты", resourceCulture);
            }
        }
        
        public static string DataCount {
            get {
                return ResourceManager.GetString("DataCount", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_Description_of_input_data {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_Description_of_input_data", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_HeaderDefaultValue {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_HeaderDefaultValue", resourceCulture);
            }
        }
        
        public static string DataGridTemplateColumn_HeaderReceiver {
            get {
                return ResourceManager.GetString("DataGridTemplateColumn_HeaderReceiver", resourceCulture);
            }
        }
        
        public static string DataIndex {
            get {
                return ResourceManager.GetString("DataIndex", resourceCulture);
            }
        }
        
        public static string DataSetASDUToolTip {
            get {
                return ResourceManager.GetString("DataSetASDUToolTip", resourceCulture);
            }
        }
        
        public static string DataSetList {
            get {
                return ResourceManager.GetString("DataSetList", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_DataSetSettingsViewModel_без_меток_времени {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_DataSetSettingsViewModel_без_меток_времени", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_DataSetSettingsViewModel_с_метками_времени {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_DataSetSettingsViewModel_с_метками_времени", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_DataSetSettingsViewModel_Тип_набора {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_DataSetSettingsViewModel_Тип_набора", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_DataSetSettingsViewModel_Тип_структуры {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_DataSetSettingsViewModel_Тип_структуры", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_MaximumChainCountAdded {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_MaximumChainCountAdded", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_ModifyAllSignals_Error {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_ModifyAllSignals_Error", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_Name_Значение_не_может_быть_пустым_ {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_Name_Значение_не_может_быть_пустым_", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_Name_Изменение_имени_набора_данных {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_Name_Изменение_имени_набора_данных", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_NotifySignalStateChanged_Изменение_состояния_сигнала_набора_данных_ {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_NotifySignalStateChanged_Изменение_состояния_сигнала_набора" +
                        "_данных_", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_SelectActionDiscrete_MaxCountAchieved {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_SelectActionDiscrete_MaxCountAchieved", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_StructureType_Изменение_типы_структуры_набора_данных_IEC {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_StructureType_Изменение_типы_структуры_набора_данных_IEC", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_SW {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_SW", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Аналоговые_величины {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Аналоговые_величины", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Аналоговый {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Аналоговый", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Дискретные_сигналы {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Дискретные_сигналы", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Дискретный {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Дискретный", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Служебные_сигналы {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Служебные_сигналы", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Служебный {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Служебный", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Смешанные_сигналы {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Смешанные_сигналы", resourceCulture);
            }
        }
        
        public static string DataSetSettingsViewModel_UpdateProperties_Смешанный {
            get {
                return ResourceManager.GetString("DataSetSettingsViewModel_UpdateProperties_Смешанный", resourceCulture);
            }
        }
        
        public static string DataType {
            get {
                return ResourceManager.GetString("DataType", resourceCulture);
            }
        }
        
        public static string DelayReturnToMainStream {
            get {
                return ResourceManager.GetString("DelayReturnToMainStream", resourceCulture);
            }
        }
        
        public static string DelayReturnToMainStreamToolTip {
            get {
                return ResourceManager.GetString("DelayReturnToMainStreamToolTip", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteAsduSv {
            get {
                return ResourceManager.GetString("DeleteAsduSv", resourceCulture);
            }
        }
        
        public static string DeleteDataSet {
            get {
                return ResourceManager.GetString("DeleteDataSet", resourceCulture);
            }
        }
        
        public static string DeleteMeasures {
            get {
                return ResourceManager.GetString("DeleteMeasures", resourceCulture);
            }
        }
        
        public static string DeleteSvToolTip {
            get {
                return ResourceManager.GetString("DeleteSvToolTip", resourceCulture);
            }
        }
        
        public static string Delivery {
            get {
                return ResourceManager.GetString("Delivery", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Description_of_addToSL {
            get {
                return ResourceManager.GetString("Description_of_addToSL", resourceCulture);
            }
        }
        
        public static string DiagnosticErrorBlock {
            get {
                return ResourceManager.GetString("DiagnosticErrorBlock", resourceCulture);
            }
        }
        
        public static string Dialogs {
            get {
                return ResourceManager.GetString("Dialogs", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsView_active {
            get {
                return ResourceManager.GetString("DifferenceSettingsView_active", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsView_Description {
            get {
                return ResourceManager.GetString("DifferenceSettingsView_Description", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsView_OnlyDifferent {
            get {
                return ResourceManager.GetString("DifferenceSettingsView_OnlyDifferent", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsView_Parameter {
            get {
                return ResourceManager.GetString("DifferenceSettingsView_Parameter", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsView_Units {
            get {
                return ResourceManager.GetString("DifferenceSettingsView_Units", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Block___0_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Block___0_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Calculated_measuring_settings_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Calculated_measuring_settings_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Counters_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Counters_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Dead_levels_numbers {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Dead_levels_numbers", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Indication_matrix_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Indication_matrix_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Matrix_of_outages_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Matrix_of_outages_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Matrix_settings_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Matrix_settings_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Max_Level {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Max_Level", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Min_Level {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Min_Level", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Program_lining_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Program_lining_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Protection_entered {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Protection_entered", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Protects_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Protects_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Pulse_generator_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Pulse_generator_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Pulse_period {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Pulse_period", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Pulse_shaper_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Pulse_shaper_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Pulse_width {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Pulse_width", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_sec {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_sec", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Start_level {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Start_level", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Steps_counter_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Steps_counter_", resourceCulture);
            }
        }
        
        public static string DifferenceSettingsViewModel_Time_delays_ {
            get {
                return ResourceManager.GetString("DifferenceSettingsViewModel_Time_delays_", resourceCulture);
            }
        }
        
        public static string DigitalSet {
            get {
                return ResourceManager.GetString("DigitalSet", resourceCulture);
            }
        }
        
        public static string DoubleIncreasePeriodEnabled {
            get {
                return ResourceManager.GetString("DoubleIncreasePeriodEnabled", resourceCulture);
            }
        }
        
        public static string DoubleIncreasePeriodToolTip {
            get {
                return ResourceManager.GetString("DoubleIncreasePeriodToolTip", resourceCulture);
            }
        }
        
        public static string DspFrequencyErrorForSv {
            get {
                return ResourceManager.GetString("DspFrequencyErrorForSv", resourceCulture);
            }
        }
        
        public static string Elements {
            get {
                return ResourceManager.GetString("Elements", resourceCulture);
            }
        }
        
        public static string EnableVLAN {
            get {
                return ResourceManager.GetString("EnableVLAN", resourceCulture);
            }
        }
        
        public static string EnableVLANToolTip {
            get {
                return ResourceManager.GetString("EnableVLANToolTip", resourceCulture);
            }
        }
        
        public static string EnNameHeaderText {
            get {
                return ResourceManager.GetString("EnNameHeaderText", resourceCulture);
            }
        }
        
        public static string ExceededLimitASDUsBlock {
            get {
                return ResourceManager.GetString("ExceededLimitASDUsBlock", resourceCulture);
            }
        }
        
        public static string ExtStatusSignalBlock {
            get {
                return ResourceManager.GetString("ExtStatusSignalBlock", resourceCulture);
            }
        }
        
        public static string Fields {
            get {
                return ResourceManager.GetString("Fields", resourceCulture);
            }
        }
        
        public static string File_Truncated {
            get {
                return ResourceManager.GetString("File_Truncated", resourceCulture);
            }
        }
        
        public static string FileOfProject {
            get {
                return ResourceManager.GetString("FileOfProject", resourceCulture);
            }
        }
        
        public static string FilterChannel {
            get {
                return ResourceManager.GetString("FilterChannel", resourceCulture);
            }
        }
        
        public static string FilterChannelHigherHarmonic {
            get {
                return ResourceManager.GetString("FilterChannelHigherHarmonic", resourceCulture);
            }
        }
        
        public static string FilterChannelHighSpeed {
            get {
                return ResourceManager.GetString("FilterChannelHighSpeed", resourceCulture);
            }
        }
        
        public static string FilterChannelMediumValue {
            get {
                return ResourceManager.GetString("FilterChannelMediumValue", resourceCulture);
            }
        }
        
        public static string FilterChannelNotUse {
            get {
                return ResourceManager.GetString("FilterChannelNotUse", resourceCulture);
            }
        }
        
        public static string FilterChannelToolTip {
            get {
                return ResourceManager.GetString("FilterChannelToolTip", resourceCulture);
            }
        }
        
        public static string FullPathSignalElement {
            get {
                return ResourceManager.GetString("FullPathSignalElement", resourceCulture);
            }
        }
        
        public static string Gateway {
            get {
                return ResourceManager.GetString("Gateway", resourceCulture);
            }
        }
        
        public static string GooseSvDeleteWarning {
            get {
                return ResourceManager.GetString("GooseSvDeleteWarning", resourceCulture);
            }
        }
        
        public static string GridViewColumnGroup {
            get {
                return ResourceManager.GetString("GridViewColumnGroup", resourceCulture);
            }
        }
        
        public static string GridViewColumnIndex {
            get {
                return ResourceManager.GetString("GridViewColumnIndex", resourceCulture);
            }
        }
        
        public static string GridViewColumnNumber {
            get {
                return ResourceManager.GetString("GridViewColumnNumber", resourceCulture);
            }
        }
        
        public static string Header_Name {
            get {
                return ResourceManager.GetString("Header_Name", resourceCulture);
            }
        }
        
        public static string IdVlanError {
            get {
                return ResourceManager.GetString("IdVlanError", resourceCulture);
            }
        }
        
        public static string IdVLANToolTip {
            get {
                return ResourceManager.GetString("IdVLANToolTip", resourceCulture);
            }
        }
        
        public static string IeAttrNodeVm_Delete_Удаление_атрибута_данных {
            get {
                return ResourceManager.GetString("IeAttrNodeVm_Delete_Удаление_атрибута_данных", resourceCulture);
            }
        }
        
        public static string IeAttrNodeVm_Delete_Этот_атрибут_обязательный__Его_нельзя_удалять_ {
            get {
                return ResourceManager.GetString("IeAttrNodeVm_Delete_Этот_атрибут_обязательный__Его_нельзя_удалять_", resourceCulture);
            }
        }
        
        public static string IeAttrNodeVm_LinkType_Изменение_параметра {
            get {
                return ResourceManager.GetString("IeAttrNodeVm_LinkType_Изменение_параметра", resourceCulture);
            }
        }
        
        public static string IEC61850DataImporter_ImportStartedMessage {
            get {
                return ResourceManager.GetString("IEC61850DataImporter_ImportStartedMessage", resourceCulture);
            }
        }
        
        public static string Iec61850DataSetViewModel_AddAllSignals_Add {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_AddAllSignals_Add", resourceCulture);
            }
        }
        
        public static string Iec61850DataSetViewModel_AddDescreteDataSet_Добавление_набора_данных_Iec61850 {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_AddDescreteDataSet_Добавление_набора_данных_Iec61850", resourceCulture);
            }
        }
        
        public static string Iec61850DataSetViewModel_Iec61850DataSetViewModel_Конфигурирование_наборов_данных_IEC61850 {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_Iec61850DataSetViewModel_Конфигурирование_наборов_данных_IEC6" +
                        "1850", resourceCulture);
            }
        }
        
        public static string Iec61850DataSetViewModel_Iec61850DataSetViewModel_Наборы_данных_IEC61850 {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_Iec61850DataSetViewModel_Наборы_данных_IEC61850", resourceCulture);
            }
        }
        
        public static string Iec61850DataSetViewModel_RemoveAllSignals_Remove {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_RemoveAllSignals_Remove", resourceCulture);
            }
        }
        
        public static string Iec61850DataSetViewModel_RemoveSelectedDataSet_Набор_данных_используется_в_блоках_отчетов__Если_вы_удалите_этот_набор_данных__то_удалятся_и_связанные_блоки_отчетов__Вы_хотите_продолжить_ {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_RemoveSelectedDataSet_Набор_данных_используется_в_блоках_отчето" +
                        "в__Если_вы_удалите_этот_набор_данных__то_удалятся_и_связанные_блоки_отчетов__Вы" +
                        "_хотите_продолжить_", resourceCulture);
            }
        }
        
        public static string Iec61850DataSetViewModel_RemoveSelectedDataSet_Удаление_набора_данных {
            get {
                return ResourceManager.GetString("Iec61850DataSetViewModel_RemoveSelectedDataSet_Удаление_набора_данных", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_ActiveInputs {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_ActiveInputs", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_AssignFirstToBinding {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_AssignFirstToBinding", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_EditingSignals {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_EditingSignals", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_EditingSignalsLog {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_EditingSignalsLog", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_import {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_import", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_input {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_input", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_m_gooseblocks_block {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_m_gooseblocks_block", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_SetTypeAllSignals {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_SetTypeAllSignals", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_SetTypeForSelectedGroup {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_SetTypeForSelectedGroup", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsView_signalName {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsView_signalName", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_BlockVirtualInputsNotCreated {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_BlockVirtualInputsNotCreated", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_ExecuteAddInGooseCommand_Добавление_входящего_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_ExecuteAddInGooseCommand_Добавление_входящего_GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Files_ICD___cid_scd {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Files_ICD___cid_scd", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Files_ICD___icd {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Files_ICD___icd", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Ошибка_импорта_файла_ {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Ошибка_импорта_файла_", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_ExecuteRemoveSelectedInGooseCommand_Удаление_входящих_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_ExecuteRemoveSelectedInGooseCommand_Удаление_входящих_G" +
                        "OOSE", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_GooseInImportList {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_GooseInImportList", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_GooseMessagesNotFound {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_GooseMessagesNotFound", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_Iec61850InGooseSettingsViewModel_Входящие_сообщения_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_Iec61850InGooseSettingsViewModel_Входящие_сообщения_GOO" +
                        "SE", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_Iec61850InGooseSettingsViewModel_Конфигурирование_входящих_сообщений_GOOSE_IEC61850 {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_Iec61850InGooseSettingsViewModel_Конфигурирование_входящ" +
                        "их_сообщений_GOOSE_IEC61850", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_ImportingGOOSEMessages {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_ImportingGOOSEMessages", resourceCulture);
            }
        }
        
        public static string Iec61850InGooseSettingsViewModel_RemoveAllGOOSE {
            get {
                return ResourceManager.GetString("Iec61850InGooseSettingsViewModel_RemoveAllGOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850NodesViewModel_AddLNode_Добавление_логического_узла {
            get {
                return ResourceManager.GetString("Iec61850NodesViewModel_AddLNode_Добавление_логического_узла", resourceCulture);
            }
        }
        
        public static string Iec61850NodesViewModel_AddLNode_Достигнут_максимальный_индекс_узла_ {
            get {
                return ResourceManager.GetString("Iec61850NodesViewModel_AddLNode_Достигнут_максимальный_индекс_узла_", resourceCulture);
            }
        }
        
        public static string Iec61850NodesViewModel_AddLNode_Узел_данного_типа_уже_добавлен {
            get {
                return ResourceManager.GetString("Iec61850NodesViewModel_AddLNode_Узел_данного_типа_уже_добавлен", resourceCulture);
            }
        }
        
        public static string Iec61850NodesViewModel_Descr {
            get {
                return ResourceManager.GetString("Iec61850NodesViewModel_Descr", resourceCulture);
            }
        }
        
        public static string Iec61850NodesViewModel_Title {
            get {
                return ResourceManager.GetString("Iec61850NodesViewModel_Title", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_ApplicationId_Изменение_идентификатора_приложения_исходящих_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_ApplicationId_Изменение_идентификатора_приложения_исх" +
                        "одящих_GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_ChangingGooseClass {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_ChangingGooseClass", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_ControlBlock_NotUnique {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_ControlBlock_NotUnique", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_ControlBlockName_Изменение_контрольного_блока_исходящих_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_ControlBlockName_Изменение_контрольного_блока_исходящ" +
                        "их_GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_DataSetName_Изменение_блока_данных_исходящих_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_DataSetName_Изменение_блока_данных_исходящих_GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_GooseClass {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_GooseClass", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_GooseConfigurationVersion_Изменение_версии_конфигурации_GOOSE_исходящих_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_GooseConfigurationVersion_Изменение_версии_конфигурации_" +
                        "GOOSE_исходящих_GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_GooseId_Изменение_идентификатора_GOOSE_исходящих_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_GooseId_Изменение_идентификатора_GOOSE_исходящих_GOOSE" +
                        "", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_GooseMinimumPeriod {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_GooseMinimumPeriod", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_GooseSendingPeriodInMs_Изменение_периода_исходящих_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_GooseSendingPeriodInMs_Изменение_периода_исходящих_GOO" +
                        "SE", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_GooseSendingPeriodInMs_Неверное_значение_параметра {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_GooseSendingPeriodInMs_Неверное_значение_параметра", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Версия_конфигурации_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Версия_конфигурации_" +
                        "GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_GOOSE" +
                        "", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_приложения_dec {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_прилож" +
                        "ения_dec", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_приложения_hex {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_прилож" +
                        "ения_hex", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Исходящие_сообщения_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Исходящие_сообщения_G" +
                        "OOSE", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Контрольный_блок {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Контрольный_блок", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Конфигурирование_исходящих_сообщений_GOOSE_для_IEC61850 {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Конфигурирование_исх" +
                        "одящих_сообщений_GOOSE_для_IEC61850", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Набор_данных {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Набор_данных", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Период_нормальной_отправки_Goose__мс {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Период_нормальной_от" +
                        "правки_Goose__мс", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_MulticastMacAddress_Изменение_MAC_адреса_исходящих_пакетов_ {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_MulticastMacAddress_Изменение_MAC_адреса_исходящих_пак" +
                        "етов_", resourceCulture);
            }
        }
        
        public static string Iec61850OutGooseSettingsViewModel_MulticastMacAddress_Неверный_формат_MAC_адреса__Пример__01_0c_cd_01_00_00 {
            get {
                return ResourceManager.GetString("Iec61850OutGooseSettingsViewModel_MulticastMacAddress_Неверный_формат_MAC_адреса__Пример" +
                        "__01_0c_cd_01_00_00", resourceCulture);
            }
        }
        
        public static string Iec61850ReportBlockViewModel_ExecuteAddReportBlockCommand_Добавление_блока_отчётов_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_ExecuteAddReportBlockCommand_Добавление_блока_отчётов_GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850ReportBlockViewModel_ExecuteRemoveSelectedReportBlockCommand_Удаление_блоков_отчётов_GOOSE {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_ExecuteRemoveSelectedReportBlockCommand_Удаление_блоков_отче" +
                        "тов_GOOSE", resourceCulture);
            }
        }
        
        public static string Iec61850ReportBlockViewModel_Iec61850ReportBlockViewModel_Блоки_отчётов_IEC61850 {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_Iec61850ReportBlockViewModel_Блоки_отчётов_IEC61850", resourceCulture);
            }
        }
        
        public static string Iec61850ReportBlockViewModel_Iec61850ReportBlockViewModel_Конфигурирование_блоков_отчётов_IEC61850 {
            get {
                return ResourceManager.GetString("Iec61850ReportBlockViewModel_Iec61850ReportBlockViewModel_Конфигурирование_блоков_отчёто" +
                        "в_IEC61850", resourceCulture);
            }
        }
        
        public static string IeDoNodeVm_AddNode_Данный_атрибут_уже_добавлен {
            get {
                return ResourceManager.GetString("IeDoNodeVm_AddNode_Данный_атрибут_уже_добавлен", resourceCulture);
            }
        }
        
        public static string IeDoNodeVm_AddNode_Добавление_атрибута {
            get {
                return ResourceManager.GetString("IeDoNodeVm_AddNode_Добавление_атрибута", resourceCulture);
            }
        }
        
        public static string IeDoNodeVm_Delete_Удаление_объекта_данных {
            get {
                return ResourceManager.GetString("IeDoNodeVm_Delete_Удаление_объекта_данных", resourceCulture);
            }
        }
        
        public static string IeDoNodeVm_Delete_Этот_объект_обязательный__Его_нельзя_удалять_ {
            get {
                return ResourceManager.GetString("IeDoNodeVm_Delete_Этот_объект_обязательный__Его_нельзя_удалять_", resourceCulture);
            }
        }
        
        public static string IeLNodeVm_AddNode_Добавление_объекта_данных {
            get {
                return ResourceManager.GetString("IeLNodeVm_AddNode_Добавление_объекта_данных", resourceCulture);
            }
        }
        
        public static string IeLNodeVm_AddNode_Объект_данного_типа_уже_добавлен {
            get {
                return ResourceManager.GetString("IeLNodeVm_AddNode_Объект_данного_типа_уже_добавлен", resourceCulture);
            }
        }
        
        public static string IeLNodeVm_Delete_Удаление_логического_узла {
            get {
                return ResourceManager.GetString("IeLNodeVm_Delete_Удаление_логического_узла", resourceCulture);
            }
        }
        
        public static string IeLNodeVm_Inst_Значение_не_входит_в_диапазон__0____1_ {
            get {
                return ResourceManager.GetString("IeLNodeVm_Inst_Значение_не_входит_в_диапазон__0____1_", resourceCulture);
            }
        }
        
        public static string IeLNodeVm_Inst_Изменение_параметра_логического_узла {
            get {
                return ResourceManager.GetString("IeLNodeVm_Inst_Изменение_параметра_логического_узла", resourceCulture);
            }
        }
        
        public static string IeLNodeVm_Inst_Узел_с_таким_номером_уже_есть_в_списке_ {
            get {
                return ResourceManager.GetString("IeLNodeVm_Inst_Узел_с_таким_номером_уже_есть_в_списке_", resourceCulture);
            }
        }
        
        public static string IeLNodeVm_Prefix_Допускаются_только_символы_a_z__A_Z__0_9 {
            get {
                return ResourceManager.GetString("IeLNodeVm_Prefix_Допускаются_только_символы_a_z__A_Z__0_9", resourceCulture);
            }
        }
        
        public static string ImportDuplicateGooseAppId_MAC_Warning {
            get {
                return ResourceManager.GetString("ImportDuplicateGooseAppId_MAC_Warning", resourceCulture);
            }
        }
        
        public static string ImportGoose_DuplicateGoose_AppId_Mac {
            get {
                return ResourceManager.GetString("ImportGoose_DuplicateGoose_AppId_Mac", resourceCulture);
            }
        }
        
        public static string ImportingOtherSCLFile {
            get {
                return ResourceManager.GetString("ImportingOtherSCLFile", resourceCulture);
            }
        }
        
        public static string ImportingYourSCLFile {
            get {
                return ResourceManager.GetString("ImportingYourSCLFile", resourceCulture);
            }
        }
        
        public static string IncomingSV_DC_CurrentVoltage {
            get {
                return ResourceManager.GetString("IncomingSV_DC_CurrentVoltage", resourceCulture);
            }
        }
        
        public static string IncomingSV_List_of_incoming_SVs {
            get {
                return ResourceManager.GetString("IncomingSV_List_of_incoming_SVs", resourceCulture);
            }
        }
        
        public static string IncomingSV_Multicast_MAC_address {
            get {
                return ResourceManager.GetString("IncomingSV_Multicast_MAC_address", resourceCulture);
            }
        }
        
        public static string IncomingSV_Number_of_reports_per_period {
            get {
                return ResourceManager.GetString("IncomingSV_Number_of_reports_per_period", resourceCulture);
            }
        }
        
        public static string IncomingSV_Permissible_return_of_obsolete_packages__ms {
            get {
                return ResourceManager.GetString("IncomingSV_Permissible_return_of_obsolete_packages__ms", resourceCulture);
            }
        }
        
        public static string IncomingSV_Signal_name {
            get {
                return ResourceManager.GetString("IncomingSV_Signal_name", resourceCulture);
            }
        }
        
        public static string incomingSV_SV_configuration_version {
            get {
                return ResourceManager.GetString("incomingSV_SV_configuration_version", resourceCulture);
            }
        }
        
        public static string IncomingSVMulticastMACaddressToolTip {
            get {
                return ResourceManager.GetString("IncomingSVMulticastMACaddressToolTip", resourceCulture);
            }
        }
        
        public static string IncomingSVNumberOfReportsPerPeriodToolTip {
            get {
                return ResourceManager.GetString("IncomingSVNumberOfReportsPerPeriodToolTip", resourceCulture);
            }
        }
        
        public static string IncomingSVPermissibleReturnObsoletePackagesMsToolTip {
            get {
                return ResourceManager.GetString("IncomingSVPermissibleReturnObsoletePackagesMsToolTip", resourceCulture);
            }
        }
        
        public static string IncomingSVViewModel_Adding_an_incoming_SV {
            get {
                return ResourceManager.GetString("IncomingSVViewModel_Adding_an_incoming_SV", resourceCulture);
            }
        }
        
        public static string IncomingSVViewModel_calculator_png {
            get {
                return ResourceManager.GetString("IncomingSVViewModel_calculator_png", resourceCulture);
            }
        }
        
        public static string IncomingSVViewModel_Configuring_incoming_SV_streams_IEC61850 {
            get {
                return ResourceManager.GetString("IncomingSVViewModel_Configuring_incoming_SV_streams_IEC61850", resourceCulture);
            }
        }
        
        public static string IncomingSVViewModel_Deleting_an_incoming_SV {
            get {
                return ResourceManager.GetString("IncomingSVViewModel_Deleting_an_incoming_SV", resourceCulture);
            }
        }
        
        public static string IndicationMeasures {
            get {
                return ResourceManager.GetString("IndicationMeasures", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsView_CanNotCallButton {
            get {
                return ResourceManager.GetString("IndicationMeasuringsView_CanNotCallButton", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsView_CommandCallButton {
            get {
                return ResourceManager.GetString("IndicationMeasuringsView_CommandCallButton", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsView_EckErrorMessage {
            get {
                return ResourceManager.GetString("IndicationMeasuringsView_EckErrorMessage", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsView_Measuring {
            get {
                return ResourceManager.GetString("IndicationMeasuringsView_Measuring", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsView_NameEn {
            get {
                return ResourceManager.GetString("IndicationMeasuringsView_NameEn", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsView_NameRu {
            get {
                return ResourceManager.GetString("IndicationMeasuringsView_NameRu", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddAnalogInputToIndication_Назначение_аналогового_входв_на_индикацию_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddAnalogInputToIndication_Назначение_аналогового_входв_на" +
                        "_индикацию_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddCalculatedMeasuringToIndication_Назначение_вычисляемого_измерения_на_индикацию_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddCalculatedMeasuringToIndication_Назначение_вычисляемого_" +
                        "измерения_на_индикацию_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddECKCommand {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddECKCommand", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddECKMenuItem {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddECKMenuItem", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddingIndicatedMeasurement {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddingIndicatedMeasurement", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddMnenoSchemeToIndication_Назначение_мнемосхемы_на_индикацию_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddMnenoSchemeToIndication_Назначение_мнемосхемы_на_индикац" +
                        "ию_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddProtectAnalogInputToIndication_Назначение_аналогового_входа_защиты_на_индикацию {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddProtectAnalogInputToIndication_Назначение_аналогового_в" +
                        "хода_защиты_на_индикацию", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddProtectOutputToIndication_Назначение_выхода_защиты_на_индикацию_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddProtectOutputToIndication_Назначение_выхода_защиты_на_и" +
                        "ндикацию_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_AddProtectVectorToIndication_Назначение_вектора_защиты_на_индикацию_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_AddProtectVectorToIndication_Назначение_вектора_защиты_на_и" +
                        "ндикацию_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_ChangeIndicatedMeasurement {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_ChangeIndicatedMeasurement", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_deletingIndicatedMeasurement {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_deletingIndicatedMeasurement", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_ECK {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_ECK", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_LogicSignals {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_LogicSignals", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_ReassignmentIndicatedMeasurement {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_ReassignmentIndicatedMeasurement", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_RemoveSelectedIndicationMeasuring_Выведение_изиерений_из_индикации_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_RemoveSelectedIndicationMeasuring_Выведение_изиерений_из_и" +
                        "ндикации_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_SetIndicationAnalogInputMeasuringComponent_Изменение_отображаемого_значения_аналогового_входа_на_индикации_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_SetIndicationAnalogInputMeasuringComponent_Изменение_отобра" +
                        "жаемого_значения_аналогового_входа_на_индикации_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_SetIndicationProtectAnalogInputMeasuringComponent_Изменение_отображаемого_значения_аналогового_входа_защиты_на_индикации_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_SetIndicationProtectAnalogInputMeasuringComponent_Изменение" +
                        "_отображаемого_значения_аналогового_входа_защиты_на_индикации_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_SetIndicationProtectAnalogInputPhase_Изменение_фазы_аналогового_входа_защиты {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_SetIndicationProtectAnalogInputPhase_Изменение_фазы_аналого" +
                        "вого_входа_защиты", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_SetIndicationProtectCmMeasuringComponent_Изменение_отображаемого_значения_вычисляемого_измерения_защиты_на_индикации_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_SetIndicationProtectCmMeasuringComponent_Изменение_отобража" +
                        "емого_значения_вычисляемого_измерения_защиты_на_индикации_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModel_SetIndicationProtectVectorMeasuringComponent_Изменение_отображаемого_значения_вектора_защиты_на_индикации_ {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModel_SetIndicationProtectVectorMeasuringComponent_Изменение_отоб" +
                        "ражаемого_значения_вектора_защиты_на_индикации_", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModelChangingName {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModelChangingName", resourceCulture);
            }
        }
        
        public static string IndicationMeasuringsViewModelChangingNameEn {
            get {
                return ResourceManager.GetString("IndicationMeasuringsViewModelChangingNameEn", resourceCulture);
            }
        }
        
        public static string IndicationProtectCmTreeNode_IndicationProtectCmTreeNode_Вычисляемое_измерение____0____1_ {
            get {
                return ResourceManager.GetString("IndicationProtectCmTreeNode_IndicationProtectCmTreeNode_Вычисляемое_измерение____0____1_" +
                        "", resourceCulture);
            }
        }
        
        public static string IndicationProtectOutputTreeNode_En {
            get {
                return ResourceManager.GetString("IndicationProtectOutputTreeNode_En", resourceCulture);
            }
        }
        
        public static string IndicationProtectOutputTreeNode_Es {
            get {
                return ResourceManager.GetString("IndicationProtectOutputTreeNode_Es", resourceCulture);
            }
        }
        
        public static string IndicationProtectOutputTreeNode_Ru {
            get {
                return ResourceManager.GetString("IndicationProtectOutputTreeNode_Ru", resourceCulture);
            }
        }
        
        public static string InGooseDataEntryAdditionView_MaxCount {
            get {
                return ResourceManager.GetString("InGooseDataEntryAdditionView_MaxCount", resourceCulture);
            }
        }
        
        public static string InGooseDataEntryAdditionView_NumberItemsNotRange {
            get {
                return ResourceManager.GetString("InGooseDataEntryAdditionView_NumberItemsNotRange", resourceCulture);
            }
        }
        
        public static string InGooseDataEntryAdditionView_Title {
            get {
                return ResourceManager.GetString("InGooseDataEntryAdditionView_Title", resourceCulture);
            }
        }
        
        public static string InGooseDataEntryAdditionView_Type {
            get {
                return ResourceManager.GetString("InGooseDataEntryAdditionView_Type", resourceCulture);
            }
        }
        
        public static string InGooseInputEditor_NotCnfigureOneInputSameUnit {
            get {
                return ResourceManager.GetString("InGooseInputEditor_NotCnfigureOneInputSameUnit", resourceCulture);
            }
        }
        
        public static string InGoosePacketDataEntryItemModel_IndexString_Bit {
            get {
                return ResourceManager.GetString("InGoosePacketDataEntryItemModel_IndexString_Bit", resourceCulture);
            }
        }
        
        public static string InGoosePacketDataEntryItemModel_IndexString_Block {
            get {
                return ResourceManager.GetString("InGoosePacketDataEntryItemModel_IndexString_Block", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettings_ChangingFixedEncodingFlag {
            get {
                return ResourceManager.GetString("InGoosePacketSettings_ChangingFixedEncodingFlag", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettings_ChangingThereIsNoConnection {
            get {
                return ResourceManager.GetString("InGoosePacketSettings_ChangingThereIsNoConnection", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettings_FixedEncodingFlag {
            get {
                return ResourceManager.GetString("InGoosePacketSettings_FixedEncodingFlag", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettings_ThereIsNoConnection {
            get {
                return ResourceManager.GetString("InGoosePacketSettings_ThereIsNoConnection", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ApplicationId_Значение_свойства_выходит_за_диапазон__0____1_ {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ApplicationId_Значение_свойства_выходит_за_диапазон__0___" +
                        "_1_", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ApplicationId_Изменение_идентификатора_приложения_входящих_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ApplicationId_Изменение_идентификатора_приложения_входящи" +
                        "х_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ControlBlockName_Изменение_контрольного_блока_входящих_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ControlBlockName_Изменение_контрольного_блока_входящих_GO" +
                        "OSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_DataEntryCount_Изменение_количества_данных_во_входящих_GOOSE_ {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_DataEntryCount_Изменение_количества_данных_во_входящих_GO" +
                        "OSE_", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_DataEntryCountError {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_DataEntryCountError", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_DataEntryMoving {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_DataEntryMoving", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_DataSetName_Изменение_блока_данных_входящих_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_DataSetName_Изменение_блока_данных_входящих_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ExecuteChangeGoosePacketDataEntryDataIndex_Изменение_индекса_данных_входящего_пакета_GOOSE_ {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ExecuteChangeGoosePacketDataEntryDataIndex_Изменение_индек" +
                        "са_данных_входящего_пакета_GOOSE_", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ExecuteChangeGoosePacketDataEntryDataType_Изменение_типа_данных_входящего_пакета_GOOSE_ {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ExecuteChangeGoosePacketDataEntryDataType_Изменение_типа_д" +
                        "анных_входящего_пакета_GOOSE_", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ExecuteInsertDataEntryCommand_Добавление_данных_входящего_GOOSE_ {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ExecuteInsertDataEntryCommand_Добавление_данных_входящего_G" +
                        "OOSE_", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ExecuteRemoveDataEntryCommand_Удаление_данных_входящего_GOOSE_ {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ExecuteRemoveDataEntryCommand_Удаление_данных_входящего_GO" +
                        "OSE_", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_GooseConfigurationVersion_Изменение_версии_конфигурации_GOOSE_входящих_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_GooseConfigurationVersion_Изменение_версии_конфигурации_GO" +
                        "OSE_входящих_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_GooseId_Изменение_идентификатора_GOOSE_входящих_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_GooseId_Изменение_идентификатора_GOOSE_входящих_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_GooseSignalIncomingSignalMap {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_GooseSignalIncomingSignalMap", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Multicast_MAC_адрес {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Multicast_MAC_адрес", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Версия_конфигурации_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Версия_конфигурации_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Идентификатор_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Идентификатор_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Идентификатор_приложения_dec {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Идентификатор_приложения_de" +
                        "c", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Идентификатор_приложения_hex {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Идентификатор_приложения_he" +
                        "x", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Контрольный_блок {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Контрольный_блок", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Набор_данных {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Набор_данных", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_MulticastMacAddress_Изменение_MAC_адреса_входящих_пакетов_ {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_MulticastMacAddress_Изменение_MAC_адреса_входящих_пакетов" +
                        "_", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_MulticastMacAddress_Неверный_формат_MAC_адреса__Пример__01_0c_cd_01_00_00 {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_MulticastMacAddress_Неверный_формат_MAC_адреса__Пример" +
                        "__01_0c_cd_01_00_00", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_NotifyGoosePacketDataEntryDataIndexChanged_В_проекте_нет_блока_входящих_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_NotifyGoosePacketDataEntryDataIndexChanged_В_проекте_нет_б" +
                        "лока_входящих_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_NotifyGoosePacketDataEntryDataIndexChanged_Редактор_входящих_GOOSE {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_NotifyGoosePacketDataEntryDataIndexChanged_Редактор_входящ" +
                        "их_GOOSE", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_SignalIncomingSignalMap {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_SignalIncomingSignalMap", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_ToСontinueRemoveAllGoose {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_ToСontinueRemoveAllGoose", resourceCulture);
            }
        }
        
        public static string InGoosePacketSettingsViewModel_сигнал {
            get {
                return ResourceManager.GetString("InGoosePacketSettingsViewModel_сигнал", resourceCulture);
            }
        }
        
        public static string InGooseSettingsImport_ErrorDeviceName {
            get {
                return ResourceManager.GetString("InGooseSettingsImport_ErrorDeviceName", resourceCulture);
            }
        }
        
        public static string InputGOOSEList {
            get {
                return ResourceManager.GetString("InputGOOSEList", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_Enable {
            get {
                return ResourceManager.GetString("InputGooseListColumn_Enable", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_FixedEncodingFlag_1 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_FixedEncodingFlag_1", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_FixedEncodingFlag_2 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_FixedEncodingFlag_2", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_FixedEncodingFlag_3 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_FixedEncodingFlag_3", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_GOOSEConfigurationVersion_1 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_GOOSEConfigurationVersion_1", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_GOOSEConfigurationVersion_2 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_GOOSEConfigurationVersion_2", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_GOOSEConfigurationVersion_3 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_GOOSEConfigurationVersion_3", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_MACAddress {
            get {
                return ResourceManager.GetString("InputGooseListColumn_MACAddress", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_Multicast {
            get {
                return ResourceManager.GetString("InputGooseListColumn_Multicast", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_Name {
            get {
                return ResourceManager.GetString("InputGooseListColumn_Name", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_ThereIsNoConnection_1 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_ThereIsNoConnection_1", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_ThereIsNoConnection_2 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_ThereIsNoConnection_2", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_ThereIsNoConnection_3 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_ThereIsNoConnection_3", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_ThereIsNoConnection_4 {
            get {
                return ResourceManager.GetString("InputGooseListColumn_ThereIsNoConnection_4", resourceCulture);
            }
        }
        
        public static string InputGooseListColumn_VLAN {
            get {
                return ResourceManager.GetString("InputGooseListColumn_VLAN", resourceCulture);
            }
        }
        
        public static string InputGooseListColumnNameToolTip {
            get {
                return ResourceManager.GetString("InputGooseListColumnNameToolTip", resourceCulture);
            }
        }
        
        public static string InputName {
            get {
                return ResourceManager.GetString("InputName", resourceCulture);
            }
        }
        
        public static string InSection {
            get {
                return ResourceManager.GetString("InSection", resourceCulture);
            }
        }
        
        public static string InstanceTextBlock {
            get {
                return ResourceManager.GetString("InstanceTextBlock", resourceCulture);
            }
        }
        
        public static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }
        
        public static string LANIndex {
            get {
                return ResourceManager.GetString("LANIndex", resourceCulture);
            }
        }
        
        public static string LANIndexEditing {
            get {
                return ResourceManager.GetString("LANIndexEditing", resourceCulture);
            }
        }
        
        public static string LeastSignificantBit {
            get {
                return ResourceManager.GetString("LeastSignificantBit", resourceCulture);
            }
        }
        
        public static string LeastSignificantBitToolTip {
            get {
                return ResourceManager.GetString("LeastSignificantBitToolTip", resourceCulture);
            }
        }
        
        public static string LibTextBlock {
            get {
                return ResourceManager.GetString("LibTextBlock", resourceCulture);
            }
        }
        
        public static string LinkedSignals {
            get {
                return ResourceManager.GetString("LinkedSignals", resourceCulture);
            }
        }
        
        public static string ListSignals {
            get {
                return ResourceManager.GetString("ListSignals", resourceCulture);
            }
        }
        
        public static string LogicDevice {
            get {
                return ResourceManager.GetString("LogicDevice", resourceCulture);
            }
        }
        
        public static string LogicNode {
            get {
                return ResourceManager.GetString("LogicNode", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_ChangeDataType {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_ChangeDataType", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_ChangeDefaultValue {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_ChangeDefaultValue", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_DefaultValue {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_DefaultValue", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_EditingMatrixBindingSignals {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_EditingMatrixBindingSignals", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_EditSignalNameOfGooseMessage {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_EditSignalNameOfGooseMessage", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_InsertingMessages {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_InsertingMessages", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_NotNoteType {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_NotNoteType", resourceCulture);
            }
        }
        
        public static string MatrixInGooseViewModel_ReplaceMessages {
            get {
                return ResourceManager.GetString("MatrixInGooseViewModel_ReplaceMessages", resourceCulture);
            }
        }
        
        public static string MaximumCountInGoose {
            get {
                return ResourceManager.GetString("MaximumCountInGoose", resourceCulture);
            }
        }
        
        public static string MeasuresOnIndication {
            get {
                return ResourceManager.GetString("MeasuresOnIndication", resourceCulture);
            }
        }
        
        public static string MeasuringTreeNode_Call {
            get {
                return ResourceManager.GetString("MeasuringTreeNode_Call", resourceCulture);
            }
        }
        
        public static string MenuItemRemove {
            get {
                return ResourceManager.GetString("MenuItemRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MessageDoubleIncreasePeriodImage_En {
            get {
                object obj = ResourceManager.GetObject("MessageDoubleIncreasePeriodImage_En", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MessageDoubleIncreasePeriodImage_Es {
            get {
                object obj = ResourceManager.GetObject("MessageDoubleIncreasePeriodImage_Es", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MessageDoubleIncreasePeriodImage_Ru {
            get {
                object obj = ResourceManager.GetObject("MessageDoubleIncreasePeriodImage_Ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string MessageGooseDoubleIncreasePeriod {
            get {
                return ResourceManager.GetString("MessageGooseDoubleIncreasePeriod", resourceCulture);
            }
        }
        
        public static string MessageGooseMinPeriod {
            get {
                return ResourceManager.GetString("MessageGooseMinPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MessageGooseMinPeriodImage_En {
            get {
                object obj = ResourceManager.GetObject("MessageGooseMinPeriodImage_En", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MessageGooseMinPeriodImage_Es {
            get {
                object obj = ResourceManager.GetObject("MessageGooseMinPeriodImage_Es", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MessageGooseMinPeriodImage_Ru {
            get {
                object obj = ResourceManager.GetObject("MessageGooseMinPeriodImage_Ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string MimicDiagramDialogs {
            get {
                return ResourceManager.GetString("MimicDiagramDialogs", resourceCulture);
            }
        }
        
        public static string MixedSet {
            get {
                return ResourceManager.GetString("MixedSet", resourceCulture);
            }
        }
        
        public static string MnemoEditor {
            get {
                return ResourceManager.GetString("MnemoEditor", resourceCulture);
            }
        }
        
        public static string Mnemoscheme {
            get {
                return ResourceManager.GetString("Mnemoscheme", resourceCulture);
            }
        }
        
        public static string MnemoschemeMeasuringTreeNode_ECKCommands {
            get {
                return ResourceManager.GetString("MnemoschemeMeasuringTreeNode_ECKCommands", resourceCulture);
            }
        }
        
        public static string MnemoschemeMeasuringTreeNode_ECKMenuItems {
            get {
                return ResourceManager.GetString("MnemoschemeMeasuringTreeNode_ECKMenuItems", resourceCulture);
            }
        }
        
        public static string MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Мнемосхема {
            get {
                return ResourceManager.GetString("MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Мнемосхема", resourceCulture);
            }
        }
        
        public static string MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Страница__0_ {
            get {
                return ResourceManager.GetString("MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Страница__0_", resourceCulture);
            }
        }
        
        public static string Modes {
            get {
                return ResourceManager.GetString("Modes", resourceCulture);
            }
        }
        
        public static string ModificationTime {
            get {
                return ResourceManager.GetString("ModificationTime", resourceCulture);
            }
        }
        
        public static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        public static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        public static string mustBeInt {
            get {
                return ResourceManager.GetString("mustBeInt", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameBy61850 {
            get {
                return ResourceManager.GetString("NameBy61850", resourceCulture);
            }
        }
        
        public static string NodesListTextBlock {
            get {
                return ResourceManager.GetString("NodesListTextBlock", resourceCulture);
            }
        }
        
        public static string NumberSVToolTip {
            get {
                return ResourceManager.GetString("NumberSVToolTip", resourceCulture);
            }
        }
        
        public static string OKButton_Content {
            get {
                return ResourceManager.GetString("OKButton_Content", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string OperationInGooseMessageCancelled {
            get {
                return ResourceManager.GetString("OperationInGooseMessageCancelled", resourceCulture);
            }
        }
        
        public static string Optional_fields {
            get {
                return ResourceManager.GetString("Optional_fields", resourceCulture);
            }
        }
        
        public static string OutgoingGOOSE {
            get {
                return ResourceManager.GetString("OutgoingGOOSE", resourceCulture);
            }
        }
        
        public static string OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_dec {
            get {
                return ResourceManager.GetString("OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_dec", resourceCulture);
            }
        }
        
        public static string OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid {
            get {
                return ResourceManager.GetString("OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid", resourceCulture);
            }
        }
        
        public static string PacketData {
            get {
                return ResourceManager.GetString("PacketData", resourceCulture);
            }
        }
        
        public static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_ApRef {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_ApRef", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_Desc {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_Desc", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_gateway {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_gateway", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_IedName {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_IedName", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_IP_address {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_IP_address", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_LnClass {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_LnClass", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_LnInst {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_LnInst", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Change_Prefix {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Change_Prefix", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Changing_the_subnet_mask {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Changing_the_subnet_mask", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Incorrect_IP_address_format_errormsg {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Incorrect_IP_address_format_errormsg", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Invalid_gateway_format_errormsg {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Invalid_gateway_format_errormsg", resourceCulture);
            }
        }
        
        public static string PreConfiguredExamplesViewModel_Invalid_subnet_mask_format_errormsg {
            get {
                return ResourceManager.GetString("PreConfiguredExamplesViewModel_Invalid_subnet_mask_format_errormsg", resourceCulture);
            }
        }
        
        public static string PrefixTextBlock {
            get {
                return ResourceManager.GetString("PrefixTextBlock", resourceCulture);
            }
        }
        
        public static string ProtectAnalogInputMeasuringTreeNode_ProtectAnalogInputMeasuringTreeNode_Вход___0____1_ {
            get {
                return ResourceManager.GetString("ProtectAnalogInputMeasuringTreeNode_ProtectAnalogInputMeasuringTreeNode_Вход___0____1_" +
                        "", resourceCulture);
            }
        }
        
        public static string ProtectCalculatedMeasureTreeNode_ProtectCalculatedMeasureTreeNode_Вычисляемое_Измерение___0____1_ {
            get {
                return ResourceManager.GetString("ProtectCalculatedMeasureTreeNode_ProtectCalculatedMeasureTreeNode_Вычисляемое_Измерение_" +
                        "__0____1_", resourceCulture);
            }
        }
        
        public static string ProtectedObject {
            get {
                return ResourceManager.GetString("ProtectedObject", resourceCulture);
            }
        }
        
        public static string ProtectionsWithSameName {
            get {
                return ResourceManager.GetString("ProtectionsWithSameName", resourceCulture);
            }
        }
        
        public static string ProtectListMeasuringTreeNode_ProtectListMeasuringTreeNode_Защиты {
            get {
                return ResourceManager.GetString("ProtectListMeasuringTreeNode_ProtectListMeasuringTreeNode_Защиты", resourceCulture);
            }
        }
        
        public static string ProtectOutputMeasuringTreeNode_ProtectOutputMeasuringTreeNode_Выход___0____1_ {
            get {
                return ResourceManager.GetString("ProtectOutputMeasuringTreeNode_ProtectOutputMeasuringTreeNode_Выход___0____1_", resourceCulture);
            }
        }
        
        public static string ProtectVectorMeasuringTreeNode_ProtectVectorMeasuringTreeNode_Вектор___0____1___2_ {
            get {
                return ResourceManager.GetString("ProtectVectorMeasuringTreeNode_ProtectVectorMeasuringTreeNode_Вектор___0____1___2_", resourceCulture);
            }
        }
        
        public static string ProtocolParamsEditor_OK {
            get {
                return ResourceManager.GetString("ProtocolParamsEditor_OK", resourceCulture);
            }
        }
        
        public static string ProtocolParamsEditorTitle {
            get {
                return ResourceManager.GetString("ProtocolParamsEditorTitle", resourceCulture);
            }
        }
        
        public static string QuestionContineImport {
            get {
                return ResourceManager.GetString("QuestionContineImport", resourceCulture);
            }
        }
        
        public static string Reassign {
            get {
                return ResourceManager.GetString("Reassign", resourceCulture);
            }
        }
        
        public static string ReceiverSelectionWindow_ChoiceOfReceivers {
            get {
                return ResourceManager.GetString("ReceiverSelectionWindow_ChoiceOfReceivers", resourceCulture);
            }
        }
        
        public static string ReceiverSelectionWindow_DataModel {
            get {
                return ResourceManager.GetString("ReceiverSelectionWindow_DataModel", resourceCulture);
            }
        }
        
        public static string ReceiverSelectionWindow_receptores {
            get {
                return ResourceManager.GetString("ReceiverSelectionWindow_receptores", resourceCulture);
            }
        }
        
        public static string ReceptionUnitSV {
            get {
                return ResourceManager.GetString("ReceptionUnitSV", resourceCulture);
            }
        }
        
        public static string ReceptionUnitSVToolTip {
            get {
                return ResourceManager.GetString("ReceptionUnitSVToolTip", resourceCulture);
            }
        }
        
        public static string RemoveSlaveCommand {
            get {
                return ResourceManager.GetString("RemoveSlaveCommand", resourceCulture);
            }
        }
        
        public static string RemoveSource {
            get {
                return ResourceManager.GetString("RemoveSource", resourceCulture);
            }
        }
        
        public static string RemovingVariables {
            get {
                return ResourceManager.GetString("RemovingVariables", resourceCulture);
            }
        }
        
        public static string Report_copy_number {
            get {
                return ResourceManager.GetString("Report_copy_number", resourceCulture);
            }
        }
        
        public static string ReportBlockList {
            get {
                return ResourceManager.GetString("ReportBlockList", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_buffer_overflow_field_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_buffer_overflow_field_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Buffered {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Buffered", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Changing_the_flag_for_using_preconfigured_clients_command {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Changing_the_flag_for_using_preconfigured_clients_command" +
                        "", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_conf_revision_field_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_conf_revision_field_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_CountOfCopyReportBlock_Изменение_количества_экземпляров_блоков_отчетов {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_CountOfCopyReportBlock_Изменение_количества_экземпляров_блоков_отчетов", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_data_change_option_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_data-change_option_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_data_reference_field_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_data_reference_field_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_data_set_name_field_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_data_set_name_field_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_data_update_option_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_data_update_option_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_DataSet_Изменение_набора_данных_GOOSE {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_DataSet_Изменение_набора_данных_GOOSE", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_entryID_field_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_entryID_field_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Flag_for_using_preconfigured_clients {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Flag_for_using_preconfigured_clients", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_general_interrogation_option_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_general_interrogation_option_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_IDReportBlock {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_IDReportBlock", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_IDReportBlockChanging {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_IDReportBlockChanging", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_IDReportBlockMaxLengthChar {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_IDReportBlockMaxLengthChar", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_integrity_option_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_integrity_option_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Name_Значение_имени_блока_очтётов_не_должно_быть_пустым {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Name_Значение_имени_блока_очтётов_не_должно_быть_пустым", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Name_Изменение_имени_блока_отчётов {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Name_Изменение_имени_блока_отчётов", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_NotifyReportFieldStateChanged_Изменение_состояния_поля_отчёта_GOOSE {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_NotifyReportFieldStateChanged_Изменение_состояния_поля_отчёт" +
                        "а_GOOSE", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_NotitifyReportOptionStateChanged_Изменение_состояния_режима_передачи_отчёта_GOOSE {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_NotitifyReportOptionStateChanged_Изменение_состояния_режима_" +
                        "передачи_отчёта_GOOSE", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Number_of_pre_configured_instances_of_the_report_block {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Number_of_pre_configured_instances_of_the_report_block", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Number_of_report_block_instances_error {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Number_of_report_block_instances_error", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_quality_change_option_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_quality_change_option_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_reason_for_inclusion_field_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_reason_for_inclusion_field_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_report_time_stamp_fieldname {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_report_time_stamp_fieldname", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Версия_конфигурации_блока_отчетов {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Версия_конфигурации_блока_отче" +
                        "тов", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Время_буферизации_данных__мс {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Время_буферизации_данных__мс", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Кол_во_экземпляров_блока_отчетов {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Кол_во_экземпляров_блока_отчет" +
                        "ов", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Набор_данных {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Набор_данных", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Наименование {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Наименование", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Период_отправки_отчетов__мс {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Период_отправки_отчетов__мс", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Тип {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Тип", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportConfigurationVersion_Значение_должно_быть_не_меньше_1 {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportConfigurationVersion_Значение_должно_быть_не_меньше_1" +
                        "", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportConfigurationVersion_Изменение_версии_конфигурации_отчёта_GOOSE {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportConfigurationVersion_Изменение_версии_конфигурации_от" +
                        "чёта_GOOSE", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportDataBufferingTimeInMs_Изменение_времени_буферизации_данных_отчёта_GOOSE {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportDataBufferingTimeInMs_Изменение_времени_буферизации_да" +
                        "нных_отчёта_GOOSE", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Значение_должно_быть_неотрицательным_ {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Значение_должно_быть_неотрицательны" +
                        "м_", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Изменение_периода_отправки_отчётов_GOOSE {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Изменение_периода_отправки_отчётов" +
                        "_GOOSE", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportType_Изменение_типа_отчёта {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportType_Изменение_типа_отчёта", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_аналоговый {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_аналоговый", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_дискретный {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_дискретный", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_служебный {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_служебный", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_Буферизированный_смешаный {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_Буферизированный_смешаный", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_аналоговый {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_аналоговый", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_дискретный {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_дискретный", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_служебный {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_служебный", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ReportTypeTitles_Небуферизированный_смешаный {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ReportTypeTitles_Небуферизированный_смешаный", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_sequence_number_field_name {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_sequence_number_field_name", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_UnacceptableToUseRussianLetters {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_UnacceptableToUseRussianLetters", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_Unbuffered {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_Unbuffered", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ValidDataSet {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ValidDataSet", resourceCulture);
            }
        }
        
        public static string ReportBlockSettingsViewModel_ValidIDReportBlockValue {
            get {
                return ResourceManager.GetString("ReportBlockSettingsViewModel_ValidIDReportBlockValue", resourceCulture);
            }
        }
        
        public static string ReportBlockWithSameName {
            get {
                return ResourceManager.GetString("ReportBlockWithSameName", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_BFOVFL__Признак_переполнения_буфера_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_BFOVFL__Признак_переполнения_буфера_", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_CNFREV__Версия_конфигурации_данных_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_CNFREV__Версия_конфигурации_данных_", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_DATREF__Ссылки_на_данные_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_DATREF__Ссылки_на_данные_", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_DSNAME__Имя_набора_данных_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_DSNAME__Имя_набора_данных_", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_ENTRYID__Идентификатор_события_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_ENTRYID__Идентификатор_события_", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_REPTTM__Время_отправки_отчета_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_REPTTM__Время_отправки_отчета_", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_RSNINC__Причина_добавления_в_отчет_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_RSNINC__Причина_добавления_в_отчет_", resourceCulture);
            }
        }
        
        public static string ReportFieldViewModel_ReportFieldTitles_SEQNUM__Порядковый_номер_отчета_ {
            get {
                return ResourceManager.GetString("ReportFieldViewModel_ReportFieldTitles_SEQNUM__Порядковый_номер_отчета_", resourceCulture);
            }
        }
        
        public static string ReportTransferOptionViewModel_ReportTransferOptionTitles_DATCNG__Отправка_по_изменениям_данных_ {
            get {
                return ResourceManager.GetString("ReportTransferOptionViewModel_ReportTransferOptionTitles_DATCNG__Отправка_по_изменениям_данных_", resourceCulture);
            }
        }
        
        public static string ReportTransferOptionViewModel_ReportTransferOptionTitles_DATUPD__Отправка_по_обновлениям_данных__ {
            get {
                return ResourceManager.GetString("ReportTransferOptionViewModel_ReportTransferOptionTitles_DATUPD__Отправка_по_обновлениям_данных__", resourceCulture);
            }
        }
        
        public static string ReportTransferOptionViewModel_ReportTransferOptionTitles_GI__Отправка_по_запросу_ {
            get {
                return ResourceManager.GetString("ReportTransferOptionViewModel_ReportTransferOptionTitles_GI__Отправка_по_запросу_", resourceCulture);
            }
        }
        
        public static string ReportTransferOptionViewModel_ReportTransferOptionTitles_INTEGRT__Периодическая_отправка_ {
            get {
                return ResourceManager.GetString("ReportTransferOptionViewModel_ReportTransferOptionTitles_INTEGRT__Периодическая_отправка_", resourceCulture);
            }
        }
        
        public static string ReportTransferOptionViewModel_ReportTransferOptionTitles_QLTCNG__Отправка_по_изменениям_качества_данных_ {
            get {
                return ResourceManager.GetString("ReportTransferOptionViewModel_ReportTransferOptionTitles_QLTCNG__Отправка_по_изменениям_" +
                        "качества_данных_", resourceCulture);
            }
        }
        
        public static string ReservationSV {
            get {
                return ResourceManager.GetString("ReservationSV", resourceCulture);
            }
        }
        
        public static string ReservationSVToolTip {
            get {
                return ResourceManager.GetString("ReservationSVToolTip", resourceCulture);
            }
        }
        
        public static string RuNameHeaderText {
            get {
                return ResourceManager.GetString("RuNameHeaderText", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectedSignalsToSend {
            get {
                return ResourceManager.GetString("SelectedSignalsToSend", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string Shkaf {
            get {
                return ResourceManager.GetString("Shkaf", resourceCulture);
            }
        }
        
        public static string Signal {
            get {
                return ResourceManager.GetString("Signal", resourceCulture);
            }
        }
        
        public static string SignalName {
            get {
                return ResourceManager.GetString("SignalName", resourceCulture);
            }
        }
        
        public static string SignalSource {
            get {
                return ResourceManager.GetString("SignalSource", resourceCulture);
            }
        }
        
        public static string SignalSourceFilter {
            get {
                return ResourceManager.GetString("SignalSourceFilter", resourceCulture);
            }
        }
        
        public static string SignalToolTip {
            get {
                return ResourceManager.GetString("SignalToolTip", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Имя_на_английском {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Имя_на_английском", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Имя_на_испанском {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Имя_на_испанском", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Имя_на_русском {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Имя_на_русском", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Интервал_между_установлением_связи {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Интервал_между_установлением_связи", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Интервал_опроса_данных__мс_ {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Интервал_опроса_данных__мс_", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Кол_во_повторных_попыток_запроса {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Кол_во_повторных_попыток_запроса", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Период_общего_опроса__сек_ {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Период_общего_опроса__сек_", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Сетевой_адрес {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Сетевой_адрес", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Тайм_аут_ответа__сек_ {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Тайм_аут_ответа__сек_", resourceCulture);
            }
        }
        
        public static string SlaveItemViewModel_SlaveItemViewModel_Тайм_аут_подтверждения_запроса__мс_ {
            get {
                return ResourceManager.GetString("SlaveItemViewModel_SlaveItemViewModel_Тайм_аут_подтверждения_запроса__мс_", resourceCulture);
            }
        }
        
        public static string SlaveNameTitle {
            get {
                return ResourceManager.GetString("SlaveNameTitle", resourceCulture);
            }
        }
        
        public static string SlavesListTitle {
            get {
                return ResourceManager.GetString("SlavesListTitle", resourceCulture);
            }
        }
        
        public static string Sources {
            get {
                return ResourceManager.GetString("Sources", resourceCulture);
            }
        }
        
        public static string Subnet_mask {
            get {
                return ResourceManager.GetString("Subnet_mask", resourceCulture);
            }
        }
        
        public static string suchOffsetValueAlreadyExist {
            get {
                return ResourceManager.GetString("suchOffsetValueAlreadyExist", resourceCulture);
            }
        }
        
        public static string Survey_modes {
            get {
                return ResourceManager.GetString("Survey_modes", resourceCulture);
            }
        }
        
        public static string SvBlockASDUViewModel_Change_control_block {
            get {
                return ResourceManager.GetString("SvBlockASDUViewModel_Change_control_block", resourceCulture);
            }
        }
        
        public static string SvBlockASDUViewModel_Change_svID {
            get {
                return ResourceManager.GetString("SvBlockASDUViewModel_Change_svID", resourceCulture);
            }
        }
        
        public static string SvBlockASDUViewModel_Changing_the_dataset_type {
            get {
                return ResourceManager.GetString("SvBlockASDUViewModel_Changing_the_dataset_type", resourceCulture);
            }
        }
        
        public static string SvBlockASDUViewModel_Changing_the_SV_Configuration_Version {
            get {
                return ResourceManager.GetString("SvBlockASDUViewModel_Changing_the_SV_Configuration_Version", resourceCulture);
            }
        }
        
        public static string SvBlockASDUViewModel_MAC_address_change {
            get {
                return ResourceManager.GetString("SvBlockASDUViewModel_MAC_address_change", resourceCulture);
            }
        }
        
        public static string SVConfigurationVersionToolTip {
            get {
                return ResourceManager.GetString("SVConfigurationVersionToolTip", resourceCulture);
            }
        }
        
        public static string SvIDToolTip {
            get {
                return ResourceManager.GetString("SvIDToolTip", resourceCulture);
            }
        }
        
        public static string SVSensorOutputViewModel_Changing_the_type_of_current_voltage {
            get {
                return ResourceManager.GetString("SVSensorOutputViewModel_Changing_the_type_of_current_voltage", resourceCulture);
            }
        }
        
        public static string SystemEventsView_EventsCP {
            get {
                return ResourceManager.GetString("SystemEventsView_EventsCP", resourceCulture);
            }
        }
        
        public static string SystemEventsView_EventsFP {
            get {
                return ResourceManager.GetString("SystemEventsView_EventsFP", resourceCulture);
            }
        }
        
        public static string SystemEventsView_SendToLogic {
            get {
                return ResourceManager.GetString("SystemEventsView_SendToLogic", resourceCulture);
            }
        }
        
        public static string SystemEventsView_VisibleLogic {
            get {
                return ResourceManager.GetString("SystemEventsView_VisibleLogic", resourceCulture);
            }
        }
        
        public static string SystemEventsViewModel_SystemEventsViewModel_SelectAvailableSystemLogicEvents {
            get {
                return ResourceManager.GetString("SystemEventsViewModel_SystemEventsViewModel_SelectAvailableSystemLogicEvents", resourceCulture);
            }
        }
        
        public static string SystemEventsViewModel_SystemEventsViewModel_System_events {
            get {
                return ResourceManager.GetString("SystemEventsViewModel_SystemEventsViewModel_System events", resourceCulture);
            }
        }
        
        public static string Terminal {
            get {
                return ResourceManager.GetString("Terminal", resourceCulture);
            }
        }
        
        public static string TextBlock_Block {
            get {
                return ResourceManager.GetString("TextBlock.Block", resourceCulture);
            }
        }
        
        public static string TextBlock_Input {
            get {
                return ResourceManager.GetString("TextBlock.Input", resourceCulture);
            }
        }
        
        public static string theMinimumDistanceBetweenOffsetValues {
            get {
                return ResourceManager.GetString("theMinimumDistanceBetweenOffsetValues", resourceCulture);
            }
        }
        
        public static string TheValidRangeFromValues {
            get {
                return ResourceManager.GetString("TheValidRangeFromValues", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string ToAdd {
            get {
                return ResourceManager.GetString("ToAdd", resourceCulture);
            }
        }
        
        public static string ToAddSch {
            get {
                return ResourceManager.GetString("ToAddSch", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string TypeTextBlock {
            get {
                return ResourceManager.GetString("TypeTextBlock", resourceCulture);
            }
        }
        
        public static string ValidationMacOrAppIdOrSvId {
            get {
                return ResourceManager.GetString("ValidationMacOrAppIdOrSvId", resourceCulture);
            }
        }
        
        public static string ValueMustBeInRange {
            get {
                return ResourceManager.GetString("ValueMustBeInRange", resourceCulture);
            }
        }
        
        public static string ValueTextBlock {
            get {
                return ResourceManager.GetString("ValueTextBlock", resourceCulture);
            }
        }
        
        public static string VarAddressTypeHeaderText {
            get {
                return ResourceManager.GetString("VarAddressTypeHeaderText", resourceCulture);
            }
        }
        
        public static string VariablesListTitle {
            get {
                return ResourceManager.GetString("VariablesListTitle", resourceCulture);
            }
        }
        
        public static string VariablesTableViewModelBase_MovingVariablesDownList {
            get {
                return ResourceManager.GetString("VariablesTableViewModelBase_MovingVariablesDownList", resourceCulture);
            }
        }
        
        public static string VariablesTableViewModelBase_MovingVariablesUpList {
            get {
                return ResourceManager.GetString("VariablesTableViewModelBase_MovingVariablesUpList", resourceCulture);
            }
        }
        
        public static string VariableTable {
            get {
                return ResourceManager.GetString("VariableTable", resourceCulture);
            }
        }
        
        public static string VariableTableConfiguringText {
            get {
                return ResourceManager.GetString("VariableTableConfiguringText", resourceCulture);
            }
        }
        
        public static string VarTypeHeaderText {
            get {
                return ResourceManager.GetString("VarTypeHeaderText", resourceCulture);
            }
        }
        
        public static string ViewModelIsNull {
            get {
                return ResourceManager.GetString("ViewModelIsNull", resourceCulture);
            }
        }
        
        public static string VLANEnable {
            get {
                return ResourceManager.GetString("VLANEnable", resourceCulture);
            }
        }
        
        public static string VLanEnabledEditing {
            get {
                return ResourceManager.GetString("VLanEnabledEditing", resourceCulture);
            }
        }
        
        public static string VLANID {
            get {
                return ResourceManager.GetString("VLANID", resourceCulture);
            }
        }
        
        public static string VLanIDEditing {
            get {
                return ResourceManager.GetString("VLanIDEditing", resourceCulture);
            }
        }
        
        public static string VLANPriority {
            get {
                return ResourceManager.GetString("VLANPriority", resourceCulture);
            }
        }
        
        public static string VLANPriorityEditing {
            get {
                return ResourceManager.GetString("VLANPriorityEditing", resourceCulture);
            }
        }
        
        public static string Window_Title {
            get {
                return ResourceManager.GetString("Window.Title", resourceCulture);
            }
        }
        
        public static string YourEmail {
            get {
                return ResourceManager.GetString("YourEmail", resourceCulture);
            }
        }
    }
}
