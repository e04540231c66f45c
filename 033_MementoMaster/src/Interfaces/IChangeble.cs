namespace MementoMaster.Interfaces
{
    /// <summary>
    /// Describes an object that could be changed.
    /// </summary>
    public interface IChangeble
    {
        /// <summary>
        /// Stores the current states of the object as an actual.
        /// </summary>
        void AcceptChanges();

        /// <summary>
        /// Defines the current states of the object is not actual.
        /// </summary>
        bool IsChanged { get; }

        /// <summary>
        /// Restores the object state to last actual.
        /// </summary>
        void DeclineChanges();
    }
}
