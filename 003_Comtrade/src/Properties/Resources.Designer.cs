namespace Comtrade.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Comtrade.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсам с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, подобную Массив должен быть длиной в 16 байт..
        /// </summary>
        internal static string Argument_BadArrayLength16 {
            get {
                return ResourceManager.GetString("Argument_BadArrayLength16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Неверное окончание файла ....
        /// </summary>
        internal static string Argument_BadDatFileType {
            get {
                return ResourceManager.GetString("Argument_BadDatFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Количество байт в одном аналоговом канале должно быть равным 2 или 4..
        /// </summary>
        internal static string Argument_InvalidAnalogChannelBytesCount {
            get {
                return ResourceManager.GetString("Argument_InvalidAnalogChannelBytesCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Формат хранения данных должен быть одним из значений перечисления FileType..
        /// </summary>
        internal static string Argument_InvalidDatFileType {
            get {
                return ResourceManager.GetString("Argument_InvalidDatFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Символ фазы должен быть одним из следующих значений Sign.A, Sign.B, Sign.C, Sign.P, Sign.N, Sign.Z. Также могут быть использованы 
        ///устаревшие обозначения Sign.F, Sign.DfDt и Sign.Unknown ..
        /// </summary>
        internal static string Argument_InvalidPsChar {
            get {
                return ResourceManager.GetString("Argument_InvalidPsChar", resourceCulture);
            }
        }

        // Looks up a localized string similar to Загаловок файла уведомлений COMTRADE версии меньше минимально возможной..
        internal static string ArgumentOutOfRange_ComtradeVersionLessThenMin {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_ComtradeVersionLessThenMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Файл заголовка COMTRADE версии свыше возможной указанной в настоящем документе..
        /// </summary>
        internal static string ArgumentOutOfRange_ComtradeVersionMoreThenMax {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_ComtradeVersionMoreThenMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную День не может быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_DaysCannotBeMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_DaysCannotBeMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную День не может быть отрицательным числом..
        /// </summary>
        internal static string ArgumentOutOfRange_DaysCannotBeNegative {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_DaysCannotBeNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Часы не могут быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_HoursCannotBeMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_HoursCannotBeMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Часы не могут быть отрицательным числом..
        /// </summary>
        internal static string ArgumentOutOfRange_HoursCannotBeNegative {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_HoursCannotBeNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Минуты не могут быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_MinutesCannotBeMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_MinutesCannotBeMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Минуты не могут быть отрицательным числом..
        /// </summary>
        internal static string ArgumentOutOfRange_MinutesCannotBeNegative {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_MinutesCannotBeNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Месяц не может быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_MonthCannotBeMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_MonthCannotBeMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Месяц не может быть отрицательным числом..
        /// </summary>
        internal static string ArgumentOutOfRange_MonthCannotBeNegative {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_MonthCannotBeNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Минимально допустимый номер семпла равен нулю. Укажите номер семпла из соответствующего диапазона..
        /// </summary>
        internal static string ArgumentOutOfRange_SampleNumberLessThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_SampleNumberLessThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Номер выборки не может быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_SampleNumberMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_SampleNumberMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Количество различных частот дискретизации в файле .cfg не может быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_SampleRatesCountCannotBeMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_SampleRatesCountCannotBeMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Количество различных частот дискретизации в файле .cfg не может быть отрицательным числом..
        /// </summary>
        internal static string ArgumentOutOfRange_SampleRatesCountCannotBeNegative {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_SampleRatesCountCannotBeNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Секунды не могут быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_SecondsCannotBeMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_SecondsCannotBeMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Секунды не могут быть отрицательным числом..
        /// </summary>
        internal static string ArgumentOutOfRange_SecondsCannotBeNegative {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_SecondsCannotBeNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Год не может быть больше {0}..
        /// </summary>
        internal static string ArgumentOutOfRange_YearCannotBeMoreThen {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_YearCannotBeMoreThen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Год не может быть отрицательным числом..
        /// </summary>
        internal static string ArgumentOutOfRange_YearCannotBeNegative {
            get {
                return ResourceManager.GetString("ArgumentOutOfRange_YearCannotBeNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную deg..
        /// </summary>
        internal static string DegreesUnitShortName {
            get {
                return ResourceManager.GetString("DegreesUnitShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Внутренние данные ComtradeFile указывают, что файл .cfg отсутствует..
        /// </summary>
        internal static string FileNotFound_CfgNotFound {
            get {
                return ResourceManager.GetString("FileNotFound_CfgNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Внутренние данные ComtradeFile указывают, что файл .dat отсутствует..
        /// </summary>
        internal static string FileNotFound_DatNotFound {
            get {
                return ResourceManager.GetString("FileNotFound_DatNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Формат хранения данных должен быть одним из значений перечисления FileType..
        /// </summary>
        internal static string Format_InvalidDatFileType {
            get {
                return ResourceManager.GetString("Format_InvalidDatFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Строка {0} не соответствует формату &apos;hh:mm[(+|-)hh[:mm]]&apos;..
        /// </summary>
        internal static string Format_UnknownLocalOffsetFormat {
            get {
                return ResourceManager.GetString("Format_UnknownLocalOffsetFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Строка {0} не соответствует формату &apos;dd/mm/yyyy,hh:mm:ss.(ssssss|sssssssss)&apos;.
        /// </summary>
        internal static string Format_UnknownTimeOffsetFormat {
            get {
                return ResourceManager.GetString("Format_UnknownTimeOffsetFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Строка {0} не соответствует формату &apos;dd/mm/yyyy,hh:mm:ss.(ssssss|sssssssss)&apos;.
        /// </summary>
        internal static string Format_UnknownTimestampFormat {
            get {
                return ResourceManager.GetString("Format_UnknownTimestampFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Указанный файл не является файлом COMTRADE и не содержит данных в подкаталоге.
        ///Файлы .cfg и .dat или .cff всегда должны находиться в одном каталоге ..
        /// </summary>
        internal static string InvalidOperation_BadFileDirectory {
            get {
                return ResourceManager.GetString("InvalidOperation_BadFileDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Число присутствующих в файле частот дискретизации должно быть равным {0}..
        /// </summary>
        internal static string InvalidOperation_BadNratesCount {
            get {
                return ResourceManager.GetString("InvalidOperation_BadNratesCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Не удалось определить заголовок CFG-файла..
        /// </summary>
        internal static string InvalidOperation_CfgLayoutNotFound {
            get {
                return ResourceManager.GetString("InvalidOperation_CfgLayoutNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Для чтения входных данных необходимо вызвать метод Open..
        /// </summary>
        internal static string InvalidOperation_ComtradeFilesNotOpened {
            get {
                return ResourceManager.GetString("InvalidOperation_ComtradeFilesNotOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную В выделенном блоке cfg можно ожидать найти две или три строки..
        /// </summary>
        internal static string InvalidOperation_ExpectedPartsLength2Or3 {
            get {
                return ResourceManager.GetString("InvalidOperation_ExpectedPartsLength2Or3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Длина полученных частей строки cfg не совпадает с числом, указанным в файле..
        /// </summary>
        internal static string InvalidOperation_InvalidCfgLinePartsLength {
            get {
                return ResourceManager.GetString("InvalidOperation_InvalidCfgLinePartsLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Корректный путь к файлу .dat доступен только в случае существования указанного файла. Указываемый файл .cfg может отсутствовать..
        /// </summary>
        internal static string InvalidOperation_InvalidDatFilePath {
            get {
                return ResourceManager.GetString("InvalidOperation_InvalidDatFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Наблюдается неожиданное число каналов в выборке. В файле .dat приводимое число должно составлять ((60/7)*m + 2)*KDqgTt./60..
        /// </summary>
        internal static string InvalidOperation_InvalidDigitalChannelSampleLength {
            get {
                return ResourceManager.GetString("InvalidOperation_InvalidDigitalChannelSampleLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную У выборки обнаружена неожиданная длина. Ожидаемая длина выборки - {0} байт..
        /// </summary>
        internal static string InvalidOperation_InvalidSampleLength {
            get {
                return ResourceManager.GetString("InvalidOperation_InvalidSampleLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную В массиве отсутствует требуемое число байт..
        ///При попытке зачитывания данных из dat-файла обнаружена выборка длиной {0} байт, однако указанное число байт меньше ожидаемой длины выборки (ожидается {1} байт).. 
        /// </summary>
        internal static string InvalidOperation_InvalidSampleLength2 {
            get {
                return ResourceManager.GetString("InvalidOperation_InvalidSampleLength2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную В массиве отсутствует необходимое число байт..
        /// </summary>
        internal static string InvalidOperation_NotEnoughBytesInSample {
            get {
                return ResourceManager.GetString("InvalidOperation_NotEnoughBytesInSample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Номера последующих выборок отсутствуют..
        /// </summary>
        internal static string InvalidOperation_SampleNumberCannotBeEmpty {
            get {
                return ResourceManager.GetString("InvalidOperation_SampleNumberCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Указанные файлы неизвестны, не являются файлами COMTRADE.
        ///.cff-файл COMTRADE должен начинаться с символов 
        ///CFF;.cfg и .dat файлы COMTRADE должны иметь одноименное имя, отличаться только расширением..
        /// </summary>
        internal static string InvalidOperation_UnknownStartOfCffFile {
            get {
                return ResourceManager.GetString("InvalidOperation_UnknownStartOfCffFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Комплексное значение U (комплексное представлениие при помощи A*(cos(μ) + j*sin(μ)), а также тригонометрическое представление при помощи A(cos(μ + j*sin(μ)) функции синус)..
        /// </summary>
        internal static string Phasor_ToString {
            get {
                return ResourceManager.GetString("Phasor_ToString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную rad..
        /// </summary>
        internal static string RadiansUnitShortName {
            get {
                return ResourceManager.GetString("RadiansUnitShortName", resourceCulture);
            }
        }

        internal static string ArgumentException_InvalidFileName => ResourceManager.GetString("ArgumentException_InvalidFileName", resourceCulture);

        internal static string InvalidOperationCfgEmpty => ResourceManager.GetString("InvalidOperationCfgEmpty", resourceCulture);
    }
}
