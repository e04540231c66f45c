using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Сигнальный элемент виртуального блока
    /// </summary>
    [Serializable]
    public class CzgVirtualBlockCircuit : CzgDigitalOutputBlockCircuit
    {
        /// <summary>
        /// Инвертировать сигнал
        /// </summary>
        public ICzgParameter<bool> Inverse_Param { get; private set; }

        /// <summary>
        /// Инвертировать сигнал
        /// </summary>
        public bool Inverse
        {
            get { return this.GetCzgParameterValue(Inverse_Param); }
            set { this.SetCzgParameterValue(Inverse_Param, value); }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CzgVirtualBlockCircuit()
        {
            // Inversion is off by default.
            Inverse_Param = this.CreateCzgParameter<bool>(false);
        }
    }
}
