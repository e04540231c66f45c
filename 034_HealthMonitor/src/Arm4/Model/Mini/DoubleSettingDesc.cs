using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Xml;
using Arm4.View;

namespace Arm4.Model.Mini
{
    /// <summary>
    /// A 64-bit floating-point setting that takes 4 two-byte words, or 8 bytes.
    /// </summary>
    internal class DoubleSettingDesc : SettingDesc
    {
        #region Атрибуты

        #region float

        /// <summary>
        /// Минимальное
        /// </summary>
        public readonly double Min;

        /// <summary>
        /// Максимальное
        /// </summary>
        public readonly double Max;

        /// <summary>
        /// Шаг
        /// </summary>
        public readonly double Step;

        /// <summary>
        /// Количество слов
        /// </summary>
        public override int WordCount => 4;

        #endregion float

        #endregion Атрибуты

        #region Конструкторы

        /// <summary>
        /// XML values may use either separator; ',' is swapped for '.' and the invariant culture
        /// converts them, so "0.5" parses as 0.5 whatever the current culture.
        /// </summary>
        public DoubleSettingDesc(MiniCfg miniCfg, XmlElement element)
            : base(miniCfg, element, SettingType.@double)
        {
            Default = Convert.ToDouble(element.Attributes["default"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Min = Convert.ToDouble(element.Attributes["min"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Max = Convert.ToDouble(element.Attributes["max"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Step = Convert.ToDouble(element.Attributes["step"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a descriptor with only a range. Default and Step keep their initial values.
        /// </summary>
        public DoubleSettingDesc(MiniCfg miniCfg, double min, double max) : base(miniCfg, SettingType.@double)
        {
            Max = max;
            Min = min;
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// Reads the first 8 bytes in the machine's byte order.
        /// </summary>
        public override object SetData(byte[] data)
        {
            return BitConverter.ToDouble(data, 0);
        }

        /// <summary>
        /// Accepts either separator from the user by converting ',' to '.'. Bounds are inclusive,
        /// for example 0.0..1.0 accepts "1.0".
        /// </summary>
        public override object ValidData(object data)
        {
            var floatingPointValue = double.Parse(((string) data).Replace(',', '.'), CultureInfo.InvariantCulture);

            if (floatingPointValue < Min || floatingPointValue > Max)
                throw new ValidationException(
                    string.Format(Cfg.Properties.Resources.TheValueMustBeInTheRange, Min, Max));

            return floatingPointValue;
        }

        public override byte[] ConvertToBytes(object data)
        {
            // The value must be a boxed double, and the result is always 8 bytes.
            return BitConverter.GetBytes((double) data);
        }

        #endregion Методы
    }
}
