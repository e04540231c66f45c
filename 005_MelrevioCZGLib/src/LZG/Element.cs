using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG
{
	[Serializable]
	public class LzgElement : LzgObject
	{
		#region Constructors

		/// <summary>
		/// Инициализирует элемент параметров защит для заданного владельца
		/// </summary>
		public LzgElement()
		{
		}

		public LzgElement(LzgObject owner)
			: base(owner)
		{
		}

		#endregion
	}


	[Serializable]
	public class LzgElement<TOwner> : LzgElement where TOwner : LzgComponent
	{
		#region Public properties

		/// <summary>
		/// Возвращает или задает владельца данного объекта
		/// </summary>
		/// <seealso cref="ICZGOwner"/>
		/// <seealso cref="SetOwner(ICZGOwner)"/>
		public new TOwner Owner
		{
			// The cast throws InvalidCastException if the base owner was set to something other
			// than TOwner.
			get { return (TOwner) base.Owner; }
			set { base.Owner = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Инициализирует элемент параметров защит для заданного владельца
		/// </summary>
		public LzgElement()
		{
		}

		public LzgElement(TOwner owner)
			: base(owner)
		{
		}

		#endregion
	}


	[Serializable]
	public abstract class LzgElementListComponent<T> : LzgComponent, ILzgElementListComponent, IEnumerable<T>
		where T : LzgElement
	{
		#region Private fields

		private List<T> m_ElementList;

		#endregion

		#region Public properties

		/// <summary>
		/// Возвращает количество элементов в коллекции
		/// </summary>
		public int Count
		{
			get { return m_ElementList.Count; }
		}

		/// <summary>
		/// Возвращает элемент параметров защит по заданному индексу
		/// </summary>
		public T this[int index]
		{
			get { return m_ElementList[index]; }
		}

		#endregion Public properties

		#region Constructors

		protected LzgElementListComponent(LZGConfig owner)
			: base(owner)
		{
			m_ElementList = new List<T>();
		}

		#endregion

		#region One element add, Remove and other basic list operations

		/// <summary>
		/// Returns the 0-based index of the first occurrence of the given item in the collection.
		/// </summary>
		/// <param name="item">
		/// The item to locate.
		/// </param>
		/// <returns>
		/// The 0-based index of the first occurrence of the given item in the collection if it is found;
		/// otherwise -1;
		/// </returns>
		public int IndexOf(T item)
		{
			return m_ElementList.IndexOf(item);
		}

		/// <summary>
		/// Добавляет один элемент параметров защиты в список этого компонента
		/// </summary>
		/// <param name="item">Элемент параметров защиты, добавляемый в список</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> равно <see langword="null"/></exception>
		internal void Add(T item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			m_ElementList.Add(item);
			// The element's owner is set after it joins the list, so Index on the element resolves
			// against this list.
			item.Owner = this;
		}

		/// <summary>
		/// Добавляет один элемент параметров защиты в список этого компонента
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item">Элемент параметров защиты, добавляемый в список</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> равно <see langword="null"/></exception>
		internal void Insert(int index, T item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			m_ElementList.Insert(index, item);
			item.Owner = this;
		}

		/// <summary>
		/// Удаляет заданный элемент списка параметров защит
		/// </summary>
		/// <param name="item">Удаляемый элемент списка параметров защит</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> равно <see langword="null"/></exception>
		internal void Remove(T item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			m_ElementList.Remove(item);
			// The owner is cleared even when the item was not in the list, because the result of
			// List.Remove is ignored.
			item.Owner = null;
		}

		/// <summary>
		/// Удаляет элемент с заданным индексом из списка
		/// </summary>
		/// <param name="index">Индекс удаляемого элемента</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> должен быть неотрицательным и меньше количества элементов в списке</exception>
		internal void RemoveAt(int index)
		{
			Remove(this[index]);
		}

		/// <summary>
		/// Очищает список параметров защит
		/// </summary>
		internal void Clear()
		{
			// Removing from the front one by one goes through Remove, so every element gets its
			// owner cleared; List.Clear would leave owners set.
			while (Count != 0)
				RemoveAt(0);
		}

		/// <summary>
		/// Ищет элемент параметров защит по заданному критерию
		/// </summary>
		/// <param name="match"></param>
		/// <returns></returns>
		public T Find(Predicate<T> match)
		{
			return m_ElementList.Find(match);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_ElementList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_ElementList.GetEnumerator();
		}

		public int IndexOf(LzgObject item)
		{
			// An item of another type becomes null through "as", so the lookup returns -1 instead
			// of throwing.
			return m_ElementList.IndexOf(item as T);
		}
		#endregion
	}
}
