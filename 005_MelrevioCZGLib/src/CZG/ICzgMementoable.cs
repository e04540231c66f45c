/*
 * Captures an object's state into a CzgMemento and restores it from one.
 */
namespace Melrevio.CZGLib.CZG {
    internal interface ICzgMementoable {
        CzgMemento GetMemento();

        void RestoreFromMemento(CzgMemento memento);
    }
}
