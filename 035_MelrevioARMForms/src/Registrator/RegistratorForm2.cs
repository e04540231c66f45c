/*
 * Hosts a docked workspace for a device's event register. Child windows show filter settings,
 * event lists, slices and block states, and this form links them by forwarding events between
 * them. Register data reaches it in three ways: server packets through HandleResponse, downloaded
 * files through IFileWaitObject.Handle, and offline or parser-backed loading in InitializeConfig.
 * Each path ends by reapplying the default filter and clearing the registrator's InProcess flag.
 * Dock layout and the event-window size are read from an XML settings file in the constructor and
 * written back on close. Setting Term or TermE1 builds the child windows and then binds them to
 * that terminal, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Registrator;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Registrator;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib;
using Melrevio.UUtils;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using Path = System.IO.Path;
using CommonResources = Melrevio.Common.Properties.Resources;
using Melrevio.ARMLib.Registrator.RegParser;
using Melrevio.CZGLib.CZG.Registrator;

namespace Melrevio.ARMForms.Registrator
{
    public partial class RegistratorForm2 : BaseForm, ISettingsSupport, ITerminalSupport,
                                           ITerminalE1Support, IToolStripMenuSupport, IFileWaitObject,
                                           IFontSupport, ICommandSubscriber, ITerminalListSupport
    {
        #region Constants
        /// <summary>
        /// Fallback event-window size used by the Term setter, GetMaxEvents and LoadSettings when
        /// the settings file has no usable MaxEvents value.
        /// </summary>
        private const int DefaultMaxEvents = 500;
        /// <summary>
        /// Settings file name, appended to the profile directory in the constructor; child forms
        /// get that directory as their own settings location.
        /// </summary>
        private const string SettingsFileName = @"RegistratorForm.xml";

        /// <summary>
        /// Root element name written by SaveSettings. LoadSettings reads attributes from whatever
        /// the document element is and does not check this name.
        /// </summary>
        private const string RootTagName = @"RegistratorForm";
        private const string RegFilterFormStateAttributeName = @"RegFilterFormState";
        private const string SliceFormStateAttributeName = @"SliceFormState";
        private const string BlockStateFormAttributeName = @"BlockStateFormState";
        /// <summary>
        /// PortionLeft stores the dock size on the side where the filter form sits, and
        /// PortionRight stores it for the slice form. The names do not track the actual side.
        /// </summary>
        private const string PortionLeftAttributeName = @"PortionLeft";
        private const string PortionRightAttributeName = @"PortionRight";
        private const string PortionBlockStateAttributeName = @"PortionBlockState";
        private const string AHPortionBlockStateAttributeName = @"AHPortionBlockState";
        private const string MaxEventsAttributeName = "MaxEvents";

        /// <summary>
        /// SaveFileDialog.FilterIndex is one-based, so this selects the second entry of the
        /// dialog's resource-defined filter list.
        /// </summary>
        private const int TxtFilesFilterIndex = 2;
        #endregion

        #region Declarations
        /// <summary>
        /// Used only to record ARMException messages raised while filtering or refreshing, so that
        /// those failures do not reach the user as dialogs.
        /// </summary>
        private readonly Logger Log = LogManager.GetLogger(@"Melrevio.ARM");

        /// <summary>
        /// Starts with an empty delegate, so OnFormToolStateChange can raise it without a null
        /// check even when nobody subscribes.
        /// </summary>
        public event FormToolStateChangeEventHandler FormToolStateChangeHandler = delegate { };

        /// <summary>
        /// Raised after the user confirms a new event-window size in the options dialog. It carries
        /// the value that was just applied to every terminal's registrator.
        /// </summary>
        public event EventHandler<RegMaxCountChangeEventArgs> MaxEventsChangedHandler = delegate { };

        /// <summary>
        /// Per terminal, the file flags received so far. Handle ORs flags in as downloads arrive,
        /// and the refresh handler resets them to None before each refresh.
        /// </summary>
        private readonly Dictionary<BaseTerminal, WaitFiles> m_GetRegFiles = new Dictionary<BaseTerminal, WaitFiles>();
        /// <summary>
        /// Every terminal the form works with, in the order added. The refresh handler reads its
        /// first entry to decide whether the refresh runs.
        /// </summary>
        private readonly List<BaseTerminal> m_Terminals = new List<BaseTerminal>();
        /// <summary>
        /// Per terminal, the flag combination that must be received before loading starts. It is
        /// set once in AppendTerminal from the registrator version.
        /// </summary>
        private readonly Dictionary<BaseTerminal, WaitFiles> m_WaitFiles = new Dictionary<BaseTerminal, WaitFiles>();

        /// <summary>
        /// At most one of the two block-state forms is created, chosen by configuration version in
        /// InitializeForm. Later code checks the second variant first and the first only as a
        /// fallback.
        /// </summary>
        private RegBlockStatesForm2 _regBlockStatesForm2;
        private RegBlockStatesForm _regBlockStatesForm;
        private RegEventsForm2 m_regEventsForm;
        private RegFilterForm2 m_regFilterForm;
        private SliceForm2 m_sliceForm;

        /// <summary>
        /// Auto-hide size for the block-state form, defaulting to 0.25 and overridden by
        /// LoadSettings before InitializeForm applies it.
        /// </summary>
        private double AHPortionBlockStateForm = 0.25;
        /// <summary>
        /// Initial dock sides for the child forms. LoadSettings may replace them, and Unknown or
        /// Hidden values stop InitializeForm from docking the form at startup.
        /// </summary>
        private DockState BlockStateFormState = DockState.DockBottom;
        private DockState RegFilterFormState = DockState.DockLeft;

        private DockState SliceFormState = DockState.DockRight;
        /// <summary>
        /// Setting the font also sets this form's Font and passes the value to each child form
        /// already created. Child forms built later by InitializeForm do not get it from this
        /// setter.
        /// </summary>
        public System.Drawing.Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                Font = value;

                if (_regBlockStatesForm2 != null) ((IFontSupport)_regBlockStatesForm2).UserFont = value;
                if (_regBlockStatesForm != null) ((IFontSupport)_regBlockStatesForm).UserFont = value;
                if (m_regEventsForm != null) ((IFontSupport)m_regEventsForm).UserFont = value;
                if (m_regFilterForm != null) ((IFontSupport)m_regFilterForm).UserFont = value;
                if (m_sliceForm != null) ((IFontSupport)m_sliceForm).UserFont = value;
            }
        }
        /// <summary>
        /// Event-window size written to settings. It is filled by LoadSettings, replaced by the
        /// Term setter with the registrator's actual value, and changed through the options dialog.
        /// </summary>
        private int CurrentMaxEvents = 0;
        private string m_FormSettingsFileName = string.Empty;

        /// <summary>
        /// Full path of the settings XML. Its directory is also the settings location handed to
        /// each child form in InitializeForm.
        /// </summary>
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        private Terminal _Term;
        /// <summary>
        /// Assigning a different non-null terminal rebuilds the child forms and binds them. It also
        /// applies the stored event-window size when the registrator is a Registrator_3_0_0_1.
        /// Assigning the same terminal again does nothing.
        /// </summary>
        public Terminal Term
        {
            get { return _Term; }
            set
            {
                if (_Term != value)
                {
                    _Term = value;
                    if (_Term != null)
                    {
                        // Must run before InitializeConfig, which hands m_Terminals and the
                        // terminal to the filter form created here.
                        InitializeForm();
                        InitializeConfig(_Term);

                        var reg = _Term.Registrator as Registrator_3_0_0_1;
                        if (reg != null)
                        {
                            // GetMaxEvents reads the settings file again. A stored value of zero
                            // or less falls back to 500; for example, MaxEvents="0" gives 500 and
                            // "1200" gives 1200.
                            int cnt = GetMaxEvents(FormSettingsFileName);
                            reg.MaxFilterCountEvents = cnt > 0 ? cnt : DefaultMaxEvents;
                            // Copied back so the next SaveSettings writes the value the
                            // registrator is actually using.
                            CurrentMaxEvents = reg.MaxFilterCountEvents;
                        }
                    }
                }
            }
        }
        private System.Drawing.Font m_UserFont;

        private TerminalE1 _termE1;

        /// <summary>
        /// Unlike Term, this setter has no equality check, so every assignment, including the same
        /// terminal or null, recreates the child forms and calls InitializeConfig.
        /// </summary>
        public TerminalE1 TermE1
        {
            get { return _termE1; }
            set
            {
                _termE1 = value;
                InitializeForm();

                InitializeConfig(_termE1);
            }
        }

        /// <summary>
        /// Exposes the toolbar so the host can use it in its own menus through
        /// IToolStripMenuSupport.
        /// </summary>
        public ToolStrip FormToolStrip { get { return toolStrip; } }

        #endregion

        #region Construction
        /// <summary>
        /// The settings profile is a directory. For example, "profiles/a" becomes "profiles/a" +
        /// separator + "RegistratorForm.xml". Settings must be loaded after InitializeComponent,
        /// because LoadSettings writes dock portions into dockPanel.
        /// </summary>
        public RegistratorForm2(string settingsprofile)
        {
            InitializeComponent();
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

            // Sets the localized tab caption shown by the docking panel.
            TabText = Resources.RegistratorForm2_RegistratorForm2_Регистратор_событий;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the filter, slice, block-state and event child forms and docks them in
        /// dockPanel, using the dock states loaded from settings. The event list always opens as
        /// the document and is activated last so it has focus.
        /// </summary>
        private void InitializeForm()
        {
            m_regFilterForm = new RegFilterForm2(Path.GetDirectoryName(FormSettingsFileName));
            m_regFilterForm.FilterHandler += regFilterForm_FilterHandler;
            m_regFilterForm.ShowFormHandler += RegFilterFormOnShowFormHandler;
            // Term's config-complete event is hooked here, so a finished configuration update can
            // trigger an automatic refresh through RegistratorRefreshHandler.
            if (Term != null) Term.UpdateConfigCompleteHandler += RegistratorRefreshHandler;

            if (RegFilterFormState != DockState.Unknown && RegFilterFormState != DockState.Hidden)
                m_regFilterForm.Show(dockPanel, RegFilterFormState);
            // HideOnClose makes the close button only hide the form, so the menu can show it
            // again. The closing handler turns this off to really close it.
            m_regFilterForm.HideOnClose = true;

            m_sliceForm = new SliceForm2(Path.GetDirectoryName(FormSettingsFileName));
            if (SliceFormState != DockState.Unknown && SliceFormState != DockState.Hidden)
                m_sliceForm.Show(dockPanel, SliceFormState);
            // The slice form is docked and then hidden at once, so it keeps its docked position. A
            // later parameterless Show, as the context menu uses for the Hidden state, restores it
            // there.
            m_sliceForm.HideOnClose = true;
            m_sliceForm.Hide();

            if (Term != null && Term.Config.CzgVersion >= (CZGLib.CZG.Version.CZGVersion)"4.1.0.0")
            {
                _regBlockStatesForm2 = new RegBlockStatesForm2();
                if (BlockStateFormState != DockState.Unknown && BlockStateFormState != DockState.Hidden)
                    _regBlockStatesForm2.Show(dockPanel, BlockStateFormState);
                _regBlockStatesForm2.AutoHidePortion = AHPortionBlockStateForm;
                _regBlockStatesForm2.HideOnClose = true;
                _regBlockStatesForm2.Hide();
                toolStripMenuItemStateForm.Visible = false;
            }
            else
            {
                _regBlockStatesForm = new RegBlockStatesForm();
                if (BlockStateFormState != DockState.Unknown && BlockStateFormState != DockState.Hidden)
                    _regBlockStatesForm.Show(dockPanel, BlockStateFormState);
                _regBlockStatesForm.AutoHidePortion = AHPortionBlockStateForm;
                _regBlockStatesForm.HideOnClose = true;
                _regBlockStatesForm.Hide();
                toolStripMenuItemStateForm.Visible = true;
            }

            // The event list reports the selected event and the event count back to this form.
            // Those handlers pass the selection on to the slice and block-state forms and the
            // count to the status bar.
            m_regEventsForm = new RegEventsForm2(Path.GetDirectoryName(FormSettingsFileName));
            m_regEventsForm.ChangeCurEvHandler +=
                regEventsForm_ChangeCurEvHandler;
            m_regEventsForm.ChangeRegStatHandler +=
                regEventsForm_ChangeRegStatHandler;
            m_regEventsForm.Show(dockPanel, DockState.Document);
            m_regEventsForm.Activate();
        }

        /// <summary>
        /// Refreshes automatically after a configuration update when the terminal is idle and has
        /// no parser. The null-conditional also makes the test true for registrators that are not
        /// Registrator_3_0_0_1, so those terminals refresh too.
        /// </summary>
        private void RegistratorRefreshHandler(object sender, EventArgs e)
        {
            var term = sender as Terminal;
            if (term != null && (term.Registrator as Registrator_3_0_0_1)?.Parser == null && !term.Registrator.InProcess)
                toolStripButtonRefresh_Click(toolStripButtonRefresh, EventArgs.Empty);
        }

        /// <summary>
        /// Lets the filter form toggle the slice or block-state window. Hidden or never-docked
        /// windows are shown on their default side, right or bottom, and visible ones are hidden.
        /// </summary>
        private void RegFilterFormOnShowFormHandler(object sender, RegFilterForm2.ShowFormEventArgs showFormEventArgs)
        {
            switch (showFormEventArgs.FormType)
            {
                case RegFilterForm2.RegForm.Slices:
                    if ((m_sliceForm.DockState == DockState.Hidden) ||
                        (m_sliceForm.DockState == DockState.Unknown))
                        m_sliceForm.Show(dockPanel, DockState.DockRight);
                    else
                        m_sliceForm.Hide();
                    break;
                case RegFilterForm2.RegForm.Blocks:
                    if (_regBlockStatesForm2 != null)
                    {
                        if ((_regBlockStatesForm2.DockState == DockState.Hidden) ||
                            (_regBlockStatesForm2.DockState == DockState.Unknown))
                            _regBlockStatesForm2.Show(dockPanel, DockState.DockBottom);
                        else
                            _regBlockStatesForm2.Hide();
                    }
                    else if (_regBlockStatesForm != null)
                    {
                        if ((_regBlockStatesForm.DockState == DockState.Hidden) ||
                            (_regBlockStatesForm.DockState == DockState.Unknown))
                            _regBlockStatesForm.Show(dockPanel, DockState.DockBottom);
                        else
                            _regBlockStatesForm.Hide();
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the event count reported by the event list next to the progress bar in the status
        /// strip.
        /// </summary>
        private void regEventsForm_ChangeRegStatHandler(object sender, RegEventsForm2.ChangeRegStatEventArgs e)
        {
            toolStripStatusLabelRegStat.Text = $"{CommonResources.Melrevio_ARM_RegCountEvent} - {e.Events}";
        }

        /// <summary>
        /// Applies a filter from the filter form. Registrators with a parser, and offline
        /// terminals, rebuild their filtered events first. Then the slice form is filtered alone
        /// for a Slices request, or the event list and slice form together for an Events request.
        /// </summary>
        private void regFilterForm_FilterHandler(object sender, RegFilterForm2.FilterEventArgs e)
        {
            var max = 100;
            var initval = 30;
            // True when any selected device has no events yet and its registrator is still busy,
            // meaning data is still coming from the server.
            bool connloadevents = e.Devices.Where(x => x.Registrator != null && x.Registrator.Events.Count == 0).Any(x => x.Registrator.InProcess);

            // Both branches show a marquee bar. The server-processing text is used when data is
            // still loading; otherwise the text says filtering.
            if (connloadevents) InitProgressBar(Resources.RegistratorForm2_toolStripButtonRefresh_Click_ProcessingRegistratorOnServer, max, initval, ProgressBarStyle.Marquee);
            else InitProgressBar(CommonResources.Melrevio_ARM_RegFiltering, max, initval, ProgressBarStyle.Marquee);

            try
            {
                foreach (BaseTerminal term in m_Terminals)
                {
                    var registrator = term.Registrator as Registrator_3_0_0_1;
                    if (registrator != null)
                    {
                        if (registrator.Parser != null || term.WorkMode == TerminalWorkMode.Offline)
                            registrator.SetEventsByFilter(e.From, e.To, e.EventGroups);                        
                    }
                }

                if ((m_sliceForm != null) && (e.FormType == RegFilterForm2.RegForm.Slices))
                    m_sliceForm.Filter(e.SliceGroups);

                if ((m_regEventsForm != null) && (e.FormType == RegFilterForm2.RegForm.Events))
                {
                    m_regEventsForm.Filter(e.Devices, e.From, e.To, e.EventGroups, e.NameEvent);
                    if (m_sliceForm != null)
                        m_sliceForm.Filter(e.SliceGroups);
                }
            }
            catch (ARMException ex)
            {
                // ARMException from a registrator or child form is logged and not shown to the
                // user. Other exception types propagate after the finally block runs.
                Log.Error(ex.Message);
            }
            finally
            {
                // While server loading is in progress the bar is left visible here.
                // Registrator_ProcessDoneHandler hides it once no terminal is in process.
                if(!connloadevents) HideProgressBar();
            }

        }

        /// <summary>
        /// Passes the selected event to the slice form and to whichever block-state form exists.
        /// Term is assigned before SetSlice so the block-state form uses the terminal that owns the
        /// event, which can be any of the listed terminals.
        /// </summary>
        private void regEventsForm_ChangeCurEvHandler(object sender, RegEventsForm2.ChangeCurEvEventArgs e)
        {
            if (m_sliceForm != null)
                m_sliceForm.SetSlice(e.RegEvent);
            if (_regBlockStatesForm2 != null)
            {
                _regBlockStatesForm2.Term = e.RegEvent.Owner.Terminal;
                _regBlockStatesForm2.SetSlice(e.RegEvent);
            }
            
            else
                if (_regBlockStatesForm != null)
            {
                _regBlockStatesForm.Term = e.RegEvent.Owner.Terminal;
                _regBlockStatesForm.SetSlice(e.RegEvent);
            }
        }

        /// <summary>
        /// Registers a terminal and subscribes to its process begin and done events. A Terminal is
        /// added only if it has both a config and a registrator, and is then also given expected
        /// and received file flags chosen by registrator version.
        /// </summary>
        public void AppendTerminal(BaseTerminal term)
        {
            var t = term as Terminal;
            if (t != null && t.Config != null && t.Registrator != null)
            {
                // A Terminal must be appended only once. A second call would reach Dictionary.Add
                // with an existing key and throw ArgumentException after the list entry and
                // subscriptions were already added.
                m_Terminals.Add(t);
                t.Registrator.ProcessBeginHandler += Registrator_ProcessBeginHandler;
                t.Registrator.ProcessDoneHandler += Registrator_ProcessDoneHandler;
                switch (t.Registrator.Version)
                {
                    // Version 1 registers load only after the received flags reach WaitAll, and
                    // version 2 registers after WaitReg. Version 3 registers expect None because
                    // their data arrives through server packets, not file downloads.
                    case RegVersion.REG_1_0_0_0:
                        m_WaitFiles.Add(t, WaitFiles.WaitAll);
                        m_GetRegFiles.Add(t, WaitFiles.None);
                        break;
                    case RegVersion.REG_2_0_0_0:
                    case RegVersion.REG_2_0_0_1:
                        m_WaitFiles.Add(t, WaitFiles.WaitReg);
                        m_GetRegFiles.Add(t, WaitFiles.None);
                        break;
                    case RegVersion.REG_3_0_0_0:
                    case RegVersion.REG_3_0_0_1:
                    case RegVersion.REG_3_0_2_2:
                        m_WaitFiles.Add(t, WaitFiles.None);
                        m_GetRegFiles.Add(t, WaitFiles.None);
                        break;
                }
            }

            var te1 = term as TerminalE1;
            // TerminalE1 instances get no file-flag entries here. The Exists check keeps a
            // terminal already added by the branch above from being added twice.
            if (te1 != null && !m_Terminals.Exists(x => x == te1) && te1.Registrator != null)
            {
                m_Terminals.Add(te1);
                te1.Registrator.ProcessBeginHandler += Registrator_ProcessBeginHandler;
                te1.Registrator.ProcessDoneHandler += Registrator_ProcessDoneHandler;
            }
        }

        /// <summary>
        /// Runs when any registrator finishes. A Registrator_3_0_0_1 with a parser triggers a
        /// default refilter and enables the options and paging buttons. The progress bar is hidden
        /// and Refresh re-enabled only when no terminal is still in process.
        /// </summary>
        private void Registrator_ProcessDoneHandler(object sender, ProcessEventArgs e)
        {
            var registrator_0 = sender as Registrator_3_0_0_1;
            if ((registrator_0 != null) && (registrator_0.Parser != null) && (m_regFilterForm != null))
            {
                m_regFilterForm.DefaultFilter();
                toolStripButtonEventsOptions.Enabled = toolStripButtonNextN.Enabled = toolStripButtonPrevN.Enabled = true;
            }

            // All over an empty list is true, so with no terminals the bar hides and Refresh is
            // enabled.
            var fileloaded = m_Terminals.All(t => !t.Registrator.InProcess);
            if (fileloaded) HideProgressBar();
            toolStripButtonRefresh.Enabled = fileloaded;
        }

        /// <summary>
        /// Any registrator starting work disables Refresh. It stays disabled until the done handler
        /// finds every terminal idle.
        /// </summary>
        private void Registrator_ProcessBeginHandler(object sender, ProcessEventArgs e)
        {
            toolStripButtonRefresh.Enabled = false;
        }

        /// <summary>
        /// Shows the status text and progress bar with the given range and style. Unlike
        /// HideProgressBar it sets the controls directly on the calling thread, and it does nothing
        /// once the form is disposed.
        /// </summary>
        private void InitProgressBar(string text, int max, int initval, ProgressBarStyle style)
        {
            if (IsDisposed || toolStripProgressBarReg == null)
                return;

            toolStripStatusLabel.Text = text;
            toolStripStatusLabel.Visible = true;
            toolStripProgressBarReg.Maximum = max;
            toolStripProgressBarReg.Value = initval;
            toolStripProgressBarReg.Style = style;
            toolStripProgressBarReg.Visible = true;
        }

        private void IncrementProgressBar(int inc)
        {
            if (IsDisposed || toolStripProgressBarReg == null)
                return;

            // Clamps at Maximum, so Value 9 with Maximum 10 and inc 1 gives 10, and later
            // increments keep it at 10 instead of throwing.
            toolStripProgressBarReg.Value = Math.Min(toolStripProgressBarReg.Value + inc, toolStripProgressBarReg.Maximum);
        }

        private void HideProgressBar()
        {
            if (IsDisposed)
                return;

            // Hiding is queued with BeginInvoke, so it runs on the form's UI thread and only after
            // the current message finishes. A hide requested inside a try/finally therefore takes
            // effect after the caller returns.
            BeginInvoke((MethodInvoker)(() =>
                                        {
                                            if (toolStripProgressBarReg != null)
                                            {
                                                toolStripProgressBarReg.Value = 0;
                                                toolStripProgressBarReg.Visible = false;
                                                toolStripStatusLabel.Text = string.Empty;
                                                toolStripStatusLabel.Visible = false;
                                            }
                                        }));
        }
        #endregion

        #region Registration Load
        /// <summary>
        /// Loads a whole Registrator_3_0_0_0 packet. Bytes 0–3 hold the current position and bytes
        /// 4–5 a clear flag, and fixed-size events follow from byte 6. For example, with EventSize
        /// 16 and 54 bytes the loop adds 3 events and the bar maximum is 3.
        /// </summary>
        public void HandleData(List<byte> data, Terminal terminal)
        {
            var registrator = terminal.Registrator as Registrator_3_0_0_0;
            if (registrator != null)
            {
                var currentpos = Utils.ByteArrayToInt(data, 0);
                registrator.CurrentPos = currentpos;

                var clear = Utils.ByteArrayToUShort(data, 4) > 0;
                // A non-zero clear flag drops the registrator's stored events before the packet's
                // events are appended, so the packet replaces the history instead of extending it.
                if (clear)
                    registrator.Clear();

                var temp = new byte[registrator.EventSize];
                try
                {
                    InitProgressBar(CommonResources.Melrevio_ARM_RegLoadingEvents, (data.Count - 6) / registrator.EventSize, 0, ProgressBarStyle.Blocks);
                    // The loop advances by EventSize from offset 6. A trailing partial event makes
                    // CopyTo throw ArgumentException; the finally block still hides the bar, but
                    // InProcess is not reset.
                    for (var i = 6; i < data.Count; i += registrator.EventSize)
                    {
                        data.CopyTo(i, temp, 0, registrator.EventSize);
                        terminal.Registrator.AddEvent(temp);
                        IncrementProgressBar(1);
                    }
                }
                finally
                {
                    HideProgressBar();
                }

                // After loading, the default filter is reapplied so the child forms show the new
                // events, and InProcess is cleared last so other code sees the registrator as
                // idle.
                if (m_regFilterForm != null)
                    m_regFilterForm.DefaultFilter();

                registrator.InProcess = false;
            }
        }

        /// <summary>
        /// Handles the first packet of a Registrator_3_0_0_1 transfer. It saves the current
        /// position for EndHandleData to compare, reads the position and clear flag as in the
        /// single-packet format, and may read a slice block before the events.
        /// </summary>
        public void BeginHandleData(List<byte> data, Terminal terminal)
        {
            var registrator = terminal.Registrator as Registrator_3_0_0_1;
            if (registrator != null)
            {
                try
                {
                    registrator.SavePosition();
                    var currentpos = Utils.ByteArrayToInt(data, 0);
                    registrator.CurrentPos = currentpos;

                    var clear = Utils.ByteArrayToUShort(data, 4) > 0;
                    if (clear)
                        registrator.Clear();

                    var offsetslice = 0;
                    var index = 6;
                    // When clearing, or when the registrator has no events, bytes 6–9 give a slice
                    // length and that many slice bytes follow. With a length of 20, the slice is
                    // bytes 10–29 and events start at offset 30.
                    if (clear || registrator.Events.Count == 0)
                    {
                        offsetslice = Utils.ByteArrayToInt(data, index);
                        var slice = new List<byte>();
                        index += 4;
                        for (var i = index; i < index + offsetslice; i++)
                            slice.Add(data[i]);

                        // The registrator is cleared again before the slice is set. CurrentPos is
                        // then reassigned, so the packet's position is the value left in place
                        // whatever Clear resets.
                        registrator.Clear();
                        registrator.SetCurrentSlice(slice);
                        registrator.CurrentPos = currentpos;
                    }

                    HandleData(data, terminal, index + offsetslice);
                }
                catch (Exception ex)
                {
                    // Any failure in the begin packet is shown to the user and not rethrown, so
                    // InProcess stays set until EndHandleData or form closing clears it.
                    Common.Common.ShowError(CommonResources.Melrevio_ARM_RegErrorReadBegin, ex);
                }
            }
        }

        /// <summary>
        /// Appends fixed-size events starting at index. Begin packets pass the offset after their
        /// header and slice, and progress packets pass 0 because they carry events only. Unlike the
        /// single-packet overload it shows no progress and does not clear InProcess.
        /// </summary>
        public void HandleData(List<byte> data, Terminal terminal, int index)
        {
            var registrator = terminal.Registrator as Registrator_3_0_0_1;
            if (registrator != null)
            {
                var temp = new byte[registrator.EventSize];
                for (var i = index; i < data.Count; i += registrator.EventSize)
                {
                    data.CopyTo(i, temp, 0, registrator.EventSize);
                    registrator.AddEvent(temp);
                }
            }
        }

        /// <summary>
        /// Closes a Registrator_3_0_0_1 transfer. The default filter is reapplied only when
        /// DiffPosition, compared against the position saved in BeginHandleData, is non-zero.
        /// InProcess is cleared in either case.
        /// </summary>
        public void EndHandleData(List<byte> data, Terminal terminal)
        {
            var registrator = terminal.Registrator as Registrator_3_0_0_1;
            if (registrator != null)
            {
                var diff = registrator.DiffPosition();
                if ((m_regFilterForm != null) && (diff != 0))
                    m_regFilterForm.DefaultFilter();
                registrator.InProcess = false;
            }
        }
        #endregion

        #region Save, Load
        /// <summary>
        /// Reads dock states, dock portions, auto-hide size and event-window size from the root
        /// element's attributes. A missing file leaves every default unchanged, and a parse error
        /// shows a message and keeps whatever was read before the failure.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
                return;

            var xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.Load(fileName);
                var el = xmlDoc.DocumentElement;
                if (el != null)
                {
                    // Enum.Parse throws for a name that is not a DockState member, and the catch
                    // block then skips all the attributes read after this one.
                    if (el.Attributes[RegFilterFormStateAttributeName] != null)
                        RegFilterFormState =
                            (DockState)
                            Enum.Parse(typeof(DockState), el.Attributes[RegFilterFormStateAttributeName].Value);
                    if (el.Attributes[SliceFormStateAttributeName] != null)
                        SliceFormState =
                            (DockState)
                            Enum.Parse(typeof(DockState), el.Attributes[SliceFormStateAttributeName].Value);
                    if (el.Attributes[BlockStateFormAttributeName] != null)
                        BlockStateFormState =
                            (DockState)
                            Enum.Parse(typeof(DockState), el.Attributes[BlockStateFormAttributeName].Value);


                    // Only the slice form's portion is range-checked. A value like 0.3 is applied
                    // to the side the slice form docks on, while 0 or 1.5 is ignored.
                    if (el.Attributes[PortionRightAttributeName] != null)
                    {
                        var pr = Convert.ToDouble(el.Attributes[PortionRightAttributeName].Value);

                        if (pr > 0 && pr < 1)
                        {
                            if (SliceFormState == DockState.DockLeft || SliceFormState == DockState.DockLeftAutoHide)
                                dockPanel.DockLeftPortion = pr;
                            else if (SliceFormState == DockState.DockRight ||
                                     SliceFormState == DockState.DockRightAutoHide)
                                dockPanel.DockRightPortion = pr;
                            else if (SliceFormState == DockState.DockTop || SliceFormState == DockState.DockTopAutoHide)
                                dockPanel.DockTopPortion = pr;
                            else if (SliceFormState == DockState.DockBottom ||
                                     SliceFormState == DockState.DockBottomAutoHide)
                                dockPanel.DockBottomPortion = pr;
                        }
                    }
                    // The filter and block-state portions are applied after the slice portion with
                    // no range check. When two forms share a side the later one wins; for example,
                    // if both the slice and filter forms dock left, the left width comes from
                    // PortionLeft.
                    if (el.Attributes[PortionLeftAttributeName] != null)
                    {
                        var pl = Convert.ToDouble(el.Attributes[PortionLeftAttributeName].Value);
                        if (RegFilterFormState == DockState.DockLeft ||
                            RegFilterFormState == DockState.DockLeftAutoHide)
                            dockPanel.DockLeftPortion = pl;
                        else if (RegFilterFormState == DockState.DockRight ||
                                 RegFilterFormState == DockState.DockRightAutoHide)
                            dockPanel.DockRightPortion = pl;
                        else if (RegFilterFormState == DockState.DockTop ||
                                 RegFilterFormState == DockState.DockTopAutoHide)
                            dockPanel.DockTopPortion = pl;
                        else if (RegFilterFormState == DockState.DockBottom ||
                                 RegFilterFormState == DockState.DockBottomAutoHide)
                            dockPanel.DockBottomPortion = pl;
                    }
                    if (el.Attributes[PortionBlockStateAttributeName] != null)
                    {
                        var pb = Convert.ToDouble(el.Attributes[PortionBlockStateAttributeName].Value);
                        if (BlockStateFormState == DockState.DockLeft ||
                            BlockStateFormState == DockState.DockLeftAutoHide)
                            dockPanel.DockLeftPortion = pb;
                        else if (BlockStateFormState == DockState.DockRight ||
                                 BlockStateFormState == DockState.DockRightAutoHide)
                            dockPanel.DockRightPortion = pb;
                        else if (BlockStateFormState == DockState.DockTop ||
                                 BlockStateFormState == DockState.DockTopAutoHide)
                            dockPanel.DockTopPortion = pb;
                        else if (BlockStateFormState == DockState.DockBottom ||
                                 BlockStateFormState == DockState.DockBottomAutoHide)
                            dockPanel.DockBottomPortion = pb;
                    }
                    if (el.Attributes[AHPortionBlockStateAttributeName] != null)
                    {
                        AHPortionBlockStateForm = Convert.ToDouble(el.Attributes[AHPortionBlockStateAttributeName].Value);
                    }

                    // A missing MaxEvents attribute resets the value to 500. A stored value is
                    // taken as is, even zero or negative; the Term setter applies the fallback for
                    // those.
                    CurrentMaxEvents = el.Attributes[MaxEventsAttributeName] != null ? Convert.ToInt32(el.Attributes[MaxEventsAttributeName].Value) : DefaultMaxEvents;
                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(CommonResources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        /// <summary>
        /// Rebuilds the settings XML from the current state of the child forms. It must run while
        /// they still exist, which is why the closing handler calls it before closing them. Save
        /// errors are shown to the user and not rethrown.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            var xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
                var rootNode = xmlDoc.CreateElement(RootTagName);
                xmlDoc.AppendChild(rootNode);
                var attribute = xmlDoc.CreateAttribute(RegFilterFormStateAttributeName);
                // Dock-state attributes are written only for forms that exist, so a missing form
                // leaves the attribute out and LoadSettings keeps the default for it.
                if (m_regFilterForm != null)
                {
                    attribute.Value = m_regFilterForm.DockState.ToString();
                    // ReSharper disable once PossibleNullReferenceException
                    rootNode.Attributes.Append(attribute);
                }
                attribute = xmlDoc.CreateAttribute(SliceFormStateAttributeName);
                if (m_sliceForm != null)
                {
                    attribute.Value = m_sliceForm.DockState.ToString();
                    // ReSharper disable once PossibleNullReferenceException
                    rootNode.Attributes.Append(attribute);
                }
                attribute = xmlDoc.CreateAttribute(BlockStateFormAttributeName);
                if (_regBlockStatesForm2 != null)
                {
                    attribute.Value = _regBlockStatesForm2.DockState.ToString();
                    // ReSharper disable once PossibleNullReferenceException
                    rootNode.Attributes.Append(attribute);
                }
                else
                if (_regBlockStatesForm != null)
                {
                    attribute.Value = _regBlockStatesForm.DockState.ToString();
                    // ReSharper disable once PossibleNullReferenceException
                    rootNode.Attributes.Append(attribute);
                }
                // The filter form's dock size is read from the panel side it currently docks on.
                // Document, floating, hidden or unknown states, or no form, leave the value empty,
                // and 0.25 is then written.
                attribute = xmlDoc.CreateAttribute(PortionLeftAttributeName);
                if (m_regFilterForm != null)
                    switch (m_regFilterForm.DockState)
                    {
                        case DockState.DockBottom:
                        case DockState.DockBottomAutoHide:
                            attribute.Value = dockPanel.DockBottomPortion.ToString();
                            break;
                        case DockState.DockLeft:
                        case DockState.DockLeftAutoHide:
                            attribute.Value = dockPanel.DockLeftPortion.ToString();
                            break;
                        case DockState.DockTop:
                        case DockState.DockTopAutoHide:
                            attribute.Value = dockPanel.DockTopPortion.ToString();
                            break;
                        case DockState.DockRight:
                        case DockState.DockRightAutoHide:
                            attribute.Value = dockPanel.DockRightPortion.ToString();
                            break;
                    }
                if (attribute.Value == string.Empty)
                    attribute.Value = 0.25.ToString();
                // ReSharper disable once PossibleNullReferenceException
                rootNode.Attributes.Append(attribute);

                // Same side lookup for the slice form. Its result goes to PortionRight, the only
                // portion that LoadSettings range-checks.
                attribute = xmlDoc.CreateAttribute(PortionRightAttributeName);
                if (m_sliceForm != null)
                    switch (m_sliceForm.DockState)
                    {
                        case DockState.DockBottom:
                        case DockState.DockBottomAutoHide:
                            attribute.Value = dockPanel.DockBottomPortion.ToString();
                            break;
                        case DockState.DockLeft:
                        case DockState.DockLeftAutoHide:
                            attribute.Value = dockPanel.DockLeftPortion.ToString();
                            break;
                        case DockState.DockTop:
                        case DockState.DockTopAutoHide:
                            attribute.Value = dockPanel.DockTopPortion.ToString();
                            break;
                        case DockState.DockRight:
                        case DockState.DockRightAutoHide:
                            attribute.Value = dockPanel.DockRightPortion.ToString();
                            break;
                    }
                if (attribute.Value == string.Empty)
                    attribute.Value = 0.25.ToString();
                // ReSharper disable once PossibleNullReferenceException
                rootNode.Attributes.Append(attribute);


                // Uses whichever block-state form exists, the newer one first. If neither exists,
                // or its state has no dock side, the portion falls back to 0.25.
                attribute = xmlDoc.CreateAttribute(PortionBlockStateAttributeName);
                var blockstate_form = DockState.Unknown;
                if (_regBlockStatesForm2 != null) blockstate_form = _regBlockStatesForm2.DockState;
                else
                if (_regBlockStatesForm != null) blockstate_form = _regBlockStatesForm.DockState;
                if (_regBlockStatesForm2 != null || _regBlockStatesForm != null)
                switch (blockstate_form)
                {
                    case DockState.DockBottom:
                    case DockState.DockBottomAutoHide:
                        attribute.Value = dockPanel.DockBottomPortion.ToString();
                        break;
                    case DockState.DockLeft:
                    case DockState.DockLeftAutoHide:
                        attribute.Value = dockPanel.DockLeftPortion.ToString();
                        break;
                    case DockState.DockTop:
                    case DockState.DockTopAutoHide:
                        attribute.Value = dockPanel.DockTopPortion.ToString();
                        break;
                    case DockState.DockRight:
                    case DockState.DockRightAutoHide:
                        attribute.Value = dockPanel.DockRightPortion.ToString();
                        break;
                }
                if (attribute.Value == string.Empty)
                    attribute.Value = 0.25.ToString();
                // ReSharper disable once PossibleNullReferenceException
                rootNode.Attributes.Append(attribute);
                // Unlike the portion attributes, this one is appended even when no block-state
                // form exists, and it then has an empty value.
                attribute = xmlDoc.CreateAttribute(AHPortionBlockStateAttributeName);
                if (_regBlockStatesForm2 != null)
                    attribute.Value = _regBlockStatesForm2.AutoHidePortion.ToString();
                else
                if (_regBlockStatesForm != null)
                    attribute.Value = _regBlockStatesForm.AutoHidePortion.ToString();
                // ReSharper disable once PossibleNullReferenceException
                rootNode.Attributes.Append(attribute);

                // The event-window size is always saved, including the 0 it holds before any
                // settings or terminal have supplied a value.
                attribute = xmlDoc.CreateAttribute(MaxEventsAttributeName);
                attribute.Value = CurrentMaxEvents.ToString();
                rootNode.Attributes.Append(attribute);

                xmlDoc.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(CommonResources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        /// <summary>
        /// Reads only the MaxEvents attribute. A missing file, missing root or missing attribute
        /// gives 500. A non-numeric value shows a load error and also gives 500, but a numeric
        /// value of zero or less is returned as is.
        /// </summary>
        private static int GetMaxEvents(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
                return DefaultMaxEvents;

            var xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.Load(fileName);
                var el = xmlDoc.DocumentElement;
                if (el != null)
                {
                    if (el.Attributes[MaxEventsAttributeName] != null)
                        return Convert.ToInt32(el.Attributes[MaxEventsAttributeName].Value);
                    else return DefaultMaxEvents;

                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(CommonResources.Melrevio_ARM_CantLoadFormSettings, ex);
            }

            return DefaultMaxEvents;
        }
        #endregion

        #region Implementation of IFileWaitObject

        /// <summary>
        /// Failed file tasks are ignored here; Handle also returns early for tasks in the Error
        /// state.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
        }

        /// <summary>
        /// Processes a finished download for version 1 and 2 registers. Each terminal's received
        /// flags are updated from the source file name. Once they equal that terminal's expected
        /// flags, its events are reloaded from the local files and InProcess is cleared.
        /// </summary>
        void IFileWaitObject.Handle(object filetask_)
        {
            var filetask = filetask_ as FileTask;
            if (filetask == null) return;
            if (filetask.State == FileState.Error) return;
            var op = filetask.FileOperation;

            if (op == FileOperationType.Recieve)
            {
                // Only Terminal instances are kept, because the flag dictionaries are filled for
                // Terminal instances in AppendTerminal. The loop looks up m_WaitFiles for each
                // terminal and throws KeyNotFoundException if one has no entry there.
                var terminals = m_Terminals.Where(t => ((t.Registrator is Registrator_1_0_0_0) || (t.Registrator is Registrator_2_0_0_0))).OfType<Terminal>();
                foreach (var terminal in terminals)
                {
                    // Flags are ORed in, so receiving the register file and then the companion
                    // data file, in either order, adds up to both flags.
                    if (terminal.FullRegName == filetask.SourceFileName)
                        m_GetRegFiles[terminal] |= WaitFiles.WaitReg;
                    else if (terminal.FullRegDatName == filetask.SourceFileName)
                        m_GetRegFiles[terminal] |= WaitFiles.WaitRegDat;

                    // The comparison runs for every listed terminal on each received file, not
                    // only for the one whose file arrived. A terminal already complete is reloaded
                    // again on later downloads until Refresh resets its flags.
                    if (m_WaitFiles[terminal] == m_GetRegFiles[terminal])
                    {
                        if (terminal.Registrator is Registrator_1_0_0_0)
                        {
                            var max = 100;
                            InitProgressBar(CommonResources.Melrevio_ARM_RegLoadingEvents, max, 0, ProgressBarStyle.Blocks);
                            try
                            {
                                if (m_regEventsForm != null)
                                    m_regEventsForm.DeleteEvents(terminal);
                                var reg = terminal.Registrator as Registrator_1_0_0_0;
                                // Version 1 loads the register and its data file and moves the
                                // status bar itself. Version 2 loads only the register file, and
                                // its bar maximum is set afterwards to the number of loaded
                                // events.
                                reg.Load(reg.Terminal.FullLocalRegName, reg.Terminal.FullLocalRegDatName, toolStripProgressBarReg);
                                if (m_regFilterForm != null)
                                    m_regFilterForm.DefaultFilter();
                            }
                            finally
                            {
                                HideProgressBar();
                            }
                        }
                        else if (terminal.Registrator is Registrator_2_0_0_0)
                        {
                            var max = 100;
                            InitProgressBar(CommonResources.Melrevio_ARM_RegLoadingEvents, max, 0, ProgressBarStyle.Blocks);
                            try
                            {
                                if (m_regEventsForm != null)
                                    m_regEventsForm.DeleteEvents(terminal);
                                var reg = terminal.Registrator as Registrator_2_0_0_0;
                                reg.Load(reg.Terminal.FullLocalRegName, null);
                                if (toolStripProgressBarReg != null)
                                    toolStripProgressBarReg.Maximum = reg.Events.Count;
                                if (m_regFilterForm != null)
                                    m_regFilterForm.DefaultFilter();
                            }
                            finally
                            {
                                HideProgressBar();
                            }
                        }
                        terminal.Registrator.InProcess = false;
                    }
                }
            }
        }

        #endregion

        #region Implementation of ITerminalSupport

        /// <summary>
        /// Re-hooks the process events after a configuration change. Removing the handlers first
        /// means repeated updates do not add more copies of them. It also reapplies the current
        /// event-window size before rebinding the child forms through InitializeConfig.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            if (terminal != null)
            {
                terminal.Registrator.ProcessBeginHandler -= Registrator_ProcessBeginHandler;
                terminal.Registrator.ProcessDoneHandler -= Registrator_ProcessDoneHandler;
                terminal.Registrator.ProcessBeginHandler += Registrator_ProcessBeginHandler;
                terminal.Registrator.ProcessDoneHandler += Registrator_ProcessDoneHandler;                

                if (terminal.Registrator is Registrator_3_0_0_1)
                    (terminal.Registrator as Registrator_3_0_0_1).MaxFilterCountEvents = CurrentMaxEvents;
            }
            InitializeConfig(terminal);
        }

        /// <summary>
        /// Passes the filter form the E3 terminals with duplicates by checksum removed, keeping the
        /// first one. Checksums A, B, A give the first A and B. The update runs through
        /// ControlUtils.InvokeControlAction against the filter form.
        /// </summary>
        public void UpdateTerminalList(TerminalList terminalList)
        {
            var list = new List<BaseTerminal>();
            terminalList.E3TerminalsArray().ToList().ForEach(a =>
            {
                if (list.FirstOrDefault(s => s.TerminalInfo.CheckSum == a.TerminalInfo.CheckSum)== null) list.Add(a);
            });

            ControlUtils.InvokeControlAction(m_regFilterForm, f =>
            {
                m_regFilterForm.Terminals = list;
                m_regFilterForm.PerformFilterChanges();
            });
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Detaches from every registrator and marks it idle, saves layout while the child forms
        /// still report their dock states, then closes those forms. HideOnClose is turned off first
        /// so Close really closes them.
        /// </summary>
        private void RegEventsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (BaseTerminal term in m_Terminals)
            {
                term.Registrator.ProcessBeginHandler -= Registrator_ProcessBeginHandler;
                term.Registrator.ProcessDoneHandler -= Registrator_ProcessDoneHandler;
                term.Registrator.InProcess = false;
            }
            
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);

            if (m_regFilterForm != null)
            {
                m_regFilterForm.HideOnClose = false;
                m_regFilterForm.Close();
            }
            if (m_sliceForm != null)
            {
                m_sliceForm.HideOnClose = false;
                m_sliceForm.Close();
            }
            if (m_regEventsForm != null)
            {
                m_regEventsForm.HideOnClose = false;
                m_regEventsForm.Close();
            }
        }

        /// <summary>
        /// Raises the tool-state event with this form as sender. Enter and Leave use it to report
        /// Active and Inactive.
        /// </summary>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            FormToolStateChangeHandler(this, e);
        }

        private void RegistratorForm_Leave(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        private void RegistratorForm_Enter(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }
        #endregion

        #region ToolBar
        /// <summary>
        /// Refreshes only when the first listed terminal is online; with no terminals or an offline
        /// first terminal nothing happens. The marquee bar started here is hidden by the
        /// process-done handler when all registrators are idle.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            if (m_Terminals.Any() && (m_Terminals[0].WorkMode != TerminalWorkMode.Offline))
            {
                var max = 100;
                var initval = 30;
                InitProgressBar(Resources.RegistratorForm2_toolStripButtonRefresh_Click_ProcessingRegistratorOnServer, max, initval, ProgressBarStyle.Marquee);

                try
                {
                    foreach (var term in m_Terminals)
                    {
                        // The dictionary indexer adds an entry when the key is missing, so
                        // TerminalE1 instances also get a None entry here.
                        m_GetRegFiles[term] = WaitFiles.None;
                        // Busy registrators are skipped so a running transfer is not restarted.
                        if (!term.Registrator.InProcess)
                            term.Registrator.Refresh(this, FormID);

                        // For TerminalE1 this also asks for the register file from the server. The
                        // helper ignores null, so other terminal types are unaffected.
                        UpdateEventsE1(term as TerminalE1);
                    }
                }
                catch (ARMException ex)
                {
                    Log.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Paging and options buttons, and their separator, are shown only when Term's registrator
        /// reports FileRegMethod. A refresh is then started at once, as on F5.
        /// </summary>
        private void RegistratorForm_Shown(object sender, EventArgs e)
        {
            if ((Term != null) && (Term.Registrator != null))
            {
                toolStripButtonNextN.Visible = toolStripButtonPrevN.Visible = toolStripButtonEventsOptions.Visible = toolStripSeparator1.Visible = Term.Registrator.FileRegMethod;
                if (m_regFilterForm != null)
                    m_regFilterForm.DefaultFilter();
            }
            toolStripButtonRefresh_Click(toolStripButtonRefresh, EventArgs.Empty);
        }
        /// <summary>
        /// Suggests a report name from a prefix, the terminal names and a timestamp in the
        /// "_yyyy.MM.dd_HH-mm-ss" pattern, then asks the event list to write its contents there. If
        /// both Term and TermE1 are set, the TermE1 folder and name replace the others.
        /// </summary>
        private void toolStripButtonReport_Click(object sender, EventArgs e)
        {
            saveFileDialog.FilterIndex = TxtFilesFilterIndex;
            if (Term != null)
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(Term.FullLocalCzgName);
                saveFileDialog.FileName = Common.Common.RemoveInvalidFileNameChars(CommonResources.Melrevio_ARM_RegReportName + Term.Config.Client.DeliveryName + "_" + Term.Config.Client.Name + DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss") + Features.TxtFileExtension);
            }
            if (TermE1 != null)
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(TermE1.FullLocalRegName);
                saveFileDialog.FileName = Common.Common.RemoveInvalidFileNameChars(CommonResources.Melrevio_ARM_RegReportName + TermE1.GetCaption() + DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss") + Features.TxtFileExtension);
            }
            saveFileDialog.CheckFileExists = saveFileDialog.CheckPathExists = false;
            // Removing before adding keeps exactly one FileOk subscription, however many times the
            // report button is pressed.
            saveFileDialog.FileOk -= Common.Common.OpenSaveDialogFileOk;
            saveFileDialog.FileOk += Common.Common.OpenSaveDialogFileOk;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (m_regEventsForm != null)
                    m_regEventsForm.SaveToFile(saveFileDialog.FileName);
            }
        }
        #endregion

        #region TerminalE1 Handler

        /// <summary>
        /// Binds the child forms to a terminal and decides how its events will arrive. Offline E3
        /// registrators load stored events. Online ones may queue a register download and, when a
        /// ".reg3" file is present, get a parser. E1 registrators get a refilter hook.
        /// </summary>
        private void InitializeConfig(BaseTerminal terminal)
        {
            if (m_regFilterForm != null)
            {
                m_regFilterForm.Terminals = m_Terminals;
                m_regFilterForm.Terminal = terminal;
            }

            if (_regBlockStatesForm2 != null)
            {
                // Assigning null first makes the next assignment a change even when the same
                // terminal is passed again.
                _regBlockStatesForm2.Term = null;
                _regBlockStatesForm2.Term = terminal as Terminal;
            }
            if (_regBlockStatesForm != null)
            {
                _regBlockStatesForm.Term = null;
                _regBlockStatesForm.Term = terminal as Terminal;
            }

            // Refresh is disabled for offline terminals, whose data comes from LoadOfflineEvents
            // instead of the server.
            toolStripButtonRefresh.Enabled = terminal.WorkMode != TerminalWorkMode.Offline;

            var registratorE3 = terminal.Registrator as Registrator_3_0_0_1;
            if (terminal.WorkMode == TerminalWorkMode.Offline)
            {
                if (registratorE3 != null)
                {
                    registratorE3.LoadOfflineEvents();
                    toolStripButtonEventsOptions.Enabled = toolStripButtonNextN.Enabled = toolStripButtonPrevN.Enabled = true;

                }
            }
            else
            {
                var registratorE1 = terminal.Registrator as Registrator_3_0_0_0;
                // Both casts are applied to the same registrator, so this branch runs only for an
                // object that is both a Registrator_3_0_0_0 and a Registrator_3_0_0_1.
                if (registratorE1 != null && registratorE3 != null)
                {
                    var srcpath = registratorE1.Terminal.FullLocalRegName;
                    // ChangeExtension swaps the extension of the local register path; for example,
                    // "data/term.reg" becomes "data/term.reg3". The parser reads that file.
                    var srcpath2 = Path.ChangeExtension(srcpath, ".reg3");
                    if (!System.IO.File.Exists(registratorE1.Terminal.FullLocalRegName))
                        registratorE1.Terminal.fileManager.AddTask(1004, FormID, FileOperationType.Recieve, registratorE3.Terminal.FullRegName, registratorE3.Terminal.FullLocalRegName, this, null, false);

                    if (System.IO.File.Exists(srcpath2))
                    {
                        // The slice size passed to the parser comes from Term's configuration, not
                        // from the terminal argument. Which config type it is decides which cast
                        // is used.
                        var col = Term.Config is Melrevio.CZGLib.CZG2.CzgConfig2 ? ((CZGRegistrator)((Melrevio.CZGLib.CZG2.CzgConfig2)Term.Config).Registrator).MaxSliceSize : ((Melrevio.CZGLib.CZG.CZGConfig)Term.Config).Registrator.MaxSliceSize;
                        registratorE3.Parser = new RegistratorParser(srcpath2, col);
                    }
                }
            }

            var registratorE1L = terminal.Registrator as RegistratorE1;
            if (registratorE1L != null)
            {
                // Every call made with an E1 registrator adds another subscription to TermE1, and
                // each one reapplies the default filter when the refresh event fires.
                TermE1.RefreshBE2704EventsHandler += TermE1OnRefreshBE2704EventsHandler;
            }
        }

        private void TermE1OnRefreshBE2704EventsHandler(object sender, EventArgs e)
        {
            if (m_regFilterForm != null)
                m_regFilterForm.DefaultFilter();
        }

        /// <summary>
        /// Queues a download of the shared event file from the server into the terminal's local
        /// register path, with completion handled by the terminal itself.
        /// </summary>
        private void UpdateEventsE1(TerminalE1 termE1)
        {
            if (termE1 != null)
            {
                termE1.fileManager.AddTask(1004, 0, FileOperationType.RecieveFromServ, Common.BE2704Events.RegFileName,
                                           termE1.FullLocalRegName, termE1, DIR.FILE_MANAGER, null);
            }
        }

        #endregion

        #region contextMenu

        /// <summary>
        /// Cancels the menu when the active document is the event list and it forbids the main
        /// context menu. Otherwise the check marks are synced with whether each child form is
        /// currently docked and visible.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (dockPanel.ActiveContent is RegEventsForm2 && ((dockPanel.ActiveContent as RegEventsForm2).CanOpenMainContext == false))
            {
                e.Cancel = true;
            }
            else
            {
                toolStripMenuItemFilterForm.Checked = m_regFilterForm.DockState != DockState.Unknown &&
                                                      m_regFilterForm.DockState != DockState.Hidden;

                toolStripMenuItemSliceForm.Checked = m_sliceForm.DockState != DockState.Unknown &&
                                                     m_sliceForm.DockState != DockState.Hidden;

                toolStripMenuItemStateForm.Checked = (_regBlockStatesForm2 != null ? _regBlockStatesForm2.DockState != DockState.Unknown && _regBlockStatesForm2.DockState != DockState.Hidden : false) ||
                    (_regBlockStatesForm != null ? _regBlockStatesForm.DockState != DockState.Unknown && _regBlockStatesForm.DockState != DockState.Hidden : false);
            }
        }

        /// <summary>
        /// Hidden means the form was docked before, so a parameterless Show restores that position.
        /// Unknown means it was never docked, so it goes to the left. Any other state hides it.
        /// </summary>
        private void toolStripMenuItemFilterForm_Click(object sender, EventArgs e)
        {
            if (m_regFilterForm.DockState == DockState.Hidden)
                m_regFilterForm.Show();
            else
                if (m_regFilterForm.DockState == DockState.Unknown)
                    m_regFilterForm.Show(dockPanel, DockState.DockLeft);
                else
                    m_regFilterForm.Hide();
        }

        private void toolStripMenuItemSliceForm_Click(object sender, EventArgs e)
        {
            if (m_sliceForm.DockState == DockState.Hidden)
                m_sliceForm.Show();
            else
                if (m_sliceForm.DockState == DockState.Unknown)
                    m_sliceForm.Show(dockPanel, DockState.DockRight);
                else
                    m_sliceForm.Hide();
        }

        /// <summary>
        /// Toggles whichever block-state form exists, the newer variant first. A never-docked form
        /// opens at the bottom.
        /// </summary>
        private void toolStripMenuItemStateForm_Click(object sender, EventArgs e)
        {
            if (_regBlockStatesForm2 != null)
            {
                if (_regBlockStatesForm2.DockState == DockState.Hidden)
                    _regBlockStatesForm2.Show();
                else
                if (_regBlockStatesForm2.DockState == DockState.Unknown)
                    _regBlockStatesForm2.Show(dockPanel, DockState.DockBottom);
                else
                    _regBlockStatesForm2.Hide();
            }
            else if (_regBlockStatesForm != null)
            {
                if (_regBlockStatesForm.DockState == DockState.Hidden)
                    _regBlockStatesForm.Show();
                else
                if (_regBlockStatesForm.DockState == DockState.Unknown)
                    _regBlockStatesForm.Show(dockPanel, DockState.DockBottom);
                else
                    _regBlockStatesForm.Hide();
            }
        }
        #endregion

        /// <summary>
        /// KeyPreview is on, so F5 reaches this handler even when a child control has focus, and
        /// triggers the same refresh as the toolbar button.
        /// </summary>
        private void RegistratorForm2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
                toolStripButtonRefresh_Click(toolStripButtonRefresh, EventArgs.Empty);
        }

        /// <summary>
        /// Dispatches a server packet by message type to the single-packet loader or to the begin,
        /// progress and end stages of a multi-packet transfer. Packets whose registrator type does
        /// not match their message are ignored.
        /// </summary>
        public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
        {
            if (task?.Term == null) throw new ArgumentNullException("task can not be null");

            switch (packet.Message)
            {
                case Messages.SERV_REG_SEND:
                    if (task.Term.Registrator is Registrator_3_0_0_0)
                    {
                        HandleData(packet.Data, task.Term);
                    }
                    break;

                case Messages.SERV_REG_3_0_0_1_SEND_BEGIN:
                    if (task.Term.Registrator is Registrator_3_0_0_1)
                    {
                        BeginHandleData(packet.Data, task.Term);
                    }
                    break;
                case Messages.SERV_REG_3_0_0_1_SEND_PROGRESS:
                    if (task.Term.Registrator is Registrator_3_0_0_1)
                    {
                        // Progress packets have no position, flag or slice header, so their events
                        // start at offset 0.
                        HandleData(packet.Data, task.Term, 0);
                    }
                    break;
                case Messages.SERV_REG_3_0_0_1_SEND_END:
                    if (task.Term.Registrator is Registrator_3_0_0_1)
                    {
                        EndHandleData(packet.Data, task.Term);
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the options dialog prefilled with Term's current event-window size. On OK the new
        /// size is saved, applied to every terminal with a Registrator_3_0_0_1, announced to
        /// subscribers, and the default filter is reapplied.
        /// </summary>
        private void toolStripButtonEventsOptions_Click(object sender, EventArgs e)
        {
            using (FilterOptionsForm optionsForm = new FilterOptionsForm())
            {
                if (Term != null)
                {
                    var reg = Term.Registrator as Registrator_3_0_0_1;
                    if (reg != null)
                    {
                        optionsForm.MaxEvents = reg.MaxFilterCountEvents;
                        if (optionsForm.ShowDialog() == DialogResult.OK)
                        {
                            CurrentMaxEvents = optionsForm.MaxEvents;
                            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
                            foreach (var t in m_Terminals)
                            {
                                var r = t.Registrator as Registrator_3_0_0_1;
                                if (r != null) r.MaxFilterCountEvents = optionsForm.MaxEvents;
                            }

                            MaxEventsChangedHandler(this, new RegMaxCountChangeEventArgs(CurrentMaxEvents));

                            if (m_regFilterForm != null)
                                m_regFilterForm.DefaultFilter();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the registrator's event window back, then reapplies the default filter so the
        /// lists show the new window. Next does the same in the other direction.
        /// </summary>
        private void toolStripButtonPrevN_Click(object sender, EventArgs e)
        {
            if (Term != null)
            {
                var r = Term.Registrator as Registrator_3_0_0_1;
                if (r != null)
                {
                    r.SetPrevEvents();
                    if (m_regFilterForm != null)
                        m_regFilterForm.DefaultFilter();
                }
            }
        }

        private void toolStripButtonNextN_Click(object sender, EventArgs e)
        {
            if (Term != null)
            {
                var r = Term.Registrator as Registrator_3_0_0_1;
                if (r != null)
                {
                    r.SetNextEvents();
                    if (m_regFilterForm != null)
                        m_regFilterForm.DefaultFilter();
                }
            }
        }

        /// <summary>
        /// Carries the event-window size that was just applied, for subscribers of
        /// MaxEventsChangedHandler.
        /// </summary>
        public class RegMaxCountChangeEventArgs : EventArgs
        {
            public int NewValue { get; set; }

            public RegMaxCountChangeEventArgs(int newvalue)
            {
                NewValue = newvalue;
            }
        }
    }
}
