/*
 * Describes a single-precision setting stored in two 16-bit words (four bytes) and accepted from
 * text only within the inclusive Min to Max range.
 */
using Arm4.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class FloatSettingDesc : SettingDesc
    {
        public readonly float Min;
        public readonly float Max;
        public readonly float Step;

        public override int WordCount => 2;

        public FloatSettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.@float)
        {
            // All four attributes must be present, because a missing one returns null and reading
            // its Value throws.
            Default = Convert.ToSingle(element.Attributes["default"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Min = Convert.ToSingle(element.Attributes["min"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Max = Convert.ToSingle(element.Attributes["max"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            Step = Convert.ToSingle(element.Attributes["step"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Used for DSP settings: Step stays 0 and Default stays null.
        /// </summary>
        public FloatSettingDesc(MiniCfg miniCfg, float min, float max) : base(miniCfg, SettingType.@float)
        {
            Min = min;
            Max = max;
        }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToSingle(data, 0);
        }

        public override object ValidData(object data)
        {
            // Input must be a string; for example "2,5" with Min 0 and Max 2 parses as 2.5 and
            // fails the range check with a ValidationException, while "2" is returned as boxed
            // float 2.
            float n = float.Parse(((string)data).Replace(',', '.'), CultureInfo.InvariantCulture);
            if (n < Min || n > Max)
                throw new ValidationException(string.Format(Cfg.Properties.Resources.TheValueMustBeInTheRange, Min, Max));
            return n;
        }

        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((float)data);
        }
    }
}
