/*
 * Lists the oscillogram files stored on a connected device and lets the user open, save, convert
 * and protect them. UpdateOscList reads the device's archive directory through
 * Term.Connection.Client and builds one OscListItemViewModel per archive, pairing it with an
 * optional .mcf companion. It marks protection from a state block read out of device memory and,
 * when the client configuration asks for it, adds cfg/dat files from a flash-card folder. Each
 * item derives its remote cfg, dat and hdr paths from its archive name and the owner's V07 flag.
 * Open, Save, Convert and CreateTxtMcfReport act on the selected items and rely on UpdateOscList
 * having set Term first.
 */
using Melrevio.CZGLib.CZGFileIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Text;
using System.Reflection;
using Arm4.Model;
using Arm4.View.Classes;
using Cfg.IO;
using Cfg.Modbus;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.Archiver;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.ConvertToComtrade;
using System.Globalization;
using FileInfo = Cfg.Modbus.FileInfo;

namespace Arm4.View
{

    class OscListViewModelBase : PageViewModelBase
    {
        /// <summary>
        /// Localized messages filled from Resources when the instance is constructed, in a fixed
        /// order of twenty-two entries.
        /// </summary>
        public string[] OscillCodesError = {
                                        Resources.OscError1, Resources.OscError2, Resources.OscError3, Resources.OscError4, Resources.OscError5,
                                        Resources.OscError6, Resources.OscError7, Resources.OscError8, Resources.OscError9, Resources.OscError10,
                                        Resources.OscError11, Resources.OscError12, Resources.OscError13, Resources.OscError14, Resources.OscError15,
                                        Resources.OscError16, Resources.OscError17, Resources.OscError18, Resources.OscError19, Resources.OscError20,
                                        Resources.OscError21, Resources.OscError22
                                    };
        /// <summary>
        /// Device-side folder that is scanned for archives. The first item constructor strips
        /// exactly this many characters from each file path, so the paths it receives must start
        /// with this prefix.
        /// </summary>
        public const string OscPath = @"C:\Oscill\";
        public const string OscTwflDir = @"Oscillograms\";
        /// <summary>
        /// Root of the flash-card folders for the extra cfg/dat files. UpdateOscList takes it from
        /// term.FlashCardTwflPath, or from Features.DefaultDisc when that value is empty or ".\\".
        /// </summary>
        public string OscTWFLDir { get; set; }
        public const string OscillPath = @"Oscill\";
        /// <summary>
        /// The cfg and dat subfolder names are inserted under OscPath only when V07 is true;
        /// otherwise the files are looked up directly in OscPath.
        /// </summary>
        public const string CfgFile = @"cfg\";
        public const string DatFile = @"dat\";
        public const string CorruptedOscTwflDir = @"Corrupted\";
        public ObservableCollection<OscListItemViewModel> Oscills { get; } = new ObservableCollection<OscListItemViewModel>();
        public int Count => Oscills.Count;
        /// <summary>
        /// Set only at the end of UpdateOscList, so it reflects the last completed scan rather than
        /// later additions.
        /// </summary>
        public bool NoOscills { get; private set; }
        /// <summary>
        /// Protected setter so derived pages can override it. UpdateOscList clears it again if
        /// reading the state block from device memory fails.
        /// </summary>
        public bool ProtectionEnabled { get; protected set; }
        public T200 Term { get; private set; }
        public bool V07 { get; private set; }
        public OscListViewModelBase()
        {
        }

        /// <summary>
        /// Public backing store; writing it directly skips the AllCount change notification.
        /// </summary>
        public int _allCount { get; set; }
        public int AllCount
        {
            get { return _allCount; }
            set
            {
                _allCount = value;
                OnPropertyChanged("AllCount");
            }
        }

        public bool _hasProgress { get; set; }
        public bool HasProgress
        {
            get { return _hasProgress; }
            set
            {
                _hasProgress = value;
                OnPropertyChanged("HasProgress");
            }
        }

