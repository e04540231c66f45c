namespace IEC61850.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// The instance is created lazily on first use; if two threads race they build equal
        /// managers and one is thrown away.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// When this is null, lookups use the thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IEC61850.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture потока текущего
        ///   потока для всех обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Быстродействующая логика.
        /// </summary>
        internal static string CidEnums_GetSignalTypeDescription_Fast_logic {
            get {
                return ResourceManager.GetString("CidEnums_GetSignalTypeDescription_Fast_logic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговые входные параметры.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Analog_inputs {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Analog_inputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговые измерения.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Analog_measuring {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Analog_measuring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вспомогательные сигналы.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Auxiliary_signals {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Auxiliary_signals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние блоков.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Block_states {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Block_states", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол входного сигнала.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_ChainAng {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_ChainAng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Измерения частоты входного сигнала.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_ChainFreq {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_ChainFreq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цифровые данные.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Digital_measuring {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Digital_measuring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретные входные параметры.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Discrete_inputs {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Discrete_inputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретные выходные параметры.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Discrete_outputs {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Discrete_outputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цифровой сигнальный процессор (далее ЦСП).
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_DSP_states {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_DSP_states", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Электронные ключи управления.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Electronic_control_keys {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Electronic_control_keys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейс ввода-вывода согласования.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_IMOS {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_IMOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Медленнодействующей логики.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения, полученные от медленнодействующей логики (Bool).
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_Bool {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_Bool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения, полученные от медленнодействующей логики (Двухпозиционные).
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_DP {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_DP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения, полученные от медленнодействующей логики (Числовые).
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_Float {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_Float", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния светодиодов.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Led_state {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Led_state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры протокола 60870-5-104 (далее 104).
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Lib61850 {
            // The key name and the text do not agree; this key holds the 104 protocol text.
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Lib61850", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры протокола 60870-5-103 (далее 103).
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_measuring {
            // The key name and the text do not agree; this key holds the 103 protocol text.
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_measuring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетевой интерфейс.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_NetworkInterface {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_NetworkInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общие параметры.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_None {
            // The None signal type is shown to the user as general parameters.
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигналы состояния системы функций (далее ССФ).
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_SSF_signals {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_SSF_signals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния входов подключенных потоков GOOSE.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_State_of_input_GOOSE_subscription {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_State_of_input_GOOSE_subscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретный контроль коммутационных аппаратов.
        /// </summary>
        internal static string CidEnums_SignalTypeEnumDescription_Switch_controls {
            get {
                return ResourceManager.GetString("CidEnums_SignalTypeEnumDescription_Switch_controls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задается в миллисекундах. В значении SendPeriod рекомендуется использовать значения, отосланные на экспертизу.
        /// </summary>
        internal static string MMS_SendPeriod {
            get {
                return ResourceManager.GetString("MMS_SendPeriod", resourceCulture);
            }
        }
    }
}
