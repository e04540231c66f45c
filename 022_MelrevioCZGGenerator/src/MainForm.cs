/*
 * Hosts the main configurator window. It builds the docked tool windows, attaches them to one dock
 * panel and tracks the active document and view. The constructor applies the language and logging
 * settings and resolves the license to a HostApplicationType under a lock. It also routes NLog
 * output into the output window and may open a file named on the command line. Setting
 * ActiveDocument refreshes the undo, logging and protect-update controls, and ExecuteCommand sends
 * configuration edits through the active document's command manager. The designer-created controls
 * exist only after InitializeComponent has run, so the constructor calls it before it touches any
 * of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Export;
using Melrevio.CzgServices;
using Melrevio.CzgServices.CZGImport;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using Melrevio.ARMLib.Data;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGGenerator {
	public partial class MainForm : Form, ICzgDocumentHostApplication {

		/// <summary>
		/// The tool windows are created once in the constructor and kept for the form's lifetime.
		/// Most of them are set to hide on close instead of being disposed, so these readonly
		/// references stay usable.
		/// </summary>
		private readonly ProjectTreeForm _projectTreeFrom;
		private readonly LibraryForm _libraryForm;
		private readonly SCLFileForm _sclFileForm;
		private readonly LogicLibraryForm _logicLibraryForm;
		private readonly FlexLogicLibraryForm _flexLogicLibraryForm;
		private readonly OutputForm _outputForm;
		private CzgFileSettingsManager _czgFileSettingsManager;
		/// <summary>
		/// The verifier and its result window are created together with the form. The result window
		/// is docked into the shared panel in the constructor.
		/// </summary>
		private readonly CzgConfigVerifier _configVerifier = new CzgConfigVerifier();
		private readonly ConfigVerificationResultForm _configVerificationResultForm = new ConfigVerificationResultForm();
		private readonly CzgDocumentFactory _czgDocumentFactory;
		/// <summary>
		/// Lazily creates the settings manager on first access and fills it from the serialized
		/// CzgFilesSettings string in application settings. Later reads return the same instance
		/// without parsing again.
		/// </summary>
		private CzgFileSettingsManager CzgFileSettingsManager {
			get {
				if (_czgFileSettingsManager == null) {
					_czgFileSettingsManager = new CzgFileSettingsManager();
					_czgFileSettingsManager.LoadFromString(Properties.Settings.Default.CzgFilesSettings);
				}
				return _czgFileSettingsManager;
			}
		}
		private Common.Common.ConfiguratorMode _configuratorMode;
		public ProjectTreeForm ProjectTreeFrom { get { return _projectTreeFrom; } }
		public LibraryForm LibraryForm { get { return _libraryForm; } }
		public SCLFileForm SclFileForm { get { return _sclFileForm; } }
		public LogicLibraryForm LogicLibraryForm { get { return _logicLibraryForm; } }
		public FlexLogicLibraryForm FlexLogicLibraryForm { get { return _flexLogicLibraryForm; } }
		public OutputForm OutputForm { get { return _outputForm; } }
		/// <summary>
		/// The setter does nothing when the same document is assigned again. Otherwise it refreshes
		/// the backup and logging checkmarks and rechecks protect versions. Both checkmarks come
		/// out false when the new value is null.
		/// </summary>
		public ICzgDocument ActiveDocument {
			get { return _activeDocument; }
			private set {
				if(_activeDocument == value) {
					return;
				}
				_activeDocument = value;
				actOnOffbackup.Checked = ActiveDocument?.CzgCommandManager != null && ActiveDocument.CzgCommandManager.UndoRedoEnabled;
				actEnterLog.Checked = (ActiveDocument != null) && _isLogging;
				// needUpdate is true only when the config is a CzgConfig2 and
				// CheckProtectsVersions returns false. With no document, or another config type,
				// the null-conditional chain yields null, null == false is false, and the split
				// button stays enabled.
				bool needUpdate = ((ActiveDocument?.CzgConfig as CzgConfig2)?.CheckProtectsVersions(out CzgProtect2[] emptyProtects) == false);
				toolStripSplitButton1.Enabled = !needUpdate;
				// Runs that menu item's click handler synchronously with a null sender, so the
				// handler must cope with sender being null.
				if (needUpdate) toolStripMenuItem10_Click(null, EventArgs.Empty);
			}
		}

	    private string configFileName;
        private SplashScreenForm splashScreenForm;

	    /// <summary>
	    /// Unlike ActiveDocument, this setter has no equality check, so every assignment refreshes
	    /// the window caption, even when the same view is assigned again.
	    /// </summary>
	    public ICzgDocumentView ActiveDocumentView {
			get { return activeDocumentView; }
			private set {
				activeDocumentView = value;
				UpdateFormCaption();
			}
		}
		/// <summary>
		/// Set in InitLicense from the license map and copied to the project tree form. The
		/// constructor reads it when deciding whether to open a command-line file.
		/// </summary>
		public HostApplicationType HostApplicationType { get; set; }

	    private Dictionary<string, object> prevConfigs = new Dictionary<string, object>();
	    private bool errorSave = false;

		#region Члены ICzgDocumentHostApplication

		/// <summary>
		/// Exposes the static class logger through the host interface, so documents and the form
		/// write to the same NLog logger.
		/// </summary>
		public NLog.Logger Log {
			get { return _log; }
		}

		/// <summary>
		/// Специфический набор разрешений для данного окна
		/// </summary>
		public FormAllows Allows { get; set; }

		/// <summary>
		/// Метод должен быть вызван первым в обработчике клика по меню или тулбару, реализующим изменение конфигурации шкафа
		/// </summary>
		/// <param name="commandAction">Команда</param>
		/// <param name="comment">Описание для отмены/повтора команды</param>
		protected virtual void ExecuteCommand(System.Action commandAction, string comment = null) {
			// With no active document or no command manager, the action is dropped silently and is
			// not run at all.
			if (ActiveDocument == null || ActiveDocument.CzgCommandManager == null) return;
			// The action is wrapped with its comment, and the command manager runs it instead of
			// the caller.
			CzgCommand command = new CzgCommand(comment, commandAction);
			ActiveDocument.CzgCommandManager.Execute(command);
		}

		#endregion

		#region Обработчики событий команд

        /// <summary>
        /// The order of steps matters. Culture is set before any form is created, the child forms
        /// exist before InitializeComponent and InitLicense, and controls are touched only after
        /// InitializeComponent. The splash form argument is cast directly, so it must be a
        /// SplashScreenForm.
        /// </summary>
        public MainForm(Form splashForm) {
            // Устанавливаем библиотеку для CZG
            CzgConfig2.InitLibraryPath(Application.ExecutablePath);
            splashScreenForm = (SplashScreenForm)splashForm;
            // Values from ResourceHelper override the stored settings. Language is copied only
            // when non-empty, and the compressed-save flag is always copied, then both are saved.
            var langEnv = (string)ResourceHelper.GetParameter(CommonParamType.Language);
            bool saveCompressed = (bool) ResourceHelper.GetParameter(CommonParamType.SaveCzgCompressed);
            if (!String.IsNullOrEmpty(langEnv)) {
                Properties.Settings.Default.Language = langEnv;
            }
            Properties.Settings.Default.SaveCzgCompressed = saveCompressed;
            Properties.Settings.Default.Save();
            // The UI culture is set before any form is built, so InitializeComponent and the child
            // forms resolve their localized resources under the chosen language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Properties.Settings.Default.Language);

            // The child forms must exist before InitializeComponent and InitLicense run, because
            // InitLicense writes to the project tree form and the logic library form.
            _projectTreeFrom = new ProjectTreeForm();
            _libraryForm = new LibraryForm();
            _sclFileForm = new SCLFileForm();
            _logicLibraryForm = new LogicLibraryForm();
            _flexLogicLibraryForm = new FlexLogicLibraryForm();
            _outputForm = new OutputForm();
            
            InitializeComponent();
            // updateUI is false here because the constructor itself calls
            // UpdateUserCommandsAvailability and UpdateFormCaption at its end.
            InitLicense(false);
            actNoSortTree.Checked = true;
            dockPanel.Theme.Extender.FloatWindowFactory = new MainFormFloatWindowFactory();
            actionNewProject.Visible = actSaveCZGDocument.Enabled = false;
            _isLogging = Properties.Settings.Default.IsLogging;
            // No document is open yet, so this checkmark starts unchecked whatever the stored
            // logging flag is.
            tsMenuEnterLog.Checked = (ActiveDocument != null) && _isLogging;
            ResourceHelper.SetParameter(CommonParamType.IsLogging, _isLogging, true);
            // The warning appears only when the system default font size differs from 8.25 and the
            // earlier dialog result stored in settings is false. Once that stored value is true,
            // the check is skipped.
            if (SystemFonts.DefaultFont.Size != 8.25f && !Properties.Settings.Default.IsFontNotStandardChecked) {
                Properties.Settings.Default.IsFontNotStandardChecked = CheckboxDialog.Show(Melrevio.Common.Properties.Resources.Melrevio_ARM_MFFontNotStandard + Environment.NewLine + Melrevio.Common.Properties.Resources.Melrevio_ARM_MFMayBeNotCorrectTexts);
            }

            // Removing the handler before adding it leaves this instance subscribed once on the
            // static event, even if this code runs again.
            Common.Common.LogicGridUseLoadHandler -= OnLogicGridLoad;
            Common.Common.LogicGridUseLoadHandler += OnLogicGridLoad;
            // Настраиваем логгер
            ConfigureLogger();

            DropDownMenuScrollWheelHandler.Enable();

            // Слушаем события строителя документов
            _czgDocumentFactory = new CzgDocumentFactory(this);
            // The factory receives this form as its host. Its progress events are wired before any
            // document can be opened through it.
            _czgDocumentFactory.OperationProgressChanged += CZGDocumentFactory_CZGDocumentOperationProgressChanged;

            // These toolstrips and menus start hidden. Other handlers are expected to show them
            // once a suitable document is active.
            toolStripLogic.Visible = false;
            toolStripCzgConfig.Visible = false;
            toolStripMenuItemCzgConfig.Visible = false;
            mnuItemReports.Visible = false;

            // Используем один контейнер для всех форм
            _projectTreeFrom.DockPanel = dockPanel;

            // Устанавливаем параметры для окна "Библиотека" программы
            _libraryForm.HideOnClose = true;
            _libraryForm.CloseButtonVisible = false;

            // Устанавливаем параметры для окна "Дерево проекта" программы
            _projectTreeFrom.Initialize(this);
            _projectTreeFrom.HideOnClose = true;
            // The dock panel reads this value below 1 as a fraction of its width, so right-docked
            // windows take 15 percent.
            _projectTreeFrom.DockPanel.DockRightPortion = 0.15;

            // Устанавливаем параметры для окна "Библиотека" логики программы
            _logicLibraryForm.DockPanel = dockPanel;
            _logicLibraryForm.HideOnClose = true;

            // Устанавливаем параметры для окна "Библиотека" гибкой логики программы
            _flexLogicLibraryForm.DockPanel = dockPanel;
            _flexLogicLibraryForm.HideOnClose = true;

            // Устанавливаем параметры для окна "SCL файл" программы
            _sclFileForm.DockPanel = dockPanel;
            _sclFileForm.HideOnClose = true;

            _libraryForm.DockPanel = dockPanel;
            _outputForm.DockPanel = dockPanel;

            // Устанавливаем параметры для окна "Конфигурация" программы
            _configVerificationResultForm.DockPanel = dockPanel;
            _configVerificationResultForm.HideOnClose = true;

            // Подключим события дерева
            _projectTreeFrom.DocumentViewSelected += prjTreeFrm_DocumentViewSelected;

            LoadRecentFilesList();

            // The ModBus report generator is a field initializer, so it already exists here. Its
            // events are wired before any report can start.
            _modBusReportGenerator.ProgressChanged += CZGModBusDataExcelReportGenerator_ProgressChanged;
            _modBusReportGenerator.ReportGenerationCompleted += CZGModBusDataExcelReportGenerator_ReportGenerationCompleted;

            // Unhandled exceptions on the UI thread go to Application_ThreadException instead of
            // the default error dialog.
            Application.ThreadException += Application_ThreadException;
            _log.Info(Properties.Resources.MainForm_MainForm_Shown_Определение_прав_на_доступ_к_программе_);
            var args = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the executable path at index 0, so a length of 2 means
            // exactly one user argument. For example, "app.exe -wine" sets the Wine flag, and
            // "app.exe file" with the archive extension opens that file.
            if (Environment.GetCommandLineArgs().Length == 2) {
                if(args.Any(x => x.Equals("-wine"))) {
                    Common.Common.IsWineSystem = true;
                }

                // HostApplicationType was resolved earlier by InitLicense(false). In NoProtection
                // mode the argument is passed on without the extension check.
                if (HostApplicationType == HostApplicationType.NoProtection
                    || (Path.GetExtension(args[1]).ToLower() == Features.ArhFileExtension && !args[1].ToLower().Equals("-wine"))) {
                    ExecuteOpenDocumentCommand(args[1]);
                }
            }

            ConfigsLibrary.GetInstance().Update();

            // инициализируем toolstrip полцепочкой
            toolStripContainer1.TopToolStripPanel.Controls.Remove(toolStripReports);
            // The five toolstrips are taken out of the top panel and registered with their saved
            // locations from settings, so their placement comes from that list instead of the
            // designer layout.
            toolStripContainer1.TopToolStripPanel.Controls.Remove(toolStripFile);
            toolStripContainer1.TopToolStripPanel.Controls.Remove(toolStripFlexLogic);
            toolStripContainer1.TopToolStripPanel.Controls.Remove(toolStripLogic);
            toolStripContainer1.TopToolStripPanel.Controls.Remove(toolStripCzgConfig);

            _locationToolStripList.Add(new LocationToolStrip(this.toolStripReports, Properties.Settings.Default.MainForm_toolStripReports_Location, false));
            _locationToolStripList.Add(new LocationToolStrip(this.toolStripFile, Properties.Settings.Default.MainForm_toolStripFile_Location, false));
            _locationToolStripList.Add(new LocationToolStrip(this.toolStripFlexLogic, Properties.Settings.Default.MainForm_toolStripFlexLogic_Location, false));
            _locationToolStripList.Add(new LocationToolStrip(this.toolStripLogic, Properties.Settings.Default.MainForm_toolStripLogic_Location, false));
            _locationToolStripList.Add(new LocationToolStrip(this.toolStripCzgConfig, Properties.Settings.Default.MainForm_toolStripCzgConfig_Location, false));

            UpdateUserCommandsAvailability();
			UpdateFormCaption();
        }

		/// <summary>
		/// Applies the license under lockObject, so overlapping calls run one at a time. The steps
		/// are: set the host-type delegate, initialise the license, optionally reread and check the
		/// chronology, then derive HostApplicationType and the configurator mode.
		/// </summary>
		private void InitLicense(bool updateUI = true, bool updateStorage = true) {
			lock (lockObject) {
				CzgConfigBase.GetHostAppTypeDelegate = CzgDocumentBase.GetHostApplicationType;
				Common.Common.InitLicence();
				if (updateStorage) {
					// The chronology is reread from storage only when updateStorage is true. The
					// same flag is passed to CheckChronology.
					ChronologyMaster.ReadFromStorage();
				}
				ChronologyMaster.CheckChronology(updateStorage);
				// The license for FunctionalityCode.None picks the host type through a dictionary
				// indexer, so a license that is not in the map throws KeyNotFoundException.
				HostApplicationType = Common.Common.GetHostApplicationTypeByLicenseMap()[
					LicenseCollector.GetLicenseByFuncCode(Melrevio.Common.FunctionalityCode.None)];
				_projectTreeFrom.HostApplicationType = HostApplicationType;

				_configuratorMode = Common.Common.GetConfiguratorModeMap()[HostApplicationType];
				// A log line is written only for the four listed types. Any other host type passes
				// through the switch silently.
				switch (HostApplicationType) {
					case HostApplicationType.Researcher:
					case HostApplicationType.Viewer:
					case HostApplicationType.Operator:
						_log.Info(Properties.Resources.MainForm_MainForm_Shown_Программа_работает_в_режиме_ограниченной_функциональности_);
						break;
					case HostApplicationType.NoProtection:
						_log.Info(Properties.Resources.MainForm_MainForm_Shown_Программа_работает_в_режиме_полной_функциональности_);
						break;
				}

				// Unlike the earlier indexer lookup, this one falls back to ConfiguratorMode.Main
				// when the host type is not in the map. The tree is then rebuilt so it reflects
				// the new mode.
				_logicLibraryForm.LogicLibraryControl.LibraryMode = Common.Common.GetConfiguratorModeMap().ContainsKey(HostApplicationType) ? Common.Common.GetConfiguratorModeMap()[HostApplicationType] : Common.Common.ConfiguratorMode.Main;
				_logicLibraryForm.LogicLibraryControl.UpdateLogicLibraryTreeView();

				// The constructor passes false, and later license refreshes can pass true to
				// update commands and the caption right away.
				if (updateUI) {
					UpdateUserCommandsAvailability();
					UpdateFormCaption();
				}
			}
		}

		/// <summary>
		/// Настраивает вывод логгера на окно вывода
		/// </summary>
		private void ConfigureLogger() {
			// The layout writes a day.month.year timestamp with seconds, the level in upper case
			// and the message. The name must match the target name registered below.
			OutputForm.LoggingAppender appender = new OutputForm.LoggingAppender(_outputForm) {Name = "CzgOutputWindow", Layout = "${date:format=dd.MM.yyyy HH\\:mm\\:ss} [${level:uppercase=true}] ${message}"};

			NLog.LogManager.Configuration.AddTarget("CzgOutputWindow", appender);

			// The rule sends Info and higher levels from every logger name to the output window
			// appender.
			NLog.Config.LoggingRule rule = new NLog.Config.LoggingRule("*", NLog.LogLevel.Info, appender);
			NLog.LogManager.Configuration.LoggingRules.Add(rule);
			// Without this call, loggers that already exist, such as the static _log, would not
			// pick up the new target and rule.
			NLog.LogManager.ReconfigExistingLoggers();
			// The IEC 61850 importer is given the same logger, so its messages also reach the
			// output window.
			IEC61850DataImporter.Log = _log;
		}

        /// <summary>
        /// Ключ для списка последних файлов
        /// </summary>
        private const string MruRegistryKeyName = "software\\Sybenor\\CZGGenerator\\MRU";
        /// <summary>
        /// Most files kept in the recent files lists
        /// </summary>
        private const int MaxMRUFilesCount = 10;
        /// <summary>
        /// This static logger is created when the class is first used, before any instance.
        /// ConfigureLogger later reconfigures it to add the output window target.
        /// </summary>
        private static readonly NLog.Logger _log = NLog.LogManager.GetLogger("Melrevio.CZGGenerator");

        private Melrevio.CzgServices.Reports_v6.OPCDataReportGenerator _opcDataReportGeneratorV6;
        private Melrevio.CzgServices.Reports_v6.OPCDataXmlReportGenerator _opcDataXmlReportGenerator;
        private Iec104XmlReportGenerator _iec104XmlReportGenerator;
        private CzgCabinetInputsTableImportService _cabinetInputsTableImportService;
        private int _defaultAutoSaveTime = 600000;
        /// <summary>
        /// This field is public, so writing it directly bypasses the ActiveDocument setter and its
        /// control refresh.
        /// </summary>
        public ICzgDocument _activeDocument;
        private ICzgDocumentView activeDocumentView;
        /// <summary>
        /// This object guards only the body of InitLicense in this class.
        /// </summary>
        private object lockObject = new object();
        private bool isClosing = false;
        #endregion
        /// <summary>
        /// The list is created empty with the form and is never replaced, because the field is
        /// readonly.
        /// </summary>
        private readonly List<ICzgDocument> _openedDocuments = new List<ICzgDocument>();
		#region Reports
		private readonly CZGModBusDataExcelReportGenerator _modBusReportGenerator = new CZGModBusDataExcelReportGenerator();
		#endregion
		#region Settings

		/// <summary>
		/// The true default is replaced in the constructor by the stored IsLogging setting before
		/// anything reads it.
		/// </summary>
		private bool _isLogging = true;
        /// <summary>
        /// This list holds the five toolstrips that the constructor removes from the top panel,
        /// each paired with its saved location.
        /// </summary>
        private LocationToolStripList _locationToolStripList = new LocationToolStripList();

        #endregion

        /// <summary>
        /// This field and the controls below are assigned in InitializeComponent. Before that call
        /// they are null, so neither the ActiveDocument setter nor the constructor code may touch
        /// them earlier.
        /// </summary>
        private IContainer components = null;
        private MenuStrip menuStripMain;
        private StatusStrip statusStripMain;
        private ToolStripMenuItem toolStripMenuItemFile;
        private ToolStripMenuItem toolStripMenuItemCreateProject;
        private ToolStripMenuItem toolStripMenuItemOpenProject;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemExit;
        private ToolStripMenuItem toolStripMenuItemView;
        private ToolStripMenuItem toolStripMenuItemHelp;
        private OpenFileDialog openFileDialog;
        private ToolStripMenuItem toolStripMenuItemService;
        private ToolStripMenuItem toolStripMenuItemOptions;
        private ToolStripContainer toolStripContainer1;
        private DockPanel dockPanel;
        private ToolStrip toolStripFile;
        private ImageList imageList1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tlStrpMnuItmSaveConfig;
        private ToolStripSplitButton tlStrpBtnOpen;
        private ToolStripButton toolStripButton2;
        private ToolStripMenuItem mnuItemReports;
        private ToolStripMenuItem mnuItmModBusData;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripMenuItem tlStrpMnuItmSaveAs;
        private SaveFileDialog saveFileDialog1;
        private ToolStripButton toolStripButton3;
        private ToolStrip toolStripLogic;
        private ToolStripMenuItem tlStrpMnuItmCloseCurrentDocument;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ToolStripMenuItemLibraryForm;
        private ToolStripMenuItem окноПроектаToolStripMenuItem;
        private ToolStripMenuItem tlStrpMnuItmRecentFiles;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripSeparator toolStripSeparator4;
        private ActionList actionList1;
        private ToolStripMenuItem toolStrpMnuItmImport;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tlStrpMnuItmImportDataFromShkafInputTable;
        private Crad.Windows.Forms.Actions.Action actImportDataFromShkafInputTable;
        private ToolStripMenuItem окноВыводаToolStripMenuItem;
        private ToolStripMenuItem библиотекаЛогикиToolStripMenuItem;
        private ToolStrip toolStripCzgConfig;
        private ToolStripButton toolStripBtnDiagnosticEditor;
        private ToolStripButton toolStripBtnCallIzmEditor;
        private Crad.Windows.Forms.Actions.Action actExecuteCzgConfigDiagnosticBitsEditor;
        private Crad.Windows.Forms.Actions.Action actExecuteCzgConfigCallIzmEditor;
        private ToolStripMenuItem оПрограммеToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private Crad.Windows.Forms.Actions.Action actExecuteCzgConfigImosListEditor;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripButton toolStripBtnImosEditor;
        private ToolStripMenuItem tlStrpMnuItmGenerateTestProtocol;
        private Crad.Windows.Forms.Actions.Action actGenerateTestProtocols;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton toolStripSplitBtnUndo;
        private ToolStripSplitButton toolStripSplitBtnRedo;
        private Crad.Windows.Forms.Actions.Action actDocumentUndo;
        private Crad.Windows.Forms.Actions.Action actDocumentRedo;
        private ToolStripMenuItem правкаToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStrip toolStripReports;
        private ToolStripButton toolStripButtonTxtReport;
        private ToolStripButton toolStripButtonXlsReport;
        private ToolStripMenuItem SettingsReportToolStripMenuItem;
        private ToolStripMenuItem ошибкиВКонфигурацииToolStripMenuItem;
        private ToolStripMenuItem проверитьЦелостностьКонфигурацииToolStripMenuItem;
        private ToolStripMenuItem mnuItmOPCDataReportToolStripMenuItem;
        private Crad.Windows.Forms.Actions.Action actSaveCZGDocument;
        private Crad.Windows.Forms.Actions.Action actGenerateProtocol103DataExcelReport;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItemSpecSymbolTable;
        private ToolStripMenuItem mnuItem104;
        private Crad.Windows.Forms.Actions.Action actionNewProject;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButtonSendBug;
        private Crad.Windows.Forms.Actions.Action actSendBug;
        private System.Windows.Forms.Timer AutoSaveTimer;
        /// <summary>
        /// Disabled by the ActiveDocument setter whenever the protect version check for the new
        /// document fails, and re-enabled when it passes.
        /// </summary>
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem toolStripMenuItem15;
        private Crad.Windows.Forms.Actions.Action actImportLogic;
        private ToolStripButton LanguageLocalize;
        private ToolStripMenuItem toolStripMenuItemCzgConfig;
        private ToolStripMenuItem mnuItem6185081;
        private ToolStripDropDownButton toolStripDropDownButtonDebugInfo;
        private ToolStripMenuItem connectorsInfoToolStripMenuItem;
        private ToolStripMenuItem showMaskToolStripMenuItem;
        private ToolStripMenuItem showAdressToolStripMenuItem;
        private ToolStripMenuItem showBufferTypeToolStripMenuItem;
        private ToolStrip toolStripFlexLogic;
        private ToolStripButton toolStripButtonFlexLogicEnable;
        private Crad.Windows.Forms.Actions.Action actEnableFlexLogic;
        private ToolStripMenuItem импортДанныхПротоколаIEC61850ToolStripMenuItem;
        private Crad.Windows.Forms.Actions.Action actImportData61850;
        private ToolStripMenuItem ToolStripMenuItemUnusedOutputs;
        private ToolStripButton toolStripButtonHardLogicEnable;
        private Crad.Windows.Forms.Actions.Action actEnableHardLogic;
        /// <summary>
        /// Its Checked state follows the active document's UndoRedoEnabled flag and is refreshed
        /// only when ActiveDocument changes.
        /// </summary>
        private Crad.Windows.Forms.Actions.Action actOnOffbackup;
        private ToolStripMenuItem tsMenuOnOffBackup;
        private ToolStripMenuItem toolStrpMnuItmExport;
        private ToolStripMenuItem settingSheetToolStripMenuItem;
        private ToolStripMenuItem ImportXmlMenuItem;
        private ToolStripMenuItem ExportXmlMenuItem;
        private ToolStripSplitButton toolStripSettingDisplayMode;
        private ToolStripMenuItem SettingsMode_SecondValues;
        private ToolStripMenuItem SettingsMode_PrimaryValues;
        private ToolStripMenuItem toolStripMenuItem16;
        /// <summary>
        /// Checked only while a document is active and logging is enabled, and refreshed in the
        /// ActiveDocument setter.
        /// </summary>
        private Crad.Windows.Forms.Actions.Action actEnterLog;
        private ToolStripMenuItem tsMenuEnterLog;
        private ToolStripMenuItem логикаToolStripMenuItem;
        private ToolStripMenuItem tsMenuOnOffGrid;
        private Crad.Windows.Forms.Actions.Action actOnOffGrid;
        private System.Windows.Forms.Timer tmrLicenseUpdater;
        private ToolStripMenuItem ToolStripMenuItemConfigsLibrary;
        private ToolStripMenuItem miProjectTreeNoSort;
        private ToolStripMenuItem miProjectTreeSortByFuncGroup;
        private ToolStripMenuItem miHideShowProjectTree;
        private Crad.Windows.Forms.Actions.Action actSortTreeByFuncGroup;
        private Crad.Windows.Forms.Actions.Action actNoSortTree;
        private ToolStripMenuItem SettingsTxtReportFileToolStripMenuItem;
        private ToolStripMenuItem SettingsExcelReportFileToolStripMenuItem;
        private ToolStripMenuItem SettingsXmlReportFileToolStripMenuItem;
        private ToolStripMenuItem mnuItmOPCExcelReport_v6_ToolStripMenuItem;
        private ToolStripMenuItem mnuItmOPCXmlReport_v6_ToolStripMenuItem;
        private ToolStripMenuItem tsmiIec104ReportInXml;
        private Crad.Windows.Forms.Actions.Action actionSyncIec61850Model;
        private ToolStripButton toolStripButtonSyncIec61850;
        private ToolStripMenuItem tsmi_ShowElementsInShemeFL;
        private Crad.Windows.Forms.Actions.Action actHideElements;
        private ToolStripMenuItem mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem;
        private ToolStripMenuItem mnuItmMek60870_5_104XmlReport_ToolStripMenuItem;
        private ToolStripMenuItem mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem;
        private ToolStripMenuItem mnuItmMek60870_5_103XmlReport_ToolStripMenuItem;
    }
}
