/*
 * Lets the user pick configuration archives (one per setting set) and a core archive for a
 * terminal, unpacks them into a temporary folder, cross-checks their versions against each other
 * and the terminal, and then writes them to the terminal. Select buttons route through
 * ButtonOnClick to OpenConfig, OpenCore or OpenShRtb. Those methods set shared state
 * (_editConfigFlag, _editCoreFlag, the LZG and archive versions, _goToVersionUp4507Flag), and
 * Validate and CheckEnabledButtonApply turn that state into the Apply button's enabled state.
 * Apply sends an identification command, and its completion handler WriteFiles queues the copies.
 * When the copies finish, newer cores get a mode byte written to a status buffer, which a
 * one-second timer then polls for the result; older cores go straight to Finish. The temporary
 * folder is recreated in the constructor and deleted when the form closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Classes;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.ShIni;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Archiver;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using NLog;
using CommandType = Melrevio.ARMLib.MemoryMap.CommandType;

namespace Melrevio.ARMForms
{
    /// <summary>
    /// Форма для обновления ПО объекта
    /// </summary>
    public class TerminalSoftwareUpdater : Form, ITerminalSupport, IFileWaitObject, ISubscriber, ISubscriberWrite
    {
        /// <summary>
        /// Used as the label of the first core row, as the dialog filter, and as the default name
        /// in the core file dialog.
        /// </summary>
        private const string FileNameCore = "core.arh";
        /// <summary>
        /// Label of the optional second core row, and the file taken from the unpacked core archive
        /// for copying.
        /// </summary>
        private const string FileNameShRtb = "sh.rtb";

        #region fields

        /// <summary>
        /// Terminal being updated. The form uses its Config, ShConfigFile, file reader and writer,
        /// memory reader and writer, and memory map.
        /// </summary>
        private readonly ARMLib.Terminals.TerminalE3.Terminal _terminal;
        /// <summary>
        /// "CoreTmp" under the terminal folder. The core archive unpacks into its root, and each
        /// config row unpacks into a numbered subfolder ("0", "1", ...) that matches the row index.
        /// </summary>
        private readonly string _coreTmpFolder;
        /// <summary>
        /// Temporary copies of the selected config files, refilled by CopyCfgToTempFile;
        /// CopyFileNames sends them before the core files.
        /// </summary>
        private readonly List<string> _copyCfgFileNames = new List<string>();
        /// <summary>
        /// Core files to send (core.arh and sh.rtb paths), filled by OpenCore, OpenCoreArh and
        /// OpenShRtb.
        /// </summary>
        private readonly List<string> _copyCoreFileNames = new List<string>();

        /// <summary>
        /// One text box per config row of tableLayoutPanel1. Its index matches the row, the
        /// _fileNames entry and the unpack subfolder.
        /// </summary>
        private readonly List<TextBox> _textBoxes = new List<TextBox>();
        /// <summary>
        /// Version labels of the config rows. CheckVersions requires them all to show the same
        /// text.
        /// </summary>
        private readonly List<Label> _labelVersions = new List<Label>();
        /// <summary>
        /// Expected config file name per row. The dialog filter and the error messages are built
        /// from it.
        /// </summary>
        private readonly List<string> _fileNames = new List<string>();
        /// <summary>
        /// Core panel text boxes: index 0 is core.arh, and index 1 is sh.rtb when that row has been
        /// added.
        /// </summary>
        private readonly List<TextBox> _textBoxesPanel2 = new List<TextBox>();
        private readonly UserRecord _curUser;
        protected readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set by CheckEnabledButtonApply for a core-only update. It selects the identification
        /// command, the mode byte and the final message.
        /// </summary>
        private bool _isFirmware;
        /// <summary>
        /// Set when core and config are written together; gives mode byte 3 in
        /// FileWriterObject_MultiWriteCompleteHandler.
        /// </summary>
        private bool _isFirmwareAndConfig;
        private readonly bool _core7105;
        /// <summary>
        /// Address of the memory block looked up in the constructor; every status write, read and
        /// reply filter uses it.
        /// </summary>
        private readonly int _statusBufAddress;
        /// <summary>
        /// Ticks since the mode byte was written. The limit of 300 ticks at 1000 ms gives about
        /// five minutes before the wait gives up.
        /// </summary>
        private int _numTicks;

        /// <summary>
        /// True once a config archive has been unpacked and its basic structure accepted by
        /// OpenConfig.
        /// </summary>
        private bool _editConfigFlag = false;
        /// <summary>
        /// True once a core archive is accepted; for header-v4 archives only after sh.rtb is also
        /// chosen.
        /// </summary>
        private bool _editCoreFlag = false;
        /// <summary>
        /// Public so the caller can supply the terminal's core revision; when it is above -1,
        /// CheckRevision reads the new revision from version.ini.
        /// </summary>
        public int TermCoreRevision = -1;
        private int _newCoreRevision = -1;
        private bool logicFilesError;
        private CZGVersion _lzgConfigVers;
        private CZGVersion _lzgCoreVers;
        private ArhVersion _arhVersionConfig;
        private ArhVersion _arhVersionCore;
        private LzgConfig2 _lzgCore;
        private string _lzgFileName;
        private readonly Button _firstSelectCfgButton;
        private bool _closeFormFlag;

        private int _defaultPanelConfHeight;
        private int _defaultFormHeight;
        /// <summary>
        /// Set when the selected config or core is at or above the version threshold. The TextBoxes
        /// property then exposes only the first config row and the others are hidden.
        /// </summary>
        private bool _goToVersionUp4507Flag;
        /// <summary>
        /// Set once when moving below the threshold with several setting sets, so the extra rows
        /// are added only one time.
        /// </summary>
        private bool _goToVersionDown4507Flag;

        /// <summary>
        /// False while the terminal's full lzg file is still being read; Validate reports failure
        /// until FileReaderObjectOnSingleWaitCompleteHandler sets it back.
        /// </summary>
        private bool _fullLzgIsReady = true;
        #endregion

        public bool NeedToSendTryWrite 
        {
            get { return _curUser != null && !_curUser.IsAdjuster && _lzgCore != null && (_lzgCore.LZGVersion < _terminal.Config.LzgVersion || (_lzgCore.LZGVersion == _terminal.Config.LzgVersion && _lzgCore.Revision < _terminal.Config.LZGConfig.Revision)); } 
        }

        private List<TextBox> TextBoxes
        {
            // In up mode only row 0 is validated, unpacked and copied; the other boxes stay in
            // _textBoxes but are skipped.
            get { return !_goToVersionUp4507Flag ? _textBoxes : new List<TextBox> {_textBoxes[0]}; }
        }

        private bool CheckEnabledButtonApply()
        {
            // Decides whether Apply may be enabled, and records in
            // _isFirmware/_isFirmwareAndConfig which kind of write it will be. Any case not
            // matched below returns false.
            if (logicFilesError)
            {
                PrintMessage(Properties.Resources.ConfigUpdaterControl_Validate_Файлы_логики_различаются_);
                return false;
            }
            // When both archives are selected, their header versions must be equal.
            if (_editCoreFlag && _editConfigFlag && !(_arhVersionConfig == _arhVersionCore))
            {
                PrintMessage(Resources.TerminalSoftwareUpdater_VersionsArchivesDiffer);
                return false;
            }

            // Cleared first so a previous evaluation cannot leave a stale write mode.
            _isFirmwareAndConfig = _isFirmware = false;
            // Config only: its LZG version must match the terminal's.
            if (_editConfigFlag && !_editCoreFlag && _lzgConfigVers == _terminal.Config.LzgVersion)
                return true;

            if (_editCoreFlag)
            {
                // Core only: its LZG version must match the terminal's; this is the firmware-only
                // write.
                if (!_editConfigFlag && (_lzgCoreVers == _terminal.Config.LzgVersion))
                {
                    _isFirmware = true;
                    return true;
                }

                if (_editConfigFlag)
                {
                    // Core and config carry the same LZG version, so both are written together.
                    if (_lzgCoreVers == _lzgConfigVers)
                    {
                        _isFirmwareAndConfig = true;
                        return true;
                    }
                    
                    // Both are header v4, where the versions are not compared; every core-panel
                    // box (core.arh and sh.rtb) must be filled instead.
                    if (_arhVersionConfig == _arhVersionCore && _arhVersionCore == ArhVersion.HeaderVerion4)
                        return !_textBoxesPanel2.Any(a => string.IsNullOrEmpty(a.Text));
                }
            }

            return false;
        }

        public List<string> CopyFileNames
        {
            // Config copies come first, then core files; WriteFiles keeps this order.
            get { return _copyCfgFileNames.Concat(_copyCoreFileNames).ToList(); }
        }

        /// <summary>
        /// True when more than one setting set exists; only then are several config rows used.
        /// </summary>
        private bool IsSetSettings { get { return _terminal.ShConfigFile != null && _terminal.ShConfigFile.SettingSetList.Count > 1; } }
   
        /// <summary>
        /// Создает форму обновления ПО
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="user"></param>
        public TerminalSoftwareUpdater(ARMLib.Terminals.TerminalE3.Terminal terminal, UserRecord user = null)
        {
            _terminal = terminal;
            // Marks the update form as open on the terminal; FormClosed clears it.
            terminal.FormUpdateSoftwareOpened = true;
            var czgVersion = terminal.Config.CzgVersion;
            _curUser = user;
            // The newer write path needs both the core version and the status block in the memory
            // map; if the block is missing, the flag falls back to false.
            _core7105 = terminal.Config.VerCore >= new CZGVersion(7, 1, 0, 5);
            if (_core7105)
            {
                var memoryBlock = _terminal.MemMapManager[133];
                if (memoryBlock != null)
                    _statusBufAddress = memoryBlock.Address;
                else
                    _core7105 = false;
            }

            InitializeComponent();
            
            // The folder is deleted and recreated so files unpacked in an earlier session cannot
            // be mistaken for the current selection.
            _coreTmpFolder = Path.Combine(terminal.FullTerminalDir, "CoreTmp");
            if (Directory.Exists(_coreTmpFolder)) Directory.Delete(_coreTmpFolder, true);
            Directory.CreateDirectory(_coreTmpFolder);
            if (_terminal.ShConfigFile != null && czgVersion < (CZGVersion) "4.5.0.7")
            {
                if (_terminal.ShConfigFile.SettingSetList.Any())
                {
                    var extension = Path.GetExtension(terminal.ConfigFileName);
                    foreach (var settingSet in _terminal.ShConfigFile.SettingSetList)
                        _fileNames.Add(Path.ChangeExtension(settingSet.ConfName, extension));
                    // The active set's entry (ActiveSettingIndex is 1-based) loses its last "_"
                    // suffix, e.g. "name_2.ext" becomes "name.ext".
                    if (_fileNames.Count > _terminal.ShConfigFile.ActiveSettingIndex - 1)
                        _fileNames[_terminal.ShConfigFile.ActiveSettingIndex - 1] =
                            _fileNames[_terminal.ShConfigFile.ActiveSettingIndex - 1].Substring(0,
                                _fileNames[_terminal.ShConfigFile.ActiveSettingIndex - 1].LastIndexOf("_",
                                    StringComparison.Ordinal)) + extension;
                }
            }
            // With no setting sets there is a single row for the terminal's own config file.
            if (_fileNames.Count == 0) _fileNames.Add(terminal.ConfigFileName);
            var ind = 0;
            try 
            {
                tableLayoutPanel1.RowCount = _fileNames.Count;
                foreach (RowStyle rowStyle in tableLayoutPanel1.RowStyles) rowStyle.SizeType = SizeType.AutoSize;
                if (czgVersion < (CZGVersion) "4.1.0.0")
                {
                    Height -= panelCore.Height;
                    panelCore.Visible = false;
                }
                // One empty context menu is shared by every text box, so no default edit menu is
                // offered on them.
                var cm = new ContextMenu();
                foreach (var fileName in _fileNames)
                {
                    AddRowControl(tableLayoutPanel1, ind, fileName, cm, ArhPasswordType.Cfg, _textBoxes,
                        _labelVersions);
                    ind++;
                }
                #region init core table

                // The core table starts with the core.arh row only; the sh.rtb row is added for
                // header-v4 archives.
                ind = 0;
                tableLayoutPanel2.RowCount = 1;
                AddRowControl(tableLayoutPanel2, ind, FileNameCore, cm, ArhPasswordType.Core, _textBoxesPanel2);
                #endregion init core table
                // The base heights are stored so UpdateConfigPanel can recompute the sizes after
                // rows are hidden or shown.
                _defaultPanelConfHeight = panelConf.Height;
                panelConf.Height = _defaultPanelConfHeight + tableLayoutPanel1.Height;
                _defaultFormHeight = Height;
                Height = _defaultFormHeight + tableLayoutPanel1.Height;
                lbSoftware.Text = string.Format("{0}: {1}", Resources.TerminalSoftwareUpdater_Terminal, terminal.GetCaption());
                TrimLabelText(lbSoftware, Width);
                // Widest first-column label across both tables, applied to all of them so the
                // columns line up.
                var labelMax = Enumerable.Max(tableLayoutPanel1.Controls.OfType<Label>().Where(c => tableLayoutPanel1.GetColumn(c) == 0).Select(l => l.Width).Union(tableLayoutPanel2.Controls.OfType<Label>().Where(c => tableLayoutPanel1.GetColumn(c) == 0).Select(l => l.Width)));
                foreach (var ld in tableLayoutPanel1.Controls.OfType<Label>().Where(c => tableLayoutPanel1.GetColumn(c) == 0))
	            {
		            ld.AutoSize = false;
                    ld.Width = labelMax;
	            }
                foreach (var ld in tableLayoutPanel2.Controls.OfType<Label>().Where(c => tableLayoutPanel1.GetColumn(c) == 0))
                {
                    ld.AutoSize = false;
                    ld.Width = labelMax;
                }
                // The first config select button aligns the core table and is clicked
                // programmatically by OpenCore to prompt for a config.
                _firstSelectCfgButton = tableLayoutPanel1.Controls.OfType<Button>().First();
                // Sizes the core table's button column so its button lines up with the config
                // buttons.
                tableLayoutPanel2.ColumnStyles[3].Width = panelCore.Width - _firstSelectCfgButton.Left;
                panelCore.Height += tableLayoutPanel2.Height;
                Height += tableLayoutPanel2.Height;
                // The timer only runs while the status buffer is polled after the mode write.
                _timer.Interval = 1000;
                _timer.Tick += TimerOnTick;
                // Handlers are removed before adding so they are attached only once.
                openFileDialog.FileOk -= Common.Common.OpenSaveDialogFileOk;
                openFileDialog.FileOk += Common.Common.OpenSaveDialogFileOk;
                openFileDialog.FileOk -= OpenFileDialog1OnFileOk;
                openFileDialog.FileOk += OpenFileDialog1OnFileOk;
            }
            catch (Exception e)
            {
                // A lost connection stops construction early; other exceptions are swallowed and
                // construction ends.
                if (!CheckConnectTerminal(e))
                    return;
            }
        }

        /// <summary>
        /// Проверка наличия файлов для создания "правильной" вкладки
        /// </summary>
        /// <returns></returns>
        public bool Validate(string fileName = "")
        {
            // Checks that every visible row has an existing file, unpacks the configs, checks
            // versions against the core or terminal LZG and the logic files, and copies the
            // configs to a temp folder. It returns false while the full lzg is still being read.
            _isFirmwareAndConfig = false;
            var ind = 0;
            foreach (var tb in TextBoxes)
            {
                if (string.IsNullOrEmpty(tb.Text))
                {
                    PrintMessage(string.Format(CultureInfo.CurrentCulture, Resources.ConfigUpdaterControl_Validate_Не_выбран_файл__0__, _fileNames[ind]));
                    return false;
                }
                if (!File.Exists(tb.Text))
                {
                    PrintMessage(string.Format(CultureInfo.CurrentCulture, Resources.ConfigUpdaterControl_Validate_Файл__0__не_существует__Укажите_правильное_месторасположение_, tb.Text));
                    return false;
                }
                ind++;
            }
            // Unpacks again into the numbered subfolders, so the checks below read fresh files.
            UnpackConfigurations();
            if (_closeFormFlag) return false;
            // In emulation mode the version, logic and load checks are skipped.
            if (_terminal.WorkMode != TerminalWorkMode.Emulation)
            {
                // Uses the lzg from the unpacked core when a core is selected, otherwise the
                // terminal's own lzg file.
                _lzgFileName = _editCoreFlag && File.Exists(Path.Combine(_coreTmpFolder, Features.LzgFileName)) ? Path.Combine(_coreTmpFolder, Features.LzgFileName) : _terminal.Config.LZGConfig.FileName;
                _lzgConfigVers = getSelectedConfigVersion();
                // On a version mismatch the user is asked for a matching core archive; OpenCoreArh
                // may replace _lzgFileName through ref.
                if ((!_editCoreFlag && !CheckLzgVersion())
                    || (_editCoreFlag && _arhVersionCore != ArhVersion.HeaderVerion4 && _lzgConfigVers != _lzgCoreVers))
                {
                    Common.Common.ShowWarning(
                        Resources.ConfigUpdaterControl_Validate_DefferentVersionsCfgAndCore);
                    if (!OpenCoreArh(ref _lzgFileName)) return false;
                }
                // Header-v4 cores skip the logic and load checks.
                if (_arhVersionCore == ArhVersion.HeaderVerion4) return true;

                logicFilesError = !CheckLogicFiles(_lzgFileName);
                if (logicFilesError)
                {
                    PrintMessage(
                        string.Format(CultureInfo.CurrentCulture,
                            Resources.ConfigUpdaterControl_Validate_Файлы_логики_различаются_));
                    return false;
                }
                // If the config does not open with this lzg, the check is retried when the file
                // reader finishes the shlib.lzg read that OpenConfig queued.
                if (!CanLoadConfig(_lzgFileName))
                {
                    _fullLzgIsReady = false;
                    _terminal.FileReaderObject.WaitCompleteHandler +=
                        FileReaderObjectOnSingleWaitCompleteHandler;
                }
            }
            if (!_fullLzgIsReady) return false;
            CopyCfgToTempFile();
            return true;
        }

        /// <summary>
        /// One-shot handler: it unsubscribes first, retries the load, copies the configs,
        /// re-evaluates Apply and clears the waiting state even if the load failed.
        /// </summary>
        private void FileReaderObjectOnSingleWaitCompleteHandler(object sender)
        {
            _terminal.FileReaderObject.WaitCompleteHandler -= FileReaderObjectOnSingleWaitCompleteHandler;
            if (!CanLoadConfig(_lzgFileName))
                Common.Common.ShowError(Resources.ConfigUpdaterControl_Validate_1);
            CopyCfgToTempFile();
            buttonApply.Enabled = CheckEnabledButtonApply();
            _fullLzgIsReady = true;
        }

        /// <summary>
        /// Открывает файл прошивки
        /// </summary>
        /// <param name="lzgFileName">Имя файла прошивки</param>
        /// <returns></returns>
        private bool OpenCoreArh(ref string lzgFileName)
        {
            // Dialog-driven core selection used by Validate. It first clears the core state and
            // disables Apply, so a cancel leaves no core selected.
            if (_closeFormFlag) return false;
            openFileDialog.FileName = FileNameCore;
            openFileDialog.Filter = @"core.arh|core.arh";
            _editCoreFlag = false;
            buttonApply.Enabled = false;
            try
            {
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    PrintMessage(
                        Resources.ConfigUpdaterControl_Validate_DefferentVersionsCfgAndCore);
                    return false;
                }
                var fileName = openFileDialog.FileName;
                if (!File.Exists(fileName))
                {
                    PrintMessage(Resources.TerminalSoftwareUpdater_FileNotFound);
                    return false;
                }
                var tb = _textBoxesPanel2.FirstOrDefault();
                if (tb != null) tb.Text = fileName;
                // A previous sh.rtb row is removed before the new archive is classified.
                if (tableLayoutPanel2.RowCount > 1) RemoveRowCore();
                var arhVersion = ArhFile.GetArhVersion(fileName);
                _arhVersionCore = arhVersion;
                if (arhVersion == ArhVersion.HeaderVerion4)
                {
                    _lzgCoreVers = (CZGVersion) "0.0.0.0";
                    AddRowCore();
                    _editCoreFlag = OpenShRtb(tableLayoutPanel2.RowCount - 1);
                    return _editCoreFlag;
                }
                ShowStatusBarInfo(Resources.TerminalSoftwareUpdater_software_file_check);
                // Unpacks with the core password into the root of the temp folder; a failure goes
                // to the catch below.
                ArhHelper.UnPack(fileName, _coreTmpFolder, Features.CorePass);
                _editCoreFlag = true;
                if (!_curUser.IsAdjuster) CheckRevision(_coreTmpFolder);
                var lzgCorePath = Path.Combine(_coreTmpFolder, Features.LzgFileName);
                if (!File.Exists(lzgCorePath))
                {
                    PrintMessage(Resources.ConfigUpdaterControl_Validate_Отсутствует_файл_ShLib_lzg_в_прошивке_);
                    return false;
                }
                var lzgConfig = new LzgConfig2();
                lzgConfig.Load(lzgCorePath, true , fileName);
                // Chooses the config subfolder: 0 without setting sets or in up mode, otherwise
                // the active set's (ActiveSettingIndex 2 gives "1").
                var i = (_terminal.ShConfigFile == null || !_terminal.ShConfigFile.SettingSetList.Any() || _goToVersionUp4507Flag) ? 0 : _terminal.ShConfigFile.ActiveSettingIndex - 1;
                var coreLzgVersion = CommFunc.GetLZGVersion(Path.Combine(_coreTmpFolder, i.ToString(CultureInfo.CurrentCulture), Path.ChangeExtension(Path.GetFileName(_terminal.ConfigFileName), Features.CzgFileExtension)));
                _lzgCoreVers = lzgConfig.LZGVersion;
                _lzgCore = lzgConfig;
                // The core's lzg must carry the same LZG version as the selected config.
                if (lzgConfig.LZGVersion != coreLzgVersion)
                {
                    Common.Common.ShowError(Resources.ConfigUpdaterControl_Validate_WrongLzgVer);
                    PrintMessage(Resources.ConfigUpdaterControl_Validate_WrongLzgVer);
                    return false;
                }
                // Hands the core's lzg back to Validate and records core.arh and its sh.rtb for
                // copying.
                lzgFileName = lzgCorePath;
                _copyCoreFileNames.Clear();
                _copyCoreFileNames.Add(fileName);
                _copyCoreFileNames.Add(Path.Combine(_coreTmpFolder, "sh.rtb"));
                _isFirmwareAndConfig = true;
                return true;
            }
            catch (Exception e)
            {
                if (!CheckConnectTerminal(e))
                    return false;
                // Any other failure leaves the core unselected and shows the exception text.
                _editCoreFlag = false;
                Common.Common.ShowError(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Нажатие кнопки "Применить"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            try {
                // The user must confirm before anything is sent.
                if (Common.Common.ShowInfoYesNo(Melrevio.Common.Properties.Resources.RequestContinue) !=
                    DialogResult.Yes) return;
                PrintMessage(string.Empty);
                var aid = new ARMIdentificator(_terminal, _curUser.Name);
                // A downgrade by a non-adjuster only sends TryWrite and logs the refusal; no files
                // are written.
                if (NeedToSendTryWrite)
                {
                    aid.SendIdentificationCommand(CommandType.TryWrite);
                    Log.Info(Properties.Resources.UserCannotUpdateToOlderVersion);
                    PrintMessage(Properties.Resources.UserCannotUpdateToOlderVersion);
                    return;
                }
                // The form stays disabled with a marquee until Finish or OnError, and WriteFiles
                // runs once identification completes.
                Enabled = false;
                progressBar1.Visible = true;
                aid.CompleteHandler += WriteFiles;
                // The command depends on _isFirmware, which CheckEnabledButtonApply last set.
                aid.SendIdentificationCommand(_isFirmware ? CommandType.WriteCoreOnly : CommandType.WriteCoreOnlyRebootRuncZG);
            }
            catch (Exception ex)
            {
                if (!CheckConnectTerminal(ex))
                    return;
            }
        }

        /// <summary>
        /// Adds rows for setting sets 1..n-1 beside the existing row 0 and appends their names, so
        /// _fileNames ends with one entry per set.
        /// </summary>
        private void UpdateConfigTableDown4507()
        {
            tableLayoutPanel1.RowCount = _terminal.ShConfigFile.SettingSetList.Count;
            var cm = new ContextMenu();
            var extension = Path.GetExtension(_terminal.ConfigFileName);
            for (var i = 1; i < _terminal.ShConfigFile.SettingSetList.Count; i++)
            {
                var fileName = Path.ChangeExtension(_terminal.ShConfigFile.SettingSetList[i].ConfName, extension);
                _fileNames.Add(fileName);
                AddRowControl(tableLayoutPanel1, i, fileName, cm, ArhPasswordType.Cfg, _textBoxes, _labelVersions);
            }
        }

        #region methods

        /// <summary>
        /// Builds one four-column row: name label, read-only path box, version label and select
        /// button. The button's Tag holds {rowIndex, type}, which ButtonOnClick reads.
        /// </summary>
        private void AddRowControl(TableLayoutPanel tableLayoutPanel, int rowIndex, string fileName, ContextMenu cm, ArhPasswordType type, ICollection<TextBox> textBoxes = null, 
            ICollection<Label> labelVersions = null)
        {
            var l = new Label { Text = fileName, AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
            tableLayoutPanel.Controls.Add(l, 0, rowIndex);
            var tb = new TextBox { Dock = DockStyle.Fill, BackColor = SystemColors.Control, ContextMenu = cm};
            tb.KeyPress += textBoxCore_KeyPress;
            tb.KeyDown += textBoxCore_KeyDown;
            tableLayoutPanel.Controls.Add(tb, 1, rowIndex);
            if (textBoxes != null) textBoxes.Add(tb);
            var lv = new Label { Text = string.Empty, AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleCenter };
            tableLayoutPanel.Controls.Add(lv, 2, rowIndex);
            if (labelVersions != null) labelVersions.Add(lv);
            var b = new Button { Text = Resources.ConfigUpdaterControl_Initialize_SelectButtonText, Tag = new ArrayList {rowIndex, type}, Dock = DockStyle.Left};
            b.Click += ButtonOnClick;
            tableLayoutPanel.Controls.Add(b, 3, rowIndex);
        }

        /// <summary>
        /// Removes and disposes every control in the last row, then drops the matching text box
        /// only when that index exists.
        /// </summary>
        private void RemoveRowControl(TableLayoutPanel tableLayoutPanel, IList<TextBox> textBoxes)
        {
            var rowIndex = tableLayoutPanel.RowCount - 1;
            Enumerable.Range(0, tableLayoutPanel.ColumnCount).Each(i =>
            {
                var child = tableLayoutPanel.GetControlFromPosition(i, rowIndex);
                tableLayoutPanel.Controls.Remove(child);
                child.Dispose();
            });
            tableLayoutPanel.RowCount--;
            if (rowIndex < textBoxes.Count) textBoxes.RemoveAt(rowIndex);
        }

        private static void TrimLabelText(Control label, int maxWidth)
        {
            // Shortens text that is wider than 90% of maxWidth. Example: width 500 against max 400
            // gives rate 0.68, so a 50-character caption keeps 34 characters plus the dots.
            if (label.Width <= maxWidth * 0.9) return;
            var rate = maxWidth * 0.85 / label.Width;
            label.Text = label.Text.Substring(0, (int)(label.Text.Length * rate)) + Resources.ThreeDots;
        }
        
        /// <summary>
        /// Поиск номера версии прошивки
        /// </summary>
        private void CheckRevision(string folder)
        {
            // With a known terminal revision, reads the new revision from version.ini; otherwise
            // requests the terminal's sh.rtb.
            if (!Directory.Exists(folder)) return;
            if (TermCoreRevision > -1)
            {
                var iniPath = Path.Combine(_coreTmpFolder, "version.ini");
                if (File.Exists(iniPath))
                {
                    var ini = new XmlINIReader(iniPath, false);
                    try
                    {
                        // Takes the second ';'-separated part of RELEASE/PATH as an integer, e.g.
                        // "x;123" gives 123. A missing part or bad number is only logged.
                        var value = ini.ReadString("RELEASE", "PATH", string.Empty).Split(';')[1];
                        _newCoreRevision = int.Parse(value);
                    }
                    catch (Exception ex)
                    {
                        Log.Info(ex.Message);
                    }
                }
            }
            else
            {
                var shRtb = Path.Combine(_coreTmpFolder, FileNameShRtb);
                if (File.Exists(shRtb))
                {
                    var srcPath = Path.Combine(_terminal.HDD[0], FileNameShRtb);
                    // Queued with this form as wait object; the IFileWaitObject handlers below do
                    // nothing with the result.
                    _terminal.fileManager.AddTask((int)SysTasks.LoadSHFiles, 0, FileOperationType.Recieve, srcPath, srcPath, this);
                }
            }
        }

        /// <summary>
        /// Completion of the sh.rtb task is ignored.
        /// </summary>
        void IFileWaitObject.Handle(object filetask) { }

        void IFileWaitObject.HandleError(object filetask) { }

        /// <summary>
        /// Handles a core.arh picked in the core panel: unpacks it, reads its lzg, and checks it
        /// against the selected config or the terminal, switching the config table layout when the
        /// version threshold is crossed.
        /// </summary>
        private void OpenCore(string fileName, int index)
        {
            try
            {
                // The path is shown before unpacking; the catch clears it again on failure.
                _textBoxesPanel2[index].Text = fileName;
                PrintMessage(string.Empty);
                ShowStatusBarInfo(Resources.TerminalSoftwareUpdater_software_file_check);
                ArhHelper.UnPack(fileName, _coreTmpFolder, Features.CorePass);
                // Closing the form during the unpack stops the processing.
                if (_closeFormFlag)
                {
                    ClearStatusBarInfo();
                    return;
                }
                if (!_curUser.IsAdjuster) CheckRevision(_coreTmpFolder);
                var lzgCorePath = Path.Combine(_coreTmpFolder, Features.LzgFileName);
                // Without an lzg file nothing is evaluated, and Apply stays disabled from
                // ButtonOnClick.
                if (!File.Exists(lzgCorePath)) return;
                var lzgConfig = new LzgConfig2();
                lzgConfig.Load(lzgCorePath, true, fileName);
                _lzgCore = lzgConfig;
                _lzgCoreVers = lzgConfig.LZGVersion;
                var arhVersion = ArhFile.GetArhVersion(fileName);
                _arhVersionCore = arhVersion;
                if (arhVersion == ArhVersion.HeaderVerion4)
                {
                    if (_terminal.Config.CzgVersion < (CZGVersion)"4.5.0.9")
                        _lzgCoreVers = (CZGVersion) "0.0.0.0";
                    if (!(tableLayoutPanel2.RowCount > 1))
                        AddRowCore();
                    buttonApply.Enabled = CheckEnabledButtonApply();
                    return;
                }
                _editCoreFlag = true;
                if (tableLayoutPanel2.RowCount > 1) RemoveRowCore();
                // Here sh.rtb is listed before core.arh.
                _copyCoreFileNames.Clear();
                _copyCoreFileNames.Add(Path.Combine(_coreTmpFolder, FileNameShRtb));
                _copyCoreFileNames.Add(fileName);
                _goToVersionUp4507Flag = lzgConfig.LZGVersion >= (CZGVersion) "4.1.0.7";
                if (lzgConfig.LZGVersion < (CZGVersion) "4.1.0.7" && _terminal.Config.LzgVersion >= (CZGVersion) "4.1.0.7" && _terminal.Config91.SettingsGroupCount > 1 && _terminal.ShConfigFile != null && _terminal.ShConfigFile.SettingSetList.Count < 2)
                {
                    Common.Common.ShowError(Resources.ConfigUpdaterControl_NotUpdateOldVersion);
                    ClearStatusBarInfo();
                    return;
                }
                // Going down with several sets expands the config table to one row per set, once.
                if (lzgConfig.LZGVersion < (CZGVersion)"4.1.0.7" && _terminal.Config.LzgVersion >= (CZGVersion)"4.1.0.7" && IsSetSettings && !_goToVersionDown4507Flag)
                {
                    _goToVersionDown4507Flag = true;
                    UpdateConfigTableDown4507();
                }
                UpdateConfigPanel();
                // In up mode an empty first row means no config is selected.
                if (_goToVersionUp4507Flag && string.IsNullOrEmpty(TextBoxes[0].Text)) _editConfigFlag = false;
                // A config whose identity check failed gets its version re-read under the
                // single-row layout.
                if (_goToVersionUp4507Flag && _editConfigFlag && _lzgConfigVers == "-1.-1.-1.-1")
                    _lzgConfigVers = getSelectedConfigVersion();
                // Versions are judged only when no config is involved or every visible row is
                // filled.
                if (!_editConfigFlag || TextBoxes.All(tb => !string.IsNullOrEmpty(tb.Text)))
                {
                    if ((!_editConfigFlag && _terminal.Config.LzgVersion == lzgConfig.LZGVersion) || (_editConfigFlag && (_lzgConfigVers == lzgConfig.LZGVersion || _lzgConfigVers == "0.0.0.0")))
                    {
                        buttonApply.Enabled = CheckEnabledButtonApply();
                        ClearStatusBarInfo();
                        return;
                    }
                    // A mismatching config is an error. With no config, the user is warned and the
                    // first config dialog opens at once.
                    if (_editConfigFlag)
                    {
                        Common.Common.ShowError(Resources.ConfigUpdaterControl_Validate_WrongLzgVer);
                        PrintMessage(Resources.ConfigUpdaterControl_Validate_WrongLzgVer);
                        ClearStatusBarInfo();
                    }
                    else
                    {
                        Common.Common.ShowWarning(
                            Resources.ConfigUpdaterControl_ValidateNewFirmware);
                        ButtonOnClick(_firstSelectCfgButton, null);
                    }
                }
                else ClearStatusBarInfo();
            }
            catch (Exception e)
            {
                if (!CheckConnectTerminal(e))
                    return;
                ClearStatusBarInfo();
                // The core selection is undone; the layout is recomputed from the config version
                // alone when a config is selected.
                _editCoreFlag = false;
                _textBoxesPanel2[index].Text = string.Empty;
                Common.Common.ShowError(e.Message);
                if (_editConfigFlag)
                {
                    _goToVersionUp4507Flag = _lzgConfigVers >= (CZGVersion)"4.5.0.7";
                    UpdateConfigPanel();
                }
                if (TextBoxes.All(tb => !string.IsNullOrEmpty(tb.Text))) buttonApply.Enabled = CheckEnabledButtonApply();
            }
        }

        /// <summary>
        /// Dialog variant used by OpenCoreArh for header-v4 cores. It appends every core-panel path
        /// to the copy list.
        /// </summary>
        private bool OpenShRtb(int index)
        {
            if (_closeFormFlag) return false;
            openFileDialog.FileName = FileNameShRtb;
            openFileDialog.Filter = @"sh.rtb|sh.rtb";
            if (openFileDialog.ShowDialog() != DialogResult.OK) return false;
            _textBoxesPanel2[index].Text = openFileDialog.FileName;
            _textBoxesPanel2.Each(a => _copyCoreFileNames.Add(a.Text));
            return true;
        }

        /// <summary>
        /// Variant used by the sh.rtb row button. The core counts as selected only when both core
        /// boxes are filled.
        /// </summary>
        private void OpenShRtb(string fileName, int index)
        {
            if (index >= _textBoxesPanel2.Count) return;
            _textBoxesPanel2[index].Text = fileName;
            _textBoxesPanel2.Each(a => _copyCoreFileNames.Add(a.Text));
            _editCoreFlag = !_textBoxesPanel2.Any(a => string.IsNullOrEmpty(a.Text));
            ClearStatusBarInfo();
            buttonApply.Enabled = CheckEnabledButtonApply();
        }

        /// <summary>
        /// Просто печать сообщения в метку - сообщения может и не быть
        /// </summary>
        /// <param name="message"></param>
        private void PrintMessage(string message)
        {
            // The red message label; an empty string clears it.
            labelMessage.Text = message;
        }
        #endregion methods

        private void button1_Click(object sender, EventArgs e)
        {
            // Set before Close so running unpack and dialog steps stop early.
            _closeFormFlag = true;
            Close();
        }

        private void TerminalSoftwareUpdater_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape sets DialogResult, which closes the form when it is shown modally.
            if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
        }

        private void OpenFileDialog1OnFileOk(object sender, CancelEventArgs cancelEventArgs)
        {
            var dialog = (OpenFileDialog)sender;
            try
            {
                // Keeps the dialog open unless the chosen file name equals one of the
                // ';'-separated names before the first '|'. Example: filter "a.x;b.x|a.x;b.x"
                // accepts only a.x or b.x.
                if (dialog != null && dialog.Filter.Split('|')[0].Split(';').All(name => name != Path.GetFileName(dialog.FileName)))
                    cancelEventArgs.Cancel = true;
            }
            catch (Exception)
            {
                // An unparsable filter also keeps the dialog open.
                cancelEventArgs.Cancel = true;
            }
        }

        private void ButtonOnClick(object sender, EventArgs eventArgs)
        {
            var button = sender as Button;
            // Ignored after closing, without terminal state, or when not raised by a button; the
            // row index and file type come from the Tag set in AddRowControl.
            if (_closeFormFlag || _terminal.TermStateNode == null || button == null) return;
            var arr = (ArrayList)button.Tag;
            var index = (int)arr[0];
            var type = (ArhPasswordType)arr[1];
            var filter = string.Empty;
            if (type == ArhPasswordType.Cfg)
            {
                // In up mode the terminal's own config name is offered. Otherwise row 0 starts
                // empty and other rows show their expected name.
                openFileDialog.FileName = _editCoreFlag && _goToVersionUp4507Flag ? _terminal.ConfigFileName : index == 0 ? string.Empty : _fileNames[index];
                // In up mode the terminal config name is also allowed, e.g. "main.x;set2.x" when
                // row names differ.
                filter = (_editCoreFlag && _goToVersionUp4507Flag && _fileNames[index] != _terminal.ConfigFileName ? _terminal.ConfigFileName + ";" : string.Empty) + _fileNames[index];
            }
            else if (type == ArhPasswordType.Core)
            {
                openFileDialog.FileName = filter = FileNameCore;
            }
            else if (type == ArhPasswordType.ShRtb)
            {
                openFileDialog.FileName = filter = FileNameShRtb;
            }
            openFileDialog.Filter = filter + @"|" + filter;
            // Existence checks are off; OpenFileDialog1OnFileOk enforces the allowed names
            // instead.
            openFileDialog.CheckFileExists = openFileDialog.CheckPathExists = false;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Apply stays disabled until the open method re-evaluates it.
                buttonApply.Enabled = false;
                if (type == ArhPasswordType.Cfg)
                {
                    OpenConfig(openFileDialog.FileName, index);
                    return;
                }
                if (type == ArhPasswordType.Core)
                {
                    OpenCore(openFileDialog.FileName, index);
                    return;
                }
                if (type == ArhPasswordType.ShRtb)
                {
                    OpenShRtb(openFileDialog.FileName, index);
                    return;
                }
            }
            else
            {
                if (_editCoreFlag && (
                    (!_editConfigFlag && _terminal.Config != null && _lzgCoreVers != _terminal.Config.LzgVersion)
                    || (_editConfigFlag && _lzgCoreVers != _lzgConfigVers && _lzgCoreVers != "0.0.0.0" && _lzgConfigVers != "0.0.0.0" && _lzgConfigVers != "1.1.1.1")))
                    PrintMessage(_editConfigFlag
                        ? Resources.ConfigUpdaterControl_Validate_WrongLzgVer
                        : Resources.ConfigUpdaterControl_ValidateNewFirmware);
            }
        }

        private void OpenConfig(string pathFileName, int index)
        {
            try
            {
                ShowStatusBarInfo(Resources.TerminalSoftwareUpdater_configuration_files_check);
                buttonApply.Enabled = false;
                // Each row unpacks into its own subfolder, cleared first so files from a previous
                // pick cannot remain.
                var tmpDir = Path.Combine(_coreTmpFolder, index.ToString());
                if (Directory.Exists(tmpDir))
                    Directory.Delete(tmpDir , true);
                ArhHelper.UnPack(pathFileName, tmpDir, Features.ConfPass);
                // The archive must contain the terminal config's name with the CZG extension;
                // otherwise every config selection is cleared via CheckFirmwareUpdate.
                var cfgFileName = Path.Combine(tmpDir, Path.ChangeExtension(Path.GetFileName(_terminal.ConfigFileName), Features.CzgFileExtension));
                var logic = string.Empty;
                var logic1 = string.Empty;
                var logicFileName = string.Empty;
                var modelFileName = string.Empty;
                var selectedFile = Path.GetFileName(pathFileName);
                if (!File.Exists(cfgFileName))
                {
                    Common.Common.ShowError(
                        string.Format(
                            Resources.ConfigUpdaterControl_InvalidFileStructure));
                    ClearStatusBarInfo();
                    CheckFirmwareUpdate();
                    return;
                }
                
                _editConfigFlag = true;
                var arhVersion = ArhFile.GetArhVersion(pathFileName);
                _arhVersionConfig = arhVersion;
                var czgVersion = CommFunc.GetCZGVersion(cfgFileName);
                var goToVersion4507Flag = _terminal.Config.CzgVersion >= (CZGVersion)"4.5.0.7";
                // For older configs with several sets, row 0 must be picked under its exact
                // expected name.
                if (czgVersion < (CZGVersion)"4.5.0.7" && _fileNames.Count > 1 && index == 0 && selectedFile != _fileNames[index])
                {
                    Common.Common.ShowError(string.Format(
                        Resources.TerminalSoftwareUpdater_SelectFile,
                        _fileNames[index]));
                    _textBoxes[index].Text = string.Empty;
                    ClearStatusBarInfo();
                    return;
                }
                
                // The selected config decides whether the table collapses to a single row.
                _goToVersionUp4507Flag = czgVersion >= (CZGVersion)"4.5.0.7";
                // Names with "_" are rejected when the layouts disagree: a new-style file with "_"
                // for a terminal name without one, or an old-style file when the terminal name has
                // "_" and sets exist.
                if ((_goToVersionUp4507Flag && selectedFile.Contains("_") && !_terminal.ConfigFileName.Contains("_"))
                    || (!_goToVersionUp4507Flag && _terminal.ConfigFileName.Contains("_") && _terminal.ShConfigFile != null && _terminal.ShConfigFile.SettingSetList.Any()))
                {
                    Common.Common.ShowError(string.Format(Resources.IncorrectSymbolsInFilePath, "_"));
                    _textBoxes[index].Text = string.Empty;
                    ClearStatusBarInfo(); 
                    return;
                }
                // Going below the threshold is refused for terminals with several settings groups
                // but fewer than two setting sets.
                if (!_goToVersionUp4507Flag && goToVersion4507Flag && _terminal.Config91.SettingsGroupCount > 1 && _terminal.ShConfigFile != null && _terminal.ShConfigFile.SettingSetList.Count < 2)
                {
                    Common.Common.ShowError(Resources.ConfigUpdaterControl_NotUpdateOldVersion);
                    ClearStatusBarInfo();
                    return;
                }
                if (!_goToVersionUp4507Flag && goToVersion4507Flag && IsSetSettings && !_goToVersionDown4507Flag)
                {
                    _goToVersionDown4507Flag = true;
                    UpdateConfigTableDown4507();
                }
                // When the terminal has a project, the flex logic and IEC 61850 model files named
                // in the archive's Project section must be present in the unpacked folder; only
                // the part before ';' is used.
                if (_terminal.Config91 != null && _terminal.Config91.Project != null)
                {
                    if (czgVersion >= (CZGVersion)"4.5.0.8" &&
                        !string.IsNullOrEmpty(_terminal.Config91.Project.LogicSchemeFileName))
                    {
                        logic1 = Path.Combine(tmpDir,
                            Path.GetFileName(_terminal.Config91.Project.LogicSchemeFileName));
                    }
                    if (!string.IsNullOrEmpty(_terminal.Config91.Project.LogicSchemeFileName))
                    {
                        logic = Path.Combine(tmpDir,
                            Path.GetFileName(_terminal.Config91.Project.LogicFileName));
                    }


                    logicFileName = new XmlINIReader(cfgFileName, false).ReadString("Project", "FileNameFlexLog", string.Empty).Split(';')[0];
                    modelFileName = new XmlINIReader(cfgFileName, false).ReadString("Project", "FileNameModel61850", string.Empty).Split(';')[0];

                    if (!string.IsNullOrWhiteSpace(logicFileName))
                    {
                        logicFileName = Path.Combine(tmpDir,
                            Path.GetFileName(logicFileName));
                        if (!File.Exists(logicFileName))
                        {
                            Common.Common.ShowError(
                                string.Format(
                                    Resources
                                        .TerminalSoftwareUpdater_There_is_no_logic_file_flex_in_archive,
                                    Path.GetFileName(logicFileName)));
                            CheckFirmwareUpdate();
                            return;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(modelFileName))
                    {
                        modelFileName = Path.Combine(tmpDir,
                            Path.GetFileName(modelFileName));
                        if (!File.Exists(modelFileName))
                        {
                            Common.Common.ShowError(
                                string.Format(
                                    Resources
                                        .TerminalSoftwareUpdater_There_is_no_file_iec61850_in_archive,
                                    Path.GetFileName(modelFileName)));
                            CheckFirmwareUpdate();
                            return;
                        }
                    }
                }

                // In up mode the path always goes into row 0.
                UpdateConfigPanel();
                if (_goToVersionUp4507Flag) index = 0;
                _textBoxes[index].Text = pathFileName;
                if (_closeFormFlag)
                {
                    ClearStatusBarInfo();
                    return;
                }
                // The caret is moved to the end so the file name part of a long path is visible.
                _textBoxes[index].SelectionStart = pathFileName.Length;
                _textBoxes[index].SelectionLength = 0;
                // Checks run only when every row is filled, or in single-row up mode; otherwise
                // the version is marked as unset and the form waits.
                if (_textBoxes.All(tb => !string.IsNullOrEmpty(tb.Text)) || _goToVersionUp4507Flag)
                {
                    PrintMessage(string.Empty);
                    // Several rows must agree in CZG and LZG version and version label.
                    if (!_goToVersionUp4507Flag && !CheckVersions())
                    {
                        _lzgConfigVers = "-1.-1.-1.-1";
                        Common.Common.ShowError(Resources.TerminalSoftwareUpdater_ButtonOnClick_configuration_files_identity_error);
                        PrintMessage(Resources.TerminalSoftwareUpdater_ButtonOnClick_configuration_files_identity_error);
                        ClearStatusBarInfo();
                        return;
                    }
                    // The tables stay disabled until UpdateButtonApply. The queued read fetches
                    // the terminal's shlib.lzg for the deferred load check in Validate.
                    tableLayoutPanel1.Enabled = tableLayoutPanel2.Enabled = false;
                    _terminal.FileReaderObject.AddFileToRead(WaitFiles.SingleConfigFile, Path.Combine(_terminal.HDD[0], "shlib.lzg"), _terminal.Config.LZGConfig.FileName);
                    UpdateButtonApply(pathFileName);
                    return;
                }
                ClearStatusBarInfo();
                _lzgConfigVers = "-1.-1.-1.-1";
            }
            catch (Exception ex)
            {
                if (!CheckConnectTerminal(ex))
                    return;
                _labelVersions[index].Text = string.Empty;
                CheckFirmwareUpdate();
                Common.Common.ShowError(ex.Message);
                ClearStatusBarInfo();
            }
        }

        /// <summary>
        /// Shows only row 0 in up mode, or every row otherwise, then resizes panel and form from
        /// the stored base heights.
        /// </summary>
        private void UpdateConfigPanel()
        {
            if (_goToVersionUp4507Flag)
            {
                for (var i = 1; i < tableLayoutPanel1.RowCount; i++)
                {
                    foreach (var ctrl in tableLayoutPanel1.Controls.OfType<Control>().Where(c => tableLayoutPanel1.GetRow(c) != 0))
                    {
                        ctrl.Visible = false;
                    }
                }
                // Controls[0] is row 0's label, added first; with several sets it shows the
                // terminal's config name.
                tableLayoutPanel1.Controls[0].Text = _fileNames.Count > 1 ? _terminal.ConfigFileName : _fileNames[0];
            }
            else
            {
                foreach (var c in tableLayoutPanel1.Controls) ((Control)c).Visible = true;
                tableLayoutPanel1.Controls[0].Text = _fileNames[0];
            }
            panelConf.Height = _defaultPanelConfHeight + tableLayoutPanel1.Height;
            Height = _defaultFormHeight + tableLayoutPanel1.Height + tableLayoutPanel2.Height;
        }

        private void UpdateButtonApply(string fileName = "")
        {
            try
            {
                // Validate runs first and short-circuits, so a failed validation never reaches
                // CheckEnabledButtonApply.
                buttonApply.Enabled = Validate(fileName) && CheckEnabledButtonApply();
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(ex.Message);
            }
            // The tables are re-enabled even when validation throws.
            tableLayoutPanel1.Enabled = tableLayoutPanel2.Enabled = true;
            ClearStatusBarInfo();
        }

        /// <summary>
        /// Copies the selected configs into a fresh GUID-named subfolder so earlier copies are
        /// never reused.
        /// </summary>
        private void CopyCfgToTempFile()
        {
            _copyCfgFileNames.Clear();
            var tempPath = Path.Combine(_coreTmpFolder, Guid.NewGuid().ToString());
            if (Directory.Exists(tempPath)) Common.Common.DeleteRecursiveFolder(tempPath, true);
            Directory.CreateDirectory(tempPath);
            // In up mode with several sets, the single selected file is copied once under every
            // expected set name.
            if (_goToVersionUp4507Flag && IsSetSettings)
            {
                foreach (var filename in _fileNames)
                {
                    var cfgPath = Path.Combine(tempPath, filename);
                    File.Copy(TextBoxes[0].Text, cfgPath);
                    _copyCfgFileNames.Add(cfgPath);
                }
            }
            else
            {
                // Otherwise each visible row is copied under its own file name.
                TextBoxes.ForEach(tb =>
                {
                    var cfgPath = Path.Combine(tempPath, Path.GetFileName(tb.Text));
                    File.Copy(tb.Text, cfgPath);
                    _copyCfgFileNames.Add(cfgPath);
                });
            }
        }

        #region check methods
        /// <summary>
        /// Subfolder indexes match OpenConfig's, so the other checks can find each row's files.
        /// </summary>
        private void UnpackConfigurations()
        {
            var ind = 0;
            foreach (var tb in TextBoxes)
            {
                ArhHelper.UnPack(tb.Text, Path.Combine(_coreTmpFolder, ind.ToString()), Features.ConfPass);
                ind++;
            }
        }

        private bool CheckLzgVersion()
        {
            // A terminal without a config passes the check.
            return _terminal.Config == null || _terminal.Config.LzgVersion == getSelectedConfigVersion();
        }

        private CZGVersion getSelectedConfigVersion()
        {
            // Same subfolder choice as OpenCoreArh and CanLoadConfig: 0 or the active set's index.
            var i = (_terminal.ShConfigFile == null || !_terminal.ShConfigFile.SettingSetList.Any() || _goToVersionUp4507Flag)? 0 : _terminal.ShConfigFile.ActiveSettingIndex - 1;
            return CommFunc.GetLZGVersion(Path.Combine(_coreTmpFolder, i.ToString(), Path.ChangeExtension(Path.GetFileName(_terminal.ConfigFileName), Features.CzgFileExtension)));
        }

        /// <summary>
        /// Test-opens the selected config with the given lzg; any exception means it cannot be
        /// loaded.
        /// </summary>
        private bool CanLoadConfig(string lzgFileName)
        {
            try 
            {
                var i = (_terminal.ShConfigFile == null || !_terminal.ShConfigFile.SettingSetList.Any() || _goToVersionUp4507Flag) ? 0 : _terminal.ShConfigFile.ActiveSettingIndex - 1;
                CzgConfigFactory.Open(lzgFileName, Path.Combine(_coreTmpFolder, i.ToString(), Path.ChangeExtension(Path.GetFileName(_terminal.ConfigFileName), Features.CzgFileExtension)), "", "", true, false);
            }
            catch (Exception) 
            {
                return false;
            }
            return true;
        }

        
        private bool CheckVersions()
        {
            var _versions = new List<CZGVersion>();
            var _lzgVersions = new List<CZGVersion>();
            var ind = 0;
            foreach (var tb in TextBoxes)
            {
                _versions.Add(CommFunc.GetCZGVersion(Path.Combine(_coreTmpFolder, ind.ToString(CultureInfo.CurrentCulture), Path.ChangeExtension(Path.GetFileName(_terminal.ConfigFileName), Features.CzgFileExtension))));
                _lzgVersions.Add(CommFunc.GetLZGVersion(Path.Combine(_coreTmpFolder, ind.ToString(CultureInfo.CurrentCulture), Path.ChangeExtension(Path.GetFileName(_terminal.ConfigFileName), Features.CzgFileExtension))));
                ind++;
            }
            // Versions are compared by string. No rows pass; otherwise all CZG versions, LZG
            // versions and version labels must equal the first row's.
            var b = _versions.Count <= 0
                || (_versions.TrueForAll(v => v.ToString().Equals(_versions[0].ToString())) 
                    && _lzgVersions.TrueForAll(v => v.ToString().Equals(_lzgVersions[0].ToString())) 
                    && _labelVersions.TrueForAll(l => l.Text == _labelVersions[0].Text));
            return b;
        }
  
        private bool CheckLogicFiles(string lzgFileName)
        {
            // With one config or in up mode there is nothing to compare.
            if (_fileNames.Count == 1 || _goToVersionUp4507Flag) return true;
            if (_fileNames.Count > 1)
            {
                // The active set's config gives the logic file names to compare against.
                var i = _terminal.ShConfigFile.ActiveSettingIndex - 1;
                var cfg = CzgConfigFactory.Open(lzgFileName, Path.Combine(_coreTmpFolder, i.ToString(), Path.ChangeExtension(Path.GetFileName(_terminal.ConfigFileName), Features.CzgFileExtension)), "", "", true, false);
                var project = cfg.Project;
                var logicFile = project.LogicFile;
                var ind = 0;
                foreach (var tb in TextBoxes)
                {
                    // Every other row must contain the hard logic file and match it. The flex file
                    // is compared only when named and present in that row.
                    if (ind != i) //пропускаем текущий файл
                    {
                        if (File.Exists(Path.Combine(_coreTmpFolder, ind.ToString(), logicFile.HardFileName)))
                        {
                            if (!EqualsLogicFiles(
                                Path.Combine(_coreTmpFolder, ind.ToString(), logicFile.HardFileName),
                                Path.Combine(_coreTmpFolder, i.ToString(), logicFile.HardFileName), cfg))
                                return false;
                        }
                        else
                            return false;
                        if (
                            !string.IsNullOrEmpty(logicFile.FlexFileName) &&
                            File.Exists(Path.Combine(_coreTmpFolder, ind.ToString(), logicFile.FlexFileName)))
                        {
                            if (!EqualsLogicFiles(
                                Path.Combine(_coreTmpFolder, ind.ToString(), logicFile.FlexFileName),
                                Path.Combine(_coreTmpFolder, i.ToString(), logicFile.FlexFileName), cfg))
                                return false;
                        }
                    }
                    ind++;
                }
            }
            return true;
        }

        private static bool EqualsLogicFiles(string nameFile1, string nameFile2, CzgConfigBase config)
        {
            if (config.VerCore < (CZGVersion) "7.1.0.2") return File.ReadAllText(nameFile1).Equals(File.ReadAllText(nameFile2));
            var logFile1 = new LogicEditor.MainLogicScheme();
            logFile1.Load(nameFile1, null);
            var logFile2 = new LogicEditor.MainLogicScheme();
            logFile2.Load(nameFile2, null);
            if (logFile1.compiledDSPLogic == logFile2.compiledDSPLogic && logFile1.compiledTempAdressMap == logFile2.compiledTempAdressMap) return true;
            else return false;
        }

        #endregion check methods

        #region WriteFiles

        /// <summary>
        /// Запись файлов в педелавтомат
        /// </summary>
        private void WriteFiles(object sender, EventArgs e)
        {
            // Runs when identification completes; an error or refused write restores the form with
            // a message.
            var ip = (ARMIdentificatorEventArgs)e;
            if (!ip.HasError && ip.CanWrite)
            {
                // Each pair is source and target: C:\NewSW\name for newer cores, C:\name otherwise
                // (e.g. core.arh to C:\NewSW\core.arh).
                var rules = CopyFileNames.Select(copyFileName =>
                    new[]
                    {
                        copyFileName,
                        Path.Combine("C:\\", _core7105 ? "NewSW" : string.Empty, Path.GetFileName(copyFileName))
                    }).ToList();
                // Both handlers are attached before queueing, so a fast completion or error is not
                // missed.
                _terminal.FileWriterObject.FileErrorHandler += FileErrorCompleteHandler;
                _terminal.FileWriterObject.MultiWaitCompleteHandler += FileWriterObject_MultiWriteCompleteHandler;
                _terminal.FileWriterObject.AddFilesToWrite(WaitFiles.TwoSoftwareFiles, rules);
            }
            else
            {
                OnError(Resources.TerminalSoftwareUpdater_WriteFiles_Error);
            }
        }

        /// <summary>
        /// Restores the form from the busy state and reports the message in the log, a dialog and
        /// the label.
        /// </summary>
        private void OnError(string msg)
        {
            Enabled = true;
            progressBar1.Visible = false;
            Log.Error(msg);
            Melrevio.Common.Common.ShowError(msg);
            PrintMessage(msg);
        }

        private void FileWriterObject_MultiWriteCompleteHandler(object sender)
        {
            // Both handlers are detached, so one write sequence triggers this only once.
            _terminal.FileWriterObject.MultiWaitCompleteHandler -= FileWriterObject_MultiWriteCompleteHandler;
            _terminal.FileWriterObject.FileErrorHandler -= FileErrorCompleteHandler;
            if (_core7105)
            {
                // Mode byte: 3 for core and config, 2 for core only, 1 for config only; its
                // confirmation starts status polling in Handle.
                var mode = _isFirmwareAndConfig ? 3 : _isFirmware ? 2 : 1;
                _terminal.MemoryWriter.Add(new MemWriterInfo(_statusBufAddress, 1, new byte[] {(byte)mode, 0}.ToList()),
                    this);
            }
            else
            {
                Finish();
            }
        }

        private void FileErrorCompleteHandler(object sender, FileErrorHandleEventArgs args)
        {
            // Detaches both handlers and re-enables the form on its own thread through
            // BeginInvoke.
            _terminal.FileWriterObject.FileErrorHandler -= FileErrorCompleteHandler;
            _terminal.FileWriterObject.MultiWaitCompleteHandler -= FileWriterObject_MultiWriteCompleteHandler;
            BeginInvoke(new MethodInvoker(() =>
            {
                Enabled = true;
                progressBar1.Visible = false;
            }));
        }

        private void Finish()
        {
            // Without terminal state the form stays disabled and open.
            if (_terminal.TermStateNode == null) return;
            Enabled = true;
            progressBar1.Visible = false;
            // A firmware-only write asks for a terminal restart; other writes report the
            // configuration copy.
            var msg = _isFirmware ? Properties.Resources.FileCopiedRestartTerminal : Properties.Resources.RestoreConfCopyComplete;
            Log.Info(msg);
            Melrevio.Common.Common.ShowInfo(msg);
            Close();
        }

        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            // Only the status-buffer write starts polling; the counter restarts from zero.
            if (memwriterinfo.Adress != _statusBufAddress) return;
            _numTicks = 0;
            _timer.Start();
        }

        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            _numTicks++;
            // Each tick requests two units at the status address; after 300 ticks the update is
            // reported as failed.
            if (_numTicks >= 300)
            {
                _timer.Stop();
                OnError(Properties.Resources.TerminalSoftwareUpdater_HandleErrorMsg);
            }
            else
                _terminal.MemoryReader.Add(new MemReaderInfo(_statusBufAddress, 2, 0), this);
        }

        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            // A failed mode-byte write ends the update with an error.
            if (memwriterinfo.Adress != _statusBufAddress) return;
            OnError(Properties.Resources.TerminalSoftwareUpdater_HandleErrorMsg);
        }

        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            if (memreaderinfo.Adress != _statusBufAddress) return;
            // Byte 4 equal to 2 ends polling, and byte 6 then gives the result: 0 finishes,
            // anything else maps to a message. Byte 4 equal to 1 keeps polling; any other value is
            // an error.
            if (data[4] == 2)
            {
                _timer.Stop();
                if (data[6] == 0)
                    Finish();
                else
                    OnError(GetErrorMsgByCode(data[6]));
            }
            else if (data[4] != 1)
            {
                _timer.Stop();
                OnError(Properties.Resources.TerminalSoftwareUpdater_HandleErrorMsg);
            }
        }

        private static string GetErrorMsgByCode(int code)
        {
            // Codes 1 to 7 have their own messages; any other code gets the generic one.
            switch (code)
            {
                case 1:
                    return Properties.Resources.TerminalSoftwareUpdater_ErrorMsgCode1;
                case 2:
                    return Properties.Resources.TerminalSoftwareUpdater_ErrorMsgCode2;
                case 3:
                    return Properties.Resources.TerminalSoftwareUpdater_ErrorMsgCode3;
                case 4:
                    return Properties.Resources.TerminalSoftwareUpdater_ErrorMsgCode4;
                case 5:
                    return Properties.Resources.TerminalSoftwareUpdater_ErrorMsgCode5;
                case 6:
                    return Properties.Resources.TerminalSoftwareUpdater_ErrorMsgCode6;
                case 7:
                    return Properties.Resources.TerminalSoftwareUpdater_ErrorMsgCode7;
                default:
                    return Properties.Resources.TerminalSoftwareUpdater_HandleErrorMsg;
            }
        }

        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // A failed status read stops polling and reports the error.
            if (memreaderinfo.Adress != _statusBufAddress) return;
            _timer.Stop();
            OnError(Properties.Resources.TerminalSoftwareUpdater_HandleErrorMsg);
        }

        #endregion WriteFiles

        private void TerminalSoftwareUpdater_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Deletes the temp folder with all unpacked and copied files, stops polling and
            // releases the open flag.
            if (Directory.Exists(_coreTmpFolder)) Common.Common.DeleteRecursiveFolder(_coreTmpFolder, true);
            _timer.Stop();
            _terminal.FormUpdateSoftwareOpened = false;
        }

        #region interfaces

        public ARMLib.Terminals.TerminalE3.Terminal Term 
        {
            // The setter is empty; the terminal is fixed by the constructor.
            get { return _terminal; }
            set { }
        }

        public void UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CzgConfigBase newconfig) { }

        /// <summary>
        /// Проверка повторного соединения с терминалом
        /// </summary>
        /// <returns></returns>
        public bool CheckConnectTerminal(Exception exc)
        {
            // Only a NullReferenceException while terminal state is missing or empty counts as a
            // lost connection; callers then stop.
            if ((_terminal.TermStateNode == null || _terminal.TerminalState.Count == 0) && exc is NullReferenceException)
            {
                Log.Info(Common.Properties.Resources.Melrevio_ARM_StrLostTerm + " {0}", _terminal);
                return false;
            }
            return true;
        }
        #endregion

        private void TerminalSoftwareUpdater_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set on any close path, so steps checking it stop.
            _closeFormFlag = true; 
        }

        private void textBoxCore_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters are dropped, so the boxes are filled only from the dialogs.
            e.KeyChar = '\0';
        }

        private void textBoxCore_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Left and Right reach the box, for scrolling long paths.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) return;
            e.Handled = true;
        }

        private void ShowStatusBarInfo(string message)
        {
            toolStripProgressBar.Visible = true;
            toolStripStatusLabel.Text = message;
            // Refresh paints the message before the synchronous unpack blocks the form.
            statusStripProgressInfo.Refresh();
        }

        private void ClearStatusBarInfo()
        {
            toolStripProgressBar.Visible = false;
            toolStripStatusLabel.Text = @" ";
        }

        private void CheckFirmwareUpdate()
        {
            // Clears every config selection, then re-evaluates Apply as a core-only update.
            _textBoxes.Where(tb => !string.IsNullOrEmpty(tb.Text)).Each(t => t.Text = string.Empty);
            _editConfigFlag = false;
            buttonApply.Enabled = CheckEnabledButtonApply();
            if (buttonApply.Enabled) PrintMessage(string.Empty);
            ClearStatusBarInfo();
        }

        private void AddRowCore()
        {
            var cm = new ContextMenu();
            tableLayoutPanel2.RowCount++;
            // The height change measured around the new row is added to both the panel and the
            // form.
            var h = tableLayoutPanel2.Height;
            AddRowControl(tableLayoutPanel2, tableLayoutPanel2.RowCount - 1, FileNameShRtb, cm, ArhPasswordType.ShRtb, _textBoxesPanel2);
            var dh = tableLayoutPanel2.Height - h;
            panelCore.Height += dh;
            Height += dh;
        }

        private void RemoveRowCore()
        {
            // Inverse of AddRowCore: the panel and form shrink by the removed row's height.
            var h = tableLayoutPanel2.Height;
            RemoveRowControl(tableLayoutPanel2, _textBoxesPanel2);
            var dh = h - tableLayoutPanel2.Height;
            panelCore.Height -= dh;
            Height -= dh;
        }

        #region designer

        /// <summary>
        /// Container for designer components, disposed with the form.
        /// </summary>
        private IContainer components = null;

        private Panel panelCore;
        private Panel panelConf;
        private Panel panel2;
        private Label lbSoftware;
        private OpenFileDialog openFileDialog;
        private Label labelMessage;
        private Panel panelMessage;
        private Panel panel3;
        private Button buttonApply;
        private Button button1;
        private TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private Label label2;
        private Panel panel1;
        private Label label1;
        private StatusStrip statusStripProgressInfo;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusLabel;
        private TableLayoutPanel tableLayoutPanel2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: resources set sizes and texts, and this also wires the Apply, close and
        /// form-level key and closing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(TerminalSoftwareUpdater));
            panelCore = new Panel();
            tableLayoutPanel2 = new TableLayoutPanel();
            label2 = new Label();
            panel1 = new Panel();
            labelMessage = new Label();
            panelConf = new Panel();
            label1 = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel2 = new Panel();
            lbSoftware = new Label();
            openFileDialog = new OpenFileDialog();
            panelMessage = new Panel();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            panel3 = new Panel();
            buttonApply = new Button();
            button1 = new Button();
            statusStripProgressInfo = new StatusStrip();
            toolStripProgressBar = new ToolStripProgressBar();
            toolStripStatusLabel = new ToolStripStatusLabel();
            panelCore.SuspendLayout();
            panelConf.SuspendLayout();
            panelMessage.SuspendLayout();
            panel3.SuspendLayout();
            statusStripProgressInfo.SuspendLayout();
            SuspendLayout();
            // panelCore
            panelCore.Controls.Add(tableLayoutPanel2);
            panelCore.Controls.Add(label2);
            panelCore.Controls.Add(panel1);
            resources.ApplyResources(panelCore, "panelCore");
            panelCore.Name = "panelCore";
            // tableLayoutPanel2
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // label2
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // panel1
            resources.ApplyResources(panel1, "panel1");
            panel1.BackColor = SystemColors.ActiveBorder;
            panel1.Name = "panel1";
            // labelMessage
            resources.ApplyResources(labelMessage, "labelMessage");
            labelMessage.ForeColor = Color.Red;
            labelMessage.Name = "labelMessage";
            // panelConf
            panelConf.Controls.Add(label1);
            panelConf.Controls.Add(tableLayoutPanel1);
            panelConf.Controls.Add(panel2);
            panelConf.Controls.Add(lbSoftware);
            resources.ApplyResources(panelConf, "panelConf");
            panelConf.Name = "panelConf";
            // label1
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // tableLayoutPanel1
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // panel2
            resources.ApplyResources(panel2, "panel2");
            panel2.BackColor = SystemColors.ActiveBorder;
            panel2.Name = "panel2";
            // lbSoftware
            resources.ApplyResources(lbSoftware, "lbSoftware");
            lbSoftware.Name = "lbSoftware";
            // panelMessage
            panelMessage.Controls.Add(progressBar1);
            panelMessage.Controls.Add(labelMessage);
            resources.ApplyResources(panelMessage, "panelMessage");
            panelMessage.Name = "panelMessage";
            // progressBar1
            resources.ApplyResources(progressBar1, "progressBar1");
            progressBar1.Name = "progressBar1";
            progressBar1.Style = ProgressBarStyle.Marquee;
            // panel3
            panel3.Controls.Add(buttonApply);
            panel3.Controls.Add(button1);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            // buttonApply
            resources.ApplyResources(buttonApply, "buttonApply");
            buttonApply.Name = "buttonApply";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += buttonApply_Click;
            // button1
            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // statusStripProgressInfo
            statusStripProgressInfo.Items.AddRange(new ToolStripItem[] { toolStripProgressBar, toolStripStatusLabel });
            resources.ApplyResources(statusStripProgressInfo, "statusStripProgressInfo");
            statusStripProgressInfo.Name = "statusStripProgressInfo";
            statusStripProgressInfo.SizingGrip = false;
            // toolStripProgressBar
            toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(toolStripProgressBar, "toolStripProgressBar");
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            // toolStripStatusLabel
            toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(toolStripStatusLabel, "toolStripStatusLabel");
            // TerminalSoftwareUpdater
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelCore);
            Controls.Add(panelConf);
            Controls.Add(panelMessage);
            Controls.Add(panel3);
            Controls.Add(statusStripProgressInfo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TerminalSoftwareUpdater";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += TerminalSoftwareUpdater_FormClosing;
            FormClosed += TerminalSoftwareUpdater_FormClosed;
            KeyDown += TerminalSoftwareUpdater_KeyDown;
            panelCore.ResumeLayout(false);
            panelCore.PerformLayout();
            panelConf.ResumeLayout(false);
            panelConf.PerformLayout();
            panelMessage.ResumeLayout(false);
            panelMessage.PerformLayout();
            panel3.ResumeLayout(false);
            statusStripProgressInfo.ResumeLayout(false);
            statusStripProgressInfo.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion designer
    }
}
