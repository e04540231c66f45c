/*
 * Lists the oscillogram records in a terminal's remote folder and lets the user open or save them.
 * UpdateOscList asks the terminal for that folder's file names, keeps the cfg files, and adds one
 * item per file to Oscills through the application dispatcher while updating the progress and
 * count properties. OpenOscill and Save both copy an item's cfg, dat and hdr files to a local
 * folder through SaveOscill; OpenOscill then starts an external viewer on the copied cfg. Term is
 * set only by UpdateOscList and is read by the copy path, so a list update must come before
 * opening or saving.
 */
using Melrevio.CZGLib;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Arm4.View.Classes;
using Cfg.Modbus;
using Cfg.Properties;

namespace Arm4.View.Mini
{
    class OscListMiniViewModelBase : PageViewModelBase
    {
        /// <summary>
        /// Remote folder on the terminal; item file names are obtained by cutting this prefix off
        /// the full path.
        /// </summary>
        public const string OscPath = @"C:\Oscill\";
        
        public bool NoOscills { get; private set; }
        /// <summary>
        /// Kept current by the CollectionChanged handler, which raises a notification for it.
        /// </summary>
        public int Count => Oscills.Count;
        public TerminalMini Term { get; private set; }
	    public int _allCount { get; set; }
	    public int AllCount
	    {
		    get { return _allCount; }
		    set { _allCount = value; OnPropertyChanged("AllCount"); }
	    }
	    public bool _hasProgress { get; set; }		// Полоса прогресса (если есть элементы для отрисовки Значение True)
	    /// <summary>
	    /// True only while a non-empty list is being loaded; UpdateOscList sets it back to false at
	    /// the end.
	    /// </summary>
	    public bool HasProgress
	    {
		    get { return _hasProgress; }
		    set { _hasProgress = value; OnPropertyChanged("HasProgress"); }
	    }

        /// <summary>
        /// Runs on a worker thread, so every change to the bound collection goes through the
        /// application dispatcher.
        /// </summary>
        public void UpdateOscList(TerminalMini terminalMini)
        {
            Term = terminalMini;

            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => Oscills.Clear()));
            Oscills.CollectionChanged += Oscills_CollectionChanged;

            var osc = terminalMini.Connection.Client.GetFilesList(OscPath);
            if(osc != null)
            {
                // Keeps names that contain the cfg extension anywhere, then sorts them by name;
                // AllCount counts these even if some are skipped below.
                osc = osc.Where(f => f.Contains(Features.CfgFileExtension)).OrderBy(o => o).ToList();
                AllCount = osc.Count;				// Количество элементов для прогресса
                // For example, 3 matching files give AllCount 3 and HasProgress true; none gives
                // false and no progress bar.
                HasProgress = (AllCount != 0) ? true : false;
                foreach(string cfgFile in osc)
                {
                    FileInfo cfgFileInfo = terminalMini.Connection.Client.GetFileInfo(OscPath + cfgFile);
                    // A file whose info cannot be read is skipped silently.
                    if(cfgFileInfo == null) continue;

                    var OscilsTmp = new OscMiniListItemViewModel(cfgFileInfo);
                    // Synchronous Invoke adds items one at a time on the UI thread, so the grid
                    // fills as files are read.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => Oscills.Add(OscilsTmp)));
                }
            }

            // If GetFilesList returns null the list stays empty and NoOscills becomes true.
            NoOscills = Oscills.Count == 0;
            HasProgress = false;			// Прогресс не нужон

