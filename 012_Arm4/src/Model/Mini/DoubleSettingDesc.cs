using Cfg.Properties;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    /// <summary>
    /// A 64-bit floating setting: four words, eight bytes.
    /// </summary>
    class DoubleSettingDesc : SettingDesc
    {
        public readonly double Min;
        public readonly double Max;
        public readonly double Step;

        public override int WordCount
        {
            get { return 4; }
        }

        public DoubleSettingDesc(MiniCfg miniCfg, XmlElement element) :
            base(miniCfg, element, SettingType.@double)
        {
            // Dots become commas so "0.5" parses as "0,5" under a culture with a comma separator.
            // Convert uses the current culture.
            Default = Convert.ToDouble(element.Attributes["default"].Value.Replace('.', ','));
            Min = Convert.ToDouble(element.Attributes["min"].Value.Replace('.', ','));
            Max = Convert.ToDouble(element.Attributes["max"].Value.Replace('.', ','));
            Step = Convert.ToDouble(element.Attributes["step"].Value.Replace('.', ','));
        }

        /// <summary>
        /// Step and Default are not set by this constructor.
        /// </summary>
        public DoubleSettingDesc(MiniCfg miniCfg, double min, double max) : 
            base(miniCfg, SettingType.@double)
        {
            Max = max;
            Min = min;
        }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToDouble(data, 0);
        }

        public override object ValidData(object data)
        {
            // Uses the same dot-to-comma step: "1.25" becomes "1,25". The range check is
            // inclusive.
            double val = double.Parse(((string)data).Replace('.', ','));
            if ((val < Min) || (val > Max))
                throw new ValidationException(string.Format(Resources.TheValueMustBeInTheRange, Min, Max));
            return val;
        }

        public override byte[] ConvertToBytes(object data)
        {
            // Yields eight bytes.
            return BitConverter.GetBytes((double)data);
        }
    }
}
