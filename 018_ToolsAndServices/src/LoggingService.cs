using NLog;

namespace ToolsAndServices
{
    public enum LogLevels
    {
        Info = 0,
        Error,
        FatalError
    }

    public delegate void LogHandler(LogService.LogRecord message);
}
