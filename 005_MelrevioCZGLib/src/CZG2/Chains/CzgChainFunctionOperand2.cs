using System;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Operand of a channel function: a constant number, a channel used as a sample source, or an
    /// IMOS source.
    /// </summary>
    [Serializable]
    public class CzgChainFunctionOperand2 : CZG.CZGObject
    {
        #region Fields     
        private readonly ChainFunctionOperandType m_OperandType;
        #endregion

        #region Properties
        /// <summary>
        /// тип операнда
        /// </summary>
        public ChainFunctionOperandType OperandType { get { return m_OperandType; } }

        /// <summary>
        /// Источник, для получения значения операнда
        /// В случае, если свойство OperandType == ChainFunctionOperandType.Sample,
        /// то Value является ссылкой на выборку.
        /// В случае, если свойство OperandType == ChainFunctionOperandType.Number,
        /// то Value является ссылкой на число типа double              
        /// </summary>
        public CZG.ICzgParameter<object> Value_Param  { get; private set; }

        /// <summary>
        /// Источник, для получения значения операнда
        /// В случае, если свойство OperandType == ChainFunctionOperandType.Sample,
        /// то Value является ссылкой на выборку.
        /// В случае, если свойство OperandType == ChainFunctionOperandType.Number,
        /// то Value является ссылкой на число типа double              
        /// </summary>
        public object Value
        {
            get { return this.GetCzgParameterValue(Value_Param); }
            set
            {
                // The incoming object is cast to the type matching OperandType, so a value of the
                // wrong type throws InvalidCastException rather than being stored.
                switch (OperandType)
                {
                    case ChainFunctionOperandType.Number:
                        this.SetCzgParameterValue(Value_Param, (double)value);
                        break;
                    case ChainFunctionOperandType.Sample:
                        this.SetCzgParameterValue(Value_Param, (CzgChain2)value);
                        break;
                    case ChainFunctionOperandType.IMOS:
                        this.SetCzgParameterValue(Value_Param, (CzgImos2)value);
                        break;
                    default:
                        // Any operand type other than Number, Sample or IMOS cannot be assigned
                        // through Value.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Создает новый операнд типа <paramref name="operandType"/> и значением <paramref name="value"/>
        /// </summary>        
        public CzgChainFunctionOperand2(ChainFunctionOperandType operandType, object value)            
        {
            // The operand type is fixed here and never changes, so the Value setter always casts
            // to the type chosen at construction.
            m_OperandType = operandType;
            // The constructor stores the value without the type check done by the setter, so a
            // mismatched value passed here is only caught later by consumers.
            Value_Param = this.CreateCzgParameter(value); 
        }

        /// <summary>
        /// Создает новый операнд типа 'выборка' и источником выборки <paramref name="value"/>
        /// </summary>        
        public CzgChainFunctionOperand2(CzgChain2 value) : this(ChainFunctionOperandType.Sample, value) { }
        /// <summary>
        /// Создает новый операнд типа 'число' и значением <paramref name="value"/>
        /// </summary>        
        public CzgChainFunctionOperand2(double value) : this(ChainFunctionOperandType.Number, value) { }

        ///<summary>
        /// Создает новый операнд типа ИМОС и с с источником <paramref name="imos"/>
        ///</summary>        
        public CzgChainFunctionOperand2(CzgImos2 imos) : this(ChainFunctionOperandType.IMOS, imos) { }

        #endregion
    }
}
