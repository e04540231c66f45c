/*
 * Serves as the shared base for terminal view models. It holds the connection, the signed-in user,
 * the menu lists and the data paths derived from the connection description, and leaves settings
 * writing and design mode to subclasses. Setting User installs or removes protection credentials
 * on the connection client. Password checks go through the Request wrappers, which raise
 * IsRequestCheckPasswordState while the overridable check runs. ActionTerminalLog writes user
 * actions per connection type to a rolling NLog file via an encrypt layout and can merge the
 * rolled files into one decrypted or still-encrypted export.
 */
using Melrevio.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.Archiver;
using Melrevio.Base;
using Telerik.Windows.Controls;
using Telerik.Windows.Zip;
using Telerik.Windows.Zip.Extensions;

namespace Arm4.View
{
    internal abstract class TerminalBase : ViewModelBase, ITerminal
    {
        private UserTerminal _user;
        public bool IsUserEnabled { get; protected set; } = true;
        public bool HasStateBar { get; protected set; } = false;

        /// <summary>
        /// Connection must be assigned before ActionTerminalLog is created, because its constructor
        /// reads Connection.Description to choose the log file and NLog target.
        /// </summary>
        protected TerminalBase(TermConnection connection)
        {
            Connection = connection;
            ActionTerminalLog = new ActionTerminalLog(this);
        }

        public TermConnection Connection { get; protected set; }
        public IConnection IConnection => Connection;
        public string ConfigFileName { get; protected set; }
        public virtual bool UseSettingGroups => false;
        public virtual string ActiveSettingGroupName => null;
        public List<DropDownItemViewModel> SettingGroups { get; protected set; }
        public List<DropDownItemViewModel> Commands { get; protected set; }
        public List<DropDownItemViewModel> Reports { get; protected set; }
        public List<DropDownItemViewModel> Modes { get; protected set; }

        /// <summary>
        /// Credentials are pushed only when both a connection and its client exist. Clearing the
        /// user removes the protect master. Setting one installs it only if the description's
        /// ProtectLevel is not None. The notifications fire in every case.
        /// </summary>
        public UserTerminal User
        {
            get { return _user; }
            set
            {
                _user = value;
                if (IConnection != null && Connection.Client != null)
                {
                    if (_user == null)
                        Connection.Client.RemoveProtectMaster();
                    else if (Connection.Description != null && Connection.Description.ProtectLevel != ModbusProtectLevel.None)
                        Connection.Client.InitProtectMaster(_user.Name, _user.Password, Connection.Description.ProtectLevel);
                }
                OnPropertyChanged("User");
                OnPropertyChanged("HasUser");
                OnPropertyChanged("UserName");
            }
        }
        public string UserName => User?.Name ?? string.Empty;
        public virtual bool HasUser => User != null;
        public bool HasReports => Reports != null && Reports.Any();

        /// <summary>
        /// Процесс авторизации пользователя
        /// </summary>
        /// <param name="authRes">Результат авторизации</param>
        /// <param name="login">Имя пользователя</param>
        /// <param name="password">Пароль</param>
        /// <param name="message">Сообщение после окончания авторизации</param>
        /// <returns>Авторизация прошла</returns>
        public virtual bool Authorization(AuthorizationResult authRes, string login, string password, out string message)
        {
            // The base version accepts any login and returns an empty message.
            message = string.Empty;
            return true;
        }

        public virtual bool CanChangePassword => false;
        public bool IsRequestCheckPasswordState { get; private set; }

        protected virtual bool CheckPassword(string message)
        {
            // The base versions of both checks accept without asking.
            return true;
        }
        protected virtual bool CheckRichDescPassword(string message, string desc, string descPass)
        {
            return true;
        }

        /// <summary>
        /// Запрос на авторизацию пользователя
        /// например, после автоматического обрыва связи
        /// </summary>
        public void ReAuthentication(Action<bool> afterAction)
        {
            Logging.TraceAppMethod(null);

            // A failed check logs the user out before afterAction runs, so the callback sees User
            // already null. afterAction receives the check result either way.
            var authorized = RequestCheckPassword(Resources.RequiredReAuthentication);
            if (!authorized)
                Logout();

            afterAction(authorized);
        }

