/*
 * Holds an immutable point of a Ktt table: a current or power value and a switch count. Two points
 * are equal when both fields match. The == and != operators compare by value and treat two nulls
 * as equal.
 */
using System;

namespace Melrevio.CZGLib.CZG.Switch
{

    /// <summary>
    /// Класс содержит информацию о записи в таблице Ктт.
    /// </summary>
    [Serializable]
    public class SwitchTableInfo
    {
        private readonly double m_SwitchValue;
        private readonly int m_SwitchesCount;

        /// <summary>
        /// Значения тока/мощности в точке таблицы.
        /// </summary>
        public double SwitchValue
        {
            get { return m_SwitchValue; }
        }

        /// <summary>
        /// Ресурс выключателя в отключении.
        /// </summary>
        public int SwitchesCount
        {
            get { return m_SwitchesCount; }
        }

        public SwitchTableInfo(double switchvalue, int switchescount)
        {
            m_SwitchValue = switchvalue;
            m_SwitchesCount = switchescount;
        }

        public override bool Equals(object obj)
        {
            if (obj is SwitchTableInfo)
            {
                var sti = (SwitchTableInfo)obj;
                return sti.m_SwitchValue == m_SwitchValue && sti.SwitchesCount == SwitchesCount;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Truncates the value and XORs in the count, so equal points hash alike; for example,
            // (2.7, 3) gives 2 ^ 3 = 1.
            return (int)m_SwitchValue ^ m_SwitchesCount;
        }

        public static bool operator ==(SwitchTableInfo sti1, SwitchTableInfo sti2)
        {
            // Null equals only null; otherwise Equals decides, and it returns false for a null
            // right side.
            if (ReferenceEquals(sti1, null)) return ReferenceEquals(sti2, null);
            return sti1.Equals(sti2);
        }

        public static bool operator !=(SwitchTableInfo sti1, SwitchTableInfo sti2)
        {
            return !(sti1 == sti2);
        }

    }
}