        /// <summary>
        /// Rebuilds the list from the device, so it must run before any other member uses Term.
        /// Archive entries come first, in name order. Flash-card cfg/dat entries follow, then
        /// entries from the Corrupted subfolder.
        /// </summary>
        public void UpdateOscList(T200 term, bool isLoadProtectFlag = true)
        {
            Term = term;
            ProtectionEnabled = term.Config.CzgVersion >= (CZGVersion)"4.5.0.2" & isLoadProtectFlag;
            V07 = term.Config.CzgVersion >= (CZGVersion)"4.5.0.7";
            OnPropertyChanged("ProtectionEnabled");
            // Dispatcher.Invoke runs the change synchronously on the application's UI thread,
            // where the bound collection is observed. Every later Add goes through the dispatcher
            // for the same reason.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => Oscills.Clear()));
            Oscills.CollectionChanged += Oscills_CollectionChanged;
            var oscState = term.MemoryMap.OscState;

            // When the listing returns null, nothing is added, and the method still reports
            // NoOscills as true and turns the progress off.
            var list = term.Connection.Client.GetFilesList(OscPath);
            if (list != null)
            {
                list = list.OrderBy(o => o).ToList();
                // Counts every file in the folder, including .mcf and other non-archive files, not
                // just the entries that will be shown.
                AllCount = list.Count;
                HasProgress = AllCount != 0;
                var states = new List<int>();
                if (ProtectionEnabled)
                {
                    if (term.Connection.ReadMemoryIntoBlock(oscState))
                    {
                        // Block layout as read here: a UInt16 count at offset 0, followed by count
                        // UInt16 slot numbers at offsets 2, 4, and so on. A count of 3 therefore
                        // reads offsets 2, 4 and 6.
                        ushort count = BitConverter.ToUInt16(oscState.Data, 0);
                        for (int i = 1; i <= count; i++)
                            states.Add(BitConverter.ToUInt16(oscState.Data, i * 2));
                    }
                    else
                        ProtectionEnabled = false;
                }
                // A substring test, so any name containing ".a" anywhere is taken as an archive,
                // not only names whose extension starts with it.
                foreach (string file in list.Where(f => f.Contains(".a")))
                {
                    string filenameMcf;
                    var fileInfo = term.Connection.Client.GetFileInfo(OscPath + file);
                    if (fileInfo == null)
                        continue;
                    var extension = Path.GetExtension(file);
                    // The companion name comes from the extension. For "osc.a05", ".a05" becomes
                    // ".o05" and then "_o05", giving "osc_o05.mcf" in lower case. The
                    // null-conditional yields just "osc.mcf" when there is no extension.
                    filenameMcf = (Path.GetFileNameWithoutExtension(file) + extension?.Replace('a', 'o').Replace('.', '_') + ".mcf").ToLower(CultureInfo.CurrentCulture);
                    // Matched against the same directory listing, case-insensitively, so no extra
                    // device call is needed.
                    var existOmp = list.FirstOrDefault(f => f.Equals(filenameMcf, StringComparison.OrdinalIgnoreCase)) != null;
                    var item = new OscListItemViewModel(this, fileInfo, existOmp, existOmp ? filenameMcf : string.Empty);
                    if (ProtectionEnabled)
                    {
                        int state = item.GetStateOffset();
                        // A name whose digits don't parse gives -1 and is always treated as
                        // protected. Otherwise the slot number must appear in the list read from
                        // device memory.
                        item.Protected = state == -1 || states.Contains(state);
                    }
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => Oscills.Add(item)));
                }

