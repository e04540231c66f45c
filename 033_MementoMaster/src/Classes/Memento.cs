namespace MementoMaster.Classes
{
    /// <summary>
    /// Represent a storage instance of this or later object.
    /// </summary>
    public class Memento
    {
        /// <summary>
        /// Does nothing here; ThingMemento overrides it to label a snapshot.
        /// </summary>
        public virtual void InitTimePoint(string cmd)
        {
        }
    }
}
