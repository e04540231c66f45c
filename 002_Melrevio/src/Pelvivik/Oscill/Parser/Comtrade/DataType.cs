/*
 * Ascii or Binary encoding; XmlEnum makes XML serialization write each member's own name as its
 * text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Pelvivik.Oscill.Parser.Comtrade
{
	public enum DataType
	{
		[XmlEnum("Ascii")]
		Ascii,
		[XmlEnum("Binary")]
		Binary
	}
}
