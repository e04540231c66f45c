/*
 * A list that also carries a key, so a batch of elements can be passed wherever an IGrouping is
 * expected; every constructor sets the key, and it cannot change afterwards.
 */
using System.Collections.Generic;
using System.Linq;

namespace AutoUnionOscilCore
{
    public class Grouping<TKey, TElement> : List<TElement>,
    IGrouping<TKey, TElement>
    {
        public Grouping(TKey key) => Key = key;

        public Grouping(TKey key, int capacity) : base(capacity) => Key = key;

        public Grouping(TKey key,
            IEnumerable<TElement> collection) : base(collection) =>
                    Key = key;

        public TKey Key { get; }
    }
}
