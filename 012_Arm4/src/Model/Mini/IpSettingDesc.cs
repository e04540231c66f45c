/*
 * Describes an address setting held as an IPAddress and stored in two 16-bit words, the four bytes
 * of an IPv4 address.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class IpSettingDesc : SettingDesc
    {
        public override int WordCount => 2;
        public IpSettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.ip)
        {
            Default = element.Attributes["default"].Value;
        }

        public override object SetData(byte[] data)
        {
            return new IPAddress(data);
        }

        public override object ValidData(object data)
        {
            return IPAddress.Parse(Regex.Replace(data.ToString(), "0*([0-9]+)", "${1}"));
        }

        public override byte[] ConvertToBytes(object data)
        {
            return ((IPAddress)data).GetAddressBytes();
        }
    }
}
