/*
 * Event argument types and a collection that raises events around its changes.
 * CancelChangingEventArgs lets handlers veto a new property value, and its OnChanging turns the
 * Cancel flag into a go or no-go answer for the caller. AuxCollection overrides the Collection<T>
 * hooks to raise a Before event, which may cancel and, for insert and set, replace the item, and
 * an After event once the change is stored, using ChangingCollectionItemEventArgs and
 * ChangedCollectionItemEventArgs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;


namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Данные события, отмечающего выполняющиеся изменения значения свойства.
    /// </summary>
    /// <typeparam name="T">Тип значения свойства.</typeparam>
    public class CancelChangingEventArgs<T> : CancelEventArgs
    {
        /// <summary>
        /// Новое значение свойства.
        /// </summary>
        readonly T newValue;

        /// <summary>
        /// Создает новый экземпляр класса и связывает его со значением, указывающим,
        /// должно ли событие быть отменено.
        /// </summary>
        /// <param name="newValue">Новое значение свойства.</param>
        public CancelChangingEventArgs(T newValue) : base(false)
        {
            // Cancel starts false, so the change goes ahead unless a handler sets it; the new
            // value is read-only, so handlers can veto it but not alter it.
            this.newValue = newValue;
        }

        /// <summary>
        /// Возвращает новое значение свойства.
        /// </summary>
        public T NewValue => newValue;

        /// <summary>
        /// Метод, вызывающий событие.
        /// </summary>
        /// <param name="sender">Объект, вызывающий событие.</param>
        /// <param name="newValue">Новое значение свойства.</param>
        /// <param name="eventHandler">Вызываемый событий обработчик.</param>
        /// <returns><c>true</c>, если изменение значения следует выполнить.</returns>
        public static bool OnChanging(object sender, T newValue, EventHandler<CancelChangingEventArgs<T>> eventHandler)
        {
            // Without subscribers the change is always allowed.
            if (eventHandler == null) return true;
            var e = new CancelChangingEventArgs<T>(newValue);
            // All subscribers of a multicast handler receive the same e, so any of them can set
            // Cancel and a later one can clear it again; only the final value counts.
            eventHandler(sender, e);
            // Returns the inverse of Cancel, so true means the caller should apply newValue.
            return !e.Cancel;
        }
    }

    /// <summary>
    /// Данные события, отмечающего выполняющиеся изменения элемента коллекции.
    /// </summary>
    /// <typeparam name="T">Тип элементов коллекции.</typeparam>
    public class ChangingCollectionItemEventArgs<T> : CancelEventArgs
    {
        /// <summary>
        /// Номер изменяемого элемента коллекции.
        /// </summary>
        readonly int index;

        /// <summary>
        /// Новое значение элемента коллекции.
        /// </summary>
        T item;

        /// <summary>
        /// Создает новый экземпляр класса и связывает его с номером изменяемого и новым
        /// значением. Значение, указывающее должно ли событие быть отменено инициализирует
        /// значением <c>false</c>.
        /// </summary>
        /// <param name="index">Номер изменяемого элемента коллекции.</param>
        /// <param name="item">Новое значение элемента коллекции.</param>
        public ChangingCollectionItemEventArgs(int index, T item) : base(false)
        {
            // Cancel starts false; handlers can rewrite Item but not Index.
            this.index = index;
            this.item = item;
        }

        /// <summary>
        /// Номер изменяемого элемента коллекции.
        /// </summary>
        public int Index => index;

        /// <summary>
        /// Новое значение элемента коллекции.
        /// </summary>
        public T Item
        {
            get { return item; }
            // A replaced Item is honoured by AuxCollection for insert and set only; for removal it
            // is informational and the element at the index is removed regardless.
            set { item = value; }
        }
    }

    /// <summary>
    /// Данные события, отмечающего выполненные изменения элемента коллекции.
    /// </summary>
    /// <typeparam name="T">Тип элементов коллекции.</typeparam>
    public class ChangedCollectionItemEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Номер измененного элемента коллекции.
        /// </summary>
        readonly int index;

        /// <summary>
        /// Значение измененного элемента коллекции.
        /// </summary>
        readonly T item;

        /// <summary>
        /// Создает новый экземпляр класса и связывает его с номером изменяемого и новым
        /// значением. Значение, указывающее должно ли событие быть отменено инициализирует
        /// значением <c>false</c>.
        /// </summary>
        /// <param name="index">Номер измененного элемента коллекции.</param>
        /// <param name="item">Значение измененного элемента коллекции.</param>
        public ChangedCollectionItemEventArgs(int index, T item)
        {
            // What Item holds depends on the event: the inserted item, the removed item, or for
            // AfterSetItem the value that was replaced.
            this.index = index;
            this.item = item;
        }

        /// <summary>
        /// Номер измененного элемента коллекции.
        /// </summary>
        public int Index => index;

        /// <summary>
        /// Значение измененного элемента коллекции.
        /// </summary>
        public T Item => item;
    }

    /// <summary>
    /// Представляет обобщенную коллекцию объектов, которая оповещает свои клиенты о
    /// происходящих изменениях состояния (добавление, вставка, очистка и удаление
    /// элементов коллекции). Класс доступен для наследуемости.
    /// </summary>
    /// <typeparam name="T">Тип элементов коллекции.</typeparam>
    public class AuxCollection<T> : Collection<T>, IAuxFixedCollection<T>
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public AuxCollection()
        {
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="list">
        /// Список, во внутренний список элементов класса которого необходимо скопировать
        /// элементы.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Если значение НЕ NULL параметра метода list равно нулю.
        /// </exception>
        public AuxCollection(IList<T> list)
        {
            // Copies go straight into the underlying Items list, so no Before or After events fire
            // and the list order is kept; a null list makes the foreach throw.
            foreach (var item in list) Items.Add(item);
        }

        /// <summary>
        /// Событие, происходящее непосредственно перед очисткой коллекции.
        /// </summary>
        public event EventHandler<CancelEventArgs> BeforeClearItems;

        /// <summary>
        /// Событие, происходящее непосредственно после очистки коллекции.
        /// </summary>
        public event EventHandler AfterClearItems;

        /// <summary>
        /// Отменяет все элементы коллекции.
        /// </summary>
        protected override void ClearItems()
        {
            // With no subscribers the clear runs unconditionally; otherwise a fresh
            // CancelEventArgs with Cancel false lets any handler stop it.
            if (BeforeClearItems != null)
            {
                var e = new CancelEventArgs(false);
                BeforeClearItems(this, e);
                // A cancelled clear returns normally, so Clear gives no sign that the elements are
                // still there, and AfterClearItems is not raised.
                if (e.Cancel) return;
            }

            base.ClearItems();
            // AfterClearItems carries no data; the collection is already empty when its handlers
            // run.
            AfterClearItems?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Событие, происходящее непосредственно перед вставкой элемента в коллекцию.
        /// </summary>
        public event EventHandler<ChangingCollectionItemEventArgs<T>> BeforeInsertItem;

        /// <summary>
        /// Событие, происходящее непосредственно после вставки элемента в коллекцию.
        /// </summary>
        public event EventHandler<ChangedCollectionItemEventArgs<T>> AfterInsertItem;

        /// <summary>
        /// Вставляет в коллекцию объект, находящийся в заданной позиции.
        /// </summary>
        /// <param name="index">
        /// Позиция в коллекции, по которой нужно расположить <paramref name="item"/>.
        /// </param>
        /// <param name="item">Вставляемый объект.</param>
        protected override void InsertItem(int index, T item)
        {
            // A replaced item is read back only when handlers exist, since e is created only then.
            if (BeforeInsertItem != null)
            {
                var e = new ChangingCollectionItemEventArgs<T>(index, item);
                BeforeInsertItem(this, e);
                // A cancelled insert returns normally, so Add appears to succeed while the count
                // stays the same and no After event fires.
                if (e.Cancel) return;
                item = e.Item;
            }

            base.InsertItem(index, item);
            // Reports the index and the item actually stored, which may be the handler's
            // replacement; for Add the index is the previous count.
            AfterInsertItem?.Invoke(this, new ChangedCollectionItemEventArgs<T>(index, item));
        }

        /// <summary>
        /// Событие, происходящее непосредственно перед удалением элемента из коллекции.
        /// </summary>
        public event EventHandler<ChangingCollectionItemEventArgs<T>> BeforeRemoveItem;

        /// <summary>
        /// Событие, происходящее непосредственно после удаления элемента из коллекции.
        /// </summary>
        public event EventHandler<ChangedCollectionItemEventArgs<T>> AfterRemoveItem;

        /// <summary>
        /// Удаляет из коллекции элемент, находящийся в заданном положении.
        /// </summary>
        /// <param name="index">Положение удаляемого элемента.</param>
        protected override void RemoveItem(int index)
        {
            // The element is read before removal so that both events can report it; an invalid
            // index makes this indexer throw before any handler runs.
            var item = this[index];

            if (BeforeRemoveItem != null)
            {
                var e = new ChangingCollectionItemEventArgs<T>(index, item);
                BeforeRemoveItem(this, e);
                // A cancelled removal keeps the element, yet Collection<T>.Remove(item) still
                // returns true, because it returns right after calling this override.
                if (e.Cancel) return;
            }

            base.RemoveItem(index);
            // Index names the slot the element used to occupy; the elements behind it have already
            // moved down by one.
            AfterRemoveItem?.Invoke(this, new ChangedCollectionItemEventArgs<T>(index, item));
        }

        /// <summary>
        /// Событие, происходящее непосредственно перед заменой элемента в коллекции заданной позиции.
        /// </summary>
        public event EventHandler<ChangingCollectionItemEventArgs<T>> BeforeSetItem;

        /// <summary>
        /// Событие, происходящее непосредственно после замены элемента в коллекции заданной позиции.
        /// </summary>
        public event EventHandler<ChangedCollectionItemEventArgs<T>> AfterSetItem;

        /// <summary>
        /// Заменяет элемент в заданной позиции коллекции.
        /// </summary>
        /// <param name="index">
        /// Положение элемента на замену.
        /// </param>
        /// <param name="item">Новое значение для элемента в назначенном положении.</param>
        protected override void SetItem(int index, T item)
        {
            // The old value is read first so that AfterSetItem can pass it on; handlers that need
            // the new value read it from the collection at Index.
            var oldItem = this[index];

            if (BeforeSetItem != null)
            {
                var e = new ChangingCollectionItemEventArgs<T>(index, item);
                BeforeSetItem(this, e);
                if (e.Cancel) return;
                // Handlers may substitute the replacement value, as with insertion.
                item = e.Item;
            }

            base.SetItem(index, item);
            // Unlike the insert and remove events, Item here is the replaced value, not the one
            // now stored.
            AfterSetItem?.Invoke(this, new ChangedCollectionItemEventArgs<T>(index, oldItem));
        }

        /// <summary>
        /// Копирует элементы открытого массива в коллекцию типа <see cref="AuxCollection&lt;T&gt;"/>.
        /// </summary>
        /// <returns>
        /// Массив элементов коллекции.
        /// </returns>
        T[] ToArray()
        {
            // A snapshot copy: later changes to the collection do not reach the returned array.
            var items = new T[this.Count];
            this.CopyTo(items, 0);
            return items;
        }

        /// <summary>
        /// Преобразует коллекцию типа <see cref="AuxCollection&lt;T&gt;"/> в коллекцию типа <see cref="ReadOnlyCollection&lt;T&gt;"/>.
        /// </summary>
        /// <returns>
        /// Преобразованная коллекция.
        /// </returns>
        ReadOnlyCollection<T> AsReadOnly()
        {
            // ReadOnlyCollection wraps this collection rather than copying it, so later changes
            // stay visible through the wrapper.
            return new ReadOnlyCollection<T>(this);
        }
    }
}
