/*
 * Wraps one LZG protect input template as a configurable input whose only editable state is the
 * chain it is bound to. The binding lives in a CZG parameter, and setting it notifies the
 * protect's owner. Most sensor figures are read through from the bound chain, with fixed fallbacks
 * when nothing is bound. The template supplies the allowed sensor types, the allowed chain modes,
 * phase use and sensor mode. Visibility comes from a rule string that names a protect setting, and
 * from the template's visibility formula only when no rule matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Chains;
using System.Globalization;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectInput2 : CzgProtectChildElement<CzgProtectInputsList2>, ICzgProtectInput
    {
        /// <summary>
        /// Holds the bound chain; the Binding property reads and writes it through
        /// GetCzgParameterValue and SetCzgParameterValue.
        /// </summary>
        public ICzgParameter<CzgChain2> Binding_Param { get; private set; }

        public LzgProtectInput2 LzgInput { get; private set; }

        public CzgProtectInput2(LzgProtectInput2 lzgInput)
        {
            LzgInput = lzgInput;
            Binding_Param = this.CreateCzgParameter<CzgChain2>();
            // Name is copied once from the template here, and GetPath uses it as this input's path
            // segment.
            Name = lzgInput.TemplateName;
        }

        /// <summary>
        /// Only an input attached to a protect that has an owner reports the change; otherwise the
        /// new binding is stored without notification.
        /// </summary>
        private void OnBindingChanged()
        {
            if (Protect != null && Protect.Owner != null)
                Protect.Owner.OnProtectInputBindingChanged(this);
        }

        /// <summary>
        /// The explicit setter casts to CzgChain2, so any other ICzgProtectInputBinding
        /// implementation throws InvalidCastException; null passes through and clears the binding.
        /// </summary>
        ICzgProtectInputBinding ICzgProtectInput.Binding
        {
            get { return Binding; }
            set { Binding = (CzgChain2) value; }
        }

        public CzgChain2 Binding
        {
            get { return GetCzgParameterValue(Binding_Param); }
            set
            {
                // Re-assigning the value already held, as compared by ==, returns before storing,
                // so no owner notification is raised.
                if (Binding_Param.Value == value) return;

                SetCzgParameterValue(Binding_Param, value);
                OnBindingChanged();
            }
        }

        public IList<SensorInputType> AllowedBindingSensorInputTypes
        {
            get
            {
                // Each call returns a new list; a measurand type not listed here yields an empty
                // list.
                switch (LzgInput.MeasurandType)
                {
                    case ProtectInputMeasurandType.Current:
                        return new List<SensorInputType> {SensorInputType.Current};
                    case ProtectInputMeasurandType.Voltage:
                        return new List<SensorInputType> {SensorInputType.Voltage};
                    case ProtectInputMeasurandType.VoltageOrCurrent:
                        return new List<SensorInputType> {SensorInputType.Current, SensorInputType.Voltage};
                    default:
                        return new List<SensorInputType>();
                }
            }
        }

        public IList<CzgChainMode> AllowedBindingChainModes
        {
            get
            {
                // ChainMode All expands to four CzgChainMode values, Undefined included.
                if (LzgInput.ChainMode == ProtectInputChainMode.All)
                    return new[]
                    {
                        CzgChainMode.Undefined,
                        CzgChainMode.Linear,
                        CzgChainMode.Null,
                        CzgChainMode.Phase
                    };

                // Any other mode is converted by member name, so both enums must share that name
                // or Enum.Parse throws ArgumentException.
                return new[]
                {
                    (CzgChainMode) Enum.Parse(typeof (CzgChainMode), LzgInput.ChainMode.ToString())
                };
            }
        }

        public ProtectInputPhaseUsingType PhaseUsing
        {
            get { return LzgInput.PhaseUsing; }
        }

        public double SensorInputValue
        {
            // When unbound, the sensor values and range read as 0, while Transformation and
            // Nominal read as 1.
            get { return Binding != null ? Binding.SensorInputValue : 0; }
        }

        public double SensorOutputValue
        {
            get { return Binding != null ? Binding.SensorOutputValue : 0; }
        }

        public double SensorMinInputValue
        {
            get { return Binding != null ? Binding.SensorMinInputValue : 0; }
        }

        public double SensorMaxInputValue
        {
            get { return Binding != null ? Binding.SensorMaxInputValue : 0; }
        }

        public double Transformation
        {
            get { return Binding != null ? Binding.Transformation : 1; }
        }

        public double Nominal
        {
            get { return Binding != null ? Binding.Nominal : 1; }
        }

        public SensorInputType SensorInputType
        {
            get
            {
                // Unbound inputs report the first allowed type, or default(SensorInputType) when
                // the allowed list is empty.
                return Binding != null
                    ? Binding.SensorInputType
                    : AllowedBindingSensorInputTypes.FirstOrDefault();
            }
        }

        public InputSensorMode SensorInputMode
        {
            get { return LzgInput.SensorMode; }
        }

        public bool HasСheckSensorInputMode
        {
            get
            {
                // Walks the owner chain to the CzgConfig2; true only when its CZG version is at
                // least the fixed version literal.
                CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(this);
                return config.CzgVersion >= (CZGVersion)"4.5.0.9";
            }
        }

        public bool Visible
        {
            get { return EvaluateVisible(null) != 0; }
        }

        private class RuleResult
        {
            public bool RuleExists { get; set; }
            public bool InputVisible { get; set; }
        }

        public string Rule { get { return LzgInput.Rule; } }

        /// <summary>
        /// A matching rule decides alone; the template formula, evaluated against Parent, is used
        /// only when Rule has no match or the input has no protect.
        /// </summary>
        internal double EvaluateVisible(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            RuleResult ruleResult = ComputeRule();
            if (ruleResult.RuleExists)
                return ruleResult.InputVisible ? 1 : 0;
            
            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgInput.Visible.Formula, Parent, evaluationContext, 1);
        }

        private RuleResult ComputeRule()
        {
            RuleResult ruleResult = new RuleResult();

            if (Protect == null)
                return ruleResult;

            // The pattern is unanchored, so the first digits_U digits occurrence anywhere in Rule
            // is used; Rule must not be null, since Regex.Match throws on null input.
            Match match = Regex.Match(Rule, @"(?<rule>\d+)_U(?<settingNumber>\d+)");
            if (match.Success)
            {
                // Once matched, the rule counts as existing even if the setting number is out of
                // range; InputVisible then stays false and the input is hidden, e.g. '1_U9' with
                // only 3 settings.
                ruleResult.RuleExists = true;

                int rule = int.Parse(match.Groups["rule"].Value, CultureInfo.InvariantCulture);
                //second number in rule name is human readable number with base = 1
                int settingNumber = int.Parse(match.Groups["settingNumber"].Value, CultureInfo.InvariantCulture) - 1;

                int index = Index;

                if (settingNumber < Protect.Settings.Count && settingNumber >= 0)
                {
                    // Example: Rule '1_U3' reads Settings[2]. With a value of 2, rule 1 shows
                    // indices 0 to 3 (index/2 is 0 or 1) and hides index 4 onward, while rule 2
                    // shows only indices 0 and 1. Rule numbers other than 1 and 2 show the input.
                    int settingValue = (int) Protect.Settings[settingNumber].Value;
                    switch (rule)
                    {
                        case 1:
                            ruleResult.InputVisible = index/2 < settingValue;
                            break;
                        case 2:
                            ruleResult.InputVisible = index < settingValue;
                            break;
                        default:
                            ruleResult.InputVisible = true;
                            break;
                    }
                }
            }

            return ruleResult;
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }
}
