/*
 * Holds an ordered list of DT delay entries stored under component name DT. Insert, InsertDT, Add
 * and AddDT raise DTAdded after the base list changes. Remove and RemoveAt raise DTRemoved for
 * entries that were in the list. Entries report property changes back through
 * OnDTPropertiesChanged, which raises DTPropertiesChanged. Setting Count grows or shrinks the list
 * through these same paths, so events fire entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Melrevio.CZGLib.CZG.Program
{
    [Serializable]
    public class CZGDTList : CZGElementListComponent<CZGDT>
    {
        public const string _ComponentName = "DT";

        public new int Count
        {
            get { return base.Count; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");

                // Shrinking removes from the end and growing appends new default entries, one at a
                // time. Going from 5 to 3 calls RemoveAt(4) then RemoveAt(3); going from 3 to 5
                // calls AddDT twice. Each step raises its own event, and an equal count does
                // nothing.
                if (Count > value)
                    while (Count != value) RemoveAt(Count - 1);
                else if (Count < value)
                    while (Count != value) AddDT();
            }
        }

        /// <summary>
        /// Конструктор списка длительности функциональной группы типовой задержки при срабатывании/возврате.
        /// </summary>
        /// <param name="owner">Запись конфигурации ЧЗГ [CONFIGURATION].</param>
        public CZGDTList(CzgConfigBase owner)
            : base(owner)
        {
        }

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public CZGDT AddDT()
        {
            return InsertDT(Count);
        }

        public void Add(CZGDT dt)
        {
            Insert(Count, dt);
        }

        public CZGDT InsertDT(int index)
        {
            // index may equal Count, which appends at the end; anything above Count or below zero
            // throws before any entry is created.
            if ((index > Count) || (index < 0)) throw new ArgumentOutOfRangeException("index");

            CZGDT dt = new CZGDT(this);
            base.Insert(index, dt);
            OnDTAdded(dt);
            return dt;
        }

        public void Insert(int index, CZGDT dt)
        {
            if ((index > Count) || (index < 0)) throw new ArgumentOutOfRangeException("index");

            base.Insert(index, dt);
            OnDTAdded(dt);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int",
            Justification = "List имеет аналогичный метод")]
        public void InsertRange(int index, IEnumerable<CZGDT> dts)
        {
            // Items land at index, index+1, and so on, in the sequence's order: inserting [a, b]
            // at 2 puts a at 2 and b at 3. Count() and ElementAt(i) are re-evaluated on every
            // pass, so a lazy sequence is enumerated repeatedly, and a null sequence throws from
            // Count().
            for (int i = 0; i < dts.Count(); i++) Insert(index + i, dts.ElementAt(i));
        }

        public CZGDT GetDT(int index)
        {
            if ((index < 0) || (index >= Count)) throw new ArgumentOutOfRangeException("index");
            return GetElement(index);
        }

        public void Remove(CZGDT dt)
        {
            if (dt == null) throw new ArgumentNullException("dt");

            if (Contains(dt))
            {
                // The position is read while dt is still in the list, so DTRemoved can report
                // where it was. A dt not in the list is ignored and raises no event.
                var index = dt.Index;

                base.Remove(dt);
                OnDTRemoved(dt, index);
            }
        }

        public void RemoveAt(int index)
        {
            if ((index < 0) || (index >= Count)) throw new ArgumentOutOfRangeException("index");
            // Goes through Remove, so the removal event fires with this same index.
            Remove(this[index]);
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGDT>> DTAdded;

        protected virtual void OnDTAdded(CZGDT dt)
        {
            var handler = DTAdded;
            if (handler != null) handler(this, new CzgElementEventArgs<CZGDT>(dt));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementRemovedEventArgs<CZGDT>> DTRemoved;

        protected virtual void OnDTRemoved(CZGDT dt, int index)
        {
            var handler = DTRemoved;
            if (handler != null) handler(this, new CzgElementRemovedEventArgs<CZGDT>(dt, index));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGDT>> DTPropertiesChanged;

        /// <summary>
        /// This is protected internal so that CZGDT can report its own property changes to the
        /// list.
        /// </summary>
        protected internal virtual void OnDTPropertiesChanged(CZGDT dt)
        {
            var handler = DTPropertiesChanged;
            if (handler != null) handler(this, new CzgElementEventArgs<CZGDT>(dt));
        }
    }
}
