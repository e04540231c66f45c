/*
 * Describes an unsigned 16-bit setting. Its default, min, max and step come from XML attributes,
 * values are parsed from user text, and they are exchanged as two BitConverter bytes, hence one
 * word.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class UshortSettingDesc : SettingDesc
    {
        #region Атрибуты

        #region float

        /// <summary>
        /// Минимальное
        /// </summary>
        public readonly ushort Min;

        /// <summary>
        /// Максимальное
        /// </summary>
        public readonly ushort Max;

        /// <summary>
        /// Шаг
        /// </summary>
        public readonly ushort Step;

        /// <summary>
        /// Количество слов
        /// </summary>
        public override int WordCount => 1;

        #endregion float

        #endregion Атрибуты

        #region Конструкторы

        /// <summary>
        /// Convert.ToUInt16 throws OverflowException for attribute text below 0 or above 65535.
        /// </summary>
        public UshortSettingDesc(MiniCfg miniCfg, XmlElement element)
            : base(miniCfg, element, SettingType.@ushort)
        {
            Default = Convert.ToUInt16(element.Attributes["default"].Value);
            Min = Convert.ToUInt16(element.Attributes["min"].Value);
            Max = Convert.ToUInt16(element.Attributes["max"].Value);
            Step = Convert.ToUInt16(element.Attributes["step"].Value);
        }

        #endregion Конструкторы

        #region Методы

        public override object SetData(byte[] data)
        {
            return BitConverter.ToUInt16(data, 0);
        }

        /// <summary>
        /// Only ushort.Parse limits the value to 0..65535. "-1" or "70000" throws
        /// OverflowException, and non-numeric text throws FormatException.
        /// </summary>
        public override object ValidData(object data)
        {
            var floatingPointValue = ushort.Parse((string) data);
            return floatingPointValue;
        }

        public override byte[] ConvertToBytes(object data)
        {
            // data must be a boxed ushort, as ValidData and SetData produce; any other boxed type
            // throws InvalidCastException.
            return BitConverter.GetBytes((ushort) data);
        }

        #endregion Методы
    }
}
