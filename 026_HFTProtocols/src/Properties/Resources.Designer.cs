namespace HFTProtocols.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("HFTProtocols.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись уставок группы параметров.
        /// </summary>
        internal static string GroupParamsWriting {
            get {
                return ResourceManager.GetString("GroupParamsWriting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись паролей.
        /// </summary>
        internal static string PasswordsWriting {
            get {
                return ResourceManager.GetString("PasswordsWriting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение событий группы переменного тока (АС).
        /// </summary>
        internal static string ReadingACEvents {
            get {
                return ResourceManager.GetString("ReadingACEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение текущего состояния.
        /// </summary>
        internal static string ReadingCurrentState {
            get {
                return ResourceManager.GetString("ReadingCurrentState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение уставок группы параметров.
        /// </summary>
        internal static string ReadingGroupParameters {
            get {
                return ResourceManager.GetString("ReadingGroupParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение событий группы срабатывания (команды РЗА - отключение).
        /// </summary>
        internal static string ReadingOperationalEvents {
            get {
                return ResourceManager.GetString("ReadingOperationalEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение осциллограммы.
        /// </summary>
        internal static string ReadingOscillogramm {
            get {
                return ResourceManager.GetString("ReadingOscillogramm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение параметров осциллограмм.
        /// </summary>
        internal static string ReadingOscillParams {
            get {
                return ResourceManager.GetString("ReadingOscillParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение паролей.
        /// </summary>
        internal static string ReadingPasswords {
            get {
                return ResourceManager.GetString("ReadingPasswords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение событий группы технологических сообщений.
        /// </summary>
        internal static string ReadingTechnologicalEvents {
            get {
                return ResourceManager.GetString("ReadingTechnologicalEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение события группы предупреждений.
        /// </summary>
        internal static string ReadingWarningEvents {
            get {
                return ResourceManager.GetString("ReadingWarningEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение команд ДУ.
        /// </summary>
        internal static string RemoteControlCommandWriting_ {
            get {
                return ResourceManager.GetString("RemoteControlCommandWriting ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка текущего времени .
        /// </summary>
        internal static string SettingLocalTime_ {
            get {
                return ResourceManager.GetString("SettingLocalTime ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись о объекте.
        /// </summary>
        internal static string TermInfoReading {
            get {
                return ResourceManager.GetString("TermInfoReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись информации о объекте.
        /// </summary>
        internal static string TermInfoWriting {
            get {
                return ResourceManager.GetString("TermInfoWriting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Смена рабочего режима.
        /// </summary>
        internal static string WorkModeChanging {
            get {
                return ResourceManager.GetString("WorkModeChanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при проверке контрольной суммы.
        /// </summary>
        internal static string WriteParamsError {
            get {
                return ResourceManager.GetString("WriteParamsError", resourceCulture);
            }
        }
    }
}
