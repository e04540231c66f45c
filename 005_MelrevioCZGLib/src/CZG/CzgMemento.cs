/*
 * Empty base type for snapshots passed between GetMemento and RestoreFromMemento.
 */
namespace Melrevio.CZGLib.CZG
{
    public class CzgMemento { }
}
