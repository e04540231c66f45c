/*
 * A tagged operand value: a type saying whether it is a chain (Sample) or a number, plus the value
 * itself as object. The typed constructors set the tag from the argument's static type.
 */
using System;
using System.ComponentModel;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>Операнд функции АЛГ</summary>
	[Serializable]
    [ImmutableObject(true)]
    public struct CZGChainFunctionOperand
    {
	    #region Fields
		private readonly ChainFunctionOperandType m_OperandType;
        private readonly object m_Value;
		#endregion
        #region Public properties
        public object Value { get { return m_Value; } }
        public ChainFunctionOperandType OperandType { get { return m_OperandType; } }
        #endregion
        #region Constructors
        public CZGChainFunctionOperand(ChainFunctionOperandType operandType, object val)
        {
            m_OperandType = operandType;
            m_Value = val;
        }
        public CZGChainFunctionOperand(CZGChain val)
            : this(ChainFunctionOperandType.Sample, val)
        { }
        public CZGChainFunctionOperand(double val)
            : this(ChainFunctionOperandType.Number, val)
        { }
        #endregion
        #region Overrides methods
        public override bool Equals(object obj)
        {
            if (!(obj is CZGChainFunctionOperand))
                return false;
            CZGChainFunctionOperand opr = (CZGChainFunctionOperand) obj;
            // Values are compared with object ==, which compares references, so two separately
            // boxed equal numbers are unequal here. CZGChainFunction.Equals compares numbers by
            // value instead.
            return opr.m_OperandType == m_OperandType && opr.m_Value == m_Value;
        }

        public override int GetHashCode()
        {
            return (int) m_OperandType ^ (m_Value != null ? m_Value.GetHashCode() : 0);
        }
        #endregion
    }
}
