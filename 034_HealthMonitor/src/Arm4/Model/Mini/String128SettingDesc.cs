/*
 * Describes a text setting stored as a 128-byte UTF-8 field of 64 words. Trailing zero bytes pad
 * the field, and SetData trims them off when reading.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Xml;
using Arm4.View;

namespace Arm4.Model.Mini
{
    internal class String128SettingDesc : SettingDesc
    {
        #region Атрибуты

        #region float

        /// <summary>
        /// Количество слов
        /// </summary>
        public override int WordCount => 64;

        #endregion float

        #endregion Атрибуты

        #region Конструкторы

        public String128SettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.String128)
        {
            Default = element.Attributes["default"].Value;
        }

        #endregion Конструкторы

        #region Методы

        public override object SetData(byte[] data)
        {
            return Encoding.UTF8.GetString(data).TrimEnd('\0');
        }


        public override byte[] ConvertToBytes(object data)
        {
            // Pads with zero bytes up to 128: "abc" becomes 3 bytes plus 125 zeros. Longer input
            // is not cut.
            var barr = Encoding.UTF8.GetBytes(data.ToString());
            while (barr.Length < 128) barr = barr.Concat(new byte[] { 0 }).ToArray();
            return barr;
        }

        public override object ValidData(object val)
        {
            // The limit counts UTF-8 bytes, not characters. It stops at 127 so that a validated
            // value leaves at least one zero byte after the text.
            if (Encoding.UTF8.GetBytes(val.ToString()).Length > 127)
                throw new ValidationException(Cfg.Properties.Resources.MaximumLength128Bytes);
            return val.ToString();
        }

        #endregion Методы
    }
}
