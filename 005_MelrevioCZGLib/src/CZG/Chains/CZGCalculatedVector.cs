/*
 * A vector computed by a vector function whose operands are other vectors or numbers, with an
 * indication coefficient and a destination vector number kept as parameters. Source vector, source
 * chain, frequency group, sensor data, decimation and harmonic number follow the first operand
 * when it holds a vector, and fall back to defaults otherwise. Sample copying works from two
 * sides. This vector takes samples from a protect when a protect input or measuring resolves to
 * it, and hands them on to any vector that is one of its operands. MeasurandType is derived from
 * the operands' measurand types.
 */
using System;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>Вычисляемый вектор</summary>
	[Serializable]
	public class CZGCalculatedVector : CZGVectorWithSamples
	{
		#region Public properties 
		public ICzgParameter<CZGVectorFunction> Function_Param { get; private set; }

		public ICzgParameter<double> IndicatoionCoeff_Param { get; private set; }

		public ICzgParameter<int> DestinationVectorNumber_Param { get; private set; }

		public CZGVectorFunction Function
		{
			get { return GetCzgParameterValue(Function_Param); }
			set { SetCzgParameterValue(Function_Param, value); }
		}

		public override int FrequencyGroup
		{
			get
			{
				if (Function.OperandsCount > 0 && Function.GetOperand(0).OperandType == VectorFunctionOperandType.Vector)
					return ((CZGVector) Function.GetOperand(0).Value).FrequencyGroup;
				return 0;
			}
			set
			{
				if (Function.OperandsCount > 0 && Function.GetOperand(0).OperandType == VectorFunctionOperandType.Vector)
					((CZGVector) Function.GetOperand(0).Value).FrequencyGroup = value;
			}
		}

		public double IndicationCoeff
		{
			get { return GetCzgParameterValue(IndicatoionCoeff_Param); }
			set { SetCzgParameterValue(IndicatoionCoeff_Param, value); }
		}
		public int DestinationVectorNumber
		{
			get { return GetCzgParameterValue(DestinationVectorNumber_Param); }
			set { SetCzgParameterValue(DestinationVectorNumber_Param, value); }
		}
		#endregion
		#region Constructors
		/// <summary>Конструктор</summary>
		/// <param name="owningVectorList">Владелец</param>
		/// <param name="vectorName">Имя векторной АЛГ</param>
		public CZGCalculatedVector(CZGVectorList owningVectorList, string vectorName)
			: base(owningVectorList, vectorName, CZGVectorType.Calculated)
		{
			// The indication coefficient is created with 1.0; the destination number and the
			// function are created without an explicit initial value.
			IndicatoionCoeff_Param = CreateCzgParameter(1.0);
			DestinationVectorNumber_Param = CreateCzgParameter<int>();
			Function_Param = CreateCzgParameter<CZGVectorFunction>();

		}
		#endregion

		#region Overrides methods

		/// <summary>Установить функцию</summary>
		/// <param name="func">функция</param>
		/// <param name="funcParams">пользовательские параметры</param>
		public void SetFunction(LZGVectorFunction func, object[] funcParams)
		{
			// Replaces the whole function. Operand types come from func, and the CZGVectorFunction
			// constructor requires funcParams to have exactly one value per operand.
			Function = new CZGVectorFunction(func, funcParams);
		}
		public override CZGVector GetSourceVector()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value!=null)
			{
				return (CZGVector) opr.Value;
			}
			return null;
		}
		public override CZGChain GetSourceChain()
		{
		    // Goes through the source vector, so a calculated vector over an average vector over a
		    // chain reports that chain. Returns null if the first operand is not a bound vector.
		    return GetSourceVector() == null ? null : GetSourceVector().GetSourceChain();
		}

		public override SensorInputType GetSensorType()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value != null)
				// если операндом является вектор, то возвращаем тип сигнала по данному вектору
				return ((CZGVector) Function.GetOperand(0).Value).GetSensorType();
			// Fallback used when the first operand is a number or not yet bound; the numeric
			// getters below fall back to 1 in the same case.
			return SensorInputType.Current;

		}

		public override double GetSensorMinValue()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value != null)
				return ((CZGVector) Function.GetOperand(0).Value).GetSensorMinValue();
			return 1;
		}

		public override double GetSensorMaxValue()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value != null)
				return ((CZGVector) Function.GetOperand(0).Value).GetSensorMaxValue();
			return 1;
		}

		public override double GetSensorInputValue()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value != null)
				return ((CZGVector) Function.GetOperand(0).Value).GetSensorInputValue();
			
			return 1;
		}
		public override double GetSensorOutputValue()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value != null)
				return ((CZGVector) Function.GetOperand(0).Value).GetSensorOutputValue();
			return 1;
		}

		public override int GetDecimationCount()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value != null)
			// если операндом является вектор, то возвращаем коэффициент децимации данного вектора
				return ((CZGVector) Function.GetOperand(0).Value).GetDecimationCount();
			return 1;
		}

		public override int GetHarmonicNumber()
		{
			CZGVectorFunctionOperand opr = Function.GetOperand(0);
			if (opr.OperandType == VectorFunctionOperandType.Vector && opr.Value != null)
			// если операндом является вектор, то возвращаем номер гармоники данного вектора
				return ((CZGVector) Function.GetOperand(0).Value).GetHarmonicNumber();
			return 1;
		}

	    #endregion
        #region Internal methods
        internal override bool IsSamplesMustBeCopiedFrom(CZGProtect protect)
        {
            // Besides the protect inputs checked by the base, a protect measuring whose binding
            // resolves to this vector also means samples are copied from the protect.
            if (base.IsSamplesMustBeCopiedFrom(protect))
                return true;
            foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
                if (measuring.Binding != null && measuring.Binding.GetVectorWithSamples() == this)
                    return true;
            return false;
        }
	    internal override bool IsSamplesMustBeCopiedToVector(CZGVectorWithSamples vector)
	    {
            // The given vector receives this vector's samples when it appears as any Vector
            // operand, matched by reference. Samples thus flow from this vector to each vector it
            // is computed from.
            foreach (CZGVectorFunctionOperand fop in Function.Operands)
                if(fop.OperandType == VectorFunctionOperandType.Vector)
                    if (fop.Value == vector)
                        return true;
            return false;
	    }
	    #endregion
        #region Overrides methods
		/// <summary>Определяет, зависит ли данный вектор от предыдущего</summary>
		/// <param name="vector">векотр, с которым надо определить, зависимость</param>
		public override bool DependsOnVector(CZGVector vector)
		{
			if (vector == null)
				return false;
			// Same operand scan as IsSamplesMustBeCopiedToVector, but a null argument returns
			// false before scanning.
			foreach (CZGVectorFunctionOperand fop in Function.Operands)
				if (fop.OperandType == VectorFunctionOperandType.Vector)
					if (fop.Value == vector)
						return true;
			return false;
		}
        #endregion

	    public override VectorMeasurandType MeasurandType
	    {
	        get
	        {
	            // A first operand that is a number or unbound gives None.
	            var v1 = Function.Operands[0].Value as CZGVector
                    ;
	            if (v1 == null)
	                return VectorMeasurandType.None;

                // For the function with index 16 the result depends on both operands. Equal
                // measurand types give DimensionlessQuantity, and a first operand of type 0 with a
                // Current second operand gives Resistance. For example, Current with Current gives
                // DimensionlessQuantity.
                if(Function.Index == 16)
                {
                    var v2 = (CZGVector) Function.Operands[1].Value;
	                if (v2 != null)
	                {
	                    if (v1.MeasurandType == v2.MeasurandType)
	                        return VectorMeasurandType.DimensionlessQuantity;
	                    if (v1.MeasurandType == 0 &&
	                        v2.MeasurandType == VectorMeasurandType.Current)
	                        return VectorMeasurandType.Resistance;
	                }
                }
	            // All other cases take the first operand's measurand type.
	            return v1.MeasurandType;
	        }
	    }
	}
}
