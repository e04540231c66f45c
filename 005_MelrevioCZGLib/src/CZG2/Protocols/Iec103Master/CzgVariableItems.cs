/*
 * Keeps the variables of one slave in order and raises an event after each add, remove or move,
 * which the slave list uses to resync the matrix. The events' backing fields are marked
 * NonSerialized, so subscriptions are lost on serialization and must be attached again afterwards.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.Properties;
using NLog;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec103Master
{
    /// <summary>
    /// Класс обрабатывает коллекцию элментов таблицы _переменных_, которые относятся к одному IEC103-slave
    /// </summary>
    public class CzgVariableItems : CzgChildObjectList<CzgVariableTableItem>
    {
        public CzgVariableItems(CZGObject owner) : base(owner) { }

        public void Add(CzgVariableTableItem element)
        {
            base.Add(element);

            // Raised after the list change, so handlers see the updated list.
            OnVariableItemAdded(element);
        }

        public void Remove(CzgVariableTableItem element)
        {
            base.Remove(element);

            OnVariableItemRemoved(element);
        }

        public void MoveTo(int index, CzgVariableTableItem element)
        {
            if (!Contains(element))
                throw new ArgumentException(Resources.SelectedElementNotFind);
            // The index is checked against Count before removal, so any value from 0 to Count is
            // accepted.
            if (index < 0 || index > Count)
                throw new ArgumentOutOfRangeException(nameof(index), index,
                    Resources.CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_);

            base.Remove(element);
            // After removal, Count drops by one, so Math.Min clamps the old end position. With
            // three items, MoveTo(3, x) removes x and inserts it at 2, the new end.
            Insert(Math.Min(index, Count), element);

            OnVariableItemMoved(element);
        }

        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgVariableTableItem>> VariableItemAdded;

        protected virtual void OnVariableItemAdded(CzgVariableTableItem e)
        {
            VariableItemAdded?.Invoke(this, new CzgObjectEventArgs<CzgVariableTableItem>(e));
        }

        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgVariableTableItem>> VariableItemRemoved;

        protected virtual void OnVariableItemRemoved(CzgVariableTableItem e)
        {
            VariableItemRemoved?.Invoke(this, new CzgObjectEventArgs<CzgVariableTableItem>(e));
        }

        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgVariableTableItem>> VariableItemMoved;

        protected virtual void OnVariableItemMoved(CzgVariableTableItem e)
        {
            VariableItemMoved?.Invoke(this, new CzgObjectEventArgs<CzgVariableTableItem>(e));
        }
    }
}
