/*
 * Describes a double setting that takes four words and converts between user text, the stored
 * double and raw bytes. The XML constructor reads the default, min, max and step attributes, so
 * each of them must exist and parse. The second constructor sets only the range. ValidData turns
 * text into a range-checked double, and ConvertToBytes and SetData move it to and from the eight
 * bytes that BitConverter uses.
 */
using Cfg.Properties;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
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
            // Commas become dots so "0,5" parses as "0.5".
            // Convert uses the invariant culture.
            Default = Convert.ToDouble(element.Attributes["default"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Min = Convert.ToDouble(element.Attributes["min"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Max = Convert.ToDouble(element.Attributes["max"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Step = Convert.ToDouble(element.Attributes["step"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Step stays 0, and Default is not assigned here.
        /// </summary>
        public DoubleSettingDesc(MiniCfg miniCfg, double min, double max) : 
            base(miniCfg, SettingType.@double)
        {
            Max = max;
            Min = min;
        }

        /// <summary>
        /// Reads bytes 0 to 7 in machine byte order; an array with fewer than eight bytes throws.
        /// </summary>
        public override object SetData(byte[] data)
        {
            return BitConverter.ToDouble(data, 0);
        }

        public override object ValidData(object data)
        {
            // Uses the same comma-to-dot step: "1,25" becomes "1.25". The range check is
            // inclusive.
            double val = double.Parse(((string)data).Replace(',', '.'), CultureInfo.InvariantCulture);
            // Example: with Min 0 and Max 10, "10,0" passes as 10, while "10,5" throws.
            if ((val < Min) || (val > Max))
                throw new ValidationException(string.Format(Resources.TheValueMustBeInTheRange, Min, Max));
            return val;
        }

        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((double)data);
        }
    }
}
