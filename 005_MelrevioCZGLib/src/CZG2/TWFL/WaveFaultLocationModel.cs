/*
 * Holds the recording settings of wave fault location oscillography: prefault, fault and
 * after-fault durations, the number of stored oscillograms, the PRF and AV times, and the start
 * signal selection. Each value is a public CZG parameter field wrapped by a property, and the
 * IsChange* properties report each parameter's IsChanged flag. The limit properties look up ranges
 * in the LZG configuration of the owner's owner on every read and give null when the entry is not
 * an LzgLimitRange. The exception is CountOscillsLimit, which builds a fallback. One constructor
 * seeds values from those limits; the other takes every value from its caller.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using System.Globalization;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.LZG2;
    using Melrevio.Common;
    using Melrevio.Common.Properties;

    public class WaveFaultLocationModel : CZGElement<CzgWaveFaultLocationParameters>
    {
        #region fields

        #region параметры

        /// <summary>
        /// Длительност предаварийного фиксирования
        /// </summary>
        public ICzgParameter<double> DurationPrefaultRecSec_Param;
        /// <summary>
        /// Макс. время аварии
        /// </summary>
        public ICzgParameter<double> MaximumAccidentTimeSec_Param;
        /// <summary>
        /// Длительность послеаварийной записи
        /// </summary>
        public ICzgParameter<double> DurationAfterFaultRecSec_Param;
        /// <summary>
        /// Кол-во осциллограмм
        /// </summary>
        public ICzgParameter<int> OscillsCount_Param;
        /// <summary>
        /// Время ПРФ
        /// </summary>
        public ICzgParameter<double> TimePrefaultSec_Param;
        /// <summary>
        /// Время АВ
        /// </summary>
        public ICzgParameter<double> EmergencyModeTime_Param;

        public ICzgParameter<string> StartSignalOscillSelect_Param;
        #endregion параметры

        #endregion fields
        #region properties
        
        public bool IsChangePrereadLength => this.DurationPrefaultRecSec_Param.IsChanged;

        public bool IsChangeFaultLength => this.MaximumAccidentTimeSec_Param.IsChanged;

        public bool IsChangeAfterFaultLength => this.DurationAfterFaultRecSec_Param.IsChanged;

        public bool IsChangeQuantityOsc => this.OscillsCount_Param.IsChanged;

        public bool IsChangeTimePRF => this.TimePrefaultSec_Param.IsChanged;

        public bool IsChangeTimeF => this.EmergencyModeTime_Param.IsChanged;

        /// <summary>
        /// PrereadTime, FaultTime and AfterFaultTime map to the prefault, maximum fault and
        /// after-fault duration parameters; the property names differ from the field names.
        /// </summary>
        public double PrereadTime
        {
            get { return this.GetCzgParameterValue(DurationPrefaultRecSec_Param); }
            set { this.SetCzgParameterValue(DurationPrefaultRecSec_Param, value); }
        }

        public double FaultTime
        {
            get { return this.GetCzgParameterValue(MaximumAccidentTimeSec_Param); }
            set { this.SetCzgParameterValue(MaximumAccidentTimeSec_Param, value); }
        }

        public double AfterFaultTime
        {
            get { return this.GetCzgParameterValue(DurationAfterFaultRecSec_Param); }
            set { this.SetCzgParameterValue(DurationAfterFaultRecSec_Param, value); }
        }

        public int QuantityOsc
        {
            get { return this.GetCzgParameterValue(OscillsCount_Param); }
            set { this.SetCzgParameterValue(OscillsCount_Param, value); }
        }

        /// <summary>
        /// TimePRF and TimeF wrap TimePrefaultSec_Param and EmergencyModeTime_Param.
        /// </summary>
        public double TimePRF
        {
            get { return this.GetCzgParameterValue(TimePrefaultSec_Param); }
            set { this.SetCzgParameterValue(TimePrefaultSec_Param, value); }
        }

        public double TimeF
        {
            get { return this.GetCzgParameterValue(EmergencyModeTime_Param); }
            set { this.SetCzgParameterValue(EmergencyModeTime_Param, value); }
        }

        /// <summary>
        /// A plain property kept apart from the StartSignalOscillSelect string parameter; nothing
        /// in this class copies one into the other.
        /// </summary>
        public CzgImos2 StartSignalOscillSelectImos { get; set; }

        public string StartSignalOscillSelect
        {
            get { return this.GetCzgParameterValue(StartSignalOscillSelect_Param); }
            set { this.SetCzgParameterValue(StartSignalOscillSelect_Param, value); }
        }

        #region лимиты

        /// <summary>
        /// Лимит на длительность осциллограммы
        /// </summary>
        public LzgLimitRange DurationTimeOscillSecLimit => Owner.Owner.LZGConfig.LimitsList["TWFL_MaxLengthOsc"] as LzgLimitRange;

        /// <summary>
        /// Лимит на длительность предаварийного фиксирования
        /// </summary>
        public LzgLimitRange DurationPrefaultRecSecLimit => Owner.Owner.LZGConfig.LimitsList["TWFL_PrereadLength"] as LzgLimitRange;

        /// <summary>
        /// Лимит на длительность фиксирования аварии
        /// </summary>
        public LzgLimitRange MaximumAccidentTimeSecLimit => Owner.Owner.LZGConfig.LimitsList["TWFL_FaultLength"] as LzgLimitRange;

        /// <summary>
        /// Лимит на длительность послеаварийного фиксирования
        /// </summary>
        public LzgLimitRange DurationAfterFaultRecSecLimit => Owner.Owner.LZGConfig.LimitsList["TWFL_AfterFaultLength"] as LzgLimitRange;

        /// <summary>
        /// Лимит на количество сохраняемых ОМП осциллограмм
        /// </summary>
        public LzgLimitRange CountOscillsLimit
        {
            // Read through the owner's owner on every access, so Owner and its Owner must be set
            // before this getter runs.
            get
            {
                var limits = Owner.Owner.LZGConfig.LimitsList["TWFL_Quantity_Osc"] as LzgLimitRange;
                // Without a range entry the getter returns a new fallback on each call: default
                // "50", range 30 to 100 in steps of 1.
                if (limits == null)
                {
                    limits = new LzgLimitRange
                    {
                        DefaultValue = "50",
                        Max = 100,
                        Min = 30,
                        Step = 1,
                        ParamName = Resources.OscillogrammsCount
                    };
                }
                return limits;
            }
        }

        #endregion лимиты

        #endregion properties

        #region constructor

        /// <summary>
        /// Seeds the three durations from the default text of their limits and the oscillogram
        /// count from CountOscillsLimit; base(owner) runs before these lookups, which read through
        /// Owner.Owner.
        /// </summary>
        public WaveFaultLocationModel(CzgWaveFaultLocationParameters owner)
            : base(owner)
        {
            this.DurationPrefaultRecSec_Param = this.CreateCzgParameter(Melrevio.Common.Common.ParseStringToDouble(this.DurationPrefaultRecSecLimit?.DefaultValue));
            this.MaximumAccidentTimeSec_Param = this.CreateCzgParameter(Melrevio.Common.Common.ParseStringToDouble(this.MaximumAccidentTimeSecLimit?.DefaultValue));
            this.DurationAfterFaultRecSec_Param = this.CreateCzgParameter(Melrevio.Common.Common.ParseStringToDouble(this.DurationAfterFaultRecSecLimit?.DefaultValue));
            // PRF and AV times start at fixed 0.1 and 0.007 instead of coming from limits.
            TimePrefaultSec_Param = this.CreateCzgParameter(0.1d);
            EmergencyModeTime_Param = this.CreateCzgParameter(0.007d);
            // CountOscillsLimit never returns null, so ?? only applies when its DefaultValue is
            // null, giving 0. The fallback's "50" parses to 50, while text such as "50.5" makes
            // int.Parse throw FormatException.
            this.OscillsCount_Param = this.CreateCzgParameter(int.Parse(
                this.CountOscillsLimit?.DefaultValue
                        ?? 0.ToString(CultureInfo.CurrentCulture),
                    CultureInfo.CurrentCulture));
            // Created through the generic overload with no explicit initial value.
            StartSignalOscillSelect_Param = this.CreateCzgParameter<string>();
        }

        /// <summary>
        /// Stores the caller's values as given; unlike the other constructor it consults no limits.
        /// </summary>
        public WaveFaultLocationModel(CzgWaveFaultLocationParameters owner
            , double durationPref, double maxAccidennt, double durationAfter, int oscillCount, double timePref, double emerMode)
            : base(owner)
		{
            this.DurationPrefaultRecSec_Param = this.CreateCzgParameter(durationPref);
            this.MaximumAccidentTimeSec_Param = this.CreateCzgParameter(maxAccidennt);
            this.DurationAfterFaultRecSec_Param = this.CreateCzgParameter(durationAfter);
            TimePrefaultSec_Param = this.CreateCzgParameter(timePref);
            EmergencyModeTime_Param = this.CreateCzgParameter(emerMode);
            this.OscillsCount_Param = this.CreateCzgParameter(oscillCount);
            StartSignalOscillSelect_Param = this.CreateCzgParameter<string>();

        }
        #endregion constructor

        #region method

        #endregion method
    }
}
