using System;
using System.Linq;
using System.Xml;
using System.Globalization;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.Export
{
	/// <summary>
	/// Extension helpers that build and read the settings XML, where a setting is a "Setting"
	/// element and a group is a "Group" element, each identified by an "ID" attribute.
	/// </summary>
	public static class XmlExt
	{
		/// <summary>
		/// Добавляет аттрибут (значения) к существующему элементу XML
		/// </summary>
		/// <param name="element">Существующий элемент</param>
		/// <param name="name">Имя</param>
		/// <param name="value">Значение</param>
		/// <returns>Сам элемент, чтобы операции можно было объединять в цепочки</returns>
		public static XmlElement AddAttr(this XmlElement element, string name, string value)
		{
			// The attribute is appended first and then looked up by name to set its value. If the
			// attribute already exists, Append replaces it, so the name still resolves to one
			// attribute.
			element.Attributes.Append(element.OwnerDocument.CreateAttribute(name));
			element.Attributes[name].Value = value;
			return element;
		}

		/// <summary>
		/// Конвертирует Double в строку. Если строка не содержит символа ".", добавляет ".0" в конец, если 
		/// установлен флаг dstr
		/// </summary>
		/// <param name="value">Конвертируемое значение</param>
		/// <param name="dstr">Если установлен и строка не содержит ".", то дополняет ".0" в конце</param>
		/// <returns>Возвращает строку, готовую к вставке в XML-документ</returns>
		public static string Dstr(double value, bool dstr = true)
		{
			// The invariant culture keeps the decimal point as "." whatever the machine locale is.
			// A comma would break the "." check below and the later invariant parse.
			var str = value.ToString(CultureInfo.InvariantCulture);
			// Whole numbers get ".0" so they still read as doubles, for example 5 becomes "5.0".
			// Exponent forms such as "1E+20" also lack "." and get ".0" appended.
			if (dstr && !str.Contains(".")) str += ".0";
			return str;
		}

		/// <summary>
		/// Добавляет значение параметра у существующий элемент. Если параметр у групповой, то обрабатывается 
		/// каждое значение
		/// </summary>
		/// <param name="element">Существующий элемент</param>
		/// <param name="param">Параметр настройки</param>
		/// <param name="dstr">Дополняет значение символом "." если он отсутствует</param>
		/// <returns>Сам элемент, чтобы операции можно было объединять в цепочки</returns>
		public static XmlElement AddValue(this XmlElement element, CZGParameter<double> param, bool dstr = true)
		{
			// A setting without groups writes a single "Value" attribute. A grouped setting writes
			// "Value1" through "ValueN" instead, numbered from 1, and these are what the reader's
			// loop expects.
			if (!param.HasGroups)
			{
                // Недирекционная
				element.Attributes.Append(element.OwnerDocument.CreateAttribute("Value"));
				element.Attributes["Value"].Value = Dstr(param.Value, dstr);
			}
            else
                for (int i = 0; i < param.ValuesCount; i++)
                {
                    // Директивная
                    var name = "Value" + (i + 1);
                    element.Attributes.Append(element.OwnerDocument.CreateAttribute(name));
                    element.Attributes[name].Value = Dstr(param.Values[i], dstr);
                }
			return element;
		}

		/// <summary>
		/// Добавление группы (без проверки существования элемента с таким же ID)
		/// </summary>
		/// <param name="parent">Существующий элемент</param>
		/// <param name="id">ID группы</param>
		/// <returns>Созданный элемент</returns>
		public static XmlElement AddGroup(this XmlElement parent, string id)
		{
			// The element is created with an empty namespace so that lookups by the plain name
			// "Group" still match.
			var node = parent.OwnerDocument.CreateElement(string.Empty, "Group", string.Empty);
			AddAttr(node, "ID", id);
			parent.AppendChild(node);
			return node;
		}

		/// <summary>
		/// Добавляет настройку (в группу или напрямую)(при добавлении проверка на уникальность ID не производится)
		/// </summary>
		/// <param name="parent">Родительский элемент</param>
		/// <param name="id">ID настройки</param>
		/// <param name="value">Значение настройки. Если null, то не заполняется и за дать потом</param>
		/// <returns>Созданный элемент</returns>
		public static XmlElement AddParam(this XmlElement parent, string id, string value = null)
		{
			// IDs are not checked for uniqueness. If a duplicate is added, the lookups below find
			// only the first element with that ID.
			var elem = parent.OwnerDocument.CreateElement(string.Empty, "Setting", string.Empty);
			AddAttr(elem, "ID", id);
			if (value != null)
				AddAttr(elem, "Value", value);
			parent.AppendChild(elem);
			return elem;
		}

		/// <summary>
		/// Поиск настройки по ID
		/// </summary>
		/// <param name="parent">Родительский элемент</param>
		/// <param name="id">ID</param>
		/// <returns>Настройка или null</returns>
		public static XmlElement GetParamWithId(this XmlElement parent, string id)
		{
			// Only direct children are searched, not nested groups. The first match wins.
			return
				parent.ChildNodes.OfType<XmlElement>()
					.FirstOrDefault(e => e.Name == "Setting" && e.HasAttribute("ID") && e.Attributes["ID"].Value == id);
		}

		/// <summary>
		/// Находи группу по ID
		/// </summary>
		/// <param name="parent">Родительский элемент</param>
		/// <param name="id">ID</param>
		/// <returns>Группа</returns>
		public static XmlElement GetNodeWithId(this XmlElement parent, string id)
		{
			return
				parent.ChildNodes.OfType<XmlElement>()
					.FirstOrDefault(e => e.Name == "Group" && e.HasAttribute("ID") && e.Attributes["ID"].Value == id);
		}

		/// <summary>
		/// Возвращает значение параметра
		/// </summary>
		/// <param name="parent">Родительский элемент</param>
		/// <param name="id">Идентификатор параметра</param>
		/// <param name="group">Значение для группы</param>
		/// <returns>Значение</returns>
		public static string GetParamValue(this XmlElement parent, string id, string group = "")
		{
			var elem =
				parent.ChildNodes.OfType<XmlElement>()
					.FirstOrDefault(e => e.Name == "Setting" && e.HasAttribute("ID") && e.Attributes["ID"].Value == id);
			// The group suffix is appended to the attribute name, so group "2" reads "Value2". The
			// default empty group reads the plain "Value" attribute. A missing setting or missing
			// attribute returns null.
			return elem != null && elem.HasAttribute("Value" + group) ? elem.Attributes["Value" + group].Value : null;
		}

		/// <summary>
		/// Возвращает аттрибут параметра
		/// </summary>
		/// <param name="parent">Родительский элемент</param>
		/// <param name="id">Идентификатор параметра</param>
		/// <param name="attribute">Имя атрибута</param>
		/// <param name="group">Значение для группы</param>
		/// <returns>Значение</returns>
		public static string GetParamAttribute(this XmlElement parent, string id, string attribute, string group = "")
		{
			var elem =
				parent.ChildNodes.OfType<XmlElement>()
					.FirstOrDefault(e => e.Name == "Setting" && e.HasAttribute("ID") && e.Attributes["ID"].Value == id);
			// The attribute name and group suffix are joined the same way, for example "NStart"
			// with group "1" gives "NStart1".
			return elem != null && elem.HasAttribute(attribute + group) ? elem.Attributes[attribute + group].Value : null;
		}

		/// <summary>
		/// Чтение значения параметра с проверкой границ, для групповых параметров считывает все значения
		/// </summary>
		/// <param name="parent">Родительский элемент</param>
		/// <param name="id">Идентификатор элемента</param>
		/// <param name="param">Параметр шаблона</param>
		/// <param name="min">Минимальное значение</param>
		/// <param name="max">Максимальное значение</param>
		/// <exception cref="ArgumentOutOfRangeException">При проверке границ указанное значение не попало в диапазон</exception>
		public static void GetParamValueG(this XmlElement parent, string id, CZGParameter<double> param, double min, double max)
		{
			// A plain "Value" attribute takes precedence. Indexed values are read only when it is
			// absent.
			var data = GetParamValue(parent, id);
			if (data != null)
			{
				// Недирективная
				var value = double.Parse(data, CultureInfo.InvariantCulture);
				// ReSharper disable CompareOfFloatsByEqualityOperator
				if (value >= min && value <= max)
                // ReSharper restore CompareOfFloatsByEqualityOperator
					param.Value = value;
                else
                    throw new ArgumentOutOfRangeException("Value out of range");
			}
			else
			{
				// Директивная
				int i = 1;
				// The loop reads Value1, Value2, and so on until the first missing index. A gap
				// such as Value1 and Value3 with no Value2 stops after Value1. If nothing is
				// found, the parameter is left untouched.
				while (true)
				{
					// Group indices in the file start at 1, while SetValue takes an index starting
					// at 0.
					data = GetParamValue(parent, id, i.ToString());
					if (data == null) break;
					// A malformed number throws FormatException. A value out of range throws
					// before it is stored, but values for earlier groups are already written by
					// then.
					var value = double.Parse(data, CultureInfo.InvariantCulture);
					// ReSharper disable CompareOfFloatsByEqualityOperator
					if (value >= min && value <= max)
						// ReSharper restore CompareOfFloatsByEqualityOperator
						param.SetValue(i - 1, value, true);
					else
						throw new ArgumentOutOfRangeException("Value out of range");
					i++;
				}
			}
		}

		/// <summary>
		/// Reads the NStart, NMin and NMax attributes of one setting. NMin and NMax must lie within
		/// min to max, and NStart must lie within NMin to NMax. Returns false on the first
		/// violation.
		/// </summary>
		public static bool SetCHromParamAttributes(this XmlElement parent, string id, 
			CZGParameter<double> nStart, CZGParameter<double> nMin, CZGParameter<double> nMax,
			double min, double max)
		{
			var sStart = GetParamAttribute(parent, id, "NStart");
			var sMin = GetParamAttribute(parent, id, "NMin");
			var sMax = GetParamAttribute(parent, id, "NMax");
			// The plain form is used only when all three attributes are present. Otherwise the
			// indexed form NStart1, NMin1, NMax1 and so on is tried.
			if (sStart != null &&
				sMin != null &&
				sMax != null)
			{
				var start = double.Parse(sStart, CultureInfo.InvariantCulture);
				var start_min = double.Parse(sMin, CultureInfo.InvariantCulture);
				var start_max = double.Parse(sMax, CultureInfo.InvariantCulture);

				// ReSharper disable CompareOfFloatsByEqualityOperator
				if (!start_min.InRange(min, max) || !start_max.InRange(min, max) || !start.InRange(start_min, start_max))
					// ReSharper restore CompareOfFloatsByEqualityOperator
					return false;
				// The values are assigned only after all three checks pass, so a rejected set
				// leaves the parameters unchanged.
				nStart.Value = start;
				nMin.Value = start_min;
				nMax.Value = start_max;

				return true;
			}

			// Попытка директивной
			int i = 1;
			bool f = false;
			while (true)
			{
				sStart = GetParamAttribute(parent, id, "NStart", i.ToString());
				sMin = GetParamAttribute(parent, id, "NMin", i.ToString());
				sMax = GetParamAttribute(parent, id, "NMax", i.ToString());
				// The loop stops at the first index that is missing any of the three attributes.
				if (sStart == null ||
				sMin == null ||
				sMax == null)
					break;

				var start = double.Parse(sStart, CultureInfo.InvariantCulture);
				var start_min = double.Parse(sMin, CultureInfo.InvariantCulture);
				var start_max = double.Parse(sMax, CultureInfo.InvariantCulture);
				// ReSharper disable CompareOfFloatsByEqualityOperator
				if (!start_min.InRange(min, max) || !start_max.InRange(min, max) || !start.InRange(start_min, start_max))
					// ReSharper restore CompareOfFloatsByEqualityOperator
					return false;

				// Earlier indices are already stored when a later index fails its check and
				// returns false.
				nStart.SetValue(i - 1, start, true);
				nMin.SetValue(i - 1, start_min, true);
				nMax.SetValue(i - 1, start_max, true);
				f = true;
				i++;
			}
			// The result is true only if at least one indexed set was read.
			return f;
		}
	}
}
