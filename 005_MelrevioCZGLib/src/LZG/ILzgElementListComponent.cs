namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// A library component made of a list of elements; Count gives how many.
    /// </summary>
    public interface ILzgElementListComponent : ILzgComponent
    {
        int Count
        {
            get;
        }
    }
}
