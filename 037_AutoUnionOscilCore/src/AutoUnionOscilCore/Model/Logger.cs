/*
 * Writes log entries to one text file through a queue. Each public Write method wraps its text in
 * a Param and adds it to an unbounded BlockingCollection, so callers do not wait for file IO. A
 * single background task, started in the constructor, takes entries in arrival order and appends
 * each as a timestamped line whose layout depends on its LogType. The loop ends when the
 * cancellation token fires or when adding is completed and the queue is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AutoUnionOscilCore.Model
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Shared by every caller of the Write methods and by the one consumer task; it has no
        /// bound, so Add does not block here.
        /// </summary>
        private readonly BlockingCollection<Param> _blockingCollection = new BlockingCollection<Param>();

        public Logger(string fileName, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException($"'{nameof(fileName)}' cannot be null or empty.", nameof(fileName));
            }

            // AttachedToParent ties this consumer to the enclosing task when the Logger is built
            // inside one, such as the producer loop, so that parent task does not complete while
            // the consumer runs.
            Task.Factory
                .StartNew(() =>
                    {
                        // When the token is cancelled, GetConsumingEnumerable throws
                        // OperationCanceledException, which ends the task; any entries still
                        // queued are not written.
                        foreach (var item in _blockingCollection.GetConsumingEnumerable(cancellationToken))
                        {
                            try
                            {
                            switch (item.Ltype)
                            {
                                case Param.LogType.Info:
                                    // Each entry begins with CRLF rather than ending with one, so
                                    // the file never ends with a trailing newline after an entry.
                                    File.AppendAllText(fileName, $"\r\n[{LogTimeStamp()}] {item.Message}");
                                    break;
                                case Param.LogType.Warning:
                                    File.AppendAllText(fileName, $"\r\n[{LogTimeStamp()}] * Предупреждение {item.Message} (Action {item.Action} on {item.Object})");
                                    break;
                                case Param.LogType.Error:
                                    File.AppendAllText(fileName, $"\r\n[{LogTimeStamp()}] *** Ошибка {item.Message} (Action {item.Action} on {item.Object})");
                                    break;
                                case Param.LogType.SimpleError:
                                    File.AppendAllText(fileName, $"\r\n[{LogTimeStamp()}] *** Ошибка {item.Message}");
                                    break;
                                default:
                                    File.AppendAllText(fileName, $"\r\n[{LogTimeStamp()}] {item.Message}");
                                    break;
                            }
                            }
                            catch (IOException)
                            {
                                // A failed write drops this entry only; later entries are still written.
                            }
                        }
                    },
                    cancellationToken,
                    TaskCreationOptions.AttachedToParent,
                    TaskScheduler.Default);
        }
        
        /// <summary>
        /// CompleteAdding lets the consuming foreach finish once the queued entries are drained.
        /// </summary>
        ~Logger()
        {
            _blockingCollection.CompleteAdding();
        }

        public void WriteInfo(IEnumerable<string> rows)
        {
            // Joins the rows with CRLF, for example ["a","b","c"] gives "a\r\nb\r\nc"; an empty
            // sequence makes Aggregate throw InvalidOperationException.
            var infoRow = rows.Aggregate((sentence, r) => sentence + "\r\n" + r);
            var info = new Param(Param.LogType.Info, infoRow);
            _blockingCollection.Add(info);
        }

        public void WriteLine(string msg)
        {
            var lapsus = new Param(Param.LogType.Info, msg);
            _blockingCollection.Add(lapsus);
        }

        public void WriteError(string errorMsg)
        {
            var error = new Param(Param.LogType.SimpleError, errorMsg);
            _blockingCollection.Add(error);
        }

        public void WriteError(string errorObject, string errorAction, string errorMsg)
        {
            var error = new Param(Param.LogType.Error, errorMsg, errorAction, errorObject);
            _blockingCollection.Add(error);
        }

        public void WriteWarning(string errorObject, string errorAction, string errorMsg)
        {
            var warning = new Param(Param.LogType.Warning, errorMsg, errorAction, errorObject);
            _blockingCollection.Add(warning);
        }

        internal string LogTimeStamp()
        {
            // Uses local time in the sortable form, for example 2000-01-31 13:05:09.
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>
    /// One queued log entry. Action and Object are set only by the four-argument constructor and
    /// appear only in the Warning and Error line formats.
    /// </summary>
    internal class Param
    {
        internal LogType Ltype { get; set; }
        internal string Message { get; set; }
        internal string Action { get; set; }
        internal string Object { get; set; }

        internal Param()
        {
            Ltype = LogType.Info;
            Message = "";
        }

        internal Param(LogType logType, string logMsg)
        {
            Ltype = logType;
            Message = logMsg;
        }

        internal Param(LogType logType, string logMsg, string logAction, string logObj)
        {
            Ltype = logType;
            Message = logMsg;
            Action = logAction;
            Object = logObj;
        }

        /// <summary>
        /// The consumer switch chooses the line format from this value; any value not listed falls
        /// to the plain Info format.
        /// </summary>
        internal enum LogType
        {
            Info = 0,
            Warning = 1,
            Error = 2,
            SimpleError = 3
        }
    }
}
