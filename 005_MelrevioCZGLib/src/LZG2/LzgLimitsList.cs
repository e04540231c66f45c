using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.LZG.Units;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Список ограничений
    /// </summary>
    [Serializable]
    public class LzgLimitsList : LzgElementListComponent2<LzgLimitBase>
    {
        /// <summary>
        /// Имя ограничений в ltc-файле
        /// </summary>
        public const string _ComponentName = "Limits";

        /// <inheritdoc />
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Ограничение по его имени
        /// </summary>
        /// <param name="name">Имя ограничения</param>
        /// <returns>Ограничение с заданым именем</returns>
        public LzgLimitBase this[string name]
        {
            // Returns the first limit whose name equals the key by a case-sensitive comparison.
            // Returns null when no such limit is loaded.
            get { return this.FirstOrDefault(limit => limit.Name.Equals(name)); }
        }


        #region Ограничения для захватов ППС

        /// <summary>
        /// Выбор внешних импульсов для захватов ППС
        /// </summary>
        public LzgLimitEnum Soft_PPS_Sinch_0
        {
            // A missing entry, or one of another limit type, gives null here instead of an
            // exception.
            get { return this["Soft_PPS_Sinch_0"] is LzgLimitEnum ? (LzgLimitEnum)this["Soft_PPS_Sinch_0"] : null; }
        }

        /// <summary>
        /// Минимальное количество захватов ППС для усреднения
        /// </summary>
        public LzgLimitRange Soft_PPS_Sinch_5
        {
            // A direct cast gives null when the key is absent. It throws InvalidCastException when
            // the file declares the key with a different limit type. The other direct-cast
            // accessors behave the same way.
            get { return (LzgLimitRange) this["Soft_PPS_Sinch_5"]; }
        }

        /// <summary>
        /// Максимальная длительность ППС
        /// </summary>
        public LzgLimitRange Soft_PPS_Sinch_6
        {
            get { return (LzgLimitRange)this["Soft_PPS_Sinch_6"]; }
        }

        /// <summary>
        /// Максимальная длительность ППС РВ (РУ6.3 с GPS-2)
        /// </summary>
        public LzgLimitRange Soft_PPS_Sinch_6_PTP
        {
            get { return (LzgLimitRange)this["Soft_PPS_Sinch_6_PTP"]; }
        }

        /// <summary>
        /// Длительность импульса сброса для внешнего оборудования
        /// </summary>
        public LzgLimitRange LE_DT
        {
            get { return (LzgLimitRange)this["LE_DT"]; }
        }

        /// <summary>
        /// Разрешить захватывать запоминать время нарастания и спада внешних возмущений
        /// </summary>
        public LzgLimitFlag Soft_PPS_Sinch_4
        {
            get { return (LzgLimitFlag)this["Soft_PPS_Sinch_4"]; }
        }

        /// <summary>
        /// Выбор способа записи наружу 
        /// </summary>
        public LzgLimitEnumWithValue Soft_PPS_Sinch_1
        {
            get { return (LzgLimitEnumWithValue)this["Soft_PPS_Sinch_1"]; }
        }

        /// <summary>
        /// Выбор способа записи наружу 
        /// </summary>
        public LzgLimitRange Soft_PPS_Sinch_2
        {
            get { return (LzgLimitRange)this["Soft_PPS_Sinch_2"]; }
        }

        /// <summary>
        /// Параметр коррекции задержки записи наружу, нс
        /// </summary>
        public LzgLimitRange Soft_PPS_Sinch_3
        {
            get { return (LzgLimitRange)this["Soft_PPS_Sinch_3"]; }
        }

        #endregion

        #region Ограничения осциллографа

        /// <summary>
        /// Степень осциллографа
        /// </summary>
        public LzgLimitRange Soft_Oscill_3
        {
            get { return (LzgLimitRange) this["Soft_Oscill_3"]; }
        }

        /// <summary>
        /// Длительность осциллографирования до аварии
        /// </summary>
        public LzgLimitRange Soft_Oscill_0
        {
            get { return (LzgLimitRange)this["Soft_Oscill_0"]; }
        }

        /// <summary>
        /// Длительность осциллографирования после аварии
        /// </summary>
        public LzgLimitRange Soft_Oscill_1
        {
            get { return (LzgLimitRange)this["Soft_Oscill_1"]; }
        }

        /// <summary>
        /// Максимальное число осциллограмм
        /// </summary>
        public LzgLimitRange Soft_Oscill_2
        {
            get { return (LzgLimitRange) this["Soft_Oscill_2"]; }
        }

        /// <summary>
        /// Выбор способа нуль-компенсации осциллографа
        /// </summary>
        public LzgLimitEnumWithValue Soft_Oscill_4
        {
            get { return (LzgLimitEnumWithValue) this["Soft_Oscill_4"]; }
        }

        /// <summary>
        /// Включение режима "разбиения длинных осциллограмм на отрезки"
        /// </summary>
        public LzgLimitEnum Soft_Oscill__SliseSize
        {
            get { return (LzgLimitEnum)this["Soft_Oscill_Slice_Max_Size"]; }
        }

        #endregion

        #region Таблица переменных

        /// <summary>
        /// Таблица переменных, ограничение 1
        /// </summary>
        public LzgLimitEnumWithValue VariableTable_1
        {
            get { return (LzgLimitEnumWithValue)this["VariableTable_1"]; }
        }

        /// <summary>
        /// Таблица переменных, ограничение 2
        /// </summary>
        public LzgLimitEnumWithValue VariableTable_2
        {
            get { return (LzgLimitEnumWithValue)this["VariableTable_2"]; }
        }

        #endregion

        #region Ограничения GOOSE

        /// <summary>
        /// Целевой MAC-адрес №1
        /// </summary>
        public LzgLimitMacAdress Iec61850GooseOutParams0
        {
            get { return (LzgLimitMacAdress) this["IEC61850_GOOSE_OUT_Params_0"]; }
        }

        /// <summary>
        /// Идентификатор приложения GOOSE-сообщения, передаваемого в MAC-адрес №1
        /// </summary>
        public LzgLimitRange Iec61850GooseOutParams1
        {
            get { return (LzgLimitRange) this["IEC61850_GOOSE_OUT_Params_1"]; }
        }

        /// <summary>
        /// Имя контрольного блока
        /// </summary>
        public LzgLimitString Iec61850GooseOutParams2
        {
            get { return (LzgLimitString) this["IEC61850_GOOSE_OUT_Params_2"]; }
        }

        /// <summary>
        /// Имя набора данных
        /// </summary>
        public LzgLimitString Iec61850GooseOutParams3
        {
            get { return (LzgLimitString) this["IEC61850_GOOSE_OUT_Params_3"]; }
        }

        /// <summary>
        /// GOOSE-идентификатор
        /// </summary>
        public LzgLimitString Iec61850GooseOutParams4
        {
            get { return (LzgLimitString) this["IEC61850_GOOSE_OUT_Params_4"]; }
        }

        /// <summary>
        /// ConfREV
        /// </summary>
        public LzgLimitRange Iec61850GooseOutParams5
        {
            get { return (LzgLimitRange) this["IEC61850_GOOSE_OUT_Params_5"]; }
        }

        /// <summary>
        /// VLAN-тег
        /// </summary>
        public LzgLimitRange Iec61850GooseOutParams6
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_6"]; }
        }

        /// <summary>
        /// Разрешенный MAC-адрес №1
        /// </summary>
        public LzgLimitMacAdress Iec61850GooseInParams0
        {
            get { return (LzgLimitMacAdress) this["IEC61850_GOOSE_IN_Params_0"]; }
        }

        /// <summary>
        /// Идентификатор приложения 
        /// </summary>
        public LzgLimitRange Iec61850GooseInParams1
        {
            get{ return (LzgLimitRange) this["IEC61850_GOOSE_IN_Params_1"]; }
        }

        /// <summary>
        /// Имя контрольного блока
        /// </summary>
        public LzgLimitString Iec61850GooseInParams2
        {
            get{ return (LzgLimitString) this["IEC61850_GOOSE_IN_Params_2"]; }
        }

        /// <summary>
        /// Имя набора данных
        /// </summary>
        public LzgLimitString Iec61850GooseInParams3
        {
            get { return (LzgLimitString) this["IEC61850_GOOSE_IN_Params_3"]; }
        }

        /// <summary>
        /// GOOSE-идентификатор
        /// </summary>
        public LzgLimitString Iec61850GooseInParams4
        {
            get { return (LzgLimitString) this["IEC61850_GOOSE_IN_Params_4"]; }
        }

        /// <summary>
        /// ConfREV
        /// </summary>
        public LzgLimitRange Iec61850GooseInParams5
        {
            get { return (LzgLimitRange) this["IEC61850_GOOSE_IN_Params_5"]; }
        }

        #endregion

        #region Коррекция процессорного времени

        /// <summary>
        /// Разрешить коррекцию процессорного времени
        /// </summary>
        public LzgLimitFlag PrcTimeCorrection0
        {
            get { return (LzgLimitFlag) this["Soft_PrcTimeCorrection_0"]; }
        }

        /// <summary>
        /// Максимальная поправка, мкс
        /// </summary>
        public LzgLimitRange PrcTimeCorrection1
        {
            get { return (LzgLimitRange) this["Soft_PrcTimeCorrection_1"]; }
        }

        /// <summary>
        /// Абсолютная величина ошибки, мкс
        /// </summary>
        public LzgLimitRange PrcTimeCorrection2
        {
            get { return (LzgLimitRange) this["Soft_PrcTimeCorrection_2"]; }
        }

        #endregion

        #region Слои слоговой логики

        /// <summary>
        /// Длина первого слоя
        /// </summary>
        public LzgLimitRange LeGenLength
        {
            get { return (LzgLimitRange) this["LE_GEN_length"]; }
        }

        /// <summary>
        /// Время цикла первого слоя
        /// </summary>
        public LzgLimitRange LeGenPeriod
        {
            get { return (LzgLimitRange) this["LE_GEN_period"]; }
        }

        /// <summary>
        /// Минимальная длина второго слоя
        /// </summary>
        public LzgLimitRange LeChromNmin
        {
            get { return (LzgLimitRange)this["LE_CHrom_Nmin"]; }
        }

        /// <summary>
        /// Максимальная длина второго слоя
        /// </summary>
        public LzgLimitRange LeChromNmax
        {
            get { return (LzgLimitRange) this["LE_CHrom_Nmax"]; }
        }

        /// <summary>
        /// Начальное значение длины второго слоя
        /// </summary>
        public LzgLimitRange LeChromNinit
        {
            get { return (LzgLimitRange) this["LE_CHrom_Ninit"]; }
        }

        #endregion

        #region DDT sensors

        /// <summary>
        /// Предел для кол-ва ЦВДТ
        /// </summary>
        public LzgLimitRange DDTSensorsCountLimit
        {
            // The as-cast yields null both when the key is absent and when its type differs, so
            // callers must handle null.
            get { return this["SerialProtocols_DDTsensor_0"] as LzgLimitRange; }
        }

        /// <summary>
        /// Предел для TimeOut ЦВДТ
        /// </summary>
        public LzgLimitRange DDTSensorsTimeOutLimit
        {
            get { return this["SerialProtocols_DDTsensor_1"] as LzgLimitRange; }
        }

        /// <summary>
        /// Предел для запрета понижения скорости обмена ЦВДТ
        /// </summary>
        public LzgLimitRange DDTSensorsDecreaseLimit
        {
            get { return this["SerialProtocols_DDTsensor_2"] as LzgLimitRange; }
        }

        #endregion 

        #region Syslog parameters

        /// <summary>
        /// This is the network interface choice list for Syslog. It is null when absent or of
        /// another type.
        /// </summary>
        public LzgLimitEnumWithValue SyslogNetworkInterfacesLimit
        {
            get { return this["EthernetProtocols_Syslog_2"] as LzgLimitEnumWithValue; }
        }

        #endregion

        /// <summary>
        /// Максимальное количество выбранных выходных дискретов в одном модуле
        /// </summary>
        public int MaxModuleBinaryInput
        {
            get
            {
                // When the entry exists, its default string must parse as an integer or int.Parse
                // throws. The parse uses the current culture. Without the entry the limit is 256.
                return this["MaxModule_BinaryInput"] != null
                    ? int.Parse(this["MaxModule_BinaryInput"].DefaultValue)
                    : 256;
            }
        }

        /// <summary>
        /// Максимальное кол-во блоков усилителей мощности
        /// </summary>
        public int MaxPowerAmplifierBlocks
        {
            get
            {
                // The default string is parsed with the current culture and must be an integer.
                // Without the entry the limit is 2 blocks.
                return this["Max_PA_Count"] != null
                    ? int.Parse(this["Max_PA_Count"].DefaultValue, CultureInfo.CurrentCulture)
                    : 2;
            }
        }

        /// <summary>
        /// Time clock source for IEC61850 GOOSE
        /// </summary>
        public LzgLimitEnumWithValue Iec61850GooseOutParams8
        {
            get { return (LzgLimitEnumWithValue) this["IEC61850_GOOSE_OUT_Params_8"]; }
        }


        #region GooseOut preparingfor LeTP/UP

        /// <summary>
        /// Идентификатор приложения GOOSE-сообщения, передаваемого на ЛЭ ТПУ
        /// </summary>
        public LzgLimitRange Iec61850GooseOutParams9I
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_9_I"]; }
        }
        public LzgLimitRange Iec61850GooseOutParams9Ii
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_9_II"]; }
        }
        public LzgLimitRange Iec61850GooseOutParams9Iii
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_9_III"]; }
        }

        /// <summary>
        /// VLAN-тег
        /// </summary>
        public LzgLimitRange Iec61850GooseOutParams6I
        {
            get{ return (LzgLimitRange) this["IEC61850_GOOSE_OUT_Params_6_I"]; }
        }
        public LzgLimitRange Iec61850GooseOutParams6Ii
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_6_II"]; }
        }
        public LzgLimitRange Iec61850GooseOutParams6Iii
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_6_III"]; }
        }

        /// <summary>
        /// Идентификатор приложения GOOSE-сообщения, передаваемого в MAC-адрес
        /// </summary>
        public LzgLimitRange Iec61850GooseOutParams1I
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_1_I"]; }
        }
        public LzgLimitRange Iec61850GooseOutParams1Ii
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_1_II"]; }
        }
        public LzgLimitRange Iec61850GooseOutParams1Iii
        {
            get { return (LzgLimitRange)this["IEC61850_GOOSE_OUT_Params_1_III"]; }
        }

        /// <summary>
        /// Целевой MAC-адрес GOOSE-сообщения, передаваемого на ЛЭ
        /// </summary>
        public LzgLimitMacAdress Iec61850GooseOutParams0I
        {
            get { return (LzgLimitMacAdress)this["IEC61850_GOOSE_OUT_Params_0_I"]; }
        }
        public LzgLimitMacAdress Iec61850GooseOutParams0Ii
        {
            get { return (LzgLimitMacAdress)this["IEC61850_GOOSE_OUT_Params_0_II"]; }
        }
        public LzgLimitMacAdress Iec61850GooseOutParams0Iii
        {
            get { return (LzgLimitMacAdress)this["IEC61850_GOOSE_OUT_Params_0_III"]; }
        }
        /// <summary>
        /// This is the upper bound of the MAC address range for the first destination. The entries
        /// for the second and third destinations below follow the same pattern.
        /// </summary>
        public LzgLimitMacAdress Iec61850GooseOutParams0IMax
        {
            get { return (LzgLimitMacAdress)this["IEC61850_GOOSE_OUT_Params_0_I_Max"]; }
        }
        public LzgLimitMacAdress Iec61850GooseOutParams0IiMax
        {
            get { return (LzgLimitMacAdress)this["IEC61850_GOOSE_OUT_Params_0_II_Max"]; }
        }
        public LzgLimitMacAdress Iec61850GooseOutParams0IiiMax
        {
            get { return (LzgLimitMacAdress)this["IEC61850_GOOSE_OUT_Params_0_III_Max"]; }
        }

        #endregion

        #region SwitchResurs


        /// <summary>
        /// Выбор уровня согласования параметра вычисления остаточного ресурса
        /// </summary>
        public LzgLimitEnumWithValue SwitchResurs4
        {
            get { return (LzgLimitEnumWithValue)this["SwitchResurs_4"]; }
        }

        /// <summary>
        /// Коэффициент, корректирующий Е1Диагн
        /// </summary>
        public LzgLimitRange SwitchResurs5
        {
            get { return (LzgLimitRange)this["SwitchResurs_5"]; }
        }

        /// <summary>
        /// Коэффициент, корректирующий Е2Диагн
        /// </summary>
        public LzgLimitRange SwitchResurs6
        {
            get { return (LzgLimitRange)this["SwitchResurs_6"]; }
        }
        #endregion

        #region Pcap_Recorder
        /// <summary>
        /// Включение записи пакетов
        /// </summary>
        public LzgLimitFlag Pcap_Recorder_0
        {
            get { return (LzgLimitFlag)this["Pcap_Recorder_0"]; }
        }

        /// <summary>
        /// Фильтр пакетов
        /// </summary>
        public LzgLimitEnumWithValue Pcap_Recorder_1
        {
            get { return (LzgLimitEnumWithValue)this["Pcap_Recorder_1"]; }
        }

        /// <summary>
        /// Количество записываемых пакетов
        /// </summary>
        public LzgLimitRange Pcap_Recorder_2
        {
            get { return (LzgLimitRange)this["Pcap_Recorder_2"]; }
        }

        /// <summary>
        /// Длина записываемых пакетов
        /// </summary>
        public LzgLimitRange Pcap_Recorder_3
        {
            get { return (LzgLimitRange)this["Pcap_Recorder_3"]; }
        }

        /// <summary>
        /// Время работы записи
        /// </summary>
        public LzgLimitRange Pcap_Recorder_4
        {
            get { return (LzgLimitRange)this["Pcap_Recorder_4"]; }
        }

        /// <summary>
        /// Время записи пакетов
        /// </summary>
        public LzgLimitRange Pcap_Recorder_5
        {
            get { return (LzgLimitRange)this["Pcap_Recorder_5"]; }
        }

        /// <summary>
        /// Время ожидания записи пакетов
        /// </summary>
        public LzgLimitRange Pcap_Recorder_6
        {
            get { return (LzgLimitRange)this["Pcap_Recorder_6"]; }
        }

        #endregion

        #region Corrector

        /// <summary>
        /// Сторона корректора
        /// </summary>
        private LzgLimitEnum _corrector_Side;

        /// <summary>
        /// Сторона корректора
        /// </summary>
        public LzgLimitEnum Corrector_Side { get { return _corrector_Side ?? (_corrector_Side = (LzgLimitEnum)this["Corrector_Side"] ?? new LzgLimitEnum(){DefaultValue = "2", Values = new List<string>() { "2", "3", "4", "5" }}); } }

        /// <summary>
        /// Угол фазового сдвига между входным и выходным напряжением фазы А
        /// </summary>
        private LzgLimitEnum _corrector_clockW;

        /// <summary>
        /// Угол фазового сдвига между входным и выходным напряжением фазы А
        /// </summary>
        public LzgLimitEnum Corrector_clockW { get { return _corrector_clockW ?? (_corrector_clockW = (LzgLimitEnum)this["Corrector_clockW"] ?? new LzgLimitEnum(){DefaultValue = "0", Values = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11" }}); } }

        /// <summary>
        /// Полярность Вх фазного датчика тока
        /// </summary>
        private LzgLimitEnum _corrector_PhsCTpol;

        /// <summary>
        /// Полярность Вх фазного датчика тока
        /// </summary>
        public LzgLimitEnum Corrector_PhsCTpol { get { return _corrector_PhsCTpol ?? (_corrector_PhsCTpol = (LzgLimitEnum)this["Corrector_PhsCTpol"] ?? new LzgLimitEnum(){DefaultValue = "1", Values = new List<string>() { "-1", "0", "1" }}); } }

        /// <summary>
        /// Полярность Вх датчика нулевого тока
        /// </summary>
        private LzgLimitEnum _corrector_NCTpol;

        /// <summary>
        /// Полярность Вх датчика нулевого тока
        /// </summary>
        public LzgLimitEnum Corrector_NCTpol { get { return _corrector_NCTpol ?? (_corrector_NCTpol = (LzgLimitEnum)this["Corrector_NCTpol"] ?? new LzgLimitEnum(){DefaultValue = "0", Values = new List<string>() { "-1", "0", "1" }}); } }

        /// <summary>
        /// Вход 3Uo является общим с Un
        /// </summary>
        private LzgLimitEnumWithValue _corrector_Gnd;

        /// <summary>
        /// Вход 3Uo является общим с Un
        /// </summary>
        public LzgLimitEnumWithValue Corrector_Gnd { get { return _corrector_Gnd ?? (_corrector_Gnd = (LzgLimitEnumWithValue)this["Corrector_Gnd"] ?? new LzgLimitEnumWithValue() { DefaultValue = "1", Values = new List<EnumWithValue>() { new EnumWithValue() { Name = Melrevio.CZGLib.Properties.Resources.LzgLimitsList_Corrector_Yes, Value = "1" }, new EnumWithValue() { Name = Melrevio.CZGLib.Properties.Resources.LzgLimitsList_Corrector_No, Value = "0" } }});} }

        /// <summary>
        /// Использовать мерный ввод НТТ как ввод датчика нулевого тока
        /// </summary>
        public LzgLimitEnumWithValue _corrector_NCT;

        /// <summary>
        /// Использовать мерный ввод НТТ как ввод датчика нулевого тока
        /// </summary>
        public LzgLimitEnumWithValue Corrector_NCT { get { return _corrector_NCT ?? (_corrector_NCT = (LzgLimitEnumWithValue)this["Corrector_NCT"] ?? new LzgLimitEnumWithValue() { DefaultValue = "0", Values = new List<EnumWithValue>() { new EnumWithValue() { Name = Melrevio.CZGLib.Properties.Resources.LzgLimitsList_Corrector_Yes, Value = "1" }, new EnumWithValue() { Name = Melrevio.CZGLib.Properties.Resources.LzgLimitsList_Corrector_No, Value = "0" } }});} }

        /// <summary>
        /// Использовать мерный ввод НТТ в урове
        /// </summary>
        public LzgLimitEnumWithValue _corrector_ZSE;

        /// <summary>
        /// Использовать мерный ввод НТТ в урове
        /// </summary>
        public LzgLimitEnumWithValue Corrector_ZSE { get { return _corrector_ZSE ?? (_corrector_ZSE = (LzgLimitEnumWithValue)this["Corrector_ZSE"] ?? new LzgLimitEnumWithValue() { DefaultValue = "1", Values = new List<EnumWithValue>() { new EnumWithValue() { Name = Melrevio.CZGLib.Properties.Resources.LzgLimitsList_Corrector_Yes, Value = "1" }, new EnumWithValue() { Name = Melrevio.CZGLib.Properties.Resources.LzgLimitsList_Corrector_No, Value = "0" } }});} }

        /// <summary>
        /// Nom. мощность трансформатора, МВА
        /// </summary>
        private LzgLimitRange _corrector_Srated;

        /// <summary>
        /// Nom. мощность трансформатора, МВА
        /// </summary>
        public LzgLimitRange Corrector_Srated { get { return _corrector_Srated ?? (_corrector_Srated = (LzgLimitRange)this["Corrector_Srated"] ?? new LzgLimitRange() { DefaultValue = "40", Max = 2000, Min = 0.4, Step = 0.01 });} }

        /// <summary>
        /// ВН - Йном., кВ
        /// </summary>
        private LzgLimitRange _corrector_Urated;

        /// <summary>
        /// ВН - Йном., кВ
        /// </summary>
        public LzgLimitRange Corrector_Urated { get { return _corrector_Urated ?? (_corrector_Urated = (LzgLimitRange)this["Corrector_Urated"] ?? new LzgLimitRange() { DefaultValue = "10.5", Max = 1150, Min = 1, Step = 0.1 }); }}

        /// <summary>
        /// КТТ фазный
        /// </summary>
        private LzgLimitRange _corrector_PhsCTrat;

        /// <summary>
        /// КТТ фазный
        /// </summary>
        public LzgLimitRange Corrector_PhsCTrat { get { return _corrector_PhsCTrat ?? (_corrector_PhsCTrat = (LzgLimitRange)this["Corrector_PhsCTrat"] ?? new LzgLimitRange() { DefaultValue = "1", Max = 100000, Min = 1, Step = 1 }); } }

        /// <summary>
        /// КТТ нулевая
        /// </summary>
        private LzgLimitRange _corrector_NCTrat;

        /// <summary>
        /// КТТ нулевая
        /// </summary>
        public LzgLimitRange Corrector_NCTrat { get { return _corrector_NCTrat ?? (_corrector_NCTrat = (LzgLimitRange)this["Corrector_NCTrat"] ?? new LzgLimitRange() { DefaultValue = "1", Max = 5000, Min = 1, Step = 1 });} }

        #endregion 

        #region SlowLogicBuf

        /// <summary>
        /// Объем буфера данных БД
        /// </summary>
        public int SlowLogicBinBufMaxSize
        {
            get
            {
                // A missing entry gives an empty string, and an unparsable default also fails
                // TryParse. Both cases give 100000 instead of throwing.
                return int.TryParse(this["SlowLogic_BinaryBufMaxSize"]?.DefaultValue ?? string.Empty, out var defVal) ? defVal : 100000;
            }
        }

        /// <summary>
        /// Объем буфера данных ДБ
        /// </summary>
        public int SlowLogicDpBufMaxSize
        {
            get
            {
                // This is the same fallback as the binary buffer: an absent or unparsable value
                // gives 100000.
                return int.TryParse(this["SlowLogic_DbitBufMaxSize"]?.DefaultValue ?? string.Empty, out var defVal) ? defVal : 100000;
            }
        }

        /// <summary>
        /// Объем буфера данных ПараметрФл
        /// </summary>
        public int SlowLogicFloatBufMaxSize
        {
            get
            {
                // This is the same fallback as the binary buffer: an absent or unparsable value
                // gives 100000.
                return int.TryParse(this["SlowLogic_AnalogBufMaxSize"]?.DefaultValue ?? string.Empty, out var defVal) ? defVal : 100000;
            }
        }

        #endregion

        #region TRack_ULP2

        /// <summary>
        /// Командное слежение
        /// </summary>
        public LzgLimitEnumWithValue TrackCmd
        {
            get { return (LzgLimitEnumWithValue) this["TX_CONFIG_DecreaseLevelTC"]; }
        }

        /// <summary>
        /// Управляющее слежение
        /// </summary>
        public LzgLimitEnumWithValue DPUTrackCmd
        {
            get { return (LzgLimitEnumWithValue) this["DPU_trackTeam"]; }
        }

        /// <summary>
        /// Количество запассной "ЦС" - в секундах ВЧ, предупреждение.
        /// </summary>
        public LzgLimitRange ProtectSecureSignStockWarningLevelLimit
        {
            // Nothing is cached here. Without the entry, every call builds a new default of 3 to
            // 15 with 10 selected, so changes made to a returned default are not kept.
            get { return ((LzgLimitRange)this["DPU_reserveDcOnWarning"]) ?? new LzgLimitRange{DefaultValue = "10", Max = 15, Min = 3, Step = 1}; }
        }

        /// <summary>
        /// Настройка тайм-аута tдоп "Манипуляция по времени"
        /// </summary>

        public LzgLimitRange TimeManipulationLimit
        {
            // This is a new default on each call: 0 to 99 in steps of 1, with 0 selected.
            get { return ((LzgLimitRange)this["DPU_timeWithoutManipulation"]) ?? new LzgLimitRange { DefaultValue = "0", Max = 99, Min = 0, Step = 1 }; }
        }

        /// <summary>
        /// Количество запасной "ЦС" - в секундах монитора, предупреждение
        /// </summary>
        public LzgLimitRange SecureSignStockWarningLevelLimit
        {
            // This is a new default on each call: 6 to 22, with 15 selected.
            get { return ((LzgLimitRange)this["DPU_csReserveForWarning"]) ?? new LzgLimitRange { DefaultValue = "15", Max = 22, Min = 6, Step = 1 }; }
        }

        /// <summary>
        /// Порог сигнализации по увеличию мощности сигнала помехи, предупреждение.
        /// </summary>
        public LzgLimitRange WarningSignalNoiseLevelLimit
        {
            // This is a new default on each call: 0 to 20, with 10 selected.
            get { return ((LzgLimitRange)this["DPU_oshThresholdForWarning"]) ?? new LzgLimitRange { DefaultValue = "10", Max = 20, Min = 0, Step = 1 }; }
        }

        /// <summary>
        /// Уровень помехи, блокировка
        /// </summary>
        public LzgLimitRange BlockSignalNoiseLevelLimit
        {
            // This is a new default on each call: 0 to 20, with 6 selected.
            get { return ((LzgLimitRange)this["DPU_oshThresholdForBlocking"]) ?? new LzgLimitRange { DefaultValue = "6", Max = 20, Min = 0, Step = 1 }; }
        }

        /// <summary>
        /// Настройка тайм-аута tосн "Блокировка по ОШ"
        /// </summary>
        public LzgLimitRange SignalNoiseBlockingTimeLimit
        {
            // This is a new default on each call: 5 to 15, with 15 selected.
            get { return ((LzgLimitRange)this["DPU_timeToBlockWithDecreaseInOsh"]) ?? new LzgLimitRange { DefaultValue = "15", Max = 15, Min = 5, Step = 1 }; }
        }

        /// <summary>
        /// Период контроля, блокировка от ложного срабатывания по ОШ (предок)
        /// </summary>
        public LzgLimitEnumWithValue AutoPeriod1
        {
            // Without the entry, the shared choice list from DigitalProcessingData is returned. It
            // is the same object for every caller.
            get { return (LzgLimitEnumWithValue) this["DPU_autocontrolParamsPeriod"] ?? DigitalProcessingData.AutoPeriod1; }
        }

        /// <summary>
        /// Период контроля, блокировка от ложного срабатывания по ОШ (потомок)
        /// </summary>
        public LzgLimitEnumWithValue AutoPeriod2
        {
            get { return (LzgLimitEnumWithValue) this["DPU_autocontrolParamsPeriod2"] ?? DigitalProcessingData.AutoPeriod2; }
        }

        /// <summary>
        /// Центральная частота по умолчанию
        /// </summary>
        private LzgLimitRange centralFreqLimit;

        /// <summary>
        /// Центральная частота, кГц
        /// </summary>
        public LzgLimitRange CentralFreq
        {
            // A loaded entry is looked up on every call. Only the fallback is cached, so the same
            // default object of 17 to 999 kHz with 500 selected is returned each time.
            get { return (LzgLimitRange)this["DPU_f"] ?? (centralFreqLimit ?? (centralFreqLimit = new LzgLimitRange { DefaultValue = "500", Max = 999, Min = 17, Step = 1 })); }
        }

        /// <summary>
        /// Длительность передачи командной информации, мс
        /// </summary>
        private LzgLimitRange transferDurationLimit;

        /// <summary>
        /// Длительность передачи командной информации, мс
        /// </summary>
        public LzgLimitRange TransferDurationLimit
        {
            // This property is cached on first read, whether the value comes from the file or the
            // default. The default is 40 to 100 ms with 50 selected.
            get { return transferDurationLimit ?? (transferDurationLimit = (LzgLimitRange)this["DPU_DurationTransmitCommands"] ?? new LzgLimitRange { DefaultValue = "50", Max = 100, Min = 40, Step = 1 }); }
        }

        /// <summary>
        /// Длительность передачи "слежения", мс
        /// </summary>
        public LzgLimitRange TransferDurationWithTrackingCmdLimit
        {
            get { return (LzgLimitRange)this["DPU_lengthTransmitTrackTeam"] ?? DigitalProcessingData.TransferDurationCmdLimit; }
        }

        public LzgLimitEnumWithValue ProtectTypes
        {
            get { return (LzgLimitEnumWithValue)this["DPU_typeProtects"] ?? DigitalProcessingData.ProtectTypes; }
        }

        /// <summary>
        /// Допустимый уровень задержки по линии связи, мс
        /// </summary>
        public LzgLimitRange LineDelayLimit
        {
            // The range is 0 to 18 ms in steps of 2, so the allowed values are 0, 2, 4 and so on
            // up to 18.
            get { return ((LzgLimitRange)this["DPU_delayOnLine"]) ?? new LzgLimitRange { DefaultValue = "18", Max = 18, Min = 0, Step = 2 }; }
        }

        public LzgLimitEnumWithValue ManipulationTypes
        {
            get { return (LzgLimitEnumWithValue) this["DPU_typeOfManipulation"] ?? DigitalProcessingData.ManipulationTypes; }
        }

        /// <summary>
        /// Длительность задержки команды "сброс", мс
        /// </summary>
        private LzgLimitRange reactionDelayLimit;

        /// <summary>
        /// Длительность задержки команды "сброс", мс
        /// </summary>
        public LzgLimitRange ReactionDelayLimit
        {
            // This property is cached on first read. The built-in default is 1 to 20 ms.
            get { return reactionDelayLimit ?? (reactionDelayLimit = (LzgLimitRange)this["DPU_tdelay"] ?? new LzgLimitRange { DefaultValue = "0", Max = 20, Min = 1, Step = 1 }); }
        }

        /// <summary>
        /// Ограничения для углубления
        /// </summary>
        public LzgLimitEnumWithValue StepRoughLimit
        {
            get { return (LzgLimitEnumWithValue) this["DPU_stepwiseDeepening"] ?? DigitalProcessingData.StepRoughLimit; }
        }

        /// <summary>
        /// Углубление плавное 1
        /// </summary>
        public LzgLimitRange RoughLimitLevel
        {
            // This is a new default on each call: levels 0 to 9.
            get { return ((LzgLimitRange)this["DPU_smoothDeepening1"]) ?? new LzgLimitRange { DefaultValue = "0", Max = 9, Min = 0, Step = 1 }; }
        }

        /// <summary>
        /// Уровень запасной ЦС по ат., предупредительная сигнализация
        /// </summary>
        public LzgLimitRange AlarmSecureSignLevelLimit
        {
            // This is a new default on each call: 0 to 40, with 30 selected.
            get { return ((LzgLimitRange)this["DPU_thresholdCsForWarning"]) ?? new LzgLimitRange { DefaultValue = "30", Max = 40, Min = 0, Step = 1 }; }
        }

        /// <summary>
        /// Уровень запасной ЦС по ат., блокировка
        /// </summary>
        public LzgLimitRange FaultSecureSignalLevelLimit
        {
            // This is a new default on each call: 0 to 40, with 25 selected.
            get { return ((LzgLimitRange)this["DPU_thresholdCsForBlocking"]) ?? new LzgLimitRange { DefaultValue = "25", Max = 40, Min = 0, Step = 1 }; }
        }

        /// <summary>
        /// Протокол обмена
        /// </summary>
        public LzgLimitEnumWithValue ExchangeProtocols
        {
            get { return (LzgLimitEnumWithValue) this["DPU_protocolOfExchange"] ?? DigitalProcessingData.ExchangeProtocols; }
        }

        public LzgLimitEnumWithValue TypesAc
        {
            get { return (LzgLimitEnumWithValue) this["DPU_typeAc"] ?? DigitalProcessingData.TypesAc; }
        }

        /// <summary>
        /// Длительность стартовой посылки, мс
        /// </summary>
        public LzgLimitRange StartDurationLimit
        {
            // This is a new default on each call: 5 to 30 ms, with 20 selected.
            get { return ((LzgLimitRange)this["DPU_lengthOfStartHfTransmitter"]) ?? new LzgLimitRange { DefaultValue = "20", Max = 30, Min = 5, Step = 1 }; }
        }

        /// <summary>
        /// Ослабление ат. при "1", дБ
        /// </summary>
        public LzgLimitRange AttenuatorPulseLimit
        {
            // This is a new default on each call: 5 to 15 dB, with 10 selected.
            get { return ((LzgLimitRange)this["DPU_attenuation2Impulse"]) ?? new LzgLimitRange { DefaultValue = "10", Max = 15, Min = 5, Step = 1 }; }
        }

        /// <summary>
        /// Метод передачи
        /// </summary>
        public LzgLimitEnumWithValue TransferMethods
        {
            get { return (LzgLimitEnumWithValue) this["RX_TX_transfer_type"] ?? DigitalProcessingData.TransferMethod; }
        }

        /// <summary>
        /// Состояния измерительных блоков ВЧ
        /// </summary>
        private LzgLimitEnumWithValue hfMeasuresStates;

        /// <summary>
        /// Состояния измерительных блоков ВЧ
        /// </summary>
        public LzgLimitEnumWithValue HfMeasuresStates
        {
            get
            {
                // This property is cached on first read. Without the entry, the cached value is
                // the shared list from HfMeasuringStates.
                return hfMeasuresStates ??
                       (hfMeasuresStates = ((LzgLimitEnumWithValue) this["DPU_State"]) ??
                                           HfMeasuringStates.MeasureStateNames);
            }
        }

        /// <summary>
        /// Корректор. Параметры для приема синхронизирующих команд по GOOSE (MAC-адрес).
        /// </summary>
        public LzgLimitMacAdress CpLogic_SynchGooseMacLimit
        {
            // This is null when the entry is absent or is not a MAC limit. There is no built-in
            // default.
            get { return this["CpLogic_SynchGooseMacParam"] as LzgLimitMacAdress; }
        }



        /// <summary>
        /// Корректор. Параметры для приема синхронизирующих команд по GOOSE (Идентификатор приложения GOOSE-сообщения).
        /// </summary>
        public LzgLimitRange CpLogic_SynchGooseAppIdLimit
        {
            // This is null when the entry is absent or is not a range. There is no built-in
            // default.
            get { return this["CpLogic_SynchGooseAppIdParam"] as LzgLimitRange; }
        }

        /// <summary>
        /// Время тайм-аута соединения, с
        /// </summary>
        public LzgLimitRange TimeOutLimit
        {
            // This is a new default on each call: 3 to 60 s, with 60 selected.
            get { return (this["TWFL_ConnectionTimeOut"] as LzgLimitRange) ?? new LzgLimitRange{DefaultValue = "60", Max = 60, Min = 3, Step = 1};}
        }

        /// <summary>
        /// Количество попыток присоединения, раз
        /// </summary>
        public LzgLimitRange AttemptCountLimit
        {
            // This is a new default on each call: 3 to 30 attempts, with 3 selected.
            get { return (this["TWFL_Connection_TimeOut"] as LzgLimitRange) ?? new LzgLimitRange { DefaultValue = "3", Max = 30, Min = 3, Step = 1 }; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предел температуры
        /// </summary>
        public LzgLimitRange DIO_Temp_ThresHoldUpErrLimit
        {
            // The as-cast means a wrongly typed entry also falls back to the shared default from
            // LineInterfaceData. The other SFP threshold accessors below follow the same rule.
            get { return (this["Temp_ThresHoldUppErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Temp_ThresHoldUppErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предел температуры
        /// </summary>
        public LzgLimitRange DIO_Temp_ThresHoldDownErrLimit
        {
            get { return (this["Temp_ThresHoldDownErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Temp_ThresHoldDownErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предупр. температуры
        /// </summary>
        public LzgLimitRange DIO_Temp_ThresHoldUpWarnLimit
        {
            get { return (this["Temp_ThresHoldUpWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Temp_ThresHoldUppWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предупр. температуры
        /// </summary>
        public LzgLimitRange DIO_Temp_ThresHoldDownWarnLimit
        {
            get { return (this["Temp_ThresHoldDownWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Temp_ThresHoldDownWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предел напряжения
        /// </summary>
        public LzgLimitRange DIO_Voltage_ThresHoldUpErrLimit
        {
            get { return (this["Voltage_ThresHoldUppErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Voltage_ThresHoldUppErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предел напряжения
        /// </summary>
        public LzgLimitRange DIO_Voltage_ThresHoldDownErrLimit
        {
            get { return (this["Voltage_ThresHoldDownErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Voltage_ThresHoldDownErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предупр. напряжения
        /// </summary>
        public LzgLimitRange DIO_Voltage_ThresHoldUpWarnLimit
        {
            get { return (this["Voltage_ThresHoldUpWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Voltage_ThresHoldUppWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предупр. напряжения
        /// </summary>
        public LzgLimitRange DIO_Voltage_ThresHoldDownWarnLimit
        {
            get { return (this["Voltage_ThresHoldDownWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Voltage_ThresHoldDownWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предел тока смещения
        /// </summary>
        public LzgLimitRange DIO_Current_ThresHoldUpErrLimit
        {
            get { return (this["Current_ThresHoldUppErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Current_ThresHoldUppErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предел тока смещения
        /// </summary>
        public LzgLimitRange DIO_Current_ThresHoldDownErrLimit
        {
            get { return (this["Current_ThresHoldDownErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Current_ThresHoldDownErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предупр. тока смещения
        /// </summary>
        public LzgLimitRange DIO_Current_ThresHoldUpWarnLimit
        {
            get { return (this["Current_ThresHoldUpWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Current_ThresHoldUppWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предупр. тока смещения
        /// </summary>
        public LzgLimitRange DIO_Current_ThresHoldDownWarnLimit
        {
            get { return (this["Current_ThresHoldDownWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_Current_ThresHoldDownWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предел передающей мощности
        /// </summary>
        public LzgLimitRange DIO_TransPower_ThresHoldUpErrLimit
        {
            get { return (this["TransPower_ThresHoldUppErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_TransmitterPower_ThresHoldUppErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предел передающей мощности
        /// </summary>
        public LzgLimitRange DIO_TransPower_ThresHoldDownErrLimit
        {
            get { return (this["TransPower_ThresHoldDownErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_TransmitterPower_ThresHoldDownErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предупр. передающей мощности
        /// </summary>
        public LzgLimitRange DIO_TransPower_ThresHoldUpWarnLimit
        {
            get { return (this["TransPower_ThresHoldUpWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_TransmitterPower_ThresHoldUppWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предупр. передающей мощности
        /// </summary>
        public LzgLimitRange DIO_TransPower_ThresHoldDownWarnLimit
        {
            get { return (this["TransPower_ThresHoldDownWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_TransmitterPower_ThresHoldDownWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предел принимаемой мощности
        /// </summary>
        public LzgLimitRange DIO_RecPower_ThresHoldUpErrLimit
        {
            get { return (this["RecPower_ThresHoldUppErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_ReceiverPower_ThresHoldUppErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предел принимаемой мощности
        /// </summary>
        public LzgLimitRange DIO_RecPower_ThresHoldDownErrLimit
        {
            get { return (this["RecPower_ThresHoldDownErrLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_ReceiverPower_ThresHoldDownErrLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Верхний предупр. принимаемой мощности
        /// </summary>
        public LzgLimitRange DIO_RecPower_ThresHoldUpWarnLimit
        {
            get { return (this["RecPower_ThresHoldUpWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_ReceiverPower_ThresHoldUppWarnLimit; }
        }

        /// <summary>
        /// СУТС ДИО. Нижний предупр. принимаемой мощности
        /// </summary>
        public LzgLimitRange DIO_RecPower_ThresHoldDownWarnLimit
        {
            get { return (this["RecPower_ThresHoldDownWarnLimit"] as LzgLimitRange) ?? LineInterfaceData.SFPModules_ReceiverPower_ThresHoldDownWarnLimit; }
        }


        /// <summary>
        /// This field holds the cached result of DIO_CommandCountValues.
        /// </summary>
        private LzgLimitEnumWithValue commandCountValues;

        /// <summary>
        /// ДИО. Синхронизирующий ввод
        /// </summary>
        public LzgLimitEnumWithValue DIO_SyncLineInterface
        {
            // A key declared with another limit type throws here. A missing key falls back to the
            // shared choice list from LineInterfaceData.
            get { return (LzgLimitEnumWithValue)this["DIU_syncIface"] ?? LineInterfaceData.DIO_SyncLineInterface; }
        }

        /// <summary>
        /// DIO. ДИО. Время порога тестирования шлейфа
        /// </summary>
        public LzgLimitRange DIU_TimeThresholdLoopTesting
        {
            get { return (this["DIU_timeThresholdLoopTesting"] as LzgLimitRange) ?? LineInterfaceData.DIO_LoopTestingTime; }
        }

        /// <summary>
        /// Кол. страниц, буфер данных
        /// </summary>
        public LzgLimitRange DIU_CommandSetParamAddresLimit
        {
            get { return (LzgLimitRange)this["DIU_transmitAddr"] ?? LineInterfaceData.CommandSetParamAddres_Limit; }
        }

        /// <summary>
        /// Кол. двоек, передаваемых за один раз
        /// </summary>
        public LzgLimitEnumWithValue DIO_CommandCountValues
        {
            // This property is cached on first read. Without the entry, the shared list from
            // LineInterfaceData is cached.
            get { return commandCountValues ??
                (commandCountValues = ((LzgLimitEnumWithValue)this["DIU_countSetsForReceive"]) ??
                LineInterfaceData.DIO_CommandCountValues); }
        }

        /// <summary>
        /// Порог дополнительного тестирования
        /// </summary>
        public LzgLimitRange DPU_TestThresHold_Limit
        {
            // The as-cast binds before ??, so both a missing entry and a wrongly typed entry give
            // the shared default.
            get { return this["DPU_TestThresHold_Limit"] as LzgLimitRange ?? LineInterfaceData.DPU_TestThresHold_Limit; }
        }

        /// <summary>
        /// Тип параметра, выдаваемого на выход РУ защиты
        /// </summary>
        public LzgLimitEnumWithValue DPU_ParameterType
        {
            get { return this["DPU_ParametrType"] as LzgLimitEnumWithValue ?? LineInterfaceData.DPU_ParameterType; }
        }

        /// <summary>
        /// Длительность передачи "сброса", мс
        /// </summary>
        private LzgLimitRange transmDurationCommandLimit;

        /// <summary>
        /// Длительность передачи "сброса", мс
        /// </summary>
        public LzgLimitRange TransmDurationCommandLimit
        {
            // This property is cached on first read. Without the entry, the shared default from
            // DigitalProcessingData is cached.
            get { return transmDurationCommandLimit ?? (transmDurationCommandLimit = (LzgLimitRange)this["DPU_TransmDelayCommandLimit"] ?? DigitalProcessingData.TransmDelayCommandLimit); }
        }

        #endregion
        #region Корректор фаз

        /// <summary>
        /// Сравнительный порох (предок)
        /// </summary>
        private LzgLimitRange roughtLimitLevel;
        #endregion

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="LzgLimitsList"/>.
        /// </summary>
        /// <param name="owner">Владелец</param>
        public LzgLimitsList(LzgConfig2 owner) : base(owner)
        {
        }

        /// <summary>
        /// Загрузить
        /// </summary>
        /// <param name="lzgLoader">Объект, реализующий загрузчик ltc-файла</param>
        internal void Load(IETALReader lzgLoader)
        {
            // считываем все ограничения из файла
            int elementsCount = lzgLoader.GetElementsCount(ComponentName);
            for (int i = 0; i < elementsCount; i++)
            {
                string elementKey = lzgLoader.Section(ComponentName).ElementKey(i);
                // A missing type parameter reads as 0. Whatever LzgLimitType value that maps to
                // decides the branch. A type with no case below leaves limit null, and the element
                // is skipped.
                var type = (LzgLimitType)lzgLoader.ReadElementParameterAsInt(ComponentName, elementKey, 12, 0);
                LzgLimitBase limit = null;
                switch (type)
                {
                    case LzgLimitType.Range:
                        // For a range, parameter 13 is Max, 14 is Min and 15 is Step. A missing
                        // one reads as 0.
                        limit = new LzgLimitRange
                        {
                            Max = lzgLoader.ReadElementParameterAsDouble(ComponentName, elementKey, 13, 0),
                            Min = lzgLoader.ReadElementParameterAsDouble(ComponentName, elementKey, 14, 0),
                            Step = lzgLoader.ReadElementParameterAsDouble(ComponentName, elementKey, 15, 0)
                        };
                        break;
                    case LzgLimitType.Enum:
                        var enumValues = new List<string>();
                        // Parameter 13 holds the count of choices, and the choices follow one per
                        // index from 14. For example, a count of 3 reads indices 14, 15 and 16. A
                        // count of 0 or a missing count gives an empty list.
                        int enumsCount = lzgLoader.ReadElementParameterAsInt(ComponentName, elementKey, 13, 0);
                        for (int j = 0; j < enumsCount; j++)
                            enumValues.Add(lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, 14 + j, ""));

                        limit = new LzgLimitEnum
                        {
                            Values = enumValues
                        };
                        break;
                    case LzgLimitType.EnumWithValue:
                        var enumValuesWithVal = new List<EnumWithValue>();
                        int enumsCountWithVal = lzgLoader.ReadElementParameterAsInt(ComponentName, elementKey, 13, 0);
                        // Each choice takes three consecutive parameters: Ru name, En name, then
                        // value. So a count of 2 reads indices 14 to 19.
                        int offsetWithVal = 14;
                        for (int j = 0; j < enumsCountWithVal; j++)
                        {
                            enumValuesWithVal.Add(new EnumWithValue
                            {
                                Name_Param =
                                {
                                    Ru =
                                        lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, offsetWithVal,
                                            string.Empty),
                                    En =
                                        lzgLoader.ReadElementParameterAsString(ComponentName, elementKey,
                                            offsetWithVal + 1, string.Empty)
                                },
                                Value =
                                    lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, offsetWithVal + 2, "")
                            });
                            // Step over the three parameters just read, so the next choice starts
                            // on its own Ru name.
                            offsetWithVal += 3;
                        }

                        limit = new LzgLimitEnumWithValue
                        {
                            Values = enumValuesWithVal,
                            Unit = Owner.UnitList[lzgLoader.ReadElementParameterAsInt(ComponentName, elementKey, 1, 1) - 1]
                        };
                        break;
                    case LzgLimitType.Flag:
                        // For a flag, parameter 13 is the value written when unchecked and 14 is
                        // the value written when checked.
                        var flagSetting = new LimitFlagValue
                        {
                            UncheckValue = lzgLoader.ReadElementParameterAsDouble(ComponentName, elementKey, 13, 0),
                            CheckValue = lzgLoader.ReadElementParameterAsDouble(ComponentName, elementKey, 14, 0)
                        };
                        limit = new LzgLimitFlag
                        {
                            Value = flagSetting
                        };
                        break;
                    case LzgLimitType.String:
                        // String limits allow Russian letters and digits unless parameters 13 or
                        // 14 say otherwise.
                        limit = new LzgLimitString
                        {
                            AllowUseRusChars = lzgLoader.ReadElementParameterAsBool(ComponentName, elementKey, 13, true),
                            AllowUseDigits = lzgLoader.ReadElementParameterAsBool(ComponentName, elementKey, 14, true)
                        };
                        break;
                    case LzgLimitType.IPAdress:
                        // A zero IP address is allowed unless parameter 13 says otherwise.
                        limit = new LzgLimitIPAdress
                        {
                            AllowUseZeroIP = lzgLoader.ReadElementParameterAsBool(ComponentName, elementKey, 13, true),
                        };
                        break;
                    case LzgLimitType.MacAdress:
                        limit = new LzgLimitMacAdress();
                        break;
                    case LzgLimitType.FlagsSet:
                        var flagValues = new List<LimitFlagsSetValue>();
                        int flagsetCount = lzgLoader.ReadElementParameterAsInt(ComponentName, elementKey, 13, 0);
                        // Flag sets use the same three-parameter stride as the choice lists, but
                        // the third item is a ulong mask instead of a string value.
                        int offsetFlagSet = 14;
                        for (int j = 0; j < flagsetCount; j++)
                        {
                            flagValues.Add(new LimitFlagsSetValue
                            {
                                Name_Param =
                                {
                                    Ru =
                                        lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, offsetFlagSet,
                                            string.Empty),
                                    En =
                                        lzgLoader.ReadElementParameterAsString(ComponentName, elementKey,
                                            offsetFlagSet + 1, string.Empty)
                                },
                                AddingMask =
                                    lzgLoader.ReadElementParameterAsULong(ComponentName, elementKey, offsetFlagSet + 2, 0)
                            });
                            offsetFlagSet += 3;
                        }
                        limit = new LzgLimitFlagsSet
                        {
                            Values = flagValues
                        };
                        break;
                    case LzgLimitType.RadioButton:
                        limit = new LzgLimitRadioButton();
                        break;
                }
                if(limit != null)
                {
                    //Name should be read from the config file
                    limit.Owner = this;
                    // The element key becomes the name in every language. The name indexer matches
                    // on this key, so the typed accessors find the limit by the exact key from the
                    // file.
                    limit.Name_Param.En = limit.Name_Param.Es = limit.Name_Param.Ru = elementKey;
                    // The default value is kept as a raw string. Typed readers such as
                    // MaxModuleBinaryInput parse it later.
                    limit.DefaultValue = lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, 0, string.Empty);
                    limit.IsEditable = lzgLoader.ReadElementParameterAsBool(ComponentName, elementKey, 2, false);
                    limit.IsVisible = lzgLoader.ReadElementParameterAsBool(ComponentName, elementKey, 3, false);
                    limit.IsEditableInCZGGenerator = lzgLoader.ReadElementParameterAsBool(ComponentName, elementKey, 6, false);
                    limit.ParamName_Param.Ru = lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, 10, string.Empty);
                    limit.ParamName_Param.En = lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, 11, string.Empty);
                    limit.LimitType = type;
                    // Limits are added in file order. A duplicate key adds a second entry, but the
                    // name indexer always returns the first one.
                    Add(limit);
                }
            }
        }
    }
}
