using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Список счетчиков в конфигурации TЭЛ
    /// </summary>
    [Serializable]
    public class CZGCounterList : CZGElementListComponent<CZGCounter>
    {
        #region nested types, constants, fields, events



        /// <summary>
        /// Наименование компонента конфигурации
        /// </summary>
        public const string _ComponentName = "Counter"; 

        #endregion




        #region construction and destruction

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner">Владелец списка</param>
        public CZGCounterList(CzgConfigBase owner)
            : base(owner)
        {
        }

        #endregion




        #region public properties


        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Количество элементов
        /// </summary>
        public int Count
        {
            // Setting Count grows or shrinks the list at its tail, so the remaining counters keep
            // their indexes and keys.
            get
            {
                return base.Count;
            }
            set
            {
                // Negative values are rejected before any change, so the list is never left
                // half-trimmed.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                // New counters are created by Add() with this list as owner, same as when loading.
                while (base.Count < value)
                    Add();
                // Trimming removes the last item each pass; for Count 5 set to 2, items at indexes
                // 4, 3, 2 are removed.
                while ((base.Count) > value)
                    RemoveAt(base.Count - 1);
            }
        }



        #endregion public properties




        #region public methods, operator overload, explicit interface impl

        /// <summary>
        /// Добавление нового счетчика в список счетчиков конфигурации
        /// </summary>
        public CZGCounter Add()
        {
            CZGCounter newCounter = new CZGCounter(this);
            Add(newCounter);
            return newCounter;
        }

        /// <summary>
        /// Удалить счетчик
        /// </summary>
        /// <param name="counter">Удаляемый счетчик</param>
        public void Remove(CZGCounter counter)
        {
            // Null is rejected here instead of being passed to the base Remove.
            if (counter == null)
                throw new ArgumentNullException("counter");
            base.Remove(counter);
        }

        /// <summary>
        /// Удалить счетчик по индексу из списка счетчиков конфигурации
        /// </summary>
        /// <param name="index">Индекс удаляемого счетчика</param>
        public void RemoveAt(int index)
        {
            // Index must be in 0..Count-1; the check runs before the base call so the error names
            // "index".
            if (index < 0 || index >= base.Count)
                throw new ArgumentOutOfRangeException("index");
            base.RemoveAt(index);
        }

        #endregion

    }
}