                // читаем осциллограммы ПАРН и СЗПА
                if (term.Config.Client.IsWaveFaultOrRAS)
                {
                    term.ReadTwflBuffer();
                    OscTWFLDir = !string.IsNullOrEmpty(term.FlashCardTwflPath) && term.FlashCardTwflPath != ".\\" ?
                         term.FlashCardTwflPath : Features.DefaultDisc;
                    var corruptedOscDir = Path.Combine(OscTWFLDir, CorruptedOscTwflDir);
                    var oscDir = Path.Combine(OscTWFLDir, OscTwflDir);
                    var twflOscListNames = term.Connection.Client.GetFilesList(oscDir);
                    // Only cfg and dat files are kept, grouped by extension. A null listing leaves
                    // the list null, and the loop below is then skipped.
                    var twflOscList = twflOscListNames?
                        .Where(x => Path.GetExtension(x).In(Features.CfgFileExtension, Features.DatFileExtension))
                        .OrderBy(o => Path.GetExtension(o))
                        .ToList();
                    var twflCorruptedOscListNames = term.Connection.Client.GetFilesList(corruptedOscDir);
                    // Unlike the main folder, the Corrupted folder is not filtered by extension.
                    var twflCorruptedOscList = twflCorruptedOscListNames?.OrderBy(o => o).ToList();
                    if (twflOscList != null)
                        foreach (var osc in twflOscList)
                        {
                            // The full path is rebuilt from the folder and the listed name,
                            // because the second constructor keeps only the file name part.
                            var fileAttrs = term.Connection.Client.GetFileInfo(Path.Combine(oscDir, osc));
                            if (fileAttrs == null)
                                continue;
                            // The constructor used here takes the plain file name from the path,
                            // not the part after OscPath. A null fileAttrs is skipped here,
                            // as in the archive loop.
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => Oscills.Add(new OscListItemViewModel(this, fileAttrs, false)
                            {
                                IsTwflOsc = true,
                                IsCorruptedTwflOsc = false,
                                Protected = false
                            })));
                        }

