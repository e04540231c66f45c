/*
 * Exposes only a read-only component name that any implementing component supplies.
 */
namespace Melrevio.CZGLib.LZG
{
    public interface ILzgComponent
    {
        string ComponentName
        {
            get;
        }
    }
}
