/*
 * Internal marker for an item being unchanged, newly added or moved.
 */
namespace Melrevio.CZGLib.LZG
{
    internal enum LzgItemChangeType
    {
        None = 0,
        New = 1,
        Moved = 2
    }
}
