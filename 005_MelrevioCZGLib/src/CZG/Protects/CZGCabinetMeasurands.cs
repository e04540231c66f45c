/*
 * Keeps a list of protect measurings chosen for output to the cabinet, at most one entry per
 * measuring. The list is sorted by protect index, then by measuring index. The load algorithm
 * rebuilds entries from stored one-based protect numbers and two-offset measuring numbers through
 * AddMeasuring, which drops duplicates and restores the order. The save algorithm writes those
 * numbers back.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Protects
{
	#region Список измерений, выводимых в шкаф.

	/// <summary>
	/// Список измерений, выводимых в шкаф.
	/// </summary>
	[Serializable]
	public class CZGCabinetMeasurandList : CzgElementListComponent<CZGCabinetMeasurand, CZGConfig>
	{
		#region Protected и Private поля

		public const string _ComponentName = @"ShKeyIzmZa";

		#endregion

		#region Свойства

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		/// <summary>
		/// Used by AddMeasuring to detect an existing entry for the same measuring.
		/// </summary>
		public CZGCabinetMeasurand this[CZGProtectMeasuring protectMeasuring]
		{
			get { return Find(meas => meas.ProtectMeasuring == protectMeasuring); }
		}

		#endregion

		#region Инициализация объекта

		public CZGCabinetMeasurandList(CZGConfig owner)
			: base(owner)
		{
		}

		#endregion

		#region Доп. методы

		/// <summary>
		/// Throws on null. Returns the existing entry for a duplicate instead of adding a second
		/// one.
		/// </summary>
		public CZGCabinetMeasurand AddMeasuring(CZGProtectMeasuring protectMeasuring)
		{
			if (protectMeasuring == null)
				throw new ArgumentNullException("protectMeasuring");

			if (this[protectMeasuring] != null)
				return this[protectMeasuring];

			CZGCabinetMeasurand newMeasure = new CZGCabinetMeasurand(this, protectMeasuring);

			// Найти позицию для вставки
			int newIndex = -1;
			// Inserts before the first entry with a greater protect index, or the same protect and
			// a greater measuring index. With entries (protect 1, measuring 0) and (3, 2), adding
			// (3, 1) stops at index 1 and adding (5, 0) finds no match and is appended.
			for (int index = 0; index < Count; index++)
			{
				if (protectMeasuring.Owner.Owner.Index < this[index].Protect.Index ||
					(protectMeasuring.Owner.Owner.Index == this[index].Protect.Index && protectMeasuring.Index < this[index].ProtectMeasuring.Index))
				{
					newIndex = index;
					break;
				}
			}

			if (newIndex != -1)
				Insert(newIndex, newMeasure);
			else
				Add(newMeasure);

			return newMeasure;
		}

		public void RemoveMeasuring(CZGCabinetMeasurand shMeasuring)
		{
			Remove(shMeasuring);
		}

		#endregion
	}

	#endregion

	#region Измерение, выводимое в шкаф.

	/// <summary>
	/// Измерение, выводимое в шкаф.
	/// </summary>
	[Serializable]
	public class CZGCabinetMeasurand : CZGElement<CZGCabinetMeasurandList>
	{
		#region Свойства

		private CZGProtectMeasuring m_ProtectMeasuring;

		public CZGProtectMeasuring ProtectMeasuring
		{
			get { return m_ProtectMeasuring; }
		}

		public CZGProtect Protect
		{
			get { return m_ProtectMeasuring.Owner.Owner; }
		}

		#endregion

		#region Инициализация объекта

		public CZGCabinetMeasurand(CZGCabinetMeasurandList owner, CZGProtectMeasuring protectMeasuring)
			: base(owner)
		{
			if (protectMeasuring == null)
				throw new ArgumentNullException("protectMeasuring");
			m_ProtectMeasuring = protectMeasuring;
		}

		#endregion

	}

	#endregion

	#region Алгоритмы загрузки и сохранения для CZGCabinetMeasurands.

	/// <summary>
	/// Алгоритмы загрузки и сохранения для CZGCabinetMeasurands.
	/// </summary>
	class CZGCabinetMeasurandsLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGCabinetMeasurandList, CZGCabinetMeasurand>
	{
		#region ICZGComponentLoadAlgorithm Members

		protected override void CreateElements(IETALReader czgLoader, string componentName, CZGCabinetMeasurandList сomponent)
		{
			CZGCabinetMeasurandList measurands = сomponent;

			// Создаем сами объекты
			int count = czgLoader.GetElementsCount(componentName);
			for (int index = 0; index < count; index++)
			{
				// Element keys are one-based numbers formatted with the invariant culture.
				string key = (index + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);

				// Stored one-based; records naming a protect past the end of the list are skipped.
				int protectIndex = czgLoader.ReadElementParameterAsInt(componentName, key, 0, 0) - 1;

				if (protectIndex >= measurands.Owner.ProtectList.Count)
					continue;

				CZGProtect protect = measurands.Owner.ProtectList[protectIndex];

				int measureIndex = czgLoader.ReadElementParameterAsInt(componentName, key, 1, 0);
				// Stored with an offset of 2. Values below 2 are skipped, and a stored 4 becomes
				// measuring index 2.
				if (measureIndex < 2)
					continue;
				else
					measureIndex -= 2;

				if (measureIndex >= protect.MeasuringList.Count)
					continue;

				// Goes through AddMeasuring, so duplicate records collapse and the list ends up
				// sorted whatever the stored order.
				measurands.AddMeasuring(protect.MeasuringList[measureIndex]);
			}
		}

		/// <summary>
		/// Everything was already read in CreateElements.
		/// </summary>
		protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGCabinetMeasurand element)
		{
			// Пусто, так как нечего считывать
		}

		#endregion
	}

	class CZGCabinetMeasurandsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGCabinetMeasurandList, CZGCabinetMeasurand>
	{
		#region ICZGComponentSaveAlgorithm Members

		protected override void SaveElementData(IETALElementWriter elementWriter, CZGCabinetMeasurand element)
		{
			IETALWriter writer = elementWriter.DocumentWriter;
			string componentName = elementWriter.SectionName;
			string elementKey = elementWriter.ElementKey;
			// Сохраняем защиту
			CZGCabinetMeasurand shMeasuring = element;

			// Writes the inverses of the loader's offsets, +1 for the protect and +2 for the
			// measuring.
			writer.WriteElementParameter(componentName, elementKey, 0, shMeasuring.Protect.Index + 1);
			writer.WriteElementParameter(componentName, elementKey, 1, shMeasuring.ProtectMeasuring.Index + 2);
		}

		#endregion
	}

	#endregion
}
