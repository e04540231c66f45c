namespace MementoMaster.Interfaces
{
    /// <summary>
    /// Describes an object that have the another object as a parent.
    /// </summary>
    public interface IOwner
    {
        /// <summary>
        /// Gets a parent of the object.
        /// </summary>
        IOwner Owner { get; }

        /// <summary>
        /// Sets a parent for the object.
        /// </summary>
        /// <param name="owner">Owner object.Defines set owner empty if null value setted.</param>
        void SetOwner(IOwner owner);
    }
}
