/*
 * A chain computed by a function whose operands are either other chains (Sample) or numbers. The
 * function lives in a parameter created in the constructor and is replaced as a whole by
 * SetFunction. Frequency group, sensor type and sensor values come from the first operand when it
 * is a Sample holding a chain; otherwise fixed defaults are returned. Dependency is found by
 * scanning every operand for the given chain.
 */
using System;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>АЛГ</summary>
	[Serializable]
	public class CZGCalculatedChain : CZGChain
	{
		
		#region Public properties
		
		public ICzgParameter<CZGChainFunction> Function_Param { get; private set; } 

		public CZGChainFunction Function
		{
			get { return GetCzgParameterValue(Function_Param); }
			set { SetCzgParameterValue(Function_Param, value); }
		}

		public override int FrequencyGroup
		{
			get
			{
				// Only the first operand is consulted. A number or an empty first operand yields
				// group 0 and makes the setter do nothing; otherwise get and set act on that
				// chain.
				if (Function.OperandsCount > 0 && Function.GetOperand(0).OperandType == ChainFunctionOperandType.Sample && Function.GetOperand(0).Value != null)
					return ((CZGChain) Function.GetOperand(0).Value).FrequencyGroup;
				return 0;
			}
			set
			{
				if (Function.OperandsCount > 0 && Function.GetOperand(0).OperandType == ChainFunctionOperandType.Sample && Function.GetOperand(0).Value != null)
					((CZGChain) Function.GetOperand(0).Value).FrequencyGroup = value;
			}
		}

		#endregion
		#region Constructors
		/// <summary>Конструктор</summary>
		/// <param name="owningChainList">Владелец</param>
		/// <param name="chainName">Имя АЛГ</param>
		public CZGCalculatedChain(CZGChainList owningChainList, string chainName)
			: base(owningChainList, CZGChainType.Calculated, chainName)
		{
			Function_Param = CreateCzgParameter<CZGChainFunction>();
		}
		#endregion
        #region Overrides methods
		public override CZGChain GetSourceChain()
        {
            // The Value of a Sample operand may still be null here, in which case null is returned
            // just as for a Number operand.
            CZGChainFunctionOperand opr = Function.GetOperand(0);
            if (opr.OperandType == ChainFunctionOperandType.Sample)
            {
                return (CZGChain) opr.Value;
	        }
	        return null;
	    }

		/// <summary>Установить функцию и задать параметры</summary>
		/// <param name="func">функция</param>
		/// <param name="funcParams">заданные пользователем параметры</param>
		public void SetFunction(LZGChainFunction func, object[] funcParams)
		{
			Function = new CZGChainFunction(func, funcParams);
		}
		/// <summary>Установить функцию</summary>
		/// <param name="func">функция</param>
		public void SetFunction(LZGChainFunction func)
		{
            // Builds default arguments, one per operand: null for Sample slots and a boxed double
            // 0 for the rest. For example, operand types (Sample, Number) give {null, 0.0}. The
            // cast keeps the box a double rather than an int.
            object[] funcParams = new object[func.OperandsCount];
		    for (int i = 0; i < func.OperandsCount; i++)
				if (func.GetOperandType(i) == ChainFunctionOperandType.Sample)
					funcParams[i] = null;
				else
                    funcParams[i] = (double)0;
            SetFunction(func, funcParams);
        }

        public override SensorInputType GetSensorType()
        {
            CZGChainFunctionOperand opr = Function.GetOperand(0);
            if (opr.OperandType == ChainFunctionOperandType.Sample && opr.Value != null)
            // если операндом является выборка, то возвращаем тип сигнала по данной выборке
                return ((CZGChain) Function.GetOperand(0).Value).GetSensorType();
	        // Fallback when the first operand is a number or holds no chain yet.
	        return SensorInputType.Current;
	    }

		public override double GetSensorMinValue()
        {
            CZGChainFunctionOperand opr = Function.GetOperand(0);
            if (opr.OperandType == ChainFunctionOperandType.Sample && opr.Value != null)
            // если операндом является выборка, то возвращаем  минимальное значение
                return ((CZGChain) Function.GetOperand(0).Value).GetSensorMinValue();
            // The min, max, input and output values each fall back to 1 when the first operand
            // holds no chain.
            return 1;
        }

		public override double GetSensorMaxValue()
		{
            CZGChainFunctionOperand opr = Function.GetOperand(0);
            if (opr.OperandType == ChainFunctionOperandType.Sample && opr.Value != null)
            // если операндом является выборка, то возвращаем максимальное значение
                return ((CZGChain) Function.GetOperand(0).Value).GetSensorMaxValue();
		    return 1;
		}

		public override double GetSensorInputValue()
		{
            CZGChainFunctionOperand opr = Function.GetOperand(0);
            if (opr.OperandType == ChainFunctionOperandType.Sample && opr.Value != null)
                return ((CZGChain) Function.GetOperand(0).Value).GetSensorInputValue();
		    return 1;
		}
		public override double GetSensorOutputValue()
		{
            CZGChainFunctionOperand opr = Function.GetOperand(0);
            if (opr.OperandType == ChainFunctionOperandType.Sample && opr.Value != null)
                return ((CZGChain) Function.GetOperand(0).Value).GetSensorOutputValue();
		    return 1;
		}
		/// <summary>Получить коэффициент децимации</summary>
		public override int GetDecimationCount()
		{
			// The decimation is not taken from the first operand's chain, unlike the sensor type
			// and values above.
			return 1;
		}
        /// <summary>Определяет, зависит ли данная АЛГ от указанной</summary>
        public override bool DependsOnChain(CZGChain chain)
        {
            if (chain == null)
                return false;
            // Every operand is checked, not only the first, and chains are matched by reference,
            // so number operands never match.
            foreach (CZGChainFunctionOperand op in Function.Operands)
                if(op.OperandType == ChainFunctionOperandType.Sample && op.Value == chain)
                {
                    return true;
                }
            return false;
        }
	    #endregion
	}
}
