/*
 * Defines the common base for logic elements in a CZG configuration. Each element keeps its
 * properties as change-tracked CZG parameters, all created in the constructor, plus a list of
 * numeric setting parameters that subclasses register. Setting changes made through SettingValue,
 * or raised by a registered parameter's change event, are passed to the owning list through
 * OnLogicElementSettingValueChanged. The minimum and maximum setting bounds come from a limit
 * range, which is looked up in the LZG configuration according to the element's subtype. When no
 * range is found, each subtype falls back to its own constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using LogicalElementType = Melrevio.CZGLib.LZG2.FuncBlocks.LogicalElementType;

namespace Melrevio.CZGLib.CZG2.Logic
{
    /// <summary>
    /// Base type for every logic element subtype that the type switches below recognise. Subtypes
    /// not listed there get the default branches.
    /// </summary>
    [Serializable]
    public abstract class CzgLogicElement2 : CZGElement<CzgLogicElementsList2>
    {
        #region Поля

        /// <summary>
        /// An explicitly assigned configuration. LimitRange uses it in preference to the owner's
        /// configuration.
        /// </summary>
        public CzgConfig2 CzgConfig2;

        /// <summary>
        /// Holds the setting parameters in registration order. Index 0 is the primary setting used
        /// by SettingValue, MinSettingValue and MaxSettingValue.
        /// </summary>
        private List<CZGParameter<double>> _settingParams=new List<CZGParameter<double>>();
        #endregion

        #region Свойства

        public ICzgParameter<CzgProtect2> LinkedProtect_Param { get; private set; }
        public ICzgParameter<CzgProtectGroup> LinkedProtectGroup_Param { get; private set; }
        
        /// <summary>
        /// Derived from the runtime type, so all instances of the same subtype share the value
        /// unless a subclass overrides it.
        /// </summary>
        public virtual int TypeHash => GetType().GetHashCode();

        public string FrameName { get; set; } = String.Empty;

        public LogicElementCategory Category { get; set; }

        public ICzgParameter<bool> IsFlex_Param { get; private set; }
        public bool IsFlex
        {
            get { return GetCzgParameterValue(IsFlex_Param); }
            set { SetCzgParameterValue(IsFlex_Param, value); }
        }
        public ICzgParameter<bool> IsUseInFlexLogic_Param { get; private set; }
        public bool IsUseInFlexLogic
        {
            get { return GetCzgParameterValue(IsUseInFlexLogic_Param); }
            set { SetCzgParameterValue(IsUseInFlexLogic_Param, value); }
        }
        public LangStringParameter Name_Param { get; private set; }
        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }        
        public ICzgParameter<bool> SettingChangeable_Param { get; private set; }
        public bool SettingChangeable
        {
            get
            {
                return GetCzgParameterValue(SettingChangeable_Param);
            }
            set
            {
                SetCzgParameterValue(SettingChangeable_Param, value);
            }
        }
        public ICzgParameter<bool> SettingVisible_Param { get; private set; }
        public bool SettingVisible
        {
            get
            {
                return GetCzgParameterValue(SettingVisible_Param);
            }
            set
            {
                SetCzgParameterValue(SettingVisible_Param, value);
            }
        }       
        public LangStringParameter Descriprion_Param { get; private set; }
        public string Description
        {
            get { return GetCzgParameterValue(Descriprion_Param); }
            set { SetCzgParameterValue(Descriprion_Param, value); }
        }
        public ICzgParameter<Belonging> Belonging_Param { get; private set; }
        public Belonging Belonging
        {
            get
            {
                if (Owner?.CzgConfig!=null && Owner.CzgConfig.CzgVersion >= "4.4.0.1")
                    return IsFlex ? Belonging.ACS : Belonging.RPA;
                return GetCzgParameterValue(Belonging_Param);
            }
            set
            {

                if (Owner?.CzgConfig != null && Owner.CzgConfig.CzgVersion >= "4.4.0.1")
                    SetCzgParameterValue(IsFlex_Param, value == Belonging.ACS);
                else SetCzgParameterValue(Belonging_Param, value);
            }
        }
        public CzgProtect2 LinkedProtect
        {
            get { return GetCzgParameterValue(LinkedProtect_Param); }
            set { SetCzgParameterValue(LinkedProtect_Param, value); }
        }
        public CzgProtectGroup LinkedProtectGroup
        {
            get { return GetCzgParameterValue(LinkedProtectGroup_Param); }
            set { SetCzgParameterValue(LinkedProtectGroup_Param, value); }
        }
        /// <summary>
        /// Requires at least one registered setting parameter; with an empty list, index 0 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public double SettingValue
        {
            get => _settingParams[0].Value;
            set
            {
                // Writing an equal value does nothing and sends no owner notification.
                if (_settingParams[0].Value != value)
                {
                    SetCzgParameterValue(_settingParams[0], value);
                    // The owner is notified here directly, in addition to anything the parameter's
                    // own change event triggers through OnCzgParameterChanged.
                    Owner?.OnLogicElementSettingValueChanged(this);
                }
            }
        }

        /// <summary>
        /// Returns the live list itself, so callers can see later registrations and clears.
        /// </summary>
        public List<CZGParameter<double>> SettingValue_Params => _settingParams;

        public int SettingCount => _settingParams.Count;
        /// <summary>
        /// Unlike SettingValue, this returns null instead of throwing when no setting is
        /// registered.
        /// </summary>
        public CZGParameter<double> SettingValue_Param => _settingParams.FirstOrDefault();

        public ICzgParameter<bool> EnableInLAPNU_Param { get; private set; }

        public bool EnableInLAPNU
        {
            get { return GetCzgParameterValue(EnableInLAPNU_Param); }
            set { SetCzgParameterValue(EnableInLAPNU_Param, value); }
        }
        public ICzgParameter<double> MinSettingValue_Param { get; protected set; }
        public double MinSettingValue
        {
            get
            {                
                return GetCzgParameterValue(MinSettingValue_Param) ;
            }
            // The stored minimum is capped at the current maximum. The primary setting is then
            // raised if it sits below the requested value. Example: with Max 10 and a setting of
            // 1, setting Min to 3 stores 3 and raises the setting to 3.
            set
            {
                SetCzgParameterValue(MinSettingValue_Param, Math.Min(value, MaxSettingValue));
                if(_settingParams!=null && _settingParams.Any() && _settingParams[0]!=null && SettingValue < value)
                    SettingValue = value;
            }
        }

        /// <summary>
        /// Resolves the limit range for this subtype in three steps. First, each subtype gets a
        /// default limit name. Second, if a description entry lists a matching logical element
        /// type, the LimitName of its first parameter replaces that default. Third, the name is
        /// looked up in the limits list. Trigger, AnalogConstant and other subtypes set no name, so
        /// they get null.
        /// </summary>
        public LzgLimitRange LimitRange
        {
            get
            {
                var config = CzgConfig2 ?? Owner?.CzgConfig;
                // Without a configuration there is nothing to look up. The Default properties then
                // use their fallback constants.
                if (config == null)
                    return null;
                var czgConfig = config as CzgConfig2;

                var limitsList = czgConfig.LZGConfig.LimitsList;
                var descriptionUstLe = czgConfig.LZGConfig.DescriptionUstLE;

                LzgDescriptionUstElement lzgDescriptionUstElement = null;
                string parameterName = "";

                #region Элементы
                if (this is Delay)
                {
                    parameterName = @"LE_DT";
                    if (descriptionUstLe != null)
                        lzgDescriptionUstElement = descriptionUstLe.FirstOrDefault(d => d.LogicElements.Any(x => x == LogicalElementType.DTtrip || x == LogicalElementType.DTret));
                }
                else if (this is Counter)
                {
                    parameterName = @"LE_CH";
                    if (descriptionUstLe != null)
                        lzgDescriptionUstElement = descriptionUstLe.FirstOrDefault(d =>d.LogicElements.Any(x => x == LogicalElementType.Counter));
                }
                else if (this is MonostableConstant)
                {
                    parameterName = @"LE_TMO";
                    if (descriptionUstLe != null)
                        lzgDescriptionUstElement = descriptionUstLe.FirstOrDefault(d =>d.LogicElements.Any(x => x == LogicalElementType.MonoInterrupt || x == LogicalElementType.MonoNotInterrupt));
                }
                else if (this is ProgramLining)
                {
                    parameterName = @"LE_VXN";
                    if (descriptionUstLe != null)
                        lzgDescriptionUstElement = descriptionUstLe.FirstOrDefault(d =>d.LogicElements.Any(x => x == LogicalElementType.Vxn));
                }
                else if (this is PulseGenerator)
                {
                    parameterName = @"LE_GEN_period";
                    if (descriptionUstLe != null)
                        lzgDescriptionUstElement = descriptionUstLe.FirstOrDefault(d =>d.LogicElements.Any(x => x == LogicalElementType.PulseGen));
                }
                else if (this is ChRom)
                {
                    parameterName = @"LE_CHrom_dead";
                    if (descriptionUstLe != null)
                        lzgDescriptionUstElement = descriptionUstLe.FirstOrDefault(d =>d.LogicElements.Any(x => x == LogicalElementType.Chrom));
                }
                // The description entry takes precedence over the hard-coded name, but only when
                // it has at least one parameter.
                if (lzgDescriptionUstElement != null && lzgDescriptionUstElement.Parameters.Any())
                    parameterName = lzgDescriptionUstElement.Parameters.First().LimitName;

                #endregion 
                // Returns a range only when the entry found under the name is an LzgLimitRange;
                // any other kind of limit yields null.
                if(!String.IsNullOrEmpty(parameterName))
                    if(limitsList[parameterName] is LzgLimitRange)
                        return limitsList[parameterName] as LzgLimitRange;
                
                return null;
            }
        }

        /// <summary>
        /// Creates new Min and Max parameter objects from the current defaults, for example once a
        /// configuration makes LimitRange resolvable. Anything holding the previous parameter
        /// objects keeps the old ones.
        /// </summary>
        public void UpdateMinMaxSettingValue()
        {

            // AnalogConstant gets fixed bounds of -9999 and 9999 here and in the constructor,
            // instead of the Double.MinValue and Double.MaxValue given by the Default properties.
            MinSettingValue_Param = CreateCzgParameter(this is AnalogConstant ? -9999d : MinSettingValueDefault);
            MaxSettingValue_Param = CreateCzgParameter(this is AnalogConstant ? 9999d : MaxSettingValueDefault);


        }

        /// <summary>
        /// Each subtype prefers the resolved range's Min and otherwise uses its own constant. For
        /// example, a Counter with no range gets 1. PulseGenerator and Trigger always return 0 and
        /// ignore any range.
        /// </summary>
        public double MinSettingValueDefault
        {
            get
            {
                switch (this)
                {
                    case Delay _:
                        return LimitRange?.Min ?? 0;
                    case Counter _:
                        return LimitRange?.Min ?? 1;
                    case MonostableConstant _:
                        return LimitRange?.Min ?? 0.001;
                    case ProgramLining _:
                        return LimitRange?.Min ?? 0;
                    case PulseGenerator _:
                        return 0;
                    case ChRom _:
                        return LimitRange?.Min ?? 1;
                    case Trigger _:
                        return 0;
                    case AnalogConstant _:
                        return Double.MinValue;
                    default:
                        return 0;
                }
            }
        }
        public ICzgParameter<double> MaxSettingValue_Param { get; protected set; }
        public double MaxSettingValue
        {
            get
            {
                return GetCzgParameterValue(MaxSettingValue_Param);
            }
            // The stored maximum is kept at or above the current minimum. The primary setting is
            // then lowered if it exceeds the requested value. Example: with Min 0 and a setting of
            // 50, setting Max to 20 stores 20 and lowers the setting to 20.
            set
            {
                SetCzgParameterValue(MaxSettingValue_Param, Math.Max(value, MinSettingValue));
                if(_settingParams != null && _settingParams.Any() && _settingParams[0]!=null && SettingValue > value)
                    SettingValue = value;
            }
        }

        /// <summary>
        /// Same lookup pattern as MinSettingValueDefault. Trigger returns 0, so a Trigger's minimum
        /// and maximum are both 0 by default.
        /// </summary>
        public double MaxSettingValueDefault
        {
            get
            {
                switch (this)
                {
                    case Delay _:
                       
                        return LimitRange?.Max ?? 9999 ;
                    case Counter _:
                        return LimitRange?.Max ?? 9999;
                    case MonostableConstant _:
                        return LimitRange?.Max ?? 9999;
                    case ProgramLining _:
                        return LimitRange?.Max ?? 1;
                    case PulseGenerator _:
                        return LimitRange?.Max ?? 27;
                    case ChRom _:
                        return LimitRange?.Max ?? 64;
                    case Trigger _:
                        return 0;
                    case AnalogConstant _:
                        return Double.MaxValue;
                    default:
                        return 9999;
                }
            }
        }




        public int ElementCode => GetLogicElementCode(this);

        /// <summary>
        /// Maps the subtype, and for some subtypes a mode, to a numeric code. Delay gives 0 for
        /// Work and 1 otherwise. MonostableConstant gives 3 when Interrupted and 5 otherwise.
        /// Trigger gives 8 for FTrig and 9 otherwise. Unlisted subtypes give -1.
        /// </summary>
        private static int GetLogicElementCode(CzgLogicElement2 logicElement)
        {
            switch (logicElement)
            {
                case Delay delay:
                    return delay.DelayType == DelayType.Work ? 0 : 1;
                case Counter _:
                    return 2;
                case MonostableConstant monostableConstant:
                    return monostableConstant.MonostableConstantType == MonostableConstantType.Interrupted ? 3 : 5;
                case ProgramLining _:
                    return 4;
                case PulseGenerator _:
                    return 6;
                case ChRom _:
                    return 7;
                case Trigger trigger:
                    return trigger.Type == TriggerType.FTrig ? 8 : 9;

                case AnalogConstant _:
                    return 10;
                default:
                    return -1;
            }
        }

        #endregion

        /// <summary>
        /// The default bounds are computed here, before the CzgConfig2 field can be assigned.
        /// LimitRange therefore resolves only if Owner already provides a configuration; otherwise
        /// the fallback constants apply.
        /// </summary>
        protected CzgLogicElement2(LogicElementCategory category = LogicElementCategory.Element)
        {    
            Category = category;

            // Only the name parameter gets a change callback; the description has none.
            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);
            Descriprion_Param = CreateLangStringParameter("", "", "", null);  
            LinkedProtect_Param = CreateCzgParameter(default(CzgProtect2));
            LinkedProtectGroup_Param = CreateCzgParameter(default(CzgProtectGroup));
            SettingChangeable_Param = CreateCzgParameter(true);
            SettingVisible_Param = CreateCzgParameter(true);
            Belonging_Param = CreateCzgParameter(default(Belonging));
            IsFlex_Param = CreateCzgParameter(false);
            IsUseInFlexLogic_Param = CreateCzgParameter(false);
            MinSettingValue_Param = CreateCzgParameter(this is AnalogConstant ? -9999 : MinSettingValueDefault);
            MaxSettingValue_Param = CreateCzgParameter(this is AnalogConstant ? 9999 : MaxSettingValueDefault);
            EnableInLAPNU_Param = CreateCzgParameter(false);
        }

        #region Методы
        /// <summary>
        /// The index must be between 0 and SettingCount minus 1, otherwise the list indexer throws.
        /// </summary>
        public double GetSetting(int settingIndex)
        {
           return GetCzgParameterValue(_settingParams[settingIndex]);
        }

        /// <summary>
        /// Unlike the SettingValue setter, this does not notify the owner directly; any
        /// notification comes through the parameter's change event.
        /// </summary>
        public virtual void SetSetting(int settingIndex, double value)
        {
            SetCzgParameterValue(_settingParams[settingIndex], value);
        }

        /// <summary>
        /// Subscribes to the parameter's change event so that OnCzgParameterChanged can report it.
        /// Registering the same parameter twice adds it twice and subscribes twice.
        /// </summary>
        protected void RegisterSettingParameter(CZGParameter<double> settingParam)
        {
            _settingParams.Add(settingParam);
            settingParam.ChangedCZGParameterEvent += SettingParamOnChangedCZGParameterEvent;
        }

        private void SettingParamOnChangedCZGParameterEvent(object sender, EventArgs e)
        {      
            // Events whose sender is not an ICzgParameter are ignored.
            if(sender is ICzgParameter czgParameter)
                OnCzgParameterChanged(czgParameter);
        }

        /// <summary>
        /// Handlers are detached before the list is cleared, because afterwards there would be no
        /// reference left from which to unsubscribe them.
        /// </summary>
        protected void UnregisterAllSettingParameters()
        {
            _settingParams.ForEach(x=>x.ChangedCZGParameterEvent -= SettingParamOnChangedCZGParameterEvent);
            _settingParams.Clear();
        }

        /// <summary>
        /// The base handling runs first. The owner is then notified only when the changed parameter
        /// is one of the registered settings.
        /// </summary>
        protected override void OnCzgParameterChanged(ICzgParameter czgParameter)
        {
            base.OnCzgParameterChanged(czgParameter);
            if(_settingParams.Contains<ICzgParameter>(czgParameter))
                Owner?.OnLogicElementSettingValueChanged(this);
        }

        public virtual string GetSettingUnit()
        {
            return String.Empty;
        }

        /// <summary>
        /// Lets callers trigger the owner notification without changing any setting.
        /// </summary>
        public void OnLogicElementSettingValueChanged()
        {
            Owner?.OnLogicElementSettingValueChanged(this);
        }

        /// <summary>
        /// A null name gives an empty path.
        /// </summary>
        public override string GetPath()
        {
            return Name ?? string.Empty;
        }
        #endregion
    }
}
