/*
 * Item with a read-only name and a settable boolean value.
 */
namespace Arm4.View
{
    interface IEmulatinItem
    {
        string Name { get; }
        bool Value { get; set; }
    }
}
