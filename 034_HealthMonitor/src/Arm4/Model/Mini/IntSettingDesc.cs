/*
 * Describes a signed 32-bit setting. Bounds come from XML attributes or constructor arguments,
 * user text is parsed and range-checked, and values travel as four bytes through BitConverter,
 * which uses the machine's byte order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class IntSettingDesc : SettingDesc
    {
        #region Атрибуты

        #region float

        /// <summary>
        /// Минимальное
        /// </summary>
        public readonly int Min;

        /// <summary>
        /// Максимальное
        /// </summary>
        public readonly int Max;

        /// <summary>
        /// Шаг
        /// </summary>
        public readonly int Step;

        /// <summary>
        /// Количество слов
        /// </summary>
        public override int WordCount => 2;

        #endregion float

        #endregion Атрибуты

        #region Конструкторы

        /// <summary>
        /// The default, min, max and step attributes must all be present. A missing attribute fails
        /// on .Value, and text that is not an Int32 throws.
        /// </summary>
        public IntSettingDesc(MiniCfg miniCfg, XmlElement element)
            : base(miniCfg, element, SettingType.@int)
        {
            Default = Convert.ToInt32(element.Attributes["default"].Value);
            Min = Convert.ToInt32(element.Attributes["min"].Value);
            Max = Convert.ToInt32(element.Attributes["max"].Value);
            Step = Convert.ToInt32(element.Attributes["step"].Value);
        }

        /// <summary>
        /// Sets only the bounds, so Step stays 0 here.
        /// </summary>
        public IntSettingDesc(MiniCfg miniCfg, int min, int max) : base(miniCfg, SettingType.@int)
        {
            Min = min;
            Max = max;
        }

        #endregion Конструкторы

        #region Методы

        public override object SetData(byte[] data)
        {
            return BitConverter.ToInt32(data, 0);
        }

        public override object ValidData(object data)
        {
            // int.Parse uses the current culture. Non-numeric text throws FormatException, and
            // text beyond the Int32 range throws OverflowException.
            var floatingPointValue = int.Parse((string) data);

            // Bounds are inclusive: with Min 0 and Max 100, "100" passes and "101" throws
            // ValidationException.
            if (floatingPointValue < Min || floatingPointValue > Max)
                throw new ValidationException(
                    string.Format(Cfg.Properties.Resources.TheValueMustBeInTheRange, Min, Max));

            return floatingPointValue;
        }

        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((int) data);
        }

        #endregion Методы
    }
}
