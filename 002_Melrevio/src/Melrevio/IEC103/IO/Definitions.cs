using System;

namespace Melrevio.IEC103.IO
{
    /// <summary>
    /// Определяет события, которые выполнились.
    /// </summary>
    public delegate void ConnectDisconnect(DateTime time);

    /// <summary>
    /// Определяет состояния выключателей.
    /// </summary>
    public enum CoilStatus
    {
        /// <summary>
        /// Коммутационный аппарат неопределенного положения
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Включенное положение коммутационного аппарата
        /// </summary>
        On = 1,

        /// <summary>
        /// Отключенное положение коммутационного аппарата
        /// </summary>
        Off = 2
    }
}
