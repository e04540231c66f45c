/*
 * Defines a pulse generator logic element with a period and a pulse width. Both start at 0, and
 * both are registered as its settings, the period first.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Logic
{
    [Serializable]
    public class PulseGenerator : CzgLogicElement2
    {
        public CZGParameter<double> PeriodInSeconds_Param { get; private set; }

        public double PeriodInSeconds
        {
            get { return GetCzgParameterValue(PeriodInSeconds_Param); }
            set { SetCzgParameterValue(PeriodInSeconds_Param, value); }
        }

        public CZGParameter<double> PulseWidthInSeconds_Param { get; private set; }

        public double PulseWidthInSeconds
        {
            get { return GetCzgParameterValue(PulseWidthInSeconds_Param); }
            set { SetCzgParameterValue(PulseWidthInSeconds_Param, value); }
        }

        public PulseGenerator()
            : base(LogicElementCategory.Element)
        {
            PeriodInSeconds_Param = CreateCzgParameter(0d);
            PulseWidthInSeconds_Param = CreateCzgParameter(0d);
            RegisterSettingParameter(PeriodInSeconds_Param);
            RegisterSettingParameter(PulseWidthInSeconds_Param);
        }

        /// <summary>
        /// Uses the same unit string as the delay element.
        /// </summary>
        public override string GetSettingUnit()
        {
            return Resources.Delay_GetSettingUnit_s;
        }

        public override string ToString()
        {
            // Falls back to an empty string, so callers never get null when the element has no
            // name.
            return Name ?? string.Empty;
        }
    }
}
