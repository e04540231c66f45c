/*
 * Models one node of a remote file tree, either a folder or a file, linked to its parent through
 * Owner, from which Level, Path and FilePath are derived. UpdateFileList asks the terminal client
 * for a folder's entry names. A background task then fetches each entry's info, sorting
 * directories into Dirs and files into AllFiles, and also into Files when they match the search
 * text. Progress values and EmptyDirectory are raised as change notifications for binding, and
 * AfterChange fires when the task finishes a full pass. Cancel stops the task started by the
 * latest UpdateFileList call, and RecoveryFiles restores Files from AllFiles after a filtered
 * view.
 */
using Cfg.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Melrevio.CZGLib;
using Arm4.Model;
using Arm4.View.Mini;

namespace Arm4.View
{
    class FileViewModel : ViewModelBase<FileViewModel>
    {
        #region PrivateFields

        /// <summary>
        /// Replaced on every UpdateFileList call, so Cancel reaches only the most recent loading
        /// task.
        /// </summary>
        private CancellationTokenSource _cts;
        private int _valueProgressBar;
        private int _maxValueProgressBar;
        private Visibility _visibilityProgressBar;
        private ObservableCollection<FileViewModel> _files;
        public bool _emptyDirectory;

        #endregion


        public string Name { get; }
        public string Ext { get; set; }
        public string FileName { get; private set; }
        public List<FileViewModel> Dirs { get; private set; }
        public bool IsExpanded { get; set; }

        /// <summary>
        /// A root has no Owner and gets 0, a child of the root gets 1, its child gets 2, and so on.
        /// </summary>
        public int Level => Owner?.Level + 1 ?? 0;

        public string Path
        {
            get
            {
                // A root's Name is returned as it is, so it supplies whatever prefix every path in
                // the tree starts with.
                if(Owner == null)
                    return Name;

                //Избегаем рекурсии
                HashSet<object> visitedNodes = new HashSet<object>();
                FileViewModel current = Owner;
                while(current != null)
                {
                    // Walks the Owner chain once; if a node shows up twice the chain loops, and
                    // Name alone is returned instead of recursing forever through Owner.Path.
                    if(!visitedNodes.Add(current))
                        return Name;
                    current = current.Owner;
                }
                // Each folder level adds its Name and a backslash, e.g. root A\ with child b gives
                // A\b\.
                return Owner.Path + Name + "\\";
            }
        }

        /// <summary>
        /// FileName keeps the extension, unlike Name, e.g. owner path A\b\ and FileName x.log give
        /// A\b\x.log; a node without Owner yields FileName alone.
        /// </summary>
        public string FilePath => (Owner?.Path ?? string.Empty) + FileName;

        public uint Size { get; private set; }
        public DateTime Date { get; set; }

        public string GroupType { get; set; }
        public string Group { get; set; }

        public Action AfterChange { get; set; }
        public Func<string, bool> FilterFileNameFunc { get; set; }
        public string UnitSize { get; set; }

        //текущий список файлов в соответствии с фильтром
        public ObservableCollection<FileViewModel> Files
        {
            get { return _files; }
            set
            {
                if(_files == value) return;
                _files = value;
                OnPropertyChanged("Files");
            }
        }

        //Полный список файлов в папке
        public ObservableCollection<FileViewModel> AllFiles { get; }

        public int ValueProgressBar
        {
            get { return _valueProgressBar; }
            set
            {
                if(_valueProgressBar == value) return;
                _valueProgressBar = value;
                OnPropertyChanged("ValueProgressBar");
            }
        }

        public int MaxValueProgressBar
        {
            get { return _maxValueProgressBar; }
            set
            {
                if(_maxValueProgressBar == value) return;
                _maxValueProgressBar = value;
                OnPropertyChanged("MaxValueProgressBar");
            }
        }

