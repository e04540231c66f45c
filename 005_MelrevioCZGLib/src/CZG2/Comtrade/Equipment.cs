/*
 * Describes one piece of equipment in a CZG configuration. It holds names, a voltage class, a
 * type, channel numbers and HDR auto-reclose numbers. Every setting lives in a parameter object
 * built once in the constructor and is exposed twice: as the `_Param` object, and as a typed
 * property that reads and writes through GetCzgParameterValue and SetCzgParameterValue.
 * EquipmentListLoadAlgorithm fills these properties from a file. IsImosNumberConfiguredToApv
 * checks a number against the four OAPV/TAPV values. EquipmentTypeNames maps each type to its
 * display text from Resources.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Comtrade
{
    public class Equipment : CZGElement<EquipmentList>
    {
        /// <summary>
        /// Bounds for VoltageClass. Neither the constructor nor the VoltageClass setter in this
        /// class refers to them. The load algorithm passes 0.04, the same value as VoltageClassMin,
        /// as its fallback for the voltage class.
        /// </summary>
        public const double VoltageClassMax = 1150d;
        public const double VoltageClassMin = 0.04d;

        /// <summary>
        /// Each setting is a parameter object paired with a wrapper property. The `_Param` setters
        /// are private and are assigned only in the constructor. Callers can change a parameter's
        /// value, or its Ru and En parts, but cannot swap the object itself.
        /// </summary>
        public LangStringParameter Name_Param { get; private set; }
        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        public LangStringParameter DispatchName_Param { get; private set; }
        public string DispatchName
        {
            get { return GetCzgParameterValue(DispatchName_Param); }
            set { SetCzgParameterValue(DispatchName_Param, value); }
        }

        public LangStringParameter ShortName_Param { get; private set; }
        public string ShortName
        {
            get { return GetCzgParameterValue(ShortName_Param); }
            set { SetCzgParameterValue(ShortName_Param, value); }
        }

        /// <summary>
        /// Starts at 110 in the constructor. The loader's fallback is 0.04 instead.
        /// </summary>
        public ICzgParameter<double> VoltageClass_Param { get; private set; }
        public double VoltageClass
        {
            get { return GetCzgParameterValue(VoltageClass_Param); }
            set { SetCzgParameterValue(VoltageClass_Param, value); }
        }

        /// <summary>
        /// Starts as EquipmentType.None. EquipmentTypeNames gives the display text for each defined
        /// value.
        /// </summary>
        public ICzgParameter<EquipmentType> EquipmentType_Param { get; private set; }
        public EquipmentType EquipmentType
        {
            get { return GetCzgParameterValue(EquipmentType_Param); }
            set { SetCzgParameterValue(EquipmentType_Param, value); }
        }

        /// <summary>
        /// The channel numbers ThreePhaseCurrentChain, ZeroCurrentChain, ThreePhaseVoltageChain and
        /// ZeroVoltageChain start at -1 in the constructor. The loader falls back to 0 for them.
        /// </summary>
        public ICzgParameter<int> ThreePhaseCurrentChain_Param { get; private set; }
        public int ThreePhaseCurrentChain
        {
            get { return GetCzgParameterValue(ThreePhaseCurrentChain_Param); }
            set { SetCzgParameterValue(ThreePhaseCurrentChain_Param, value); }
        }
        public LangStringParameter ThreePhaseCurrentDispatchName_Param { get; private set; }
        public string ThreePhaseCurrentDispatchName
        {
            get { return GetCzgParameterValue(ThreePhaseCurrentDispatchName_Param); }
            set { SetCzgParameterValue(ThreePhaseCurrentDispatchName_Param, value); }
        }

        public ICzgParameter<int> ZeroCurrentChain_Param { get; private set; }
        public int ZeroCurrentChain
        {
            get { return GetCzgParameterValue(ZeroCurrentChain_Param); }
            set { SetCzgParameterValue(ZeroCurrentChain_Param, value); }
        }
        /// <summary>
        /// Marked Obsolete, but still created in the constructor and still read by the loader at
        /// its fixed position. Any use compiles with a warning.
        /// </summary>
        [Obsolete("Устарело, рекомендуется к удалению из czg")]
        public LangStringParameter ZeroCurrentDispatchName_Param { get; private set; }
        [Obsolete("Устарело, рекомендуется к удалению из czg")]
        public string ZeroCurrentDispatchName
        {
            get { return GetCzgParameterValue(ZeroCurrentDispatchName_Param); }
            set { SetCzgParameterValue(ZeroCurrentDispatchName_Param, value); }
        }

        public ICzgParameter<int> ThreePhaseVoltageChain_Param { get; private set; }
        public int ThreePhaseVoltageChain
        {
            get { return GetCzgParameterValue(ThreePhaseVoltageChain_Param); }
            set { SetCzgParameterValue(ThreePhaseVoltageChain_Param, value); }
        }

        public LangStringParameter ThreePhaseVoltageDispatchName_Param { get; private set; }
        public string ThreePhaseVoltageDispatchName
        {
            get { return GetCzgParameterValue(ThreePhaseVoltageDispatchName_Param); }
            set { SetCzgParameterValue(ThreePhaseVoltageDispatchName_Param, value); }
        }

        public ICzgParameter<int> ZeroVoltageChain_Param { get; private set; }
        public int ZeroVoltageChain
        {
            get { return GetCzgParameterValue(ZeroVoltageChain_Param); }
            set { SetCzgParameterValue(ZeroVoltageChain_Param, value); }
        }
        [Obsolete("Устарело, рекомендуется к удалению из czg")]
        public LangStringParameter ZeroVoltageDispatchName_Param { get; private set; }
        [Obsolete("Устарело, рекомендуется к удалению из czg")]
        public string ZeroVoltageDispatchName
        {
            get { return GetCzgParameterValue(ZeroVoltageDispatchName_Param); }
            set { SetCzgParameterValue(ZeroVoltageDispatchName_Param, value); }
        }

        /// <summary>
        /// DirectVoltageStart and DirectVoltageOperational are integers that start at -1, like the
        /// channel numbers.
        /// </summary>
        public ICzgParameter<int> DirectVoltageStart_Param { get; private set; }
        public int DirectVoltageStart
        {
            get { return GetCzgParameterValue(DirectVoltageStart_Param); }
            set { SetCzgParameterValue(DirectVoltageStart_Param, value); }
        }

        public ICzgParameter<int> DirectVoltageOperational_Param { get; private set; }
        public int DirectVoltageOperational
        {
            get { return GetCzgParameterValue(DirectVoltageOperational_Param); }
            set { SetCzgParameterValue(DirectVoltageOperational_Param, value); }
        }

        /// <summary>
        /// The property is named ThreePhaseFrequency, while its parameter keeps the Chain suffix.
        /// Its value still starts at -1.
        /// </summary>
        public ICzgParameter<int> ThreePhaseFrequencyChain_Param { get; private set; }
        public int ThreePhaseFrequency
        {
            get { return GetCzgParameterValue(ThreePhaseFrequencyChain_Param); }
            set { SetCzgParameterValue(ThreePhaseFrequencyChain_Param, value); }
        }

        /// <summary>
        /// The HDR properties carry an Apv suffix that their parameters lack. For example,
        /// HdrCurrentChainApv reads and writes HdrThreePhaseCurrentChain_Param.
        /// </summary>
        public ICzgParameter<int> HdrThreePhaseCurrentChain_Param { get; private set; }
        public int HdrCurrentChainApv
        {
            get { return GetCzgParameterValue(HdrThreePhaseCurrentChain_Param); }
            set { SetCzgParameterValue(HdrThreePhaseCurrentChain_Param, value); }
        }

        public ICzgParameter<int> HdrZeroCurrentChain_Param { get; private set; }
        public int HdrZeroCurrentChainApv
        {
            get { return GetCzgParameterValue(HdrZeroCurrentChain_Param); }
            set { SetCzgParameterValue(HdrZeroCurrentChain_Param, value); }
        }

        public ICzgParameter<int> HdrThreePhaseVoltageChain_Param { get; private set; }
        public int HdrVoltageChainApv
        {
            get { return GetCzgParameterValue(HdrThreePhaseVoltageChain_Param); }
            set { SetCzgParameterValue(HdrThreePhaseVoltageChain_Param, value); }
        }

        public ICzgParameter<int> HdrZeroVoltageChain_Param { get; private set; }
        public int HdrZeroVoltageChainApv
        {
            get { return GetCzgParameterValue(HdrZeroVoltageChain_Param); }
            set { SetCzgParameterValue(HdrZeroVoltageChain_Param, value); }
        }

        /// <summary>
        /// HdrSuccessfulOapv, HdrUnsuccessfulOapv, HdrSuccessfulTapv and HdrUnsuccessfulTapv are
        /// the four numbers compared by IsImosNumberConfiguredToApv.
        /// </summary>
        public ICzgParameter<int> HdrSuccessfulOapv_Param { get; private set; }
        public int HdrSuccessfulOapv
        {
            get { return GetCzgParameterValue(HdrSuccessfulOapv_Param); }
            set { SetCzgParameterValue(HdrSuccessfulOapv_Param, value); }
        }

        public ICzgParameter<int> HdrUnsuccessfulOapv_Param { get; private set; }
        public int HdrUnsuccessfulOapv
        {
            get { return GetCzgParameterValue(HdrUnsuccessfulOapv_Param); }
            set { SetCzgParameterValue(HdrUnsuccessfulOapv_Param, value); }
        }

        public ICzgParameter<int> HdrSuccessfulTapv_Param { get; private set; }
        public int HdrSuccessfulTapv
        {
            get { return GetCzgParameterValue(HdrSuccessfulTapv_Param); }
            set { SetCzgParameterValue(HdrSuccessfulTapv_Param, value); }
        }

        public ICzgParameter<int> HdrUnsuccessfulTapv_Param { get; private set; }
        public int HdrUnsuccessfulTapv
        {
            get { return GetCzgParameterValue(HdrUnsuccessfulTapv_Param); }
            set { SetCzgParameterValue(HdrUnsuccessfulTapv_Param, value); }
        }

        /// <summary>
        /// The last value that LoadElementData reads, at position 31. It starts at -1 like the
        /// other HDR numbers.
        /// </summary>
        public ICzgParameter<int> HdrDurationOfNoCurrentPause_Param { get; private set; }
        public int HdrDurationOfNoCurrentPause
        {
            get { return GetCzgParameterValue(HdrDurationOfNoCurrentPause_Param); }
            set { SetCzgParameterValue(HdrDurationOfNoCurrentPause_Param, value); }
        }

        /// <summary>
        /// Every parameter object must exist before any wrapper property is used, because each
        /// getter and setter passes its `_Param` directly. A new instance has empty names,
        /// VoltageClass 110, EquipmentType None and -1 for every integer setting.
        /// </summary>
        public Equipment()
        {
            Name_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, null);
            DispatchName_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, null);
            ShortName_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, null);
            VoltageClass_Param = CreateCzgParameter(110d);
            EquipmentType_Param = CreateCzgParameter(Comtrade.EquipmentType.None);
            ThreePhaseCurrentDispatchName_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, null);
            ZeroCurrentDispatchName_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, null);
            ThreePhaseVoltageDispatchName_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, null);
            ZeroVoltageDispatchName_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty, null);
            ThreePhaseCurrentChain_Param = CreateCzgParameter(-1);
            ZeroCurrentChain_Param = CreateCzgParameter(-1);
            ThreePhaseVoltageChain_Param = CreateCzgParameter(-1);
            ZeroVoltageChain_Param = CreateCzgParameter(-1);
            DirectVoltageStart_Param = CreateCzgParameter(-1);
            DirectVoltageOperational_Param = CreateCzgParameter(-1);
            ThreePhaseFrequencyChain_Param = CreateCzgParameter(-1);
            HdrThreePhaseCurrentChain_Param = CreateCzgParameter(-1);
            HdrZeroCurrentChain_Param = CreateCzgParameter(-1);
            HdrThreePhaseVoltageChain_Param = CreateCzgParameter(-1);
            HdrZeroVoltageChain_Param = CreateCzgParameter(-1);
            HdrSuccessfulOapv_Param = CreateCzgParameter(-1);
            HdrUnsuccessfulOapv_Param = CreateCzgParameter(-1);
            HdrSuccessfulTapv_Param = CreateCzgParameter(-1);
            HdrUnsuccessfulTapv_Param = CreateCzgParameter(-1);
            HdrDurationOfNoCurrentPause_Param = CreateCzgParameter(-1);
        }

        /// <summary>
        /// Lists and editors that call ToString show the equipment by Name. For a freshly
        /// constructed instance this is an empty string.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Returns true when number equals any of the four OAPV/TAPV settings. For example, with
        /// HdrSuccessfulTapv = 7 and the rest at -1, both 7 and -1 return true. Because all four
        /// start at -1, a new instance matches -1.
        /// </summary>
        public bool IsImosNumberConfiguredToApv(int number)
        {
            return HdrSuccessfulOapv == number ||
                HdrUnsuccessfulOapv == number ||
                HdrSuccessfulTapv == number ||
                HdrUnsuccessfulTapv == number;
        }
        /// <summary>
        /// Builds a new dictionary on every access, so a caller that changes it affects no one
        /// else. It has eight entries, one per listed type. Indexing it with an undefined
        /// EquipmentType throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<EquipmentType, string> EquipmentTypeNames
        {
            get
            {
                return new Dictionary<EquipmentType, string> {
                    {Comtrade.EquipmentType.None, Resources.EquipmentType_None},
                    {Comtrade.EquipmentType.PowerLineAndSwitches, Resources.EquipmentType_PowerLineAndSwitches},
                    {Comtrade.EquipmentType.ShuntReactor, Resources.EquipmentType_ShuntReactor},
                    {Comtrade.EquipmentType.Transformer, Resources.EquipmentType_Transformer},
                    {Comtrade.EquipmentType.Generator, Resources.EquipmentType_Generator},
                    {Comtrade.EquipmentType.Switch, Resources.EquipmentType_Switch},
                    {Comtrade.EquipmentType.BusSection, Resources.EquipmentType_BusSection}, 
                    {Comtrade.EquipmentType.Battery, Resources.EquipmentType_Battery},
                };
            }
        }
    }
}
