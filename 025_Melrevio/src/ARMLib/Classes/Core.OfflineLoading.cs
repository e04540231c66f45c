/*
 * Builds offline terminals from data folders on disk and adds them to the shared Terminals list,
 * telling the two terminal kinds apart by the files each folder holds. Per-folder failures are
 * reported through OnMessage and the scan goes on, while a failure of the scan itself ends loading
 * early. The rest of this part of Core checks logged-in client addresses under a lock, releases
 * the cleanup timer, builds online terminals from connection data and decides which functions need
 * no licence.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib;
using Melrevio.Common;
using NLog;

namespace Melrevio.ARMLib.Classes
{
    /// <summary>
    /// Обеспечиает работу приложения
    /// </summary>
    public partial class Core : IDisposable
    {
        /// <summary>
        /// Загружает оффлайн терминалы
        /// </summary>
        /// <param name="folder">Папка с данными</param>
        /// <param name="loadSingleTerm">Загрузка одного терминала</param>
        /// <param name="showWorkingModeMessage">Отображает сообщение о запуске в оффлайн режиме</param>
        public void LoadOffline(string folder, bool loadSingleTerm = false, bool showWorkingModeMessage = true)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    // With loadSingleTerm the given folder is itself one terminal folder;
                    // otherwise each of its subfolders is tried as a terminal.
                    string[] termDirs = loadSingleTerm ? new[] { folder } : Directory.GetDirectories(folder);

                    foreach (string termDir in termDirs)
                    {
                        DirectoryInfo dir = new DirectoryInfo(termDir);
                        try
                        {
                            // A folder holding czg or archive files becomes a Terminal; otherwise
                            // the cf-file branch below may make a TerminalE1.
                            if (Directory.GetFiles(termDir, Features.AllCzgFilter).Any() ||
                                Directory.GetFiles(termDir, Features.AllArhFilter).Any())
                            {
                                // The folder name carries id, port type and port name joined by
                                // underscores; empty pieces are dropped, so "7__A" gives
                                // ["7","A"].
                                string[] vals = dir.Name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);

                                // Archive files are preferred over czg files as the configuration
                                // source.
                                string[] configFiles = Directory.GetFiles(termDir, Features.AllArhFilter);
                                if (configFiles.Length == 0)
                                    configFiles = Directory.GetFiles(termDir, Features.AllCzgFilter);

                                if (configFiles.Length == 0) continue;

                                string[] iniFiles = Directory.GetFiles(termDir, "*.ini");
                                // Only the first ini file found is read; with no ini, none of the
                                // name picking below happens.
                                XmlINIReader iniReader = iniFiles.Any()
                                                             ? new XmlINIReader(iniFiles[0], false)
                                                             : null;

                                // With several candidates, the ini's CzgFileName narrows them to
                                // the one with the same base name, but only when ArhFileName is
                                // empty.
                                if (configFiles.Length > 1)
                                {
                                    string tmp = string.Empty;
                                    var tmparr = configFiles;
                                    if (iniReader != null)
                                    {
                                        tmp = iniReader.ReadString("Project", "ArhFileName", "").Split(new[] { ';' })[0
                                        ];
                                        if (String.IsNullOrEmpty(tmp))
                                        {
                                            tmp = iniReader.ReadString("Project", "CzgFileName", "").Split(new[] { ';' })
                                                [0];
                                            configFiles =
                                                new[]
                                                    {
                                                        tmparr.FirstOrDefault(a => Path.GetFileNameWithoutExtension(a).Equals(Path.GetFileNameWithoutExtension(tmp)))
                                                    };
                                        }
                                    }
                                    // FirstOrDefault yields null when no candidate matches the ini
                                    // name, so the full list is restored and its first file is
                                    // used.
                                    if (configFiles[0] == null)
                                        configFiles = tmparr;
                                }

                                // Without the Lzg file the folder is logged to both the debug
                                // window and NLog and skipped, and no terminal is added.
                                string[] lzjFiles = Directory.GetFiles(termDir, Features.LzgFileName);
                                if (lzjFiles.Length == 0)
                                {
                                    DebugManager.AppendDebugMessageWithLevel(Resources.Core_LoadOffline_ErrorMissingFiles + termDir, DebugLevel.SystemMessage);
                                    Log.Error(Resources.Core_LoadOffline_ErrorMissingFiles + termDir);
                                    continue;
                                }
                                // Offline terminals have no connection, hence the null.
                                Terminal terminal = new Terminal(null, TerminalHostApp.ARM, SoftLanguage);
                                try
                                {
                                    // A folder named "12_X_A_B" gives id 12, port type from "X"
                                    // and port name "A_B"; a non-numeric first piece throws here.
                                    if (vals.Length > 0) terminal.TerminalInfo.TERM_ID_ = Convert.ToUInt16(Path.GetFileName(vals[0]));
                                    if (vals.Length > 1) terminal.TerminalInfo.SetPortTypeFromString(vals[1]);

                                    if (vals.Length > 2)
                                    {
                                        string portName = string.Empty;
                                        // Rejoins every piece after the second with underscores,
                                        // so port names that contain underscores survive the
                                        // split.
                                        Enumerable.Range(2, vals.Count() - 2).ToList().ForEach(x => portName += vals[x] + "_");
                                        if (!string.IsNullOrEmpty(portName))
                                            terminal.TerminalInfo.PORT_NAME = portName.Substring(0, portName.Length - 1);
                                    }
                                }
                                catch
                                {
                                    // A badly formed folder name does not drop the terminal; it is
                                    // marked as unformatted and keeps its full path so it can
                                    // still be found.
                                    terminal.TerminalInfo.TermFolderNotFormated = true;
                                    terminal.TerminalInfo.FolderName = termDir;
                                }
                                terminal.Buf = 0;
                                // By default the czg name is the config file's own name with the
                                // czg extension.
                                var czgFileName = Path.GetFileName(Path.ChangeExtension(configFiles[0], Features.CzgFileExtension));
                                // An archive configuration takes its name from the ini; a czg one keeps its own.
                                if (!configFiles[0].EndsWith(Features.CzgFileExtension, StringComparison.OrdinalIgnoreCase) && iniReader != null)
                                    czgFileName = Path.ChangeExtension(iniReader.ReadString("Project", "CzgFileName", "").Split(new[] { ';' })[0], Features.ArhFileExtension);
                                terminal.TerminalInfo.CZG_NAME_ = czgFileName;
                                terminal.ConfigFileName = Path.GetFileName(configFiles[0]);

                                // The handler is attached before the terminal joins Terminals, so
                                // it is in place for the config load that follows.
                                terminal.AfterLoadConfigHandler += terminalE3_AfterLoadConfigHandler;
                                Terminals.Add(terminal);
                                terminal.IsPreLoadCalcMeasuring = false;
                                terminal.WorkMode = TerminalWorkMode.Offline;
                            }
                            else if (Directory.GetFiles(termDir, "*.*cf").Any())
                            {
                                // The E1 terminal is described entirely by the first cf file: its
                                // base name gives both id and port name.
                                TerminalE1 terminal = new TerminalE1(null, TerminalHostApp.ARM, SoftLanguage);
                                string czgFileName = Directory.GetFiles(termDir, "*.*cf").First();
                                // A non-numeric file name throws before Add, so the catch below
                                // reports the folder and no E1 terminal is added.
                                terminal.TerminalInfo.TERM_ID_ = ushort.Parse(Path.GetFileNameWithoutExtension(czgFileName));
                                terminal.TerminalInfo.PORT_TYPE = 3;
                                terminal.TerminalInfo.PORT_NAME = Path.GetFileNameWithoutExtension(czgFileName);
                                terminal.TerminalInfo.CZG_NAME_ = Path.GetFileName(czgFileName);
                                terminal.AfterLoadConfigHandler += terminalE1_AfterLoadConfigHandlerE1;
                                Terminals.Add(terminal);
                                terminal.WorkMode = TerminalWorkMode.Offline;
                            }
                            // Lets the UI process messages between folders during a long scan.
                            Application.DoEvents();
                        }
                        catch (Exception ex)
                        {
                            // Errors are reported per folder and the loop moves on to the next
                            // one.
                            OnMessage(new MessageEventArgs(MessageType.Error, string.Format(Resources.Core_LoadOffline_Error, dir.Name), ex));
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Reached when the scan itself fails, such as listing subfolders; returning here
                // skips the offline-mode message.
                OnMessage(new MessageEventArgs(MessageType.Error, Resources.Core_LoadOffline_OtherError, e));
                return;
            }

            // The message is shown even when the folder does not exist or no terminal was loaded.
            if (showWorkingModeMessage)
                OnMessage(new MessageEventArgs(MessageType.Info, Melrevio.Common.Properties.Resources.Melrevio_ARM_WorkInOfflineMode, null));
        }

        /// <summary>
        /// Проверяет, входит ли адрес клиента в список подключённых адресов
        /// </summary>
        /// <param name="ip">ip клиента</param>
        public bool FindConnectAddresses(IPAddress ip)
        {
            // Addresses are compared by their string form while the list is locked against
            // concurrent changes.
            lock (_loginedAddresses)
                return _loginedAddresses.Any(ipAddr => ipAddr.ToString().Equals(ip.ToString()));
        }

        /// <summary>
        /// Clearing the timer field makes repeat calls skip the timer dispose; for the OPC driver
        /// host the semaphore event is set on each call, releasing anything waiting on it.
        /// </summary>
        public void Dispose()
        {
            if (_timerGarbageMethod != null)
            {
                _timerGarbageMethod.Dispose();
                _timerGarbageMethod = null;
            }
            if (HostApp == TerminalHostApp.OpcDriver)
            {
                SemEvent.Set();
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Resources.Core_terminalE3_AfterLoadConfigHandler_EventSet),
                                  DebugLevel.SystemMessage);
            }
        }

        /// <summary>
        /// Builds an online terminal from received data; the download list path keeps only the file
        /// name of the configured list and places it in the common folder.
        /// </summary>
        Terminal CreateTerminalFromData(TCPConnection connection, TerminalHostApp hostApp, TermInfo data)
        {
            Terminal terminalE3 = new Terminal(connection, hostApp, SoftLanguage)
            {
                ConfigUpdatePeriod = CoreVariable.ConfigUpdatesPeriod,
                TerminalInfo = data,
                WorkMode = TerminalWorkMode.Online,
                DownloadFileList = Path.Combine(Common.Common.GetCommonPath(), Path.GetFileName(CoreVariable.DownLoadFileList))
            };

            // The user-given terminal name is applied after construction so it overrides whatever
            // the data carries.
            LoadUserTerminalName(terminalE3);
            return terminalE3;
        }

        /// <summary>
        /// Unlike the Terminal builder, this sets no download list and loads no user name.
        /// </summary>
        TerminalE1 CreateTerminalE1FromData(TCPConnection connection, TerminalHostApp hostApp, TermInfo data)
        {
            TerminalE1 terminal = new TerminalE1(connection, hostApp, SoftLanguage)
            {
                ConfigUpdatePeriod = CoreVariable.ConfigUpdatesPeriod,
                TerminalInfo = data,
                WorkMode = TerminalWorkMode.Online,
            };
                                                    
            return terminal;
        }

        /// <summary>
        /// Returns true for the eight listed codes and false for every other code.
        /// </summary>
        private static bool CanWorkWithoutLicence(FunctionalityCode code)
        {
            switch (code)
            {
                case FunctionalityCode.ArchiveJurnalIntegrityControl:
                    return true;
                case FunctionalityCode.Diag2:
                    return true;
                case FunctionalityCode.Diag3:
                    return true;
                case FunctionalityCode.IncrementCalculatingMeasurments:
                    return true;
                case FunctionalityCode.MeasuringPotentialMaxTo4:
                    return true;
                case FunctionalityCode.DownLoadFile:
                    return true;
                case FunctionalityCode.UpLoadFile:
                    return true;
                case FunctionalityCode.CustomerTypeControl:
                    return true;
                default:
                    return false;
            }
        }

    }
}