        public Visibility VisibilityProgressBar
        {
            get { return _visibilityProgressBar; }
            set
            {
                if(_visibilityProgressBar == value) return;
                _visibilityProgressBar = value;
                OnPropertyChanged("VisibilityProgressBar");
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises the notification even when the value is
        /// unchanged.
        /// </summary>
        public bool EmptyDirectory
        {
            get { return _emptyDirectory; }
            set
            {
                _emptyDirectory = value;
                OnPropertyChanged("EmptyDirectory");
            }
        }

        #region Methods

        public FileViewModel(FileViewModel owner, string name) : base(owner)
        {
            // The extension, if any, is dropped, so report.csv becomes report; UpdateFileList
            // already passes file names without extension, so a.tar.gz arrives as a.tar and ends
            // up as a.
            Name = string.IsNullOrWhiteSpace(System.IO.Path.GetExtension(name))
                       ? name
                       : System.IO.Path.GetFileNameWithoutExtension(name);
            Dirs = new List<FileViewModel>();
            Files = new ObservableCollection<FileViewModel>();
            AllFiles = new ObservableCollection<FileViewModel>();
        }

        /// <summary>
        /// Обновление списка файлов для папки
        /// </summary>
        public void UpdateFileList(string ext = null, bool continueSearch = false, string search = null)
        {
            try
            {
                // Path is this folder's own path; entry names are appended to it directly below to
                // query each entry.
                var fileList = MainViewModel.Instance.TerminalBase.Connection.Client.GetFilesList(Path);
                // A null list is logged and ends the update before any collection or progress
                // state is touched.
                if(fileList == null)
                {
                    Logging.Error(Resources.GetFilesError);
                    return;
                }
                if(!string.IsNullOrEmpty(ext))
                    fileList = fileList.Where(x => x.EndsWith(ext)).ToList();
                // This first value counts names after the suffix filter only; it is overwritten
                // once the task knows how many files passed every filter.
                EmptyDirectory = fileList.Count == 0;

                // Sorting here makes the progress order and the order of Files and AllFiles follow
                // the names.
                fileList = fileList.OrderBy(f => f).ToList();

                VisibilityProgressBar = Visibility.Visible;
                ValueProgressBar = 0;
                // With continueSearch the existing lists and the maximum are kept, so a second
                // pass adds to the results; duplicates are skipped below by the FileName check
                // against AllFiles.
                if (!continueSearch)
                {
                    MaxValueProgressBar = fileList.Count;
                    Files.Clear();
                    AllFiles.Clear();
                }
                _cts = new CancellationTokenSource();
                var token = _cts.Token;

                var dirs = new List<FileViewModel>();
                Utility.StartNewTaskWithSaveCulture(() =>
                                                        {
                                                            foreach(var file in fileList)
                                                            {
                                                                // Checked once per entry, so after Cancel the
                                                                // entries already added stay in the lists and
                                                                // AfterChange is not raised.
                                                                if(token.IsCancellationRequested) return;
                                                                var fileInfo = MainViewModel.Instance.TerminalBase?.Connection.Client.GetFileInfo(Path + file);
                                                                if(fileInfo != null)
                                                                {
                                                                    // Only an attribute value of exactly 0x10 sends an
                                                                    // entry to dirs; any other value is handled as a
                                                                    // file.
                                                                    if(fileInfo.Attributes == 0x10) //IsDirectory
                                                                        dirs.Add(new FileViewModel(this, file));
                                                                    else if(AllFiles.All(x => x.FileName != file) && (FilterFileNameFunc == null || FilterFileNameFunc(file)))
                                                                    {
                                                                        
                                                                        var filemodel = new FileViewModel(this, System.IO.Path.GetFileNameWithoutExtension(file))
                                                                                            {
                                                                                                Ext = GetExt(file),
                                                                                                FileName = file,
                                                                                                Size = fileInfo.Size,
                                                                                                Date = fileInfo.Date
                                                                                            };
                                                                        
                                                                        // With no search text the name is tested against an
                                                                        // empty string, which always matches, so every file
                                                                        // reaching this point goes to Files; otherwise the
                                                                        // match is case-sensitive, e.g. log matches
                                                                        // syslog.txt but not LOG.TXT.
                                                                        if (file?.Contains(search ?? string.Empty)??true)
                                                                            Files.Add(filemodel);

                                                                        // AllFiles gets every accepted file regardless of
                                                                        // the search text, which is what RecoveryFiles later
                                                                        // restores.
                                                                        AllFiles.Add(filemodel);
                                                                    }
                                                                }
                                                                // Advanced for every entry, skipped or not, so a
                                                                // full pass ends at the entry count.
                                                                ValueProgressBar++;
                                                            }
                                                            VisibilityProgressBar = Visibility.Collapsed;
                                                            // Dirs is replaced only for the mini terminal;
                                                            // otherwise it keeps its previous content and the
                                                            // collected dirs are dropped.
                                                            if(MainViewModel.Instance.ITerminal is TerminalMini)
                                                            {
                                                                Dirs = dirs.OrderBy(d => d.Name).ToList();
                                                                OnPropertyChanged(() => Dirs);
                                                            }
                                                            // Now reflects the files that passed every filter
                                                            // and the search, not the raw entry count.
                                                            EmptyDirectory = Files.Count == 0;
                                                            //Вызываем событие - Выполнено обновление
                                                            AfterChange?.Invoke();
                                                        }, _cts.Token);
            }
            catch(ArgumentNullException) { }
        }

        public void RecoveryFiles()
        {
            // Files becomes a copy of AllFiles, so later changes to one do not show in the
            // other.
            Files = new ObservableCollection<FileViewModel>(AllFiles);
            // Emptiness follows AllFiles, so clearing the search reports empty only when the
            // folder had no accepted files.
            EmptyDirectory = AllFiles.Count == 0;
        }

        public void Cancel()
        {
            // Before any update _cts is null, and only the visibility changes.
            _cts?.Cancel();
            VisibilityProgressBar = Visibility.Collapsed;
        }

        public static string GetExt(string filename)
        {
            if(string.IsNullOrEmpty(filename))
                return string.Empty;

            // When the name ends with the zip extension, that outer extension is removed first so
            // the inner one is reported, e.g. data.csv with the zip extension appended gives csv,
            // as does plain data.csv; a name with no extension gives an empty string.
            var clearName = System.IO.Path.GetExtension(filename) == Features.ZipFileExtension
                                        ? System.IO.Path.GetFileNameWithoutExtension(filename)
                                        : filename;
            var ext = System.IO.Path.GetExtension(clearName);
            return ext.TrimStart('.');
        }
        
        #endregion

    }
}
