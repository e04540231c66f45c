namespace Melrevio.Comtrade.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melrevio.Comtrade.Properties.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить новое оборудавание.
        /// </summary>
        public static string AddNewEquipment {
            get {
                return ResourceManager.GetString("AddNewEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задано недопустимое имя файла.
        /// </summary>
        public static string ArgumentException_InvalidFileName {
            get {
                return ResourceManager.GetString("ArgumentException_InvalidFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отаечающие трансформаторы либо замена.
        /// </summary>
        public static string ChainViewModel_ChainName_CurrentTransformer {
            get {
                return ResourceManager.GetString("ChainViewModel_ChainName_CurrentTransformer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на U кц, кВ.
        /// </summary>
        public static string ChainViewModel_DirectStartVoltage {
            get {
                return ResourceManager.GetString("ChainViewModel_DirectStartVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Uкц, кВ.
        /// </summary>
        public static string ChainViewModel_DirectVoltage {
            get {
                return ResourceManager.GetString("ChainViewModel_DirectVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частота, Гц.
        /// </summary>
        public static string ChainViewModel_Frequency {
            get {
                return ResourceManager.GetString("ChainViewModel_Frequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sопт. МВA.
        /// </summary>
        public static string ChainViewModel_Sopt {
            get {
                return ResourceManager.GetString("ChainViewModel_Sopt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трехфазная система токов.
        /// </summary>
        public static string ChainViewModel_ThreePhaseCurrentSystem {
            get {
                return ResourceManager.GetString("ChainViewModel_ThreePhaseCurrentSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трехфазная система напряжений.
        /// </summary>
        public static string ChainViewModel_ThreePhaseVoltageSystem {
            get {
                return ResourceManager.GetString("ChainViewModel_ThreePhaseVoltageSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обмотки трансформаторов напряж. или ШОН.
        /// </summary>
        public static string ChainViewModel_VoltageTransformerOrShon {
            get {
                return ResourceManager.GetString("ChainViewModel_VoltageTransformerOrShon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нулевая последовательность.
        /// </summary>
        public static string ChainViewModel_ZeroChain {
            get {
                return ResourceManager.GetString("ChainViewModel_ZeroChain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название элемента диспетчеризации трансформатора тока изменено.
        /// </summary>
        public static string CurrentTransformerDispatherNameChanged {
            get {
                return ResourceManager.GetString("CurrentTransformerDispatherNameChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название элемента диспетчеризации трансформатора напряжения или ШОН изменено.
        /// </summary>
        public static string CurrentTransformerOrSHONDispatcherNameChanged {
            get {
                return ResourceManager.GetString("CurrentTransformerOrSHONDispatcherNameChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вводы/выводы.
        /// </summary>
        public static string EnumSignalTypeName_AddedRemoved {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_AddedRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешенный/блокированный.
        /// </summary>
        public static string EnumSignalTypeName_AllowedBlocked {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_AllowedBlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Готовность выключателя.
        /// </summary>
        public static string EnumSignalTypeName_AvailabilityBreaker {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_AvailabilityBreaker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блокировать.
        /// </summary>
        public static string EnumSignalTypeName_Blocking {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Blocking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказ устройства.
        /// </summary>
        public static string EnumSignalTypeName_DeviceFailure {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_DeviceFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказ.
        /// </summary>
        public static string EnumSignalTypeName_Failure {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказ внешний.
        /// </summary>
        public static string EnumSignalTypeName_FailureExternal {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_FailureExternal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комиссионирование/пуско-наладка.
        /// </summary>
        public static string EnumSignalTypeName_Fault {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Fault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неисправность/ремонт.
        /// </summary>
        public static string EnumSignalTypeName_FaultSignaling {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_FaultSignaling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка HDR.
        /// </summary>
        public static string EnumSignalTypeName_Hdr_Test {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Hdr_Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДВн.
        /// </summary>
        public static string EnumSignalTypeName_ManualStart {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_ManualStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неготовность выключателя.
        /// </summary>
        public static string EnumSignalTypeName_NonAvailability {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_NonAvailability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Без наименования.
        /// </summary>
        public static string EnumSignalTypeName_NotSelected {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_NotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкл./откл..
        /// </summary>
        public static string EnumSignalTypeName_OnOff {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_OnOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выходное реле.
        /// </summary>
        public static string EnumSignalTypeName_OutputRelay {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_OutputRelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Защита отключена.
        /// </summary>
        public static string EnumSignalTypeName_ProtectionOutage {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_ProtectionOutage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Защита.
        /// </summary>
        public static string EnumSignalTypeName_SafetyAlarm {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_SafetyAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на САМ1.
        /// </summary>
        public static string EnumSignalTypeName_SelfDiagnosis {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_SelfDiagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пуск.
        /// </summary>
        public static string EnumSignalTypeName_Starting {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Starting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возврат пуска.
        /// </summary>
        public static string EnumSignalTypeName_StartReturn {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_StartReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние выключателя.
        /// </summary>
        public static string EnumSignalTypeName_StatusBreaker {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_StatusBreaker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переключающее состояние.
        /// </summary>
        public static string EnumSignalTypeName_SwitchingStatus {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_SwitchingStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тест.
        /// </summary>
        public static string EnumSignalTypeName_Test {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возврат срабатывания.
        /// </summary>
        public static string EnumSignalTypeName_TriggerReturn {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_TriggerReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключение.
        /// </summary>
        public static string EnumSignalTypeName_Tripping {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Tripping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пуск избирательной части.
        /// </summary>
        public static string EnumSignalTypeName_TrippingStarting {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_TrippingStarting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение.
        /// </summary>
        public static string EnumSignalTypeName_Warning {
            get {
                return ResourceManager.GetString("EnumSignalTypeName_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название элемента диспетчеризации оборудавания изменено.
        /// </summary>
        public static string EquipmentDispatcherNameChanged {
            get {
                return ResourceManager.GetString("EquipmentDispatcherNameChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Часть выбранных ресурсов ИМО использ. в другой группе.
        /// </summary>
        public static string EquipmentImosAlreadySelected_ValidationErrorMessage {
            get {
                return ResourceManager.GetString("EquipmentImosAlreadySelected_ValidationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нижний.
        /// </summary>
        public static string EquipmentMoveDown {
            get {
                return ResourceManager.GetString("EquipmentMoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Верхний.
        /// </summary>
        public static string EquipmentMoveUp {
            get {
                return ResourceManager.GetString("EquipmentMoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название оборудования изменено.
        /// </summary>
        public static string EquipmentNameChanged {
            get {
                return ResourceManager.GetString("EquipmentNameChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нужно задать полное название..
        /// </summary>
        public static string EquipmentNameValidationErrorMessage {
            get {
                return ResourceManager.GetString("EquipmentNameValidationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;{0}&quot;. Параметр изменен.
        ///Старое значение: {1}
        ///Новое значение: {2}.
        /// </summary>
        public static string EquipmentParameterChange {
            get {
                return ResourceManager.GetString("EquipmentParameterChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;{0}&quot; {3}. Параметр изменен.
        ///Старое значение: {1}
        ///Новое значение: {2}.
        /// </summary>
        public static string EquipmentParameterChangeWithAttribute {
            get {
                return ResourceManager.GetString("EquipmentParameterChangeWithAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Краткое название изменено.
        /// </summary>
        public static string EquipmentShortNameChanged {
            get {
                return ResourceManager.GetString("EquipmentShortNameChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип оборудования изменен.
        /// </summary>
        public static string EquipmentTypeChanged {
            get {
                return ResourceManager.GetString("EquipmentTypeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Класс напряжения ус-ва (ВЛ, ЛЭП, Тр.) не может быть нулевым..
        /// </summary>
        public static string EquipmentVoltageClassValidationErrorMessage {
            get {
                return ResourceManager.GetString("EquipmentVoltageClassValidationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Класс напряжения оборудования изменен.
        /// </summary>
        public static string EquipmentVoltageValueChanged {
            get {
                return ResourceManager.GetString("EquipmentVoltageValueChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый канал.
        /// </summary>
        public static string HeaderChainViewModel_AnalogChain {
            get {
                return ResourceManager.GetString("HeaderChainViewModel_AnalogChain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип канала.
        /// </summary>
        public static string HeaderChainViewModel_ChainType {
            get {
                return ResourceManager.GetString("HeaderChainViewModel_ChainType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент диспетчеризации.
        /// </summary>
        public static string HeaderChainViewModel_DispatchName {
            get {
                return ResourceManager.GetString("HeaderChainViewModel_DispatchName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Первичное оборудование.
        /// </summary>
        public static string HeaderChainViewModel_Name {
            get {
                return ResourceManager.GetString("HeaderChainViewModel_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент диспетчеризации.
        /// </summary>
        public static string HeaderElectricalEquipment_DispatchName {
            get {
                return ResourceManager.GetString("HeaderElectricalEquipment_DispatchName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Краткое название.
        /// </summary>
        public static string HeaderElectricalEquipment_ShortName {
            get {
                return ResourceManager.GetString("HeaderElectricalEquipment_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип оборудования.
        /// </summary>
        public static string HeaderElectricalEquipment_Type {
            get {
                return ResourceManager.GetString("HeaderElectricalEquipment_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уровень напряжения Uном, кВ.
        /// </summary>
        public static string HeaderElectricalEquipment_VoltageClass {
            get {
                return ResourceManager.GetString("HeaderElectricalEquipment_VoltageClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Первичное оборудование.
        /// </summary>
        public static string HeaderElectricalEquipmentName {
            get {
                return ResourceManager.GetString("HeaderElectricalEquipmentName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип защиты.
        /// </summary>
        public static string HeaderImosToInf_ProtectionType {
            get {
                return ResourceManager.GetString("HeaderImosToInf_ProtectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Связан. оборудование.
        /// </summary>
        public static string HeaderImosToInf_RelatedDevices {
            get {
                return ResourceManager.GetString("HeaderImosToInf_RelatedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Связь ресурсов ИМО с записями в INF..
        /// </summary>
        public static string HeaderInfoOfImosToHdr {
            get {
                return ResourceManager.GetString("HeaderInfoOfImosToHdr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логический сигнал.
        /// </summary>
        public static string HeaderLogicalSignal {
            get {
                return ResourceManager.GetString("HeaderLogicalSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1.
        /// </summary>
        public static string HeaderOf3I0max {
            get {
                return ResourceManager.GetString("HeaderOf3I0max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 0.
        /// </summary>
        public static string HeaderOf3I0min {
            get {
                return ResourceManager.GetString("HeaderOf3I0min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на U0max.
        /// </summary>
        public static string HeaderOf3U0max {
            get {
                return ResourceManager.GetString("HeaderOf3U0max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на U0min.
        /// </summary>
        public static string HeaderOf3U0min {
            get {
                return ResourceManager.GetString("HeaderOf3U0min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возврат срабатывания.
        /// </summary>
        public static string HeaderOfActuationReturn {
            get {
                return ResourceManager.GetString("HeaderOfActuationReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авт. РАС.
        /// </summary>
        public static string HeaderOfAutoRas {
            get {
                return ResourceManager.GetString("HeaderOfAutoRas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматика противоаварийного управления.
        /// </summary>
        public static string HeaderOfEmergencyAutomation {
            get {
                return ResourceManager.GetString("HeaderOfEmergencyAutomation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на fmax.
        /// </summary>
        public static string HeaderOfFmax {
            get {
                return ResourceManager.GetString("HeaderOfFmax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на fmin.
        /// </summary>
        public static string HeaderOfFmin {
            get {
                return ResourceManager.GetString("HeaderOfFmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на I1max.
        /// </summary>
        public static string HeaderOfI1max {
            get {
                return ResourceManager.GetString("HeaderOfI1max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на I1min.
        /// </summary>
        public static string HeaderOfI1min {
            get {
                return ResourceManager.GetString("HeaderOfI1min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на I2max.
        /// </summary>
        public static string HeaderOfI2max {
            get {
                return ResourceManager.GetString("HeaderOfI2max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на I2min.
        /// </summary>
        public static string HeaderOfI2min {
            get {
                return ResourceManager.GetString("HeaderOfI2min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДВн.
        /// </summary>
        public static string HeaderOfManualStart {
            get {
                return ResourceManager.GetString("HeaderOfManualStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматика сетевая.
        /// </summary>
        public static string HeaderOfNetworkAutomation {
            get {
                return ResourceManager.GetString("HeaderOfNetworkAutomation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние нормальное.
        /// </summary>
        public static string HeaderOfNormalState {
            get {
                return ResourceManager.GetString("HeaderOfNormalState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОМП.
        /// </summary>
        public static string HeaderOfOmp {
            get {
                return ResourceManager.GetString("HeaderOfOmp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Защиты.
        /// </summary>
        public static string HeaderOfRelayProtection {
            get {
                return ResourceManager.GetString("HeaderOfRelayProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип сигнала.
        /// </summary>
        public static string HeaderOfSignalType {
            get {
                return ResourceManager.GetString("HeaderOfSignalType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SОПТ.
        /// </summary>
        public static string HeaderOfSopt {
            get {
                return ResourceManager.GetString("HeaderOfSopt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Откл..
        /// </summary>
        public static string HeaderOfSwitchOff {
            get {
                return ResourceManager.GetString("HeaderOfSwitchOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкл..
        /// </summary>
        public static string HeaderOfSwitchOn {
            get {
                return ResourceManager.GetString("HeaderOfSwitchOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Откл. Ф:A.
        /// </summary>
        public static string HeaderOfSwitchPhaseAOff {
            get {
                return ResourceManager.GetString("HeaderOfSwitchPhaseAOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкл. Ф:A.
        /// </summary>
        public static string HeaderOfSwitchPhaseAOn {
            get {
                return ResourceManager.GetString("HeaderOfSwitchPhaseAOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Откл. Ф:B.
        /// </summary>
        public static string HeaderOfSwitchPhaseBOff {
            get {
                return ResourceManager.GetString("HeaderOfSwitchPhaseBOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкл. Ф:B.
        /// </summary>
        public static string HeaderOfSwitchPhaseBOn {
            get {
                return ResourceManager.GetString("HeaderOfSwitchPhaseBOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Откл. Ф:C.
        /// </summary>
        public static string HeaderOfSwitchPhaseCOff {
            get {
                return ResourceManager.GetString("HeaderOfSwitchPhaseCOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкл. Ф:C.
        /// </summary>
        public static string HeaderOfSwitchPhaseCOn {
            get {
                return ResourceManager.GetString("HeaderOfSwitchPhaseCOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Техническая автоматика.
        /// </summary>
        public static string HeaderOfTechnicalAutomation {
            get {
                return ResourceManager.GetString("HeaderOfTechnicalAutomation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на U1max.
        /// </summary>
        public static string HeaderOfU1max {
            get {
                return ResourceManager.GetString("HeaderOfU1max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на U1min.
        /// </summary>
        public static string HeaderOfU1min {
            get {
                return ResourceManager.GetString("HeaderOfU1min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на U2max.
        /// </summary>
        public static string HeaderOfU2max {
            get {
                return ResourceManager.GetString("HeaderOfU2max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на U2min.
        /// </summary>
        public static string HeaderOfU2min {
            get {
                return ResourceManager.GetString("HeaderOfU2min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр.
        /// </summary>
        public static string HeaderParameter {
            get {
                return ResourceManager.GetString("HeaderParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трехфазная цепь.
        /// </summary>
        public static string HeaderThreePhaseChain {
            get {
                return ResourceManager.GetString("HeaderThreePhaseChain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата и время.
        /// </summary>
        public static string Name_DateTime {
            get {
                return ResourceManager.GetString("Name_DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл.
        /// </summary>
        public static string Name_FileName {
            get {
                return ResourceManager.GetString("Name_FileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Л.К.З.
        /// </summary>
        public static string Name_LocalCode {
            get {
                return ResourceManager.GetString("Name_LocalCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект.
        /// </summary>
        public static string Name_PowerIndustryObject {
            get {
                return ResourceManager.GetString("Name_PowerIndustryObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предприятие.
        /// </summary>
        public static string Name_PowerIndustrySubject {
            get {
                return ResourceManager.GetString("Name_PowerIndustrySubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия ПО.
        /// </summary>
        public static string Name_SoftwareRevision {
            get {
                return ResourceManager.GetString("Name_SoftwareRevision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Источник измерения.
        /// </summary>
        public static string Name_Source {
            get {
                return ResourceManager.GetString("Name_Source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТЭС.
        /// </summary>
        public static string Name_TerritorialEnergySystem {
            get {
                return ResourceManager.GetString("Name_TerritorialEnergySystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действ.: {0} {3};  Мнимая часть: {1} {3};  Модуль: {2};  Аргумент: {4} {5}.
        /// </summary>
        public static string Phasor_ToString {
            get {
                return ResourceManager.GetString("Phasor_ToString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на рад..
        /// </summary>
        public static string RadiansUnitShortName {
            get {
                return ResourceManager.GetString("RadiansUnitShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        public static string RemoveEquipment {
            get {
                return ResourceManager.GetString("RemoveEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Знак токов.
        /// </summary>
        public static string RowNameCurrentSign {
            get {
                return ResourceManager.GetString("RowNameCurrentSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длительность бес тока.
        /// </summary>
        public static string RowNameNoCurrentDuration {
            get {
                return ResourceManager.GetString("RowNameNoCurrentDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Успешного ОАПВ.
        /// </summary>
        public static string RowNameSuccessfulOapv {
            get {
                return ResourceManager.GetString("RowNameSuccessfulOapv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Успешного ТАПВ.
        /// </summary>
        public static string RowNameSuccessfulTapv {
            get {
                return ResourceManager.GetString("RowNameSuccessfulTapv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неуспешного ОАПВ.
        /// </summary>
        public static string RowNameUnsuccessfulOapv {
            get {
                return ResourceManager.GetString("RowNameUnsuccessfulOapv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неуспешного ТАПВ.
        /// </summary>
        public static string RowNameUnsuccessfulTapv {
            get {
                return ResourceManager.GetString("RowNameUnsuccessfulTapv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Знак напряжений.
        /// </summary>
        public static string RowNameVoltageSign {
            get {
                return ResourceManager.GetString("RowNameVoltageSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Знак нулевого тока.
        /// </summary>
        public static string RowNameZeroCurrentSign {
            get {
                return ResourceManager.GetString("RowNameZeroCurrentSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Знак напряжения нулевая последовательность.
        /// </summary>
        public static string RowNameZeroVoltageSign {
            get {
                return ResourceManager.GetString("RowNameZeroVoltageSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выделение 2.
        /// </summary>
        public static string SliceName_Failure {
            get {
                return ResourceManager.GetString("SliceName_Failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выделение 3.
        /// </summary>
        public static string SliceName_InAutoReclosingTime {
            get {
                return ResourceManager.GetString("SliceName_InAutoReclosingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выделение 1.
        /// </summary>
        public static string SliceName_Prefailure {
            get {
                return ResourceManager.GetString("SliceName_Prefailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Uном=.
        /// </summary>
        public static string TextElecticalEquipmentDefaultValue {
            get {
                return ResourceManager.GetString("TextElecticalEquipmentDefaultValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить оборудование.
        /// </summary>
        public static string ToolTipAddEquipment {
            get {
                return ResourceManager.GetString("ToolTipAddEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поменять ресурсы местами ИМО и ОИ.
        /// </summary>
        public static string ToolTipImosToHdrTable_ImosIsBound {
            get {
                return ResourceManager.GetString("ToolTipImosToHdrTable_ImosIsBound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединить ресурс ИМО с ОИ.
        /// </summary>
        public static string ToolTipImosToHdrTable_ImosIsNotBound {
            get {
                return ResourceManager.GetString("ToolTipImosToHdrTable_ImosIsNotBound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить оборудование.
        /// </summary>
        public static string ToolTipRemoveEquipment {
            get {
                return ResourceManager.GetString("ToolTipRemoveEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить оборудование вниз.
        /// </summary>
        public static string ToolTipSwapDownEquipment {
            get {
                return ResourceManager.GetString("ToolTipSwapDownEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить оборудование вверх.
        /// </summary>
        public static string ToolTipSwapUpEquipment {
            get {
                return ResourceManager.GetString("ToolTipSwapUpEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Срабатывание.
        /// </summary>
        public static string TriggerInfo_ActutaionMsg {
            get {
                return ResourceManager.GetString("TriggerInfo_ActutaionMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возврат.
        /// </summary>
        public static string TriggerInfo_ReturnMsg {
            get {
                return ResourceManager.GetString("TriggerInfo_ReturnMsg", resourceCulture);
            }
        }
    }
}
