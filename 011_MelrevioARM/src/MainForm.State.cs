using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.ARMCZGForms;
using Melrevio.ARM.Forms;
using Melrevio.ARM.Forms2;
using Melrevio.ARMForms;
using Melrevio.ARMForms.Diagnostic;
using Melrevio.ARMForms.E3.Measures.Discretes;
using Melrevio.ARMForms.Registrator;
using Melrevio.ARMForms.Switch;
using Melrevio.ARMForms.Terminals;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.AntiFlickerControls;
using Melrevio.CZGLib.CZG2;
using Melrevio.Licensing;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using static Melrevio.Common.Types;

namespace Melrevio.ARM
{
    /// <summary>
    /// Главная форма: state shared by the other parts of MainForm (names, settings file layout,
    /// the open forms, the user, the terminal selected in the tree, the download managers).
    /// </summary>
    public sealed partial class MainForm
    {
        #region Settings file of the main window

        public const string RootTagName = "MainForm";
        private const string SettingsFileName = "MainForm.xml";
        private const string TermPanelWidthAttributeName = "TermPanelWidth";
        private const string StatePanelWidthAttributeName = "StatePanelWidth";
        private const string LogPanelHeightAttributeName = "LogPanelHeight";
        private const string TermPanelVisibleAttributeName = "TermPanelVisible";
        private const string StatePanelVisibleAttributeName = "StatePanelVisible";
        private const string LogPanelVisibleAttributeName = "LogPanelVisible";
        private const string ResolutionAttributeName = "Resolution";
        private const string ToolStripXAttributeName = "ToolStripX";
        private const string ToolStripYAttributeName = "ToolStripY";
        private const string DefaultProfile = "Default";
        private const string ChmNameRu = "ARM_ru.chm";
        private const string ChmNameEn = "ARM_en.chm";
        /// <summary>The terminal's core archive, written and read by the firmware items.</summary>
        public const string CoreArhFile = "core.arh";
        /// <summary>Win32 error of a print job cancelled by the user.</summary>
        private const int ERROR_PRINT_CANCELLED = 1223;
        /// <summary>
        /// Position of the "Адрес ASDU" parameter among the IEC 104 additional parameters (the
        /// report checks its name as well, so another position gives an empty address).
        /// </summary>
        private const int IndexAddressesASDU = 0;

        public string FormSettingsFileName { get; set; }

        private string UserTerminalNamesFile
        {
            get { return CurrentSettingsProfile + Path.DirectorySeparatorChar + "UserTerminalNames.xml"; }
        }

        /// <summary>Folder of the settings profile in use.</summary>
        private string CurrentSettingsProfile
        {
            get { return m_CurrentSettingsProfile; }
            set
            {
                m_CurrentSettingsProfile = value;
                FormSettingsFileName = value + Path.DirectorySeparatorChar + SettingsFileName;
            }
        }

        private string m_CurrentSettingsProfile = string.Empty;
        private string chmHelpFile = string.Empty;

        #endregion

        #region Application state

        private readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
        private Core ApplicationCore;
        private LicenseInfo _licenseInfo;
        private readonly FormList _forms = new FormList();
        private BaseForm CurrentForm;
        private readonly List<BaseForm> m_LastForms = new List<BaseForm>();
        private readonly List<ITerminalSupport> m_ConfigDependForms = new List<ITerminalSupport>();
        private TerminalsStatusForm m_TerminalsStatusForm;
        private AppDestroyer destroyer;
        private Thread connectToServersThread;
        private volatile bool m_ExitFlag;
        private bool needToClose;
        private bool DoubleClicked;
        private bool IsOffline;
        private bool IsLoadingConfig;
        private bool GateAuthorization;
        private bool _terminalUserAdminInUse;
        private readonly string[] _month = CultureInfo.CurrentUICulture.DateTimeFormat.MonthGenitiveNames;
        private List<string> _printLines = new List<string>();
        private readonly Queue<string> _fileWriteHandlerMessageQueue = new Queue<string>();

        private static HostApplicationType HostApplicationType
        {
            get { return Common.Common.HostApplicationType; }
        }

        #endregion

        #region User

