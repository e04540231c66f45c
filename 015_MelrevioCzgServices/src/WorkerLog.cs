using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CzgServices.CZGImport;

namespace Melrevio.CzgServices
{
    /// <summary>
    /// Class for logging messages in worker
    /// </summary>
    public class WorkerLog
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WorkerLog()
        {
            _messages = new List<WorkerMessage>();
            // This is a read-only view over the same list. It reflects later adds and Clear, and
            // callers cannot add through it.
            Messages = _messages.AsReadOnly();
        }

        #region Public Methods
        /// <summary>
        /// Add message into log with info
        /// </summary>
        /// <param name="text"></param>
        public void Info(string text)
        {
            AddMessage(WorkerMessageLevel.Info, text);
        }

        /// <summary>
        /// Add message into log with info
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void InfoFormat(string format, params object[] args)
        {
            AddMessageFormat(WorkerMessageLevel.Info, format, args);
        }

        /// <summary>
        /// Add message into log with error
        /// </summary>
        /// <param name="text"></param>
        public void Error(string text)
        {
            AddMessage(WorkerMessageLevel.Error, text);
        }

        /// <summary>
        /// Add message into log with error, message content can have format expressions
        /// </summary>
        /// <param name="format">Format statement</param>
        /// <param name="args"></param>
        public void ErrorFormat(string format, params object[] args)
        {
            AddMessageFormat(WorkerMessageLevel.Error, format, args);
        }

        /// <summary>
        /// Clear log from all messages
        /// </summary>
        public void Clear()
        {
            // Messages still points at this list, so it becomes empty rather than stale.
            _messages.Clear();
        }

        /// <summary>
        /// List of messages
        /// </summary>
        public IEnumerable<WorkerMessage> Messages { get; private set; }
        #endregion

        #region Private Methods
        private List<WorkerMessage> _messages;

        private void AddMessage(WorkerMessageLevel level, string text)
        {
            // Messages keep insertion order, and text is stored as given, null included.
            _messages.Add(new WorkerMessage(level, text));
        }

        private void AddMessageFormat(WorkerMessageLevel level, string format, params object[] args)
        {
            // Text is formatted with the user's current culture. A malformed format or too few
            // args throws FormatException, and then nothing is logged.
            AddMessage(level, string.Format(CultureInfo.CurrentCulture, format, args));
        }
        #endregion
    }
}
