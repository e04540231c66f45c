namespace Melrevio.MnemoArt.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melrevio.MnemoArt.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на Добавление элементов из буфера в мнемосхему.
        /// </summary>
        public static string AddingElementsFromBufferToMnemo {
            get {
                return ResourceManager.GetString("AddingElementsFromBufferToMnemo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление элемента в мнемосхему.
        /// </summary>
        public static string AddingElementToMnemoscheme {
            get {
                return ResourceManager.GetString("AddingElementToMnemoscheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить.
        /// </summary>
        public static string AddUserDynamicElementStateFromCurrentCommand_Text {
            get {
                return ResourceManager.GetString("AddUserDynamicElementStateFromCurrentCommand_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить текущее состояние.
        /// </summary>
        public static string AddUserDynamicElementStateFromCurrentCommand_ToolTip {
            get {
                return ResourceManager.GetString("AddUserDynamicElementStateFromCurrentCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Caption {
            get {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение шрифта элемента.
        /// </summary>
        public static string ChangingFontOfElement {
            get {
                return ResourceManager.GetString("ChangingFontOfElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение размеров элемента.
        /// </summary>
        public static string ChangingSizesOfElement {
            get {
                return ResourceManager.GetString("ChangingSizesOfElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение размеров мнемосхемы.
        /// </summary>
        public static string ChangingSizesOfMimic {
            get {
                return ResourceManager.GetString("ChangingSizesOfMimic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При разборе файла возникла ошибка. Файл поврежден.
        /// </summary>
        public static string ElementPropertiesViewModel_FileIsDamaged {
            get {
                return ResourceManager.GetString("ElementPropertiesViewModel_FileIsDamaged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выключатель.
        /// </summary>
        public static string ElementPropertiesViewModel_Title_Выключатель {
            get {
                return ResourceManager.GetString("ElementPropertiesViewModel_Title_Выключатель", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистр.
        /// </summary>
        public static string ElementPropertiesViewModel_Title_Измерение {
            get {
                return ResourceManager.GetString("ElementPropertiesViewModel_Title_Измерение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Размыкатель.
        /// </summary>
        public static string ElementPropertiesViewModel_Title_Размыкатель {
            get {
                return ResourceManager.GetString("ElementPropertiesViewModel_Title_Размыкатель", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент.
        /// </summary>
        public static string ElementPropertiesViewModel_Title_Элемент {
            get {
                return ResourceManager.GetString("ElementPropertiesViewModel_Title_Элемент", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элементы.
        /// </summary>
        public static string ElementPropertiesViewModel_Title_Элементы {
            get {
                return ResourceManager.GetString("ElementPropertiesViewModel_Title_Элементы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группировка элементов в мнемосхеме.
        /// </summary>
        public static string GroupingElementsInMnemoscheme {
            get {
                return ResourceManager.GetString("GroupingElementsInMnemoscheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление в библиотеку.
        /// </summary>
        public static string MnemoSchemeEditor_AddItemToLibrary {
            get {
                return ResourceManager.GetString("MnemoSchemeEditor_AddItemToLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование состояния.
        /// </summary>
        public static string MnemoSchemeEditor_EditState {
            get {
                return ResourceManager.GetString("MnemoSchemeEditor_EditState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мнемосхема.
        /// </summary>
        public static string MnemoSchemeEditor_Mnemo {
            get {
                return ResourceManager.GetString("MnemoSchemeEditor_Mnemo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение состояния.
        /// </summary>
        public static string MnemoSchemeEditor_SaveState {
            get {
                return ResourceManager.GetString("MnemoSchemeEditor_SaveState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить страницу.
        /// </summary>
        public static string MnemoSchemeViewModel_AddPageCommand {
            get {
                return ResourceManager.GetString("MnemoSchemeViewModel_AddPageCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить страницу.
        /// </summary>
        public static string MnemoSchemeViewModel_DeletePageCommand {
            get {
                return ResourceManager.GetString("MnemoSchemeViewModel_DeletePageCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предпросмотр.
        /// </summary>
        public static string MnemoSchemeViewModel_OpenPreviewCommand_PreviewTitle {
            get {
                return ResourceManager.GetString("MnemoSchemeViewModel_OpenPreviewCommand_PreviewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение элементов в мнемосхеме.
        /// </summary>
        public static string MovingElementsAtMnemoscheme {
            get {
                return ResourceManager.GetString("MovingElementsAtMnemoscheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление элемента из мнемосхемы.
        /// </summary>
        public static string RemoveElementFromMnemoscheme {
            get {
                return ResourceManager.GetString("RemoveElementFromMnemoscheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        public static string RemoveUserDynamicElementCurrentStateCommand_Text {
            get {
                return ResourceManager.GetString("RemoveUserDynamicElementCurrentStateCommand_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить текущее состояние.
        /// </summary>
        public static string RemoveUserDynamicElementCurrentStateCommand_ToolTip {
            get {
                return ResourceManager.GetString("RemoveUserDynamicElementCurrentStateCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        public static string SchemeElementPropertiesControl__ {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} - замкнут, {1} - разомкнут.
        /// </summary>
        public static string SchemeElementPropertiesControl___0_замкнут__1_разомкнут {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl___0_замкнут__1_разомкнут", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {1} - замкнут, {0} - разомкнут.
        /// </summary>
        public static string SchemeElementPropertiesControl___1_замкнут__0_разомкнут {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl___1_замкнут__0_разомкнут", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Основное.
        /// </summary>
        public static string SchemeElementPropertiesControl__General {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активация состояния.
        /// </summary>
        public static string SchemeElementPropertiesControl__Активация_состояния {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Активация_состояния", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группировать.
        /// </summary>
        public static string SchemeElementPropertiesControl__Группировать {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Группировать", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие сигнала на элемент .
        /// </summary>
        public static string SchemeElementPropertiesControl__Действие_сигнала_на_элемент_ {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Действие_сигнала_на_элемент_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действия.
        /// </summary>
        public static string SchemeElementPropertiesControl__Действия {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Действия", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить в библиотеку.
        /// </summary>
        public static string SchemeElementPropertiesControl__Добавить_в_библиотеку {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Добавить_в_библиотеку", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить сигнал.
        /// </summary>
        public static string SchemeElementPropertiesControl__Добавить_сигнал {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Добавить_сигнал", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заголовок .
        /// </summary>
        public static string SchemeElementPropertiesControl__Заголовок_ {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Заголовок_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение.
        /// </summary>
        public static string SchemeElementPropertiesControl__Значение {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Значение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистр .
        /// </summary>
        public static string SchemeElementPropertiesControl__Измерение_ {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Измерение_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разгруппировать.
        /// </summary>
        public static string SchemeElementPropertiesControl__Разгруппировать {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Разгруппировать", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать.
        /// </summary>
        public static string SchemeElementPropertiesControl__Редактировать {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Редактировать", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойства.
        /// </summary>
        public static string SchemeElementPropertiesControl__Свойства {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Свойства", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал.
        /// </summary>
        public static string SchemeElementPropertiesControl__Сигнал {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Сигнал", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        public static string SchemeElementPropertiesControl__Сохранить {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Сохранить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Точность (число знаков после запятой) .
        /// </summary>
        public static string SchemeElementPropertiesControl__Точность__число_знаков_после_запятой__ {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Точность__число_знаков_после_запятой__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить сигнал.
        /// </summary>
        public static string SchemeElementPropertiesControl__Удалить_сигнал {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl__Удалить_сигнал", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить редактирование.
        /// </summary>
        public static string SchemeElementPropertiesControl_AllowEdit {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_AllowEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кнопка.
        /// </summary>
        public static string SchemeElementPropertiesControl_Button {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ячейка.
        /// </summary>
        public static string SchemeElementPropertiesControl_CellAddress {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_CellAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диалог.
        /// </summary>
        public static string SchemeElementPropertiesControl_Dialog {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Dialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование элемента.
        /// </summary>
        public static string SchemeElementPropertiesControl_ElementEditing {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_ElementEditing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя элемента.
        /// </summary>
        public static string SchemeElementPropertiesControl_ElementName {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_ElementName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выкл..
        /// </summary>
        public static string SchemeElementPropertiesControl_Esc {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Esc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт.
        /// </summary>
        public static string SchemeElementPropertiesControl_Font {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Font", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Высота.
        /// </summary>
        public static string SchemeElementPropertiesControl_Height {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка изображения.
        /// </summary>
        public static string SchemeElementPropertiesControl_LoadImage {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_LoadImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Измерение.
        /// </summary>
        public static string SchemeElementPropertiesControl_Measure {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Measure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкл..
        /// </summary>
        public static string SchemeElementPropertiesControl_Next {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изображение.
        /// </summary>
        public static string SchemeElementPropertiesControl_Picture {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Picture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Позиция X.
        /// </summary>
        public static string SchemeElementPropertiesControl_PositionX {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_PositionX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Позиция Y.
        /// </summary>
        public static string SchemeElementPropertiesControl_PositionY {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_PositionY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние.
        /// </summary>
        public static string SchemeElementPropertiesControl_State {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ширина.
        /// </summary>
        public static string SchemeElementPropertiesControl_Width {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControl_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление сигнала.
        /// </summary>
        public static string SchemeElementPropertiesControlAddButton {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControlAddButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копировать.
        /// </summary>
        public static string SchemeElementPropertiesControlCopy {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControlCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление сигнала.
        /// </summary>
        public static string SchemeElementPropertiesControlDelButton {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControlDelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить.
        /// </summary>
        public static string SchemeElementPropertiesControlPaste {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControlPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поворот на 135 °.
        /// </summary>
        public static string SchemeElementPropertiesControlRotateLine135 {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControlRotateLine135", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поворот на 45 °.
        /// </summary>
        public static string SchemeElementPropertiesControlRotateLine45 {
            get {
                return ResourceManager.GetString("SchemeElementPropertiesControlRotateLine45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка заголовка в мнемосхеме.
        /// </summary>
        public static string SetCaptionInMnemo {
            get {
                return ResourceManager.GetString("SetCaptionInMnemo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разгруппировка элементов мнемосхемы.
        /// </summary>
        public static string UngroupElementsOfMnemoscheme {
            get {
                return ResourceManager.GetString("UngroupElementsOfMnemoscheme", resourceCulture);
            }
        }
    }
}
