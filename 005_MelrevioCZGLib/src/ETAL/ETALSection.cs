/*
 * Holds the parsed content of one section: its name, its key=value records in file order, and the
 * raw text lines the loader appended to it. Records keep their parameters as an ordered list of
 * strings; named parameters are those written as 'name:value'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.ETAL
{
	/// <summary>
	/// Представляет раздел Документа ЭТАЛ
	/// </summary>
	[Serializable]
	public class ETALSection
	{
		#region Fields
		private readonly List<ETALElement> m_Records;
		private readonly List<string> m_RawData;
		#endregion
		#region Properties
		public string Name { get; private set; }
		public ReadOnlyCollection<ETALElement> Records { get; private set; }
		public ReadOnlyCollection<string> RawData { get; private set; }
		#endregion
		#region Constructor
		public ETALSection(string name)
		{
			Name = name;
			m_Records = new List<ETALElement>();
			Records = m_Records.AsReadOnly();
			m_RawData = new List<string>();
			RawData = m_RawData.AsReadOnly();
		}
		#endregion
		#region Methods
		public void AddRecord(ETALElement record)
		{
			m_Records.Add(record);
		}
		public ETALElement GetRecord(string key)
		{
			// Linear, ordinal, case-sensitive search; with duplicate keys, only the first record
			// in file order is returned.
			return m_Records.FirstOrDefault(rec => string.CompareOrdinal(rec.Key, key) == 0);
		}
		public void AddRawData(string rawData)
		{
			m_RawData.Add(rawData);
		}
		#endregion
	}

	/// <summary>
	/// Представляет запись Документа ЭТАЛ
	/// </summary>
	[Serializable]
	public class ETALElement
	{
		public string Key { get; private set; }
		public List<string> Parameters { get; private set; }

		public ETALElement(string key)
		{
			Key = key;
			Parameters = new List<string>();
		}
		/// <summary>
		/// Получить значение параметра с именованным значением
		/// </summary>
		/// <param name="paramName">Имя параметра</param>
		/// <returns>Значение параметра</returns>
		public string GetNamedParameter(string paramName)
		{
			// Matches the first parameter starting with the name plus ':', so 'b' finds 'b: 2' but
			// not 'bc: 2', and returns the text after the first colon, trimmed, here '2'.
			return Parameters.FirstOrDefault(x => x != null && x.StartsWith(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:", paramName))).Maybe(x => x.Substring(x.IndexOf(':') + 1).Trim(), null);
		}
	}
}
