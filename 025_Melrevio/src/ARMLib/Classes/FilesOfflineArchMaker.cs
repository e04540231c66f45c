/*
 * Downloads a terminal's configuration files one at a time into its local directory, then zips
 * those local copies together with matching report files. Make builds a list that depends on the
 * configuration version and starts at index zero. Each queued download names this object as its
 * wait object, so Handle or HandleError calls LoadNextFile to queue the next file. Once the index
 * reaches the list length, MakeArc writes the archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Common.ZIP;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.ARMLib.Classes
{
    public class FilesOfflineArchMaker : IFileWaitObject
    {
        private readonly Terminal _term;
        private List<string> _filesForArchive;
        private readonly string _arcFileName;
        private readonly string _reportFileName;
        /// <summary>
        /// Position in _filesForArchive of the next file to queue. It is -1 before Make and after
        /// the last download, and LoadNextFile does nothing while it is negative.
        /// </summary>
        private int _index = -1;

        public FilesOfflineArchMaker(Terminal terminal, string arcFileName, string reportFileName)
        {
            _term = terminal;
            _arcFileName = arcFileName;
            _reportFileName = reportFileName;
        }

        public void Make()
        {
            _filesForArchive = new List<string>
                {_term.FullCzgName, _term.FullLzgName, _term.FullRegName, _term.FullShIniName, _term.FullXmlName};

            // The flex-logic file is added only when the config exists, uses flex logic and names
            // a file. Its path is prefixed with the terminal's first HDD entry.
            if (
                _term.Config91 != null &&
                (_term.Config91.UseFlexLogic && !string.IsNullOrEmpty(((CzgConfigBase)_term.Config91).Project.FlexLogicFileName))
                )
                _filesForArchive.Add(_term.HDD[0] + ((CzgConfigBase)_term.Config91).Project.FlexLogicFileName);

            CZGVersion ver = _term.Config.CzgVersion;
            if (ver >= "4.5.0.7")
            {
                _filesForArchive.Add(_term.FullLib61850Name);
                _filesForArchive.Add(_term.FullModelName);
                if (ver >= "4.5.0.9" && ver != "5.0.0.0" && ver != "5.0.0.1")
                {
                    _filesForArchive.Add(_term.FullRsxXmlName);
                    _filesForArchive.Add(_term.FullLzgXmlName);
                }
            }
            else
            {
                //список файлов уставок
                int activeIndex = _term.ShConfigFile.ActiveSettingIndex;
                // With active index 2 this is the CZG name without extension, plus "_2", plus the
                // CZG extension. Entries whose lowercased ConfName equals it are skipped, and the
                // rest are fetched from the C: root with the archive extension.
                var fileNameActiveInd = Path.GetFileNameWithoutExtension(_term.FullCzgName) + "_" + activeIndex + CZGLib.Features.CzgFileExtension;
                foreach (string f in _term.ShConfigFile.SettingSetList.Select(x => x.ConfName).Where(x => x.ToLower() != fileNameActiveInd))
                {
                    _filesForArchive.Add(@"C:\" + Path.ChangeExtension(f, CZGLib.Features.ArhFileExtension));
                }
            }

            _index = 0;
            LoadNextFile();
        }

        private void LoadNextFile()
        {
            if (_index < 0) return;

            // The index returns to -1 before archiving, so a late callback hits the guard above
            // and cannot start a second archive.
            if (_index == _filesForArchive.Count)
            {
                _index = -1;
                MakeArc();
            }
            else
            {
                // Queues a receive into the terminal directory under the same file name. The index
                // moves on only after queuing, and the next step waits for this object's Handle or
                // HandleError.
                _term.fileManager.AddTask(1, 0, FileOperationType.Recieve,
                                          _filesForArchive[_index],
                                          Path.Combine(_term.FullTerminalDir,
                                                       Path.GetFileName(_filesForArchive[_index])), this, null);
                _index++;
            }
        }

        private void MakeArc()
        {
            try
            {
                if (File.Exists(_arcFileName))
                    File.Delete(_arcFileName);

                // The special LZG entry is renamed to the plain LZG file name, so the archive step
                // looks for that file in the terminal directory instead.
                var lzgfile =
                    _filesForArchive.FirstOrDefault(f => f.Contains(CZGLib.Features.SpecLzgFileName));

                if (lzgfile != null)
                    _filesForArchive[_filesForArchive.IndexOf(lzgfile)] = @"C:\" + CZGLib.Features.LzgFileName;

                // Отчёт
                var reports =
                    Directory.EnumerateFiles(Path.GetDirectoryName(_reportFileName)).Where(
                        f => Path.GetFileName(f).StartsWith(Path.GetFileName(_reportFileName),
                                                                  StringComparison.CurrentCultureIgnoreCase)).ToArray();

                // Reports are the files in the report file's directory whose names start with its
                // name, ignoring case. Only local copies that exist are packed, so files that
                // failed to download are left out.
                using (var zp = new ZipPacker(_arcFileName, 0))
                {
                    zp.AddFiles(_filesForArchive.Select(f => Path.Combine(_term.FullTerminalDir, Path.GetFileName(f)))
                                                .Where(File.Exists)).AddFiles(reports).Zip();
                }

                // On Yes, Explorer opens with the archive selected, or opens just its folder if
                // the archive file is missing.
                if (Common.Common.ShowInfoYesNo(
                    Properties.Resources.FilesOfflineArchMaker_MakeArc_Completed + Environment.NewLine + _arcFileName
                    + Environment.NewLine + Common.Properties.Resources.OpenArchiveDirectoryQuestion) ==
                     DialogResult.Yes)
                    System.Diagnostics.Process.Start("explorer",
                                                     File.Exists(_arcFileName)
                                                         ? "/select, \"" + _arcFileName + "\""
                                                         : Path.GetDirectoryName(_arcFileName));
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Properties.Resources.FilesOfflineArchMaker_MakeArc_Err,
                            new[] { ex.Message });
            }
        }

        public void Handle(object filetask_)
        {
            LoadNextFile();
        }

        /// <summary>
        /// Errors advance the chain like a finished download; the failed file is skipped in the archive.
        /// </summary>
        public void HandleError(object filetask_)
        {
            LoadNextFile();
        }
    }
}
