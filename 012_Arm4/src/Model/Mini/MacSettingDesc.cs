/*
 * Describes a hardware address setting held as dash-separated hex text and stored in three 16-bit
 * words, six bytes.
 */
using Arm4.View;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class MacSettingDesc : SettingDesc
    {
        public override int WordCount => 3;
        public MacSettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.mac)
        {
            Default = element.Attributes["default"].Value;
        }

        public override object SetData(byte[] data)
        {
            // BitConverter.ToString gives uppercase hex pairs joined by dashes, such as
            // "0A-1B-2C-3D-4E-5F", the same shape ConvertToBytes splits.
            return System.BitConverter.ToString(data);
        }

        public override object ValidData(object data)
        {
            // Any exception from the validator propagates to the caller; its return value is not
            // used and the text is returned unchanged.
            PageViewModelBase.ValidateMacAddress(data.ToString());
            return data.ToString();
        }

        public override byte[] ConvertToBytes(object data)
        {
            return data.ToString().Split('-').Select(x => byte.Parse(x, NumberStyles.HexNumber)).ToArray();
        }
    }
}
