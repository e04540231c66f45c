/*
 * The non-generic IndexOf finds an LzgObject without knowing the list's item type; the generic
 * interface adds a typed overload.
 */
namespace Melrevio.CZGLib.LZG
{
    public interface ILzgObjectList
    {
        int IndexOf(LzgObject item);
    }

    public interface ILzgObjectList<TItem> : ILzgObjectList
        where TItem : LzgObject
    {
        int IndexOf(TItem item);
    }

}
