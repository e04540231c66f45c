/*
 * Describes an on/off setting that occupies one 16-bit word: any nonzero first byte reads as true,
 * true is written as bytes 1, 0 and false as two zero bytes.
 */
using Arm4.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class BoolSettingDesc : SettingDesc
    {
        public override int WordCount => 1;
        public BoolSettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.@bool)
        {
            // Only the exact text "1" gives true; "true", "0" or any other text give false.
            Default = element.Attributes["default"].Value == "1";
        }
        public BoolSettingDesc(MiniCfg miniCfg) : base(miniCfg, SettingType.@bool) { }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToBoolean(data, 0);
        }

        public override object ValidData(object data)
        {
            return data is bool ? data : null;
        }

        public override byte[] ConvertToBytes(object data)
        {
            return (bool)data ? new byte[] { 1, 0 } : new byte[2];
        }
    }
}
