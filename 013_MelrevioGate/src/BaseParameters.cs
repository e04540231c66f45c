/*
 * Groups parameters so they can be accepted, declined or checked for changes together.
 * AcceptChanges and DeclineChanges pass the call to each item in the order it was added, and
 * IsChanged is true as soon as any item reports a change, so an empty group is never changed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.Gate
{
    public abstract class BaseParameters : IChangable
    {
        private readonly List<BaseParameter> _items = new List<BaseParameter>();

        public void AcceptChanges()
        {
            foreach (var item in _items)
                item.AcceptChanges();
        }

        public void DeclineChanges()
        {
            foreach (var item in _items)
                item.DeclineChanges();
        }

        public bool IsChanged
        {
            get { return _items.Any(parameter => parameter.IsChanged); }
        }

        public void Add(BaseParameter item)
        {
            _items.Add(item);
        }

        public void AddRange(params BaseParameter[] collection)
        {
            _items.AddRange(collection);
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}
