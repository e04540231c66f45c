using System.Collections;
using System.Collections.Generic;
using System;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Список коммутаций, которые считаются аварийными для определенного диапазона давления.
	/// </summary>
    [Serializable]
	public class CZGSwitchStartSwitchesList : CZGObject, IEnumerable<int>
	{
		#region Variables

		/// <summary>
		/// Duplicates are allowed, unlike the vector and condition lists.
		/// </summary>
		private CzgList<int> m_StartSwitchesList;

		#endregion

		#region Properties

		/// <summary>
		/// Фаза выключателя, к которой относится данный список.
		/// </summary>
		public new CZGSwitchPhase Owner
		{
			get
			{
				return base.Owner as CZGSwitchPhase;
			}
		}

		/// <summary>
		/// Количество записей в списке.
		/// </summary>
		public int Count
		{
			get
			{
				return m_StartSwitchesList.Count;
			}
		}

		/// <summary>
		/// Индексатор.
		/// </summary>
		/// <param name="index">Индекс записи.</param>
		/// <returns>Запись под индексом index.</returns>
		public int this[int index]
		{
			get
			{
				return m_StartSwitchesList[index];
			}
			set
			{
				m_StartSwitchesList[index] = value;
			}
		}

		/// <summary>
		/// Reads the value kept in OldList at this index rather than the current one.
		/// </summary>
		public int OldValue(int index)
		{
			return m_StartSwitchesList.OldList[index];
		}

		#endregion

		#region Constructors

		public CZGSwitchStartSwitchesList(CZGSwitchPhase owner)
			:base(owner)
		{
			RegisterChildEntities(m_StartSwitchesList = new CzgList<int>(this));
		}
		#endregion
		#region Methods

		/// <summary>
		/// Проверяет, существует ли данная запись в данном списке.
		/// </summary>
		/// <param name="startswitches">Запись</param>
		public bool Contains(int startswitches)
		{
			return m_StartSwitchesList.Contains(startswitches);
		}

		/// <summary>
		/// Удаляет все записи из данного списка.
		/// </summary>
		public void Clear()
		{
			m_StartSwitchesList.Clear();
		}
		/// <summary>
		/// Добавляет новую запись в список.
		/// </summary>
		/// <param name="startswitches">Запись</param>
		public void Add(int startswitches)
		{
			// Appends without checking, so repeated counts are kept.
			m_StartSwitchesList.Add(startswitches);
		}

		/// <summary>
		/// Удаляет запись под индексом index.
		/// </summary>
		/// <param name="index">Индекс записи.</param>
		public void RemoveAt(int index)
		{
			m_StartSwitchesList.RemoveAt(index);
		}

		public IEnumerator<int> GetEnumerator()
		{
			return m_StartSwitchesList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_StartSwitchesList.GetEnumerator();
		}

		#endregion
	}
}
