using System;

using MementoMaster.Interfaces;

namespace MementoMaster.Classes
{
    /// <summary>
    /// Represents an atomic creature of the bond network.
    /// Provides a mechanism to record the states of the created network.
    /// </summary>
    [Serializable]
    public abstract class Particle: IMementable
    {
        /// <summary>
        /// Invokes before making a memento instance.
        /// </summary>
        protected internal abstract void OnBeforeSnapshot();

        /// <summary>
        /// Generates a new memento instance representing the current state of this molecule.
        /// </summary>
        /// <returns>Current state's storage instance.</returns>
        /// <remarks>You should call base method first to get the base memento of this instance's states.</remarks>
        protected internal abstract Memento GetMemento();

        /// <summary>
        /// Restores the state of the molecule from a given storage instance.
        /// </summary>
        /// <param name="memento">State's storage instance.</param>
        /// <remarks>You should call base method first to restore the states of this instance's base states.</remarks>
        protected internal abstract void RestoreFromMemento(Memento memento);

        /// <summary>
        /// Explicit interface members forward to the protected internal abstract methods, so
        /// outside the assembly state can only be captured or restored through IMementable.
        /// </summary>
        void IMementable.RestoreFromMemento(Memento memento)
        {
            RestoreFromMemento(memento);
        }

        Memento IMementable.GetMemento()
        {
            return GetMemento();
        }
    }
}
