using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Список условий коммутации
	/// </summary>
    [Serializable]
	public class CZGSwitchConditionList : CZGObject, IEnumerable<CZGSwitchCondition>
	{
        #region Variables

        /// <summary>
        /// Adding a condition that is already present is ignored; duplicates are found through
        /// CZGSwitchCondition.Equals.
        /// </summary>
        private CzgChildObjectList<CZGSwitchCondition> m_Conditions;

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
		/// Количество условий в списке.
		/// </summary>
		public int Count
		{
			get
			{
				return m_Conditions.Count;
			}
		}

		/// <summary>
		/// Индексатор для свойства SwitchConditionList
		/// </summary>
		/// <param name="index">Индекс условия коммутации.</param>
		/// <returns>Условие коммутации под индексом index.</returns>
		public CZGSwitchCondition this[int index]
		{
			get
			{
				return m_Conditions[index];
			}
			set
			{
				m_Conditions[index] = value;
			}
		}
        #endregion

        #region Constructors

		public CZGSwitchConditionList(CZGSwitchPhase owner)
			:base(owner)
		{
			RegisterChildEntities(m_Conditions = new CzgChildObjectList<CZGSwitchCondition>(this));
		}
		#endregion

        #region Methods

        #region IEnumerable<CZGSwitchCondition>
		public IEnumerator<CZGSwitchCondition> GetEnumerator()
        {
            return m_Conditions.GetEnumerator();
        }

        #endregion

        #region IEnumerable
        /// <summary>
        /// Возвращает итератор по всем условиям.
        /// </summary>
        /// <returns>Итератор</returns>
		IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Conditions.GetEnumerator();
        }
        #endregion

		/// <summary>
		/// Проверяет, существует ли данный параметр в данном списке.
		/// </summary>
		/// <param name="condition">Условие</param>
		public bool Contains(CZGSwitchCondition condition)
		{
			return m_Conditions.Contains(condition);
		}

		/// <summary>
		/// Удаляет все записи из данного списка.
		/// </summary>
		public void Clear()
		{
			m_Conditions.Clear();
		}
		/// <summary>
		/// Добавляет новое условие к коллекции.
		/// </summary>
		/// <param name="condition">Условие</param>
		public void Add(CZGSwitchCondition condition)
		{
			// Equality is by type and parameters, so an equal condition is not added twice.
			if (!m_Conditions.Contains(condition))
				m_Conditions.Add(condition);
		}
		#endregion
	}
}