        public bool RequestCheckPassword(string message)
        {
            // IsRequestCheckPasswordState is true only while CheckPassword runs. An exception from
            // the check leaves it set, because no finally resets it.
            IsRequestCheckPasswordState = true;

            var authorized = CheckPassword(message);

            IsRequestCheckPasswordState = false;
            return authorized;
        }

        public bool RequestCheckRichDescPassword(string message, string desc, string descPass)
        {
            IsRequestCheckPasswordState = true;

            var authorized = CheckRichDescPassword(message, desc, descPass);

            IsRequestCheckPasswordState = false;
            return authorized;
        }

        public virtual void Logout()
        {
            User = null;
        }

        public virtual int LoginTimeoutInSeconds => 10;

        public DateTime NextAllowedAuthorizationTime { get; set; } = DateTime.Now;

        public int FailedAutorizationCount { get; set; } = 0;

        public virtual bool CanReAuthorization => false;

        /// <summary>
        /// Runs LoadConfiguration and then LoadConfigurationBefore, in that order.
        /// </summary>
        public void LoadConfigurationCommand()
        {
            LoadConfiguration();
            LoadConfigurationBefore();
        }
        public virtual void LoadConfiguration()
        {
            // The base step only makes sure the per-connection data folder exists.
            string dataPath = GetDataPath();
            if (!Directory.Exists(dataPath))
                Directory.CreateDirectory(dataPath);
        }
        public virtual void LoadConfigurationBefore()
        {
        }

        #region Свойства подключения

        /// <summary>
        /// Each of these falls back to an empty string when there is no connection or no
        /// description.
        /// </summary>
        public string FullName => Connection?.Description?.FullName ?? string.Empty;
        public string Caption => Connection?.Description?.Caption ?? string.Empty;
        public string Address => Connection?.Description?.Address ?? string.Empty;

        #endregion Свойства подключения

        #region Методы подключения

        /// <summary>
        /// Отключиться
        /// </summary>
        public void Disconnect()
        {
            // Disposes the connection but keeps the Connection reference.
            IConnection?.Dispose();
        }

        #endregion Методы подключения

        /// <summary>
        /// Disposing the view model also disposes the connection, through OnUninitializing(true)
        /// after the base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            OnUninitializing(true);
        }

        /// <summary>
        /// Clears each menu item's Action before dropping the lists, so item objects still held
        /// elsewhere stop holding these delegates. Pass false to keep the connection open.
        /// </summary>
        public virtual void OnUninitializing(bool isConnectionDispose = true)
        {
            if (isConnectionDispose)
                IConnection?.Dispose();
            Reports?.ForEach(r => r.Action = null);
            SettingGroups?.ForEach(r => r.Action = null);
            Commands?.ForEach(r => r.Action = null);
            Commands = null;
            Reports = null;
            SettingGroups = null;
        }


        public string GetDataPath(string filename = "")
        {
            // Only Connection is null-checked, so Description is expected whenever Connection is
            // set. With no connection, the result is an empty string.
            return Connection?.Description.GetDataPath(filename) ?? string.Empty;
        }

        public string LoadedFilesArchiveFileName => "ReportArchive.zip";

