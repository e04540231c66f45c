/*
 * Provides static logging calls backed by one NLog file logger, and a singleton view model that
 * holds a UI-visible list of log entries. The static constructor creates Instance, adds a file
 * target and rule to the NLog configuration and fetches the logger. It runs before any member is
 * used, so every method can rely on Log and Instance. The "Visible" methods also queue a
 * LoggingEventViewModel onto Instance.Events through the WPF dispatcher. ErrorVisible raises
 * FlagVisibleError, which stays set until ResetError.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace Arm4.Model
{
  /// <summary>
  /// Класс логирования с просмотром в интерфейсе (вспомогательный автосоздается StaticServices)
  /// Логгер NLog для логирования
  /// </summary>
  internal class Logging : ViewModelBase
  {
    public static readonly NLog.Logger Log;

    #region Singletone&fields
    static Logging()
    {
      if (Instance == null)
      {
        Instance = new Logging {Events = new ObservableCollection<LoggingEventViewModel>()};
      }
      // An existing NLog configuration is kept, and the file rule is added to it rather than
      // replacing it.
      if (NLog.LogManager.Configuration == null)
      {
        NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
      }
      // The prefix is five characters from a new GUID's Base64 form with '/', '+' and '=' removed.
      // It differs on each start, so lines from separate runs sharing the file can be told apart.
      var prefix = Regex.Replace(Convert.ToBase64String(Guid.NewGuid().ToByteArray()), "[/+=]", "").Substring(0, 5);
      // The log is archived once it exceeds 1 MB, keeping up to 99 numbered archive files in
      // LogArchivesFolder.
      var fileTarget = new NLog.Targets.FileTarget
      {
        FileName = LogFileName,
        ArchiveFileName = Path.Combine(LogArchivesFolder, "log.{#}.txt"),
        Layout = $"{prefix}|" + "${longdate}|${level:uppercase=true}|${message} ${exception}",
        Name = "ArmLog",
        ArchiveAboveSize = 1048576, //1MB
        MaxArchiveFiles = 99,
        ConcurrentWrites = true, //флаг означает что файл может быть записан одномоментно несколькими потоками
        KeepFileOpen = false //флаг означает что файл лога держится постоянно открытым
      };
      // The rule's minimum level is Trace, so every level reaches the file.
      // ReconfigExistingLoggers applies the new rule to loggers that already exist.
      NLog.LogManager.Configuration.LoggingRules.Add(new NLog.Config.LoggingRule(fileTarget.Name, NLog.LogLevel.Trace, fileTarget));
      NLog.LogManager.ReconfigExistingLoggers();
      Log = NLog.LogManager.GetLogger(fileTarget.Name);
    }

    public static Logging Instance { get; set; }
    #endregion

    #region Properties

    /// <summary>
    /// Ошибки, ушедшие в окно событий
    /// </summary>
    public ObservableCollection<LoggingEventViewModel> Events { get; private set; }

    private bool _flagVisibleError;
    /// <summary>
    /// The setter is private, so only ErrorVisible and ResetError change it, and each change raises
    /// a property-change notification.
    /// </summary>
    public bool FlagVisibleError
    {
      get { return _flagVisibleError; }
      private set
      {
        _flagVisibleError = value;
        OnPropertyChanged("FlagVisibleError");
      }
    }

    public int EventsCounts { get { return Events.Count; } }

    public static string LogFileName
    {
      get { return Path.Combine(Utility.GetAppDataPath(), "log.txt"); }
    }

    public static string LogArchivesFolder
    {
      get { return Path.Combine(Utility.GetAppDataPath(), "LogArchives"); }
    }

    #endregion

    #region Методы логгирования

    #region Методы Log.Info
    public static void InfoVisible(string msg)
    {
      Log.Info(msg);
      AddMessage(msg);
    }

    public static void InfoVisible(string msg, string data)
    {
      // The data part goes only to the file. The UI entry shows msg alone.
      Log.Info($"{msg} {data}");
      AddMessage(msg);
    }
    #endregion

    #region Методы Log.Error
    public static void Error(string msg)
    {
      Log.Error(msg);
    }

    public static void Error(System.Exception e)
    {
      Log.Error(e);
    }

    public static void Error(string msg, System.Exception e)
    {
      // With a null exception the line is just msg followed by a space.
      Log.Error($"{msg} {e?.GetFullDataToString()}");
    }

    public static void Error(string msg, string data)
    {
      Log.Error($"{msg} {data}");
    }

    public static void ErrorVisible(string msg, string data)
    {
      Instance.FlagVisibleError = true;
      Log.Error($"{msg} {data}");
      AddMessage(msg, LoggingEventType.Error);
    }

    public static void ErrorVisible(string msg)
    {
      ErrorVisible(msg, string.Empty);
    }

    public static void ErrorVisible(string msg, System.Exception e)
    {
      ErrorVisible(msg, e.GetFullDataToString());
    }
    #endregion

    #region Методы Log.Fatal
    public static void Fatal(string msg)
    {
      Log.Fatal(msg);
    }
    #endregion

    #region Методы Log.Trace
    public static void TraceAppMethod(string data = null)
    {
      // Frame 1 is the method that called this one. For example, a call from Save with "id=5" logs
      // "AppAction| Save | id=5".
      var callingMethod = new System.Diagnostics.StackFrame(1).GetMethod();
      var msg = callingMethod.Name + (data != null ? $" | {data}" : string.Empty);
      TraceApp(msg);
    }

    public static void TraceApp(string msg)
    {
      Log.Trace("AppAction| " + msg);
    }

    public static void TraceUserMethod(string data = null)
    {
      var callingMethod = new System.Diagnostics.StackFrame(1).GetMethod();
      var msg = callingMethod.Name + (data != null ? $" | {data}" : string.Empty);
      TraceUser(msg);
    }

    public static void TraceUser(string msg)
    {
      Log.Trace("UserAction| " + msg);
    }

    public static void TraceUserVisible(string msg)
    {
      Log.Trace("UserAction| " + msg);
      AddMessage(msg, LoggingEventType.UserAction);
    }
    #endregion

    #region другие методы
    private static void AddMessage(string message,
      LoggingEventType type = LoggingEventType.None)
    {
      // Entries are added on the UI thread at ContextIdle priority. If there is no Application or
      // dispatcher, the message reaches only the file.
      Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
      {
        Instance.Events.Add(new LoggingEventViewModel(message, type));
      }), DispatcherPriority.ContextIdle);
    }

    public static void Clear()
    {
      // This runs on the caller's thread, unlike AddMessage, which queues its change onto the
      // dispatcher.
      Instance.Events.Clear();
    }

    public static void ResetError()
    {
      Instance.FlagVisibleError = false;
    }

    #endregion
    #endregion
  }

  /// <summary>
  /// Записи лога с просмотром в интерфейсе
  /// </summary>
  internal class LoggingEventViewModel : ViewModelBase
  {

    #region Properties

    public string Message { get; private set; }
    public string Date { get; private set; }
    private LoggingEventType _type;
    public bool IsError { get { return _type == LoggingEventType.Error; } }
    public bool IsUserAction { get { return _type == LoggingEventType.UserAction; } }

    #endregion

    #region Constructors

    public LoggingEventViewModel(string message, LoggingEventType type = LoggingEventType.None)
    {
      Message = message;
      // The constructor runs inside the dispatched action, so Date is when the UI thread added the
      // entry, not when the message was logged.
      Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      _type = type;
    }

    #endregion
  }

}
