using Melrevio.CzgServices.CZGImport;
namespace Melrevio.CzgServices
{
    /// <summary>
    /// Single Worker log message
    /// </summary>
    public class WorkerMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="level">Message level</param>
        /// <param name="text">Message content</param>
        public WorkerMessage(WorkerMessageLevel level, string text)
        {
            // Values are stored unchecked and never change afterwards, since both setters are
            // private and set only here.
            Level = level;
            Text  = text;
        }

        /// <summary>
        /// Message level: Info, Error
        /// </summary>
        public WorkerMessageLevel Level { get; private set; }

        /// <summary>
        /// Message content
        /// </summary>
        public string Text { get; private set; }

    }
}
