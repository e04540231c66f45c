/*
 * Acts as a behavior attached to a RadGridView and as the view model of the manual oscillogram
 * union window. It keeps the grid's selection and a bound SelectedItems collection in step,
 * copying each change across in the opposite direction. Commands add COMTRADE files into
 * UnionOscillsVM.OscillsCollection, remove selected or all entries, choose the output folder and
 * refresh the rows. UnionExecute checks the set, may reload source files that changed on disk,
 * asks for an output name, then loads, unites and saves the result as CFG or CFF.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interactivity;
using System.Xml.Serialization;
using Arm4.Model;
using Arm4.View;
using AutoUnionOscilCore;
using AutoUnionOscilCore.Model;
using Cfg.Properties;
using Comtrade;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.UUtils;
using Shared;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using UnionOscilCore.Model;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using ImageBrush = System.Windows.Media.ImageBrush;
using Message = Arm4.View.Message;

namespace HealthMonitor.ViewModel
{
    /// <summary>
    /// Модель вида для ручного объединения осциллограмм
    /// </summary>
    public class ManualUnionComtradeOscillsViewModel : Behavior<RadGridView>
    {
        /// <summary>
        /// Registered with a change callback so that every newly bound collection gets the handler
        /// that pushes its changes into the grid's selection.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(INotifyCollectionChanged), typeof(ManualUnionComtradeOscillsViewModel),
                                        new PropertyMetadata(OnSelectedItemsPropertyChanged));

        /// <summary>
        /// True from the constructor on; only Cancel sets it to false.
        /// </summary>
        public bool DlgResult;
        string _prefixVM;

        /// <summary>
        /// Заголовок формы
        /// </summary>
        public string Title => Resources.HealthMonitorManualUnion;


        /// <summary>
        /// Путь к иконке
        /// </summary>
        public string IconPath => "/HealthMonitor;component/Images/union-24.png";



        /// <summary>
        /// Владелец формы.
        /// </summary>
        public Window Owner => Application.Current.Windows.OfType<Window>()
                                           .FirstOrDefault(x => x.DataContext is ManualUnionComtradeOscillsViewModel);



        /// <summary>
        /// Объединить осциллограммы
        /// </summary>
        public DelegateCommand AddOscillsCommand { get; }


        /// <summary>
        /// Команда удалить осциллограммы
        /// </summary>
        public DelegateCommand RemoveOscillsCommand { get; }


        /// <summary>
        /// Команда удалить все осциллограммы
        /// </summary>
        public DelegateCommand RemoveOscillAllCommand { get; }


        /// <summary>
        /// Команда выбрать папку для сохранения
        /// </summary>
        public DelegateCommand ChangeOutFolderOscillCommand { get; }


        /// <summary>
        /// Команда объединить
        /// </summary>
        public DelegateCommand UnionExecuteCommand { get; }


        /// <summary>
        /// Команда закрыть
        /// </summary>
        public DelegateCommand CancelCommand { get; }


        /// <summary>
        /// Команда обновить отображение
        /// </summary>
        public DelegateCommand UpdateViewCommand { get; }


        /// <summary>
        /// Время на которое можно сдвинуть сигналы (мс)
        /// </summary>
        public string SignalDifferenceTimeMsVM
        {
            // Shows the millisecond tolerance stored in UnionOscillsVM as text for binding.
            get => UnionOscillsVM.SignalDifferenceTimeMs.ToString();

            set
            {
                // A failed parse leaves val at 0, so text such as "abc" sets the tolerance to 0,
                // while "15" sets it to 15.
                int.TryParse(value, out var val);

                UnionOscillsVM.SignalDifferenceTimeMs = val;
            }
        }


        /// <summary>
        /// Свойства для работы с моделью формы
        /// </summary>
        public ManualUnionOscill UnionOscillsVM { get; } = new ManualUnionOscill();

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ManualUnionComtradeOscillsViewModel()
        {
            // The dialog counts as accepted unless Cancel runs.
            DlgResult = true;

            #region Инициализация модлели представления принятых файлов

            //Иницализация формата сохраняемго файла
            UnionOscillsVM.SaveFormatSelected = UnionOscillsVM.SaveFormatCollection.FirstOrDefault();

            //Иницализация кодировки файла
            UnionOscillsVM.OutputEncodingSelected = UnionOscillsVM.OutputEncodingSelectedCollection.FirstOrDefault();

            #endregion


            #region Инициализация модлели представления выходных осцилограмм

            // Иницализация отображаемого формата
            UnionOscillsVM.SaveFormatSelected = UnionOscillsVM.SaveFormatCollection.FirstOrDefault();

            // Иницализация кодировки отображаемого файла
            UnionOscillsVM.OutputEncodingSelected = UnionOscillsVM.OutputEncodingSelectedCollection.FirstOrDefault();

            //Иницализация папки сохранения осциллограммы
            UnionOscillsVM.ResultOscillogramFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            #endregion

            #region Иницализация команд

            //Иницализация команды добавить осциллограммы
            AddOscillsCommand = new DelegateCommand(AddOscills);


            //Иницализация команды удалить осциллограммы
            RemoveOscillsCommand = new DelegateCommand(RemoveOscills);


            //Иницализация команды удалить все осциллограммы
            RemoveOscillAllCommand = new DelegateCommand(obj =>
            {
                // Empties the whole list in one step, whatever the current selection is.
                UnionOscillsVM.OscillsCollection.Clear();
            });


            //Инициализация команды выбрать папку для сохранения осциллограм
            ChangeOutFolderOscillCommand = new DelegateCommand(ChangeOutFolderOscill);


            //Инициализация команды объединить
            UnionExecuteCommand = new DelegateCommand(UnionExecute);


            //Иницализация команды отмена
            CancelCommand = new DelegateCommand(Cancel);

            //Инициализация команды обновить
            UpdateViewCommand = new DelegateCommand(UpdateView);

            #endregion
        }

        /// <summary>
        /// Грид окна
        /// </summary>
        RadGridView Grid => AssociatedObject;

        /// <summary>
        /// Выбранные осциллограммы
        /// </summary>
        public INotifyCollectionChanged SelectedItems
        {
            // The value is stored in the dependency property, so bindings on SelectedItems go
            // through SelectedItemsProperty.
            get => (INotifyCollectionChanged)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// Subscribes only when the new value implements INotifyCollectionChanged; target is the
        /// behavior instance whose property changed.
        /// </summary>
        private static void OnSelectedItemsPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
             if (args.NewValue is INotifyCollectionChanged notifyCollectionChanged)
                      notifyCollectionChanged.CollectionChanged += ((ManualUnionComtradeOscillsViewModel)target).ContextSelectedItems_CollectionChanged;
        }

        /// <summary>
        /// Hooks the grid side of the selection sync once the grid exists; the bound side is hooked
        /// from the dependency property callback.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            Grid.SelectedItems.CollectionChanged += GridSelectedItems_CollectionChanged;
        }

        /// <summary>
        /// Handlers are detached during the copy so that the change made to the grid's selection
        /// does not fire GridSelectedItems_CollectionChanged and copy straight back.
        /// </summary>
        private void ContextSelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UnsubscribeFromEvents();
            // Transfer gets the bound list first and the grid's selection second; the reverse
            // handler passes them in the opposite order.
            Melrevio.UUtils.Utils.Transfer(SelectedItems as IList, Grid.SelectedItems);
            SubscribeToEvents();
        }

        /// <summary>
        /// Mirrors ContextSelectedItems_CollectionChanged for changes that start in the grid.
        /// </summary>
        private void GridSelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UnsubscribeFromEvents();
            Melrevio.UUtils.Utils.Transfer(Grid.SelectedItems, SelectedItems as IList);
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            Grid.SelectedItems.CollectionChanged += GridSelectedItems_CollectionChanged;
            // SelectedItems may be unbound and therefore null, in which case only the grid side is
            // subscribed.
            if (SelectedItems != null) SelectedItems.CollectionChanged += ContextSelectedItems_CollectionChanged;
        }

        private void UnsubscribeFromEvents()
        {
            Grid.SelectedItems.CollectionChanged -= GridSelectedItems_CollectionChanged;
            // Same null guard as in SubscribeToEvents, so unbound SelectedItems is skipped.
            if (SelectedItems != null) SelectedItems.CollectionChanged -= ContextSelectedItems_CollectionChanged;
        }


        /// <summary>
        /// Добавить осциллограммы
        /// </summary>
        /// <param name="obj">Параметр команды</param>
        private void AddOscills(object obj)
        {
            // Allows several files at once; the filter text is formatted from resources with the
            // CFG and CFF extensions.
            using (var openFileDialog = new OpenFileDialog
            {
                Filter = string.Format(Resources.OpenFileDialogFilter, Resources.Oscillograms, Features.CfgFileExtension, Features.CffFileExtension),
                Multiselect = true
            })
            {
                // Closing the dialog without OK leaves the list unchanged.
                if (openFileDialog.ShowDialog() != DialogResult.OK) return;

                ProgressView.Execute(Resources.Processing, () =>
                {
                    // Fewer than four files counts as a single selection: picking 3 files gives
                    // true, picking 4 gives false; the flag is handed to every OscillogramInfo
                    // created in this call.
                    bool isSingleFileSelect = openFileDialog.FileNames.Count() < 4;

                    foreach (var fileName in openFileDialog.FileNames)
                    {
                        try
                        {
                            // Paths already in the list are skipped, including files added earlier
                            // in this same loop.
                            if (UnionOscillsVM.OscillsCollection.Any(x => x.OscillogramPath == fileName))
                            {
                                continue;
                            }

                            // The encoding is detected per file before parsing, so files in
                            // different encodings can be mixed.
                            var comtradeEncoding = Shared.Common.GetFileEncoding(fileName);
                            var comtradeFile = new Comtrade.Comtrade(fileName, comtradeEncoding, false);
                            UnionOscillsVM.OscillsCollection.Add(new OscillogramInfo(comtradeFile, fileName, UnionOscillsVM, isSingleFileSelect));
                        }
                        catch (Exception ex)
                        {
                            // A failing file is reported and the loop continues with the next one,
                            // so one bad file does not stop the rest.
                            Message.Error(ex.Message, ex);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Закрыть окно
        /// </summary>
        /// <param name="obj">Параметр команды</param>
        private void Cancel(object obj)
        {
            // Clears the list, then closes the first open window whose DataContext is of this
            // type.
            UnionOscillsVM.OscillsCollection.Clear();
            Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.DataContext is ManualUnionComtradeOscillsViewModel)?.Close();
            DlgResult = false;
        }


        /// <summary>
        /// Удалить осциллограммы
        /// </summary>
        /// <param name="obj">Параметр команды</param>
        private void RemoveOscills(object obj)
        {
            // Removal works on a snapshot of the selection, so the loop does not enumerate a
            // collection that may change while items are removed.
            var selOscill = new ObservableCollection<OscillogramInfo>(UnionOscillsVM.SelectedItemsCollectionCollection);

            foreach (var oscill in selOscill)
            {
                UnionOscillsVM.OscillsCollection.Remove(oscill);
            }
        }


        /// <summary>
        /// Выбрать папку для сохранения
        /// </summary>
        /// <param name="obj">Параметр команды</param>
        public void ChangeOutFolderOscill(object obj)
        {
            using (var fb = new FolderBrowserDialog())
            {
                // Opens the browser at the current output folder when one is set.
                if (UnionOscillsVM != null && !string.IsNullOrEmpty(UnionOscillsVM.ResultOscillogramFolder)) fb.SelectedPath = UnionOscillsVM.ResultOscillogramFolder;

                if (fb.ShowDialog() == DialogResult.OK)
                    try
                    {
                        // Used only as a read probe: an unreadable folder throws
                        // UnauthorizedAccessException before the new path is stored.
                        Directory.GetDirectories(fb.SelectedPath);

                        if (UnionOscillsVM != null)
                            UnionOscillsVM.ResultOscillogramFolder = fb.SelectedPath;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // The warning is shown and the previous output folder is kept.
                        Message.Warning(HealthMonitor.Properties.Resources.FolderAccessError, null);
                    }
            }
        }


        /// <summary>
        /// Выполнить объедилнение
        /// </summary>
        /// <param name="obj">Параметр команды</param>
        public void UnionExecute(object obj)
        {
            // Uniting needs at least two oscillograms; a null list, an empty list or a single file
            // stops here.
            if (UnionOscillsVM.OscillsCollection == null || UnionOscillsVM.OscillsCollection.Count <= 1)
            {
                Message.Error(Resources.HealthMonitorManualUnionOsillCollectionEmpy);
                return;
            }

            // Collects every file's trigger point for the spacing check below.
            var signalDifferenceTime = UnionOscillsVM.OscillsCollection.Select(x => x.TriggerPoint).ToList();

            // The int tolerance is converted to short through its string form, so a value above
            // 32767 makes short.Parse throw; a false check aborts with an error.
            if (!ComtradeOperations.TriggerTimeCheckInterval(signalDifferenceTime, short.Parse(UnionOscillsVM.SignalDifferenceTimeMs.ToString())))
            {
                Message.Error(Resources.HealthMonitorManualUnionOutOfRanageSignalDifferenceTiem);
                return;
            }

            // A file counts as modified when the MD5 stored at load time differs from its current
            // MD5 and the file still exists.
            var modifiedWaveforms = UnionOscillsVM.OscillsCollection
                .Where(x => !x.FileOscillMd5.Equals(Common.CalculateMd5(x.PathFileOscill))).Where(x => x.ExistFile)
                .ToList();

            // Reloading runs when a file is missing and the missing-file question is answered
            // negatively, or when modified files exist and the user confirms the listed names. If
            // the first part holds, the second question is never asked. The naming dialog follows
            // in either case.
            if ((UnionOscillsVM.OscillsCollection.Any(x => x.ExistFile == false) &&
                 Message.Question(HealthMonitor.Properties.Resources.QuestuinFileNotFound) == false) ||
                (modifiedWaveforms.Any() &&
                 Message.Question(string.Format(Resources.WaveformSourceFilesChanged, Environment.NewLine,
                     string.Concat(modifiedWaveforms.Select(x => x.OsсillogramName + Environment.NewLine))),
                     Owner, Resources.Ok, Resources.No)))
            {
                ProgressView.Execute(Resources.LoadingData, () =>
                {
                    // Only existing files whose name appears among the modified ones are parsed
                    // again, replacing their ComtradeFile.
                    foreach (var oscill in UnionOscillsVM.OscillsCollection.Where(x => x.ExistFile))
                    {
                        if (modifiedWaveforms.All(x => x.OsсillogramName != oscill.OsсillogramName)) continue;

                        var oscillEncoding = Shared.Common.GetFileEncoding(oscill.PathFileOscill);
                        var comtrade = new Comtrade.Comtrade(oscill.PathFileOscill, oscillEncoding, true);
                        oscill.ComtradeFile = comtrade;
                    }
                });
            }

            // Asks for the output file name in a fixed-width window; the OK button starts locked.
            var dlg = new Arm4.View.Models.RadWindowsCustom(new Arm4.Model.RadWindowsCustomModel()
            {
                Header = Resources.FileName,
                Owner = Application.Current.MainWindow,
                LockButtonOk = true,
                InputString = string.Empty,
                TextContent = Resources.HealthMonitorManualUnionOutputFileName,
                ContentUiElement = new System.Windows.Controls.TextBox()
            })
            { Width = 435 };

            // Picks the CFG extension when the selected format text contains it and CFF otherwise.
            // If a file with that name already exists and the overwrite question is declined, the
            // window stays open so another name can be entered.
            dlg.ViewModel.RadWindows.ButtonOkEvent = (sender, args) =>
            {
                string fileExtension = UnionOscillsVM.SaveFormatSelected.Contains(Features.CfgFileExtension) ? Features.CfgFileExtension : Features.CffFileExtension;
                if (File.Exists(Path.Combine(UnionOscillsVM.ResultOscillogramFolder, Path.ChangeExtension(dlg.ViewModel.RadWindows.InputString, fileExtension) ?? throw new InvalidOperationException())) &&
                    Message.Question(string.Format(Resources.TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace, dlg.ViewModel.RadWindows.InputString),
                        dlg.ViewModel.RadWindows.Owner) == false)
                    return;
                dlg.DialogResult = true;
                dlg.Close();
            };

            // Closing without OK ends the command with nothing written.
            if (dlg.ShowDialog().Value == false)
                return;

            try
            {
                // A null name ends the command without saving.
                if (dlg.ViewModel.RadWindows.InputString == null) return;

                ProgressView.Execute(Resources.HealthMonitorManualUnionConverting, () =>
                {
                    try
                    {
                        //Загружаем осциллограммы
                        var comtrades = Comtrade.ComtradeOperations.LoadOscills(UnionOscillsVM.OscillsCollection.Where(x => x.ExistFile).Select(x => x.OscillogramPath).ToList(), null, true, false);

                        //Объединяем осциллограммы
                        var unionComtrade = Comtrade.ComtradeOperations.UniteComtrades(comtrades, UnionOscillsVM.OscillsCollection.Select(x => x.Prefix).ToList(),
                                                                                       Helper.GetEncoding(UnionOscillsVM.OutputEncodingSelected), UnionOscillsVM.UseMinFrequency);

                        //Создаем имя файла
                        if (UnionOscillsVM.SaveFormatSelected == UnionOscillsVM.SaveFormatCollection.FirstOrDefault())
                        {
                            // A name already ending in FileConstants.CfgFileExtension has its
                            // extension replaced by Features.CfgFileExtension. Any other name gets
                            // the extension appended, so "run.v2" becomes "run.v2" followed by the
                            // CFG extension.
                            var filename = Path.GetExtension(dlg.ViewModel.RadWindows.InputString).Equals(FileConstants.CfgFileExtension)
                                                ? Path.ChangeExtension(Path.Combine(UnionOscillsVM.ResultOscillogramFolder, dlg.ViewModel.RadWindows.InputString), Features.CfgFileExtension)
                                                : Path.Combine(UnionOscillsVM.ResultOscillogramFolder, dlg.ViewModel.RadWindows.InputString) + Features.CfgFileExtension;

                            //Сохраняем CFG осциллограммы
                            unionComtrade.SaveFiles(filename);
                        }
                        else
                        {
                            // Same naming rule as the CFG branch, using the CFF extensions,
                            // followed by a single-file CFF save.
                            var filename = Path.GetExtension(dlg.ViewModel.RadWindows.InputString).Equals(FileConstants.CffFileExtension)
                                ? Path.ChangeExtension(Path.Combine(UnionOscillsVM.ResultOscillogramFolder, dlg.ViewModel.RadWindows.InputString), Features.CffFileExtension)
                                : Path.Combine(UnionOscillsVM.ResultOscillogramFolder, dlg.ViewModel.RadWindows.InputString) + Features.CffFileExtension;

                            unionComtrade.SaveCffFile(filename, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from loading, uniting or saving are logged here and never leave
                        // the action, so the outer catch blocks only see errors raised outside it.
                        Logging.ErrorVisible(ex.Message);
                    }
                }, true, true, Owner);
            }
            catch (IOException ex)
            {
                // After reporting the I/O error, every companion file with the typed name and one
                // of the six COMTRADE extensions is deleted from the output folder if it exists.
                Message.Error(ex.Message, Owner);
                var file = Path.Combine(UnionOscillsVM.ResultOscillogramFolder, dlg.ViewModel.RadWindows.InputString);

                new List<string>
                        {
                                Path.ChangeExtension(file, Features.CfgFileExtension), 
                                Path.ChangeExtension(file, Features.DatFileExtension),
                                Path.ChangeExtension(file, Features.CffFileExtension),
                                Path.ChangeExtension(file, Features.TxtFileExtension),
                                Path.ChangeExtension(file, Features.HdrFileExtension),
                                Path.ChangeExtension(file, Features.InfFileExtension)
                            }.
                    ForEach(f => {if(File.Exists(f)) File.Delete(f); });
            }
            catch (Exception ex)
            {
                // Any other error is only shown to the user; no files are removed.
                Message.Error(ex.Message, Owner);
            }
        }


        /// <summary>
        /// Обновить отображение
        /// </summary>
        /// <param name="obj">Параметр команды</param>
        public void UpdateView(object obj)
        {
            // Asks each row to refresh its own display.
            UnionOscillsVM.OscillsCollection.Each(x => x.UpdateView());
        }
    }
}