        /// <summary>
        /// Zips the whole data folder into a temp folder and then copies the result in, because the
        /// archive's final path lies inside the folder being zipped. The old archive is deleted
        /// first, so it is not included and does not block File.Copy, which does not overwrite.
        /// Returns the archive path, or an empty string when the folder is missing or a step fails
        /// and the error is logged. The temp folder is removed in every case.
        /// </summary>
        public string GenerateLoadedFilesArchive()
        {
            string tempFolder = string.Empty;
            try
            {
                var dataPath = GetDataPath();
                if (Directory.Exists(dataPath))
                {
                    string pathArchive = GetDataPath(LoadedFilesArchiveFileName);
                    if (File.Exists(pathArchive))
                        File.Delete(pathArchive);

                    tempFolder = Utility.CreateTempFolder();
                    string tempArchive = Path.Combine(tempFolder, LoadedFilesArchiveFileName);
                    ZipFile.CreateFromDirectory(dataPath,tempArchive, CompressionLevel.Optimal, false);

                    File.Copy(tempArchive, pathArchive);

                    return pathArchive;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
            finally
            {
                Utility.DeleteRecursiveFolder(tempFolder, false);
            }
            return string.Empty;
        }

        public void DeleteLoadedFilesArchive()
        {
            string pathLoadedFilesArchive = GetDataPath(LoadedFilesArchiveFileName);
            // Does nothing when the path is blank (no connection) or the file is absent.
            if (!string.IsNullOrWhiteSpace(pathLoadedFilesArchive) && File.Exists(pathLoadedFilesArchive))
                File.Delete(pathLoadedFilesArchive);
        }

        public ActionTerminalLog ActionTerminalLog { get; set; }

        /// <summary>
        /// Необходимо ли при загрузке данных подгружать расчетные измерения
        /// </summary>
        public static bool IsPreloadCalcMeasuring { get; set; } = true;

        public bool HasConnectionProtect => Connection?.Description != null && Connection.Description.ProtectLevel != ModbusProtectLevel.None;
        public abstract void InitDesignMode();
        public abstract void SaveConfigFile();

        public abstract void WriteSettings(string fileName, int timeout);

        public abstract void WriteSettings();

        #region Запись уставок, программы

        public virtual bool WriteEnabled => false;

        #endregion Запись уставок, программы

        #region Контроль срабатывания команд управления

        public virtual bool WriteControlTestEnabled => false;

        #endregion Контроль срабатывания команд управления

        public TermDescription TermDescription => Connection?.Description;
    }

    /// <summary>
    /// Duplicates are found by ordinal, case-sensitive name comparison, and the first entry's
    /// MayNotBe flag is kept. AddRange adds names with MayNotBe set to false.
    /// </summary>
    internal class TerminalFiles
    {
        private List<TerminalFile> _files = new List<TerminalFile>();
        public IEnumerable<TerminalFile> Files => _files;

        public void Add(string fileName, bool mayNotBe = false)
        {
            if (!_files.Any(f => f.FileName.Equals(fileName)))
                _files.Add(new TerminalFile { FileName = fileName, MayNotBe = mayNotBe });
        }

        public void AddRange(IEnumerable<string> files)
        {
            foreach (var file in files)
            {
                Add(file);
            }
        }
    }

    internal class TerminalFile
    {
        public string FileName;
        public bool MayNotBe;
    }

    internal class ActionTerminalLog
    {
        private readonly TerminalBase _terminal;

        private readonly NLog.Logger _userLog;

        public string UserLogFileName { get; }

        public bool HasActionLog()
        {
            return File.Exists(UserLogFileName) && new FileInfo(UserLogFileName).Length > 0;
        }

        public ActionTerminalLog(TerminalBase terminal)
        {
            _terminal = terminal;
            // Without a description, no file name or logger is set up: Write does nothing and
            // HasActionLog returns false.
            if (terminal.Connection?.Description == null)
                return;
            UserLogFileName = GetUserLogFileName(terminal);

            // NLog holds one global file target and rule per connection type, keyed by name, so
            // later terminals of the same type reuse the first one's target and file. The file
            // rolls past 1 MB (1024 * 1024 bytes), keeps up to 99 archives and is reopened for
            // each write. Each line is the timestamp and message passed through the encrypt layout
            // renderer.
            if (NLog.LogManager.Configuration.FindTargetByName(terminal.Connection.Description.ConnTypeWithoutInvalidPathChar) == null)
            {
                var consoleTarget = new NLog.Targets.FileTarget
                {
                    FileName = UserLogFileName,
                    Layout = @"${encrypt: ${longdate} | ${message}}",
                    Name = terminal.Connection.Description.ConnTypeWithoutInvalidPathChar,
                    ArchiveAboveSize = 1024 * 1024,
                    MaxArchiveFiles = 99,
                    ConcurrentWrites = true,
                    KeepFileOpen = false
                };

                NLog.LogManager.Configuration.AddTarget(consoleTarget.Name, consoleTarget);
                NLog.LogManager.Configuration.LoggingRules.Add(new NLog.Config.LoggingRule(consoleTarget.Name, NLog.LogLevel.Trace, consoleTarget));
                NLog.LogManager.ReconfigExistingLoggers();
            }

            // The logger name equals the target name, so the rule added above routes it to that
            // file at Trace level and up.
            _userLog = NLog.LogManager.GetLogger(terminal.Connection.Description.ConnTypeWithoutInvalidPathChar);
        }

        public void Write(string action, string desc = null)
        {
            var user = _terminal.User?.Name;
            // The line is the user name, a bar and the action, with desc on a new line when given.
            // With no user the name part is empty, e.g. " | Login".
            _userLog?.Info($"{user} | {action}" + (!string.IsNullOrEmpty(desc) ? Environment.NewLine + desc : string.Empty));
        }

        // Записать все действия пользователя
        public void GenerateUserActionLog(string fileName)
        {
            // Decrypts the sorted files, archives first and the live file last, and joins them
            // into a temp file that is then moved to fileName. A file that fails to decode stops
            // the export with InfoException.
            var builder = new System.Text.StringBuilder();
            var allLogFiles = GetSortingAllLogFiles();

            foreach (string file in allLogFiles)
                builder.Append(DecodeFile(file));

            string tempPath = Path.GetTempFileName();

            File.WriteAllText(tempPath, builder.ToString());

            Utility.MoveTempFileWithCheckFreeSpace(tempPath, fileName);
        }

        public void GenerateEncryptedUserActionLog(string fileName)
        {
            // Does the same merge as GenerateUserActionLog but copies the lines still encrypted.
            var allLogFiles = GetSortingAllLogFiles();
            var builder = new System.Text.StringBuilder();

            foreach (string file in allLogFiles)
                builder.Append(File.ReadAllText(file));

            string tempPath = Path.GetTempFileName();
            File.WriteAllText(tempPath, builder.ToString());
            Utility.MoveTempFileWithCheckFreeSpace(tempPath, fileName);
        }

        public static string DecodeFile(string fileName)
        {
            string[] lines;
            string decryptData;
            try
            {
                // Each line is decrypted on its own and followed by a newline, so the file must
                // hold one encrypted record per line. Any read or decrypt error is logged and
                // rethrown as InfoException with the ErrorDecode text.
                lines = File.ReadAllLines(fileName);
                decryptData = lines.Aggregate(string.Empty, (current, s) => current + (AesEncryptor.DecryptData(s) + Environment.NewLine));
            }
            catch (Exception ex)
            {
                Logging.Error(Resources.ErrorDecode, ex);
                throw new InfoException(Resources.ErrorDecode);
            }
            return decryptData;
        }

        private string GetUserLogFileName(TerminalBase terminal)
        {
            try
            {
                // Opens or creates the file in isolated storage and reads its real path from a
                // private field. The stream is closed once the path is read.
                using (var isoFileStream = new IsolatedStorageFileStream($@"{terminal.Connection?.Description.ConnTypeWithoutInvalidPathChar}.txt", FileMode.OpenOrCreate))
                    return isoFileStream.GetType().GetField("m_FullPath", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(isoFileStream).ToString();
            }
            catch
            {
                // Used when isolated storage or the private m_FullPath field cannot be reached, in
                // which case the log goes to UserActionLog.txt in the connection data folder.
                return terminal.GetDataPath("UserActionLog.txt");
            }
        }

        private List<string> GetSortingArchiveUserLogFiles()
        {
            try
            {
                // Finds rolled files named like the log with an extra segment before the
                // extension, e.g. conn.*.txt for conn.txt, sorted oldest first by last write time.
                // Returns an empty list when the live log is missing or the folder cannot be read.
                if (string.IsNullOrWhiteSpace(UserLogFileName) || !File.Exists(UserLogFileName))
                    return new List<string>();

                var dirPath = Path.GetDirectoryName(UserLogFileName);
                var allLogFiles = Path.GetFileNameWithoutExtension(UserLogFileName) + ".*" + Path.GetExtension(UserLogFileName);
                return new DirectoryInfo(dirPath).GetFiles(allLogFiles).OrderBy(f => f.LastWriteTime).Select(f => Path.Combine(dirPath, f.Name)).ToList();
            }
            catch
            {
                return new List<string>();
            }
        }

        private List<string> GetSortingAllLogFiles()
        {
            var allLogFiles = GetSortingArchiveUserLogFiles().ToList();
            // Appending the live log last keeps the export in time order after the archives.
            if (File.Exists(UserLogFileName))
                allLogFiles.Add(UserLogFileName);
            return allLogFiles;
        }
    }

    internal class AuthorizationResult
    {
        /// <summary>
        /// Nullable, and it starts as false rather than null.
        /// </summary>
        public bool? Authorized { get; set; } = false;

        public bool ChangePassword { get; set; }

        public bool ForceChangePassword { get; set; }

        public short DayCount { get; set; }
        
        public AclBuffer AclBuffer { get; set; }
    }
}
