using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
	/// Представляет компонент конфигурации КРЗ, содержащий список элементов.
	/// </summary>
    [Serializable]
	public abstract class CZGElementListComponent<TElement> :
        CZGComponent, ICzgElementListComponent,
		IEnumerable<TElement>
		where TElement : CZGObject, ICzgElement
	{
		private readonly CzgChildObjectList<TElement> _elementList;

		/// <summary>
		/// Количество элементов в коллекции.
		/// </summary>
		public int Count
		{
			get { return _elementList.Count; }
		}

        /// <summary>
        /// Возвращает короткий доступ к списку объектов компонента.
        /// </summary>
        public CzgChildObjectList<TElement> ElementList
        {
            get
            {
                return this._elementList;
            }
        }

        /// <summary>
        /// Создает экземпляр класса, заполняет его дочерними объектами.
        /// </summary>
        /// <param name="owner">Объект-владелец объекта.</param>
		protected CZGElementListComponent(CzgConfigBase owner)
            : base(owner)
        {
            // The list is created and registered as a child entity in one expression, so it exists
            // before any other code runs on the component.
            this.RegisterChildEntities(new CzgEntity[] { this._elementList = new CzgChildObjectList<TElement>(this) });
        }

		/// <summary>
		/// Очищает список.
		/// </summary>
        public override void ClearAll()
        {
            this._elementList.ClearAll();
        }

		/// <summary>
		/// Возвращает объект с позиции <paramref name="index"/> в списке.
		/// </summary>
		/// <param name="index">Индекс.</param>
		/// <returns>Объект с указанного индекса.</returns>
		public TElement this[int index]
		{
			get { return _elementList[index]; }
		}

		/// <summary>
		/// Добавляет указанный объект в конец списка.
		/// </summary>
		/// <param name="element">Объект.</param>
		public void Add(TElement element)
		{
            // Ownership is assigned before insertion, so handlers already see the element attached
            // to this component.
            element.Owner = this;
			_elementList.Add(element);
			
			OnElementAdded(element);
		}

        /// <summary>
		/// Вставляет указанный объект в список на заданную позицию.
		/// </summary>
		/// <param name="index">Позиция для вставки нового элемента.</param>
		/// <param name="element">Элемент.</param>
		public void Insert(int index, TElement element)
        {
            element.Owner = this;
            _elementList.Insert(index, element);
            OnElementAdded(element);
        }

        /// <summary>
        /// Удаляет указанный объект из списка.
        /// </summary>
        /// <param name="element">Объект.</param>
        public bool Remove(TElement element)
        {
            // The removed notification is raised even when the element was not in the list and
            // removed is false.
            bool removed = _elementList.Remove(element);
            OnElementRemoved(element);
            return removed;
        }

        /// <summary>
		/// Удаляет объект из списка по указанной позиции.
		/// </summary>
		/// <param name="index">Позиция элемента.</param>
		public void RemoveAt(int index)
		{
			// Validated here so that no removed notification is raised for an index that does not
			// exist.
			if (index < 0 || index >= Count)
				throw new ArgumentOutOfRangeException("index", index, Resources.CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_);

			TElement item = _elementList[index];
			_elementList.RemoveAt(index);
			OnElementRemoved(item);
		}

		/// <summary>
		/// Удаляет из списка все объекты, удовлетворяющие указанному предикату.
		/// </summary>
		/// <param name="match">Предикат.</param>
		protected void RemoveAll(Predicate<TElement> match)
		{
            // The matches are captured before removal, so notifications can be raised for exactly
            // the removed items after the list has changed.
            TElement[] removedItems = _elementList.Where(item => match(item)).ToArray();
		    _elementList.RemoveAll(match);
            foreach (TElement item in removedItems)
                OnElementRemoved(item);
        }

		/// <summary>
		/// Производит перенос элемента в новую позицию.
		/// </summary>
		/// <param name="index">Новая позиция элемента.</param>
		/// <param name="element">Элемент.</param>
		public void MoveTo(int index, TElement element)
		{
			if (!Contains(element))
				throw new ArgumentException("The list does not contain the element.", "element");

			// Index Count is accepted and puts the element at the end, after the removal.
			if (index < 0 || index > Count)
				throw new ArgumentOutOfRangeException("index", index, Resources.CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_);

			// A move raises only the reorder notification, not removed and added notifications.
			_elementList.Remove(element);
			_elementList.Insert(Math.Min(index, Count), element);
		    OnElementsReordered();
        }

		/// <summary>
		/// Удаляет все объекты из списка.
		/// </summary>
        protected void Clear()
        {
            // Takes a snapshot so that each removed item can be reported after the list is
            // emptied.
            TElement[] removedItems = _elementList.ToArray();
		    _elementList.Clear();
            foreach (TElement item in removedItems)
                    OnElementRemoved(item);
		}

		/// <summary>
		/// Выполняет сортировку элементов в списке.
		/// </summary>
		/// <param name="comparision">Метод, сравнивающий элементы.</param>
        protected void Sort(Comparison<TElement> comparision)
        {
            _elementList.Sort(comparision);
            OnElementsReordered();
		}

        /// <summary>
        /// Возвращает список элементов, доступный только для чтения.
        /// </summary>
        protected ReadOnlyCollection<TElement> AsReadOnlyCollection()
        {
            return _elementList.AsReadOnly();
        }

        [NonSerialized]
        private EventHandler<CzgElementEventArgs<TElement>> elementAddedTrigger;

        public event EventHandler<CzgElementEventArgs<TElement>> ElementAddedTrigger
        {
            add { this.elementAddedTrigger += value; }
            remove { this.elementAddedTrigger -= value; }
        }

        [NonSerialized]
        private EventHandler<CzgElementEventArgs<TElement>> elementRemovedTrigger;

        public event EventHandler<CzgElementEventArgs<TElement>> ElementRemovedTrigger
        {
            add { this.elementRemovedTrigger += value; }
            remove { this.elementRemovedTrigger -= value; }
        }

        /// <summary>
        /// Вызывается при добавлении элемента в список.
        /// </summary>
        /// <param name="element">Добавляемый элемент.</param>
        protected virtual void OnElementAdded(TElement element)
        {
            RaiseTrigger(elementAddedTrigger, new CzgElementEventArgs<TElement>(element));
        }

        /// <summary>
        /// Вызывается при удалении элемента из списка.
        /// </summary>
        /// <param name="element">Удаляемый элемент.</param>
        protected virtual void OnElementRemoved(TElement element)
        {
            RaiseTrigger(elementRemovedTrigger, new CzgElementEventArgs<TElement>(element));
        }

        [NonSerialized]
        private EventHandler elementsReorderedTrigger;

        internal event EventHandler ElementsReorderedTrigger
        {
            add { this.elementsReorderedTrigger += value; }
            remove { this.elementsReorderedTrigger -= value; }
        }

        [NonSerialized]
        private EventHandler<CzgElementParameterValueChangedEventArgs<ICzgElement, ICzgParameter>> 
            elementCzgParamenterChangedTrigger;

        internal event EventHandler<CzgElementParameterValueChangedEventArgs<ICzgElement, ICzgParameter>> 
            ElementCzgParamenterChangedTrigger
        {
            add { this.elementCzgParamenterChangedTrigger += value; }
            remove { this.elementCzgParamenterChangedTrigger -= value; }
        }

        protected void RaiseTrigger<TEventArgs>(EventHandler<TEventArgs> trigger, TEventArgs args) where TEventArgs : EventArgs
        {
            // All list notifications are suppressed unless the owning config is in the Work state,
            // so changes made during loading raise nothing.
            if (this.Owner == null || this.Owner.ConfigState != CzgConfigState.Work)
                return;

            // DynamicInvoke goes through reflection, so a handler exception arrives wrapped in
            // TargetInvocationException.
            if (trigger != null)
                trigger.DynamicInvoke(this, args);
        }

        protected void RaiseTrigger(EventHandler trigger, EventArgs args)
        {
            if (this.Owner == null || this.Owner.ConfigState != CzgConfigState.Work)
                return;

            if (trigger != null)
                trigger.DynamicInvoke(this, args);
        }

        protected void RaiseTrigger(EventHandler trigger)
        {
            this.RaiseTrigger(trigger, EventArgs.Empty);
        }

        /// <summary>
        /// Вызывается при перестановке элементов.
        /// </summary>
        protected virtual void OnElementsReordered()
        {
            this.RaiseTrigger(this.elementsReorderedTrigger);
        }

        /// <summary>
		/// Возвращает индекс элемента <paramref name="element"/> в списке.
		/// </summary>
		/// <param name="element">Элемент.</param>
		/// <returns>Индекс элемента.</returns>
		public int IndexOf(TElement element)
        {
            return _elementList.IndexOf(element);
		}

		/// <summary>
		/// Возвращает признак наличия элемента <paramref name="element"/> в списке.
		/// </summary>
		/// <param name="element">Элемент.</param>
		/// <returns>Признак наличия элемента в списке.</returns>
		public bool Contains(TElement element)
		{
			return _elementList.Contains(element);
		}

        /// <summary>
		/// Возвращает элемент списка по его индексу.
		/// </summary>
		/// <param name="index">Индекс.</param>
		/// <returns>Объект с указанного индекса.</returns>
		public TElement GetElement(int index)
		{
		    if (index < 0 || index >= _elementList.Count)
		        throw new ArgumentOutOfRangeException("index", index, Resources.CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_);

		    return _elementList[index];
		}

		/// <summary>
		/// Возвращает элемент по его имени.
		/// </summary>
		/// <param name="name">Имя элемента.</param>
		/// <returns>Элемент.</returns>
		public TElement GetByName(string name)
		{
			// Uses an ordinal, case-sensitive comparison. Returns the first match when names
			// repeat, and null when there is none.
			return _elementList.FirstOrDefault(x => string.CompareOrdinal(x.Name, name) == 0);
		}

        /// <summary>
		/// Выполняет поиск объекта в списке, удовлетворяющий указанному предикату.
		/// </summary>
		/// <param name="math">Предикат.</param>
		/// <returns>Первый объект, удовлетворяющий предикату.</returns>
		protected TElement Find(Predicate<TElement> math)
		{
			return _elementList.Find(math);
		}

		/// <summary>
		/// Выполняет поиск объекта в списке, удовлетворяющий указанному предикату.
		/// </summary>
		/// <param name="match">Предикат.</param>
		/// <returns>Объекты, удовлетворяющий предикату.</returns>
		protected IList<TElement> FindAll(Predicate<TElement> match)
		{
			return _elementList.FindAll(match);
		}

        protected internal override void OnElementCzgParamenterChanged(ICzgElement element, ICzgParameter czgParameter)
        {
            // The list-level trigger fires first and is gated by the config state. The base event
            // that follows is raised in any state.
            this.RaiseTrigger(this.elementCzgParamenterChangedTrigger, new CzgElementParameterValueChangedEventArgs<
                ICzgElement, ICzgParameter>(element, czgParameter));
            base.OnElementCzgParamenterChanged(element, czgParameter);
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return _elementList.GetEnumerator();
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return _elementList.GetEnumerator();
        }

        IEnumerable<ICzgElement> ICzgElementListComponent.Elements
        {
            get { return this.Cast<ICzgElement>(); }
        }

        int ICzgElementListComponent.IndexOf(ICzgElement item)
        {
            // The cast throws if the item is of a different element type.
            return this.IndexOf((TElement)item);
        }
    }

    /// <summary>
    /// Представляет список объектов КРЗ.
    /// </summary>
    /// <typeparam name="TElement">Тип элементов компонента.</typeparam>
    /// <typeparam name="TConfig">Тип конфигурации.</typeparam>
    [Serializable]
    public abstract class CzgElementListComponent<TElement, TConfig> : CZGElementListComponent<TElement>
        where TElement : CZGObject, ICzgElement
        where TConfig : CzgConfigBase
    {
        public new TConfig Owner
        {
            get
            {
                return (TConfig)base.Owner;
            }
        }

        public new TConfig CzgConfig
        {
            get
            {
                return (TConfig)base.CzgConfig;
            }
        }

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="config">Конфигурация, которой принадлежит компонент.</param>
        protected CzgElementListComponent(TConfig config) : base(config)
        {

        }

        /// <summary>
        /// Sealed so that both notifications always run; subclasses hook the typed overload
        /// instead.
        /// </summary>
        protected internal sealed override void OnElementCzgParamenterChanged(ICzgElement element, ICzgParameter czgParameter)
        {
            base.OnElementCzgParamenterChanged(element, czgParameter);
            // Runs after the untyped triggers, with the element cast to TElement.
            OnElementCzgParamenterChanged((TElement)element, czgParameter);
        }

        protected virtual void OnElementCzgParamenterChanged(TElement element, ICzgParameter czgParameter)
        {
        }
    }
}
