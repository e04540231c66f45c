/*
 * Describes a 256-byte string setting of 128 words. Its default is the raw text of the XML default
 * attribute, with no parsing or length check in this class.
 */
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class String256SettingDesc : SettingDesc
    {
        #region Атрибуты

        #region float

        /// <summary>
        /// Количество слов
        /// </summary>
        public override int WordCount => 128;

        #endregion float

        #endregion Атрибуты

        #region Конструкторы

        public String256SettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.String256)
        {
            Default = element.Attributes["default"].Value;
        }

        #endregion Конструкторы
    }
}
