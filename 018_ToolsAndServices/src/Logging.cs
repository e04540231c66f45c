/*
 * Wraps one static NLog logger that every other method writes through, so Init must run first.
 * Init(appName) creates a Logs folder under the application data path, adds a file target with a
 * rule for Trace and above, and then fetches the logger named after that target. The trace helpers
 * prefix messages with "AppAction|" or "UserAction|" and can add the calling method's name.
 */
using System;
using NLog.Targets;
using ToolsAndServices;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;

namespace ToolsAndServices
{
    public class Logging
    {
        public static NLog.Logger Log { get; private set; }

        public static void Init(NLog.Logger logger)
        {
                Log = logger;
        }

        public static void Init(string appName)
        {
            // The folder is <app data>\<appName>\Logs, and CreateDirectory also creates any
            // missing parent folders.
            var logDir = Path.Combine(FuncHelper.GetAppDataPath(), appName + "\\Logs");
            if (!Directory.Exists(logDir))
                Directory.CreateDirectory(logDir);

            // This logger is replaced at the end of the method and serves only until then.
            Log = NLog.LogManager.GetLogger(Path.Combine(FuncHelper.GetAppDataPath(), appName, "log.txt"));

            // Any configuration already loaded is kept, and the new rule is added to it.
            if (NLog.LogManager.Configuration == null)
                NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();

            // The file is archived when it grows past 512000 bytes or when a day passes, with at
            // most three archives kept. ConcurrentWrites with KeepFileOpen false lets several
            // processes append to the same file.
            var fileTarget =
                new NLog.Targets.FileTarget()
                    {
                        FileName = Path.Combine(logDir, "log.txt"),
                        Layout = "${longdate}|${level:uppercase=true}|${message} ${exception}",
                        Name = "ServiceLog",
                        ArchiveAboveSize = 1024*500,
                        ArchiveEvery = FileArchivePeriod.Day,
                        MaxArchiveFiles = 3,
                        ConcurrentWrites = true,
                        KeepFileOpen = false
                    };

            // The rule's name pattern is the target name, so it matches only a logger named
            // "ServiceLog"; that is why Log is fetched again by that name below.
            NLog.LogManager.Configuration.LoggingRules.Add(new NLog.Config.LoggingRule(fileTarget.Name, NLog.LogLevel.Trace, fileTarget));
            // Applies the new rule to loggers that already exist.
            NLog.LogManager.ReconfigExistingLoggers();

            Log = NLog.LogManager.GetLogger(fileTarget.Name);
        }

        public static void InfoVisible(string msg)
        {
            Log.Info(msg);
        }

        public static void InfoVisible(string msg, string data)
        {
            Log.Info(string.Format("{0} {1}", msg, data));
        }

        public static void Error(string msg)
        {
            Log.Error(msg);
        }

        public static void Error(Exception e)
        {
            Log.Error(e);
        }

        public static void ErrorVisible(string msg, string data)
        {
            Log.Error(string.Format("{0} {1}", msg, data));
        }

        public static void ErrorVisible(string msg)
        {
            ErrorVisible(msg, string.Empty);
        }

        public static void Fatal(string msg)
        {
            Log.Fatal(msg);
        }

        public static void TraceAppMethod(string data = null)
        {
            // Frame 1 is the caller of this method, so the caller's name leads the message. Called
            // from Save with "x", it logs "AppAction| Save | x"; with no data it logs "AppAction|
            // Save".
            var method = new StackFrame(1).GetMethod();
            var mess = method.Name + (data != null ? string.Format(" | {0}", data) : null);
            TraceApp(mess);
        }

        public static void TraceApp(string msg)
        {
            Log.Trace(string.Format("AppAction| {0}", msg));
        }

        public static void TraceUserMethod(string data = null)
        {
            var method = new StackFrame(1).GetMethod();
            var mess = method.Name + (data != null ? string.Format(" | {0}", data) : null);
            TraceUser(mess);
        }

        public static void TraceUser(string msg)
        {
            Log.Trace(string.Format("UserAction| {0}", msg));
        }

        public static void TraceUserVisible(string msg)
        {
            Log.Trace(string.Format("UserAction| {0}", msg));
        }
    }
}
