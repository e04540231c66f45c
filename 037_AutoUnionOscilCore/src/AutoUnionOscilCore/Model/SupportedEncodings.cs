/*
 * Lists the text encodings a setting may name, each with a fixed XML name for serialization and
 * its own numeric value.
 */
using System;
using System.Xml.Serialization;

namespace AutoUnionOscilCore.Model
{
	/// <summary>
	/// Поддерживаемые кодировки
	/// </summary>
	[Serializable]
    public enum SupportedEncodings
    {
        [XmlEnum("Default")]
        Default = 0,

        [XmlEnum("UTF8")]
        UTF8 = 65001,

        [XmlEnum("Windows1251")]
        Windows1251 = 1251,

        [XmlEnum("OEM866")]
        OEM866 = 866
    }
}
