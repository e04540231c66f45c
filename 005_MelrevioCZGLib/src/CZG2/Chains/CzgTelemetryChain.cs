/*
 * Defines telemetry chains and their group type; a telemetry chain takes its sensor
 * characteristics from a linked virtual analog input rather than from a physical sensor.
 */
namespace Melrevio.CZGLib.CZG2.Chains
{
    using System;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.LZG;

    [Serializable]
    public class CzgTelemetryChainGroup : CzgDerivedChainGroup<CzgTelemetryChain>
    {
        public CzgTelemetryChainGroup(CzgChainMode chainMode) : base(CzgChainType2.Telemetry, chainMode)
        {
            // ChainMode always ends as Undefined; the constructor argument reaches only the base
            // constructor.
            this.ChainMode = CzgChainMode.Undefined;
            this.HarmonicForCreatingVector = 0;
        }
    }

    [Serializable]
    public class CzgTelemetryChain : CzgDerivedChain2<CzgTelemetryChainGroup>
    {


        public ICzgParameter<CzgVirtualAnalogInput> VAnalogInput_Param { get; private set; }




        /// <summary>
        /// Current and voltage inputs map to the matching sensor type; no linked input, or any
        /// other input type, gives None.
        /// </summary>
        public override SensorInputType SensorInputType
        {
            get
            {
                if (this.VAnalogInput == null)
                    return SensorInputType.None;
                switch (this.VAnalogInput.InputType)
                {
                    case ChainInputType.Current: return SensorInputType.Current;
                    case ChainInputType.Voltage: return SensorInputType.Voltage;
                    default: return SensorInputType.None;
                }
            }
        }
        /// <summary>
        /// The input range comes from the virtual input's Max, or 0 when no input is linked.
        /// </summary>
        public override double SensorInputValue { get { return this.VAnalogInput != null ? this.VAnalogInput.Max : 0; } }
        /// <summary>
        /// The output value is fixed at 160 and the mode is always DC, whatever input is linked.
        /// </summary>
        public override double SensorOutputValue { get { return 160; } }
        public override Melrevio.CZGLib.LZG2.Blocks.InputSensorMode SensorInputMode { get { return Melrevio.CZGLib.LZG2.Blocks.InputSensorMode.DC; } }



        /// <summary>
        /// Telemetry chains have no source chain.
        /// </summary>
        public override CzgChain2 SourceChain { get { return null; } }

        public CzgVirtualAnalogInput VAnalogInput
        {
            get { return this.GetCzgParameterValue(this.VAnalogInput_Param); }
            // Writes only when the value differs, so assigning the current input again does
            // nothing.
            set { if (this.VAnalogInput_Param.Value != value) this.SetCzgParameterValue(this.VAnalogInput_Param, value); }
        }
        public override double MaxMeasureValue { get { return this.VAnalogInput != null ? this.VAnalogInput.Max : 0; } }
        public override double MinMeasureValue { get { return 0; } }


        public CzgTelemetryChain()
        {
            // The parameter is created here because VAnalogInput and the properties derived from
            // it read it.
            this.VAnalogInput_Param = this.CreateCzgParameter<CzgVirtualAnalogInput>();
        }
    }
}
