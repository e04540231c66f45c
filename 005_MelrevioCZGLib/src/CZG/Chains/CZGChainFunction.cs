/*
 * A value with readonly fields pairing a chain function definition with its operand values. The
 * constructor checks the argument count against the definition and tags each value with the
 * operand type the definition gives for its position. Equality compares the definition with !=,
 * Sample operands by reference and Number operands numerically, and the hash is built to agree
 * with that.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>Функция АЛГ</summary>
	[Serializable]
    [ImmutableObject(true)]
    public struct CZGChainFunction
	{
        #region Fields
        private readonly LZGChainFunction m_LZGFunction;
        private readonly CZGChainFunctionOperand[] m_Operands;
        #endregion
        #region Public properties
        /// <summary>Имя функции</summary>
        public string Name { get { return m_LZGFunction.Name; } }

        /// <summary>Индекс функции</summary>
        public int Index { get { return m_LZGFunction.Index; } }
    
        /// <summary>Количество параметров</summary>
        public int OperandsCount { get { return m_LZGFunction.OperandsCount; } }

		/// <summary>Получить операнд</summary>
		/// <param name="index">Индекс операнда</param>
		/// <returns></returns>
	    public CZGChainFunctionOperand GetOperand(int index)
	    {
	        // Indexes the stored array directly, so an index outside 0..OperandsCount-1 throws
	        // IndexOutOfRangeException.
	        return m_Operands[index];
	    }

        /// <summary>Операнды функции</summary>
	    public IEnumerable<CZGChainFunctionOperand> Operands
	    {
            // Yields operands lazily by index on each enumeration, without copying the array.
            get { for (int i = 0; i < OperandsCount; i++) yield return GetOperand(i); }
	    }

        /// <summary>Функция</summary>
        public LZGChainFunction LZGFunction { get { return m_LZGFunction; } }
        #endregion
        #region Constructors
      public CZGChainFunction(LZGChainFunction lzgFunction, object[] funcParams)
        {
            if (lzgFunction == null) throw new ArgumentNullException("lzgFunction");
            if (funcParams == null) throw new ArgumentNullException("funcParams");
            if(funcParams.Length != lzgFunction.OperandsCount)
                throw new ArgumentException(Resources.CZGChainFunction_CZGChainFunction_Несоответствие_количества_аргументов_);
            m_LZGFunction = lzgFunction;
            m_Operands = new CZGChainFunctionOperand[m_LZGFunction.OperandsCount];
            // Operand i takes its type from the definition, not from the value. A definition with
            // types (Sample, Number) and params {chain, 2.0} gives a Sample holding the chain and
            // a Number holding 2.0.
            for (int i = 0; i < (int)m_LZGFunction.OperandsCount; i++)
                m_Operands[i] = new CZGChainFunctionOperand(m_LZGFunction.GetOperandType(i), funcParams[i]);

        }
        #endregion
        #region Overrides methods
        public override bool Equals(object obj)
        {
            if (!(obj is CZGChainFunction))
				return false;
            CZGChainFunction func = (CZGChainFunction)obj;
            // Once the definitions match, operand types at each position match too, so only the
            // values need comparing.
            if (func.m_LZGFunction != m_LZGFunction)
				return false;
            for (int i = 0; i < m_Operands.Length; i++)
			{
                if (m_Operands[i].OperandType == ChainFunctionOperandType.Sample)
				{
                    if (func.m_Operands[i].Value != m_Operands[i].Value)
                        return false;
                }
                else if(m_Operands[i].OperandType == ChainFunctionOperandType.Number)
                {
                    double val1;
                    double val2;
					// Numbers are compared through their text: both values are formatted and
					// parsed back to double, so a boxed int 2 equals a boxed double 2.0. A value
					// that fails to parse makes the functions unequal. Because double.Epsilon is
					// the smallest positive double, the parsed values must match exactly.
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
            // Number operands are hashed by their parsed value, as Equals compares them, so the
            // boxed type of a number does not affect the hash.
            int ret = m_LZGFunction.Index;
            for (int i = 0; i < m_Operands.Length; i++)
            {
                object value = m_Operands[i].Value;
                double num;
                if (m_Operands[i].OperandType == ChainFunctionOperandType.Number && value != null
                    && double.TryParse(value.ToString(), out num))
                    value = num == 0 ? 0.0 : num;
                ret ^= (value != null ? value.GetHashCode() : 0) ^ (int) m_Operands[i].OperandType;
            }
            return ret;
        }
	    #endregion
	}
}
