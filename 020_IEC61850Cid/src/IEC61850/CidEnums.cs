/*
 * Holds the enumerations of the SCL configuration model and the helpers that convert some of them
 * to and from the text written in the XML files. Three enums carry a TypeConverter attribute. Each
 * converter sends string conversion through the matching GetString extension and Parse method, so
 * property editors and code use one mapping and offer every member as a closed drop-down list.
 * SIUnitEnum uses a dictionary of display symbols and falls back to the member name.
 * AssociationKindEnum and UnitMultiplierEnum each special-case a single member.
 * GetSignalTypeDescription maps object kinds to localized resource text.
 */
using System;
using System.Collections.Generic;

namespace IEC61850
{
    public static class CidEnums
    {
        #region ================================ TypeConverter и преобразование в строки ====================================================


        /// <summary>
        /// Only units whose written symbol differs from the member name are listed; every other
        /// SIUnitEnum member is written and read by its name. GetString reads this table by key and
        /// ParseToSIUnitEnum scans its values, so one entry added here changes both directions at
        /// once. All values are distinct, so the order of the scan never decides which member a
        /// symbol parses to.
        /// </summary>
        private static Dictionary<SIUnitEnum, string> SIUnitEnumToString = new Dictionary<SIUnitEnum, string>
            {
                {SIUnitEnum.gradC, "°C"},
                {SIUnitEnum.m2, "m²"},
                {SIUnitEnum.m3, "m³"},
                {SIUnitEnum.ms, "m/s"},
                {SIUnitEnum.ms2, "m/s²"},
                {SIUnitEnum.m3s, "m³/s"},
                {SIUnitEnum.mm3, "m/m³"},
                {SIUnitEnum.kgm3, "kg/m³"},
                {SIUnitEnum.m2s, "m²/s"},
                {SIUnitEnum.WmK, "W/m K"},
                {SIUnitEnum.JK, "J/K"},
                {SIUnitEnum.ones, "1/s"},
                {SIUnitEnum.rads, "rad/s"},
                {SIUnitEnum.cosphi, "cos(phi)"},
                {SIUnitEnum.V2, "V²"},
                {SIUnitEnum.A2, "A²"},
                {SIUnitEnum.A2t, "A²t"},
                {SIUnitEnum.VHz, "V/Hz"},
                {SIUnitEnum.Hzs, "Hz/s"},
                {SIUnitEnum.charValue, "char"},
                {SIUnitEnum.chars, "char/s"},
                {SIUnitEnum.kgm2, "kgm²"}
            };


        /// <summary>
        /// Returns the localized resource text for an object kind. Switch and SwitchWithoutPhase
        /// share one text. EthernetPorts and every member declared after FastLogic have no case and
        /// throw ArgumentOutOfRangeException, so a new kind that must be displayed needs its own
        /// case here.
        /// </summary>
        public static string GetSignalTypeDescription(ObjectTypesEnum type)
        {
	        switch (type)
	        {
		        case ObjectTypesEnum.None:
			        return Properties.Resources.CidEnums_SignalTypeEnumDescription_None;
                case ObjectTypesEnum.Imos:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_IMOS;
                case ObjectTypesEnum.SlowLogicHeader:
                    return Properties.Resources.CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic;
                case ObjectTypesEnum.SlowLogicBool:
                    return Properties.Resources.CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_Bool;
                case ObjectTypesEnum.SlowLogicDBit:
                    return Properties.Resources.CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_DP;
                case ObjectTypesEnum.SlowLogicAnalog:
                    return Properties.Resources.CidEnums_SignalTypeEnumDescription_IMOS_Slow_Logic_Float;
                case ObjectTypesEnum.SSF:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_SSF_signals;
				case ObjectTypesEnum.DSPSSF:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_DSP_states;
				case ObjectTypesEnum.CalcMeas:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_measuring;
				case ObjectTypesEnum.CalcMeasBool:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Digital_measuring;
				case ObjectTypesEnum.CalcMeasAnalog:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Analog_measuring;
				case ObjectTypesEnum.Chain:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Analog_inputs;
				case ObjectTypesEnum.Switch:
		        case ObjectTypesEnum.SwitchWithoutPhase:
                    return Properties.Resources.CidEnums_SignalTypeEnumDescription_Switch_controls;
				case ObjectTypesEnum.ElKey:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Electronic_control_keys;
				case ObjectTypesEnum.Led:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Led_state;
				case ObjectTypesEnum.GooseIn:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_State_of_input_GOOSE_subscription;
				case ObjectTypesEnum.ChainFreq:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_ChainFreq;
                case ObjectTypesEnum.ChainAng:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_ChainAng;
                case ObjectTypesEnum.BinInputs:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Discrete_inputs;
                case ObjectTypesEnum.BinOutputs:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Discrete_outputs;
		        case ObjectTypesEnum.Block:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Block_states;
                case ObjectTypesEnum.SignalAux:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Auxiliary_signals;
                case ObjectTypesEnum.Lib61850:
					return Properties.Resources.CidEnums_SignalTypeEnumDescription_Lib61850;
                case ObjectTypesEnum.NetworkInterface:
                    return Properties.Resources.CidEnums_SignalTypeEnumDescription_NetworkInterface;
                case ObjectTypesEnum.FastLogic:
                    return Properties.Resources.CidEnums_GetSignalTypeDescription_Fast_logic;
                default:
			        throw new ArgumentOutOfRangeException("type");
	        }
        }

