/*
 * Wraps a Collection<T> so that every insert, replace, remove and clear passes a permission check
 * and a cancellable Changing event before the change and a Changed event after it. The nested
 * InnerCollection overrides the Collection<T> hooks and forwards both events to its owning
 * ControlledCollection, which holds the read-only and fixed-size flags. The owner also exposes the
 * raw item list through Items, and writes made there skip all checks and events. Each
 * event-argument class has constructor overloads that accept only the operation or notice matching
 * the arguments given.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Определяет способы изменения коллекции.
    /// </summary>
    public enum OperationAtCollection
    {
        /// <summary>
        /// Добавление элемента в коллекцию.
        /// </summary>
        Insert = 0,
        /// <summary>
        /// Обновление элемента, имеющегося в коллекции.
        /// </summary>
        Set = 1,
        /// <summary>
        /// Удаление элемента из коллекции.
        /// </summary>
        Remove = 2,
        /// <summary>
        /// Очистка всех элементов из коллекции.
        /// </summary>
        Clear = 3
    };

    /// <summary>
    /// Данные события, оповещающего о выполняющемся изменении обертываемой коллекции.
    /// </summary>
    /// <typeparam name="T">Тип, представляющий элемент коллекции.</typeparam>
    public class CollectionChangingEventArgs<T> : CancelEventArgs
    {
        /// <summary>
        /// Способ изменения свойства.
        /// </summary>
        readonly OperationAtCollection _operation;

        /// <summary>
        /// Номер изменяемого элемента.
        /// </summary>
        readonly int _index;

        /// <summary>
        /// Значение элемента.
        /// </summary>
        T _newItem;

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangingEventArgs&lt;T&gt;"/>.
        /// </summary>
        /// <param name="operation">Способ изменения коллекции.</param>
        /// <param name="index">Номер изменяемого элемента.</param>
        /// <param name="newItem">Значение элемента.</param>
        /// <param name="cancel">Значение true для отмены изменения; иначе false.</param>
        /// <exception cref="ArgumentException">Неверно задан параметр operation</exception>
        /// <exception cref="ArgumentOutOfRangeException">Номер задан неверно.</exception>
        public CollectionChangingEventArgs(OperationAtCollection operation, int index, T newItem, bool cancel)
            : base(cancel)
        {
            // Only Insert and Set carry a new item, so only they are accepted here; the index must
            // be zero or more, and its upper bound is not checked by this class.
            if (operation != OperationAtCollection.Insert && operation != OperationAtCollection.Set)
                throw new ArgumentException("Аргумент operation задан неверно.");
            if (index < 0)
                throw new ArgumentOutOfRangeException("Аргумент index задан неверно.");
            _operation = operation;
            _index = index;
            _newItem = newItem;
        }

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangingEventArgs&lt;T&gt;"/>.
        /// Параметру cancel присваивается значение по умолчанию false.
        /// </summary>
        /// <param name="operation">Способ изменения коллекции.</param>
        /// <param name="index">Номер изменяемого элемента.</param>
        /// <param name="newItem">Значение элемента.</param>
        /// <exception cref="ArgumentException">Неверно задан параметр operation</exception>
        /// <exception cref="ArgumentOutOfRangeException">Номер задан неверно.</exception>
        public CollectionChangingEventArgs(OperationAtCollection operation, int index, T newItem)
            : this(operation, index, newItem, false) { }

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangingEventArgs&lt;T&gt;"/>.
        /// </summary>
        /// <param name="operation">Способ изменения коллекции.</param>
        /// <param name="index">Номер изменяемого элемента.</param>
        /// <param name="cancel">Значение true для отмены изменения; иначе false.</param>
        /// <exception cref="ArgumentException">Неверно задан параметр operation</exception>
        /// <exception cref="ArgumentOutOfRangeException">Номер задан неверно.</exception>
        public CollectionChangingEventArgs(OperationAtCollection operation, int index, bool cancel)
            : base(cancel)
        {
            // Remove carries an index but no item, so NewItem starts as default(T) and stays
            // read-only.
            if (operation != OperationAtCollection.Remove)
                throw new ArgumentException("Аргумент operation задан неверно.");
            if (index < 0)
                throw new ArgumentOutOfRangeException("Аргумент index задан неверно.");
            _operation = operation;
            _index = index;
            _newItem = default(T);
        }

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangingEventArgs&lt;T&gt;"/>.
        /// Параметру cancel присваивается значение по умолчанию false.
        /// </summary>
        /// <param name="operation">Способ изменения коллекции.</param>
        /// <param name="index">Номер изменяемого элемента.</param>
        /// <exception cref="ArgumentException">Неверно задан параметр operation</exception>
        /// <exception cref="ArgumentOutOfRangeException">Номер задан неверно.</exception>
        public CollectionChangingEventArgs(OperationAtCollection operation, int index)
            : this(operation, index, false) { }

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangingEventArgs&lt;T&gt;"/>.
        /// </summary>
        /// <param name="operation">Способ изменения коллекции.</param>
        /// <param name="cancel">Значение true для отмены изменения; иначе false.</param>
        /// <exception cref="ArgumentException">Неверно задан параметр operation</exception>
        public CollectionChangingEventArgs(OperationAtCollection operation, bool cancel)
            : base(cancel)
        {
            // Clear concerns no single element, so the index is set to -1 and the item to
            // default(T).
            if (operation != OperationAtCollection.Clear)
                throw new ArgumentException("Аргумент operation задан неверно.");
            _operation = operation;
            _index = -1;
            _newItem = default(T);
        }

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangingEventArgs&lt;T&gt;"/>.
        /// Параметру cancel присваивается значение по умолчанию false.
        /// </summary>
        /// <param name="operation">Способ изменения коллекции.</param>
        /// <exception cref="ArgumentException">Неверно задан параметр operation</exception>
        public CollectionChangingEventArgs(OperationAtCollection operation)
            : this(operation, false) { }

        /// <summary>
        /// Получает способ изменения коллекции.
        /// </summary>
        public OperationAtCollection Operation => _operation;

        /// <summary>
        /// Получает номер изменяемого элемента коллекции.
        /// </summary>
        public int Index => _index;

        /// <summary>
        /// Получает или задает новое значение элемента для вставки в коллекцию.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Доступ только на чтение, поскольку задан неподходящий способ обновления.
        /// </exception>
        public T NewItem
        {
            get { return _newItem; }
            // Writable only for Insert and Set: a Changing handler can substitute the item, and
            // InnerCollection stores e.NewItem rather than the argument it received. For Remove
            // and Clear the setter throws InvalidOperationException.
            set
            {
                if (_operation == OperationAtCollection.Remove || _operation == OperationAtCollection.Clear)
                    throw new InvalidOperationException("Текущая операция определяет доступ к свойству только для чтения.");
                _newItem = value;
            }
        }
    }

    /// <summary>
    /// Способы оповещения об обновлении коллекции.
    /// </summary>
    public enum NoticeOfCollection
    {
        /// <summary>
        /// Добавление элемента в коллекцию завершено.
        /// </summary>
        InsertComplete = 0,
        /// <summary>
        /// Обновление элемента в коллекции завершено.
        /// </summary>
        SetComplete = 1,
        /// <summary>
        /// Удаление элемента из коллекции завершено.
        /// </summary>
        RemoveComplete = 2,
        /// <summary>
        /// Очистка коллекции завершена.
        /// </summary>
        ClearComplete = 3
    };

    /// <summary>
    /// Данные события, оповещающего об обновлении коллекции.
    /// </summary>
    public class CollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Транспарант обновления коллекции.
        /// </summary>
        readonly NoticeOfCollection _notice;

        /// <summary>
        /// Номер измененного элемента коллекции.
        /// </summary>
        readonly int _index;

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangedEventArgs"/>.
        /// </summary>
        /// <param name="notice">Транспарант обновления коллекции.</param>
        /// <param name="index">Номер элемента коллекции.</param>
        /// <exception cref="ArgumentException">Неверно задан notice.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Номер задан неверно.</exception>
        public CollectionChangedEventArgs(NoticeOfCollection notice, int index)
        {
            // Per-element notices need a non-negative index; ClearComplete is rejected here and
            // must use the single-argument constructor.
            if (notice != NoticeOfCollection.InsertComplete &&
                notice != NoticeOfCollection.SetComplete &&
                notice != NoticeOfCollection.RemoveComplete)
            {
                throw new ArgumentException("Аргумент notice задан неверно.");
            }
            if (index < 0)
                throw new ArgumentOutOfRangeException("Аргумент index задан неверно.");
            _notice = notice;
            _index = index;
        }

        /// <summary>
        /// Создание нового экземпляра класса <see cref="CollectionChangedEventArgs"/>.
        /// </summary>
        /// <param name="notice">Транспарант обновления коллекции.</param>
        /// <exception cref="ArgumentException">Неверно задан notice.</exception>
        public CollectionChangedEventArgs(NoticeOfCollection notice)
        {
            // Only ClearComplete is accepted, and the index becomes -1 as in the Clear changing
            // event.
            if (notice != NoticeOfCollection.ClearComplete)
                throw new ArgumentException("Аргумент notice задан неверно.");
            _notice = notice;
            _index = -1;
        }

        /// <summary>
        /// Получает транспарант обновления коллекции.
        /// </summary>
        public NoticeOfCollection Notice => _notice;

        /// <summary>
        /// Получает номер измененного элемента.
        /// </summary>
        public int Index => _index;
    }

    /// <summary>
    /// Обертывает тип <see cref="Collection&lt;T&gt;"/> с целью управления операциями,
    /// выполняющимися с коллекцией.
    /// </summary>
    /// <typeparam name="T">Тип, представляющий элемент коллекции.</typeparam>
    public class ControlledCollection<T>
    {
        /// <summary>
        /// Класс, представляющий обертку типа <see cref="Collection&lt;T&gt;"/>.
        /// </summary>
        class InnerCollection : Collection<T>
        {
            /// <summary>
            /// Указатель на обертку <see cref="ControlledCollection&lt;T&gt;"/>.
            /// </summary>
            readonly ControlledCollection<T> _control;

            /// <summary>
            /// Создание нового экземпляра класса <see cref="InnerCollection"/>.
            /// </summary>
            /// <param name="control">Указатель на обертку <see cref="ControlledCollection&lt;T&gt;"/>.</param>
            /// <exception cref="ArgumentNullException">Аргумент control равен null.</exception>
            public InnerCollection(ControlledCollection<T> control)
            {
                // The owner must already exist, because the next lines write into it.
                if (control == null)
                    throw new ArgumentNullException("Аргумент control равен null.");
                _control = control;
                // Hands the Collection<T>.Items list to the owner, which is how
                // ControlledCollection.Items and its list constructor reach the storage; adding or
                // removing through that list skips InsertItem and the other overrides, so no
                // permission check or event happens.
                _control._items = this.Items;
            }

            /// <summary>
            /// Вставляет элемент в коллекцию перед указанным индексом.
            /// </summary>
            /// <param name="index">Занчение основываемого нуля индекса, определяющего позицию, в которую 
            /// вставляется элемент.</param>
            /// <param name="item">Объект, вставляемый в коллекцию.</param>
            protected override void InsertItem(int index, T item)
            {
                // Steps run in a fixed order: permission check, Changing event, store, Changed
                // event. The check comes first so that a read-only or fixed-size collection throws
                // before any handler runs.
                this.NeedAddRemPermission();
                // Handlers learn the target index and proposed item and may cancel or replace the
                // item; the event arguments only reject a negative index.
                var e = new CollectionChangingEventArgs<T>(OperationAtCollection.Insert, index, item);
                _control.OnChanging(e);
                if (e.Cancel) return;
                // Stores the item from the event arguments, which a Changing handler may have
                // replaced.
                base.InsertItem(index, e.NewItem);
                // Reports the index the item was inserted at; for Add this is the previous count,
                // for example 3 on a list of three items.
                var e2 = new CollectionChangedEventArgs(NoticeOfCollection.InsertComplete, index);
                _control.OnChanged(e2);
            }

            /// <summary>
            /// Заменяет элемент, находящийся по заданному индексу, на другой.
            /// </summary>
            /// <param name="index">Значение основываемого на нуле индекса заменяемого объекта.</param>
            /// <param name="item">Новое значение для данного элемента.</param>
            protected override void SetItem(int index, T item)
            {
                // Replacing an element keeps the count unchanged, so only the read-only flag is
                // checked, not the fixed-size flag.
                this.NeedModifyPermission();
                var e = new CollectionChangingEventArgs<T>(OperationAtCollection.Set, index, item);
                _control.OnChanging(e);
                // A cancelled replacement leaves the old element in place and raises no Changed
                // event, and the indexer assignment returns normally.
                if (e.Cancel) return;
                // As with insertion the stored value is e.NewItem, so a handler can rewrite the
                // replacement.
                base.SetItem(index, e.NewItem);
                var e2 = new CollectionChangedEventArgs(NoticeOfCollection.SetComplete, index);
                // Only the index is reported; the slot already holds the new value, so the old one
                // is not available to Changed handlers.
                _control.OnChanged(e2);
            }

            /// <summary>
            /// Удаляет из коллекции элемент, находящийся по заданному индексу.
            /// </summary>
            /// <param name="index">Значение основываемого на нуле индекса, определяющего удаляемый элемент.</param>
            protected override void RemoveItem(int index)
            {
                this.NeedAddRemPermission();
                // The removed item is not passed to handlers; they get only its index and can read
                // the element through the sender before it is removed.
                var e = new CollectionChangingEventArgs<T>(OperationAtCollection.Remove, index);
                _control.OnChanging(e);
                // A cancelled removal keeps the element and count, yet Collection<T>.Remove(item)
                // still returns true, because it returns right after calling this override.
                if (e.Cancel) return;
                base.RemoveItem(index);
                var e2 = new CollectionChangedEventArgs(NoticeOfCollection.RemoveComplete, index);
                // Reports the index the element occupied; the elements after it have already moved
                // down by one, so the index now names the next element or equals Count.
                _control.OnChanged(e2);
            }

            /// <summary>
            /// Удаляет из элементы коллекции.
            /// </summary>
            protected override void ClearItems()
            {
                // Clearing changes the count, so it needs both permissions like insert and remove;
                // the Changed notice then carries index -1.
                this.NeedAddRemPermission();
                var e = new CollectionChangingEventArgs<T>(OperationAtCollection.Clear);
                _control.OnChanging(e);
                // A cancelled clear keeps every element and raises no Changed event.
                if (e.Cancel) return;
                base.ClearItems();
                var e2 = new CollectionChangedEventArgs(NoticeOfCollection.ClearComplete);
                _control.OnChanged(e2);
            }

            /// <summary>
            /// Проверяет доступ на запись в коллекцию.
            /// </summary>
            /// <exception cref="NotSupportedException">
            /// Доступ на запись в коллекцию невозможен.
            /// </exception>
            void NeedModifyPermission()
            {
                // Read-only alone blocks every kind of change, including Set.
                if (_control.IsReadOnly)
                    throw new NotSupportedException("Коллекция доступна только для чтения.");
            }

            /// <summary>
            /// Проверяет доступ на изменение элементов в коллекции.
            /// </summary>
            /// <exception cref="NotSupportedException">
            /// Доступ на изменение элементов в коллекции невозможен.
            /// </exception>
            void NeedAddRemPermission()
            {
                // Read-only is checked first, so a read-only collection always reports the
                // read-only message even though the flag setters also make it fixed-size.
                this.NeedModifyPermission();
                if (_control.IsFixedSize)
                    throw new NotSupportedException("Коллекция не допускает изменения количества элементов.");
            }
        }

        /// <summary>
        /// Указатель на объект, представляющий обертку типа <see cref="Collection&lt;T&gt;"/>.
        /// </summary>
        readonly InnerCollection _collection;
        
        /// <summary>
        /// Признак, что в количестве элементов коллекции запрещены изменения.
        /// </summary>
        bool _isFixedSize;
        
        /// <summary>
        /// Признак, что коллекция доступна только для чтения.
        /// </summary>
        bool _isReadOnly;

        /// <summary>
        /// Тип для списка.
        /// </summary>
        IList<T> _items = null;

        /// <summary>
        /// Создание нового экземпляра класса <see cref="ControlledCollection&lt;T&gt;"/>.
        /// </summary>
        public ControlledCollection()
        {
            // Creating InnerCollection fills _items, so Items is usable as soon as this
            // constructor returns.
            _collection = new InnerCollection(this);
        }

        /// <summary>
        /// Создание нового экземпляра класса <see cref="ControlledCollection&lt;T&gt;"/>.
        /// </summary>
        /// <param name="list">
        /// Список, из которого производится копирование элементов в данную коллекцию.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Если значение параметра метода list равно нулю.
        /// </exception>
        public ControlledCollection(IList<T> list)
        {
            // The inner collection is created before the null check because creating it is what
            // sets _items.
            _collection = new InnerCollection(this);
            if (list == null) throw new ArgumentNullException("Аргумент list равен null.");
            // Copying goes straight into the underlying list: no Changing or Changed events, no
            // permission checks, and the element order of list is kept.
            foreach (T item in list) _items.Add(item);
        }

        /// <summary>
        /// Получает обертку типа <see cref="Collection&lt;T&gt;"/>.
        /// </summary>
        public Collection<T> Collection => _collection;

        /// <summary>
        /// Получает список элементов коллекции.
        /// </summary>
        public IList<T> Items => _items;

        /// <summary>
        /// Возвращает или задает значение, определяющее, является ли коллекция доступной для записи.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            // Turning read-only on also turns fixed size on; turning it off leaves fixed size as
            // it was, so a collection once made read-only stays fixed-size until IsFixedSize is
            // set to false afterwards.
            set { _isReadOnly = value; _isFixedSize |= _isReadOnly; }
        }

        /// <summary>
        /// Возвращает или задает значение, определяющее, является ли коллекция фиксированного размера.
        /// </summary>
        public bool IsFixedSize
        {
            get { return _isFixedSize; }
            // Fixed size cannot be cleared while read-only is on: with IsReadOnly true, setting
            // IsFixedSize to false still leaves it true.
            set { _isFixedSize = value; _isFixedSize |= _isReadOnly; }
        }

        /// <summary>
        /// Происходит при внесении изменений в коллекцию.
        /// </summary>
        public event EventHandler<CollectionChangingEventArgs<T>> Changing;

        /// <summary>
        /// Метод, вызывающий событие <see cref="ControlledCollection&lt;T&gt;.Changing"/>.
        /// </summary>
        /// <param name="e">Данные события.</param>
        protected virtual void OnChanging(CollectionChangingEventArgs<T> e)
        {
            // The sender passed to handlers is the wrapped Collection<T>, not this object, so
            // handlers can read the current elements through it.
            Changing?.Invoke(_collection, e);
        }

        /// <summary>
        /// Происходит при внесении изменений в коллекцию.
        /// </summary>
        public event EventHandler<CollectionChangedEventArgs> Changed;

        /// <summary>
        /// Метод, вызывающий событие <see cref="ControlledCollection&lt;T&gt;.Changed"/>.
        /// </summary>
        /// <param name="e">Данные события.</param>
        protected virtual void OnChanged(CollectionChangedEventArgs e)
        {
            // Raised only after the change has been stored; cancelled changes never get here.
            Changed?.Invoke(_collection, e);
        }
    }
}
