/*
 * Describes one vector of a protect and exposes it as an IClientSignal. A Real vector takes its
 * name, phase name, nominal, transformation and sensor data from the chain resolved from its
 * SourceChain formula, with fixed fallbacks when nothing resolves. Any other vector type evaluates
 * a template formula for each of these against the owning protect. Visibility and decimation count
 * come from formulas for every type. Public properties pass a null evaluation context, and the
 * internal Evaluate methods take one for callers that have it. Nothing is cached: each read
 * resolves or evaluates again.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectVector : CzgProtectChildElement<CzgProtectVectorList>, IClientSignal
    {
        public LzgProtectVector LzgVector { get; private set; }

        public string Name
        {
            get { return EvaluateName(null); }
        }

        public string PhaseName
        {
            get { return EvaluatePhaseName(null); }
        }

        public bool Visible
        {
            get { return EvaluateVisible(null) != 0; }
        }

        public ProtectVectorType VectorType
        {
            get { return LzgVector.VectorType; }
        }

        public double Nominal
        {
            get { return EvaluateNominal(null); }
        }

        public double Transformation
        {
            get { return EvaluateTransformation(null); }
        }

        public int DecimationCount
        {
            get { return EvaluateDecimationCount(null); }
        }

        public int Harmonic
        {
            get { return LzgVector.Harmonic; }
        }

        public string SensorInputType
        {
            // The evaluated sensor input type is used as an index into the unit list found three
            // owners up from the LZG vector, and the result is that unit's LCDName; a Real vector
            // with no resolved chain uses index 1.
            get { return LzgVector.Owner.Owner.Owner.UnitList[EvaluateSensorInputType(null)].LCDName; }
        }

        public double SensorInputValue
        {
            get { return EvaluateSensorInputValue(null); }
        }

        public double SensorOutputValue
        {
            get { return EvaluateSensorOutputValue(null); }
        }

        public double SensorMinInputValue
        {
            get { return EvaluateSensorMinInputValue(null); }
        }

        public double SensorMaxInputValue
        {
            get { return EvaluateSensorMaxInputValue(null); }
        }

        public CzgChain2 SourceChain
        {
            get
            {
                // Only Real vectors have a source chain; other types return null without
                // evaluating the formula.
                if (VectorType == ProtectVectorType.Real) 
                    return ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);

                return null;
            }
        }

        internal string EvaluateName(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                // For a Real vector, Name is the chain's group name and PhaseName is the chain's
                // own name; both become empty when the formula resolves to no chain.
                return chain != null ? chain.ChainGroup.Name : string.Empty;
            }

            // Other vector types build the name from a string template evaluated against the
            // protect.
            return ProtectParameterExpressionEvaluator.EvaluateStringTemplate(LzgVector.Name.Formula, Protect, context);
        }

        internal string EvaluatePhaseName(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                return chain != null ? chain.Name : string.Empty; 
            }

            return ProtectParameterExpressionEvaluator.EvaluateStringTemplate(LzgVector.PhaseName.Formula, Protect, context);
        }

        internal double EvaluateVisible(ProtectParameterExpressionEvaluationContext context)
        {
            // Unlike most values here, visibility ignores VectorType; a non-zero result means
            // visible.
            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.Visible.Formula, Protect, context, 1);
        }

        internal double EvaluateNominal(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                // Fallbacks when a Real vector's chain does not resolve: 1 for Nominal and
                // Transformation, 0 for the sensor values.
                return chain != null ? chain.Nominal : 1;
            }

            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.Nominal.Formula, Protect, context);
        }

        internal double EvaluateTransformation(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                return chain != null ? chain.Transformation : 1;
            }

            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.Transformation.Formula, Protect, context);
        }

        internal int EvaluateDecimationCount(ProtectParameterExpressionEvaluationContext context)
        {
            // The double result is cast to int, which truncates toward zero, e.g. 2.9 becomes 2.
            return (int)ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.DecimationCount.Formula, Protect, context);
        }

        internal int EvaluateSensorInputType(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                // The chain's enum value is cast to its number, so both branches give an index for
                // UnitList.
                return chain != null ? (int)chain.SensorInputType : 1;
            }

            return (int)ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.SensorInputType.Formula, Protect, context);
        }

        internal double EvaluateSensorInputValue(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                return chain != null ? chain.SensorInputValue : 0;
            }

            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.SensorInputValue.Formula, Protect, context);
        }

        internal double EvaluateSensorOutputValue(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                return chain != null ? chain.SensorOutputValue : 0;
            }

            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.SensorOutputValue.Formula, Protect, context);
        }

        internal double EvaluateSensorMinInputValue(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                return chain != null ? chain.SensorMinInputValue : 0;
            }

            // Min and max read the LZG vector's SensorMinValue and SensorMaxValue formulas.
            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.SensorMinValue.Formula, Protect, context);
        }

        internal double EvaluateSensorMaxInputValue(ProtectParameterExpressionEvaluationContext context)
        {
            if (VectorType == ProtectVectorType.Real)
            {
                CzgChain2 chain = ProtectParameterExpressionEvaluator.ResolveProtectInputBindingPhase(LzgVector.SourceChain.Formula, Protect);
                return chain != null ? chain.SensorMaxInputValue : 0; 
            }

            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgVector.SensorMaxValue.Formula, Protect, context);
        }
        
        public CzgProtectVector(LzgProtectVector lzgVector)
        {
            // Name_Param is set read-only, since the displayed Name comes from EvaluateName;
            // AcceptChanges runs only after the template is stored.
            CZGObject.SetCzgParameterReadOnly(Name_Param, true);
            LzgVector = lzgVector;

            AcceptChanges();
        }

        int IClientSignal.Index
        {
            // Position among the ProtectVectors of the protect's owner, copied to a list on each
            // read; -1 if this vector is not there.
            get { return Protect.Owner.ProtectVectors.ToList().IndexOf(this); }
        }

        public string SignalDescription
        {
            // Name and PhaseName are joined by one space and both evaluated again, e.g. 'U' and
            // 'A' give 'U A'.
            get { return String.Format("{0} {1}", Name, PhaseName); }
        }

        public object Signal
        {
            // Signal returns the vector itself and SignalType is fixed to CzgProtectVector, so
            // consumers can cast Signal back.
            get { return this; }
        }

        public bool NameIsChanged
        {
            get { return this.Name_Param.IsChanged; }
        }

        public Type SignalType
        {
            get { return typeof(CzgProtectVector); }
        }

        public override string GetPath()
        {
            // The path segment is the evaluated Name, which for a Real vector is the resolved
            // chain group's name.
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }
}
