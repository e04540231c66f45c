using MementoMaster.Classes;

namespace MementoMaster.Interfaces
{
    /// <summary>
    /// Describes an object that support the revert mechanism.
    /// </summary>
    public interface IMementable
    {
        /// <summary>
        /// Gets the storage instance of this object's state.
        /// </summary>
        /// <returns>Storage instance of object's state.</returns>
        Memento GetMemento();

        /// <summary>
        /// Restores the state of the object from a given storage instance.
        /// </summary>
        /// <param name="memento">Storage instance for object's state.</param>
        void RestoreFromMemento(Memento memento);
    }
}
