/*
 * Declares the log severity levels and the signature for log record handlers.
 */
using NLog;

namespace ToolsAndServices
{
    public enum LogLevels
    {
        Info = 0,
        Error,
        FatalError,
        Exception
    }

    public delegate void LogHandler(LogService.LogRecord message);
}
