/*
 * Keeps a list setting alongside a baseline snapshot. Add, AddRange and Clear edit only the
 * current items. IsChanged compares the current items with the baseline, AcceptChanges logs the
 * change and replaces the baseline with a copy, and DeclineChanges copies the baseline back.
 * Enumeration always yields the current items.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.Gate
{
    /// <summary>
    /// List setting with a remembered OldList: IsChanged compares the two in order, AcceptChanges
    /// makes the current items the new baseline, DeclineChanges restores the baseline.
    /// </summary>
    public class ChangableParameterList<T> : BaseParameter, IEnumerable<T>
    {
        private readonly string _name;
        private readonly List<T> _items;

        public List<T> OldList { get; private set; }

        public string Name { get { return _name; } }

        public ChangableParameterList(string name, IEnumerable<T> items)
        {
            _name = name;
            // The items are copied twice, so the caller's sequence, the current list and the
            // baseline are all independent at the start.
            _items = new List<T>(items);
            OldList = new List<T>(_items);
        }

        public void Add(T item) { _items.Add(item); }

        public void AddRange(IEnumerable<T> items) { _items.AddRange(items); }

        public void Clear() { _items.Clear(); }

        public override bool IsChanged
        {
            // SequenceEqual uses default equality in order, so [1,2] against a baseline of [2,1]
            // counts as changed.
            get { return !_items.SequenceEqual(OldList); }
        }

        public override void AcceptChanges()
        {
            // The log line is written only on a real change, but the baseline is refreshed in
            // every case.
            if (IsChanged)
                Gate.Log.Info(Properties.Resources.ChangableParameterList_AcceptChanges_SettingChanged___0__, _name);
            // A fresh copy, so later edits to _items cannot alter the new baseline.
            OldList = new List<T>(_items);
        }

        public override void DeclineChanges()
        {
            if (!IsChanged) return;
            // _items keeps its identity and receives copies of the baseline's elements; OldList
            // stays a separate list.
            _items.Clear();
            _items.AddRange(OldList);
        }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
