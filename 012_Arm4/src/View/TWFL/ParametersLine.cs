/*
 * Code-behind and view models for the page that edits per-line wave fault location settings.
 * WaveFaultLocationParamLineViewModel reads the shared configuration from MainViewModel.T200Static
 * and tracks the selected line. On Update it renames lines, refills the signal list, selects the
 * first line, then rebuilds InputFunctionVM's check boxes and one LineConfig row per setting
 * suite. Each LineConfig reads and writes a file name for its suite on the line at its owner's
 * LineSelectIndex, so Owner must be set before the row is used. Edits write directly into the
 * configuration objects and then call NotifyConfigChanged.
 */
using Melrevio.CZGLib.CZGFileIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Arm4.Model;
using Cfg;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.TWFL;
using Features = Melrevio.CZGLib.Features;
using Cfg.IO;
using DialogResult = System.Windows.Forms.DialogResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Telerik.Windows.Controls;
using Message = Arm4.View.Message;
using Resources = Cfg.Properties.Resources;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View.TWFL
{
    /// <summary>
    /// Логика взаимодействия для ParametersLine.xaml
    /// </summary>
    public partial class ParametersLine : UserControl
    {
        public ParametersLine()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// View model of the line page; changing the selected line cascades into the input function
    /// check boxes and the suite rows.
    /// </summary>
    internal class WaveFaultLocationParamLineViewModel : PageViewModel, IDisposable
    {
        #region Bindings
        private InputFunctionVM _inpFunc;
        public InputFunctionVM InpFunc
        {
            get => _inpFunc;
            // Assigning a new view model fills it at once for the current line; UpdateSettings
            // leaves it empty when no line is selected.
            set
            {
                _inpFunc = value;

                _inpFunc.UpdateSettings(SelectItemLine);

                OnPropertyChanged("InpFunc");
            }
        }

        private ParametersLinesModel _selectItemLine;
        /// <summary>
        /// True only while the SelectItemLine setter runs; ChangeNameLine checks it so a name edit
        /// arriving during a line switch is dropped.
        /// </summary>
        private bool _isChangeSelectItem;
        private ObservableCollection<LineConfig> _lineConfigList;

        public ObservableCollection<LineConfig> LineConfigList
        {
            get => _lineConfigList;
            set
            {
                _lineConfigList = value;
                OnPropertyChanged(nameof(LineConfigList));
            }
        }

        /// <summary>
        /// Read in the constructor to decide whether InputFunctionVM builds one check box or four.
        /// </summary>
        public bool IsWaveFault => Config.Client.IsWaveFault;

        /// <summary>
        /// Null when MainViewModel.T200Static is null; UpdateLineConfigs and ChangeNameLine check
        /// for that case.
        /// </summary>
        public CzgConfig2 Config => MainViewModel.T200Static?.Config;
        /// <summary>
        /// Each read builds a new List with ToList, so changes to the list itself do not reach the
        /// configuration, only changes to the line objects it holds.
        /// </summary>
        public List<ParametersLinesModel> LinesCollection => Config.WaveFaultLocationParameters.ParametersLines.ToList();
        public ObservableCollection<ComInterface> EthernetInterfacesCollection { get; private set; }
        public DelegateCommand ChangedNameLineCommand { get; }
        public DelegateCommand ChangedSelectLineCommand { get; }
        public bool LinesAny => Config.WaveFaultLocationParameters.ParametersLines.Any();

        public ParametersLinesModel SelectItemLine
        {
            get => _selectItemLine;
            set
            {
                // Null and the already selected line are ignored, so re-selecting a line does not
                // rebuild anything.
                if (value == null || value.Equals(_selectItemLine)) return;
                _isChangeSelectItem = true;
                _selectItemLine = value;
                _inpFunc.UpdateSettings(SelectItemLine ?? value);
                UpdateLineConfigs();
                OnPropertyChanged("SelectItemLine");
                // These properties all derive from the selected line, so each is re-raised after
                // the switch.
                OnPropertyChanged("LineName");
                OnPropertyChanged("StartOmpName");
                OnPropertyChanged("SgnalRPVName");
                OnPropertyChanged("StartOmp");
                OnPropertyChanged("SignalRpv");
                _isChangeSelectItem = false;
            }
        }

        public string LineName
        {
            get => SelectItemLine?.LineName;
            // Writes the name straight into the selected line model; an equal name is a no-op and
            // raises nothing.
            set
            {
                if (value.Equals(SelectItemLine.LineName)) return;
                SelectItemLine.LineName = value;
                MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged("LineName");
            }
        }

        /// <summary>
        /// LineIndex is zero-based, so index 0 is shown as 1; with no selection the nullable sum is
        /// null and formats as empty text.
        /// </summary>
        public string StartOmpName => string.Format(Resources.WaveFaultLocation_StartOMPLine, SelectItemLine?.LineIndex + 1);

        public string SgnalRPVName => string.Format(Resources.WaveFaultLocation_SignalRPV, SelectItemLine?.LineIndex + 1);

        /// <summary>
        /// Every value of the CommunicationInterface enum, rebuilt on each read.
        /// </summary>
        public List<CommunicationInterface> EnabledInterfaces => Enum.GetValues(typeof(CommunicationInterface)).Cast<CommunicationInterface>().ToList();

        public CzgImos2 StartOmp
        {
            get => SelectItemLine.StartVFLSelectItemImos;
            // Clears UsedTwflParameters on the previous signal, then stores the new one both as an
            // object and as its ToString text.
            set
            {
                if (value.Equals(SelectItemLine.StartVFLSelectItemImos)) return;

                if (SelectItemLine.StartVFLSelectItemImos != null)
                    SelectItemLine.StartVFLSelectItemImos.UsedTwflParameters = false;
                SelectItemLine.StartVFLSelectItemImos = value;
                SelectItemLine.StartVFLSelectItem = value.ToString();

                // Called after the old flag is cleared and the new signal stored, so the
                // recalculation sees the final assignment.
                Config.WaveFaultLocationParameters.UpdateImosOscillographyEnabled();

                MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged("StartOmp");
            }
        }

        public CzgImos2 SignalRpv
        {
            get => SelectItemLine.SignalRPVSelectItemImos;
            // Same steps as StartOmp, applied to the RPV signal fields.
            set
            {
                if (value.Equals(SelectItemLine.SignalRPVSelectItemImos)) return;

                if (SelectItemLine.SignalRPVSelectItemImos != null)
                    SelectItemLine.SignalRPVSelectItemImos.UsedTwflParameters = false;
                SelectItemLine.SignalRPVSelectItemImos = value;
                SelectItemLine.SignalRPVSelectItem = value.ToString();

                Config.WaveFaultLocationParameters.UpdateImosOscillographyEnabled();

                MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged("SignalRpv");
            }
        }

        /// <summary>
        /// One list object, cleared and refilled in place by UpdateListLines.
        /// </summary>
        public List<CzgImos2> StartOmpSignalList { get; set; }

        #endregion Bindings
        public LineConfig DataContextLineConfig => null;

        /// <summary>
        /// IsWaveFault dereferences Config, so a configuration must be loaded before this view
        /// model is created; the collections start empty until Update.
        /// </summary>
        public WaveFaultLocationParamLineViewModel()
        {
            _inpFunc = new InputFunctionVM(IsWaveFault);
            EthernetInterfacesCollection = new ObservableCollection<ComInterface>();
            LineConfigList = new ObservableCollection<LineConfig>();
            ChangedNameLineCommand = new DelegateCommand(ChangeNameLine);
            ChangedSelectLineCommand = new DelegateCommand(ChangeLineSelect);

            StartOmpSignalList = new List<CzgImos2>();
        }

        /// <summary>
        /// Refreshes the whole page from the current configuration.
        /// </summary>
        public override void Update()
        {
            base.Update();
            LineConfigList.Clear();
            UpdateListLines();

            // Assigning the field bypasses the SelectItemLine setter, so its guard and property
            // notifications are not raised here.
            _selectItemLine = LinesCollection.FirstOrDefault();

            _inpFunc.UpdateSettings(SelectItemLine);
            UpdateLineConfigs();
        }

        public void Dispose()
        {
            DataContextLineConfig?.Dispose();
        }

        /// <summary>
        /// Line index used by every LineConfig row to locate its file names; it starts at 0 and is
        /// set by ChangeLineSelect from the list box selection, independently of SelectItemLine.
        /// </summary>
        public byte LineSelectIndex;

        private void ChangeLineSelect(object obj)
        {
            // A parameter that is not a RadListBox, or a selection of -1, leaves the index
            // unchanged; the index is stored as a byte.
            var cmb = obj as RadListBox;
            if (cmb != null && cmb.SelectedIndex >= 0)
                LineSelectIndex = (byte)cmb.SelectedIndex;
        }

        private void UpdateListLines()
        {
            LinesCollection.Clear();

            for (var i = 0; i < Config.WaveFaultLocationParameters.ParametersLines.Count; i++)
                Config.WaveFaultLocationParameters.ParametersLines[i].Name = $"{Melrevio.Common.Properties.Resources.Line} {i + 1}";
            OnPropertyChanged("LinesCollection");
            OnPropertyChanged("LinesAny");

            StartOmpSignalList.Clear();
            // Keeps only matrix signals that are neither CP signals nor flex.
            StartOmpSignalList.AddRange(Config.Matrix.ImosList.Where(x => x.IsCPSignal == false && x.IsFlex == false).ToList());
            OnPropertyChanged("StartOmpSignalList");
        }

        /// <summary>
        /// Builds one row per setting suite, giving each row its suite's position as its byte
        /// index.
        /// </summary>
        private void UpdateLineConfigs()
        {
            if (Config == null || SelectItemLine == null) return;

            LineConfigList.Clear();
            EthernetInterfacesCollection.Clear();

            var i = 0;
            foreach (var settingSuite in Config.SettingSuiteList)
            {
                // With three suites and ActiveSettingsIndex 1, rows 0, 1 and 2 are built and only
                // the second name carries the Active marker; the others end in a space.
                var nameAddition = i == Config.SettingSuiteList.ActiveSettingsIndex ? $"( {Resources.Active} )" : string.Empty;
                // Owner is set in the initializer because the row's Value reads the configuration
                // through it.
                LineConfigList.Add(new LineConfig($"{settingSuite.Name} {nameAddition}", (byte)i) { Owner = this });
                i++;
            }

            // After a rebuild the collection holds exactly the selected line's one Ethernet
            // interface.
            EthernetInterfacesCollection.Add(SelectItemLine.EthernetInterface);
        }

        private void ChangeNameLine(object obj)
        {
            if (!(obj is string name)) return;

            // Drops the name when no configuration is loaded, a line switch is running, or any
            // line already has that exact name (case-sensitive Equals), so names set here differ
            // from every other line's.
            if (Config == null || _isChangeSelectItem || Config.WaveFaultLocationParameters.ParametersLines.Any(x => x.LineName.Equals(name))) return;

            LineName = name;
        }
    }

    /// <summary>
    /// Check boxes for a line's input functions: one when isWaveFault is false, four when it is
    /// true.
    /// </summary>
    internal class InputFunctionVM : ParametersViewModelBase
    {
        public bool isWaveFault;

        public InputFunctionVM(bool isWaveFault)
        {
            this.isWaveFault = isWaveFault;
        }

        public void UpdateSettings(ParametersLinesModel paramLineSelectItem)
        {
            // With no line the previous Settings stay as they were.
            if (paramLineSelectItem == null) return;

            Settings = new List<ParameterViewModelBase>
            {
                new BoolParameterCheckBoxViewModel(paramLineSelectItem.InputFunction[0].SetPoint_Param, string.Empty, Melrevio.CZGLib.Properties.Resources.UnilateralWFLOverPAR)
                {
                    Enabled = paramLineSelectItem.InputFunction[0].EditFromARMAndTerm,
                    UpdatePage = true
                }
            };
            // Reads InputFunction entries 1 to 3, so in this mode the line needs four entries;
            // each box is editable according to that entry's EditFromARMAndTerm flag.
            if (isWaveFault)
            {
                Settings.AddRange(new[]
                {
                    new BoolParameterCheckBoxViewModel(paramLineSelectItem.InputFunction[1].SetPoint_Param, string.Empty, Melrevio.CZGLib.Properties.Resources.BilateralWFLOnPAR)
                    {
                        Enabled = paramLineSelectItem.InputFunction[1].EditFromARMAndTerm,
                        UpdatePage = true
                    }, 
                    new BoolParameterCheckBoxViewModel(paramLineSelectItem.InputFunction[2].SetPoint_Param, string.Empty, Melrevio.CZGLib.Properties.Resources.UnilateralWFL)
                    {
                        Enabled = paramLineSelectItem.InputFunction[2].EditFromARMAndTerm,
                        UpdatePage = true
                    }, 
                    new BoolParameterCheckBoxViewModel(paramLineSelectItem.InputFunction[3].SetPoint_Param, string.Empty, Melrevio.CZGLib.Properties.Resources.BilateralWFL)
                    {
                        Enabled = paramLineSelectItem.InputFunction[3].EditFromARMAndTerm,
                        UpdatePage = true
                    }
                });
            }

            OnPropertyChanged("Settings");
        }
    }

    /// <summary>
    /// Row for one setting suite showing the flc file stored for that suite on the line at
    /// Owner.LineSelectIndex.
    /// </summary>
    internal class LineConfig : ViewModelBase
    {
        private string _name;
        /// <summary>
        /// Suite position, used as the index into FileNameConfigFlc.
        /// </summary>
        private readonly byte _rowSelectIndex;
        public WaveFaultLocationParamLineViewModel Owner;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Value
        {
            // A null or whitespace entry is shown as the FileNotAdded text; otherwise the stored
            // path is returned.
            get => string.IsNullOrWhiteSpace(Owner.Config.WaveFaultLocationParameters.ParametersLines[Owner.LineSelectIndex].FileNameConfigFlc[(int)_rowSelectIndex]) ? Resources.FileNotAdded : Owner.Config.WaveFaultLocationParameters.ParametersLines[Owner.LineSelectIndex].FileNameConfigFlc[(int)_rowSelectIndex];
            set
            {
                // AddOrReplaceFile and IsAddedFile derive from Value, so both are re-raised.
                Owner.Config.WaveFaultLocationParameters.ParametersLines[Owner.LineSelectIndex].FileNameConfigFlc[(int)_rowSelectIndex] = value;
                OnPropertyChanged("Value");
                OnPropertyChanged("AddOrReplaceFile");
                OnPropertyChanged("IsAddedFile");
            }
        }

        /// <summary>
        /// An empty slot gives the Add caption and IsAddedFile false; any stored name gives the
        /// replace caption and true.
        /// </summary>
        public string AddOrReplaceFile => Value.Equals(Resources.FileNotAdded) ? Resources.Add : Resources.ReplaceFIle;

        public bool IsAddedFile => !Value.Equals(Resources.FileNotAdded);

        public DelegateCommand AddConfigFileCommand { get; }
        public DelegateCommand OpenConfigFileCommand { get; }

        public LineConfig(string name, byte rowIndex)
        {
            Name = name;
            AddConfigFileCommand = new DelegateCommand(AddConfigFile);
            OpenConfigFileCommand = new DelegateCommand(OpenConfigFile);
            _rowSelectIndex = rowIndex;
        }

        private void AddConfigFile(object obj)
        {
            using (var openFile = new OpenFileDialog { Filter = Features.StringFlcFilter })
            {
                if (openFile.ShowDialog() != DialogResult.OK) return;

                // Compares file names without folders across every slot of every line, so the same
                // name cannot be added twice, even from another folder.
                if (Owner.Config.WaveFaultLocationParameters.ParametersLines.SelectMany(x => x.FileNameConfigFlc).Any(x => string.Equals(Path.GetFileName(x), Path.GetFileName(openFile.FileName))))
                {
                    Message.Error(Resources.TWFL_FileExistInArhFile);
                    return;
                }

                Value = openFile.FileName;

                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        private void OpenConfigFile(object obj)
        {
            // If the default locator is missing, the user is told and may pick an executable;
            // cancelling keeps the default path.
            var pathLocator = Features.DefaultPathx86SybenorLocator;
            if (!File.Exists(pathLocator))
            {
                Message.Error(Resources.SybenorLocator_NotFound_SpecifyPath);
                using (var fdlg = new OpenFileDialog { Filter = Features.StringExeFilter })
                {
                    if (fdlg.ShowDialog() == DialogResult.OK)
                        pathLocator = fdlg.FileName;
                }
            }

            try
            {
                // Inside a progress view, unpacks the open configuration archive into a new
                // temporary folder and starts the locator with the row's file.
                ProgressView.Execute(Resources.ProgressBar_StartingApp, () =>
                {
                    var tempPath = Utility.CreateTempFolder();
                    ArhFile.UnPack(MainViewModel.T200Static.ConfigFileName, tempPath, ArhPasswordType.Default);
                    // An existing path is passed as is; otherwise the file name of Value is looked
                    // up in the locator folder of the archive unpacked into tempPath.
                    Process.Start(pathLocator, File.Exists(Value) ? Value : Path.Combine(tempPath, Features.FolderNameOmp, Path.GetFileName(Value)));
                    // The temporary folder is deleted only after this pause, so the unpacked file
                    // still exists while the locator starts.
                    Thread.Sleep(3000);
                    Utility.DeleteRecursiveFolder(tempPath, true);
                }, false);
            }
            catch (Exception exception)
            {
                // The error is shown to the user and then rethrown to the caller.
                Message.Error(String.Format(Resources.Error0, exception.Message));
                throw;
            }
        }
    }
}
