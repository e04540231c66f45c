using System.Collections;
using System.Collections.Generic;

namespace Melrevio.Gate
{
    /// <summary>
    /// List shared between the UI, listener and task threads: every call takes the lock, and
    /// enumeration walks a copy taken under the lock, so items may be added while it runs.
    /// </summary>
    public class ConcurrentList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count
        {
            get { lock (_items) return _items.Count; }
        }

        public void Add(T item)
        {
            lock (_items) _items.Add(item);
        }

        public bool Remove(T item)
        {
            lock (_items) return _items.Remove(item);
        }

        public bool Contains(T item)
        {
            lock (_items) return _items.Contains(item);
        }

        public void Clear()
        {
            lock (_items) _items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            lock (_items) copy = new List<T>(_items);
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
