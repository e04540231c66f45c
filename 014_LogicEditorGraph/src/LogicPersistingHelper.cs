/*
 * Reads and writes typed XML attribute values with one fixed culture. Writers turn numbers,
 * booleans, enums and time spans into strings through the nested Convert class, then set or create
 * the attribute on the node. Readers wrap a node and an attribute name in XmlAttributeValue, which
 * sends each request to LoadXmlAttributeValue. That class reads the raw string, returns a default
 * when the attribute is absent, and otherwise parses it through the same Convert class. Because
 * both directions share that culture, a value written here reads back the same way.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Threading;

namespace LogicEditor.Graph
{
	/// <summary>
	/// Хелперы для записи и чтения атрибутов и базовых типов в Xml
	/// </summary>
	public static class LogicPersistingHelper
	{
		#region Запись атрибутов в Xml

		/// <summary>
		/// Reuses the attribute if the node already has it, so a second write replaces the value
		/// instead of adding a duplicate. Returns the same node, so calls can be chained.
		/// </summary>
		public static TXmlNode WriteAttribute<TXmlNode>(this TXmlNode xmlNode, string xmlAttributeName, string value)
			where TXmlNode : XmlNode
		{
			if (xmlNode == null) throw new ArgumentNullException("xmlNode");
			if (xmlAttributeName == null) throw new ArgumentNullException("xmlAttributeName");

			var attr = xmlNode.Attributes[xmlAttributeName];
			if (attr == null)
			{
				// The attribute has to be created through the node's OwnerDocument before it can
				// be appended to this node.
				attr = xmlNode.OwnerDocument.CreateAttribute(xmlAttributeName);
				xmlNode.Attributes.Append(attr);
			}
			attr.Value = value;

			return xmlNode;
		}

		public static TXmlNode WriteAttribute<TXmlNode>(this TXmlNode xmlNode, string xmlAttributeName, double value)
			where TXmlNode : XmlNode
		{
			// Convert here is the nested class below, not System.Convert, because the nested name
			// is found first. This is how every typed overload gets the stored culture.
			return xmlNode.WriteAttribute(xmlAttributeName, Convert.ToString(value));
		}

		public static TXmlNode WriteAttribute<TXmlNode>(this TXmlNode xmlNode, string xmlAttributeName, long value)
			where TXmlNode : XmlNode
		{
			return xmlNode.WriteAttribute(xmlAttributeName, Convert.ToString(value));
		}

		public static TXmlNode WriteAttribute<TXmlNode>(this TXmlNode xmlNode, string xmlAttributeName, Boolean value)
			where TXmlNode : XmlNode
		{
			return xmlNode.WriteAttribute(xmlAttributeName, Convert.ToString(value));
		}

		public static TXmlNode WriteAttribute<TXmlNode>(this TXmlNode xmlNode, string xmlAttributeName, Enum value)
			where TXmlNode : XmlNode
		{
			// Enum and TimeSpan strings are written without the culture, as ToString below shows.
			return xmlNode.WriteAttribute(xmlAttributeName, Convert.ToString(value));
		}
		
		public static TXmlNode WriteAttribute<TXmlNode>(this TXmlNode xmlNode, string xmlAttributeName, TimeSpan value)
			where TXmlNode : XmlNode
		{
			return xmlNode.WriteAttribute(xmlAttributeName, Convert.ToString(value));
		}
		
		#endregion

		#region Чтение Xml-атрибутов

		/// <summary>
		/// Nothing is read yet. Each As... call on the returned wrapper looks at the node again, so
		/// later changes to the attribute are seen.
		/// </summary>
		public static XmlAttributeValue ReadAttribute(this XmlNode xmlNode, string attrName)
		{
			return new XmlAttributeValue(xmlNode, attrName);
		}
		
		#region Class XmlAttributeValue

		/// <summary>
		/// Each As... method returns its default only when the attribute is absent. If the
		/// attribute is present but can't be parsed, the conversion throws, except in AsEnum.
		/// </summary>
		public class XmlAttributeValue
		{
			private readonly XmlNode _xmlNode;

			private readonly string _attrName;

			public XmlAttributeValue(XmlNode xmlNode, string attrName)
			{
				_xmlNode = xmlNode;
				_attrName = attrName;
			}
			
			public TEnum AsEnum<TEnum>(TEnum defaultValue = default(TEnum))
				where TEnum : struct
			{
				return LoadXmlAttributeValue.AsEnum(_xmlNode, _attrName, defaultValue);
			}

			public String AsString()
			{
				// A missing attribute gives an empty string, never null. Use IsNull to tell a
				// missing attribute from an empty one.
				return LoadXmlAttributeValue.AsString(_xmlNode, _attrName, "");
			}

			public Int32 AsInt32(Int32 defaultValue = 0)
			{
				return LoadXmlAttributeValue.AsInt32(_xmlNode, _attrName, defaultValue);
			}

			public UInt32 AsUInt32(UInt32 defaultValue = 0)
			{
				return LoadXmlAttributeValue.AsUInt32(_xmlNode, _attrName, defaultValue);
			}

			public Int64 AsLong(Int64 defaultValue = 0)
			{
				return LoadXmlAttributeValue.AsLong(_xmlNode, _attrName, defaultValue);
			}

			public Double AsDouble()
			{
				return LoadXmlAttributeValue.AsDouble(_xmlNode, _attrName, 0);
			}

			public Boolean AsBoolean()
			{
				return LoadXmlAttributeValue.AsBoolean(_xmlNode, _attrName, false);
			}

			public TimeSpan AsTimeSpan()
			{
				return LoadXmlAttributeValue.AsTimeSpan(_xmlNode, _attrName);
			}

			public Boolean NotNull()
			{
				return !IsNull();
			}

			/// <summary>
			/// Checks only whether the attribute exists, not whether its value can be parsed.
			/// </summary>
			public Boolean IsNull()
			{
				return _xmlNode.Attributes[_attrName] == null;
			}

			public override string ToString()
			{
				return AsString();
			}

			/// <summary>
			/// These implicit conversions use the fixed defaults: 0, 0.0, "", false and
			/// TimeSpan.Zero. There is no Int32 conversion, so ints go through AsInt32.
			/// </summary>
			public static implicit operator Int64(XmlAttributeValue xmlAttributeValue)
			{
				return xmlAttributeValue.AsLong();
			}

			public static implicit operator Double(XmlAttributeValue xmlAttributeValue)
			{
				return xmlAttributeValue.AsDouble();
			}

			public static implicit operator String(XmlAttributeValue xmlAttributeValue)
			{
				return xmlAttributeValue.AsString();
			}

			public static implicit operator Boolean(XmlAttributeValue xmlAttributeValue)
			{
				return xmlAttributeValue.AsBoolean();
			}

			public static implicit operator TimeSpan(XmlAttributeValue xmlAttributeValue)
			{
				return xmlAttributeValue.AsTimeSpan();
			}

			/// <summary>
			/// Lets a caller give a default other than false or TimeSpan.Zero, for example
			/// attr.ByDefault(true).
			/// </summary>
			public Boolean ByDefault(Boolean defaultValue)
			{
				return LoadXmlAttributeValue.AsBoolean(_xmlNode, _attrName, defaultValue);
			}

			public TimeSpan ByDefault(TimeSpan defaultValue)
			{
				return LoadXmlAttributeValue.AsTimeSpan(_xmlNode, _attrName, defaultValue);
			}
		}

		#endregion

		public static class LoadXmlAttributeValue
		{
			#region Чтение из XmlNode

			public static Double AsDouble(XmlNode xmlNode, string xmlAttributeName, double defaultValue = 0)
			{
				// null is passed as the default so that "absent" can be told apart from any real
				// string, including an empty one, which would still go to the parser.
				var attrValue = AsString(xmlNode, xmlAttributeName, null);
				return attrValue != null ? Convert.ToDouble(attrValue) : defaultValue;
			}

			public static Int32 AsInt32(XmlNode xmlNode, string xmlAttributeName, Int32 defaultValue = 0)
			{
				var attrValue = AsString(xmlNode, xmlAttributeName, null);
				return attrValue != null ? Convert.ToInt32(attrValue) : defaultValue;
			}

			public static UInt32 AsUInt32(XmlNode xmlNode, string xmlAttributeName, UInt32 defaultValue = 0)
			{
				var attrValue = AsString(xmlNode, xmlAttributeName, null);
				// A present "-1" throws OverflowException instead of returning the default.
				return attrValue != null ? Convert.ToUInt32(attrValue) : defaultValue;
			}

			public static Int64 AsLong(XmlNode xmlNode, string xmlAttributeName, Int64 defaultValue = 0)
			{
				var attrValue = AsString(xmlNode, xmlAttributeName, null);
				return attrValue != null ? Convert.ToLong(attrValue) : defaultValue;
			}

			public static String AsString(XmlNode xmlNode, string xmlAttributeName, string defaultValue = "")
			{
				var xmlAttr = xmlNode.Attributes[xmlAttributeName];
				return xmlAttr != null ? xmlAttr.Value : defaultValue;
			}

			public static Boolean AsBoolean(XmlNode xmlNode, string xmlAttributeName, Boolean defaultValue = false)
			{
				var attrValue = AsString(xmlNode, xmlAttributeName, null);
				return attrValue != null ? Convert.ToBoolean(attrValue) : defaultValue;
			}

			public static TEnum AsEnum<TEnum>(XmlNode xmlNode, string xmlAttributeName, TEnum defaultValue = default(TEnum))
				where TEnum : struct
			{
				var attrValue = AsString(xmlNode, xmlAttributeName, null);

				TEnum result;
				// TryParse gives false for null or unknown text, so both a missing and a bad value
				// give the default. It is case-sensitive and also accepts numeric strings.
				return Enum.TryParse(attrValue, out result) ? result : defaultValue;
			}

			public static TimeSpan AsTimeSpan(XmlNode xmlNode, string xmlAttributeName)
			{
				return AsTimeSpan(xmlNode, xmlAttributeName, TimeSpan.Zero);
			}

			public static TimeSpan AsTimeSpan(XmlNode xmlNode, string xmlAttributeName, TimeSpan defaltValue)
			{
				string attrValue = AsString(xmlNode, xmlAttributeName, null);
				// Parsed with TimeSpan.Parse, not the stored culture, to match the culture-free
				// ToString used for writing.
				return attrValue != null ? TimeSpan.Parse(attrValue) : defaltValue;
			}
			#endregion
		}
		#endregion

		#region AddChildElement

		/// <summary>
		/// Returns the new child, not the parent, so the caller can go on filling it. The element
		/// is created through the parent's OwnerDocument.
		/// </summary>
		public static XmlElement AddChildElement<TXmlNode>(this TXmlNode xmlNode, string elementName)
			where TXmlNode : XmlNode
		{
			XmlElement xmlElement = xmlNode.OwnerDocument.CreateElement(elementName);
			xmlNode.AppendChild(xmlElement);
			return xmlElement;
		}

		#endregion

		#region Class Convert

		/// <summary>
		/// Culture-bound wrappers over System.Convert. The culture is the thread culture at the
		/// time this class's static field is set. That value then stays fixed, even if the thread's
		/// culture changes later.
		/// </summary>
		public static class Convert
		{
			/// <summary>
			/// Культура для парсинга/сериализации чисел
			/// </summary>
			private static readonly CultureInfo _cultureInfo = Thread.CurrentThread.CurrentCulture;

			public static string ToString(int value)
			{
				return System.Convert.ToString(value, _cultureInfo);
			}

			public static string ToString(long value)
			{
				return System.Convert.ToString(value, _cultureInfo);
			}

			public static string ToString(double value)
			{
				return System.Convert.ToString(value, _cultureInfo);
			}

			public static string ToString(bool value)
			{
				// bool gives "True" or "False". ToBoolean reads these back without regard to case.
				return value.ToString(_cultureInfo);
			}

			public static string ToString(Enum value)
			{
				// Enum names are written as they are, so renaming an enum member breaks reading
				// older files through AsEnum, which falls back to its default.
				return value.ToString();
			}
			
			public static string ToString(TimeSpan value)
			{
				return value.ToString();
			}

			public static int ToInt32(string value)
			{
				return System.Convert.ToInt32(value, _cultureInfo);
			}
			
			public static uint ToUInt32(string value)
			{
				return System.Convert.ToUInt32(value, _cultureInfo);
			}

			public static long ToLong(string value)
			{
				// Named ToLong, but it returns a 64-bit value through ToInt64.
				return System.Convert.ToInt64(value, _cultureInfo);
			}

			/// <summary>
			/// Both ',' and '.' become the stored culture's decimal separator, so files written
			/// under either convention load. For example, with separator ",", "2.5" becomes "2,5"
			/// and parses as 2.5.
			/// </summary>
			public static double ToDouble(string value)
			{
				// The separator is taken from the culture each time, so it always matches the one
				// ToString(double) writes.
				string decSeparator = _cultureInfo.NumberFormat.NumberDecimalSeparator;
				return System.Convert.ToDouble(value.Replace(",", decSeparator).Replace(".", decSeparator), _cultureInfo);
			}

			public static bool ToBoolean(string value)
			{
				return System.Convert.ToBoolean(value, _cultureInfo);
			}
		}
		#endregion
	}
}
