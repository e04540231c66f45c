namespace Melrevio.ConvertToComtrade.Properties {
    using System.Reflection;

    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melrevio.ConvertToComtrade.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурационный файл с описанием входных данных не содержит ни одного файла!.
        /// </summary>
        internal static string CfgFileNull {
            get {
                return ResourceManager.GetString("CfgFileNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество аналоговых каналов во входном файле не соответствует количеству аналоговых каналов в конфигурации Melrevio..
        /// </summary>
        internal static string CountAnalogsWrong {
            get {
                return ResourceManager.GetString("CountAnalogsWrong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество дискретных каналов во входном файле не соответствует количеству дискретных каналов в конфигурации Melrevio..
        /// </summary>
        internal static string CountDigitsWrong {
            get {
                return ResourceManager.GetString("CountDigitsWrong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертирование осцилограммы в формат Comtrade....
        /// </summary>
        internal static string CtrdConvertProgress {
            get {
                return ResourceManager.GetString("CtrdConvertProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при определении коэффициентов по входному файлу:.
        /// </summary>
        internal static string ErrorCalculatingCoefficientsByOscillogram {
            get {
                return ResourceManager.GetString("ErrorCalculatingCoefficientsByOscillogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при конвертировании осцилограммы в формат Comtrade:.
        /// </summary>
        internal static string ErrorConvertingOscillogramToComtrade {
            get {
                return ResourceManager.GetString("ErrorConvertingOscillogramToComtrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при создании файла заголовков!.
        /// </summary>
        internal static string ErrorCreateHdrFile {
            get {
                return ResourceManager.GetString("ErrorCreateHdrFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении файла:.
        /// </summary>
        internal static string ErrorGetConfigVersion {
            get {
                return ResourceManager.GetString("ErrorGetConfigVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось переместить файл в:.
        /// </summary>
        internal static string ErrorMovingFile {
            get {
                return ResourceManager.GetString("ErrorMovingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректное значение разделителя во входном конфигурационном файле..
        /// </summary>
        internal static string InvalidConfigurationSeparatorOscillogramFile {
            get {
                return ResourceManager.GetString("InvalidConfigurationSeparatorOscillogramFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при конвертации в Comtrade:.
        /// </summary>
        internal static string OscillConverter_Convert_Error {
            get {
                return ResourceManager.GetString("OscillConverter_Convert_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл с описанием входных данных пуст!.
        /// </summary>
        internal static string OscillogramFileEmpty {
            get {
                return ResourceManager.GetString("OscillogramFileEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частота дискретизации во входном файле указана неверно или не указана .
        /// </summary>
        internal static string OscillogramFileSamplingIsIncorrectOrEmpty {
            get {
                return ResourceManager.GetString("OscillogramFileSamplingIsIncorrectOrEmpty", resourceCulture);
            }
        }
    }
}
