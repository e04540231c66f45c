/*
 * Configures one side of a vector group corrector and keeps that side's output chain consistent
 * with its settings. The side stores its input, output and zero-sequence current chains, nominal
 * voltage, connection group, polarities and grounding flags as parameters. Changing the chains,
 * Unom or the grounding flags pushes derived state onto the output chain. That state is the input
 * chain's transformation, a nominal computed from the owner's Snom, and a function-20 operand list
 * rebuilt on each calculated chain of the output group. Several getters return values gated by the
 * grounding flags rather than the stored values.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.VectorGroupCorrection;

namespace Melrevio.CZGLib.CZG2.Chains
{
    public class CzgSideOfVectorGroupCorrector : CZGObject<CzgVectorGroupCorrector>
    {
        public override string Name
        {
            // The resource format gets the 1-based position in the owner's side list.
            get { return String.Format(Resources.CzgSideOfVectorGroupCorrector_Side, Index + 1); }
        }

        public CZGParameter<CzgChain2> OutputChian_Param { get; set; }

        public CZGParameter<CzgChain2> InputChain_Param { get; set; }

        public CZGParameter<CzgChain2> ZeroSequenceCurrent_Param { get; set; }

        public CZGParameter<double> Unom_Param { get; set; }

        public CZGParameter<int> ConnectionGroup_Param { get; set; }

        public CZGParameter<int> PhasTTPol_Param { get; set; }

        public CZGParameter<bool> Grounding_Param { get; set; }

        public CZGParameter<bool> GroundingTT_Param { get; set; }

        public CZGParameter<int> GroundingTTPol_Param { get; set; }

        public CZGParameter<bool> SuppressCurrentNP_Param { get; set; }

        public CzgChain2 OutputChain
        {
            get { return GetCzgParameterValue(OutputChian_Param); }
            set
            {
                // An unchanged value returns early, so nothing is recomputed.
                if (OutputChain == value)
                    return;

                SetCzgParameterValue(OutputChian_Param, value);
                // Changing the output chain refreshes its copied transformation, its nominal and
                // its calculated-chain operands.
                UpdateTransformation();
                UpdateNominal();
                SyncOutputChainOperands();
            }
        }
        public CzgChain2 InputChain
        {
            get { return GetCzgParameterValue(InputChain_Param); }
            set
            {
                if (InputChain == value)
                    return;

                SetCzgParameterValue(InputChain_Param, value);
                UpdateTransformation();
                UpdateNominal();
                SyncOutputChainOperands();
            }
        }
        public CzgChain2 ZeroSequenceCurrent
        {
            // Reads null unless GroundingTT is effective, which also requires Grounding. The
            // stored chain is kept and reappears when both flags are on.
            get { return GroundingTT ? GetCzgParameterValue(ZeroSequenceCurrent_Param) : null; }
            set
            {
                if (ZeroSequenceCurrent == value)
                    return;

                SetCzgParameterValue(ZeroSequenceCurrent_Param, value);
                SyncOutputChainOperands();
            }
        }
        public double Unom
        {
            get { return GetCzgParameterValue(Unom_Param); }
            set
            {
                // Changes smaller than Features.Tolerance are ignored, so the nominal is not
                // recomputed for them.
                if (Math.Abs(Unom_Param - value) < Features.Tolerance)
                    return;

                SetCzgParameterValue(Unom_Param, value);
                UpdateNominal();
            }
        }
        public int ConnectionGroup
        {
            get { return GetCzgParameterValue(ConnectionGroup_Param); }
            set { SetCzgParameterValue(ConnectionGroup_Param, value); }
        }
        public int PhasTTPol
        {
            get { return GetCzgParameterValue(PhasTTPol_Param); }
            set { SetCzgParameterValue(PhasTTPol_Param, value); }
        }
        public bool Grounding
        {
            get { return GetCzgParameterValue(Grounding_Param); }
            set
            {
                if (Grounding == value)
                    return;

                SetCzgParameterValue(Grounding_Param, value);
                SyncOutputChainOperands();
            }
        }
        public bool GroundingTT
        {
            // TT grounding counts only while Grounding is on, so the stored flag can be true while
            // this reads false.
            get { return Grounding && GetCzgParameterValue(GroundingTT_Param); }
            set
            {
                if (GroundingTT == value)
                    return;

                SetCzgParameterValue(GroundingTT_Param, value);
                SyncOutputChainOperands();
            }
        }
        public int GroundingTTPol
        {
            // Reads 0 whenever TT grounding is not effective.
            get { return GroundingTT ? GetCzgParameterValue(GroundingTTPol_Param) : 0; }
            set { SetCzgParameterValue(GroundingTTPol_Param, value); }
        }
        public bool SuppressCurrentNP
        {
            // Suppression is reported only when TT grounding is off, so this flag and an effective
            // GroundingTT never read true together.
            get { return !GroundingTT && GetCzgParameterValue(SuppressCurrentNP_Param); }
            set { SetCzgParameterValue(SuppressCurrentNP_Param, value); }
        }

        public CzgSideOfVectorGroupCorrector(CzgVectorGroupCorrector owner) : base(owner)
        {
            OutputChian_Param = CreateCzgParameter<CzgChain2>();
            InputChain_Param = CreateCzgParameter<CzgChain2>();
            ZeroSequenceCurrent_Param = CreateCzgParameter<CzgChain2>();
            // With these defaults Grounding is on and GroundingTT is off, so SuppressCurrentNP
            // reads true and ZeroSequenceCurrent reads null.
            Unom_Param = CreateCzgParameter<double>(10.5);
            ConnectionGroup_Param = CreateCzgParameter<int>(0);
            PhasTTPol_Param = CreateCzgParameter<int>(1);
            Grounding_Param = CreateCzgParameter<bool>(true);
            GroundingTT_Param = CreateCzgParameter<bool>(false);
            GroundingTTPol_Param = CreateCzgParameter<int>(0);
            SuppressCurrentNP_Param = CreateCzgParameter<bool>(true);
        }

        /// <summary>
        /// Gives -1 when this side is not in the owner's list.
        /// </summary>
        public int Index { get { return Owner.SidesCorrectors.IndexOf(this); } }

        public void UpdateNominal()
        {
            // The nominal is Snom·1000 / (√3·Unom·input transformation). Example: Snom 40, Unom
            // 10.5, transformation 1 give 40000 / 18.187 ≈ 2199.4. Nothing is done unless both
            // chains and the owner exist.
            if (OutputChain != null && Owner != null && InputChain != null)
                OutputChain.Nominal = Owner.Snom * 1000.0 / (Math.Sqrt(3) * Unom * InputChain.Transformation);
        }

        void SyncOutputChainOperands()
        {
            // The enclosing configuration supplies the LZG function list. Without one, the
            // operands are not rebuilt.
            var config = OwnerHelper.GetOwner<CzgConfig2>(this);

            if (config == null) return;

            // Covers the first three chains of the output chain's group. Chains that are not
            // calculated chains are skipped, and a missing output chain skips all of them.
            for (var i = 0; i < 3; ++i)
            {
                var calculatedChain = OutputChain?.ChainGroup.Chains[i] as CzgCalculatedChain2;

                if (null == calculatedChain) continue;

                // Operand layout: owner's 1-based index, then 4.0 with TT grounding or 3.0
                // without, then the input group's first three chains (null when there is no input
                // chain), then the zero-sequence chain. Operand 3 is what
                // CzgCalculatedChain2.SourceChain returns for function 20, and operand 2 bounds
                // its MaxMeasureValue.
                var operands = new[]
                {
                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Number, Owner.Index + 1.0),
                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Number, GroundingTT ? 4.0 : 3.0),
                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, InputChain?.ChainGroup.Chains[0]),
                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, InputChain?.ChainGroup.Chains[1]),
                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, InputChain?.ChainGroup.Chains[2]),
                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, ZeroSequenceCurrent)
                };
                // A new function is built for each chain and assigned through the Function setter.
                // The setter registers it and may reset the chain's harmonic.
                calculatedChain.Function = new CzgChainFunction2(config.LZGConfig.ChainFunctionList[20], operands.AsEnumerable());
            }
        }

        public void UpdateTransformation()
        {
            // Copies the input's transformation onto the output; nothing happens while either
            // chain is missing.
            if (OutputChain != null && InputChain != null)
                OutputChain.Transformation = InputChain.Transformation;
        }
    }
}
