/*
 * Wraps one LZG internal circuit of a protect. Its name and phase name are computed from template
 * formulas against the owning protect each time they are read. It also holds one editable
 * oscillography flag, which starts as false.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectInternalCircuit : CzgProtectChildElement<CzgProtectInternalCircuitList>
    {
        public LzgProtectInternalCircuit LzgProtectInternalCircuit { get; private set; }
        public string Name
        {
            get
            {
                // Evaluated anew on every read with no evaluation context, so the result follows
                // the protect's current state.
                return EvaluateName(null);
            }

        }
        public string PhaseName
        {
            get
            {
                return EvaluatePhaseName(null);
            }
        }

        public ICzgParameter<bool> Oscillography_Param { get; private set; }

        public bool Oscillography
        {
            get { return GetCzgParameterValue(Oscillography_Param); }
            set { SetCzgParameterValue(Oscillography_Param, value); }
        }

        public CzgProtectInternalCircuit(LzgProtectInternalCircuit lzgProtectInternalCircuit)
        {
            // A null template is rejected up front because Name and PhaseName dereference it on
            // every read.
            if (lzgProtectInternalCircuit == null) throw new ArgumentNullException("lzgProtectInternalCircuit");

            LzgProtectInternalCircuit = lzgProtectInternalCircuit;

            Oscillography_Param = this.CreateCzgParameter(false);
        }

        internal string EvaluateName(ProtectParameterExpressionEvaluationContext context)
        {
            return ProtectParameterExpressionEvaluator.EvaluateStringTemplate(LzgProtectInternalCircuit.NameExpression.Formula, Protect, context);
        }

        internal string EvaluatePhaseName(ProtectParameterExpressionEvaluationContext context)
        {
            return ProtectParameterExpressionEvaluator.EvaluateStringTemplate(LzgProtectInternalCircuit.PhaseNameExpression.Formula, Protect, context);
        }

        /// <summary>
        /// The path segment is the evaluated Name, so the path can change when the formula's inputs
        /// change.
        /// </summary>
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }
}
