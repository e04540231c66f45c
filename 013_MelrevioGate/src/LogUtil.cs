/*
 * Builds the NLog configuration for the gateway and tidies the archive folder on a timer.
 * ReConfigureLogging creates a fresh configuration with one file target per fixed log name and per
 * line, plus a rich text box target when a main window exists. It then installs that
 * configuration, remembers the gate and starts the timer once. The timer callback groups the
 * archive folder's files matching Features.AllTxtFilter by the day they were last written and zips
 * each day into one file. It then deletes old text and zip archives and calls an optional
 * temp-file hook. ZipPackerFlag, shared with the zip completion handler, stops a pass from
 * starting while a zip is unfinished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Melrevio.CZGLib;
using Melrevio.Common.ZIP;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate
{
    internal class LogUtil
    {
        #region DeleteTempFilesDelegate

        /// <summary>
        /// An optional hook run at the end of each cleanup pass; when it is null, the call is
        /// skipped.
        /// </summary>
        public delegate void DeleteTempFilesDelegate();
        public static DeleteTempFilesDelegate DeleteTempFiles;

        #endregion DeleteTempFilesDelegate

        #region fields

        /// <summary>
        /// Set by ReConfigureLogging before the timer is first created, so the callback can read
        /// the archive folder path from it.
        /// </summary>
        private static Gate _gate;
        private static Timer _timer;
        /// <summary>
        /// True from the start of a zip until its EndProgress handler runs; while it is true, each
        /// timer pass returns at once.
        /// </summary>
        public static Boolean ZipPackerFlag = false;

        #endregion

        #region methods

        private static void AddTextBoxLoggerRule(LoggingConfiguration config, Gate gate)
        {
            var logConsoleTextBoxExchangeTarget = new NLogExtensions.Targets.RichTextBoxTarget
            {
                Name = "LogViewer",
                FormName = "MainForm",
                ControlName = "richTextBoxLog",
                AutoScroll = true,
                UseDefaultRowColoringRules = true,
                MaxLines = 1000,
                Layout = new SimpleLayout(@"${longdate}|${level:uppercase=true}|${message} ${exception}"),
            };
            config.AddTarget(logConsoleTextBoxExchangeTarget.Name, new AsyncTargetWrapper(logConsoleTextBoxExchangeTarget));
            // The rule starts at level Off, which enables nothing; only the levels listed in the
            // common LogLevel setting are switched on below.
            var consoleRule = new LoggingRule("*", LogLevel.FromString("Off"), logConsoleTextBoxExchangeTarget);
            // For example, "Info;;Error" splits into "Info", "" and "Error"; the empty entry is
            // dropped, and Info and Error are enabled. Entries of "Off" are skipped, so "Off"
            // alone leaves the window silent.
            var selectedLevels = gate.GateSettings.CommonSettingsObj.LogLevel.Value.Split(';').ToList().Where(s => !string.IsNullOrEmpty(s));
            if (selectedLevels.Count() > 0)
            {
                foreach (var level in selectedLevels)
                {
                    if (level != "Off")
                        consoleRule.EnableLoggingForLevel(LogLevel.FromString(level));
                }
            }
            config.LoggingRules.Add(consoleRule);
        }

        private static void AddLoggerRule(LoggingConfiguration config, string name, Gate gate, LineSettings settings = null)
        {
            // Each name gets its own file, log/<name>_Log.txt under the base path, kept open
            // between writes.
            var logViewerTarget = new FileTarget
            {
                FileName = Path.Combine(gate.GatePathSettings.BasePath, "log", name + "_Log.txt"),
                Name = name,
                KeepFileOpen = true,
                Layout = new SimpleLayout(@"${longdate}|${level:uppercase=true}|${message} ${exception}"),
            };
            if (gate.GateSettings != null)
            {
                CommonSettings settings1 = gate.GateSettings.CommonSettingsObj;
                // Rolled-over files go to the archive folder, named as the log file name plus a
                // two-digit sequence number plus the extension. The limit of 99 archives fits that
                // two-digit number.
                logViewerTarget.ArchiveFileName = Path.Combine(gate.GatePathSettings.ArcFolder, Path.GetFileNameWithoutExtension(logViewerTarget.FileName.ToString()) + "{##}" + Path.GetExtension(logViewerTarget.FileName.ToString().Trim('\'')));
                logViewerTarget.MaxArchiveFiles = 99;
                logViewerTarget.ArchiveNumbering = ArchiveNumberingMode.Sequence;
                logViewerTarget.ArchiveAboveSize = settings1.MaxSize.Value * 1024;
            }
            config.AddTarget(logViewerTarget.Name, new AsyncTargetWrapper(logViewerTarget));
            // The rule's logger pattern is the target name, so only a logger of exactly that name,
            // such as "gate" or "line3", writes to this file. Without line settings, every level
            // from Trace up is logged.
            var logViewRule = new LoggingRule(logViewerTarget.Name, LogLevel.Trace, logViewerTarget);
            
            if (settings != null)
            {
                // For a line, all levels are turned off first, and only those in the line's own
                // LogLevel list are enabled, with the same ';' parsing as the log window.
                logViewRule.SetLoggingLevels(LogLevel.Off, LogLevel.Off);
                var strings = settings.LogLevel.Value.Split(';');
                foreach (var itemString in strings)
                {
                    if (!string.IsNullOrEmpty(itemString))
                    {
                        if (itemString != "Off")
                            logViewRule.EnableLoggingForLevel(LogLevel.FromString(itemString));
                    }
                }
            }
            config.LoggingRules.Add(logViewRule);
        }

        public static void ReConfigureLogging(Gate gate)
        {
            var config = new LoggingConfiguration();
            AddLoggerRule(config, "writeTestLog", gate);
            AddLoggerRule(config, "gate", gate);
            if (gate.MainWindow != null)
                AddTextBoxLoggerRule(config, gate);
            

            if (gate.GateSettings != null && gate.GateSettings.LineSettingList != null)
            {
                foreach (var item in gate.GateSettings.LineSettingList)
                {
                    // A line with ID 3 gets a logger rule and a file both named "line3".
                    AddLoggerRule(config, "line"+item.ID.Value, gate, item);
                }
                
            }
            if (gate.DeviceConnections != null)
            {
                foreach (var deviceConnectionObj in gate.DeviceConnections)
                {
                    // Each connection gets the logger named by its lowercased line id; it reaches
                    // a file only if that name matches one of the rules above.
                    deviceConnectionObj.Log = LogManager.GetLogger(deviceConnectionObj.LineIdString.ToLower());
                }
            }
            
            // Assigning replaces any earlier configuration, so a repeat call applies changed
            // levels and sizes.
            LogManager.Configuration = config;
            _gate = gate;
            // The timer is created only once. Its first pass comes after 10 seconds, then one
            // every 600,000 ms (10 minutes); later calls only update _gate.
            if (_timer == null) _timer = new Timer(LogArchivingTaskBody, null, 10000, 600000);
        }

        public static void LogArchivingTaskBody(object sender)
        {
            try
            {
                if (ZipPackerFlag) return;
                // The key is the last-write date as yyyy_MM_dd, so all files last touched on one
                // day go into one zip named after that day.
                var groupResult = (from fileName in Directory.EnumerateFiles(_gate.GatePathSettings.ArcFolder, Features.AllTxtFilter)
                                   group fileName by File.GetLastWriteTime(fileName).ToString("yyyy_MM_dd") into g
                                   select new
                                   {
                                       g.Key,
                                       Count = g.Count(),
                                       Files = from f in g select f
                                   }).ToList();
                foreach (var group in groupResult)
                {
                    var zipFileName = Path.Combine(_gate.GatePathSettings.ArcFolder, group.Key + Features.ZipFileExtension);             
                    if (File.Exists(zipFileName))
                    {
                        var fInfo = new FileInfo(zipFileName);
                        // A day's zip over 1 GiB (1,073,741,824 bytes) is renamed with a _HH_mm_ss
                        // time suffix, so packing continues into a new zip with the original name.
                        if (fInfo.Length > 1024 * 1024 * 1024) //если >  1 Гб 
                        {
                            File.Move(zipFileName, Path.Combine(Path.GetDirectoryName(zipFileName), String.Format("{0}{1}.zip", Path.GetFileNameWithoutExtension(zipFileName), DateTime.Now.ToString("_HH_mm_ss"))));
                        }
                    }
                    if (group.Count > 0)
                    {
                        using (var zip = new ZipPacker(zipFileName, 0))
                        {
                            ZipPackerFlag = true;
                            zip.ParallelDeflateThreshold = -1;
                            zip.EndProgress = () =>
                                                  {
                                                      ZipPackerFlag = false;
                                                      foreach (var fileName in group.Files)
                                                      {
                                                          // Only files last written before midnight today are
                                                          // deleted, so a file still being written today stays
                                                          // for a later pass.
                                                          if (DateTime.Today > File.GetLastWriteTime(fileName))
                                                              try { File.Delete(fileName); }
                                                              catch (Exception ex) { Gate.Log.Error(ex.Message);}
                                                      }
                                                  };
                            zip.AddFiles(group.Files).Zip();
                        }
                    }
                }
                DeleteUnnecessaryAllFiles();
            }
            catch (Win32Exception)
            {
                // A Win32Exception is logged as the archiver being missing, and the timer is
                // disposed, which ends all later passes; other exceptions are only logged, and the
                // timer keeps running.
                Gate.Log.Error(Resources.LogUtil_LogArchivingTaskBody_Программа_архивации_не_найдена_);
                _timer.Dispose();
            }
            catch (Exception ex)
            {
                Gate.Log.Error(ex.Message);
            }
        }

        private static void DeleteUnnecessaryAllFiles()
        {
            DeleteUnnecessaryTxtFiles();
            try
            {
                IEnumerable<string> files;
                files = Directory.EnumerateFiles(_gate.GatePathSettings.ArcFolder, Features.AllZipFilter);
                DateTime dtime = DateTime.UtcNow;
                foreach (var f in files)
                {
                    // Zips created more than 30 days ago, by UTC, are deleted; a zip from 31 days
                    // ago goes, one from 29 days ago stays.
                    if ((dtime - File.GetCreationTimeUtc(f)).TotalDays > 30) File.Delete(f); //больше 1 месяца
                }
                
                if (DeleteTempFiles != null) DeleteTempFiles();
            }
            catch (Exception ex)
            {
                Gate.Log.Error(ex.Message);
            }
        }

        private static void DeleteUnnecessaryTxtFiles()
        {
            try
            {
                var files = Directory.EnumerateFiles(_gate.GatePathSettings.ArcFolder, Features.AllTxtFilter);
                var nowDate = DateTime.Today;
                foreach (var fileName in files)
                {
                    // DateTime.Today is local midnight, so every matching file last written on an
                    // earlier day is removed.
                    if (nowDate > File.GetLastWriteTime(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                Gate.Log.Error(ex.Message);
            }
            
        }
        
        #endregion
    }
}
