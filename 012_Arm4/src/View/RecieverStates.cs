using System;

namespace Arm4.View
{
    /// <summary>
    /// Bit flags read from a state byte. Bits 0x10..0x40 are not named, and Defect is the top bit
    /// 0x80.
    /// </summary>
    [Flags]
    public enum RecieverStates
    {
        /// <summary>
        /// Работа режим, реле включено
        /// </summary>
        Work = 0x01,
        /// <summary>
        /// Срабатывание, реле включено и не включено 
        /// </summary>
        Out = 0x02,
        /// <summary>
        /// Готовность
        /// </summary>
        Ready = 0x04,
        /// <summary>
        /// Тестировании
        /// </summary>
        Test = 0x08,
        /// <summary>
        /// Неисправность 
        /// </summary>
        Defect = 0x80
    }
}
