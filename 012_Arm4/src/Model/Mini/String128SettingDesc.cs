/*
 * Describes a text setting stored as a fixed 128-byte UTF-8 field of 64 words. Values are
 * zero-padded on write and have trailing zeros trimmed on read, and ValidData caps the encoded
 * text at 127 bytes.
 */
using Cfg.Properties;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    class String128SettingDesc : SettingDesc
    {
        public override int WordCount
        {
            get { return 64; }
        }

        public String128SettingDesc(MiniCfg miniCfg, XmlElement element) :
            base(miniCfg, element, SettingType.String128)
        {
            Default = element.Attributes["default"].Value;
        }

        public override object SetData(byte[] data)
        {
            return Encoding.UTF8.GetString(data).TrimEnd('\0');
        }

        public override byte[] ConvertToBytes(object data)
        {
            byte[] dataB = Encoding.UTF8.GetBytes(data.ToString());
            // Pads one byte at a time; text already 128 bytes or longer is returned unchanged.
            while (dataB.Length < 128)
                dataB = dataB.Concat(new byte[] { 0 }).ToArray();
            return dataB;
        }

        public override object ValidData(object val)
        {
            // Counts UTF-8 bytes, not characters: 64 Cyrillic letters take 128 bytes and are
            // rejected.
            if (Encoding.UTF8.GetBytes(val.ToString()).Length > 127)
                throw new ValidationException(Resources.MaximumLength128Bytes);  
            return val.ToString();
        }
    }
}