        /// <summary>
        /// The attribute makes TypeDescriptor-based editors use the private converter below, which
        /// writes preestablished in its hyphenated form.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(AssociationKindEnumTypeConverter))]
        public enum AssociationKindEnum
        {
            preestablished,
            predefined
        }
        /// <summary>
        /// Converts only between AssociationKindEnum and string; any other source or target type is
        /// handed to the base TypeConverter.
        /// </summary>
        private class AssociationKindEnumTypeConverter : System.ComponentModel.TypeConverter
        {
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // value.GetType() is called before any type test, so converting a null value
                // throws NullReferenceException.
                if (value.GetType() == typeof(string))
                    return ParseToAssociationKindEnum((string)value);
                else
                    return base.ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // The cast expects value to be an AssociationKindEnum; preestablished becomes
                // "pre-established" and predefined stays "predefined".
                if (destinationType == typeof(string))
                    return GetString((AssociationKindEnum)value);
                else
                    return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Returning true for string lets editors accept typed text; other source types get the
            /// base answer.
            /// </summary>
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return true;
                else
                    return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Exclusive and supported standard values make a property grid show a closed drop-down
            /// instead of a free text box.
            /// </summary>
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Enum.GetValues returns the members sorted by underlying value, so the list reads
                // preestablished, predefined, and each entry is displayed through ConvertTo.
                return new StandardValuesCollection(System.Enum.GetValues(typeof(AssociationKindEnum)));
            }
        }

        /// <summary>
        /// A hyphen cannot appear in a C# identifier, so preestablished is written as
        /// "pre-established"; every other member is written as its own name.
        /// </summary>
        public static string GetString(this AssociationKindEnum en)
        {
            if (en == AssociationKindEnum.preestablished)
                return "pre-established";
            
            return en.ToString();
        }

        /// <summary>
        /// Inverse of GetString. The hyphenated form is matched exactly and case-sensitively first,
        /// and Enum.Parse then handles member names, so both "pre-established" and "preestablished"
        /// give preestablished. A null str throws NullReferenceException at Equals. An unknown name
        /// makes Enum.Parse throw ArgumentException. A numeric string such as "5" is accepted as an
        /// undefined value.
        /// </summary>
        public static AssociationKindEnum ParseToAssociationKindEnum(this string str)
        {
            if (str.Equals("pre-established"))
                return AssociationKindEnum.preestablished;

            return (AssociationKindEnum)Enum.Parse(typeof(AssociationKindEnum), str);
        }

        /// <summary>
        /// NotSpecified is the default value of the type and is kept apart from empty, which stands
        /// for an explicitly empty multiplier. The converter writes empty as an empty string and
        /// NotSpecified as its name.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(UnitMultiplierEnumTypeConverter))]
        public enum UnitMultiplierEnum
        {
            NotSpecified,
            empty,//Невидимый символ
            m,//Мили
            k,//Кило
            M,//Мега
            /// <summary>
            /// Micro is named mu and is written as the text "mu", because GetString special-cases
            /// only empty.
            /// </summary>
            mu,//Микро
            y,//Иото
            z,//Зепто
            a,//Атто
            f,//Фемто
            p,//Пико
            n,//Нано
            c,//Санти
            d,//Деци
            da,//Дека
            h,//Гекто
            G,//Геги
            T,//Тера
            P,//Пета
            E,//Экса
            Z,//Зетта
            Y//Иотта
        }

