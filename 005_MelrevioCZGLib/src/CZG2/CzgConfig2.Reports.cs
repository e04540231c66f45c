using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    // Settings data the terminal's settings report (015 DocxSettingReportCreator) reads from the configuration.
    public partial class CzgConfig2
    {
        private CzgGlobalDataSettings _globalDataSettings;
        private LzgReportConfig _lzgConfig;
        private readonly Dictionary<int, UskoreniePriv> _uskoreniePriv = new Dictionary<int, UskoreniePriv>();

        /// <summary>Общие настройки терминала: сеть, синхронизация, осциллограф, версии блоков.</summary>
        public CzgGlobalDataSettings GlobalDataSettings
        {
            get { return _globalDataSettings ?? (_globalDataSettings = new CzgGlobalDataSettings(this)); }
        }

        /// <summary>Настройки LZG, выводимые в отчёт уставок.</summary>
        public LzgReportConfig LzgConfig
        {
            get { return _lzgConfig ?? (_lzgConfig = new LzgReportConfig()); }
        }

        /// <summary>Номинальные значения расчётной формы (Uн, Iн, U0н, Uсн).</summary>
        public CzgCalcForm Calcform { get; } = new CzgCalcForm();

        /// <summary>Размерности (тики) уставок времени.</summary>
        public List<CzgDimension> Dimensions { get; } = new List<CzgDimension>();

        /// <summary>Делитель фазного напряжения к линейному.</summary>
        public double CalcULinear { get; set; } = 1;

        /// <summary>Делитель фазного тока к линейному.</summary>
        public double CalcILinear { get; set; } = 1;

        /// <summary>Наибольшее число квантов цикла осциллографа.</summary>
        public int OscCycleMaxQuanta { get; set; }

        /// <summary>Времена срабатывания ускорений группы уставок groupIndex.</summary>
        public UskoreniePriv UskoreniePriv(int groupIndex)
        {
            UskoreniePriv result;
            if (!_uskoreniePriv.TryGetValue(groupIndex, out result))
                _uskoreniePriv[groupIndex] = result = new UskoreniePriv();
            return result;
        }
    }

    public class CzgGlobalDataSettings
    {
        public CzgGlobalDataSettings(CzgConfig2 czgConfig)
        {
            CzgConfig = czgConfig;
        }

        public CzgConfig2 CzgConfig { get; private set; }
        public CzgLanSetting LocalLanSetting { get; } = new CzgLanSetting();
        public CzgLanSetting RemoteLanSetting { get; } = new CzgLanSetting();
        public CzgSynchroMode SynchroMode { get; } = new CzgSynchroMode();
        public CzgDimension ProtectionDimension { get; set; } = new CzgDimension { Tick = 1, In = 1 };
        public bool OscillographingEnabled { get; set; }
        public int AnalogChannelCount { get { return OscInformation.AnalogNames.Count; } }
        public CzgOscInformation OscInformation { get; } = new CzgOscInformation();
        public int OscMemoryCyclePeriodCount { get; set; }
        public CzgDimension FixedPartOsc { get; set; } = new CzgDimension();
        public int OscDigitalLatency { get; set; }
        public int OscAnalogLatency { get; set; }
        public bool TestControlEnabled { get; set; }
        public List<CzgTestVector> TestBlockVectors { get; } = new List<CzgTestVector>();
        public CzgSensorBlockCoefficients SensorBlock { get; set; }
        public CzgTermFileVersionInfo TermFileVersionInfo { get; } = new CzgTermFileVersionInfo();
        public int AnalogConfigCount { get; set; }
        public CzgAnalogConfig AnalogConfigsMainPart { get; } = new CzgAnalogConfig();
        public CzgEthernetParameters EthernetParameters { get; } = new CzgEthernetParameters();
    }

    public class CzgIpAddress
    {
        public uint Value { get; set; }

        /// <summary>Адрес в виде "a.b.c.d", старший байт первым.</summary>
        public string ToStr()
        {
            return string.Join(".", new[] { 24, 16, 8, 0 }.Select(shift => ((Value >> shift) & 0xFF).ToString()));
        }

        public string GetIPv4()
        {
            return ToStr();
        }
    }

    public class CzgLanSetting
    {
        public CzgIpAddress IpAddress { get; } = new CzgIpAddress();
        public CzgIpAddress SubNetMask { get; } = new CzgIpAddress();
    }

    public class CzgSynchroMode
    {
        public bool Enabled { get; set; }
        public int Console { get; set; }
        public int NetworkAddress { get; set; }
        public int NetworkDiscretizationPeriod { get; set; }
        public int SynchroPulsePeriod { get; set; }
        public int SynchroPulseWidth { get; set; }
        public int DateTimeShift { get; set; }
        public int GPSTimeCodeDifference { get; set; }
    }

    public class CzgDimension
    {
        /// <summary>Число единиц хранения в одной миллисекунде.</summary>
        public int Tick { get; set; }
        /// <summary>Номинальный ток.</summary>
        public double In { get; set; }

        public override string ToString()
        {
            return Tick.ToString();
        }
    }

    public class CzgOscInformation
    {
        public List<string> AnalogNames { get; } = new List<string>();
        public int DigitalCount { get; set; }
    }

    public class CzgTestVector
    {
        public int Amplitude { get; set; }
    }

    public class CzgAdcChunk
    {
        public string Tag { get; set; }
        public List<double> Coefficients { get; } = new List<double>();
    }

    public class CzgAdcChunksPart
    {
        public List<CzgAdcChunk> Chunks { get; } = new List<CzgAdcChunk>();
    }

    public class CzgSensorBlockCoefficients
    {
        public CzgAdcChunksPart AnalogsPart { get; } = new CzgAdcChunksPart();
        public CzgAdcChunksPart AnalogsPart7DpPart { get; } = new CzgAdcChunksPart();
        public List<CzgAdcChunk>[] AnalogsPart4DpRegisters { get; set; } = new List<CzgAdcChunk>[0];
    }

    public class CzgTermFileVersionInfo
    {
        public double SensorBlockVersion38 { get; set; }
        public double SensorBlockVersion33 { get; set; }
    }

    public class CzgAnalogConfig
    {
        public bool IsNull { get; set; }
        public int Version { get; set; }
    }

    public class CzgFirmwareConfig
    {
        public int FirmwareVersion { get; set; }
    }

    public class CzgEthernetDevice
    {
        public CzgIpAddress MainIp { get; } = new CzgIpAddress();
        public CzgIpAddress MainMask { get; } = new CzgIpAddress();
        public bool IsPrimary { get; set; }
        public bool IsAllowedToReserve { get; set; }
    }

    public class CzgEthernetParameters
    {
        public CzgEthernetDevice KSP1 { get; } = new CzgEthernetDevice();
        public CzgEthernetDevice KSP2 { get; } = new CzgEthernetDevice();
    }

    public class CzgCalcForm
    {
        public double Unh { get; set; }
        public double Inh { get; set; }
        public double Uzh { get; set; }
        public double Uch { get; set; }
    }

    public class LzgSynchroMode
    {
        public int Mode { get; set; }
        public int Enabled { get; set; }
        public int Console { get; set; }
        public int NetworkAddress { get; set; }
        public int NetworkDiscretizationPeriod { get; set; }
        public int SynchroPulsePeriod { get; set; }
        public int SynchroPulseWidth { get; set; }
        public int GpsTimeShift { get; set; }
        public int GpsTimeCodeDifference { get; set; }
    }

    public class LzgDigitalBlockInfo
    {
        public int BlockCount { get; set; }
    }

    public class LzgIndicationPanelInfo
    {
        public List<int> RowSignalIndexCompliance { get; } = new List<int>();
        /// <summary>Число строк панели; не меньше четырёх постоянных строк.</summary>
        public int RowCount { get; set; } = 4;
    }

    public class LzgReportConfig
    {
        public LzgSynchroMode SynchroMode { get; } = new LzgSynchroMode();
        public CzgOscInformation OscInformation { get; } = new CzgOscInformation();
        public int AnalogMeasuringChannelsCount { get; set; }
        public int Version { get; set; }
        public LzgDigitalBlockInfo DigitalBlock { get; } = new LzgDigitalBlockInfo();
        public int ProtectionCount { get; set; }
        public LzgIndicationPanelInfo IndicationPanelBlock { get; } = new LzgIndicationPanelInfo();
    }

    /// <summary>Ускорение (РС УСК) группы уставок.</summary>
    public class RsUsk
    {
        public string Name { get; set; }
        public int DimensionIndex { get; set; }
        public int DelayTime { get; set; }
        public int OscillographyImpulseTime { get; set; }
        public int ResetDelayTime { get; set; }
    }

    /// <summary>Логическое ускорение (ЛОГ РС УСК) группы уставок.</summary>
    public class LogRSUsk : RsUsk
    {
    }

    /// <summary>Времена срабатывания ускорений, мс, по имени ускорения.</summary>
    public class UskoreniePriv
    {
        public Dictionary<string, double> RsUskOperationTimes { get; } = new Dictionary<string, double>();
        public Dictionary<string, double> LogRsUskOperationTimes { get; } = new Dictionary<string, double>();

        public double GetRsUskOperationTime(string name)
        {
            double time;
            return name != null && RsUskOperationTimes.TryGetValue(name, out time) ? time : 0;
        }

        public double GetLogRsUskOperationTime(string name)
        {
            double time;
            return name != null && LogRsUskOperationTimes.TryGetValue(name, out time) ? time : 0;
        }
    }

    public class CzgMask
    {
        public ulong Value { get; set; }
        public int Length { get; set; } = 32;

        /// <summary>Маска строкой из 0 и 1, старший бит первым.</summary>
        public string BinaryString
        {
            get { return Convert.ToString((long)Value, 2).PadLeft(Length, '0'); }
        }
    }

    /// <summary>Формирователь импульсов с прерыванием.</summary>
    public class PulseFormerInterrupted91
    {
        public CzgMask InputMask { get; } = new CzgMask();
        public CzgMask OutputMask { get; } = new CzgMask();
    }

    public class CzgCounterSetting
    {
        public uint MaskReset { get; set; }
        public uint MaskInit { get; set; }
        public string MaskResetHex { get { return MaskReset.ToString("X"); } }
        public string MaskInitHex { get { return MaskInit.ToString("X"); } }
        public uint MaxValue { get; set; }
        public uint Increment { get; set; }
    }

    public class CzgLinkageSetting
    {
        public CzgMask Mask { get; } = new CzgMask();
        public string BinaryMask { get { return Mask.BinaryString; } }
    }

    public class CzgProtectionSetting
    {
        public string Name { get; set; }
        public List<string> EnableStateHex { get; } = new List<string>();
    }

    public class CzgOscAnalogConfig
    {
        public double Kss { get; set; } = 1;
        public double Kff { get; set; } = 1;
    }

    public class CzgOscConfig
    {
        public List<CzgOscAnalogConfig> OscAnalog { get; } = new List<CzgOscAnalogConfig>();
    }

    public class CzgVectorValue
    {
        public double Amplitude { get; set; }
        public bool Inv { get; set; }
    }

    public class CzgVectorValues
    {
        public List<CzgVectorValue> StructArray { get; } = new List<CzgVectorValue>();
        public CzgVectorValue this[int index] { get { return StructArray[index]; } }
    }

    public enum VectorType
    {
        PhaseVector = 0,
        LinearVector = 1
    }

    public class CzgMatrixOutputValue
    {
        public ulong[] Mask { get; set; }
    }

    /// <summary>Адреса локальной и удалённой сети, как их выводит отчёт.</summary>
    public class LzgMbInfoValues
    {
        public string LocalIpAddress { get; set; }
        public string LocalSubNetMask { get; set; }
        public string RemoteIpAddress { get; set; }
        public string RemoteSubNetMask { get; set; }
    }

    public class CzgComtradeHardwareConfiguration
    {
        public bool CalculationForm { get; set; }
    }

    public class CzgOscPeriod
    {
        /// <summary>Период в тактах 48 МГц * 256.</summary>
        public long Value { get; set; }

        /// <summary>Период строкой в мс.</summary>
        public string StrEx()
        {
            return ((double)Value / 1000 / 48.0 / 256).ToString("F1") + " мс";
        }
    }

    /// <summary>Блок регистрации (COMTRADE) с временами задержки, срабатывания и возврата в тактах 48 МГц * 256.</summary>
    public class CzgComtradeBlock
    {
        public string Name { get; set; }
        public CzgComtradeHardwareConfiguration HardwareConfiguration { get; } = new CzgComtradeHardwareConfiguration();
        public long DelayTime { get; set; }
        public long OperateTime { get; set; }
        public long ResetDelay { get; set; }
        public CzgOscPeriod TOsc { get; } = new CzgOscPeriod();
    }

    public class LzgMatrixBlockInfo
    {
        public List<string> OutSignalNames { get; } = new List<string>();
        public int OutputCount { get { return OutSignalNames.Count; } }

        public string GetOutSignaleName(int index)
        {
            return OutSignalNames[index];
        }
    }

    /// <summary>Матричный блок: выходы, отключаемые матрицей отключений.</summary>
    public class CZGMatrixBlock
    {
        public string Name { get; set; }
        public LzgMatrixBlockInfo LZGBlock { get; } = new LzgMatrixBlockInfo();
    }
}


namespace Melrevio.CZGLib.CZG2
{
    /// <summary>Глобальные параметры среды конфигурации (индексы EnvironmentParam).</summary>
    public enum GlobalMeasuringType
    {
        /// <summary>Номер набора (папки набора) уставок.</summary>
        SET_NUMBER
    }

    public partial class CzgConfig2
    {
        /// <summary>Параметры среды конфигурации, по GlobalMeasuringType.</summary>
        public CzgEnvironments Environments { get; } = new CzgEnvironments();
    }

    public class CzgEnvironments
    {
        public EnvironmentData Environment { get; } = new EnvironmentData();

        public class EnvironmentData
        {
            public EnvironmentParamsData EvironmentParams { get; } = new EnvironmentParamsData();
        }

        public class EnvironmentParamsData
        {
            public Dictionary<uint, EnvironmentParamData> EnvironmentParam { get; } = new Dictionary<uint, EnvironmentParamData>();
        }

        public class EnvironmentParamData
        {
            public EnvironmentValue Current { get; } = new EnvironmentValue();
        }

        public class EnvironmentValue
        {
            public double Value { get; set; }
        }
    }
}
