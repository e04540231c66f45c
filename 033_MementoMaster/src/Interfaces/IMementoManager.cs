namespace MementoMaster.Interfaces
{
    /// <summary>
    /// Describes an object that could: snapshot to revert system, revert itself from any snapshot.
    /// </summary>
    public interface IMementoManager
    {
        /// <summary>
        /// Records the current state of the object.
        /// </summary>
        /// <param name="actDesc">An additional message about snapshot.</param>
        void Snapshot(string actDesc = "");

        /// <summary>
        /// Restores to previous state.
        /// </summary>
        void UnDo();

        /// <summary>
        /// Restores to next state.
        /// </summary>
        void ReDo();

        /// <summary>
        /// Restores the current snapshot, dropping edits made since it was taken.
        /// </summary>
        void ResetChanges();
    }
}
