/*
 * Base of the lzg model objects. Each object keeps a link to its owner that is not serialized, so
 * after deserialization Owner is null until it is set again. Name and LCD name are stored in
 * three-language parameters, and the getters and setters pick the slot from the current thread
 * culture. Index asks the owner for the object's position, which works only when the owner
 * implements ILzgObjectList. LzgObjectList stores the items and answers that IndexOf call, and the
 * generic subclasses give Owner a narrower type by casting.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG2;
using System.Threading;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG
{
	[Serializable]
	public class LzgObject : ICZGOwner
	{
		#region Fields
		/// <summary>
		/// <para>Владелец данного объекта</para>
		/// </summary>
		/// <seealso cref="ICZGOwner"/>
		/// <seealso cref="SetOwner(ICZGOwner)"/>
		[NonSerialized]
		private ICZGOwner _owner;
		#endregion Fields

		#region Public

		public bool DisableUniqueValues { get; set; }

		public static string GetLzgLangStringParameterValue(LZGLangStringParameter param)
		{
			// The culture name must match exactly: "en" reads English, while "en-US" or any other
			// name reads the Russian slot.
			switch (Thread.CurrentThread.CurrentUICulture.Name)
			{
				case "en":
					return param.En;
				case "es":
					return param.Es;
				default:
					return param.Ru;
			}
		}

		public string GetValLzgLangStringParameterValue(LZGLangStringParameter param)
		{
			// Uses CurrentCulture rather than CurrentUICulture, so ValueName can differ from Name
			// when the two cultures differ.
			switch (Thread.CurrentThread.CurrentCulture.Name)
			{
				case "en":
					return param.En;
				case "es":
					return param.Es;
				default:
					return param.Ru;
			}
		}

		public static void SetLzgLangStringParameterValue(LZGLangStringParameter param, string value)
		{
			// Only the slot of the current UI culture is written; the other two languages keep
			// their values.
			switch (Thread.CurrentThread.CurrentUICulture.Name)
			{
				case "en":
					param.En = value;
					break;
				case "es":
					param.Es = value;
					break;
				default:
					param.Ru = value;
					break;
			}
		}

		public static ProtectParameterExpression GetLzgLangExpressionParameterValue(LZGLangExpressionParameter param)
		{
			switch (Thread.CurrentThread.CurrentUICulture.Name)
			{
				case "en":
					return param.En;
				case "es":
					return param.Es;
				default:
					return param.Ru;
			}
		}

		public static void SetLzgLangExpressionParameterValue(LZGLangExpressionParameter param, ProtectParameterExpression value)
		{
			switch (Thread.CurrentThread.CurrentUICulture.Name)
			{
				case "en":
					param.En = value;
					break;
				case "es":
					param.Es = value;
					break;
				default:
					param.Ru = value;
					break;
			}
		}

		public int Index
		{
			get
			{
				ILzgObjectList owner = Owner as ILzgObjectList;

				// Each call searches the owner's list, and any owner that does not implement
				// ILzgObjectList gives -1.
				return owner != null ? owner.IndexOf(this) : -1;
			}
		}

		public string Name
		{
			get { return GetLzgLangStringParameterValue(Name_Param); }
			set { SetLzgLangStringParameterValue(Name_Param, value); }
		}

		public string LcdName
		{
			get { return GetLzgLangStringParameterValue(LCDName_Param); }
			set { SetLzgLangStringParameterValue(LCDName_Param, value); }
		}

		public string ValueName => GetValLzgLangStringParameterValue(Name_Param);

		/// <summary>
		/// All three languages start as empty strings; replacing the whole parameter, as the
		/// interface loader does, changes every language at once.
		/// </summary>
		public LZGLangStringParameter Name_Param = new LZGLangStringParameter("", "", "");
		public LZGLangStringParameter LCDName_Param = new LZGLangStringParameter("", "", "");
		#endregion

		#region Constructors
		/// <summary>
		/// Инициализирует объект с владельцем, которого задают позже <see langword="null"/>
		/// </summary>
		/// <seealso cref="ICZGOwner"/>
		/// <seealso cref="SetOwner(ICZGOwner)"/>
		/// <see cref="Owner"/>
		public LzgObject()
		{
		}

		/// <summary>
		/// Инициализирует объект с заданным владельцем
		/// </summary>
		/// <seealso cref="ICZGObjectEx"/>
		public LzgObject(LzgObject owner)
		{
			Owner = owner;
		}
		#endregion

		#region Owner
		/// <summary>
		/// Возвращает или задает владельца данного объекта
		/// </summary>
		/// <seealso cref="ICZGOwner"/>
		/// <seealso cref="SetOwner(ICZGOwner)"/>
		public ICZGOwner Owner
		{
			get { return _owner; }
			internal set
			{
				// ICZGOwner is an interface, so this is a reference comparison.
				if (_owner == value)
					return;

				_owner = value;
			}
		}
		#endregion

		#region GetPath
		public string GetPath()
		{
			return string.Empty;
		}

		/// <summary>
		/// The explicit interface member lets code holding an ICZGOwner set the owner even though
		/// the property setter is internal.
		/// </summary>
		void ICZGOwner.SetOwner(ICZGOwner owner)
		{
			Owner = owner;
		}
		#endregion 
	}

	[Serializable]
	public class LzgObject<TOwner> : LzgObject where TOwner : LzgObject
	{
		#region Public properties

		/// <summary>
		/// Возвращает или задает владельца данного объекта
		/// </summary>
		/// <seealso cref="ICZGOwner"/>
		/// <seealso cref="SetOwner(ICZGOwner)"/>
		public new TOwner Owner
		{
			// The cast throws InvalidCastException if the base owner was set to an object of
			// another type through the non-generic path.
			get { return (TOwner) base.Owner; }
			internal set { base.Owner = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Инициализирует объект с владельцем, которого задают позже <see langword="null"/>
		/// </summary>
		/// <seealso cref="ICZGOwner"/>
		/// <seealso cref="SetOwner(ICZGOwner)"/>
		/// <see cref="Owner"/>
		public LzgObject()
		{
		}

		/// <summary>
		/// Инициализирует объект с заданным владельцем
		/// </summary>
		/// <seealso cref="ICZGObjectEx"/>
		public LzgObject(TOwner owner)
			: base(owner)
		{
		}

		#endregion

	}

	[Serializable]
	public class LzgObjectList<TItem, TOwner> : LzgObject<TOwner>, ILzgObjectList<TItem>, IEnumerable<TItem>
		where TItem : LzgObject
		where TOwner : LzgObject
	{
		#region Public properties

		public int Count
		{
			get { return m_ItemsList.Count; }
		}

		/// <summary>
		/// Возвращает элемент списка по заданному индексу
		/// </summary>
		public TItem this[int index]
		{
			get { return m_ItemsList[index]; }
		}

		private List<TItem> m_ItemsList = new List<TItem>();

		#endregion

		#region Constructors

		public LzgObjectList()
		{
		}

		public LzgObjectList(TOwner owner)
			: base(owner)
		{
		}
		#endregion

		#region Base operations

		/// <summary>
		/// Unlike the element list components, this does not set the item's owner, so the item's
		/// Index stays -1 unless its owner is set separately.
		/// </summary>
		protected void Add(TItem item)
		{
			m_ItemsList.Add(item);
		}

		protected void Remove(TItem item)
		{
			m_ItemsList.Remove(item);
		}

		protected void RemoveAt(int index)
		{
			m_ItemsList.RemoveAt(index);
		}

		protected void RemoveAll(Predicate<TItem> match)
		{
			m_ItemsList.RemoveAll(match);
		}

		protected void Clear()
		{
			m_ItemsList.Clear();
		}

		public TItem Find(Predicate<TItem> match)
		{
			return m_ItemsList.Find(match);
		}

		public IList<TItem> FindAll(Predicate<TItem> match)
		{
			// Returns a new list; changing it does not change this collection.
			return m_ItemsList.FindAll(match);
		}

		public bool Contains(TItem item)
		{
			return m_ItemsList.Contains(item);
		}

		#endregion

		public int IndexOf(TItem item)
		{
			return m_ItemsList.IndexOf(item);
		}

		int ILzgObjectList.IndexOf(LzgObject item)
		{
			// The direct cast throws InvalidCastException for an item of another type, whereas the
			// element list component's IndexOf returns -1 in that case.
			return m_ItemsList.IndexOf((TItem)item);
		}

		public IEnumerator<TItem> GetEnumerator()
		{
			return m_ItemsList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_ItemsList.GetEnumerator();
		}
	}
}
