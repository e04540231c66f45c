namespace MementoMaster.Classes
{
    /// <summary>
    /// Servers the process of edit operation groupings.
    /// </summary>
    public class TransactionServer
    {
        /// <summary>
        /// Enables or disables the parameters changes accounting.
        /// </summary>
        public const bool UseInParameter = false;

        /// <summary>
        /// A single static root, so only one transaction can be open per process.
        /// </summary>
        private static Root _root;
        
        public static bool TransactionStarted
        {
            get; private set;
        }

        public static void SetRoot(Root root)
        {
            // Switching to a different root abandons any open transaction without a snapshot.
            if (_root != root) TransactionStarted = false;
            _root = root;
        }

        /// <summary>
        /// Starts the process of group of operations.
        /// </summary>
        /// <param name="anyway">Defines it's necessary to start process always. Used for non-active interface.</param>
        /// <returns>Returns true if transaction is started.</returns>
        public static bool StartTransaction(bool anyway = false)
        {
            // With no root, the transaction starts only when anyway is set, and Commit then does
            // nothing.
            if (_root != null || anyway) TransactionStarted = true;
            return TransactionStarted;
        }

        /// <summary>
        /// Finishes the process of sequence of operations and records the current state of root's project.
        /// </summary>
        /// <param name="actionDesc">Defines an additional message about snapshot.</param>
        public static void Commit(string actionDesc = "")
        {
            // Commit without a root or open transaction records nothing, and any open transaction
            // stays open.
            if (_root == null || !TransactionStarted) return;
            _root.Snapshot(actionDesc);
            TransactionStarted = false;
        }
    }
}
