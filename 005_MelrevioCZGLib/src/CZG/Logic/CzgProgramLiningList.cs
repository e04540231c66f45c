/*
 * Keeps an ordered list of program linings. Every insert or remove renumbers all names by position
 * and then raises an added or removed event. Count can be assigned: the list grows by appending
 * default linings or shrinks from the end, one element at a time, so each step renames and
 * notifies. A lining's value change reaches ProgramLiningValueChanged by calling back into this
 * list.
 */
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG.Logic
{
    [Serializable]
    public class CzgProgramLiningList : CZGElementListComponent<CzgProgramLining>
    {
        /// <summary>
        /// Представляет конкретное имя компонента
        /// </summary>
        public const string _ComponentName = "LogicVar";

        public override string ComponentName { get { return _ComponentName; } }

        #region Свойства

        public int Count
        {
            get { return base.Count; }

            set
            {
                // Negative counts are rejected. Assigning the current count does nothing.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");

                // Shrinking removes the last element repeatedly, so going from 5 to 3 removes
                // index 4 and then index 3, and each removal raises ProgramLiningRemoved.
                if (value > base.Count)
                    while (value != base.Count)
                        Add();
                else
                    if (value < base.Count)
                        while (value != base.Count)
                            RemoveAt(Count - 1);
            }
        }
        #endregion

        #region Конструкторы

        public CzgProgramLiningList(CzgConfigBase owner)
            : base(owner)
        {
        }
        #endregion

        #region Методы

        /// <summary>
        /// Rewrites every name as the prefix plus the 1-based position. After an insert at index 0,
        /// the former first element becomes VXN2. The whole list is walked on each add or remove.
        /// </summary>
        private void UpdateProgramLiningsNames()
        {
            for (int i = 0; i < Count; i++)
            {
                CzgProgramLining programLining = this[i];
                programLining.Name = CzgProgramLining.NamePrefix + (i + 1);
            }
        }

        public void Add(CzgProgramLining item)
        {
            base.Add(item);
            // Names are refreshed before the event, so handlers already see the final numbering.
            UpdateProgramLiningsNames();
            OnProgramLiningAdded(item);
        }

        public CzgProgramLining Add()
        {
            CzgProgramLining programLining = new CzgProgramLining();
            Add(programLining);
            return programLining;
        }

        public void Insert(int index, CzgProgramLining item)
        {
            base.Insert(index, item);
            UpdateProgramLiningsNames();
            OnProgramLiningAdded(item);
        }

        public CzgProgramLining Insert(int index)
        {
            // An index equal to Count is allowed and appends at the end.
            if ((index < 0) || (index > Count))
                throw new ArgumentOutOfRangeException("index");

            CzgProgramLining item = new CzgProgramLining();
            Insert(index, item);
            return item;
        }

        public void Remove(CzgProgramLining item)
        {
            base.Remove(item);
            UpdateProgramLiningsNames();
            OnProgramLiningRemoved(item);
        }

        public void RemoveAt(int index)
        {
            // Validated here, so a bad index throws before any lookup, renaming or event.
            if ((index < 0) || (index >= Count))
                throw new ArgumentOutOfRangeException("index");

            CzgProgramLining item = this[index];
            Remove(item);
        }
        #endregion

        #region События

        /// <summary>
        /// NonSerialized on the backing field keeps subscribers out of the serialized data.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgProgramLining>> ProgramLiningAdded;
        protected virtual void OnProgramLiningAdded(CzgProgramLining item)
        {
            // The local copy keeps the null check and the call on the same delegate, even if a
            // handler detaches in between.
            var handler = ProgramLiningAdded;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgProgramLining>(item));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgProgramLining>> ProgramLiningRemoved;
        protected virtual void OnProgramLiningRemoved(CzgProgramLining item)
        {
            var handler = ProgramLiningRemoved;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgProgramLining>(item));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgProgramLining>> ProgramLiningValueChanged;
        /// <summary>
        /// Internal, so a lining such as CzgProgramLining raises it through its Value setter.
        /// </summary>
        internal virtual void OnProgramLiningValueChanged(CzgProgramLining item)
        {
            var handler = ProgramLiningValueChanged;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgProgramLining>(item));
        }
        #endregion
    }
}