                    twflCorruptedOscList?.Each(osc =>
                    {
                        var fileAttrs = term.Connection.Client.GetFileInfo(Path.Combine(corruptedOscDir, osc));
                        if (fileAttrs == null)
                            return;
                        // Corrupted entries are flagged so that OpenOscill refuses them with a
                        // message instead of downloading them.
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => Oscills.Add(new OscListItemViewModel(this, fileAttrs, false)
                        {
                            IsTwflOsc = true,
                            IsCorruptedTwflOsc = true,
                            Protected = false
                        })));
                    });
                }
            }
            NoOscills = Oscills.Count == 0;
            HasProgress = false;
            // Raised after the scan so that bindings pick up the final values; Count is also
            // raised by the collection handler on each change.
            this.OnPropertyChanged(() => NoOscills);
            this.OnPropertyChanged(() => Count);
        }
        /// <summary>
        /// Keeps the bound Count in step with every Add and Clear made on the collection.
        /// </summary>
        void Oscills_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged(() => Count);
        }
        /// <summary>
        /// Downloads the selected oscillogram into the terminal's local Oscill data folder and
        /// launches the configured external viewer on it. The checks on the viewer setting and on
        /// the file come before any download, so a bad setting costs no transfer.
        /// </summary>
        public void OpenOscill(OscListItemViewModel osc, bool comtrade = false)
        {
            if (string.IsNullOrEmpty(BaseUserSettings.Instance.OscViewer))
            {
                Message.Error(Resources.SetOscillViewerInSettings);
                return;
            }

            if (!File.Exists(BaseUserSettings.Instance.OscViewer))
            {
                Message.Error(string.Format(Resources.ErrorNotFoundOscillViewer0, BaseUserSettings.Instance.OscViewer));
                return;
            }

            if (osc.IsCorruptedTwflOsc)
            {
                Message.Info(
                    string.Format(Resources.TerminalDocumentsView_ErrorOpeningFile, osc.AFileName));
                return;
            }

            // Term.GetDataPath supplies the local destination, which is created on demand so that
            // LoadFile has a folder to write into.
            var dir = Term.GetDataPath("Oscill");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            string fileName = null;
            // A fresh, uniquely named temp folder, used only to check the archive contents. The
            // finally block deletes it whether or not the viewer starts.
            string tempDir = Path.GetTempPath() + Guid.NewGuid();
            try
            {
                if (comtrade)
                {
                    fileName = Path.Combine(dir, osc.CfgFileName);
                    // Читать из памяти.
                    if (!ProgressView.LoadFile(Term.Connection, osc.CfgPath, fileName, false, true))
                        return;
                    // For flash-card entries, a failed dat or hdr download is tolerated and the
                    // viewer still opens the cfg. For archive entries, the first failed download
                    // stops the method.
                    if (!ProgressView.LoadFile(Term.Connection, osc.DatPath, fileName.Replace(Features.CfgFileExtension, Features.DatFileExtension), false, true) && !osc.IsTwflOsc)
                        return;
                    if (!ProgressView.LoadFile(Term.Connection, osc.HdrPath, fileName.Replace(Features.CfgFileExtension, Features.HdrFileExtension), false, true) && !osc.IsTwflOsc)
                        return;
                    // Экстеншн .inf на диске должен быть для того, чтобы можно было смотреть осциллу, не затрагивая списка, полученного из памяти.
                    File.Create(Path.ChangeExtension(fileName, Features.InfFileExtension)).Dispose();
                }
                else
                {
                    // Читать из памяти.
                    fileName = Path.Combine(dir, osc.AFileName);
                    if (!ProgressView.LoadFile(Term.Connection, osc.APath, fileName, false, true))
                        return;
                    // Unpacking only validates the archive: it must contain exactly one file whose
                    // extension includes ".o", or an InfoException is thrown and shown as a plain
                    // message.
                    var unpacked = ArhFile.UnPack(fileName, tempDir, ArhPasswordType.IORN1);
                    if (unpacked.Select(f => Path.GetExtension(f)).Count(ext => ext.Contains(".o")) != 1)
                        throw new InfoException(string.Format(Resources.InCorrectOscillFileInArh, osc.AFileName));
                }
                // The viewer receives the downloaded archive or cfg path in the data folder, not
                // the copies unpacked into the temp folder.
                StartOscViewer(fileName);
            }
            catch (InfoException ex)
            {
                Message.Error(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure is passed to Message.Error as the exception itself, unlike
                // InfoException, whose text alone is shown.
                Message.Error(ex);
            }
            finally
            {
                Utility.DeleteRecursiveFolder(tempDir, true);
            }
        }

        /// <summary>
        /// Static, so callers outside the list can launch the viewer too. Throws InfoException when
        /// the viewer can't be found, which OpenOscill turns into an error message.
        /// </summary>
        public static void StartOscViewer(string filename)
        {
            if (!File.Exists(BaseUserSettings.Instance.OscViewer) &&
                !File.Exists(Path.Combine(Assembly.GetExecutingAssembly().Location, BaseUserSettings.Instance.OscViewer)))
            {
                throw new InfoException(Resources.WaveformViewerNotFound);
            }
            // Both the executable and its argument are wrapped in double quotes, so paths
            // containing spaces reach the viewer as single arguments.
            var pi = new ProcessStartInfo
            {
                FileName = $@"""{BaseUserSettings.Instance.OscViewer}""",
                Arguments = $@"""{filename}"""
            };
            Process.Start(pi);
        }

        public void Open(bool comtrade = false)
        {
            // Only the first selected item, in list order, is opened even when several are
            // selected.
            var oscills = Oscills.Where(o => o.IsSelected).ToList();
            if (oscills.Count == 0)
            {
                Message.Info(Resources.SelectOscillToViewer);
                return;
            }

            OpenOscill(oscills.First(), comtrade);
        }

        /// <summary>
        /// Copies the selected files from the device to a folder chosen by the user. In COMTRADE
        /// mode each item brings its cfg, dat and hdr files plus an empty .inf marker.
        /// </summary>
        public void Save(bool comtrade = false)
        {
            var oscills = Oscills.Where(o => o.IsSelected).ToList();
            if (oscills.Count == 0)
            {
                Message.Info(Resources.SelectOsctillToSaveSelectCtrl);
                return;
            }

            string initialDir = string.Empty;
            List<OscListItemViewModel> oscillsWithHeadTail;

            oscillsWithHeadTail = new List<OscListItemViewModel>();
            oscillsWithHeadTail.AddRange(oscills);
            // For flash-card cfg/dat entries, the partner file with the same base name but a
            // different full name is added too, so that a cfg is saved with its dat. Items that
            // were already queued are not added twice.
            oscills.Each(file =>
            {
                var fileName = file.AFileName;
                if (file.IsTwflOsc && Path.GetExtension(fileName).In(Features.CfgFileExtension, Features.DatFileExtension))
                {
                    var o = Oscills.FirstOrDefault(x => Path.GetFileNameWithoutExtension(x.AFileName)
                    .Equals(Path.GetFileNameWithoutExtension(fileName)) && !x.AFileName.Equals(fileName));
                    if (!oscillsWithHeadTail.Contains(o))
                        oscillsWithHeadTail.Add(o);
                }
            });

            OscListItemViewModel osc;
            // One file shows a normal save dialog named after it. Only the chosen folder is kept,
            // so a name typed by the user is ignored and the file keeps its own name.
            if (oscillsWithHeadTail.Count == 1)
            {
                osc = oscillsWithHeadTail.FirstOrDefault();
                if (osc == null)
                    return;
                var fileName = comtrade ? osc.CfgFileName : osc.AFileName;
                var ext = Path.GetExtension(fileName);
                using (var dlg = new System.Windows.Forms.SaveFileDialog
                {
                    FileName = Path.GetFileName(fileName),
                    Filter = Resources.Oscillograms + @" (*.*)| *.*",
                    DefaultExt = ext
                })
                {
                    dlg.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if (DialogService.ShowDialog(dlg) != System.Windows.Forms.DialogResult.OK)
                        return;
                    initialDir = Path.GetDirectoryName(dlg.FileName);
                }
            }
            else
            {
                // For several files, the dummy "Folder Selection" name with name validation and
                // the existence check turned off lets the save dialog act as a folder picker. Only
                // the directory part of the result is used.
                using (var dlg = new System.Windows.Forms.SaveFileDialog
                {
                    FileName = @"Folder Selection",
                    ValidateNames = false,
                    CheckFileExists = false,
                    CheckPathExists = true
                })
                {
                    dlg.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if (DialogService.ShowDialog(dlg) != System.Windows.Forms.DialogResult.OK)
                        return;
                    initialDir = Path.GetDirectoryName(dlg.FileName);
                }
            }

            foreach (var file in oscillsWithHeadTail)
            {
                // A null entry, such as a partner that was not found, ends the whole loop, and the
                // files after it are not saved.
                if (file == null)
                    return;

                // The COMTRADE destination uses CfgFileName, so for "osc.a05" the local names
                // become "osc_o05" with the cfg, dat and hdr extensions.
                var dstAFilePath = comtrade ?
                    Path.Combine(initialDir, file.CfgFileName) :
                    Path.Combine(initialDir, Path.GetFileName(file.AFileName));

                if (comtrade)
                {
                    // Each failed download deletes its own partial file and stops the method.
                    // Files already saved in earlier iterations remain on disk.
                    if (!ProgressView.LoadFile(Term.Connection, file.CfgPath, dstAFilePath, false, true))
                    {
                        if (File.Exists(dstAFilePath))
                            File.Delete(dstAFilePath);
                        return;
                    }

                    var datPath = dstAFilePath.Replace(Features.CfgFileExtension, Features.DatFileExtension);
                    if (!ProgressView.LoadFile(Term.Connection, file.DatPath, datPath, false, true))
                    {
                        if (File.Exists(datPath))
                            File.Delete(datPath);
                        return;
                    }
                    var hdrPath = dstAFilePath.Replace(Features.CfgFileExtension, Features.HdrFileExtension);
                    if (!ProgressView.LoadFile(Term.Connection, file.HdrPath, hdrPath, false, true))
                    {
                        if (File.Exists(hdrPath))
                            File.Delete(hdrPath);
                        return;
                    }
                    File.Create(Path.ChangeExtension(dstAFilePath, Features.InfFileExtension)).Dispose();
                }
                else
                {
                    if (!ProgressView.LoadFile(Term.Connection, file.APath, dstAFilePath, false, true))
                    {
                        if (File.Exists(dstAFilePath))
                            File.Delete(dstAFilePath);
                        // A failed archive download likewise stops all further copies after
                        // deleting its partial file.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Downloads each selected archive into the chosen folder and converts it into a "Comtrade"
        /// subfolder there. It then lists successes and failures in one summary message.
        /// </summary>
        public void Convert(bool comtrade = false)
        {
            var oscills = Oscills.Where(o => o.IsSelected).ToList();
            if (oscills.Count == 0)
            {
                Message.Info(Resources.SelectOsctillToSaveSelectCtrl);
                return;
            }

            string initialDir = string.Empty;

            if (oscills.Count == 1)
            {
                var osc = oscills.FirstOrDefault();
                if (osc == null)
                    return;
                var fileName = osc.AFileName;
                var ext = Path.GetExtension(fileName);
                using (var dlg = new System.Windows.Forms.SaveFileDialog
                {
                    FileName = fileName,
                    Filter = Resources.Oscillograms + @" (*.*)| *.*",
                    DefaultExt = ext
                })
                {
                    dlg.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if (DialogService.ShowDialog(dlg) != System.Windows.Forms.DialogResult.OK)
                        return;
                    initialDir = Path.GetDirectoryName(dlg.FileName);
                }
            }
            else
            {
                using (var dlg = new System.Windows.Forms.SaveFileDialog
                {
                    FileName = @"Folder Selection",
                    ValidateNames = false,
                    CheckFileExists = false,
                    CheckPathExists = true
                })
                {
                    dlg.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if (DialogService.ShowDialog(dlg) != System.Windows.Forms.DialogResult.OK)
                        return;
                    initialDir = Path.GetDirectoryName(dlg.FileName);
                }
            }

            List<string> convertionSuccessList = new List<string>();
            List<string> convertionFailedList = new List<string>();

            foreach (var file in oscills)
            {
                if (file == null)
                    return;

                // The local name keeps the item's AFileName, so for archive entries it mirrors the
                // device name, for example "osc.a05".
                string dstAFilePath = Path.Combine(initialDir, file.AFileName);

                if (string.IsNullOrEmpty(dstAFilePath))
                    continue;

                // A failed download is skipped and appears in neither the success list nor the
                // failure list.
                if (!ProgressView.LoadFile(Term.Connection, file.APath, dstAFilePath, false, true))
                {
                    if (File.Exists(dstAFilePath))
                        File.Delete(dstAFilePath);
                    continue;
                }

                try
                {
                    // в случае просмотра комтрейда, осциллы нужно конвертировать
                    ProgressView.Execute(Resources.ProgressWindowTitle, () => {
                        // The output goes to a "Comtrade" folder next to the downloaded file, not
                        // into the chosen folder itself.
                        var comtradePath = Path.Combine(Path.GetDirectoryName(dstAFilePath), "Comtrade");
                        var oscillFile = string.Empty;
                        var oscillPath = string.Empty;

                        // Если архив, то распаковываем
                        if (Path.GetExtension(dstAFilePath).ToLower().IndexOf("a", StringComparison.Ordinal) != -1)
                        {
                            oscillPath = dstAFilePath;
                            oscillFile = ArhHelper.UnPackOscillogramm(oscillPath);
                        }
                        else
                        {
                            oscillFile = dstAFilePath;
                        }
                        CzgConfigBase config; //Параметры блока в момент осцилограммы
                        // The configuration that ServerConvert returns through config is not used
                        // afterwards; only the side effect of writing COMTRADE files matters here.
                        OscillConverter.ServerConvert(oscillFile, comtradePath, out config, null, null);

                    }, false , true);
                    // Reached only when ProgressView.Execute returns without throwing. Exceptions
                    // from the conversion land in the failure list and are logged visibly, and the
                    // loop goes on with the next file.
                    convertionSuccessList.Add(dstAFilePath);
                }
                catch(Exception ex)
                {
                    convertionFailedList.Add(dstAFilePath);
                    Logging.ErrorVisible(Resources.ErrorConvertingToComtrade, ex);
                }
            }

            // The summary is shown even when every download failed, in which case it holds only
            // the closing line.
            StringBuilder convertationMessage = new StringBuilder();
            convertationMessage.AppendLine(Resources.EndConvertingToComtrade);
            if (convertionSuccessList.Any())
            {
                convertationMessage.AppendLine(Resources.OscillsSuccessfullyConverted);
                foreach (var successFile in convertionSuccessList)
                {
                    convertationMessage.AppendLine(successFile);
                }
            }
            if (convertionFailedList.Any())
            {
                convertationMessage.AppendLine(Resources.OscillsUnsuccessfullyConverted);
                foreach (var faieldFile in convertionFailedList)
                {
                    convertationMessage.AppendLine(faieldFile);
                }
            }

            Message.Info(convertationMessage.ToString());
        }

        /// <summary>
        /// Создает Txt файл отчет по McfFile.
        /// </summary>
        /// <param name="os"> Выбранный файл осциллограммы.</param>
        public void CreateTxtMcfReport(OscListItemViewModel os)
        {
            // Runs only for items that have a matching .mcf file on the device, which ExistOmp
            // records during UpdateOscList.
            if (os != null && os.ExistOmp && Directory.Exists(Path.GetTempPath()))
            {
                // Получаем файл McfFile выбранной осцы osc, тк они лежат в одном  ркталоге.
                string mcfPath = Path.Combine(Path.GetTempPath(), os.McfFileName);
                // The .mcf file is fetched from the archive's own device folder, combined with the
                // stored lower-case name.
                var oscPath = Path.GetDirectoryName(os.APath);
                if (!string.IsNullOrEmpty(oscPath))
                {
                    var osciPath = Path.Combine(oscPath, os.McfFileName);
                    if (ProgressView.LoadFile(Term.Connection, osciPath, mcfPath, false, true))
                    {
                        var report = new McfReport(Term, os);
                        report.Parse(mcfPath);
                        // The text report goes to the temp folder under the .mcf base name, for
                        // example "osc_o05.txt", and is opened with the shell's default program
                        // for that file type.
                        var textPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(os.McfFileName) + ".txt");
                        report.CreateTxtMcfReport(textPath);
                        try
                        {
                            Process.Start(textPath);
                        }
                        catch (Exception ex)
                        {
                            Message.Error(string.Format(Resources.TerminalDocumentsView_ErrorOpeningFile, textPath));
                            Logging.Error(ex);

                        }
                    }
                }
                // The downloaded .mcf is removed whether or not the download or the report
                // succeeded; the text report is left in place.
                Utility.DeleteFile(mcfPath);
            }
        }

        // Связи с терминалом нет.
        public void NullabledTerm()
        {
            Term = null;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Clearing Term after base disposal means that later calls which reach Term.Connection
            // find no connection.
            NullabledTerm();
        }
    }

    /// <summary>
    /// One row of the list: a device file with its selection, protection and source flags. Its
    /// remote cfg, dat and hdr paths are derived from the file name on demand.
    /// </summary>
    class OscListItemViewModel : ViewModelBase<OscListViewModelBase>
    {
        readonly FileInfo _fileInfo;
        public string APath => _fileInfo.Path;
        public string AFileName { get; }
        public uint Size => _fileInfo.Size;
        public DateTime Date => _fileInfo.Date;
        public FileInfo FileInfo => _fileInfo;

        public bool IsSelected { get; set; }
        public bool ExistOmp { get; set; }
        public string McfFileName { get; set; }

        /// <summary>
        /// Rows from the flash-card folders can never be edited, and the others only when the
        /// terminal reports a user.
        /// </summary>
        public bool IsEnabled => Owner.Term.HasUser && !IsTwflOsc;

        public bool IsTwflOsc { get; set; }
        public bool IsCorruptedTwflOsc { get; set; }

        public OscListViewModelBase OscListViewModelBase { get; set; }
        /// <summary>
        /// Plain field so that UpdateOscList can set the initial state without triggering a write
        /// to the device, which the IsProtected setter performs.
        /// </summary>
        public bool Protected;

        public bool IsProtected
        {
            get { return Protected; }
            set
            {
                // The limit comes from the device's oscillogram count in its configuration, or
                // falls back to the number of listed items when any part of that chain is null.
                var oscCount = OscListViewModelBase.Term?.Config?.Soft?.OscillographySettings?.OscillogramsCount ?? OscListViewModelBase.Oscills.Count;
                // Protecting is refused once the protected count reaches one less than the limit.
                // With a limit of 10 and 9 already protected, setting true does nothing. Clearing
                // protection is never refused.
                if (value && OscListViewModelBase.Oscills.Count(a => a.IsProtected) >= oscCount-1)
                    return;
                Protected = value;
                ProgressView.Execute(Resources.SaveProtectionValueProgress, SaveProtectionValue);
            }
        }

        /// <summary>
        /// For the archive "osc.a05" with V07 set, the cfg path is "C:\Oscill\cfg\osc_o05" plus the
        /// cfg extension. Without V07 the empty segment is dropped by Path.Combine and the file
        /// sits directly under C:\Oscill. Flash-card rows use their own path.
        /// </summary>
        public string CfgPath => IsTwflOsc ? APath : Path.Combine(OscListViewModelBase.OscPath, Owner.V07 ? OscListViewModelBase.CfgFile : string.Empty, CfgFileName);
        public string DatPath => IsTwflOsc ? APath.Replace(Features.CfgFileExtension, Features.DatFileExtension) : Path.Combine(OscListViewModelBase.OscPath, Owner.V07 ? OscListViewModelBase.DatFile : string.Empty, DatFileName);
        public string HdrPath => IsTwflOsc ? APath.Replace(Features.CfgFileExtension, Features.HdrFileExtension) : Path.Combine(OscListViewModelBase.OscPath, Owner.V07 ? "hdr" : string.Empty, HdrFileName);
        /// <summary>
        /// Flash-card rows already name a cfg file, so their name is used unchanged; archive rows
        /// swap ".a" for "_o" and append the extension.
        /// </summary>
        public string CfgFileName => IsTwflOsc ? AFileName : AFileName.Replace(".a", "_o") + Features.CfgFileExtension;
        public string DatFileName => AFileName.Replace(".a", "_o") + Features.DatFileExtension;
        public string HdrFileName => AFileName.Replace(".a", "_o") + Features.HdrFileExtension;
        public string AFileNameReplaceExtension { get; }

        /// <summary>
        /// Used for archive rows. The name is the path with OscPath's length cut off the front, so
        /// "C:\Oscill\osc.a05" yields "osc.a05".
        /// </summary>
        public OscListItemViewModel(OscListViewModelBase owner, FileInfo fileInfo, bool existOmp, string mcfFileName)
            : base(owner)
        {
            OscListViewModelBase = owner;
            _fileInfo = fileInfo;
            ExistOmp = existOmp;
            McfFileName = mcfFileName;
            AFileName = fileInfo.Path.Remove(0, OscListViewModelBase.OscPath.Length);
            AFileNameReplaceExtension = AFileName.Replace(".a", "_o");
        }

        /// <summary>
        /// Used for flash-card rows, whose paths lie outside OscPath. Here the name is just the
        /// file name, and it keeps its cfg or dat extension unchanged.
        /// </summary>
        public OscListItemViewModel(OscListViewModelBase owner, FileInfo fileInfo, bool existOmp)
        : base(owner)
        {
            OscListViewModelBase = owner;
            _fileInfo = fileInfo;
            ExistOmp = existOmp;
            McfFileName = string.Empty;
            AFileName = Path.GetFileName(fileInfo.Path);
            AFileNameReplaceExtension = AFileName;
        }

        /// <summary>
        /// Reads the slot number from the archive extension after its first two characters: ".a05"
        /// gives "05", which is 5. A non-numeric remainder gives -1.
        /// </summary>
        public int GetStateOffset()
        {
            string ext = Path.GetExtension(AFileName).Substring(2);
            int val;
            if (!int.TryParse(ext, out val)) return -1;
            return val;
        }

        void SaveProtectionValue()
        {
            // Six-byte record: byte 0 set to 2 and byte 1 left at zero, bytes 2 and 3 holding the
            // low two bytes of the slot number in machine byte order, byte 4 holding 1 or 0 for
            // the protection flag, and byte 5 left at zero.
            var data = new byte[6];
            Buffer.SetByte(data, 0, 2);
            // The cast to uint turns -1 into 0xFFFFFFFF, so only its low two bytes, 0xFF 0xFF, are
            // copied.
            Buffer.BlockCopy(BitConverter.GetBytes((uint)GetStateOffset()), 0, data, 2, 2);
            Buffer.SetByte(data, 4, (byte)(Protected ? 1 : 0));

            // Written at the same OscState address that UpdateOscList reads the protection list
            // from, using the Protected value that the setter assigned just before.
            Owner.Term.Connection.WriteMemoryLaddr(Owner.Term.MemoryMap.OscState.Address, data);
        }
    }
}
