/*
 * Describes a signed 16-bit setting. Its default, min, max and step come from XML attributes,
 * values are parsed from user text, and they are stored as the two bytes BitConverter gives, hence
 * one word.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class ShortSettingDesc : SettingDesc
    {
        #region Атрибуты

        #region float

        /// <summary>
        /// Минимальное
        /// </summary>
        public readonly short Min;

        /// <summary>
        /// Максимальное
        /// </summary>
        public readonly short Max;

        /// <summary>
        /// Шаг
        /// </summary>
        public readonly short Step;

        /// <summary>
        /// Количество слов
        /// </summary>
        public override int WordCount => 1;

        #endregion float

        #endregion Атрибуты

        #region Конструкторы

        public ShortSettingDesc(MiniCfg miniCfg, XmlElement element)
            : base(miniCfg, element, SettingType.@short)
        {
            Default = Convert.ToInt16(element.Attributes["default"].Value);
            Min = Convert.ToInt16(element.Attributes["min"].Value);
            Max = Convert.ToInt16(element.Attributes["max"].Value);
            Step = Convert.ToInt16(element.Attributes["step"].Value);
        }

        #endregion Конструкторы

        #region Методы

        public override object SetData(byte[] data)
        {
            return BitConverter.ToInt16(data, 0);
        }

        /// <summary>
        /// Acceptance rests only on short.Parse: any integer from -32768 to 32767 passes. Larger
        /// text throws OverflowException, and non-numeric text throws FormatException.
        /// </summary>
        public override object ValidData(object data)
        {
            var floatingPointValue = short.Parse((string) data);
            return floatingPointValue;
        }

        /// <summary>
        /// The cast unboxes, so data must be a boxed short, as ValidData and SetData return. A
        /// boxed int would throw InvalidCastException.
        /// </summary>
        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((short) data);
        }

        #endregion Методы
    }
}
