/*
 * A value with readonly fields pairing a vector function definition with its operand values, built
 * like CZGChainFunction but also exposing a result type. The constructor rejects a count mismatch
 * and tags each value with the operand type its position has in the definition. Equality compares
 * the definition, Vector operands by reference and Number operands numerically, and the hash
 * agrees with that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>Функция векторной АЛГ</summary>
	[Serializable]
    public struct CZGVectorFunction
	{
        #region Fields
        private readonly LZGVectorFunction m_LZGFunction;
        private readonly CZGVectorFunctionOperand[] m_Operands;
        #endregion
        #region Public properties
        /// <summary>Имя функции</summary>
        public string Name { get { return m_LZGFunction.Name; } }

        /// <summary>Индекс функции</summary>
        public int Index { get { return m_LZGFunction.Index; } }
    
    
        /// <summary>Количество операндов</summary>
        public int OperandsCount { get { return m_LZGFunction.OperandsCount; } }

        public CZGVectorFunctionOperand GetOperand(int index)
        {
            // Direct array index, so out-of-range indexes throw.
            return m_Operands[index];
        }

		/// <summary>Тип результата функции</summary>
		public VectorFunctionResultType ResultType { get { return m_LZGFunction.ResultType; } }

        /// <summary>Операнды</summary>
	    public IList<CZGVectorFunctionOperand> Operands { get { return m_Operands.ToList().AsReadOnly(); } }

        /// <summary>Функция</summary>
	    public LZGVectorFunction LZGFunction { get { return m_LZGFunction; } }
        #endregion
        #region Constructors
      public CZGVectorFunction(LZGVectorFunction lzgFunction, object[] funcParams)
        {
            if (lzgFunction == null) throw new ArgumentNullException("lzgFunction");
            if (funcParams == null) throw new ArgumentNullException("funcParams");
            // A count mismatch throws ArgumentOutOfRangeException here, whereas the chain function
            // throws ArgumentException.
            if(!(funcParams.Length == lzgFunction.OperandsCount))
                throw new ArgumentOutOfRangeException("funcParams", Resources.CZGVectorFunction_CZGVectorFunction_Несоответсвие_количеств_операндов_);
            m_LZGFunction = lzgFunction;
            m_Operands = new CZGVectorFunctionOperand[lzgFunction.OperandsCount];
            for (int i = 0; i < m_LZGFunction.OperandsCount; i++)
                m_Operands[i] = new CZGVectorFunctionOperand(m_LZGFunction.GetOperandType(i), funcParams[i]);

        }
        #endregion
        #region Overrides methods

        public override bool Equals(object obj)
        {
            if (!(obj is CZGVectorFunction))
                return false;
            CZGVectorFunction func = (CZGVectorFunction) obj;
            if (func.m_LZGFunction != m_LZGFunction)
                return false;
            for (int i = 0; i < m_LZGFunction.OperandsCount; i++)
			{
                // Operand types are read from the other function. Both share the same definition
                // after the check above, so the types at each position agree.
                if (func.m_Operands[i].OperandType == VectorFunctionOperandType.Vector)
				{
                    if (func.m_Operands[i].Value != m_Operands[i].Value)
                        return false;
                }
                else if (func.m_Operands[i].OperandType == VectorFunctionOperandType.Number)
                {
                    double val1;
                    double val2;
					// Same text round trip as in CZGChainFunction: a boxed int 3 equals a boxed
					// double 3.0, an unparsable value makes the functions unequal, and the parsed
					// values must match exactly.
					if (!(double.TryParse(func.m_Operands[i].Value.ToString(), out val1)
						&& double.TryParse(m_Operands[i].Value.ToString(), out val2))
						|| Math.Abs(val1 - val2) > double.Epsilon)
						return false;
		        }
		    }
            return true;
        }

        public override int GetHashCode()
        {
            int ret = m_LZGFunction.Index;
            for (int i = 0; i < m_Operands.Length; i++)
            {
                object value = m_Operands[i].Value;
                double number;
                // Numbers hash by their parsed value, matching how Equals compares them.
                if (m_Operands[i].OperandType == VectorFunctionOperandType.Number && value != null
                    && double.TryParse(value.ToString(), out number))
                    value = number + 0.0;
                ret ^= (value != null ? value.GetHashCode() : 0) ^ (int)m_Operands[i].OperandType;
            }
            return ret;
        }
	    #endregion
	}
}
