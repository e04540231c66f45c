using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

using Melrevio.Common.Properties;
using Melrevio.Registrator.TermainalRegistratorReader;
using Melrevio.UUtils;
using System.Drawing.Drawing2D;

namespace Melrevio.ARM.Registrator
{
    /// <summary>
    /// Одна запись регистратора
    /// </summary>
    public class RegEvent
    {
        // дата-время записи регистратора
        public DateTime DateTime;
        // базовое время, равно DateTime первого события
        public DateTime BaseTime { get; set; }
        // порядковый номер группы регистратора
        public Int32 GroupNo;
        // Владелец регистратора
        public Registratorr Owner;
        // Состояние регистратора
        public UInt32 State;

        public byte[] slice;
        public List<List<byte>> Slices;
        public Int32 Index;
        public Registrator_3_0_x_x Reg;

        /// <summary>
        /// Возвращает цвет в котором надо окрашивать строки регистратора
        /// в зависимости от номера группы регистратора
        /// </summary>
        /// <returns>Цвет строки регистратора</returns>
        public virtual Color GetColor()
        {
            // The base event has no group colouring, so every group is shown in black.
            return Color.Black;
        }

        public virtual Color GetDefaultColor(int groupno)
        {
            return Color.Black;
        }

        public string Name = String.Empty;
    }

    /// <summary>
    /// Одна запись регистратора для терминалов 1/2
    /// </summary>
    public class RegEvent_1_2 : RegEvent
    {
        /// <summary>
        /// Возвращает цвет в котором надо окрашивать строки регистратора
        /// в зависимости от номера группы регистратора
        /// </summary>
        /// <returns>Цвет строки регистратора</returns>
        public override Color GetColor()
        {
            // Groups 1 to 3 have their own colours, and every other group number, including 0 and
            // negative ones, is shown in red.
            switch (GroupNo)
            {
                case 1:
                    return Color.Black;
                case 2:
                    return Color.Maroon;
                case 3:
                    return Color.Blue;
                default:
                    return Color.Red;
            }
        }

        /// <summary>
        /// Uses the same mapping as GetColor, but the group number is passed in instead of being
        /// read from GroupNo.
        /// </summary>
        public override Color GetDefaultColor(int groupno)
        {
            switch (groupno)
            {
                case 1:
                    return Color.Black;
                case 2:
                    return Color.Maroon;
                case 3:
                    return Color.Blue;
                default:
                    return Color.Red;
            }
        }

    }
}
