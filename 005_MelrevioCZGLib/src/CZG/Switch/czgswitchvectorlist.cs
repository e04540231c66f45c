using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Список входных аналоговых сигналов, влияющих на состояния коммутации фазы выключателя.
	/// </summary>
    [Serializable]
	public class CZGSwitchVectorList : CZGObject, IEnumerable<ICzgProtectInputBinding>
	{
		#region Variables

		/// <summary>
		/// Holds the analog input bindings of the phase without duplicates, because Add ignores one
		/// that is already present.
		/// </summary>
		private CzgList<ICzgProtectInputBinding> m_VectorList;

		#endregion

		#region Properties

		/// <summary>
		/// Фаза выключателя, к которой принадлежит данный объект.
		/// </summary>
		public new CZGSwitchPhase Owner
		{
			get
			{
				return base.Owner as CZGSwitchPhase;
			}
		}

		/// <summary>
		/// Количество векторов в списке.
		/// </summary>
		public int Count
		{
			get
			{
				return m_VectorList.Count;
			}
		}

		/// <summary>
		/// Индексатор для свойства SwitchVectorList
		/// </summary>
		/// <param name="index">Индекс вектора.</param>
		/// <returns>Вектор под индексом index.</returns>
		public ICzgProtectInputBinding this[int index]
		{
			get
			{
				return m_VectorList[index];
			}
			set
			{
				m_VectorList[index] = value;
			}
		}
		#endregion
		#region Constructors

		public CZGSwitchVectorList(CZGSwitchPhase owner)
			:base(owner)
		{
			RegisterChildEntities(m_VectorList = new CzgList<ICzgProtectInputBinding>(this));
		}

		#endregion
		#region Methods

		/// <summary>
		/// Проверяет, существует ли данный вектор в данном списке.
		/// </summary>
		/// <param name="vector">Вектор </param>
		public bool Contains(ICzgProtectInputBinding vector)
		{
			return m_VectorList.Contains(vector);
		}

		/// <summary>
		/// Удаляет все записи из данного списка.
		/// </summary>
		public void Clear()
		{
			m_VectorList.Clear();
		}
		/// <summary>
		/// Добавляет новый вектор в список
		/// </summary>
		/// <param name="vector">Вектор </param>
		public void Add(ICzgProtectInputBinding vector)
		{
			// Adding a vector that is already present does nothing, so the list never holds
			// duplicates.
			if (!m_VectorList.Contains(vector))
				m_VectorList.Add(vector);
		}

		/// <summary>
		/// Удаляет вектор из списка.
		/// </summary>
		/// <param name="vector">Вектор </param>
		public void Remove(ICzgProtectInputBinding vector)
		{
			// Removing a vector that is absent does nothing.
			if (m_VectorList.Contains(vector))
				m_VectorList.Remove(vector);
		}

		public IEnumerator<ICzgProtectInputBinding> GetEnumerator()
		{
			return m_VectorList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_VectorList.GetEnumerator();
		}

		#endregion
	}
}
