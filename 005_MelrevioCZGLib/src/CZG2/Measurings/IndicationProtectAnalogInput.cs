/*
 * Indication measuring for one analog input of a protection. It holds the selected measuring
 * component and phase as parameters whose display strings are refreshed by change handlers. Name
 * and EnglishName come from the input's protection and are empty while that protection is missing,
 * and GetPath lists the measuring under the owner's protections section.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    [Serializable]
    public class IndicationProtectAnalogInput : IndicationProtectMeasuring
    {
        #region Свойства

        public CzgProtectInput2 ProtectAnalogInput { get; private set; }
        public ICzgParameter<AnalogMeasuringComponent> AnalogMeasuringComponent_Param { get; private set; }
        public AnalogMeasuringComponent AnalogMeasuringComponent
        {
            get { return GetCzgParameterValue(AnalogMeasuringComponent_Param); }
            set { SetCzgParameterValue(AnalogMeasuringComponent_Param, value); }
        }
        public ICzgParameter<int> PhaseIndex_Param { get; private set; }
        public int PhaseIndex
        {
            get { return GetCzgParameterValue(PhaseIndex_Param); }
            set { SetCzgParameterValue(PhaseIndex_Param, value); }
        }

        /// <summary>
        /// Delegated to the input, so it is null whenever the input has no protection, which both
        /// name getters check.
        /// </summary>
        public override CzgProtect2 Protect
        {
            get { return ProtectAnalogInput.Protect; }
        }

        public override string Name
        {
            get
            {
                // With no protection there is nothing to prefix, so the name is empty rather than
                // just the template name; EnglishName uses the same format and guard.
                if (Protect == null)
                    return string.Empty;
                return String.Format(CultureInfo.InvariantCulture, "{0} {1}", Protect.Name,
                                     ProtectAnalogInput.LzgInput.TemplateName).Trim();
            }
        }
        
        public override string EnglishName
        {
            get
            {
                if (Protect == null)
                    return string.Empty;
                return String.Format(CultureInfo.InvariantCulture, "{0} {1}", Protect.Name,
                                     ProtectAnalogInput.LzgInput.TemplateName).Trim();
            }
        }

        #endregion

        public IndicationProtectAnalogInput(CzgProtectInput2 protectInput, object source)
            : base(MeasuringType.ProtectAnalogInput, source)
        {
            ProtectAnalogInput = protectInput;
            AnalogMeasuringComponent_Param = CreateCzgParameter(AnalogMeasuringComponent.MagnitudeInNominals);
            AnalogMeasuringComponent_Param.ChangedCZGParameterEvent += GetAnalogMeasuringComponent;
            PhaseIndex_Param = CreateCzgParameter(0);
            PhaseIndex_Param.ChangedCZGParameterEvent += GetPhaseName;
            ((CZGParameter<int>)PhaseIndex_Param).ValueString = new ProtectInputPhaseItem(PhaseIndex_Param.OldValue).ToString();
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol +
                   Resources.IndicationMeasuring_Protections + Features.PathSeparationSymbol +
                   (Language ? Name : EnglishName);
        }

        protected void GetPhaseName(object sender, EventArgs e)
        {
            CZGParameter<int> czgParameter = sender as CZGParameter<int>;
            if (czgParameter == null)
                return;
            // Phase index 0 shows the letter A, 1 shows B and 2 shows C, after the resource prefix
            // that ProtectInputPhaseItem adds.
            czgParameter.ValueString = new ProtectInputPhaseItem(czgParameter.Value).ToString();
        }
    }
}
