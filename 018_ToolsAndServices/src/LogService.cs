/*
 * Central logging entry point: each record goes to the console, into a capped in-memory list, to
 * the file logger in Logging according to its level, and to the OnLog callback. Init must run
 * before Info, Error or Exception records are logged, since those are forwarded to Logging, whose
 * logger exists only after its own Init. The in-memory list can be read back in numbered pages
 * through GetLogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ToolsAndServices
{
    public class LogService
    {
        private const int MaxLogRecordCount = 5000;          // максимальное количество записей в логах
        private const int MaxLogsInPacket = 50;              // максимальное количество записей в пакете

        public static LogHandler OnLog { get; set; }

        private static List<LogRecord> Logs = new List<LogRecord>();

        public static void Init(string appName)
        {
            // Logging.Init adds a file rule every time it runs, so it is called only while no
            // logger exists.
            if (Logging.Log == null)
                Logging.Init(appName);
        }

        public static void Log(string mess, LogLevels level)
        {
            var record = new LogRecord(DateTime.Now, mess, level);
            Console.WriteLine(DateTime.Now + " | " + record);

            lock (Logs)
            {
                // Holds at most 5000 records: adding the 5001st drops the oldest.
                Logs.Add(record);
                if (Logs.Count > MaxLogRecordCount)
                    Logs.RemoveAt(0);
            }

            // Only Info, Error and Exception records reach the file log; other levels stay in
            // memory and on the console.
            switch (level)
            {
                case LogLevels.Info:
                    Logging.InfoVisible(mess); break;
                case LogLevels.Error:
                case LogLevels.Exception:
                    Logging.Error(mess); break;
            }

            // The callback runs on the caller's thread after the lock is released.
            if(OnLog != null)
                OnLog(record);
        }

        #region AddLog

        public static void LogError(string message, Exception e)
        {
            // The text is the message, then the exception message and stack trace, joined by ": "
            // and " : ".
            LogError(string.Format(Thread.CurrentThread.CurrentCulture, "{0}: {1}", message, GetMessage(e)));
        }

        private static string GetMessage(Exception e)
        {
            return string.Format(Thread.CurrentThread.CurrentCulture, "{0} : {1}", e.Message, e.StackTrace);
        }

        public static void LogError(Exception e)
        {
            LogError(GetMessage(e));
        }

        public static void LogInfo(string s)
        {
            Log(s, LogLevels.Info);
        }

        public static void LogError(string s)
        {
            Log(s, LogLevels.Error);
        }

        #endregion

        public static void ClearLogs()
        {
            Logs.Clear();
        }

        public static List<string> GetLogs(int firstRecNum, int cnt)
        {
            List<String> res = null;
            // A cnt of zero or less falls back to 50.
            if (cnt <= 0)
                cnt = MaxLogsInPacket;

            int cnt0;
            lock (Logs)
            {
                cnt0 = Logs.Count;
                // The start is clamped to the list size and the length to what remains. With 120
                // records, GetLogs(100, 0) returns records labelled "#100" to "#119", and
                // GetLogs(150, 10) returns an empty list. Numbers are positions in the current
                // list, so once old records are dropped at the cap, the same number points to a
                // later record.
                res =
                       Logs.GetRange(Math.Min(firstRecNum, cnt0), Math.Max(0, Math.Min(cnt0 - firstRecNum, cnt)))
                   .Select(
                       x => string.Format(Thread.CurrentThread.CurrentUICulture, "#{0}|{1}|{2}|{3}", firstRecNum++, x.LogLevel,              x.Time, x.Message))
                   .ToList();
            }
            return res;
        }

        #region вложенный тип LogRecord
        public class LogRecord
        {
            public LogLevels LogLevel;
            public DateTime Time;
            public string Message;

            public override string ToString()
            {
                return LogLevel + " | " + Message;
            }

            public LogRecord(DateTime dt, string mess, LogLevels level)
            {
                Time = dt;
                Message = mess;
                LogLevel = level;
            }
        }

        #endregion
    }
}
