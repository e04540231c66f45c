/*
 * Reads, from XML, the changes between two lzg file versions. The root element gives Version and
 * PreviousVersion and may hold a ProtectsList; each child element of it describes one protect,
 * with a Name and optional SettingsList and InputsList whose child elements each become one item
 * change. A missing list element gives an empty read-only collection, never null. Parsing happens
 * in the constructors, so each object is complete and unchangeable once built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace Melrevio.CZGLib.LZG
{
	[Serializable]
	internal class LzgConfigChanges
	{
		/// <summary>
		/// Версия lzg-файла созданного в данной версии ПЗФД-редактора
		/// </summary>
		public CZG.Version.CZGVersion LzgVersion { get; private set; }

		/// <summary>
		/// Версия lzg-файла созданного в одной из предыдущих
		/// версий ПЗФД-редактора, по отношению к которой
		/// происходят данные изменения
		/// </summary>
		public CZG.Version.CZGVersion PreviousLzgVersion { get; private set; }

		public ReadOnlyCollection<LzgProtectChanges> ProtectsChanges { get; private set; }

		public LzgConfigChanges(XmlElement xmlElemLzgConfigChanges)
		{
			Load(xmlElemLzgConfigChanges);
		}

		private void Load(XmlElement xmlElemLzgConfigChanges)
		{
			// Relies on the explicit conversion from string defined by the version type.
			LzgVersion = (CZG.Version.CZGVersion)xmlElemLzgConfigChanges.GetAttribute("Version");
			PreviousLzgVersion = (CZG.Version.CZGVersion)xmlElemLzgConfigChanges.GetAttribute("PreviousVersion");

			// The indexer returns the first child element with that name, or null.
			XmlElement xmlProtectsList = xmlElemLzgConfigChanges["ProtectsList"];

			List<LzgProtectChanges> protChanges = new List<LzgProtectChanges>();
			if (xmlProtectsList != null)
			{
				// OfType keeps only element nodes, so comments and whitespace are skipped; child
				// element names are not checked.
				protChanges.AddRange(from xmlElemProtect in xmlProtectsList.OfType<XmlElement>()
									 select new LzgProtectChanges(xmlElemProtect));
			}

			ProtectsChanges = new ReadOnlyCollection<LzgProtectChanges>(protChanges);
		}
	}

	[Serializable]
	internal class LzgProtectChanges
	{
		public ReadOnlyCollection<LzgItemChange> SettingsChanges { get; private set; }

		public ReadOnlyCollection<LzgItemChange> InputsChanges { get; private set; }

		public string ProtectName { get; private set; }

		public LzgProtectChanges(XmlElement xmlElemProtectChanges)
		{
			Load(xmlElemProtectChanges);
		}

		private void Load(XmlElement xmlElemProtectChanges)
		{
			ProtectName = xmlElemProtectChanges.GetAttribute("Name");

			List<LzgItemChange> settingsChanges = new List<LzgItemChange>();
			XmlElement xmlSettingsList = xmlElemProtectChanges["SettingsList"];
			// Settings and inputs are parsed the same way into separate collections.
			if (xmlSettingsList != null) LoadItemsChangesList(xmlSettingsList, settingsChanges);

			SettingsChanges = new ReadOnlyCollection<LzgItemChange>(settingsChanges);

			List<LzgItemChange> inputsChanges = new List<LzgItemChange>();
			XmlElement xmlInputsList = xmlElemProtectChanges["InputsList"];
			if (xmlInputsList != null) LoadItemsChangesList(xmlInputsList, inputsChanges);

			InputsChanges = new ReadOnlyCollection<LzgItemChange>(inputsChanges);
		}

		private static void LoadItemsChangesList(XmlElement xmlItmsList, List<LzgItemChange> itemsList)
		{
			itemsList.AddRange(from xmlElem in xmlItmsList.OfType<XmlElement>()
							   select new LzgItemChange(xmlElem));
		}
	}

	[Serializable]
	internal class LzgItemChange
	{
		public int Index { get; private set; }

		public int PreviousIndex { get; private set; }

		public LzgItemChangeType ItemChange { get; private set; }

		public LzgItemChange(XmlElement xmlElemItemChange)
		{
			Load(xmlElemItemChange);
		}

		private void Load(XmlElement xmlElemItemChange)
		{
			// Indices in the XML are 1-based and are stored 0-based: Index="3" becomes 2.
			// int.Parse throws FormatException if the attribute is missing or not a number.
			Index = int.Parse(xmlElemItemChange.GetAttribute("Index"), System.Globalization.CultureInfo.InvariantCulture) - 1;
			// Enum.Parse is case-sensitive here and throws ArgumentException for an unknown change
			// name.
			ItemChange = (LzgItemChangeType)Enum.Parse(typeof(LzgItemChangeType), xmlElemItemChange.GetAttribute("Change"));
			// PreviousIndex is read only for Moved items; for the others it stays 0, which is also
			// a valid index, so check ItemChange first.
			if (ItemChange == LzgItemChangeType.Moved) PreviousIndex = int.Parse(xmlElemItemChange.GetAttribute("PreviousIndex"), System.Globalization.CultureInfo.InvariantCulture) - 1;
		}
	}
}
