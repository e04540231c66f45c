/*
 * Describes an int setting of two words. The XML constructor reads the default, min, max and step
 * attributes, and the other constructor sets only the range. User text goes through ValidData, and
 * values move to and from four bytes via BitConverter.
 */
using Cfg.Properties;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    class IntSettingDesc : SettingDesc
    {
        public readonly int Min;
        public readonly int Max;
        public readonly int Step;
        public override int WordCount
        {
            get { return 2; }
        }

        public IntSettingDesc(MiniCfg miniCfg, XmlElement element)
            : base(miniCfg, element, SettingType.@int)
        {
            Default = Convert.ToInt32(element.Attributes["default"].Value);
            Min = Convert.ToInt32(element.Attributes["min"].Value);
            Max = Convert.ToInt32(element.Attributes["max"].Value);
            Step = Convert.ToInt32(element.Attributes["step"].Value);
        }

        /// <summary>
        /// Step stays 0 here.
        /// </summary>
        public IntSettingDesc(MiniCfg miniCfg, int min, int max)
            : base(miniCfg, SettingType.@int)
        {
            Min = min;
            Max = max;
        }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToInt32(data, 0);
        }

        public override object ValidData(object data)
        {
            // int.Parse uses the current culture and throws on non-numeric text or text beyond the
            // int range; with Min 1 and Max 100, "100" passes and "101" throws.
            int val = int.Parse((string)data);
            if (val < Min || val > Max)
                throw new ValidationException(string.Format(Resources.TheValueMustBeInTheRange, Min, Max));
            return val;
        }

        /// <summary>
        /// The cast needs a boxed int, such as ValidData returns.
        /// </summary>
        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((int)data);
        }
    }
}
