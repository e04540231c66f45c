using System;
using System.Collections;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{

    /// <summary>
    /// Устанока Ктт
    /// </summary>
    [Serializable]
    public class CZGSwitchTable : CZGObject<Switch.CZGSwitch>, IEnumerable<SwitchTableInfo>
    {
        private readonly CzgList<SwitchTableInfo> m_TableInfos;

        /// <summary>
        /// Количество элементов в таблице.
        /// </summary>
        public int Count
        {
            get { return m_TableInfos.Count; }
        }

        /// <summary>
        /// Получение информации о конкретной записи в таблице.
        /// </summary>
        /// <param name="index">Индекс записи в таблице.</param>
        public SwitchTableInfo this[int index]
        {
            get { return m_TableInfos[index]; }
            set
            {
                // Uses value equality, so putting in an equal record raises no change event.
                if (m_TableInfos[index] == value)
                    return;

                m_TableInfos[index] = value;
                OnPointsChanged();
            }
        }

        /// <summary>
        /// Конструктор установки Ктт.
        /// </summary>
        /// <param name="owner">Выключатель, которому принадлежит таблица.</param>
        public CZGSwitchTable(CZGSwitch owner) : base(owner)
        {
            RegisterChildEntities(new CzgEntity[] { m_TableInfos = new CzgList<SwitchTableInfo>(this) });
        }

        /// <summary>
        /// Проверяет, существует ли данная запись в таблице.
        /// </summary>
        /// <param name="switchtableinfo">Проверяемая запись.</param>
        /// <returns>true, если запись действительно есть, иначе false.</returns>
        public bool Contains(SwitchTableInfo switchtableinfo)
        {
            return m_TableInfos.Contains(switchtableinfo);
        }

        public void Clear()
        {
            m_TableInfos.Clear();
            OnPointsChanged();
        }

        /// <summary>
        /// Добавляет информацию о данной записи в таблицу. 
        /// </summary>
        /// <param name="switchtableinfo">Добавляемая запись.</param>
        public void Add(SwitchTableInfo switchtableinfo)
        {
            m_TableInfos.Add(switchtableinfo);
            
            OnPointsChanged();
        }

        /// <summary>
        /// Удаляет информацию о данной записи из таблицы.
        /// </summary>
        /// <param name="switchtableinfo">Удаляемая запись.</param>
        public bool Remove(SwitchTableInfo switchtableinfo)
        {
            var result = m_TableInfos.Remove(switchtableinfo);
            OnPointsChanged();
            return result;
        }

        public void RemoveAt(int index)
        {
            m_TableInfos.RemoveAt(index);
            OnPointsChanged();
        }

        /// <summary>
        /// Returns the positions of the records in ascending current order; for values 5, 1, 3 the
        /// result is 1, 2, 0.
        /// </summary>
        public int[] GetPointIndexesSortedByCurrentValue()
        {
            var tempList = new List<double>();

            foreach (var point in this)
                tempList.Add(point.SwitchValue);

            tempList.Sort();
            var result = new int[tempList.Count];

            for (int i = 0; i < tempList.Count; i++)
                result[i] = IndexOf(tempList[i]);

            return result;
        }

        /// <summary>
        /// Exact double comparison; returns -1 when no record has this value.
        /// </summary>
        public int IndexOf(double currentValue)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].SwitchValue == currentValue) return i;

            return -1;
        }

        private void OnPointsChanged()
        {
            if (Owner != null)
            {
                Owner.OnTablesChanged();
            }
        }

        #region IEnumerable<SwitchTableInfo> Members

        public IEnumerator<SwitchTableInfo> GetEnumerator()
        {
            return m_TableInfos.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_TableInfos.GetEnumerator();
        }

        #endregion
    }

}
