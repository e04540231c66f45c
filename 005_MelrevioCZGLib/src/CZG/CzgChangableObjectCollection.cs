/*
 * Wraps a Dictionary with change tracking. AcceptChanges copies the current pairs into a second
 * dictionary and accepts each value, DeclineChanges rebuilds the live dictionary from that copy,
 * and IsChanged compares the two dictionaries plus each value's own state. Mementos capture the
 * pairs and each value's memento so that a state can be restored. The IDictionary members pass
 * straight to the live dictionary and leave the accepted copy untouched.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG
{
	/// <summary>
	/// Memento holding a plain list of items; it starts empty and callers fill ItemList.
	/// </summary>
	class CzgListMemento<T> : CzgMemento
	{
		public List<T> ItemList { get; private set; }
		public CzgListMemento()
		{
			ItemList = new List<T>();
		}
	}

  [System.Serializable]
  class CzgChangableObjectDictionary<TKey, TValue> : CzgEntity, IDictionary<TKey, TValue> where TValue : CZGObject
  {
    #region IDictionary<TKey,TValue> Members

    public void Add(TKey key, TValue value)
    {
			m_Dictionary.Add(key, value);
    }

    public bool ContainsKey(TKey key)
    {
			return m_Dictionary.ContainsKey(key);
    }

    public ICollection<TKey> Keys
    {
			get { return m_Dictionary.Keys; }
    }

    public bool Remove(TKey key)
    {
			return m_Dictionary.Remove(key);
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
		  return m_Dictionary.TryGetValue(key, out value);
    }

    public ICollection<TValue> Values
    {
			get { return m_Dictionary.Values; }
    }

    public TValue this[TKey key]
    {
			get { return m_Dictionary[key]; }
			set { m_Dictionary[key] = value; }
    }

    #endregion

    #region ICollection<KeyValuePair<TKey,TValue>> Members

    public void Add(KeyValuePair<TKey, TValue> item)
    {
      ((ICollection<KeyValuePair<TKey, TValue>>)m_Dictionary).Add(item);
    }

    public void Clear()
    {
			m_Dictionary.Clear();
    }

    public bool Contains(KeyValuePair<TKey, TValue> item)
    {
			return m_Dictionary.Contains(item);
    }

    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
    {
			((ICollection<KeyValuePair<TKey, TValue>>)m_Dictionary).CopyTo(array, arrayIndex);
    }

    public int Count
    {
			get { return ((ICollection<KeyValuePair<TKey, TValue>>)m_Dictionary).Count; }
    }

    public bool IsReadOnly
    {
			get { return ((ICollection<KeyValuePair<TKey, TValue>>)m_Dictionary).IsReadOnly; }
    }

    public bool Remove(KeyValuePair<TKey, TValue> item)
    {
      return ((ICollection<KeyValuePair<TKey, TValue>>)m_Dictionary).Remove(item);
    }

    #endregion

    #region IEnumerable<KeyValuePair<TKey,TValue>> Members

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
      return m_Dictionary.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_Dictionary.GetEnumerator();
    }

    #endregion


  	private Dictionary<TKey, TValue> m_Dictionary = new Dictionary<TKey, TValue>();
  	/// <summary>
  	/// Snapshot of the pairs at the last AcceptChanges; it stays empty until the first accept, so
  	/// any item added before then counts as a change.
  	/// </summary>
  	private Dictionary<TKey, TValue> m_OldDictionary = new Dictionary<TKey, TValue>();

  	#region CzgEntity Members

  	protected internal override void AcceptChanges()
  	{
  		m_OldDictionary.Clear();

		foreach (var kvp in m_Dictionary)
		{
			((ICollection<KeyValuePair<TKey, TValue>>)m_OldDictionary).Add(kvp);
			// Each value also accepts its own changes, so IsChanged then stays false until the
			// dictionary or one of its values is edited.
			kvp.Value.AcceptChanges();
		}
  	}

  	protected internal override void DeclineChanges()
  	{
  		m_Dictionary.Clear();

		foreach (var kvp in m_OldDictionary)
		{
			((ICollection<KeyValuePair<TKey, TValue>>)m_Dictionary).Add(kvp);
			// Values are put back by reference and then told to decline their own edits, so both
			// removed items and changed item contents revert.
			kvp.Value.DeclineChanges();
		}
  	}

  	public override bool IsChanged
  	{
  		get
  		{
			if (m_Dictionary.Count != m_OldDictionary.Count)
				return true;

			foreach (var key in m_Dictionary.Keys)
			{
				// For example, after accepting {a:x}, removing a and adding b keeps the count at
				// 1, but b is absent from the snapshot, so this returns true.
				if (!m_OldDictionary.ContainsKey(key))
					return true;

				// The casts to object force a reference comparison, so replacing a value with an
				// equal but distinct object still counts as a change.
				if ((object)m_Dictionary[key] != (object)m_OldDictionary[key])
					return true;

				if (m_Dictionary[key].IsChanged)
					return true;
			}

			return false;
  		}
  	}

  	protected internal override CzgMemento GetMemento()
  	{
			var memento = new CzgChangableObjectDictionaryMemento<TKey, TValue>();
  		foreach (var item in m_Dictionary)
  		{
				memento.ValuesList.Add(item.Key, item.Value);
				// Values are stored by reference alongside their mementos, so restoring puts back
				// the same objects and then rolls their state back.
				memento.ValuesMementoList.Add(item.Key, item.Value.GetMemento());
  		}
  		return memento;
  	}

  	public override List<CzgEntity> GetChildEntities()
  	{
  		// Returns a new empty list, so the stored values are not reported as child entities.
  		return new List<CzgEntity>();
  	}

  	protected internal override void RestoreFromMemento(CzgMemento memento)
  	{
			var thisMemento = (CzgChangableObjectDictionaryMemento<TKey,TValue>)memento;
			m_Dictionary.Clear();
			// Only the live dictionary is cleared and refilled from the memento; the accepted
			// snapshot is left as it was.
			foreach (var key in thisMemento.ValuesList.Keys)
			{
				m_Dictionary.Add(key, thisMemento.ValuesList[key]);
				m_Dictionary[key].RestoreFromMemento(thisMemento.ValuesMementoList[key]);
			}
  	}

  	#endregion
  }

	class CzgChangableObjectDictionaryMemento<TKey, TValue> : CzgMemento where TValue : CZGObject
	{
		public Dictionary<TKey, TValue> ValuesList { get; private set; }
		public Dictionary<TKey, CzgMemento> ValuesMementoList { get; private set; }
		public CzgChangableObjectDictionaryMemento()
		{	
			ValuesList = new Dictionary<TKey, TValue>();
			ValuesMementoList = new Dictionary<TKey, CzgMemento>();
		}
	}

}