        /// <summary>
        /// Follows the same pattern as AssociationKindEnumTypeConverter, delegating to GetString
        /// and ParseToUnitMultiplierEnum for UnitMultiplierEnum. A null value again throws from
        /// value.GetType().
        /// </summary>
        private class UnitMultiplierEnumTypeConverter : System.ComponentModel.TypeConverter
        {
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // ParseToUnitMultiplierEnum throws ArgumentException for text that is neither
                // empty nor a member name, and the exception passes out of the converter.
                if (value.GetType() == typeof(string))
                    return ParseToUnitMultiplierEnum((string)value);
                else
                    return base.ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return GetString((UnitMultiplierEnum)value);
                else
                    return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return true;
                else
                    return base.CanConvertTo(context, destinationType);
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The drop-down lists all 22 members, from NotSpecified to Y, and empty appears as
                // a blank entry because its text is "".
                return new StandardValuesCollection(System.Enum.GetValues(typeof(UnitMultiplierEnum)));
            }
        }

        /// <summary>
        /// Example: k gives "k", empty gives "", and NotSpecified gives "NotSpecified".
        /// </summary>
        public static string GetString(this UnitMultiplierEnum en)
        {
            if (en == UnitMultiplierEnum.empty)
                return "";

            return en.ToString();
        }

        /// <summary>
        /// The empty string maps to empty; anything else must be an exact member name. Enum.Parse
        /// is case-sensitive by default, which matters here because m and M, and y and Y, differ
        /// only by case. For example, "K" is not a member and throws ArgumentException.
        /// </summary>
        public static UnitMultiplierEnum ParseToUnitMultiplierEnum(this string str)
        {
            if (str.Equals(""))
                return UnitMultiplierEnum.empty;

            return (UnitMultiplierEnum)Enum.Parse(typeof(UnitMultiplierEnum), str);
        }

        /// <summary>
        /// Members whose names are not their written symbols are translated through
        /// SIUnitEnumToString; the rest, such as V or Hz, are written as their names.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(SIUnitEnumTypeConverter))]
        public enum SIUnitEnum
        {
            NotSpecified,
            /// <summary>
            /// none is a written unit value separate from NotSpecified, which is the default of the
            /// type; GetString writes none as the text "none".
            /// </summary>
            none,//Невидимый символ (безразмерная физическая величина)
            //SI Base Units
            m,//Метр
            kg,//Килограмм
            s,//Секунда
            A,//Ампер
            K,//Кельвин
            mol,//Моль
            cd,//Кандела
            //SI Derived Units derived
            deg,//Градус угловое перемещение
            rad,//Радиан угловое перемещение
            sr,//Стерадиан телесный угол
            Gy,//Грэй Поглошенная доза
            q,//Зарядд Кулон 
            gradC,//градус Цельсия
            Sv,//Зиверта эквивалентная доза излучения
            F,//Фарад электрическая емкость
            C,//Количество электричества Кулоны
            S,//Сименс электрическая проводимость
            H,//Гени электрическая индуктивность
            V,//Вольт напряжение
            ohm,//Омы сопротивление
            J,//Джоуль Энергия
            N,//Ньютон сила
            Hz,//Герц частота
            lx,//Люкс освещенность
            Lm,//Люмены световой поток
            Wb,//Вебер магнитный поток
            T,//Тесла магнитная индукция
            W,//Ватт мощность
            Pa,//Паскаль давление
            //Non SI Unit Derived Units derived with SI Units
            m2,//Метр квадратный = квадратные метры
            m3,//Метр в кубе (куб. метр, или кубический метр)
            ms,//Метр в секунду
            ms2,//Метр в секунду в квадрате (м/с²)
            m3s,//Метр кубический в секунду
            mm3,//Метр на метр кубический
            M,//Моль
            kgm3,//Килограмм на метр в кубе
            m2s,//Метр квадратный в секунду
            WmK,//Ватт на метр-Кельвин
            JK,//Джоуль на Кельвин
            ppm,//Частей на миллион
            ones,//Единицы в секунду
            rads,//Радиан в секунду
            VA,//Вольт-ампер
            Watts,//ВАТТ
            VAr,//Вольт-ампер реактивный
            phi,//Сдвиг фаз
            cosphi,//Сдвиг фаз
            Vs,//Вольт-секунда
            V2,//Вольт в квадрате
            As,//Ампер-секунда
            A2,//Ампер в квадрате
            A2t,//Ампер-квадрате-time
            VAh,//Вольт-ампер-час
            Wh,//Ватт-час
            VArh,//Вольт-ампер-реактивный-час
            VHz,//Вольт на герц
            Hzs,//Герца в секунду [1 / с]
            charValue,//Char — Целочисленный знаковый тип длиной 8 бит
            chars,//символов в секунду
            kgm2,//килограмм на квадратный метр
            dB//Децибела
        }

        /// <summary>
        /// Same converter pattern, bound to GetString and ParseToSIUnitEnum for SIUnitEnum, so
        /// editors display and accept symbols such as "m/s".
        /// </summary>
        private class SIUnitEnumTypeConverter : System.ComponentModel.TypeConverter
        {
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // Text typed in an editor may be a symbol like "m²" or a member name like "m2";
                // both parse to m2.
                if (value.GetType() == typeof(string))
                    return ParseToSIUnitEnum((string)value);
                else
                    return base.ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // Because GetString falls back to the member name, every member converts to text,
                // including NotSpecified.
                if (destinationType == typeof(string))
                    return GetString((SIUnitEnum)value);
                else
                    return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return true;
                else
                    return base.CanConvertTo(context, destinationType);
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Every member, NotSpecified included, is offered; entries are shown by symbol
                // where the dictionary has one.
                return new StandardValuesCollection(System.Enum.GetValues(typeof(SIUnitEnum)));
            }
        }

        /// <summary>
        /// Looks the member up in SIUnitEnumToString and falls back to its name: gradC gives "°C",
        /// ms gives "m/s", V gives "V". The key is tested first because the dictionary indexer
        /// throws KeyNotFoundException for a missing key.
        /// </summary>
        public static string GetString(this SIUnitEnum en)
        {
            if (SIUnitEnumToString.ContainsKey(en))
                return SIUnitEnumToString[en];
            else
                return en.ToString();
        }

        /// <summary>
        /// Compares str against each dictionary value with ordinal, case-sensitive equality, then
        /// falls back to Enum.Parse on member names, so "m/s" and "ms" both yield ms. A string
        /// matching neither, such as "m²s", throws ArgumentException. A null str matches no value
        /// in the loop, then makes Enum.Parse throw ArgumentNullException.
        /// </summary>
        public static SIUnitEnum ParseToSIUnitEnum(this string str)
        {
            foreach (var pair in SIUnitEnumToString)
                if (pair.Value.Equals(str))
                    return pair.Key;

            return (SIUnitEnum)Enum.Parse(typeof(SIUnitEnum), str);
        }

        /// <summary>
        /// Maps each of the six CtlModelValues members to its hyphenated SCL text. It is a public
        /// static field, so every caller shares this one instance and sees any change made to it.
        /// </summary>
        public static Dictionary<CtlModelValues, string> CtlModelStringValues = new Dictionary<CtlModelValues, string>
            {
                {CtlModelValues.statusOnly, "status-only"}, 
                {CtlModelValues.directWithNormalSecurity, "direct-with-normal-security"}, 
                {CtlModelValues.sboWithNormalSecurity, "sbo-with-normal-security"},
                {CtlModelValues.directWithEnhancedSecurity, "direct-with-enhanced-security"},
                {CtlModelValues.sboWithEnhancedSecurity, "sbo-with-enhanced-security"},
                {CtlModelValues.pulse, "pulse"}
            };

        /// <summary>
        /// Returns the dictionary text; for example, sboWithEnhancedSecurity gives
        /// "sbo-with-enhanced-security". Only a value outside the six members falls back to
        /// ToString, and (CtlModelValues)7 yields "7".
        /// </summary>
        public static string GetString(this CtlModelValues en)
        {
            if (CtlModelStringValues.ContainsKey(en))
                return CtlModelStringValues[en];

            return en.ToString();
        }
        #endregion

        #region ======================================== Enums =============================================================================


        /// <summary>
        /// [Flags] lets values combine with bitwise OR, and ToString lists the names that are set.
        /// For example, ProtectOnOff | ProtectOutput is 4 + 8 = 12 and prints "ProtectOnOff,
        /// ProtectOutput".
        /// </summary>
        [Flags]
        public enum ImosTypes
        {
            /// <summary>
            /// None = 0 is the empty set. HasFlag(None) is true for every value, so emptiness is
            /// tested by comparing with None.
            /// </summary>
            None = 0,
            ServiceSignal = 1,                  //Служебный сигнал
            InstrumentMovementOutput = 2,       //Выход прибора в движение
            ProtectOnOff = 4,                   //Включено|Выключено защиты
            ProtectOutput = 8,                  //Выход защиты
            ProtectCalculatedSignal = 16,       //Расчетный сигнал защиты
            ReceptCircuit = 32,                 //Цепь приема
            ReceptCircuitCalculatedSignal = 64, //Расчетный сигнал цепи приема
            LogicalSignal = 128,                //Логический сигнал
            LogicalCalcMeasSignal = 256,
            ServiceReceiverUpaskSignal = 512,   //Служебный сигнал приёма конфигурации
            ReceiverUpaskSignal = 1024,         //Сигнал приёма конфигурации
            ServiceTransmitterUpaskSignal = 2048,
            TransmitterUpaskSignal = 4096,      //Сигнал выдачи конфигурации
            ProtectUpaskSignal = 8192,          //Расчетный сигнал наличия уставок
            /// <summary>
            /// All is the OR of the fourteen single-bit members, 1 through 8192, which is 2^14 − 1
            /// = 16383. A new flag must also be added to this expression, or All will not include
            /// it.
            /// </summary>
            All = (ServiceSignal | InstrumentMovementOutput | ProtectOnOff | ProtectOutput | ProtectCalculatedSignal | ReceptCircuit | ReceptCircuitCalculatedSignal | LogicalSignal | LogicalCalcMeasSignal | ServiceReceiverUpaskSignal | ReceiverUpaskSignal | ServiceTransmitterUpaskSignal | TransmitterUpaskSignal | ProtectUpaskSignal)
        }

        /// <summary>
        /// Values continue implicitly from LedReset = 0, so ElKey is 5 and the tree-model members
        /// start at UNDEFINED = 6. Inserting a member shifts every later value.
        /// </summary>
        public enum ControlTypes
        {
            LedReset = 0,
            OscStart,
            Switch,
            SwitchOn,
            SwitchOff,
            ElKey,
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            UNDEFINED, SPCSO1, SPCSO2, DPCSO1, DPCSO2, Ena0, Rcd, LogCommand, ModeCmd
        }

        /// <summary>
        /// Values are implicit from Oper = 0, so sboClass is 7 and ctlNum is 8.
        /// </summary>
        public enum CtlModelTypes//Блок 6.4.5.11
        {
            Oper,
            SBO,
            SBOw,//Блок 6.4.5.6
            Cancel,
            stSeld,//Блок 6.4.5.2.3
            sboTimeout,
            operTimeout,
            sboClass, //Блок 6.4.5.37
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            ctlNum
        }

        /// <summary>
        /// The written hyphenated forms are kept in CtlModelStringValues. statusOnly = 0 is what an
        /// unset field of this type holds.
        /// </summary>
        public enum CtlModelValues
        {
            statusOnly,
            directWithNormalSecurity,
            sboWithNormalSecurity,
            directWithEnhancedSecurity,
            sboWithEnhancedSecurity,
            pulse,
        }

        /// <summary>
        /// full is the implicit default value 0.
        /// </summary>
        public enum RightEnum
        {
            full,
            fix,
            dataflow
        }

        /// <summary>
        /// NotSpecified = 0 keeps an unassigned field apart from the four written kinds Spec, Conf,
        /// RO and Set, which take 1 to 4.
        /// </summary>
        public enum ValKindEnum
        {
            NotSpecified = 0,
            Spec,
            Conf,
            RO,
            Set
        }

        /// <summary>
        /// SmpPerPeriod is the default value 0.
        /// </summary>
        public enum SmpMod
        {
            SmpPerPeriod,
            SmpPerSec,
            SecPerSmp
        }

        /// <summary>
        /// NotSpecified = 0 is what an uninitialized BType field holds. The basic types take 1
        /// upward in declaration order, from BOOLEAN = 1 to Validity = 34, and the two tree-model
        /// members follow at 35 and 36.
        /// </summary>
        public enum BType//В соответствии с ГОСТ Р МЭК 61850-6 П2
        {
            NotSpecified = 0,
            BOOLEAN,
            INT8,
            INT16,
            INT24,
            INT32,
            INT64,
            INT128,
            INT8U,
            INT16U,
            INT24U,
            INT32U,
            FLOAT32,
            FLOAT64,
            /// <summary>
            /// Enum is a type name, not a keyword, so it can be a member name; outside this enum it
            /// is referenced as BType.Enum.
            /// </summary>
            Enum,
            Dbpos,
            Tcmd,
            Quality,
            Timestamp,
            VisString32,
            VisString64,
            VisString129,
            VisString255,
            Octet64,
            Unicode255,
            Struct,
            EntryTime,
            Check,
            ObjRef,
            Currency,
            PhyComAddr,
            TrgOps,
            OptFlds,
            SvOptFlds,
            Validity,
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            BTIME6, VisString65
        }

        /// <summary>
        /// Member names are the CDC abbreviations themselves, so Enum.Parse on a string such as
        /// "SPS" yields SPS and ToString writes it back; None = 0 marks an unset class.
        /// </summary>
        public enum CDCEnum//В соответствии с ГОСТ Р МЭК 61850-7-3 Таблица 1 – Краткое изложение концепции класса данного общего типа (CDC)
        {
            None = 0,
            SPS,
            DPS,
            INS,
            ACT,
            ACD,
            SEC,
            BCR,
            MV,
            CMV,
            SAV,
            WYE,
            DEL,
            SEQ,
            HMV,
            HWYE,
            HDEL,
            SPC,
            DPC,
            INC,
            BSC,
            ISC,
            APC,
            SPG,
            ING,
            ASG,
            CURVE,
            DPL,
            LPL,
            CSD,
            ENS,
            ENC,
            ENG,
            CTS,
            UTS,
            BTS,
            LTS,
            OTS,
            GTS,
            MTS,
            NTS,
            STS,
            BAC,
            HST,
            ORG,
            TSG,
            CUG,
            CSD1,
            CSG,
            VSS,
            VSG,
            VSD,
            SOFT,
            CONF,//Класс данных версия настройки
            AUTH, //Класс данных активное полнофункционального приспособления
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            SPV, ST, Data, SingleUserDefined, ACC, MX, TCS
        }

        /// <summary>
        /// Single-member enums give LLN0 and LPHD a type of their own, next to the DomainLNGroup
        /// enums below.
        /// </summary>
        public enum LLN0Enum { LLN0 = 0 };

        public enum LPHDEnum { LPHD = 0 };

        /// <summary>
        /// Each group enum numbers its classes from 0, so the same integer means different classes
        /// in different groups. For example, 1 is ARCO here and CSWI in group C, so the enum type,
        /// not the number, identifies the class.
        /// </summary>
        public enum DomainLNGroupAEnum
        {
            ANCR = 0,
            ARCO = 1,
            ATCC = 2,
            AVCO = 3
        }

        public enum DomainLNGroupCEnum
        {
            CILO = 0,
            CSWI = 1,
            CALH = 2,
            CCGR = 3,
            CPOW = 4
        }

        public enum DomainLNGroupGEnum
        {
            GAPC = 0,
            GGIO = 1,
            GSAL = 2
        }

        public enum DomainLNGroupIEnum
        {
            IHMI = 0,
            IARC = 1,
            ITCI = 2,
            ITMI = 3
        }

        public enum DomainLNGroupMEnum
        {
            MMXU = 0,
            MDIF = 1,
            MHAI = 2,
            MHAN = 3,
            MMTR = 4,
            MMXN = 5,
            MSQI = 6,
            MSTA = 7
        }

        /// <summary>
        /// Values are fixed explicitly from 0 to 27 and are not alphabetical (PUPF = 23 comes
        /// before PTUF = 24), so reordering these lines changes no stored number.
        /// </summary>
        public enum DomainLNGroupPEnum //Таблица 120 из описания
        {
            PDIF = 0,
            PDIS = 1,
            PDIR = 2,
            PDOP = 3,
            PDUP = 4,
            PFRC = 5,
            PHAR = 6,
            PHIZ = 7,
            PIOC = 8,
            PMRI = 9,
            PMSS = 10,
            POPF = 11,
            PPAM = 12,
            PSCH = 13,
            PSDE = 14,
            PTEF = 15,
            PTOC = 16,
            PTOF = 17,
            PTOV = 18,
            PTRC = 19,
            PTTR = 20,
            PTUC = 21,
            PTUV = 22,
            PUPF = 23,
            PTUF = 24,
            PVOC = 25,
            PVPH = 26,
            PZSU = 27
        }

        public enum DomainLNGroupREnum
        {
            RSYN = 0,
            RDRE = 1,
            RADR = 2,
            RBDR = 3,
            RDRS = 4,
            RBRF = 5,
            RDIR = 6,
            RFLO = 7,
            RPSB = 8,
            RREC = 9
        }

        public enum DomainLNGroupSEnum
        {
            SARC = 0,
            SIMG = 1,
            SIML = 2,
            SPDC = 3
        }

        public enum DomainLNGroupTEnum
        {
            TCTR = 0,
            TVTR = 1
        }

        public enum DomainLNGroupXEnum
        {
            XCBR = 0,
            XSWI = 1
        }

        public enum DomainLNGroupYEnum
        {
            YPTR = 0,
            YEFN = 1,
            YLTC = 2,
            YPSH = 3
        }

        /// <summary>
        /// Numbered explicitly from ZAXN = 0 to ZTCR = 14.
        /// </summary>
        public enum DomainLNGroupZEnum//Таблица 120 из описания
        {
            ZAXN = 0,
            ZBAT = 1,
            ZBSH = 2,
            ZCAB = 3,
            ZCAP = 4,
            ZCON = 5,
            ZGEN = 6,
            ZGIL = 7,
            ZLIN = 8,
            ZMOT = 9,
            ZREA = 10,
            ZRRC = 11,
            ZSAR = 12,
            ZTCF = 13,
            ZTCR = 14
        }

        /// <summary>
        /// Values are implicit from None = 0. The noted values RptEnabled = 48 and Signal = 103
        /// hold only while no member is inserted or removed before them, so new node kinds belong
        /// at the end.
        /// </summary>
        public enum CidNodeTypes
        {
            None = 0,
            CID,
            AccessPoint,
            Address,
            BDA,
            BitRate,
            Communication,
            ConnectedAP,
            DA,
            DataTypeTemplates,
            DAType,
            DO,
            DOType,
            MinTime,
            MaxTime,
            EnumType,
            GSE,
            Header,
            History,
            HItem,
            IED,
            LDevice,
            LN,
            LN0,
            LNodeType,
            P,
            PhysConn,
            SDO,
            Server,
            ServerAt,
            Services,
            SMV,
            SubNetwork,
            DAI,
            DOI,
            SDI,
            DataSet,
            FCDA,
            FCCB,
            ReportControl,
            GSEControl,
            SettingControl,
            TrgOps,
            OptFields,
            SampledValueControl,
            SmvOpts,
            Inputs,
            ExtRef,
            RptEnabled,//=48
            ClientLN,
            Certificate,
            Cert,
            Log,
            Val,
            ProtNs,
            EnumVal,
            ControlWithIEDName,
            IEDName,
            Authentication,
            Association,
            DurationInMilliSec,
            Text,
            DynAssociation,
            SettingGroups,
            SGEdit,
            ConfSG,
            GetDirectory,
            GetDataObjectDefinition,
            DataObjectDirectory,
            GetDataSetValue,
            SetDataSetValue,
            DataSetDirectory,
            ConfDataSet,
            DynDataSet,
            ReadWrite,
            TimerActivatedControl,
            ConfReportControl,
            GetCBValues,
            ConfLogControl,
            ReportSettings,
            LogSettings,
            GSESettings,
            SMVSettings,
            SmpRate,
            SamplesPerSec,
            SecPerSamples,
            GSEDir,
            GOOSE,
            GSSE,
            SMVsc,
            FileHandling,
            ConfLNs,
            ClientServices,
            ConfLdName,
            SupSubscription,
            ConfSigRef,
            Subject,
            IssuerName,
            GOOSESecurity,
            SMVSecurity,
            LogControl,
            AccessControl,
            Private,
            Signal,//=103
            GooseOutMsg,
            GoosePublisher,
            GooseSubscriber,
            GooseInMsg,
            GooseInMsgItem,
            DataSetList,
            DataSetPrivate,
            DataSetItem,
            ControlPrivate
        }

        /// <summary>
        /// NotSet = 0 is the default. Discrete and Analog are 1 and 2, and Int, Float, BitString,
        /// Inout and Input follow as 3 to 7.
        /// </summary>
        public enum TypeSignal
        {
            NotSet = 0,
            Discrete,
            Analog,
            // kinds of an MMS client variable (FCDA), used by Melrevio.CZGLib
            Int, Float, BitString,
            // signal directions compared against by CzgMatrixLoadAlgorithm_4_5_1_1 (Melrevio.CZGLib)
            Inout, Input
        }
       
        /// <summary>
        /// Kinds are numbered implicitly from None = 0: Switch is 8, FastLogic is 26, and the
        /// tree-model block begins at CONTROL_SPCSO = 27. Inserting a member anywhere shifts the
        /// number of every later member.
        /// </summary>
        public enum ObjectTypesEnum
        {
            None = 0,
            Imos,
            SSF,
            DSPSSF,
            CalcMeas,
            CalcMeasBool,
            CalcMeasAnalog,
            Chain,
            Switch,
            SwitchWithoutPhase,
            ElKey,
            Led,
            GooseIn,
            ChainFreq,
            ChainAng,
            BinInputs,
            BinOutputs,
            Block,
            SignalAux,
            Lib61850,
            NetworkInterface,
            EthernetPorts,
            SlowLogicHeader,
            SlowLogicBool,
            SlowLogicDBit,
            SlowLogicAnalog,
            FastLogic,
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            CONTROL_SPCSO, CONTROL_DPCSO, STATUS_INTSTATE, PhysConn, Mmxu, Mmxn, Mv, KeyElem, Lib, SwitchOnOff, ControlBlk_DO_ctlModel, ControlBlk_DO_ctlNum, ControlBlk_DO_ctlVal, ControlBlk_DO_measuredVal, Data_Object_In_Instance_Name_Space, FunctCat_EE, FunctCat_EFunctCat_H_H_RLN, Input_Signal_BOOLEAN, Input_Signal_FLOAT, Logical_Device, Logical_Node, Output_Signal_BOOLEAN, Output_Signal_FLOAT, Output_Signal_INT32, Report_Control, Signal_BOOLEAN, Signal_FLOAT, Signal_INT32, Signal_Visible_String,
            // kinds compared against or given to links by Melrevio.CZGLib (ConfigIec61850Synchronizer, IEDContainer); DBPOS and Enum stay last for CzgConfigLateCorrectorAlgorithm_4_5_1_1's Type >= DBPOS
            Visibility, Status, Sps, Ind, SpsCfg, DpsCfg, Unknown, Signal, ImosMatrix, EckKeySt, Imos2, DBPOS, Enum,
            // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
            Crossswitch,
            GooseQuality,
            GooseTime,
            LatchedDO,
            LogicScheme,
            OutputSignal,
            SDeviation,
            SignalBool,
            SignalCalc,
            SignalGoose,
            SignalHmi,
            SlowLSchemeInput4,
            SlowLSchemeOutput,
            SlowLogic,
            SlowTSchemeInput
        }
        
        /// <summary>
        /// NotSpecified = 0 is the unset default, and the functional constraints ST through OR take
        /// 1 to 13 in declaration order.
        /// </summary>
        public enum FCEnum//Блок 7.4 функциональные ограничения (FC)
        {
            NotSpecified = 0,
            ST,
            MX,
            CO,
            SP,
            SG,
            SE,
            SV,
            CF,
            DC,
            EX,
            SR,
            BL,
            OR,
            // Named by the configurator's views (031).
            ANY = 1
        }

        /// <summary>
        /// DiscreteSignals = 0 is what an unset field holds.
        /// </summary>
        public enum DataSetType
        {
            DiscreteSignals = 0,
            AnalogSignals,
            ServiceSignals,
            AnySignals
        }

        /// <summary>
        /// Value = 0 is the default; Custom is last at 4.
        /// </summary>
        public enum DataSetStructType
        {
            Value = 0,
            DataObject, 
            ValueQuality, 
            ValueQualityTime,
            Custom
        }
       
        /// <summary>
        /// ICD = 0 is the default, so an unset field reads as ICD rather than UnKnown, which is 6.
        /// </summary>
        public enum SCLFileType
        {
            ICD = 0,
            IID,
            SSD,
            SCD,
            CID,
            SED,
            UnKnown
        }

        public enum PredefinedPTypePhysConnEnum//В соответствии с ГОСТ Р МЭК 61850-6 П2
        {
            Type,
            Plug,
            Cable,
            Port
        }

		/// <summary>
		/// Connection = 0 is the default. The trailing comma after RedConn is allowed by C# and
		/// adds no member.
		/// </summary>
		public enum PredefinedPhysConnTypeEnum//В соответствии с ГОСТ Р МЭК 61850-6 П2
        {
            Connection,
            RedConn,//Блок 6.4.1.24
        }

        #endregion

        #region ================================= Списки ============================================================================
        /// <summary>
        /// Seventeen address parameter names are held as strings because their hyphens rule out
        /// enum identifiers. The numbers in the comments are 1-based, so "IP" is at index 0 and
        /// "MMS-Port" at index 16. The list is a public static field shared by every caller.
        /// </summary>
        public static List<string> PredefinedPTypeEnumValueList = new List<string>
        {
            "IP",//1
            "IP-SUBNET",//2
            "IP-GATEWAY",//3
            "OSI-NSAP",//4
            "OSI-TSEL",//5
            "OSI-SSEL",//6
            "OSI-PSEL",//7
            "OSI-AP-Title",//8
            "OSI-AP-Invoke",//9
            "OSI-AE-Qualifier",//10
            "OSI-AE-Invoke",//11
            "MAC-Address",//12
            "APPID",//13
            "VLAN-PRIORITY",//14
            "VLAN-ID",//15
            "SNTP-Port",//16
            "MMS-Port"//17
        };
        #endregion

        #region =============================== Атрибуты для работы с редактором =======================================================
        /// <summary>
        /// Values run from stVal_Bool = 0 to ctlNum = 16, one below the matching AttrType members,
        /// which start at 1 because AttrType reserves 0 for none. A cast between the two needs that
        /// offset: q is 7 here and 7 + 1 = 8 is AttrType.q.
        /// </summary>
        public enum DOIAttributeTypes
        {
            stVal_Bool,
            stVal_Bool_Inverse,
            stVal_Int8_ProtMod,
            stVal_Int8,
            stVal_Int32,
            stVal_Int64,
            stVal_Dpos,
            q,
            t,
            inst_mag_f,
            inst_ang_f,
            mag_f,
            ang_f,
            range,
            orCat,
            orIdent,
            ctlNum
        }

        /// <summary>
        /// Other = 0 is the default. The tree-model members follow implicitly from DataSetCfg = 2.
        /// </summary>
        public enum PrivateTypes
        {
            Other = 0,
            MELREVIO = 1,
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            DataSetCfg, Draw, IED_OTHER_DATA, SclVoltageMapping
        }

        /// <summary>
        /// Explicit numbers end at ctlNum = 17. The members after it are implicit, so Value is 18
        /// and each later member adds one.
        /// </summary>
        public enum AttrType//Обозначений свойств для типов переменных
        {
            none = 0,
            stVal_Bool =1,
            stVal_Bool_Inverse = 2,
            stVal_Int8_ProtMod = 3,
            stVal_Int8 = 4,
            stVal_Int32 = 5,
            stVal_Int64 = 6,
            stVal_Dpos = 7,
            q = 8,
            t = 9,
            inst_mag_f = 10,
            inst_ang_f = 11,
            mag_f = 12,
            ang_f = 13,
            range = 14,
            orCat = 15,
            orIdent = 16,
            ctlNum = 17,
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            Value, stVal, BOOLEAN, Coded_enum, Enumerated, FLOAT32, FLOAT64, Int16, Int16U, Int32, Int32U, Int64, Int8, Int8U, Octet16, Octet64, Octet8, Quality, TimeStamp, Unknown,
            // status attribute of a switch control position (Melrevio.CZGLib)
            Status,
            // attribute kinds compared against or given to links by Melrevio.CZGLib (IEDContainer, ConfigIec61850Synchronizer)
            Array, BStr13, dataset, StructComp, Struct, dchg, Qchg, dupd, Tuc, r_flag, BYNAME, INDEXED, WireCreate, Enum,
            // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
            Dbpos,
            INT128,
            VisString255
        }
        #endregion

        #region =============================== Связанные с GOOSE ==================================================================

        /// <summary>
        /// Disabled = 0 is the default, so an unset field reads as Disabled rather than NotUse.
        /// </summary>
        public enum GooseEnableEnum
        {
            Disabled = 0,//Запрещен
            Enabled,//Разрешен
            NotUse//Неопределен
        }

        /// <summary>
        /// The @ prefix lets C# keywords serve as member names; ToString and Enum.Parse use the
        /// names without it, for example "bool" and "float". none = 0 is the default.
        /// </summary>
        public enum GooseInMsgItemType//Блок 8.3.5.10
        {
            none = 0,
            @bool,
            @int,
            bitstring,
            bitstr2,
            @float,
            quality,
            timestamp,
            sps,
            // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
            SubstitutionLN,
            SubstitutionLNdoda
        }
        #endregion

        #region Связанные с Report|SMV
        /// <summary>
        /// NotSpecified = 0 keeps an absent setting apart from the three written modes, unbuffered,
        /// buffered and both.
        /// </summary>
        public enum ServiceConfReportControlBufMode
        {
            NotSpecified = 0,
            unbuffered,
            buffered,
            both
        }

        /// <summary>
        /// NotSpecified = 0 is the default; Poll, Report, GOOSE and SMV take 1 to 4.
        /// </summary>
        public enum ServiceType//Блок 6.4.5.2.2
        {
            NotSpecified = 0,//Блок 6.4.5.3.2.4
            Poll,
            Report,
            GOOSE,
            SMV
        }

        /// <summary>
        /// Dyn = 0 is the default, so an unset field reads as Dyn, not Unknown (3); Server is 4.
        /// </summary>
        public enum ServiceSettingsEnum//Блок 7.4 рис 46
        {
            Dyn = 0,
            Conf, 
            Fix,
            // members used by the IEC 61850 tree model (IEC61850TreeModel)
            Unknown,
            // the value is set by the server (report control settings in Melrevio.CZGLib)
            Server
        }

        /// <summary>
        /// GSSE = 0 is the default; GOOSE is 1.
        /// </summary>
        public enum GSEControlTypeEnum
        {
            GSSE = 0,
            GOOSE
        }
        #endregion
    }
}
