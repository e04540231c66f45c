/*
 * Describes one sensor output placed in an SV block's ASDU, plus a static table of SV constants.
 * The output reads its owning ASDU, so ASDU must be assigned before OutputIndex, Diapasons,
 * InputMode or CheckEnableSignal are read. From that ASDU it derives its index, its measurement
 * ranges and two per-output flags. The flags come from ASDU bit masks indexed by Index.
 * OutputIndex also uses CheckEnableSignal to skip disabled outputs when the configuration is the
 * CP-SV variant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using static System.Linq.Enumerable;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    /// <summary>
    /// Shares its sensor parameter with the owning CzgSvBlock, which the constructor passes to
    /// CreateCzgParameter.
    /// </summary>
    [Serializable]
    public class CzgSvSensorOutput : CZGObject<CzgSvBlock>, ICzgSensorOutput2
    {
        /// <summary>
        /// Параметр "Сенсор"
        /// </summary>
        public ICzgParameter<CzgSensorBlock2> _sensor;

        /// <summary>
        /// Номер сенсорного выхода (относительный)
        /// </summary>
        public int OutputIndex
        {
            // Returns 0 when the sensor is not a CzgSvBlock or no ASDU is assigned. Otherwise it
            // adds this output's position in ASDU.SensorOutputs to the ASDU's base index. Example:
            // base 16 and outputs [A enabled, B disabled, C enabled] give C the value 16+1=17 in
            // CP-SV mode and 16+2=18 otherwise.
            get
            {
                // Sensor is typed CzgSensorBlock2, so this cast succeeds only when the chosen
                // sensor is itself an SV block.
                var virtualBlock = Sensor as CzgSvBlock;
                if (virtualBlock == null)
                    return 0;
                if (this.ASDU == null)
                    return 0;
                var czgConfig = virtualBlock.Owner.CzgConfig;
                var indexBase = virtualBlock.BaseSensorOutputIndexForASDU(this.ASDU);

                // In CP-SV configurations, positions count only outputs whose enable bit is set,
                // so disabled outputs do not consume index numbers.
                if (czgConfig is CzgConfig2 cfg && cfg.IsCpSvVersion())
                {
                    return indexBase + ASDU.SensorOutputs.Where(x => x.CheckEnableSignal()).ToList().IndexOf(this);
                }

                return indexBase + ASDU.SensorOutputs.ToList().IndexOf(this);
            }
        }

        /// <summary>
        /// Индекс в потоке. С учётом выключенных в потоке
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Сенсор на выходе з которого берзся данные
        /// </summary>
        public CzgSensorBlock2 Sensor
        {
            // Reads and writes go through the parameter object created in the constructor, not
            // through a plain field.
            get => GetCzgParameterValue(_sensor);
            set => SetCzgParameterValue(_sensor, value);
        }

        /// <summary>
        /// Свойство устанавливается при добавлении/удалении сенсорных выходов на ASDU
        /// </summary>
        public CzgSvBlockASDU ASDU { get; set; }

        public CzgSvSensorOutput(CzgSvBlock owner) : base(owner)
        {
            _sensor = CreateCzgParameter<CzgSensorBlock2>(owner);
        }

        /// <summary>
        /// Built anew on every read, so callers get a fresh list each time.
        /// </summary>
        public IList<LzgSensorOutputDiapason> Diapasons => GetDiapasons();

        private IList<LzgSensorOutputDiapason> GetDiapasons()
        {
            // The CPU SV block's parameters are preferred. When LzgBlock is not that type, it is
            // read as an SMV sensor through smv.
            var cpu4 = ASDU.Owner.LzgBlock as LzgCpuSvBlock;
            var smv = ASDU.Owner.LzgBlock as LzgSensorSmv2;

            var currentDiapasons = cpu4 != null ? cpu4.CurrentParameters.Diapasons : smv.CurrentParameters.SensorOutput.Diapasons;
            var voltageDiapasons = cpu4 != null ? cpu4.VoltageParameters.Diapasons : smv.VoltageParameters.SensorOutput.Diapasons;

            // Picks current or voltage ranges from the ASDU's data set type. Any type not listed
            // returns an empty list.
            switch (ASDU.DataSetType)
            {
                // Depends on LzgSensorOutput, which must be assigned before Diapasons is read for
                // this data set type.
                case SVDataSetType.IU:
                    {
                        // в прошивке CPU4 версии не ниже 4.1.1.4 появились элементы дата сета, которые в зависимости от входного сенсора, могут иметь тип тока или напряжения
                        return LzgSensorOutput.Parameters.InputType == LZG.SensorInputType.Current ? currentDiapasons.ToList() : voltageDiapasons.ToList();
                    }
                case SVDataSetType.Four_I:
                case SVDataSetType.Three_I:
                case SVDataSetType.One_I:
                    return currentDiapasons.ToList();
                case SVDataSetType.Four_U:
                case SVDataSetType.Three_U:
                case SVDataSetType.One_U:
                    return voltageDiapasons.ToList();
                default:
                    return Enumerable.Empty<LzgSensorOutputDiapason>().ToList();
            }
        }

        /// <summary>
        /// Текущие параметры, записанные в записанный модульСЗГ
        /// </summary>
        public LzgSensorOutput2 LzgSensorOutput { get; set; }

        /// <summary>
        /// Режим формирования отсчетов на выходе сенсора
        /// 0 - сенсор формирует выходной сигнал в соответствии с параметром «Формат данных в потоке»
        /// 1 - сенсор присылает цифровые отсчеты
        /// </summary>
        public InputSensorMode InputMode
        {
            get
            {

                // Tests bit Index of FullMask. Example: mask 0b0101 with Index 2 gives DC, and
                // with Index 1 gives AC. Index counts disabled outputs too, so it can differ from
                // OutputIndex.
                var mask = this.ASDU.FullMask;
                var fl = (mask & (1 << (Index))) > 0;
                return fl ? InputSensorMode.DC : InputSensorMode.AC;
            }
        }

        /// <summary>
        /// Проверить является ли сенсорный выход типом выключен
        /// </summary>
        /// <returns></returns>
        public bool CheckEnableSignal()
        {
            // Returns true when bit Index of TypeChannelMaskEnable is set. OutputIndex treats only
            // those outputs as counted in CP-SV mode.
            var mask = this.ASDU.TypeChannelMaskEnable;
            var fl = (mask & (1 << (Index))) > 0;
            return fl;
        }
    }

    /// <summary>
    /// Holds the shared SV settings: load/save section keys, default stream values, capacity limits
    /// and a traffic table. TrafficValues is keyed by (slice frequency, sensor count).
    /// </summary>
    public class CzgFeaturesSv
    {
        /// <summary>
        /// These strings name sections in saved configurations, so changing them breaks reading
        /// files written with the old names.
        /// </summary>
        public const string SvVirtualBlocksCountSectionLoadSave = "SV_VIRTUAL_COUNT";
        public const string SvEthernetIdLoadSave = "SV_ETHERNET_ID";

        public static readonly string DefaultMacAddressSv = "010CCD040000";
        public static readonly string DefaultAppIdHexSv = "7FFF";
        public static readonly int DefaultAppIdDecSv = 32767;
        public static readonly string DefaultFormatSvId = "svID{0}";
        public static readonly int LsbI001 = 1;
        public static readonly int LsbI0001 = 2;
        /// <summary>
        /// These three frequencies, each paired with a sensor count from 1 to 8, are the only keys
        /// in TrafficValues. Tuple compares by value, so Tuple.Create(SliceFrequency80, 8) finds
        /// 5.568. Any other pair is absent from the dictionary.
        /// </summary>
        public static readonly int SliceFrequency80 = 80;
        public static readonly int SliceFrequency96 = 96;
        public static readonly int SliceFrequency288 = 288;
        public static readonly string LzgVersionCpSv = "4.1.1.4";
        public static readonly string CzgVersionCpSv = "4.5.1.4";
        public static readonly string LzgSvVersionSupported = "4.1.1.1";
        public static readonly int DefaultIdVlanEnable = 2;
        public static readonly int DefaultIdValnDisabled = 0;
        public static readonly int DefaultSizeBoxSv = 235;
        public static readonly string PrefixThreadSvName = "SV_";
        public static readonly int PrefixSvNameLength = 3;
        public static readonly int IndexOfFlowMeasurementsChanelType = 13;
        /// <summary>
        /// Lists the exact version strings compared for this feature. A version absent from the
        /// array does not match.
        /// </summary>
        public static readonly string[] CzgUiEnableSv = { "4.5.1.1", "4.5.1.2", "4.5.1.3", "4.5.1.4" };
        public static readonly int MaxStreamsForAllBlocks = 44;
        public static readonly int MaxSensorOutputsInVirtualSvBLock = 9;
        public static readonly int SmvBlocksStatesGeneralCount = 9;
        public static readonly int MaxSensorOutputsInSvBlock = 18000;
        public static readonly int MaxAllSensorOutputsCount = 45000;
        public static readonly int MaxSensorOutputsInAsdu = 8;
        public static readonly int IndexStartVoltageMask = 4;
        public static readonly ushort DefaultMaskCurrentAndVoltage = 0;
        public static readonly int CountTotalCountersDescriptionProtocol = 24;
        public static readonly double MaxNetworkTrafficInBlock = 66.6667;
        public static readonly string PacketTtlLoadSave = "SV_PACKET_TTL";
        public static readonly string DataSetLoadSave = "SV_CONFIG_ONLY_DATA_SET";
        public static readonly string ControlBlockLoadSave = "SV_CONFIG_ONLY_CONTROL_BLOCK";
        public static readonly string AsduNameLoadSave = "SV_ASDU_NAME";

        /// <summary>
        /// Словарь значений трафика [Tuple<Frequency, sensorCount>, Traffic].
        /// </summary>
        public static readonly Dictionary<Tuple<int, int>, double> TrafficValues = new Dictionary<Tuple<int, int>, double>()
        {
            { Tuple.Create(SliceFrequency80, 8), 5.568 }, { Tuple.Create(SliceFrequency80, 7), 5.282 },
            { Tuple.Create(SliceFrequency80, 6), 4.978 }, { Tuple.Create(SliceFrequency80, 5), 4.674 },
            { Tuple.Create(SliceFrequency80, 4), 4.370 }, { Tuple.Create(SliceFrequency80, 3), 4.047 },
            { Tuple.Create(SliceFrequency80, 2), 3.724 }, { Tuple.Create(SliceFrequency80, 1), 3.401 },
            { Tuple.Create(SliceFrequency96, 8), 5.6256 }, { Tuple.Create(SliceFrequency96, 7), 5.3376 },
            { Tuple.Create(SliceFrequency96, 6), 5.0304 }, { Tuple.Create(SliceFrequency96, 5), 4.7232 },
            { Tuple.Create(SliceFrequency96, 4), 4.4160 }, { Tuple.Create(SliceFrequency96, 3), 4.0896 },
            { Tuple.Create(SliceFrequency96, 2), 3.7632 }, { Tuple.Create(SliceFrequency96, 1), 3.4368 },
            { Tuple.Create(SliceFrequency288, 8), 14.65 }, { Tuple.Create(SliceFrequency288, 7), 13.7284 },
            { Tuple.Create(SliceFrequency288, 6), 12.8068 }, { Tuple.Create(SliceFrequency288, 5), 11.8852 },
            { Tuple.Create(SliceFrequency288, 4), 10.9636 }, { Tuple.Create(SliceFrequency288, 3), 10.042 },
            { Tuple.Create(SliceFrequency288, 2), 9.1202 }, { Tuple.Create(SliceFrequency288, 1), 8.1984 }
        };

        /// <summary>
        /// Accepts one or more ASCII letters, digits or underscores for the whole name. An empty
        /// name, spaces or Cyrillic letters do not match.
        /// </summary>
        public static readonly string PatternNameControlBlock = "^[a-zA-Z0-9_]+$";

        /// <summary>
        /// None is declared last, so adding members before it changes its underlying integer value.
        /// </summary>
        public enum SignalTypes
        {
            Ia, Ib, Ic, In, Ua, Ub, Uc, Un, I, U, None
        }
    }
}