        private UserRecord CurrentUser;
        private FormAllows FormAllowsModes;
        private string userName = string.Empty;
        private string userPassword = string.Empty;
        private string _exitUserName = string.Empty;
        private bool IsChangingUser;
        /// <summary>Set once a form of the menu is not allowed to the user.</summary>
        private bool m_UsualUser;
        /// <summary>Connection string of the user database (ARMDB.mdb), set at EnterToSystem.</summary>
        private string ConnectionString = string.Empty;

        #endregion

        #region Terminal selected in the tree

        private BaseTerminal m_CurrTreeSelTerminal;

        /// <summary>
        /// Terminal of the root node selected in the terminal tree; the main menu follows it.
        /// </summary>
        private BaseTerminal CurrTreeSelTerminal
        {
            get { return m_CurrTreeSelTerminal; }
            set
            {
                m_CurrTreeSelTerminal = value;
                SetEnableMainMenuItems(value, true);
            }
        }

        #endregion

        #region Firmware, configuration and files to send

        private enum AskFileTasks
        {
            ReadTerminalFile = 1
        }

        /// <summary>Tag of the firmware/configuration menu items (MainForm.Designer: "1" and "2").</summary>
        private enum FileType
        {
            /// <summary>The whole image, under the terminal's own file name (configuration items).</summary>
            CoreHex = 1,
            /// <summary>The core archive only (firmware items).</summary>
            CoreArh = 2
        }

        private readonly List<string> _firmwareFiles = new List<string>();
        private readonly List<string> _configFiles = new List<string>();
        private DownLoadFilesManager _firmwareDownloadManager;
        private DownLoadFilesManager _configDownloadFileManager;
        private FilesToSendArchMaker filesToSendArchMaker;

        #endregion

        #region Methods

        /// <summary>The profile named in the common parameters, or the default one.</summary>
        private static string GetDefaultProfile()
        {
            var profile = Convert.ToString(ResourceHelper.GetParameter(CommonParamType.Profile));
            return string.IsNullOrEmpty(profile) ? DefaultProfile : profile;
        }

