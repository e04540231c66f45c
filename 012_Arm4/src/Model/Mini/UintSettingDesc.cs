/*
 * Describes an unsigned 32-bit setting stored in two 16-bit words and accepted from text only
 * within the inclusive Min to Max range.
 */
using Arm4.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class UintSettingDesc : SettingDesc
    {
        public readonly uint Min;
        public readonly uint Max;
        public readonly uint Step;

        public override int WordCount => 2;

        public UintSettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.@uint)
        {
            // Convert.ToUInt32 reads these with the current culture and throws on negative or
            // non-numeric text.
            Default = Convert.ToUInt32(element.Attributes["default"].Value);
            Min = Convert.ToUInt32(element.Attributes["min"].Value);
            Max = Convert.ToUInt32(element.Attributes["max"].Value);
            Step = Convert.ToUInt32(element.Attributes["step"].Value);
        }

        /// <summary>
        /// DSP constructor: Step stays 0 and Default stays null.
        /// </summary>
        public UintSettingDesc(MiniCfg miniCfg, uint min, uint max) : base(miniCfg, SettingType.@uint)
        {
            Max = max;
            Min = min;
        }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToUInt32(data, 0);
        }

        public override object ValidData(object data)
        {
            // For example, "70" with range 0 to 50 throws a ValidationException naming the range,
            // while "-1" fails inside uint.Parse with an OverflowException; ValidatingData's catch
            // receives both.
            uint n = uint.Parse((string)data);
            if (n < Min || n > Max)
                throw new ValidationException(string.Format(Cfg.Properties.Resources.TheValueMustBeInTheRange, Min, Max));
            return n;
        }

        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((uint)data);
        }
    }
}
