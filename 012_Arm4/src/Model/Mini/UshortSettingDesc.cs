/*
 * Describes an unsigned 16-bit setting of one word, with default, min, max and step read from XML
 * attributes. ValidData parses and range-checks user text, and SetData and ConvertToBytes convert
 * to and from two bytes.
 */
using Cfg.Properties;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    class UshortSettingDesc : SettingDesc
    {
        public readonly ushort Min;
        public readonly ushort Max;
        public readonly ushort Step;
        public override int WordCount
        {
            get { return 1; }
        }

        public UshortSettingDesc(MiniCfg miniCfg, XmlElement element) :
            base(miniCfg, element, SettingType.@ushort)
        {
            Default = Convert.ToUInt16(element.Attributes["default"].Value);
            Min = Convert.ToUInt16(element.Attributes["min"].Value);
            Max = Convert.ToUInt16(element.Attributes["max"].Value);
            Step = Convert.ToUInt16(element.Attributes["step"].Value);
        }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToUInt16(data, 0);
        }

        public override object ValidData(object data)
        {
            // ushort.Parse throws OverflowException on negative text such as "-1" or on values
            // above 65535, before the range check runs.
            ushort value = ushort.Parse((string)data);
            if (value < Min || value > Max)
                throw new ValidationException(string.Format(Resources.TheValueMustBeInTheRange, Min, Max));
            return value;
        }

        /// <summary>
        /// Needs a boxed ushort, as ValidData returns.
        /// </summary>
        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((ushort)data);
        }

    }
}
