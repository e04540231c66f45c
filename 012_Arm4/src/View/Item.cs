/*
 * A mutable name and value pair whose value can be any object, with no change notification.
 */
namespace Arm4.View
{
    public class Item
    {
        public string Name { set; get; }
        public object Value { set; get; }
    }
}
