namespace Melrevio.Registrator.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melrevio.Registrator.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на {0} не найден!.
        /// </summary>
        public static string RegFileNotFound {
            get {
                return ResourceManager.GetString("RegFileNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Reserve.
        /// </summary>
        public static string RegGroup_Reserve {
            get {
                return ResourceManager.GetString("RegGroup_Reserve", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение не должно быть null.
        /// </summary>
        public static string RegistratorHeader_Error {
            get {
                return ResourceManager.GetString("RegistratorHeader_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение больше допустимого.
        /// </summary>
        public static string RegistratorHeader_SizeError {
            get {
                return ResourceManager.GetString("RegistratorHeader_SizeError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер числа слишком мал..
        /// </summary>
        public static string RegistratorHeader_TooSmallSize {
            get {
                return ResourceManager.GetString("RegistratorHeader_TooSmallSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество пользователей не корректно!.
        /// </summary>
        public static string RegistratorHeader_WrongUserCount {
            get {
                return ResourceManager.GetString("RegistratorHeader_WrongUserCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Неисправен.
        /// </summary>
        public static string RegistratorState_Bad {
            get {
                return ResourceManager.GetString("RegistratorState_Bad", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Промежуточное.
        /// </summary>
        public static string RegistratorState_Intermediate {
            get {
                return ResourceManager.GetString("RegistratorState_Intermediate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключен.
        /// </summary>
        public static string RegistratorState_Off {
            get {
                return ResourceManager.GetString("RegistratorState_Off", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Включен.
        /// </summary>
        public static string RegistratorState_On {
            get {
                return ResourceManager.GetString("RegistratorState_On", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Событие №{0} с временной меткой {1} имеет недопустимое значение группы {2} или бита {3} и будет выведено без них..
        /// </summary>
        public static string WarningEventNotPermissible {
            get {
                return ResourceManager.GetString("WarningEventNotPermissible", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл записи имеет не корректную сигнатуру!.
        /// </summary>
        public static string WrongFormatIncorrectSignature {
            get {
                return ResourceManager.GetString("WrongFormatIncorrectSignature", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер файла записи слишком мал!.
        /// </summary>
        public static string WrongFormatSizeFileTooSmall {
            get {
                return ResourceManager.GetString("WrongFormatSizeFileTooSmall", resourceCulture);
            }
        }
    }
}
