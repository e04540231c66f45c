/*
 * Keeps ObjectItem entries that pair an object with an index and sub-index, and looks them up
 * either by object reference or by the index pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MementoMaster.Classes
{
    public class ObjectCollection: IEnumerable<ObjectItem>
    {
        public IEnumerator<ObjectItem> GetEnumerator()
        {
            return _elements.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Matches Item by reference and returns the first hit's Index, or -1 when there is none;
        /// SubIndex works the same way.
        /// </summary>
        public int Index(object obj)
        {
            ObjectItem i = _elements.FirstOrDefault(x => x.Item == obj);
            if (i != null) return i.Index;
            else return -1;
        }

        public int SubIndex(object obj)
        {
            ObjectItem i = _elements.FirstOrDefault(x => x.Item == obj);
            if (i != null) return i.SubIndex;
            else return -1;
        }

        private readonly List<ObjectItem> _elements = new List<ObjectItem>();

        public ObjectCollection()
        {
            
        }

        public ObjectCollection(IEnumerable<object> enumerable)
        {
            var index = 0; 
            // index++ runs as AddRange enumerates the query, numbering items 0, 1, 2 in order,
            // each with sub-index -1.
            _elements.AddRange(from x in enumerable select new ObjectItem(x, index++, -1));
        }

        public object GetObject(int index, int subIndex = -1)
        {
            // The default subIndex of -1 matches items built by the enumerable constructor;
            // returns null when no pair matches.
            var i = _elements.FirstOrDefault(x => x.Index == index & x.SubIndex == subIndex);
            return i != null ? i.Item : null;
        }

        public void Add(ObjectItem objectItem)
        {
            if (objectItem != null) _elements.Add(objectItem);
        }

        public List<object> GetValues()
        {
            return _elements.Select(x => x.Item).ToList();
        }
    }
}
