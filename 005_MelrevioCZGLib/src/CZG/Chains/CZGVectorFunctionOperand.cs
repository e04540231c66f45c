/*
 * A pair of operand type and operand value as stored by CZGVectorFunction. It does not override
 * Equals, so CZGVectorFunction.Equals compares the type and value itself.
 */
using System;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>Операнд функции</summary>
	[Serializable]
	public struct CZGVectorFunctionOperand
	{
		#region Fields
		private readonly object m_Value;
		private readonly LZG.VectorFunctionOperandType m_OperandType;
		#endregion
		#region Public properties
		/// <summary>Значение операнда</summary>
		public object Value { get { return m_Value; } }
		/// <summary>Тип операнда</summary>
		public LZG.VectorFunctionOperandType OperandType { get { return m_OperandType; } }
		#endregion
		#region Constructors
		/// <summary>Конструктор</summary>
		/// <param name="operandType">тип операнда</param>
		/// <param name="opVal">значение операнда</param>
		public CZGVectorFunctionOperand(LZG.VectorFunctionOperandType operandType, object opVal)
		{
			m_OperandType = operandType;
			m_Value = opVal;
		}
		#endregion
	}
}
