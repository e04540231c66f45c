namespace Melrevio.ARMForms.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melrevio.ARMForms.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Выполняется чтение структуры устройства... .
        /// </summary>
        public static string Access61850Form_button1_Click_Выполняется_чтение_структуры_устройства___ {
            get {
                return ResourceManager.GetString("Access61850Form_button1_Click_Выполняется_чтение_структуры_устройства___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доступ к терминалу &apos;{0}&apos; по протоколу IEC61850.
        /// </summary>
        public static string Access61850Form_InitializeConfig_Доступ_к_терминалу__0__по_протоколу_IEC61850 {
            get {
                return ResourceManager.GetString("Access61850Form_InitializeConfig_Доступ_к_терминалу__0__по_протоколу_IEC61850", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доступ запрещен для данного пользователя..
        /// </summary>
        public static string AccessDeniedError {
            get {
                return ResourceManager.GetString("AccessDeniedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Право с таким именем уже существует..
        /// </summary>
        public static string AccessRightForm_RightNameAlreadyExists {
            get {
                return ResourceManager.GetString("AccessRightForm_RightNameAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите имя..
        /// </summary>
        public static string AccessRightForm_RightNameIsNotSet {
            get {
                return ResourceManager.GetString("AccessRightForm_RightNameIsNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя не может начинаться с зарезервированного префикса &apos;g_&apos;, &apos;func_&apos;..
        /// </summary>
        public static string ACLBufferDialog_buttonOK_Click_Имя_не_может_начинаться_с_зарезервированного_префикса_g_func__ {
            get {
                return ResourceManager.GetString("ACLBufferDialog_buttonOK_Click_Имя_не_может_начинаться_с_зарезервированного_префикса_g_func__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение.
        /// </summary>
        public static string ACLBufferForm_ACLBufferForm_FormClosing_Сохранение {
            get {
                return ResourceManager.GetString("ACLBufferForm_ACLBufferForm_FormClosing_Сохранение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить изменения?.
        /// </summary>
        public static string ACLBufferForm_ACLBufferForm_FormClosing_Сохранить_изменения_ {
            get {
                return ResourceManager.GetString("ACLBufferForm_ACLBufferForm_FormClosing_Сохранить_изменения_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения команды: {0}.
        /// </summary>
        public static string ACLBufferForm_ACLBufferForm_Ошибка_выполнения_команды__0_ {
            get {
                return ResourceManager.GetString("ACLBufferForm_ACLBufferForm_Ошибка_выполнения_команды__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи команды: &lt;{0}&gt;. Окно будет закрыто. Повторите попытку позже..
        /// </summary>
        public static string ACLBufferForm_ACLBufferForm_Ошибка_записи_команды__0___Окно_будет_закрыто__Повторите_попытку_позже_ {
            get {
                return ResourceManager.GetString("ACLBufferForm_ACLBufferForm_Ошибка_записи_команды__0___Окно_будет_закрыто__Повторите_попытку_позже_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа с таким именем уже существует.
        /// </summary>
        public static string ACLBufferForm_addNewGroupToolStripMenuItem_Click_Группа_с_таким_именем_уже_существует {
            get {
                return ResourceManager.GetString("ACLBufferForm_addNewGroupToolStripMenuItem_Click_Группа_с_таким_именем_уже_существует", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь с таким именем уже существует.
        /// </summary>
        public static string ACLBufferForm_addNewUserToolStripMenuItem_Click_Пользователь_с_таким_именем_уже_существует {
            get {
                return ResourceManager.GetString("ACLBufferForm_addNewUserToolStripMenuItem_Click_Пользователь_с_таким_именем_уже_существует", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По крайней мере одному пользователю должен быть установлен признак администратора!.
        /// </summary>
        public static string ACLBufferForm_AtLeastOneAdminIsRequired {
            get {
                return ResourceManager.GetString("ACLBufferForm_AtLeastOneAdminIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить группу &apos;{0}&apos;?.
        /// </summary>
        public static string ACLBufferForm_deleteGroupToolStripMenuItem_Click_Вы_действительно_хотите_удалить_группу___0__ {
            get {
                return ResourceManager.GetString("ACLBufferForm_deleteGroupToolStripMenuItem_Click_Вы_действительно_хотите_удалить_группу___0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление группы.
        /// </summary>
        public static string ACLBufferForm_deleteGroupToolStripMenuItem_Click_Удаление_группы {
            get {
                return ResourceManager.GetString("ACLBufferForm_deleteGroupToolStripMenuItem_Click_Удаление_группы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить пользователя &apos;{0}&apos;?.
        /// </summary>
        public static string ACLBufferForm_deleteUserToolStripMenuItem_Click_Вы_действительно_хотите_удалить_пользователя___0__ {
            get {
                return ResourceManager.GetString("ACLBufferForm_deleteUserToolStripMenuItem_Click_Вы_действительно_хотите_удалить_пользователя___0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление пользователя.
        /// </summary>
        public static string ACLBufferForm_deleteUserToolStripMenuItem_Click_Удаление_пользователя {
            get {
                return ResourceManager.GetString("ACLBufferForm_deleteUserToolStripMenuItem_Click_Удаление_пользователя", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление прав доступа выполнено администратором.
        /// </summary>
        public static string ACLBufferForm_DeletingRigthsByAdmin {
            get {
                return ResourceManager.GetString("ACLBufferForm_DeletingRigthsByAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транзакция не выполнена. Окно будет закрыто..
        /// </summary>
        public static string ACLBufferForm_ExecuteTransaction_Транзакция_не_выполнена__Окно_будет_закрыто_ {
            get {
                return ResourceManager.GetString("ACLBufferForm_ExecuteTransaction_Транзакция_не_выполнена__Окно_будет_закрыто_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требуется восстановить параметры осциллографирования. Возможно последнее вычисление коэффициентов проведено с ошибкой!.
        /// </summary>
        public static string ADCServiceForm_ADCServiceForm_FormClosing_Требуется_восстановить_параметры_осциллографирования__Возможно_последнее_вычисление_коэффициентов_проведено_с_ошибкой_ {
            get {
                return ResourceManager.GetString("ADCServiceForm_ADCServiceForm_FormClosing_Требуется_восстановить_параметры_осциллографирования__Возможно_последнее_вычисление_коэффициентов_проведено_с_ошибкой_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидание окончания расчетов....
        /// </summary>
        public static string ADCServiceForm_toolStripButton1_Click_1 {
            get {
                return ResourceManager.GetString("ADCServiceForm_toolStripButton1_Click_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидание завершения записи коэффициентов и смены режима терминала....
        /// </summary>
        public static string ADCServiceForm_toolStripButton1_Click_2 {
            get {
                return ResourceManager.GetString("ADCServiceForm_toolStripButton1_Click_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициенты АЦП.
        /// </summary>
        public static string ADCServiceForm_toolStripButtonWriteCoeffs_Click_Coefficients_of_ADC {
            get {
                return ResourceManager.GetString("ADCServiceForm_toolStripButtonWriteCoeffs_Click_Coefficients_of_ADC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматическое сохранение коэффициентов в файле.
        /// </summary>
        public static string ADCServiceForm_toolStripButtonWriteCoeffs_Click_Автоматическое_сохранение_коэффициентов_в_файле {
            get {
                return ResourceManager.GetString("ADCServiceForm_toolStripButtonWriteCoeffs_Click_Автоматическое_сохранение_коэффициентов_в_файле", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда сброса таймера отправлена..
        /// </summary>
        public static string ADCServiceFormNew_CommandResetTimerSent {
            get {
                return ResourceManager.GetString("ADCServiceFormNew_CommandResetTimerSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Занято {0}.
        /// </summary>
        public static string ADCServiceFormNew_Handle_Busy {
            get {
                return ResourceManager.GetString("ADCServiceFormNew_Handle_Busy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция завершилась неудачно. {0}.
        /// </summary>
        public static string ADCServiceFormNew_Handle_OperationFailed {
            get {
                return ResourceManager.GetString("ADCServiceFormNew_Handle_OperationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ({0}) {1}:{2}.
        /// </summary>
        public static string ADCServiceFormNew_Status {
            get {
                return ResourceManager.GetString("ADCServiceFormNew_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда состояния отправлена [{0}]..
        /// </summary>
        public static string ADCServiceFormNew_StatusRequestSent {
            get {
                return ResourceManager.GetString("ADCServiceFormNew_StatusRequestSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректные входные данные. Коэффициент должен быть больше 0..
        /// </summary>
        public static string ADCServiceFormNew_ValidationErr {
            get {
                return ResourceManager.GetString("ADCServiceFormNew_ValidationErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требуется восстановить параметры осциллографирования. Возможно последнее вычисление коэффициентов проведено с ошибокой!.
        /// </summary>
        public static string ADCServiceFormNewFormClosingUnsaved {
            get {
                return ResourceManager.GetString("ADCServiceFormNewFormClosingUnsaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение напряжения должно быть характеристическим, положительным, кратным длине стека..
        /// </summary>
        public static string ADCSettingUC_dataGridViewADC_CellValidating_Err {
            get {
                return ResourceManager.GetString("ADCSettingUC_dataGridViewADC_CellValidating_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на АРМ релейщика - Коэффициенты АЦП.
        /// </summary>
        public static string ADCSettingUC_dataGridViewADC_CellValidating_АРМ_релейщика__Коэффициенты_АЦП_ {
            get {
                return ResourceManager.GetString("ADCSettingUC_dataGridViewADC_CellValidating_АРМ_релейщика__Коэффициенты_АЦП_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка. Значение характеристического переменного тока не может быть равно 0..
        /// </summary>
        public static string ADCSettingUC_SetChannellValue_Err {
            get {
                return ResourceManager.GetString("ADCSettingUC_SetChannellValue_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка. Нельзя выставить соотношение переменного напряжения не кратное степени длины стека..
        /// </summary>
        public static string ADCSettingUC_SetChannellValue_Err2 {
            get {
                return ResourceManager.GetString("ADCSettingUC_SetChannellValue_Err2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все коэффициэнты должны входить в допустимый диапазон: ({0} ... {1})..
        /// </summary>
        public static string ADCSettingUC_ValidateCoefValues_Все_коэффициэнты_должны_входить_в_допустимый_диапазон__0___1_ {
            get {
                return ResourceManager.GetString("ADCSettingUC_ValidateCoefValues_Все_коэффициэнты_должны_входить_в_допустимый_диапазон__0___1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string ADCSettingUC_ValidateCoefValues_Ошибка {
            get {
                return ResourceManager.GetString("ADCSettingUC_ValidateCoefValues_Ошибка", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddFormImage {
            get {
                object obj = ResourceManager.GetObject("AddFormImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddImage {
            get {
                object obj = ResourceManager.GetObject("AddImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddNodeImage {
            get {
                object obj = ResourceManager.GetObject("AddNodeImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddUserGroupImage {
            get {
                object obj = ResourceManager.GetObject("AddUserGroupImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddUserImage {
            get {
                object obj = ResourceManager.GetObject("AddUserImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аппаратная конфигурация {0} блока.
        /// </summary>
        public static string BlocksHardwareConfigurationView_BlocksHardwareConfigurationView_Аппаратная_конфигурация_блока {
            get {
                return ResourceManager.GetString("BlocksHardwareConfigurationView_BlocksHardwareConfigurationView_Аппаратная_конфигурация_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CalcCoeffImage {
            get {
                object obj = ResourceManager.GetObject("CalcCoeffImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вычисляемые измерения.
        /// </summary>
        public static string CalculatedMeasuresForm_InitializeComponent_Вычисляемые_измерения {
            get {
                return ResourceManager.GetString("CalculatedMeasuresForm_InitializeComponent_Вычисляемые_измерения", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение.
        /// </summary>
        public static string CalculatedMeasuresForm_InitializeComponent_Значение {
            get {
                return ResourceManager.GetString("CalculatedMeasuresForm_InitializeComponent_Значение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string CalculatedMeasuresForm_InitializeComponent_Имя {
            get {
                return ResourceManager.GetString("CalculatedMeasuresForm_InitializeComponent_Имя", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CalcZeroOffsetImage {
            get {
                object obj = ResourceManager.GetObject("CalcZeroOffsetImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя удалить группу, в которую входит текущий пользователь.
        /// </summary>
        public static string CannotDeleteSelfGroup {
            get {
                return ResourceManager.GetString("CannotDeleteSelfGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CheckAll {
            get {
                object obj = ResourceManager.GetObject("CheckAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось восстановить.
        /// </summary>
        public static string ConfigRestoreFailed {
            get {
                return ResourceManager.GetString("ConfigRestoreFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать....
        /// </summary>
        public static string ConfigUpdaterControl_Initialize_SelectButtonText {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Initialize_SelectButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный формат файла..
        /// </summary>
        public static string ConfigUpdaterControl_InvalidFileStructure {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_InvalidFileStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В версии прошивки должен быть заполнен только номер ПО. Для полного обновления выберите файл .zip, .5CFDU или .fwz.
        /// </summary>
        public static string ConfigUpdaterControl_NotUpdateOldVersion {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_NotUpdateOldVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В архиве отсутствует файл {0}!.
        /// </summary>
        public static string ConfigUpdaterControl_ThereNoFileInArchive {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_ThereNoFileInArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл &apos;..\TerminalModels\defCFG&apos; версии {0} является неактуальным. Проверьте, что версии файлов terminals.dll, TermionalModels.dll и файлов конфигурации совпадают..
        /// </summary>
        public static string ConfigUpdaterControl_Validate_1 {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версии файлов конфигурации не совпадают.. Продолжить?.
        /// </summary>
        public static string ConfigUpdaterControl_Validate_DefferentVersionsCfgAndCore {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_DefferentVersionsCfgAndCore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер версии в файле «shlib_lib.lzg»: {0}, ожидалось: {1}.
        /// </summary>
        public static string ConfigUpdaterControl_Validate_WrongLzgVer {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_WrongLzgVer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версии файлов конфигурации не совпадают.
        /// </summary>
        public static string ConfigUpdaterControl_Validate_Версии_файлов_конфигурации_не_совпадают_ {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_Версии_файлов_конфигурации_не_совпадают_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбран файл {0}.
        /// </summary>
        public static string ConfigUpdaterControl_Validate_Не_выбран_файл__0__ {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_Не_выбран_файл__0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует файл shlib_lib.lzg в прошивке.
        /// </summary>
        public static string ConfigUpdaterControl_Validate_Отсутствует_файл_ShLib_lzg_в_прошивке_ {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_Отсутствует_файл_ShLib_lzg_в_прошивке_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл &apos;{0}&apos; не существует. Укажите правильное мсторасположение..
        /// </summary>
        public static string ConfigUpdaterControl_Validate_Файл__0__не_существует__Укажите_правильное_месторасположение_ {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_Файл__0__не_существует__Укажите_правильное_месторасположение_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы логики различаются..
        /// </summary>
        public static string ConfigUpdaterControl_Validate_Файлы_логики_различаются_ {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_Validate_Файлы_логики_различаются_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка номеров версий нового ПО во время загрузки...
        /// </summary>
        public static string ConfigUpdaterControl_ValidateNewFirmware {
            get {
                return ResourceManager.GetString("ConfigUpdaterControl_ValidateNewFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DeleteImage {
            get {
                object obj = ResourceManager.GetObject("DeleteImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DelFormImage {
            get {
                object obj = ResourceManager.GetObject("DelFormImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DelMenuImage {
            get {
                object obj = ResourceManager.GetObject("DelMenuImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DelNodeImage {
            get {
                object obj = ResourceManager.GetObject("DelNodeImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DelUserGroupImage {
            get {
                object obj = ResourceManager.GetObject("DelUserGroupImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DelUserImage {
            get {
                object obj = ResourceManager.GetObject("DelUserImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string DiagnosticBlocksForm2_UpdateSelected_Error {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_UpdateSelected_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке обновления аппаратной конфигурации:.
        /// </summary>
        public static string DiagnosticBlocksForm2_UpdateSelected_ErrorPanelTitle {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_UpdateSelected_ErrorPanelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код назначения блока не задан.
        /// </summary>
        public static string DiagnosticBlocksForm2_UpdateSelected_FunctionalityCodeNotSet {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_UpdateSelected_FunctionalityCodeNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание.
        /// </summary>
        public static string DiagnosticBlocksForm2_UpdateSelected_Inf {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_UpdateSelected_Inf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждения.
        /// </summary>
        public static string DiagnosticBlocksForm2_UpdateSelected_Warning {
            get {
                return ResourceManager.GetString("DiagnosticBlocksForm2_UpdateSelected_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неисправен.
        /// </summary>
        public static string DiagnosticLegendPanel_StateFaulty {
            get {
                return ResourceManager.GetString("DiagnosticLegendPanel_StateFaulty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исправен.
        /// </summary>
        public static string DiagnosticLegendPanel_StateServiceable {
            get {
                return ResourceManager.GetString("DiagnosticLegendPanel_StateServiceable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap EditImage {
            get {
                object obj = ResourceManager.GetObject("EditImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.Out.
        /// </summary>
        public static string Melrevio_ARM_Out {
            get {
                return ResourceManager.GetString("Melrevio_ARM_Out", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбран ни один канал, для которого расчитываются коэффициенты..
        /// </summary>
        public static string ErrorNoSelectedChannels {
            get {
                return ResourceManager.GetString("ErrorNoSelectedChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы скопированы, для загрузки конфигурации перезагрузите сервер..
        /// </summary>
        public static string FileCopiedRestartTerminal {
            get {
                return ResourceManager.GetString("FileCopiedRestartTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить все файлы из списка файлов осциллограмм в список файлов для выгрузки из терминала..
        /// </summary>
        public static string FilesToSendTerminalFilterFormOscillAdd {
            get {
                return ResourceManager.GetString("FilesToSendTerminalFilterFormOscillAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterEventsOptionImage {
            get {
                object obj = ResourceManager.GetObject("FilterEventsOptionImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FormImage {
            get {
                object obj = ResourceManager.GetObject("FormImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при запросе на сервер.
        /// </summary>
        public static string HandleErrorMSG {
            get {
                return ResourceManager.GetString("HandleErrorMSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при записи: показания расчетов пришли, обновите параметры, доступные по данному переключателю {0} вручную..
        /// </summary>
        public static string HandleWriteErrorMsg {
            get {
                return ResourceManager.GetString("HandleWriteErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В названии файла недопустимы русские символы, а так же, имя директории не может состоять только из точек..
        /// </summary>
        public static string IncorrectSymbolsInFilePath {
            get {
                return ResourceManager.GetString("IncorrectSymbolsInFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверная комбинация имени пользователя и пароля!.
        /// </summary>
        public static string InvalidCombinationLoginPassword {
            get {
                return ResourceManager.GetString("InvalidCombinationLoginPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LED.
        /// </summary>
        public static string LED {
            get {
                return ResourceManager.GetString("LED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap load {
            get {
                object obj = ResourceManager.GetObject("load", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно состоять из 12 символов в HEX-формате!.
        /// </summary>
        public static string NetworkBlockView_textBoxMacAdress_Validating_Значение_должно_состоять_из_12_символов_в_HEX_формате {
            get {
                return ResourceManager.GetString("NetworkBlockView_textBoxMacAdress_Validating_Значение_должно_состоять_из_12_символов_в_HEX_формате", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное значение.
        /// </summary>
        public static string NetworkBlockView_textBoxMacAdress_Validating_Неверное_значение {
            get {
                return ResourceManager.GetString("NetworkBlockView_textBoxMacAdress_Validating_Неверное_значение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клиент.
        /// </summary>
        public static string NetworkDiagnosticForm_Client {
            get {
                return ResourceManager.GetString("NetworkDiagnosticForm_Client", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие.
        /// </summary>
        public static string NetworkDiagnosticForm_Common {
            get {
                return ResourceManager.GetString("NetworkDiagnosticForm_Common", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при конвертации данных.
        /// </summary>
        public static string NetworkDiagnosticForm_HandleError {
            get {
                return ResourceManager.GetString("NetworkDiagnosticForm_HandleError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при конвертации данных: {0} на блоке № {1} - {2}.
        /// </summary>
        public static string NetworkDiagnosticFormConvertErrorMessage {
            get {
                return ResourceManager.GetString("NetworkDiagnosticFormConvertErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewFileImage {
            get {
                object obj = ResourceManager.GetObject("NewFileImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewMenuImage {
            get {
                object obj = ResourceManager.GetObject("NewMenuImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NextEvents {
            get {
                object obj = ResourceManager.GetObject("NextEvents", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NextEvents16 {
            get {
                object obj = ResourceManager.GetObject("NextEvents16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NodeImage {
            get {
                object obj = ResourceManager.GetObject("NodeImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите не пустой пароль!.
        /// </summary>
        public static string PasswordCannotBeEmpty {
            get {
                return ResourceManager.GetString("PasswordCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимая длина пароля. Пароль должен содержать не менее 6 символов..
        /// </summary>
        internal static string PasswordLengthError {
            get {
                return ResourceManager.GetString("PasswordLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль должен содержать хотя бы одну цифру!.
        /// </summary>
        public static string PasswordMustContainsDigits {
            get {
                return ResourceManager.GetString("PasswordMustContainsDigits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PreviousEvents {
            get {
                object obj = ResourceManager.GetObject("PreviousEvents", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PreviousEvents16 {
            get {
                object obj = ResourceManager.GetObject("PreviousEvents16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PrimaryValuesImage {
            get {
                object obj = ResourceManager.GetObject("PrimaryValuesImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Printer {
            get {
                object obj = ResourceManager.GetObject("Printer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приемные цепи.
        /// </summary>
        public static string RecCircMeasForm2_RecCircMeasForm2_Приемные_цепи {
            get {
                return ResourceManager.GetString("RecCircMeasForm2_RecCircMeasForm2_Приемные_цепи", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RefreshImage {
            get {
                object obj = ResourceManager.GetObject("RefreshImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на № группы.
        /// </summary>
        public static string RegFilterForm2_GroupNo {
            get {
                return ResourceManager.GetString("RegFilterForm2_GroupNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистратор событий.
        /// </summary>
        public static string RegistratorForm2_RegistratorForm2_Регистратор_событий {
            get {
                return ResourceManager.GetString("RegistratorForm2_RegistratorForm2_Регистратор_событий", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка файла на сервере.
        /// </summary>
        public static string RegistratorForm2_toolStripButtonRefresh_Click_ProcessingRegistratorOnServer {
            get {
                return ResourceManager.GetString("RegistratorForm2_toolStripButtonRefresh_Click_ProcessingRegistratorOnServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RegReportImage {
            get {
                object obj = ResourceManager.GetObject("RegReportImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RegsSaveImage {
            get {
                object obj = ResourceManager.GetObject("RegsSaveImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по ОМП от {0}.txt.
        /// </summary>
        public static string ReportMcfForm_toolStripButtonSave_Click_Отчет_по_ОМП_от__0__txt {
            get {
                return ResourceManager.GetString("ReportMcfForm_toolStripButtonSave_Click_Отчет_по_ОМП_от__0__txt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResetADCParams {
            get {
                object obj = ResourceManager.GetObject("ResetADCParams", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение файла конфигурации завершилось успешно.
        /// </summary>
        public static string RestoreConfCopyComplete {
            get {
                return ResourceManager.GetString("RestoreConfCopyComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SaveCoeffADC {
            get {
                object obj = ResourceManager.GetObject("SaveCoeffADC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка уставок.
        /// </summary>
        public static string SliceForm2_SetSlice {
            get {
                return ResourceManager.GetString("SliceForm2_SetSlice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap StartAutoEmulImage {
            get {
                object obj = ResourceManager.GetObject("StartAutoEmulImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выключен.
        /// </summary>
        public static string StateOff {
            get {
                return ResourceManager.GetString("StateOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включен.
        /// </summary>
        public static string StateOn {
            get {
                return ResourceManager.GetString("StateOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string StatePanelCommonsForm_InitializeConfig_Error {
            get {
                return ResourceManager.GetString("StatePanelCommonsForm_InitializeConfig_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общее состояние.
        /// </summary>
        public static string StatePanelCommonsForm_StatePanelCommonsForm_General_status {
            get {
                return ResourceManager.GetString("StatePanelCommonsForm_StatePanelCommonsForm_General_status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap StopAutoEmulImage {
            get {
                object obj = ResourceManager.GetObject("StopAutoEmulImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SwitchAutoReport {
            get {
                object obj = ResourceManager.GetObject("SwitchAutoReport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция успешно завершена.
        /// </summary>
        public static string SwitchRegForm_Handle_Succ {
            get {
                return ResourceManager.GetString("SwitchRegForm_Handle_Succ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при обработке ответа: {0}.
        /// </summary>
        public static string SwitchRegForm_HandleError {
            get {
                return ResourceManager.GetString("SwitchRegForm_HandleError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим теста.
        /// </summary>
        public static string SwitchRegForm_toolStripMenuItemLastTestModeReport_Click_TestMode {
            get {
                return ResourceManager.GetString("SwitchRegForm_toolStripMenuItemLastTestModeReport_Click_TestMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения последнего отчета теста.
        /// </summary>
        public static string SwitchRegForm_toolStripMenuItemLastTestModeReport_Click_TestModeReport {
            get {
                return ResourceManager.GetString("SwitchRegForm_toolStripMenuItemLastTestModeReport_Click_TestModeReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SwitchResetImage {
            get {
                object obj = ResourceManager.GetObject("SwitchResetImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтверждение удаления файла.
        /// </summary>
        public static string TerminalDocuments_buttonDelete_Click_DeleteConfirmation {
            get {
                return ResourceManager.GetString("TerminalDocuments_buttonDelete_Click_DeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недостаточно места для загрузки файла.
        /// </summary>
        public static string TerminalDocuments_buttonUpload_Click_NoFreeSpace {
            get {
                return ResourceManager.GetString("TerminalDocuments_buttonUpload_Click_NoFreeSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Такой файл уже существует. Вы хотите заменить?.
        /// </summary>
        public static string TerminalDocuments_FileAlreadyExistDoYouWantReplace {
            get {
                return ResourceManager.GetString("TerminalDocuments_FileAlreadyExistDoYouWantReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на кб.
        /// </summary>
        public static string TerminalDocuments_Handle__кб {
            get {
                return ResourceManager.GetString("TerminalDocuments_Handle__кб", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего: {0} кб.
        /// </summary>
        public static string TerminalDocuments_Handle_AllSpace {
            get {
                return ResourceManager.GetString("TerminalDocuments_Handle_AllSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свободно: {0} кб.
        /// </summary>
        public static string TerminalDocuments_Handle_FreeSpace {
            get {
                return ResourceManager.GetString("TerminalDocuments_Handle_FreeSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Занято: {0} кб.
        /// </summary>
        public static string TerminalDocuments_Handle_OccupiedSpace {
            get {
                return ResourceManager.GetString("TerminalDocuments_Handle_OccupiedSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл успешно сохранен.&lt;br&gt;.
        /// </summary>
        public static string TerminalDocuments_Handle_Файл_успешно_сохранен__ {
            get {
                return ResourceManager.GetString("TerminalDocuments_Handle_Файл_успешно_сохранен__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы изготовителя.
        /// </summary>
        public static string TerminalDocuments_TerminalDocuments_FactoryDocs {
            get {
                return ResourceManager.GetString("TerminalDocuments_TerminalDocuments_FactoryDocs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользовательские файлы.
        /// </summary>
        public static string TerminalDocuments_TerminalDocuments_UserDocs {
            get {
                return ResourceManager.GetString("TerminalDocuments_TerminalDocuments_UserDocs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы по терминалу .
        /// </summary>
        public static string TerminalFilesView_LoadTerminal_Файлы_по_терминалу_ {
            get {
                return ResourceManager.GetString("TerminalFilesView_LoadTerminal_Файлы_по_терминалу_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не найден.
        /// </summary>
        public static string TerminalFilesView_OpenSelectedFile_Файл_не_найден {
            get {
                return ResourceManager.GetString("TerminalFilesView_OpenSelectedFile_Файл_не_найден", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь не найден.
        /// </summary>
        public static string TerminalFilesView_OpenSelectedFileFolder_Путь_не_найден {
            get {
                return ResourceManager.GetString("TerminalFilesView_OpenSelectedFileFolder_Путь_не_найден", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата.
        /// </summary>
        public static string TerminalFilesView_Date {
            get {
                return ResourceManager.GetString("TerminalFilesView_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл.
        /// </summary>
        public static string TerminalFilesView_File {
            get {
                return ResourceManager.GetString("TerminalFilesView_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть.
        /// </summary>
        public static string TerminalFilesView_Open {
            get {
                return ResourceManager.GetString("TerminalFilesView_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть папку.
        /// </summary>
        public static string TerminalFilesView_OpenFolder {
            get {
                return ResourceManager.GetString("TerminalFilesView_OpenFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновить.
        /// </summary>
        public static string TerminalFilesView_Refresh {
            get {
                return ResourceManager.GetString("TerminalFilesView_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер.
        /// </summary>
        public static string TerminalFilesView_Size {
            get {
                return ResourceManager.GetString("TerminalFilesView_Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите хотя бы один терминал.
        /// </summary>
        public static string TerminalFilterForm_buttonOK_Click_Выберите_хотя_бы_один_терминал_ {
            get {
                return ResourceManager.GetString("TerminalFilterForm_buttonOK_Click_Выберите_хотя_бы_один_терминал_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы конфигурации не совпадают или устарели.
        /// </summary>
        public static string TerminalSoftwareUpdater_ButtonOnClick_configuration_files_identity_error {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ButtonOnClick_configuration_files_identity_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный файл LZG, скорее всего, является &quot;смешанным&quot;: версия “LZG”.
        /// </summary>
        public static string TerminalSoftwareUpdater_buttonSelectCore_Click_Version_LZG {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_buttonSelectCore_Click_Version_LZG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер версии в файле «shlib_lib.lzg»: {0}, ожидалось: {1} или выше.
        /// </summary>
        public static string TerminalSoftwareUpdater_buttonSelectCore_Click_WrongLZGVer {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_buttonSelectCore_Click_WrongLZGVer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка файлов конфигурации на предмет поиска расхождений....
        /// </summary>
        public static string TerminalSoftwareUpdater_configuration_files_check {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_configuration_files_check", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не выполнена.&lt;br&gt;Сброс не выполнялся..
        /// </summary>
        public static string TerminalSoftwareUpdater_ErrorMsgCode1 {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ErrorMsgCode1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не выполнена.&lt;br&gt;Таймаут ожидания выполнения сброса истек..
        /// </summary>
        public static string TerminalSoftwareUpdater_ErrorMsgCode2 {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ErrorMsgCode2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не выполнена.&lt;br&gt;В результате сброса чтение памяти вернуло ошибку..
        /// </summary>
        public static string TerminalSoftwareUpdater_ErrorMsgCode3 {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ErrorMsgCode3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не выполнена. В результате сброса ожидался запуск терминала, а после сброса терминал остался в режиме диагностики..
        /// </summary>
        public static string TerminalSoftwareUpdater_ErrorMsgCode4 {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ErrorMsgCode4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не выполнена.&lt;br&gt;После сброса терминал запустился, но считывание версий ПО из дополнительных модулей вернуло ошибку..
        /// </summary>
        public static string TerminalSoftwareUpdater_ErrorMsgCode5 {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ErrorMsgCode5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не выполнена.&lt;br&gt;После перезапуска терминала версия ПО дополнительных модулей не совпала с оригинальной. Обновление не выполнено..
        /// </summary>
        public static string TerminalSoftwareUpdater_ErrorMsgCode6 {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ErrorMsgCode6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не выполнена.&lt;br&gt;Произошла неизвестная ошибка..
        /// </summary>
        public static string TerminalSoftwareUpdater_ErrorMsgCode7 {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_ErrorMsgCode7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не найден.
        /// </summary>
        public static string TerminalSoftwareUpdater_FileNotFound {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при подготовке к обновлению терминала..
        /// </summary>
        public static string TerminalSoftwareUpdater_HandleErrorMsg {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_HandleErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать....
        /// </summary>
        public static string TerminalSoftwareUpdater_SelectFile {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_SelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка версий ПО и файла.
        /// </summary>
        public static string TerminalSoftwareUpdater_software_file_check {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_software_file_check", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Терминал.
        /// </summary>
        public static string TerminalSoftwareUpdater_Terminal {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_Terminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В архиве отсутствует файл «iec61850.ini»!.
        /// </summary>
        public static string TerminalSoftwareUpdater_There_is_no_file_iec61850_in_archive {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_There_is_no_file_iec61850_in_archive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В архиве отсутствует файл «LogicCalc_Flex.lzg»!.
        /// </summary>
        public static string TerminalSoftwareUpdater_There_is_no_logic_file_flex_in_archive {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_There_is_no_logic_file_flex_in_archive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В архиве отсутствует файл «LogicCalc.lzg»!.
        /// </summary>
        public static string TerminalSoftwareUpdater_There_is_no_logic_file_in_archive {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_There_is_no_logic_file_in_archive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В архиве отсутствует файл «LogicCalc.schem»!.
        /// </summary>
        public static string TerminalSoftwareUpdater_There_is_no_logic_file_schema_in_archive {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_There_is_no_logic_file_schema_in_archive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версии не совпадают.
        /// </summary>
        public static string TerminalSoftwareUpdater_VersionsArchivesDiffer {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_VersionsArchivesDiffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось сохранить файлы из-за ошибок доступа к файловой системе.&lt;br&gt;Операция не выполнена.&lt;br&gt;Проверьте состояние файловой системы, перезагрузите устройство и повторите операцию..
        /// </summary>
        public static string TerminalSoftwareUpdater_WriteFiles_Error {
            get {
                return ResourceManager.GetString("TerminalSoftwareUpdater_WriteFiles_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TestParamsImage {
            get {
                object obj = ResourceManager.GetObject("TestParamsImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ....
        /// </summary>
        public static string ThreeDots {
            get {
                return ResourceManager.GetString("ThreeDots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UnCheckAll {
            get {
                object obj = ResourceManager.GetObject("UnCheckAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UnVisible {
            get {
                object obj = ResourceManager.GetObject("UnVisible", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при добавлении группы.
        /// </summary>
        public static string UserAdminForm_ErrorAddingGroup {
            get {
                return ResourceManager.GetString("UserAdminForm_ErrorAddingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при добавлении пользователя.
        /// </summary>
        public static string UserAdminForm_ErrorAddingUser {
            get {
                return ResourceManager.GetString("UserAdminForm_ErrorAddingUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при редактировании группы.
        /// </summary>
        public static string UserAdminForm_ErrorChangingGroup {
            get {
                return ResourceManager.GetString("UserAdminForm_ErrorChangingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при редактировании пользователя.
        /// </summary>
        public static string UserAdminForm_ErrorChangingUser {
            get {
                return ResourceManager.GetString("UserAdminForm_ErrorChangingUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при удалении пользователя.
        /// </summary>
        public static string UserAdminForm_ErrorDeletingGroup {
            get {
                return ResourceManager.GetString("UserAdminForm_ErrorDeletingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при удалении пользователя.
        /// </summary>
        public static string UserAdminForm_ErrorDeletingUser {
            get {
                return ResourceManager.GetString("UserAdminForm_ErrorDeletingUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать хотя бы одну группу.
        /// </summary>
        public static string UserAdminForm_toolStripMenuItemAddUser_Click_GroupCannotBeEmpty {
            get {
                return ResourceManager.GetString("UserAdminForm_toolStripMenuItemAddUser_Click_GroupCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя удалить самого себя!.
        /// </summary>
        public static string UserAdminForm_toolStripMenuItemDelUser_Click_Нельзя_удалить_самого_себя_ {
            get {
                return ResourceManager.GetString("UserAdminForm_toolStripMenuItemDelUser_Click_Нельзя_удалить_самого_себя_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для объектов {0} и {1} невозможно перейти на старую версию прошивки {2}.
        /// </summary>
        public static string UserCannotUpdateToOlderVersion {
            get {
                return ResourceManager.GetString("UserCannotUpdateToOlderVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UserGroupImage {
            get {
                object obj = ResourceManager.GetObject("UserGroupImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UserImage {
            get {
                object obj = ResourceManager.GetObject("UserImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя не может быть пустым!.
        /// </summary>
        public static string UserNameCannotBeEmpty {
            get {
                return ResourceManager.GetString("UserNameCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку.
        /// </summary>
        public static string UserNameValidSymbols {
            get {
                return ResourceManager.GetString("UserNameValidSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь не добавлен в группу:.
        /// </summary>
        internal static string UserNotAddedToTheGroup {
            get {
                return ResourceManager.GetString("UserNotAddedToTheGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь уже входит в одну из групп.
        /// </summary>
        internal static string UserOnlyOneGroup {
            get {
                return ResourceManager.GetString("UserOnlyOneGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно быть в диапазоне.
        /// </summary>
        public static string ValueMustBeInRange {
            get {
                return ResourceManager.GetString("ValueMustBeInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Visible {
            get {
                object obj = ResourceManager.GetObject("Visible", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на С устранением.
        /// </summary>
        public static string WithFix {
            get {
                return ResourceManager.GetString("WithFix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Без устранения.
        /// </summary>
        public static string WithoutFix {
            get {
                return ResourceManager.GetString("WithoutFix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap WriteCoeffsImage {
            get {
                object obj = ResourceManager.GetObject("WriteCoeffsImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Архивы (zip)|*.zip.
        /// </summary>
        public static string ZipExt {
            get {
                return ResourceManager.GetString("ZipExt", resourceCulture);
            }
        }
    }
}
