namespace Melrevio.CZGForms.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    internal partial class Resources {
        
        internal static string Iec104S_P_T2 {
            get {
                return ResourceManager.GetString("Iec104S_P_T2", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_T3 {
            get {
                return ResourceManager.GetString("Iec104S_P_T3", resourceCulture);
            }
        }
        
        internal static string Iec104S_P_TimeOut {
            get {
                return ResourceManager.GetString("Iec104S_P_TimeOut", resourceCulture);
            }
        }
        
        internal static string Iec104S_Periodic {
            get {
                return ResourceManager.GetString("Iec104S_Periodic", resourceCulture);
            }
        }
        
        internal static string Iec104S_Position {
            get {
                return ResourceManager.GetString("Iec104S_Position", resourceCulture);
            }
        }
        
        internal static string Iec104S_ResetAllSignals {
            get {
                return ResourceManager.GetString("Iec104S_ResetAllSignals", resourceCulture);
            }
        }
        
        internal static string Iec104S_SendAckDesc {
            get {
                return ResourceManager.GetString("Iec104S_SendAckDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_SendIntervalDesc {
            get {
                return ResourceManager.GetString("Iec104S_SendIntervalDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_SendOscillDesc {
            get {
                return ResourceManager.GetString("Iec104S_SendOscillDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_ServiceSignals {
            get {
                return ResourceManager.GetString("Iec104S_ServiceSignals", resourceCulture);
            }
        }
        
        internal static string Iec104S_SetAllSignals {
            get {
                return ResourceManager.GetString("Iec104S_SetAllSignals", resourceCulture);
            }
        }
        
        internal static string Iec104S_ShortFloating {
            get {
                return ResourceManager.GetString("Iec104S_ShortFloating", resourceCulture);
            }
        }
        
        internal static string Iec104S_SignalPropertyChanged {
            get {
                return ResourceManager.GetString("Iec104S_SignalPropertyChanged", resourceCulture);
            }
        }
        
        internal static string IEC104S_SignalsForTransmission {
            get {
                return ResourceManager.GetString("IEC104S_SignalsForTransmission", resourceCulture);
            }
        }
        
        internal static string IEC104S_SignalsForTransmission_CM {
            get {
                return ResourceManager.GetString("IEC104S_SignalsForTransmission_CM", resourceCulture);
            }
        }
        
        internal static string Iec104S_SignalTypes {
            get {
                return ResourceManager.GetString("Iec104S_SignalTypes", resourceCulture);
            }
        }
        
        internal static string Iec104S_SinglePoint {
            get {
                return ResourceManager.GetString("Iec104S_SinglePoint", resourceCulture);
            }
        }
        
        internal static string Iec104S_Sporadic {
            get {
                return ResourceManager.GetString("Iec104S_Sporadic", resourceCulture);
            }
        }
        
        internal static string Iec104S_Substitution {
            get {
                return ResourceManager.GetString("Iec104S_Substitution", resourceCulture);
            }
        }
        
        internal static string Iec104S_T1Desc {
            get {
                return ResourceManager.GetString("Iec104S_T1Desc", resourceCulture);
            }
        }
        
        internal static string Iec104S_t1t2ValueError {
            get {
                return ResourceManager.GetString("Iec104S_t1t2ValueError", resourceCulture);
            }
        }
        
        internal static string Iec104S_T2Desc {
            get {
                return ResourceManager.GetString("Iec104S_T2Desc", resourceCulture);
            }
        }
        
        internal static string Iec104S_t2t1ValueError {
            get {
                return ResourceManager.GetString("Iec104S_t2t1ValueError", resourceCulture);
            }
        }
        
        internal static string Iec104S_T3Desc {
            get {
                return ResourceManager.GetString("Iec104S_T3Desc", resourceCulture);
            }
        }
        
        internal static string Iec104S_TimeOutDesc {
            get {
                return ResourceManager.GetString("Iec104S_TimeOutDesc", resourceCulture);
            }
        }
        
        internal static string Iec104S_transmissionRequest {
            get {
                return ResourceManager.GetString("Iec104S_transmissionRequest", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeBlock {
            get {
                return ResourceManager.GetString("Iec104S_TypeBlock", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeBlocksInputs {
            get {
                return ResourceManager.GetString("Iec104S_TypeBlocksInputs", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeBlocksOutputs {
            get {
                return ResourceManager.GetString("Iec104S_TypeBlocksOutputs", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeChain {
            get {
                return ResourceManager.GetString("Iec104S_TypeChain", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeCM {
            get {
                return ResourceManager.GetString("Iec104S_TypeCM", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeDSP {
            get {
                return ResourceManager.GetString("Iec104S_TypeDSP", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeECK {
            get {
                return ResourceManager.GetString("Iec104S_TypeECK", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeFL {
            get {
                return ResourceManager.GetString("Iec104S_TypeFL", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeLED {
            get {
                return ResourceManager.GetString("Iec104S_TypeLED", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeProtect {
            get {
                return ResourceManager.GetString("Iec104S_TypeProtect", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeSC {
            get {
                return ResourceManager.GetString("Iec104S_TypeSC", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeSCP {
            get {
                return ResourceManager.GetString("Iec104S_TypeSCP", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeSLO {
            get {
                return ResourceManager.GetString("Iec104S_TypeSLO", resourceCulture);
            }
        }
        
        internal static string Iec104S_TypeSSF {
            get {
                return ResourceManager.GetString("Iec104S_TypeSSF", resourceCulture);
            }
        }
        
        internal static string Iec104S_ValueBetwen {
            get {
                return ResourceManager.GetString("Iec104S_ValueBetwen", resourceCulture);
            }
        }
        
        internal static string Iec104S_ValueWithTransient {
            get {
                return ResourceManager.GetString("Iec104S_ValueWithTransient", resourceCulture);
            }
        }
        
        internal static string ImosFAddressEditing {
            get {
                return ResourceManager.GetString("ImosFAddressEditing", resourceCulture);
            }
        }
        
        internal static string ImosIes61850NameEditing {
            get {
                return ResourceManager.GetString("ImosIes61850NameEditing", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap IMOSInputEditor {
            get {
                object obj = ResourceManager.GetObject("IMOSInputEditor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ImosMatrixEditing {
            get {
                return ResourceManager.GetString("ImosMatrixEditing", resourceCulture);
            }
        }
        
        internal static string ImosNameEditing {
            get {
                return ResourceManager.GetString("ImosNameEditing", resourceCulture);
            }
        }
        
        internal static string ImosNumber {
            get {
                return ResourceManager.GetString("ImosNumber", resourceCulture);
            }
        }
        
        internal static string ImosView2_actClearCells_Execute_Очистка {
            get {
                return ResourceManager.GetString("ImosView2_actClearCells_Execute_Очистка", resourceCulture);
            }
        }
        
        internal static string ImosView2_actCloneLogicSignalImos_Execute_Выбраны_неверные_параметры {
            get {
                return ResourceManager.GetString("ImosView2_actCloneLogicSignalImos_Execute_Выбраны_неверные_параметры", resourceCulture);
            }
        }
        
        internal static string ImosView2_actCloneLogicSignalImos_Execute_Клонирование_логического_сигнала_ {
            get {
                return ResourceManager.GetString("ImosView2_actCloneLogicSignalImos_Execute_Клонирование_логического_сигнала_", resourceCulture);
            }
        }
        
        internal static string ImosView2_actGroupSet_Execute_Авар_сигн {
            get {
                return ResourceManager.GetString("ImosView2_actGroupSet_Execute_Авар_сигн", resourceCulture);
            }
        }
        
        internal static string ImosView2_actGroupSet_Execute_в_АСУ {
            get {
                return ResourceManager.GetString("ImosView2_actGroupSet_Execute_в_АСУ", resourceCulture);
            }
        }
        
        internal static string ImosView2_actGroupSet_Execute_Осц {
            get {
                return ResourceManager.GetString("ImosView2_actGroupSet_Execute_Осц", resourceCulture);
            }
        }
        
        internal static string ImosView2_actGroupSet_Execute_Пред_сигн {
            get {
                return ResourceManager.GetString("ImosView2_actGroupSet_Execute_Пред_сигн", resourceCulture);
            }
        }
        
        internal static string ImosView2_actGroupSet_Execute_Пуск_осц {
            get {
                return ResourceManager.GetString("ImosView2_actGroupSet_Execute_Пуск_осц", resourceCulture);
            }
        }
        
        internal static string ImosView2_actGroupSet_Execute_Рег {
            get {
                return ResourceManager.GetString("ImosView2_actGroupSet_Execute_Рег", resourceCulture);
            }
        }
        
        internal static string ImosView2_actPasteAddresses_Execute_Вставка_адресов {
            get {
                return ResourceManager.GetString("ImosView2_actPasteAddresses_Execute_Вставка_адресов", resourceCulture);
            }
        }
        
        internal static string ImosView2_actPasteNames_Execute_Вставка_наименований {
            get {
                return ResourceManager.GetString("ImosView2_actPasteNames_Execute_Вставка_наименований", resourceCulture);
            }
        }
        
        internal static string ImosView2_AddLogicSignalImos_Добавление_логического_сигнала_ {
            get {
                return ResourceManager.GetString("ImosView2_AddLogicSignalImos_Добавление_логического_сигнала_", resourceCulture);
            }
        }
        
        internal static string ImosView2_AddLogicSignalImos_Л {
            get {
                return ResourceManager.GetString("ImosView2_AddLogicSignalImos_Л", resourceCulture);
            }
        }
        
        internal static string ImosView2_AddProtectCalculatedSignalImos_Добавление_вычисляемого_дискретного_сигнала_от_защиты_ {
            get {
                return ResourceManager.GetString("ImosView2_AddProtectCalculatedSignalImos_Добавление_вычисляемого_дискретного_сигнала_от_" +
                        "защиты_", resourceCulture);
            }
        }
        
        internal static string ImosView2_AddReceptCircuitCalculatedDiscreteSignal_Добавление_вычисляемого_сигнала_от_ПрЦ_ {
            get {
                return ResourceManager.GetString("ImosView2_AddReceptCircuitCalculatedDiscreteSignal_Добавление_вычисляемого_сигнала_от_ПрЦ_" +
                        "", resourceCulture);
            }
        }
        
        internal static string ImosView2_AddReceptCircuitDiscreteSignal_Добавление_сигнала_от_ПрЦ_ {
            get {
                return ResourceManager.GetString("ImosView2_AddReceptCircuitDiscreteSignal_Добавление_сигнала_от_ПрЦ_", resourceCulture);
            }
        }
        
        internal static string ImosView2_contextMenuStrip1_Opening__Без_названия_ {
            get {
                return ResourceManager.GetString("ImosView2_contextMenuStrip1_Opening__Без_названия_", resourceCulture);
            }
        }
        
        internal static string ImosView2_dtGrdVwImos_CellPainting_а {
            get {
                return ResourceManager.GetString("ImosView2_dtGrdVwImos_CellPainting_а", resourceCulture);
            }
        }
        
        internal static string ImosView2_dtGrdVwImos_CellPainting_п {
            get {
                return ResourceManager.GetString("ImosView2_dtGrdVwImos_CellPainting_п", resourceCulture);
            }
        }
        
        internal static string ImosView2_FieldNameMaximumSignalLength {
            get {
                return ResourceManager.GetString("ImosView2_FieldNameMaximumSignalLength", resourceCulture);
            }
        }
        
        internal static string ImosView2_MoveLogicalSignalImosDown_Перемещение_логических_сигналов_вниз_ {
            get {
                return ResourceManager.GetString("ImosView2_MoveLogicalSignalImosDown_Перемещение_логических_сигналов_вниз_", resourceCulture);
            }
        }
        
        internal static string ImosView2_MoveLogicalSignalImosUp_Перемещение_логических_сигналов_вверх {
            get {
                return ResourceManager.GetString("ImosView2_MoveLogicalSignalImosUp_Перемещение_логических_сигналов_вверх", resourceCulture);
            }
        }
        
        internal static string ImosView2_MoveProtectImosesDown_Перемещение_дискретных_входов_защит_вниз_ {
            get {
                return ResourceManager.GetString("ImosView2_MoveProtectImosesDown_Перемещение_дискретных_входов_защит_вниз_", resourceCulture);
            }
        }
        
        internal static string ImosView2_MoveProtectImosesUp_Перемещение_дискретных_входов_защит_вверх {
            get {
                return ResourceManager.GetString("ImosView2_MoveProtectImosesUp_Перемещение_дискретных_входов_защит_вверх", resourceCulture);
            }
        }
        
        internal static string ImosView2_MoveReceptCircuitBlockImosesDown_Перемещение_блока_приёмных_цепей_вниз_ {
            get {
                return ResourceManager.GetString("ImosView2_MoveReceptCircuitBlockImosesDown_Перемещение_блока_приёмных_цепей_вниз_", resourceCulture);
            }
        }
        
        internal static string ImosView2_MoveReceptCircuitBlockImosesUp_Перемещение_блока_приёмных_цепей_вверх_ {
            get {
                return ResourceManager.GetString("ImosView2_MoveReceptCircuitBlockImosesUp_Перемещение_блока_приёмных_цепей_вверх_", resourceCulture);
            }
        }
        
        internal static string ImosView2_RemoveImos_Удаление_дискретных_входов_шкафа_ {
            get {
                return ResourceManager.GetString("ImosView2_RemoveImos_Удаление_дискретных_входов_шкафа_", resourceCulture);
            }
        }
        
        internal static string ImosView2_SetImosAddress_Execute {
            get {
                return ResourceManager.GetString("ImosView2_SetImosAddress_Execute", resourceCulture);
            }
        }
        
        internal static string ImosView2_SetImosName_Execute {
            get {
                return ResourceManager.GetString("ImosView2_SetImosName_Execute", resourceCulture);
            }
        }
        
        internal static string ImosViewModel_FSAddress_Это_имя_не_может_быть_задано__потому_что_нарушается_целостность_жесткой_логики_ {
            get {
                return ResourceManager.GetString("ImosViewModel_FSAddress_Это_имя_не_может_быть_задано__потому_что_нарушается_целостность_ж" +
                        "есткой_логики_", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap import {
            get {
                object obj = ResourceManager.GetObject("import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Import_2 {
            get {
                object obj = ResourceManager.GetObject("Import_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap import1 {
            get {
                object obj = ResourceManager.GetObject("import1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ImportIED {
            get {
                return ResourceManager.GetString("ImportIED", resourceCulture);
            }
        }
        
        internal static string ImportIEDError {
            get {
                return ResourceManager.GetString("ImportIEDError", resourceCulture);
            }
        }
        
        internal static string ImportIEDInfo {
            get {
                return ResourceManager.GetString("ImportIEDInfo", resourceCulture);
            }
        }
        
        internal static string ImportLogicForm_txtBxFileName_Validating_Введённое_значение_не_является_именем_существующего_файла_ {
            get {
                return ResourceManager.GetString("ImportLogicForm_txtBxFileName_Validating_Введённое_значение_не_является_именем_существу" +
                        "ющего_файла_", resourceCulture);
            }
        }
        
        internal static string ImportLogicForm_txtBxFileName_Validating_Не_введен_файл_импорта_ {
            get {
                return ResourceManager.GetString("ImportLogicForm_txtBxFileName_Validating_Не_введен_файл_импорта_", resourceCulture);
            }
        }
        
        internal static string IncorrectDelayTimeValue {
            get {
                return ResourceManager.GetString("IncorrectDelayTimeValue", resourceCulture);
            }
        }
        
        internal static string IncorrectLinkSignal {
            get {
                return ResourceManager.GetString("IncorrectLinkSignal", resourceCulture);
            }
        }
        
        internal static string IndexIsOutOfRange {
            get {
                return ResourceManager.GetString("IndexIsOutOfRange", resourceCulture);
            }
        }
        
        internal static string IndicationBlockBitsView_BlocksClear_Очистка_названий_битов_блока {
            get {
                return ResourceManager.GetString("IndicationBlockBitsView_BlocksClear_Очистка_названий_битов_блока", resourceCulture);
            }
        }
        
        internal static string IndicationBlockBitsView_Not_BlocksClear {
            get {
                return ResourceManager.GetString("IndicationBlockBitsView_Not_BlocksClear", resourceCulture);
            }
        }
        
        internal static string IndicationMatrixEditing {
            get {
                return ResourceManager.GetString("IndicationMatrixEditing", resourceCulture);
            }
        }
        
        internal static string IndicationMatrixView_ReloadMatirxInputs_Изменение_назначения_сигналов {
            get {
                return ResourceManager.GetString("IndicationMatrixView_ReloadMatirxInputs_Изменение_назначения_сигналов", resourceCulture);
            }
        }
        
        internal static string IndicationMatrixView_ReloadMatirxInputs_Фиксация {
            get {
                return ResourceManager.GetString("IndicationMatrixView_ReloadMatirxInputs_Фиксация", resourceCulture);
            }
        }
        
        internal static string IndicationMatrixView_ReloadMatirxInputs_Цвет_светодиода {
            get {
                return ResourceManager.GetString("IndicationMatrixView_ReloadMatirxInputs_Цвет_светодиода", resourceCulture);
            }
        }
        
        internal static string IndicationSignalType {
            get {
                return ResourceManager.GetString("IndicationSignalType", resourceCulture);
            }
        }
        
        internal static string InGooseDp {
            get {
                return ResourceManager.GetString("InGooseDp", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap inIcon {
            get {
                object obj = ResourceManager.GetObject("inIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InputCondition {
            get {
                return ResourceManager.GetString("InputCondition", resourceCulture);
            }
        }
        
        internal static string IntegrationTimeParamOff {
            get {
                return ResourceManager.GetString("IntegrationTimeParamOff", resourceCulture);
            }
        }
        
        internal static string InvalidMACAddress {
            get {
                return ResourceManager.GetString("InvalidMACAddress", resourceCulture);
            }
        }
        
        internal static string IPAddressFormatError {
            get {
                return ResourceManager.GetString("IPAddressFormatError", resourceCulture);
            }
        }
        
        internal static string IPMustBeInDifferentSubnets {
            get {
                return ResourceManager.GetString("IPMustBeInDifferentSubnets", resourceCulture);
            }
        }
        
        internal static string KeyBoardEvents_K4_Вкл_Q {
            get {
                return ResourceManager.GetString("KeyBoardEvents_K4_Вкл_Q", resourceCulture);
            }
        }
        
        internal static string KeyBoardEvents_K5_Откл_Q {
            get {
                return ResourceManager.GetString("KeyBoardEvents_K5_Откл_Q", resourceCulture);
            }
        }
        
        internal static string KeyBoardEvents_К14_вверх {
            get {
                return ResourceManager.GetString("KeyBoardEvents_К14_вверх", resourceCulture);
            }
        }
        
        internal static string KeyBoardEvents_К16_влево {
            get {
                return ResourceManager.GetString("KeyBoardEvents_К16_влево", resourceCulture);
            }
        }
        
        internal static string KeyBoardEvents_К17_вправо {
            get {
                return ResourceManager.GetString("KeyBoardEvents_К17_вправо", resourceCulture);
            }
        }
        
        internal static string KeyBoardEvents_К19_вниз {
            get {
                return ResourceManager.GetString("KeyBoardEvents_К19_вниз", resourceCulture);
            }
        }
        
        internal static string labelASDU {
            get {
                return ResourceManager.GetString("labelASDU", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap LD2 {
            get {
                object obj = ResourceManager.GetObject("LD2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Left {
            get {
                object obj = ResourceManager.GetObject("Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LibraryForm_arrROTypeTitle_Простые__RO_ {
            get {
                return ResourceManager.GetString("LibraryForm_arrROTypeTitle_Простые__RO_", resourceCulture);
            }
        }
        
        internal static string LibraryForm_arrROTypeTitle_Простые_частотно_независимые__RO_f__ {
            get {
                return ResourceManager.GetString("LibraryForm_arrROTypeTitle_Простые_частотно_независимые__RO_f__", resourceCulture);
            }
        }
        
        internal static string LibraryForm_arrROTypeTitle_Трёхфазные__TRO_ {
            get {
                return ResourceManager.GetString("LibraryForm_arrROTypeTitle_Трёхфазные__TRO_", resourceCulture);
            }
        }
        
        internal static string LibraryForm_arrROTypeTitle_Трёхфазные_частотно_независимые__TRO_f__ {
            get {
                return ResourceManager.GetString("LibraryForm_arrROTypeTitle_Трёхфазные_частотно_независимые__TRO_f__", resourceCulture);
            }
        }
        
        internal static string LibraryForm_arrROTypeTitle_Фильтровые__FRO_ {
            get {
                return ResourceManager.GetString("LibraryForm_arrROTypeTitle_Фильтровые__FRO_", resourceCulture);
            }
        }
        
        internal static string LibraryForm_LibraryForm_Библиотека {
            get {
                return ResourceManager.GetString("LibraryForm_LibraryForm_Библиотека", resourceCulture);
            }
        }
        
        internal static string LibraryForm_OnDocumentViewChanged_Название_типа_блока {
            get {
                return ResourceManager.GetString("LibraryForm_OnDocumentViewChanged_Название_типа_блока", resourceCulture);
            }
        }
        
        internal static string LibraryForm_OnDocumentViewChanged_Название_типа_защиты {
            get {
                return ResourceManager.GetString("LibraryForm_OnDocumentViewChanged_Название_типа_защиты", resourceCulture);
            }
        }
        
        internal static string LibraryForm_OnDocumentViewChanged_Название_типа_элемента {
            get {
                return ResourceManager.GetString("LibraryForm_OnDocumentViewChanged_Название_типа_элемента", resourceCulture);
            }
        }
        
        internal static string LibraryForm_ReloadLibraryBlocks2_Библиотечные_Блоки {
            get {
                return ResourceManager.GetString("LibraryForm_ReloadLibraryBlocks2_Библиотечные_Блоки", resourceCulture);
            }
        }
        
        internal static string LibraryForm_ReloadLibraryProtects_Защиты {
            get {
                return ResourceManager.GetString("LibraryForm_ReloadLibraryProtects_Защиты", resourceCulture);
            }
        }
        
        internal static string LibraryForm_ReloadLibraryProtects_Реагирующие_органы {
            get {
                return ResourceManager.GetString("LibraryForm_ReloadLibraryProtects_Реагирующие_органы", resourceCulture);
            }
        }
        
        internal static string LibraryForm_ReloadLibraryProtects2_Библиотечные_Защиты {
            get {
                return ResourceManager.GetString("LibraryForm_ReloadLibraryProtects2_Библиотечные_Защиты", resourceCulture);
            }
        }
        
        internal static string LibShkafSwitchViewModel_Title__нет_ {
            get {
                return ResourceManager.GetString("LibShkafSwitchViewModel_Title__нет_", resourceCulture);
            }
        }
        
        internal static string LineInterfaceMatrixCommandsDefaultSettings {
            get {
                return ResourceManager.GetString("LineInterfaceMatrixCommandsDefaultSettings", resourceCulture);
            }
        }
        
        internal static string LineInterfaceSetFirstReservCommand {
            get {
                return ResourceManager.GetString("LineInterfaceSetFirstReservCommand", resourceCulture);
            }
        }
        
        internal static string LineInterfaceSetSecondReservCommand {
            get {
                return ResourceManager.GetString("LineInterfaceSetSecondReservCommand", resourceCulture);
            }
        }
        
        internal static string LineInterfaceSetTelemehanicCommand {
            get {
                return ResourceManager.GetString("LineInterfaceSetTelemehanicCommand", resourceCulture);
            }
        }
        
        internal static string LineInterfaceSetUseCommand {
            get {
                return ResourceManager.GetString("LineInterfaceSetUseCommand", resourceCulture);
            }
        }
        
        internal static string LineInterfaceTimeSlotDefaultSettings {
            get {
                return ResourceManager.GetString("LineInterfaceTimeSlotDefaultSettings", resourceCulture);
            }
        }
        
        internal static string LinkPhysInputOutput_LinkPhysOutput {
            get {
                return ResourceManager.GetString("LinkPhysInputOutput_LinkPhysOutput", resourceCulture);
            }
        }
        
        internal static string Localization_ChangeLocalizParam {
            get {
                return ResourceManager.GetString("Localization_ChangeLocalizParam", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_TerminalInfo {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_TerminalInfo", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Аналоговые_входы {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Аналоговые_входы", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Блоки {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Блоки", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Вычисляемые_величины {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Вычисляемые_величины", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Группы_защит {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Группы_защит", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Дискретные_входы {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Дискретные_входы", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Заказчик {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Заказчик", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Защиты {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Защиты", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Клиент {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Клиент", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Логические_элементы_КП {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Логические_элементы_КП", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Логические_элементы_ФП {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Логические_элементы_ФП", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Метки_элементов {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Метки_элементов", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Переключатели {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Переключатели", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Цепи {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Цепи", resourceCulture);
            }
        }
        
        internal static string LocalizationForm_LoadTree_Цифровые_выходы_шкафа {
            get {
                return ResourceManager.GetString("LocalizationForm_LoadTree_Цифровые_выходы_шкафа", resourceCulture);
            }
        }
        
        internal static string LogicElementNameAlreadyUsed {
            get {
                return ResourceManager.GetString("LogicElementNameAlreadyUsed", resourceCulture);
            }
        }
        
        internal static string LogicElementsCount {
            get {
                return ResourceManager.GetString("LogicElementsCount", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_actAddLogicElement_Execute_Для_добавления_логических_элемнтов_перейдите_в_схему_логики_ {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_actAddLogicElement_Execute_Для_добавления_логических_элемнтов_перейдит" +
                        "е_в_схему_логики_", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_actAddLogicElement_Execute_Добавление_логического_элемента {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_actAddLogicElement_Execute_Добавление_логического_элемента", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_actRemoveSelectedElements_Execute_Confirm {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_actRemoveSelectedElements_Execute_Confirm", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_actRemoveSelectedElements_Execute_Title {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_actRemoveSelectedElements_Execute_Title", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_ChangeBelonging_Изменение_принадлежности_элемента {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeBelonging_Изменение_принадлежности_элемента", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_ChangeChRomDeadLevels_Изменение_списка_мертвых_ступеней {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeChRomDeadLevels_Изменение_списка_мертвых_ступеней", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_ChangeChRomNMax_Изменение_максимальной_ступени_счетчика_ступеней {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeChRomNMax_Изменение_максимальной_ступени_счетчика_ступеней", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_ChangeChRomNMin_Изменение_минимальной_ступени_счетчика_ступеней {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeChRomNMin_Изменение_минимальной_ступени_счетчика_ступеней", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_ChangeChRomNStart_Изменение_начальной_ступени_счетчика_ступеней {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeChRomNStart_Изменение_начальной_ступени_счетчика_ступеней", resourceCulture);
            }
        }
        
        internal static string LogicElementsEditor2_ChangeDTLogicElementType_Изменение_типа_логического_элемента {
            get {
                return ResourceManager.GetString("LogicElementsEditor2_ChangeDTLogicElementType_Изменение_типа_логического_элемента", resourceCulture);
            }
        }
    }
}
