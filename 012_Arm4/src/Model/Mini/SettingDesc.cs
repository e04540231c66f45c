/*
 * Defines the common shape of a setting description: its index, name, type and size in 16-bit
 * words, plus abstract conversion between raw bytes, typed values and user input.
 * CreateSettingDesc picks the concrete description from the settingType attribute, and
 * ValidatingData turns a validation exception into an error message.
 */
using Arm4.View;
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal abstract class SettingDesc : BaseOwner<MiniCfg>
    {
        public ushort Idx;
        public string Name;
        public string SettingTypeName;
        public object Default;
        public SettingType Type;

        public abstract int WordCount { get; }

        public abstract object SetData(byte[] array);
        public abstract byte[] ConvertToBytes(object data);

        public abstract object ValidData(object val);

        /// <summary>
        /// Size in bytes; for example, WordCount 3 gives 6.
        /// </summary>
        public int ByteCount => WordCount << 1;

        protected SettingDesc(MiniCfg miniCfg, XmlElement element, SettingType type) : base(miniCfg)
        {
            Idx = ushort.Parse(element.Attributes["settingDescIndex"].Value);
            Name = element.Attributes["name"].Value;
            SettingTypeName = element.Attributes["settingType"].Value;
            Type = type;
        }

        /// <summary>
        /// Used for DSP descriptions, which leaves Idx at 0 and Name, SettingTypeName and Default
        /// null.
        /// </summary>
        protected SettingDesc(MiniCfg miniCfg, SettingType type) : base(miniCfg) { Type = type; }

        public static SettingDesc CreateSettingDesc(MiniCfg miniCfg, XmlElement element)
        {
            // Matching ignores case, and several C-style aliases map to one description; for
            // example, "UInt32_t" gives UintSettingDesc.
            switch (element.Attributes["settingType"].Value.ToLower())
            {
                case "ip": return new IpSettingDesc(miniCfg, element);
                case "mac": return new MacSettingDesc(miniCfg, element);
                case "bool": return new BoolSettingDesc(miniCfg, element);
                case "float": return new FloatSettingDesc(miniCfg, element);
                case "uint":
                case "uint32":
                case "uint32_t": return new UintSettingDesc(miniCfg, element);
                case "combobox": return new ComboBoxSettingDesc(miniCfg, element);
                case "int":
                case "int32":
                case "int32_t": return new IntSettingDesc(miniCfg, element);
                case "string256": return new String256SettingDesc(miniCfg, element);
                case "string128": return new String128SettingDesc(miniCfg, element);
                case "ushort":
                case "uint16":
                case "uint16_t": return new UshortSettingDesc(miniCfg, element);
                case "short":
                case "int16":
                case "int16_t": return new ShortSettingDesc(miniCfg, element);
                case "double": return new DoubleSettingDesc(miniCfg, element);
                // An unknown type is shown to the user and then thrown, so no description is
                // returned.
                default:
                    Logging.ErrorVisible(Cfg.Properties.Resources.ErrorParsingSettingsFile, string.Format(Cfg.Properties.Resources.TypeIsNotSupported, element.Attributes["settingType"].Value));
                    throw new InfoException(string.Format(Cfg.Properties.Resources.TypeIsNotSupported, element.Attributes["settingType"].Value));
            }
        }

        public bool ValidatingData(object val, out string error)
        {
            try
            {
                error = null;
                // A null result from ValidData counts as invalid with error left null; a thrown
                // exception gives its message instead.
                return ValidData(val) != null;
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }
    }
}