            // NoOscills has a plain private setter, so its change must be raised here by hand.
            OnPropertyChanged(() => NoOscills);
            OnPropertyChanged(() => Count);
        }

        void Oscills_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(() => Count);
        }

        public void OpenOscill(OscMiniListItemViewModel osc)
        {
            // An empty viewer setting falls back to RecViewer.exe in the folder of the running
            // assembly.
            var oscViewer = string.IsNullOrEmpty(BaseUserSettings.Instance.OscViewer) ?
                System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "RecViewer.exe")
                : BaseUserSettings.Instance.OscViewer;
            if(!System.IO.File.Exists(oscViewer))
            {
                Message.Error(string.Format(Resources.ErrorNotFoundOscillViewer0, oscViewer));
                return;
            }

            // Copies go to a per-terminal local data folder, created on first use.
            string path = Term.GetDataPath("Oscill");
            if(!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);

            // The viewer starts only if all three files were copied.
            if(!SaveOscill(osc, path, osc.CfgFileName)) return;
            var procInfo = new ProcessStartInfo()
            {
                FileName = string.Format("\"{0}\"", oscViewer),
                Arguments = string.Format("\"{0}\"", System.IO.Path.Combine(path, osc.CfgFileName))
            };

            try
            {
                Process.Start(procInfo);
            }
            catch(Exception ex)
            {
                // A launch failure is reported to the user instead of being thrown.
                Message.Error(ex);
            }
        }

        bool SaveOscill(OscMiniListItemViewModel osc, string dstDir, string dstCfgFileName = null)
        {
            // The base name comes from the target name with the cfg extension removed, e.g. target
            // "rec1.cfg" gives "rec1", so the files are written as rec1.cfg, rec1.dat and rec1.hdr
            // in dstDir. Replace removes every occurrence, not only a trailing one.
            string fn = (dstCfgFileName ?? osc.CfgFileName).Replace(Features.CfgFileExtension, string.Empty);

	        // The three files are copied in order cfg, dat, hdr; the first failure returns false
	        // and any earlier copies stay on disk.
	        if(!ProgressView.LoadFile(Term.Connection, System.IO.Path.Combine(OscPath, osc.CfgPath),
		        System.IO.Path.Combine(dstDir, fn + Features.CfgFileExtension), false, true)) return false;
	        if(!ProgressView.LoadFile(Term.Connection, System.IO.Path.Combine(OscPath, osc.DatPath),
		        System.IO.Path.Combine(dstDir, fn + Features.DatFileExtension), false, true)) return false;
	        if(!ProgressView.LoadFile(Term.Connection, System.IO.Path.Combine(OscPath, osc.HdrPath),
		        System.IO.Path.Combine(dstDir, fn + Features.HdrFileExtension), false, true)) return false;

            return true;
        }

        public void Open()
        {
            // IsSelected is kept in step with the grid by the view's selection handler.
            var oscs = Oscills.Where(o => o.IsSelected).ToList();
            if(oscs.Count == 0)
            {
                Message.Info(Resources.SelectOscillToViewer, null);
                return;
            }

            // Открываем только первый выделенный
            OpenOscill(oscs.First());
        }

        public void Save()
        {
            // With one record the user picks a target file; with several the user picks a folder
            // and the original names are kept.
            var oscs = Oscills.Where(o => o.IsSelected).ToList();
            if(oscs.Count == 0)
            {
                Message.Info(Resources.SelectOsctillToSaveSelectCtrl, null);
                return;
            }

            if(oscs.Count == 1) // Если выделена только одна осциллограмма, сохраняем в нужное место
            {
                OscMiniListItemViewModel osc = oscs.First();
                string fileName = System.IO.Path.GetFileName(osc.Path);
                if(fileName == null) return;
                using(SaveFileDialog dialog = new SaveFileDialog { FileName = fileName, Filter = Features.StringCfgFilter, })
                {
                    dialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if(DialogService.ShowDialog(dialog) != DialogResult.OK) return;

                    // The chosen folder and file name become the destination, and SaveOscill takes
                    // its base name from the chosen name.
                    if(!SaveOscill(osc, System.IO.Path.GetDirectoryName(dialog.FileName), System.IO.Path.GetFileName(dialog.FileName)))
                    {
                        Message.Error(string.Format(Resources.FileUploadError, osc.CfgFileName));
                    }
                }
            } else          // Иначе заставляем пользователя выбрать папку, и сохраняем в нее
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                if(DialogService.ShowDialog(dialog) != DialogResult.OK) return;

                foreach(var osc in oscs)
                {
                    // No target name is passed here, so each record keeps its own CfgFileName; the
                    // first failure stops the loop and skips the completion message.
                    if(!SaveOscill(osc, dialog.SelectedPath))
                    {
                        Message.Error(string.Format(Resources.FileUploadError, osc.CfgFileName));
                        return;
                    }
                }
            }

            Message.Info(Resources.DownloadComplete, null);
        }

        protected override void Dispose(bool disposing)
        {
            // After the base cleanup the collection and terminal references are dropped;
            // UpdateOscList would fail on a null Oscills afterwards.
            base.Dispose(disposing);

            Oscills = null;
            NullabledTerm();
        }

        public void NullabledTerm()
        {
            Term = null;
        }

        public ObservableCollection<OscMiniListItemViewModel> Oscills { get; set; } = new ObservableCollection<OscMiniListItemViewModel>();
    }
}
