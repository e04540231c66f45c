namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// A library component made of a list of elements; Count gives how many, and IndexOf each
    /// element's place (its Index).
    /// </summary>
    public interface ILzgElementListComponent : ILzgComponent, ILzgObjectList
    {
        int Count
        {
            get;
        }
    }
}
