/*
 * Mutable holder that pairs an object with the index and sub-index ObjectCollection uses to find
 * it.
 */
namespace MementoMaster.Classes
{
    public class ObjectItem
    {
        public ObjectItem(object o, int index, int subIndex)
        {
            Item = o;
            Index = index;
            SubIndex = subIndex;
        }
        public object Item { get; set; }

        public int Index { get; set; }

        public int SubIndex { get; set; }
    }
}
