/*
 * Describes a text setting held as a 256-byte UTF-8 field of 128 words, trimmed of trailing zeros
 * on read and padded on write.
 */
using Cfg.Properties;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    class String256SettingDesc : SettingDesc
    {
        public override int WordCount
        {
            get { return 128; }
        }

        public String256SettingDesc(MiniCfg miniCfg, XmlElement element) :
            base(miniCfg, element, SettingType.String256)
        {
            Default = element.Attributes["default"].Value;
        }

        public override object SetData(byte[] data)
        {
            // Trims only trailing zeros; a zero inside the field keeps it and the bytes after it
            // in the string.
            return Encoding.UTF8.GetString(data).TrimEnd('\0');
        }

        public override byte[] ConvertToBytes(object data)
        {
            // Zero-padded up to 256 bytes, as String128SettingDesc does for 128
            byte[] dataB = Encoding.UTF8.GetBytes(data.ToString());
            while (dataB.Length < 256)
                dataB = dataB.Concat(new byte[] { 0 }).ToArray();
            return dataB;
        }

        /// <summary>
        /// Counts UTF-8 bytes: 128 Cyrillic letters make 256 bytes and are rejected, while 127 make
        /// 254 and pass.
        /// </summary>
        public override object ValidData(object val)
        {
            // 255 bytes at most, leaving room for the terminating zero
            if (Encoding.UTF8.GetBytes(val.ToString()).Length > 255)
                throw new ValidationException("Maximum length is 256 bytes");
            return val.ToString();
        }
    }
}
