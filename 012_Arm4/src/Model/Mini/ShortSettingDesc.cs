/*
 * Describes a short setting of one word, read entirely from the XML attributes default, min, max
 * and step. ValidData parses and range-checks user text, and SetData and ConvertToBytes convert to
 * and from two bytes.
 */
using Cfg.Properties;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    class ShortSettingDesc : SettingDesc
    {
        public readonly short Min;
        public readonly short Max;
        public readonly short Step;

        public override int WordCount
        {
            get { return 1; }
        }

        public ShortSettingDesc(MiniCfg miniCfg, XmlElement element) :
            base(miniCfg, element, SettingType.@short)
        {
            Default = Convert.ToInt16(element.Attributes["default"].Value);
            Min = Convert.ToInt16(element.Attributes["min"].Value);
            Max = Convert.ToInt16(element.Attributes["max"].Value);
            Step = Convert.ToInt16(element.Attributes["step"].Value);
        }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToInt16(data, 0);
        }

        public override object ValidData(object data)
        {
            // short.Parse throws OverflowException for text outside -32768 to 32767, before the
            // inclusive range check runs.
            short value = short.Parse((string)data);
            if (value < Min || value > Max)
                throw new ValidationException(string.Format(Resources.TheValueMustBeInTheRange, Min, Max));
            return value;
        }

        /// <summary>
        /// Needs a boxed short; a boxed int fails the unboxing cast.
        /// </summary>
        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((short)data);
        }

    }
}
