/*
 * Holds a chain whose values come from a chain function, and derives its source chain and
 * measurement range from that function. The function sits in a parameter created by the
 * constructor. Its operands point at other chains. The function's index decides which operand is
 * the source chain and how the maximum is formed: some indices add the operands' maxima, some take
 * one operand's maximum, and index 20 uses its third operand. The minimum is fixed at zero.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Chains
{
    [Serializable]
    public class CzgCalculatedChain2 : CzgDerivedChain2<CzgCalculatedChainGroup>
    {
        /// <summary>
        /// Created in the constructor, so the parameter itself is present from construction on,
        /// although the function it holds may be null.
        /// </summary>
        public ICzgParameter<CzgChainFunction2> Function_Param { get; private set; }

        public CzgChainFunction2 Function
        {
            get { return GetCzgParameterValue(Function_Param); }
            set
            {
                SetCzgParameterValue(Function_Param, value);

                // SourceChain is read after the store, so it reflects the operands of the new
                // function. A harmonic of -1 is left alone. For a telemetry source, or a source in
                // DC input mode, the harmonic is reset to the default of the source chain's group.
                if (SourceChain != null && HarmonicForCreatingVector != -1 && (SourceChain is CzgTelemetryChain || SourceChain.SensorInputMode == InputSensorMode.DC))
                    HarmonicForCreatingVector = SourceChain.ChainGroup.DefaultHarmonicForCreatingVector;
                // The new function is registered as a child entity after it is stored.
                RegisterChildEntity(value);
            }
        }

        public override CzgChain2 SourceChain
        {
            get
            {
                // Function index 20 keeps its source chain in the fourth operand (index 3), and
                // every other function keeps it in the first. An operand that is not a chain
                // yields null through the as-cast.
                return (Function.LzgFunction.Index == 20)
                    ? Function.Operands[3].Value as CzgChain2
                    : Function.Operands[0].Value as CzgChain2;
            }
        }

        public override double MinMeasureValue
        {
            get
            {
                // The lower bound is zero whatever the function.
                return 0;
            }
        }

        public override double MaxMeasureValue
        {
            get
            {
                double max = 0;

                // With no function or no LZG function, the maximum is 0.
                if (Function?.LzgFunction == null) return max;

                switch (Function.LzgFunction.Index)
                {
                    // These indices add the maxima of all chain operands, and non-chain operands
                    // add 0. Example: chains with maxima 100 and 50 plus one number operand give
                    // 150.
                    case 0:
                    case 1:
                    case 21:
                        {
                            foreach (var operand in Function.Operands)
                                max += (operand.Value as CzgChain2)?.MaxMeasureValue ?? 0;

                            break;
                        }
                    // These indices take the first operand's maximum, or 0 when there are no
                    // operands or the first one is not a chain.
                    case 2:
                    case 8:
                    case 9:
                    case 14:
                    case 17:
                        {
                            if (Function.Operands.Any() && Function.Operands[0].Value != null)
                                max = (Function.Operands[0].Value as CzgChain2)?.MaxMeasureValue ?? 0;
                            break;
                        }
                    // Index 20 returns the maximum of the third operand (index 2) only when more
                    // than three operands exist and that operand is a chain. Otherwise the maximum
                    // stays 0.
                    case 20:
                        {
                            if(Function.Operands.Count > 3)
                            {
                                var source = Function.Operands[2].Value as CzgChain2;
                                if(source != null)
                                    return source.MaxMeasureValue;
                            }
                            break;
                        }
                }

                // Function indices not listed above give 0.
                return max;
            }
        }

        public CzgCalculatedChain2()
        {
            Function_Param = CreateCzgParameter<CzgChainFunction2>();
        }
    }
}
