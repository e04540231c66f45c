using System;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Класс исчерпывающей информации для счетчика
    /// </summary>
    [Serializable]
    public class CZGCounter : CZGElement<CZGCounterList>
    {
        #region construction and destruction

        /// <summary>
        /// Конструктов
        /// </summary>
        /// <param name="owner">Владелец № счетчика</param>
        public CZGCounter(CZGCounterList owner) : base(owner)
        {
            // The parameter object is created in the constructor, so Value_Param is never null
            // once the counter exists.
            Value_Param = this.CreateCzgParameter<Int32>();
        }

        #endregion




        #region public properties
        
        /// <summary>
        /// Содержит параметр, задаюший № счетчика
        /// </summary>
        public ICzgParameter<Int32> Value_Param { get; private set; }

        /// <summary>
        /// № счётчика
        /// </summary>
        public Int32 Value
        {
            // Value reads and writes through the parameter object, not a plain field.
            get { return GetCzgParameterValue(Value_Param); }
            set { SetCzgParameterValue(Value_Param, value); }
        }

        #endregion public properties
    }
}
