/*
 * Makes a chain take its sensor data from another chain returned by the abstract SourceChain: each
 * of its sensor properties reads through to that chain, and both setters write to it. When no
 * source is set, getters fall back to fixed values and setters drop the assigned value.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Represents a derived chain.
    /// </summary>
    [System.Serializable]
    public abstract class CzgDerivedChain2 : CzgChain2
    {
        public abstract CzgChain2 SourceChain { get; }

        public override SensorInputType SensorInputType
        {
            // Without a source, the type reads as -1 cast to SensorInputType, while the mode gets
            // its default and numeric values read as 0.
            get { return SourceChain != null ? SourceChain.SensorInputType : (SensorInputType)(-1); }
        }

        public override InputSensorMode SensorInputMode
        {
            get { return SourceChain != null ? SourceChain.SensorInputMode : default(InputSensorMode); }
        }

        public override double SensorInputValue
        {
            get { return SourceChain != null ? SourceChain.SensorInputValue : 0; }
        }

        /// <summary>
        /// Sealed, so subclasses cannot replace this forwarding.
        /// </summary>
        public sealed override double SensorMinInputValue
        {
            get { return SourceChain != null ? SourceChain.SensorMinInputValue : 0; }
        }

        public override double SensorMaxInputValue
        {
            get { return SourceChain != null ? SourceChain.SensorMaxInputValue : 0; }
        }

        public override double SensorOutputValue
        {
            get { return SourceChain != null ? SourceChain.SensorOutputValue : 0; }
        }

        /// <summary>
        /// Sealed as well; assigning without a source has no effect, so the getter keeps returning
        /// false.
        /// </summary>
        public sealed override bool CalculatedValueOscillography
        {
            get { return SourceChain != null ? SourceChain.CalculatedValueOscillography : false; }
            set { if (SourceChain != null) SourceChain.CalculatedValueOscillography = value; }
        }

        public override ICzgSensorOutput2 SensorOutput
        {
            get
            {
                if (SourceChain != null)
                    return SourceChain.SensorOutput;

                return null;
            }
            set
            {
                if (SourceChain != null)
                    SourceChain.SensorOutput = value;
            }
        }

        protected CzgDerivedChain2()
        { }
    }
}