        /// <summary>
        /// The screen resolution ("WIDTHxHEIGHT") saved in a settings file of the main window, or
        /// an empty string when the file or the attribute is missing or unreadable.
        /// </summary>
        private static string TryReadResolution(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                    return string.Empty;
                var document = new XmlDocument();
                document.Load(fileName);
                return document.DocumentElement != null ? document.DocumentElement.GetAttribute(ResolutionAttributeName) : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// True when the node just rebuilt is the root node of the terminal selected in the tree,
        /// whose forms then follow the new menu.
        /// </summary>
        private bool ActiveTerminalUpdateFormMode(TreeViewNF tree, TreeNode treeNode)
        {
            var selected = tree.SelectedNode;
            while (selected != null && selected.Parent != null)
                selected = selected.Parent;
            return selected != null && selected == treeNode;
        }

        private void ActiveTerminalFormChange()
        {
            SetEnableMainMenuItems(CurrTreeSelTerminal, true);
        }

        #endregion


        #region Terminal forms

        /// <summary>
        /// Opens the form of a menu line (its ClassName names a TerminalForm) for the terminal, or
        /// brings it forward when it is open already. The form is registered in _forms (which gives
        /// its FormID) before it gets its terminal, so that the reads it subscribes carry the ID.
        /// </summary>
        private void OpenForm(BaseTerminal terminal, ARMMenuInfo menuInfo)
        {
            var xmlForm = menuInfo == null ? null : menuInfo.XmlData as XmlForm;
            TerminalForm formType;
            if (xmlForm == null || !Enum.TryParse(xmlForm.ClassName, out formType))
                return;

            var opened = _forms.FindForm(terminal, formType);
            if (opened != null)
            {
                opened.Activate();
                return;
            }

            var form = CreateTerminalForm(formType, terminal as Terminal);
            if (form == null)
            {
                // The menu names a form this program does not have.
                Log.Info(ARM.Properties.Resources.ErrorOpenForm, xmlForm.Name, formType);
                return;
            }

            form.TerminalForm = formType;
            form.FormMode = menuInfo.TermFormMode;
            if (!string.IsNullOrEmpty(xmlForm.Name))
                form.TabText = xmlForm.Name;
            form.BeforeDestroyHandler += childForm_BeforeDestroyHandler;
            if (form is IToolStripMenuSupport)
                ((IToolStripMenuSupport)form).FormToolStateChangeHandler += childForm_FormToolStateChangeHandler;
            if (form is IFontSupport)
                ((IFontSupport)form).UserFont = Font;
            if (form is MemMapForm)
                ((MemMapForm)form).ActionMemMapHandler += memMapForm_ActionMemMapHandler;
            if (form is RegistratorForm2)
                ((RegistratorForm2)form).MaxEventsChangedHandler += RegistratorFormOnMaxEventsChangedHandler;
            if (form is EmulIMOSForm) ((EmulIMOSForm)form).EmulFlagChangeHandler += emulForm_EmulFlagChangeHandler;
            if (form is EmulIMOSForm2) ((EmulIMOSForm2)form).EmulFlagChangeHandler += emulForm_EmulFlagChangeHandler;
            if (form is EmulLogicForm) ((EmulLogicForm)form).EmulFlagChangeHandler += emulForm_EmulFlagChangeHandler;
            if (form is EmulLogicForm2) ((EmulLogicForm2)form).EmulFlagChangeHandler += emulForm_EmulFlagChangeHandler;

            _forms.Add(form);
            try
            {
                if (form is ITerminalSupport)
                    ((ITerminalSupport)form).Term = terminal as Terminal;
            }
            catch
            {
                // A screen that fails to take its terminal has no window yet, so closing it
                // raises no BeforeDestroy: it leaves _forms (with its tasks) here, as a closed one.
                childForm_BeforeDestroyHandler(form, new BeforeDestroyEventArgs(form.FormID));
                form.Dispose();
                throw;
            }
            form.Show(dockPanelMain, DockState.Document);
            AddFormToNavigate(form);
            AppendLastActiveForm(form);
        }

        /// <summary>
        /// The form of a TerminalForm; terminals with a configuration of the second series
        /// (CzgConfig2) get the forms of the second series where both exist. Null for a form this
        /// program does not have. The names of an E3 terminal's own menu (e*) and the name the
        /// Documents item asks for open the form that shows the same.
        /// </summary>
        private BaseForm CreateTerminalForm(TerminalForm formType, Terminal terminal)
        {
            bool second = terminal != null && terminal.Config is CzgConfig2;
            var profile = CurrentSettingsProfile;
            switch (formType)
            {
                case TerminalForm.AnalogueMeasures:
                    return second ? (BaseForm)new AnalogueMeasuresForm2(profile) : new AnalogueMeasuresForm(profile);
                case TerminalForm.VectorMeasures:
                case TerminalForm.ePhasorDiagram:
                    return second ? (BaseForm)new VectorsForm2(profile) : new VectorsForm(profile);
                case TerminalForm.ProtectMeasures:
                    return second ? (BaseForm)new ProtectsForm2(profile) : new ProtectsForm(profile);
                case TerminalForm.Hodograph:
                    return second ? (BaseForm)new HodographForm2(profile) : new HodographForm(profile);
                case TerminalForm.ADCMeasures:
                    return second ? (BaseForm)new ADCForm2(profile) : new ADCForm(profile);
                case TerminalForm.BlockStates:
                    return second ? (BaseForm)new BlocksForm2(profile) : new BlocksForm(profile);
                case TerminalForm.Oscills:
                case TerminalForm.eOsc:
                    return second ? (BaseForm)new OscRecordsForm2(profile) : new OscRecordsForm(profile);
                case TerminalForm.EmulIMOS:
                    return second ? (BaseForm)new EmulIMOSForm2() : new EmulIMOSForm(profile);
                case TerminalForm.EmulLogic:
                    return second ? (BaseForm)new EmulLogicForm2() : new EmulLogicForm(profile);
                case TerminalForm.RecCircuitMeasures:
                    return second ? (BaseForm)new RecCircMeasForm2(profile) : new RecCircMeasForm(profile);
                case TerminalForm.GraphDiscreteSignals:
                    return second ? (BaseForm)new GraphDiscreteSignalsForm2(profile) : new GraphDiscreteSignalsForm(profile);
                case TerminalForm.LogicForm:
                {
                    // The logic screen asks for the terminal's logic file when it gets its terminal, and
                    // only in the mode set before; the scheme goes into the configuration it was given.
                    var logic = second ? (Melrevio.CZGForms.LogicViewForm)new ARMCZGLogicForm2 { LogMode = ARMCZGLogicForm2.LogicMode.Status }
                        : new ARMCZGLogicForm { LogMode = ARMCZGLogicForm.LogicMode.Status };
                    if (terminal != null && terminal.Config != null)
                        logic.Initialize(terminal.Config);
                    return logic;
                }
                case TerminalForm.DiscreteSignals:
                case TerminalForm.eDiscrets: return new DiscreteSignalsForm(profile);
                case TerminalForm.MemoryMap: return new MemMapForm(profile);
                case TerminalForm.DTUst:
                case TerminalForm.eDT: return new DTForm();
                case TerminalForm.ADCCoefUst:
                    return second ? new ADCSettingForm(profile) : ConfigView(new ARMCZGADCChannelsForm(), terminal);
                case TerminalForm.Registrator:
                case TerminalForm.RegEvents:
                case TerminalForm.RegisteredEvents:
                case TerminalForm.eSoe:
                case TerminalForm.eEventRecords: return new RegistratorForm2(profile);
                case TerminalForm.FileManager:
                case TerminalForm.fmFileManager:
                case TerminalForm.ExplorerForm:
                case TerminalForm.eExplorerTree: return new ExplorerForm(profile);
                case TerminalForm.TerminalCommonStateForm:
                case TerminalForm.CommonState: return new StatePanelCommonsForm(profile);
                case TerminalForm.TerminalBlockStateForm:
                case TerminalForm.BlockState: return new DiagnosticBlocksForm(profile);
                case TerminalForm.SwitchRegistratorForm: return new SwitchRegForm(profile);
                case TerminalForm.GraphMatrixForm: return second ? null : new GraphMatrixForm(profile);
                case TerminalForm.ProgramLiningsForm:
                case TerminalForm.eProgramLinings:
                    return second ? new ProgramLiningsSettingsForm(profile) : ConfigView(new ARMProgramLiningsForm(), terminal);
                case TerminalForm.DSPDiagnosticForm: return new DSPDiagnosticForm(profile);
                case TerminalForm.LogicTestForm: return new LogicTestForm2(profile);
                case TerminalForm.IndicationTestForm: return new IndicationTestForm();
                case TerminalForm.BlockDelayForm: return new BlockDelayForm();
                case TerminalForm.NetworkDiagnostics: return new NetworkDiagnosticForm();
                case TerminalForm.TerminalDocuments:
                case TerminalForm.TassMessageForm: return new TerminalDocuments();
                case TerminalForm.UpaskMeasures: return new UpaskMeasuresForm();
                case TerminalForm.UpaskTrancieverTest: return new UpaskTrancieverTestForm();
                case TerminalForm.SmvBlockStatesForm:
                case TerminalForm.SmvBlockStates: return new SmvBlockStatesForm();
                // the settings views of the configuration (031's views as ARMCZGForms wraps them)
                case TerminalForm.ProtectUst:
                    return ConfigView(second ? (BaseForm)new ARMCZGProtectsForm2() : new ARMCZGProtectsForm(), terminal);
                case TerminalForm.NominalUst:
                    return ConfigView(second ? (BaseForm)new ARMCZGChainsView2() : new ARMCZGAnalogInputsForm(), terminal);
                case TerminalForm.OscillUst:
                case TerminalForm.eOscSettings:
                    return ConfigView(second ? (BaseForm)new ARMCZGOscillographyForm2() : new ARMCZGOscillographyForm(), terminal);
                case TerminalForm.ProtIOUst: return second ? ConfigView(new ARMCZGImosView2(), terminal) : null;
                case TerminalForm.MatrixUst:
                    return ConfigView(second ? (BaseForm)new ARMCZGMatrixForm2() : new ARMCZGMatrixForm(), terminal);
                case TerminalForm.SysUst:
                case TerminalForm.eSystemParameters:
                    return ConfigView(second ? (BaseForm)new ARMSysSettingsForm2() : new ARMSysSettingsForm(), terminal);
                case TerminalForm.RegUst:
                    return ConfigView(second ? (BaseForm)new ARMCZGRegistratorForm2() : new ARMCZGRegistratorForm(), terminal);
                case TerminalForm.OutMatrOffForm:
                    return ConfigView(second ? (BaseForm)new ARMCZGOutMatrOffForm2() : new ARMCZGOutMatrOffForm(), terminal);
                case TerminalForm.IndicationMatrForm: return second ? ConfigView(new ARMCZGIndicationMatrForm2(), terminal) : null;
                case TerminalForm.SwitchRegistratorUst: return ConfigView(new ARMCZGSwitchResourceForm(), terminal);
                case TerminalForm.LogicElementSettingsForm: return second ? ConfigView(new ARMCZGLogicElementsForm2(), terminal) : null;
                case TerminalForm.CalcMeasuresForm:
                case TerminalForm.CalculatedMeasures:
                    if (!second)
                        return null;
                    return ConfigView(((CzgConfig2)terminal.Config).CzgVersion >= "4.5.0.3"
                        ? (BaseForm)new ARMCZGCalculatedMeasuresForm_4503() : new ARMCZGCalculatedMeasuresForm2(), terminal);
                case TerminalForm.CalculatedMeasuresUst:
                case TerminalForm.CalcMeaSettings:
                case TerminalForm.CalcMeasSettings: return second ? ConfigView(new ARMCalcMeaSettingsForm(), terminal) : null;
                case TerminalForm.SwitchControlForm: return second ? ConfigView(new ARMCZGSwitchControlForm(), terminal) : null;
                case TerminalForm.UserData: return second ? ConfigView(new ARMUserDataForm(), terminal) : null;
                case TerminalForm.UpaskSettings: return second ? ConfigView(new ARMUpaskSettingsForm(), terminal) : null;
                case TerminalForm.ElectronicKeys: return second ? ConfigView(new ARMElectronicKeysControlView(), terminal) : null;
                case TerminalForm.ControlPermissionForm: return second ? ConfigView(new ARMControlPermissionForm(), terminal) : null;
                default: return null;
            }
        }

        /// <summary>
        /// A settings view of ARMCZGForms shows a configuration only once it is given one (its Term
        /// is a plain property): it gets the terminal's configuration as it would on an update.
        /// </summary>
        private static BaseForm ConfigView(BaseForm view, Terminal terminal)
        {
            if (terminal != null && terminal.Config != null)
                ((ITerminalSupport)view).UpdateConfig(terminal, terminal.Config);
            return view;
        }

        #endregion

        /// <summary>
        /// Releases the open forms on exit: every form is destroyed, and DestroyedHandler is raised
        /// once the last one reports it is done (at once when none is open).
        /// </summary>
        private sealed class AppDestroyer : IDisposable
        {
            private readonly List<BaseForm> m_Forms;
            private readonly List<BaseForm> m_Waiting;

            public event EventHandler DestroyedHandler;

            public AppDestroyer(FormList forms)
            {
                m_Forms = forms.ToList();
                m_Waiting = m_Forms.ToList();
            }

            public void Start()
            {
                foreach (var form in m_Forms)
                {
                    form.DestroyCompleteHandler += FormDestroyed;
                    form.Destroy();
                }
                if (m_Forms.Count == 0 && DestroyedHandler != null)
                    DestroyedHandler(this, EventArgs.Empty);
            }

            private void FormDestroyed(object sender, EventArgs e)
            {
                bool last;
                lock (m_Waiting)
                    last = m_Waiting.Remove(sender as BaseForm) && m_Waiting.Count == 0;
                if (last && DestroyedHandler != null)
                    DestroyedHandler(this, EventArgs.Empty);
            }

            public void Dispose()
            {
                foreach (var form in m_Forms)
                    form.DestroyCompleteHandler -= FormDestroyed;
            }
        }
    }
}
