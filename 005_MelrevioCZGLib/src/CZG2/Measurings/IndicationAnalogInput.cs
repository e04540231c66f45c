/*
 * Indication measuring bound to one analog input chain. Its display name is the chain group's name
 * followed by the input's name, and its path places it under the owner's analog-inputs section.
 * The selected measuring component is a parameter whose change handler, taken from the base class,
 * refreshes its display strings.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    [Serializable]
    public class IndicationAnalogInput : IndicationMeasuring
    {
        public ICzgParameter<AnalogMeasuringComponent> AnalogMeasuringComponent_Param { get; private set; }
        public AnalogMeasuringComponent AnalogMeasuringComponent
        {
            get { return GetCzgParameterValue(AnalogMeasuringComponent_Param); }
            set { SetCzgParameterValue(AnalogMeasuringComponent_Param, value); }
        }
        public CzgChain2 AnalogInput { get; private set; }

        public override string Name
        {
            // Trim drops the separator when one part is empty: an empty group name and input "Ia"
            // give "Ia", not " Ia". EnglishName builds the same string.
            get { return String.Format(CultureInfo.InvariantCulture,"{0} {1}", AnalogInput.ChainGroup.Name, AnalogInput.Name).Trim(); }
        }

        public override string EnglishName
        {
            get
            {
                return String.Format(CultureInfo.InvariantCulture, "{0} {1}", AnalogInput.ChainGroup.Name,
                                     AnalogInput.Name).Trim();
            }
        }

        public IndicationAnalogInput(CzgChain2 analogInput, object source) : base (MeasuringType.AnalogInput, source)
        {
            AnalogInput = analogInput;
            AnalogMeasuringComponent_Param = CreateCzgParameter(AnalogMeasuringComponent.MagnitudeInNominals);
            AnalogMeasuringComponent_Param.ChangedCZGParameterEvent += GetAnalogMeasuringComponent;
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + 
                   Resources.IndicationMeasuring_AnalogInputs + Features.PathSeparationSymbol +
                   (Language ? Name : EnglishName);
        }
    }
}
