/*
 * Describes one serial port as a name plus two tracked parameters, line speed and response delay,
 * whose values are read and written through the parameter helpers rather than plain fields. A new
 * port starts at the recommended speed with zero delay. A fixed table of speeds lets callers check
 * whether a given rate is one the port supports.
 */
using System;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// COM-порт
    /// </summary>
    [Serializable]
    public class CZGComPort : CZGObject
    {
        /// <summary>
        /// Рекомендуемая скорость работы COM-порта
        /// </summary>
        public const int DefualtComPortSpeed = 115200;

        /// <summary>
        /// Fixed table of supported speeds, shared by all ports and wrapped read-only so callers
        /// cannot change it.
        /// </summary>
        static readonly ReadOnlyCollection<int> m_AvailableComPortSpeeds = new ReadOnlyCollection<int>(new[]
        {
            75, 110, 134, 150, 300, 600, 1200, 1800, 2400, 4800, 7200, 9600, 14400, 19200, 38400, 57600, 115200,
            128000
        });

        public static bool IsSpeedAvailable(int speed)
        {
            // Exact-match lookup with no rounding: 115200 is accepted, 115201 is not, and no value
            // between two listed rates passes.
            return AvailableComPortSpeeds.Contains(speed);
        }

        public static ReadOnlyCollection<int> AvailableComPortSpeeds
        {
            get { return m_AvailableComPortSpeeds; }
        }

        /// <summary>
        /// Скорость работы COM-порта
        /// </summary>
        public ICzgParameter<int> Speed_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Скорость работы COM-порта
        /// </summary>
        public int Speed
        {
            get { return this.GetCzgParameterValue(Speed_Param); }
            set { this.SetCzgParameterValue(Speed_Param, value); }
        }

        public ICzgParameter<int> ModbusDelay_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Задержка отклика (в мс)
        /// </summary>
        public int ModbusDelay
        {
            get { return this.GetCzgParameterValue(ModbusDelay_Param); }
            set { this.SetCzgParameterValue(ModbusDelay_Param, value); }
        }

        /// <summary>
        /// Конструктор COM-порта
        /// </summary>
        /// <param name="name">Имя COM-порта</param>
        public CZGComPort(string name)
        {
            // AcceptChanges runs last, after both parameters and Name already hold their starting
            // values.
            Speed_Param = CreateCzgParameter(DefualtComPortSpeed);
            ModbusDelay_Param = CreateCzgParameter(0);
            Name = name;

            AcceptChanges();
        }

        /// <summary>
        /// Конструктор COM-порта
        /// </summary>
        public CZGComPort() : this(string.Empty)
        {
        }
    }
}
