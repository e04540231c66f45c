/*
 * Hosts a docking window that shows switch registration data for one terminal and coordinates four
 * child panels: an events list, an event slice with off and on tables, a report panel and a
 * monitoring report panel. Setting Term or calling UpdateConfig runs InitializeConfig.
 * InitializeConfig subscribes to the switch manager's completion event, removes panels the
 * configuration does not keep and starts a refresh, and CompleteHandler then pushes the manager's
 * data into every panel still present. Test mode is switched by writing to one terminal memory
 * block and reading it back through the memory writer and reader, with results arriving through
 * the subscriber interfaces. Panel dock states, the dock portion and the primary flag are loaded
 * from an XML file in the constructor and saved on closing, and reports are written as text or
 * printed page by page through a state machine kept in instance fields.
 */
namespace Melrevio.ARMForms.Switch
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using WeifenLuo.WinFormsUI.Docking;

    using Crad.Windows.Forms.Actions;

    using Melrevio.ARMForms.Controls;
    using Melrevio.ARMForms.Switch;
    using Melrevio.ARMLib;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Switch;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG.Switch;
    using Melrevio.Common;
    using static Melrevio.Common.Types;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.LZG.Memory;
    using Melrevio.CZGLib.CZG;

    /// <summary>
    /// Each child panel is created once in InitializeForm and may later be closed, disposed and set
    /// to null by InitializeConfig. Code that uses a panel therefore either checks it for null or
    /// is reachable only while the menu item for that panel is still enabled.
    /// </summary>
    public sealed class SwitchRegForm : BaseForm, ITerminalSupport, IToolStripMenuSupport, ISettingsSupport, IFontSupport, ISubscriber, ISubscriberWrite
    {
        #region Private classes, enums

        /// <summary>
        /// Steps of the graphical print run for one switch. ReportControl prints the report image
        /// and may span several pages; SwitchOff and SwitchOn each print one table on its own page;
        /// None means no print run is in progress.
        /// </summary>
        private enum ReportForm
        {
            None,
            ReportControl,
            SwitchOff,
            SwitchOn
        }

        #endregion Private classes, enums

        #region fields

        /// <summary>
        /// Client IDs handed to the memory writer and reader so the shared subscriber callbacks can
        /// tell the test-mode write from the test-mode read. Callbacks carrying any other ID match
        /// no case and do nothing.
        /// </summary>
        private const int TestModeWriteClientID = 1;
        private const int TestModeReadClientID = 2;

        /// <summary>
        /// Joined to the profile directory in the constructor; the child panels are given only that
        /// directory.
        /// </summary>
        private const string SettingsFileName = "SwitchRegForm.xml";

        /// <summary>
        /// Root element and attribute names of the settings XML. LoadSettings and SaveSettings must
        /// use the same names, and every attribute is optional when loading.
        /// </summary>
        private const string RootTagName = "SwitchRegForm";
        private const string SliceFormStateAttributeName = "SliceFormState";
        private const string ReportFormStateAttributeName = "ReportFormState";
        private const string MonReportFormStateAttributeName = "MonReportFormState";
        private const string PortionRightAttributeName = "PortionRight";
        private const string IsPrimaryAttributeName = "IsPrimary";

        /// <summary>
        /// Dock states read from settings before InitializeForm runs. A panel whose state is Hidden
        /// or Unknown is still created but not shown, and DockRight applies when the file or
        /// attribute is absent.
        /// </summary>
        private DockState MonReportFormState = DockState.DockRight;
        private DockState ReportFormState = DockState.DockRight;
        private DockState SliceFormState = DockState.DockRight;

        /// <summary>
        /// Print cursor kept across PrintPage calls. currSwitchIndex is the switch being printed
        /// and imgHeight counts the pixel rows of its report image already on paper;
        /// PrintImageReport resets both to zero before each run.
        /// </summary>
        private int currSwitchIndex = 0;
        private int imgHeight = 0;

        /// <summary>
        /// Stays null when the terminal's memory map has 62 blocks or fewer, and the test-mode
        /// button then does nothing.
        /// </summary>
        private LZGMemoryBlock lzgMemoryBlockTestMode;
        /// <summary>
        /// Current step of the print state machine; it is None outside a print run.
        /// </summary>
        private ReportForm m_ReportForm = ReportForm.None;

        private SwitchMonReportForm m_SwitchMonReportForm;

        private SwitchRegEventSliceForm m_SwitchRegEventSliceForm;
        private SwitchRegEventsForm m_SwitchRegEventsForm;
        private SwitchReportForm m_SwitchReportForm;

        /// <summary>
        /// Set through Term. Most handlers read it directly, so they expect a terminal to have been
        /// assigned first.
        /// </summary>
        private Terminal _Term;

        private string m_FormSettingsFileName = string.Empty;
        private Font m_UserFont;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefreshSwitchReg;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrimary;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonSwitchReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTxtReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemGraphReport;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReportForm;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTablesForm;
        private System.Windows.Forms.ToolStripButton toolStripButtonTestParams;
        private System.Windows.Forms.ToolStripButton toolStripButtonTestModeOn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLastTestModeReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMonReportForm;
        private System.Windows.Forms.ToolStripButton tsBtnResetSwitch;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actResetSwitch;

        #endregion fields

        #region Ctrs

        /// <summary>
        /// InitializeComponent must run first because LoadSettings writes to the primary button and
        /// the dock panel. LoadSettings must come before InitializeForm so that the loaded dock
        /// states decide which panels are shown. No terminal is set here, so the panels start
        /// without one.
        /// </summary>
        public SwitchRegForm(string settingsprofile)
        {
            this.InitializeComponent();
            this.FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            (this as ISettingsSupport).LoadSettings(this.FormSettingsFileName);
            this.TabText = this.Text;
            this.InitializeForm();
        }

        #endregion Ctrs

        #region Public properties

        #region Font Management

        /// <summary>
        /// Applies the font to this form and to each child panel that still exists; panels removed
        /// by InitializeConfig have null fields and are skipped.
        /// </summary>
        public Font UserFont
        {
            get
            {
                return this.m_UserFont;
            }
            set
            {
                this.m_UserFont = value;
                this.Font = value;
                if (this.m_SwitchRegEventsForm != null)
                {
                    ((IFontSupport)this.m_SwitchRegEventsForm).UserFont = value;
                }
                if (this.m_SwitchRegEventSliceForm != null)
                {
                    ((IFontSupport)this.m_SwitchRegEventSliceForm).UserFont = value;
                }
                if (this.m_SwitchReportForm != null)
                {
                    ((IFontSupport)this.m_SwitchReportForm).UserFont = value;
                }
                if (this.m_SwitchMonReportForm != null)
                {
                    ((IFontSupport)this.m_SwitchMonReportForm).UserFont = value;
                }
            }
        }

        #endregion Font Management

        #region Term Management

        /// <summary>
        /// Full path of the settings file; InitializeForm passes its directory to each child panel.
        /// </summary>
        public string FormSettingsFileName
        {
            get
            {
                return this.m_FormSettingsFileName;
            }
            set
            {
                this.m_FormSettingsFileName = value;
            }
        }

        public Terminal Term
        {
            get
            {
                return this._Term;
            }
            set
            {
                // InitializeConfig runs only when a different, non-null terminal is assigned.
                // Assigning the same terminal again does nothing, and assigning null only stores
                // null.
                if (this._Term != value)
                {
                    this._Term = value;
                    if (this._Term != null)
                    {
                        this.InitializeConfig(this._Term, this._Term.Config);
                    }
                }
            }
        }

        #endregion Term Management

        #endregion Public properties

        #region ISubscriber memebers

        /// <summary>
        /// Receives test-mode reads. The payload starts with a 4-byte address and a 2-byte value,
        /// both decoded by BitConverter in machine byte order, so at least six bytes are expected.
        /// Any non-zero value means test mode is on: a value of 1 sets TestMode to true and shows
        /// the stop image.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            int address = BitConverter.ToInt32(data.ToArray(), 0);
            ushort value = BitConverter.ToUInt16(data.ToArray(), 4);
            switch (clientid)
            {
                case TestModeReadClientID:
                    // Only a read of the test-mode block changes TestMode, but the button is
                    // enabled again for any read under this client ID.
                    if (address == this.lzgMemoryBlockTestMode.Address)
                    {
                        this._Term.SwitchManager.TestMode = value > 0;
                        this.toolStripButtonTestModeOn.Image = this._Term.SwitchManager.TestMode
                                                               ? Properties.Resources.StopAutoEmulImage
                                                               : Properties.Resources.StartAutoEmulImage;
                    }
                    this.toolStripButtonTestModeOn.Enabled = true;
                    return;
            }
        }

        /// <summary>
        /// Read errors are ignored, so the button keeps its current state and image after a failed
        /// read.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            return;
        }

        /// <summary>
        /// Called after the test-mode write succeeds. toolStripButtonTestModeOn_Click already
        /// flipped TestMode before queuing the write, so this handler only brings the image in line
        /// with it and enables the button again.
        /// </summary>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case TestModeWriteClientID:
                    {
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMForms.Properties.Resources.SwitchRegForm_Handle_Succ, DebugLevel.Info);
                        this.toolStripButtonTestModeOn.Image = this._Term.SwitchManager.TestMode
                                                                       ? Properties.Resources.StopAutoEmulImage
                                                                       : Properties.Resources.StartAutoEmulImage;
                        //чтобы вызвать изменение свойста
                        this._Term.SwitchManager.TestMode = this._Term.SwitchManager.TestMode;
                        this.toolStripButtonTestModeOn.Enabled = true;
                    }
                    return;
            }
        }

        /// <summary>
        /// Called when the test-mode write fails. TestMode was flipped as soon as the write was
        /// queued, so flipping it again restores the previous value. For example, test mode is off,
        /// a click sets it on, the write fails, and this handler sets it back to off with the start
        /// image.
        /// </summary>
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case TestModeWriteClientID:
                    {
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMForms.Properties.Resources.SwitchRegForm_HandleError, DebugLevel.Info);
                        this._Term.SwitchManager.TestMode = !this._Term.SwitchManager.TestMode;
                        this.toolStripButtonTestModeOn.Image = this._Term.SwitchManager.TestMode
                                                                       ? Properties.Resources.StopAutoEmulImage
                                                                       : Properties.Resources.StartAutoEmulImage;
                        this.toolStripButtonTestModeOn.Enabled = true;
                    }
                    return;
            }
        }

        #endregion ISubscriber memebers

        #region Methods

        #region ITerminalSupport Members

        /// <summary>
        /// The switch manager is given null and then the terminal, so any setter there that ignores
        /// an unchanged value still sees a change before the panels are configured again.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            if (terminal != null)
            {
                terminal.SwitchManager.Terminal = null;
                terminal.SwitchManager.Terminal = terminal;
            }
            this.InitializeConfig(terminal, newconfig);
        }

        #endregion ITerminalSupport Members

        #region Private

        #region Инициализация всех вспомогательных форм

        /// <summary>
        /// Builds the four child panels from the directory of the settings file. The events panel
        /// is always shown as a document; the other three are shown only when their loaded dock
        /// state is a visible one. HideOnClose turns a user close into a hide, so the panels remain
        /// until this form closes.
        /// </summary>
        private void InitializeForm()
        {
            this.m_SwitchRegEventsForm = new SwitchRegEventsForm(Path.GetDirectoryName(this.FormSettingsFileName));
            this.m_SwitchRegEventsForm.EventChangeHandler += new SwitchRegEventsForm.EventChangeEventHandler(this.SwitchRegEventsForm_EventChangeHandler);
            this.m_SwitchRegEventsForm.Show(this.dockPanel, DockState.Document);
            this.m_SwitchRegEventsForm.HideOnClose = true;

            this.m_SwitchRegEventSliceForm = new SwitchRegEventSliceForm(Path.GetDirectoryName(this.FormSettingsFileName));
            if (this.SliceFormState != DockState.Hidden && this.SliceFormState != DockState.Unknown)
            {
                this.m_SwitchRegEventSliceForm.Show(this.dockPanel, this.SliceFormState);
            }
            this.m_SwitchRegEventSliceForm.HideOnClose = true;
            // _Term is still null when this runs from the constructor; InitializeConfig later
            // passes the real terminal to each panel.
            this.m_SwitchRegEventSliceForm.Terminal = this._Term;

            this.m_SwitchReportForm = new SwitchReportForm(Path.GetDirectoryName(this.FormSettingsFileName));
            if (this.ReportFormState != DockState.Hidden && this.ReportFormState != DockState.Unknown)
            {
                this.m_SwitchReportForm.Show(this.dockPanel, this.ReportFormState);
            }
            this.m_SwitchReportForm.HideOnClose = true;
            this.m_SwitchReportForm.Terminal = this._Term;

            this.m_SwitchMonReportForm = new SwitchMonReportForm(Path.GetDirectoryName(this.FormSettingsFileName));
            if (this.MonReportFormState != DockState.Hidden && this.MonReportFormState != DockState.Unknown)
            {
                this.m_SwitchMonReportForm.Show(this.dockPanel, this.MonReportFormState);
            }
            this.m_SwitchMonReportForm.HideOnClose = true;
            this.m_SwitchMonReportForm.Terminal = this._Term;

            // Brings the events panel to the front after the other panels have been shown.
            this.m_SwitchRegEventsForm.Activate();

            // Removing the handler before adding it keeps a single subscription if this method
            // runs again. FormClosing removes it, so the static event no longer holds a reference
            // to this form.
            Melrevio.Common.Common.ArmButtonWriteSettingsEnableChangedHandler -= this.ArmButtonWriteSettingsEnableChangedHandler;
            Melrevio.Common.Common.ArmButtonWriteSettingsEnableChangedHandler += this.ArmButtonWriteSettingsEnableChangedHandler;
        }

        /// <summary>
        /// Copies the Enabled state of the sending action onto actResetSwitch, which drives
        /// tsBtnResetSwitch through actionList1; senders that are not actions are ignored.
        /// </summary>
        private void ArmButtonWriteSettingsEnableChangedHandler(object sender, EventArgs e)
        {
            var action = sender as Crad.Windows.Forms.Actions.Action;
            if (action != null)
            {
                this.actResetSwitch.Enabled = action.Enabled;
            }
        }

        #endregion Инициализация всех вспомогательных форм

        #region Event Handlers

        #region Event change

        /// <summary>
        /// Passes the event selected in the events panel to the slice panel, unless that panel was
        /// removed for this configuration.
        /// </summary>
        private void SwitchRegEventsForm_EventChangeHandler(object sender, SwitchRegEventsForm.EventChangeEventArgs e)
        {
            if (this.m_SwitchRegEventSliceForm != null)
            {
                this.m_SwitchRegEventSliceForm.CurrentSwitchEvent = e.Event;
            }
        }

        #endregion Event change

        /// <summary>
        /// The primary flag, the event list and the refresh read this.Term rather than the terminal
        /// argument, so Term must be set before this runs. The method ends by starting a refresh;
        /// CompleteHandler later fills the panels and enables the refresh button again.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CzgConfigBase config)
        {
            if (terminal != null)
            {
                // Removing the handler first keeps exactly one subscription when the same terminal
                // is configured again.
                terminal.SwitchManager.CompleteHandler -= this.SwitchManager_CompleteHandler;
                terminal.SwitchManager.CompleteHandler += this.SwitchManager_CompleteHandler;

                // The test-mode block is taken only when the memory map has more than 62 blocks.
                // The block at index 61 is then registered with the memory reader under
                // TestModeReadClientID, so its value arrives in ISubscriber.Handle.
                if (terminal.MemMapManager.CountBlocks > 62)
                {
                    this.lzgMemoryBlockTestMode = terminal.MemMapManager[61];
                    this.Term.MemoryReader.Add(new MemReaderInfo(this.lzgMemoryBlockTestMode.Address, this.lzgMemoryBlockTestMode.Size, 0), this, TestModeReadClientID);
                }

                if (terminal.Config.Versions[CZGLib.CZG.Version.CZGVersionType.VerCore] < (CZGLib.CZG.Version.CZGVersion)"1.0.0.2")
                {
                    if (this.m_SwitchMonReportForm != null)
                    {
                        this.m_SwitchMonReportForm.Close();
                        this.m_SwitchMonReportForm.Dispose();
                        this.m_SwitchMonReportForm = null;
                        this.toolStripMenuItemMonReportForm.Enabled = false;
                    }
                }
                else
                {
                    //значит старая конфигурация. Закрываем отчётные формы по ситуации
                    if (terminal.Config.SwitchList.Count > 0 && terminal.Config.SwitchPhaseList.Count > 0 && terminal.Config.SwitchPhaseList.All(sw => sw.SwitchVectors.Count == 0))
                    {
                        // Reached when switches and phases both exist and no phase has any switch
                        // vector. The report and slice panels are then removed; an empty phase
                        // list keeps them, because the condition requires at least one phase.
                        if (this.m_SwitchReportForm != null)
                        {
                            this.m_SwitchReportForm.Close();
                            this.m_SwitchReportForm.Dispose();
                            this.m_SwitchReportForm = null;
                        }
                        if (this.m_SwitchRegEventSliceForm != null)
                        {
                            this.m_SwitchRegEventSliceForm.Close();
                            this.m_SwitchRegEventSliceForm.Dispose();
                            this.m_SwitchRegEventSliceForm = null;
                        }
                        // Disabling these items stops the toggle handlers and the test-mode report
                        // from running, since they read the slice and report panels directly.
                        this.toolStripMenuItemTablesForm.Enabled = this.toolStripMenuItemReportForm.Enabled = this.toolStripMenuItemLastTestModeReport.Enabled = false;
                    }
                }
            }
            // Each remaining panel is given null and then the terminal, so a panel whose setter
            // skips an unchanged value still reloads when the same terminal is passed again.
            if (this.m_SwitchRegEventSliceForm != null)
            {
                this.m_SwitchRegEventSliceForm.Terminal = null;
                this.m_SwitchRegEventSliceForm.Terminal = terminal;
            }

            if (this.m_SwitchReportForm != null)
            {
                this.m_SwitchReportForm.Terminal = null;
                this.m_SwitchReportForm.Terminal = terminal;
            }

            if (this.m_SwitchMonReportForm != null)
            {
                this.m_SwitchMonReportForm.Terminal = null;
                this.m_SwitchMonReportForm.Terminal = terminal;
            }

            // The primary flag on the toolbar, which LoadSettings may have restored, is applied to
            // every switch before the first refresh.
            foreach (ArmDeviceSwitch sw in this.Term.SwitchManager.DeviceSwitches)
            {
                sw.IsPrimary = this.toolStripButtonPrimary.Checked;
            }
            // The refresh click handler called next appends the events again and shows the
            // progress bar, which stays visible until CompleteHandler hides it.
            this.m_SwitchRegEventsForm.AppendSwitchEvents(this.Term.SwitchManager);
            this.toolStripButtonRefreshSwitchReg_Click(this.toolStripButtonRefreshSwitchReg, EventArgs.Empty);
            this.m_SwitchRegEventsForm.ProgressBarVis = true;
        }

        /// <summary>
        /// Runs when the switch manager finishes a refresh, and is also called directly by the
        /// primary button. Senders that are not a SwitchManager are ignored, panels removed for the
        /// configuration are skipped, and the refresh button disabled by StartRefreshSR is enabled
        /// again.
        /// </summary>
        private void SwitchManager_CompleteHandler(object sender, EventArgs e)
        {
            var sm = sender as SwitchManager;
            if (sm == null)
            {
                return;
            }
            if (this.m_SwitchRegEventsForm != null)
            {
                this.m_SwitchRegEventsForm.AppendSwitchEvents(sm);
                this.m_SwitchRegEventsForm.ProgressBarVis = false;
            }
            if (this.m_SwitchRegEventSliceForm != null)
            {
                this.m_SwitchRegEventSliceForm.RefreshResources(sm);
            }
            if (this.m_SwitchReportForm != null)
            {
                this.m_SwitchReportForm.Refresh(sm);
            }
            if (this.m_SwitchMonReportForm != null)
            {
                this.m_SwitchMonReportForm.Refresh(sm);
            }

            this.toolStripButtonRefreshSwitchReg.Enabled = true;
        }

        #region Form SwitchRegForm

        /// <summary>
        /// A running test mode is switched off first through the same click handler, which queues a
        /// write of zero. Settings are saved before the panels close because SaveSettings reads
        /// their dock states. Clearing HideOnClose makes Close really close each panel instead of
        /// hiding it.
        /// </summary>
        private void SwitchRegForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._Term.SwitchManager.TestMode)
            {
                this.toolStripButtonTestModeOn_Click(this.toolStripButtonTestModeOn, EventArgs.Empty);
            }
            (this as ISettingsSupport).SaveSettings(this.FormSettingsFileName);
            if (this.m_SwitchRegEventsForm != null)
            {
                this.m_SwitchRegEventsForm.HideOnClose = false;
                this.m_SwitchRegEventsForm.Close();
            }
            if (this.m_SwitchRegEventSliceForm != null)
            {
                this.m_SwitchRegEventSliceForm.HideOnClose = false;
                this.m_SwitchRegEventSliceForm.Close();
            }
            if (this.m_SwitchReportForm != null)
            {
                this.m_SwitchReportForm.HideOnClose = false;
                this.m_SwitchReportForm.Close();
            }
            if (this.m_SwitchMonReportForm != null)
            {
                this.m_SwitchMonReportForm.HideOnClose = false;
                this.m_SwitchMonReportForm.Close();
            }

            // Unhooking both handlers stops the switch manager and the static event from calling
            // into the closed form.
            this.Term.SwitchManager.CompleteHandler -= this.SwitchManager_CompleteHandler;

            Melrevio.Common.Common.ArmButtonWriteSettingsEnableChangedHandler -= this.ArmButtonWriteSettingsEnableChangedHandler;
        }

        #endregion Form SwitchRegForm

        #region toolStrip

        /// <summary>
        /// Disabling the button prevents a second refresh from starting before CompleteHandler
        /// enables it again.
        /// </summary>
        private void StartRefreshSR()
        {
            this.toolStripButtonRefreshSwitchReg.Enabled = false;
            this.Term.SwitchManager.RefreshSwitches();
        }

        private void toolStripButtonRefreshSwitchReg_Click(object sender, EventArgs e)
        {
            this.StartRefreshSR();
            this.m_SwitchRegEventsForm.AppendSwitchEvents(this.Term.SwitchManager);
            this.m_SwitchRegEventsForm.ProgressBarVis = true;
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click fires, so the new value is copied to
        /// every switch and the panels are redrawn through CompleteHandler. With no terminal,
        /// nothing happens.
        /// </summary>
        private void toolStripButtonPrimary_Click(object sender, EventArgs e)
        {
            if (this.Term == null)
            {
                return;
            }

            foreach (ArmDeviceSwitch sw in this.Term.SwitchManager.DeviceSwitches)
            {
                sw.IsPrimary = this.toolStripButtonPrimary.Checked;
            }

            this.SwitchManager_CompleteHandler(this.Term.SwitchManager, EventArgs.Empty);
        }

        #endregion toolStrip

        #region SwitchReport Printing

        /// <summary>
        /// Writes a text report: a header line, then for each switch the report panel text, the
        /// monitoring report text, and the off and on tables, each only if its panel exists. The
        /// suggested name joins a resource prefix, the delivery name and the current time in the
        /// _HH-mm-ss_yyyy-MM-dd format, with invalid file-name characters removed.
        /// </summary>
        private void toolStripButtonPrintReport_Click(object sender, EventArgs e)
        {
            this.saveFileDialog.InitialDirectory = Path.GetDirectoryName(Term.FullTerminalDir);
            this.saveFileDialog.FileName = Melrevio.Common.Common.RemoveInvalidFileNameChars(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReport + this.Term.Config.Client.DeliveryName + DateTime.Now.ToString("_HH-mm-ss_yyyy-MM-dd"));
            // fn is set before the writer opens so the general catch block can delete a partly
            // written file.
            string fn = String.Empty;
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    fn = this.saveFileDialog.FileName;
                    using (TextWriter tw = new StreamWriter(this.saveFileDialog.FileName, false, Encoding.Default))
                    {
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepProgress + this.saveFileDialog.FileName, DebugLevel.Info);
                        tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReport + this.Term.Config.Client.DeliveryName + " " + this.Term.GetCaption() + Environment.NewLine);
                        // index starts at the last position and counts down while the switches are
                        // walked forward, so the first switch reads the controls and tables at
                        // Count - 1. With three switches, for example, the indices used are 2, 1
                        // and 0.
                        int index = this.Term.SwitchManager.DeviceSwitches.Count - 1;
                        foreach (ArmDeviceSwitch sw in this.Term.SwitchManager.DeviceSwitches)
                        {
                            tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepSwitch + sw.CZGSwitch.Name);
                            if (this.m_SwitchReportForm != null)
                            {
                                tw.WriteLine(this.m_SwitchReportForm.ReportControls[index].GetReportStrings());
                            }
                            if (this.m_SwitchMonReportForm != null)
                            {
                                tw.WriteLine(this.m_SwitchMonReportForm.ReportControls[index].GetReportStrings());
                            }
                            if (this.m_SwitchRegEventSliceForm != null)
                            {
                                tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepTableOffs + sw.CZGSwitch.Name);
                                tw.WriteLine(this.m_SwitchRegEventSliceForm.SwitchTablesOff[index].GetReportStrings());

                                tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepTableOns + sw.CZGSwitch.Name);
                                tw.WriteLine(this.m_SwitchRegEventSliceForm.SwitchTablesOn[index].GetReportStrings());
                            }
                            index--;
                        }
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReportReady + this.saveFileDialog.FileName, DebugLevel.Info);
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // An access error only shows a message and does not attempt to delete
                    // anything, unlike the general case below.
                    Melrevio.Common.Common.ShowError(Melrevio.ARMForms.Properties.Resources.AccessDeniedError);
                }
                catch (Exception exc)
                {
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReportError, exc, DebugLevel.Info);
                    Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReportError + " " + exc.Message);
                    // Any other failure deletes the partly written file. If no file exists at that
                    // path, nothing is removed.
                    if (File.Exists(fn))
                    {
                        try
                        {
                            File.Delete(fn);
                        }
                        catch (IOException)
                        {
                            // The file stays when another program still holds it.
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remembers the first visible panel among slice, report and monitoring report so finally
        /// can bring it back, because PrintPage activates panels while rendering them. The print
        /// state starts at ReportControl, with the cursor on the first switch and at the top of its
        /// image.
        /// </summary>
        private void PrintImageReport()
        {
            IDockContent content = null;
            var document = new PrintDocument();
            try
            {
                if (this.m_SwitchRegEventSliceForm != null && this.m_SwitchRegEventSliceForm.Visible)
                {
                    content = this.m_SwitchRegEventSliceForm;
                }
                else if (this.m_SwitchReportForm != null && this.m_SwitchReportForm.Visible)
                {
                    content = this.m_SwitchReportForm;
                }
                else if (this.m_SwitchMonReportForm != null && this.m_SwitchMonReportForm.Visible)
                {
                    content = this.m_SwitchMonReportForm;
                }

                this.m_ReportForm = ReportForm.ReportControl;
                this.imgHeight = 0;
                this.currSwitchIndex = 0;
                document.PrintPage += this.printDocument_PrintPage;
                this.printDialog.Document = document;
                // Printing starts only when the user confirms the dialog, and the chosen printer
                // settings are copied to the document before Print.
                if (this.printDialog.ShowDialog() == DialogResult.OK)
                {
                    document.PrinterSettings = this.printDialog.PrinterSettings;
                    document.Print();
                }
            }
            catch (Exception exc)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchPrintingError, exc, DebugLevel.Info);
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchPrintingError + exc.Message);
            }
            finally
            {
                // The state returns to None and the document is disposed whether printing ran, was
                // cancelled or failed.
                this.m_ReportForm = ReportForm.None;
                document.Dispose();
                var bf = content as BaseForm;
                if (content != null && bf != null)
                {
                    bf.Activate();
                }
            }
        }

        /// <summary>
        /// Prints one page per call and resumes from the state fields. For each switch it prints
        /// the report image first, slicing it when it is taller than the space left below the
        /// header, then prints the off table and the on table, each on its own page, before moving
        /// on. Setting HasMorePages to true asks the print system for another call.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            int x = e.MarginBounds.Left;
            int y = e.MarginBounds.Top;
            string header;
            SizeF res;
            if (this.m_SwitchReportForm != null)
            {
                // i starts at the saved cursor, so a new page resumes with the switch left over
                // from the previous call.
                for (int i = this.currSwitchIndex; i < this.Term.SwitchManager.DeviceSwitches.Count; i++)
                {
                    header = Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepSwitch + ((Melrevio.Switch.DeviceSwitch)this.Term.SwitchManager.DeviceSwitches[i]).CZGSwitch.Name;
                    res = e.Graphics.MeasureString(header, this.m_SwitchReportForm.Font);
                    // The header is centred at x plus half of the margin width minus the text
                    // width; y then moves below it with a two-pixel gap.
                    e.Graphics.DrawString(header, this.m_SwitchReportForm.Font, Brushes.Black, x + (e.MarginBounds.Width - res.Width) / 2, y);
                    y += (int)(res.Height) + 2;
                    bool match = false;
                    Image buf = null;
                    try
                    {
                        switch (this.m_ReportForm)
                        {
                            case ReportForm.ReportControl:
                                this.m_SwitchReportForm.Activate();
                                SwitchReportControl rp = this.m_SwitchReportForm.ReportControls.FirstOrDefault(rp1 => rp1.DeviceSwitch == this.Term.SwitchManager.DeviceSwitches[i]);
                                if (rp != null)
                                {
                                    buf = rp.GetImage();
                                    if (buf != null)
                                    {
                                        int newHeight;
                                        // For example, a 1500-row image with 900 rows of space
                                        // left prints rows 0 to 899, sets imgHeight to 900 and
                                        // keeps the ReportControl step. The next page prints the
                                        // remaining 600 rows if they fit below the header, then
                                        // moves on to SwitchOff.
                                        if ((buf.Height - this.imgHeight) > (e.MarginBounds.Bottom - y))
                                        {
                                            newHeight = e.MarginBounds.Bottom - y;
                                            match = true;
                                        }
                                        else
                                        {
                                            newHeight = buf.Height - this.imgHeight;
                                        }
                                        // Another page is always requested here, either for the
                                        // rest of the image or for the off table.
                                        e.HasMorePages = true;
                                        e.Graphics.DrawImage(buf, x, y, new Rectangle(0, this.imgHeight, buf.Width, newHeight), GraphicsUnit.Pixel);
                                        this.imgHeight += newHeight;
                                        buf.Dispose();
                                        if (!match)
                                        {
                                            this.m_ReportForm = ReportForm.SwitchOff;
                                        }
                                        return;
                                    }
                                }
                                // With no report control or no image for this switch, nothing is
                                // drawn and the loop moves on to the next switch on the same page.
                                break;
                            // The off table is drawn at the current y with no size check. Even
                            // when there is no table image, this step uses up a page holding only
                            // the header.
                            case ReportForm.SwitchOff:
                                if (this.m_SwitchRegEventSliceForm != null)
                                {
                                    this.m_SwitchRegEventSliceForm.Activate();
                                    buf = this.m_SwitchRegEventSliceForm.SwitchTablesOff.FirstOrDefault(rp1 => rp1.Switch == this.Term.SwitchManager.DeviceSwitches[i])?.GetImage();
                                }
                                if (buf != null)
                                {
                                    e.Graphics.DrawImage(buf, x, y);
                                    buf.Dispose();
                                }
                                this.m_ReportForm = ReportForm.SwitchOn;
                                e.HasMorePages = true;
                                return;
                            // After the on table the state resets for the next switch. Another
                            // page is requested only when a further switch remains, so the last
                            // switch ends the run.
                            case ReportForm.SwitchOn:
                                if (this.m_SwitchRegEventSliceForm != null)
                                {
                                    this.m_SwitchRegEventSliceForm.Activate();
                                    buf = this.m_SwitchRegEventSliceForm.SwitchTablesOn.FirstOrDefault(rp1 => rp1.Switch == this.Term.SwitchManager.DeviceSwitches[i])?.GetImage();
                                }
                                if (buf != null)
                                {
                                    e.Graphics.DrawImage(buf, x, y);
                                    y += buf.Height + 5 + SystemInformation.HorizontalScrollBarHeight;
                                    buf.Dispose();
                                    this.m_ReportForm = ReportForm.ReportControl;
                                    this.imgHeight = 0;
                                    if (this.currSwitchIndex < this.Term.SwitchManager.DeviceSwitches.Count - 1)
                                    {
                                        e.HasMorePages = true;
                                        this.currSwitchIndex++;
                                        return;
                                    }
                                }
                                // Also reached for the last switch or for a missing on-table
                                // image; the increment below then advances the cursor.
                                break;
                        }
                    }
                    finally
                    {
                        if (buf != null)
                        {
                            buf.Dispose();
                        }
                    }
                    // Keeps the cursor in step with i when a switch finishes without returning.
                    this.currSwitchIndex++;
                }
            }
            // The loop above leaves currSwitchIndex equal to the switch count whenever it ends
            // without returning, so this loop prints switches only when the report panel is null.
            if (this.m_SwitchMonReportForm != null)
            {
                for (int i = this.currSwitchIndex; i < this.Term.SwitchManager.DeviceSwitches.Count; i++)
                {
                    header = Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepSwitch + ((Melrevio.Switch.DeviceSwitch)this.Term.SwitchManager.DeviceSwitches[i]).CZGSwitch.Name;
                    res = e.Graphics.MeasureString(header, this.m_SwitchMonReportForm.Font);
                    e.Graphics.DrawString(header, this.m_SwitchMonReportForm.Font, Brushes.Black, x + (e.MarginBounds.Width - res.Width) / 2, y);
                    y += (int)(res.Height) + 2;
                    bool match = false;
                    Image buf = null;
                    try
                    {
                        switch (this.m_ReportForm)
                        {

                            case ReportForm.ReportControl:
                                this.m_SwitchMonReportForm.Activate();
                                SwitchMonReportControl rp = this.m_SwitchMonReportForm.ReportControls.FirstOrDefault(rp1 => rp1.DeviceSwitch == this.Term.SwitchManager.DeviceSwitches[i]);
                                if (rp != null)
                                {
                                    buf = rp.GetImage();

                                    if (buf != null)
                                    {
                                        int newHeight;
                                        // Uses the same slicing as the report image above. Once
                                        // the whole image is on paper, the next step is the off
                                        // table if the slice panel exists.
                                        if ((buf.Height - this.imgHeight) > (e.MarginBounds.Bottom - y))
                                        {
                                            newHeight = e.MarginBounds.Bottom - y;
                                            match = true;
                                        }
                                        else
                                        {
                                            newHeight = buf.Height - this.imgHeight;
                                        }
                                        e.HasMorePages = true;
                                        e.Graphics.DrawImage(buf, x, y, new Rectangle(0, this.imgHeight, buf.Width, newHeight), GraphicsUnit.Pixel);
                                        this.imgHeight += newHeight;
                                        y += buf.Height + 5 + SystemInformation.HorizontalScrollBarHeight;
                                        buf.Dispose();
                                        if (!match)
                                        {
                                            if (this.m_SwitchRegEventSliceForm != null)
                                            {
                                                this.m_ReportForm = ReportForm.SwitchOff;
                                            }
                                            else
                                            {
                                                // No slice panel, so no tables: the next page starts the next switch.
                                                this.imgHeight = 0;
                                                e.HasMorePages = ++this.currSwitchIndex < this.Term.SwitchManager.DeviceSwitches.Count;
                                            }
                                        }
                                        return;

                                    }
                                }
                                break;
                            // Handles the SwitchOff and SwitchOn steps for the monitoring report;
                            // without a slice panel nothing is printed here.
                            default:
                                if (this.m_SwitchRegEventSliceForm != null && m_ReportForm == ReportForm.SwitchOff)
                                {
                                    this.m_SwitchRegEventSliceForm.Activate();
                                    var buf2 = this.m_SwitchRegEventSliceForm.SwitchTablesOff.FirstOrDefault(rp1 => rp1.Switch == this.Term.SwitchManager.DeviceSwitches[i]);
                                    if (buf2 != null)
                                    {
                                        buf = buf2.GetImage();
                                        if (buf != null)
                                        {
                                            e.Graphics.DrawImage(buf, x, y);
                                            y += buf.Height + 5 + SystemInformation.HorizontalScrollBarHeight;
                                            buf.Dispose();
                                        }
                                    }
                                    this.m_ReportForm = ReportForm.SwitchOn;
                                    e.HasMorePages = true;
                                    return;
                                }
                                else if (this.m_SwitchRegEventSliceForm != null && this.m_ReportForm == ReportForm.SwitchOn)
                                {
                                    this.m_SwitchRegEventSliceForm.Activate();
                                    var buf2 = this.m_SwitchRegEventSliceForm.SwitchTablesOn.FirstOrDefault(rp1 => rp1.Switch == this.Term.SwitchManager.DeviceSwitches[i]);
                                    if (buf2 != null)
                                    {
                                        buf = buf2.GetImage();
                                        if (buf != null)
                                        {
                                            e.Graphics.DrawImage(buf, x, y);
                                            y += buf.Height + 5 + SystemInformation.HorizontalScrollBarHeight;
                                            buf.Dispose();
                                            this.m_ReportForm = ReportForm.ReportControl;
                                            this.imgHeight = 0;
                                            // The last switch ends the run; otherwise the cursor
                                            // moves on and another page is requested.
                                            if (this.currSwitchIndex < this.Term.SwitchManager.DeviceSwitches.Count - 1)
                                            {
                                                e.HasMorePages = true;
                                                this.currSwitchIndex++;
                                                return;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    finally
                    {
                        if (buf != null)
                        {
                            buf.Dispose();
                        }
                    }
                    this.currSwitchIndex++;
                }
            }
        }

        #endregion SwitchReport Printing

        #region Report toolStripMenuItemGraph

        private void toolStripMenuItemGraphReport_Click(object sender, EventArgs e)
        {
            PrintImageReport();
        }

        #endregion Report toolStripMenuItemGraph

        #region Window Handling

        /// <summary>
        /// Toggles the report panel. A hidden panel is shown again where it was, a panel never
        /// docked in this form's dock panel goes to the right side, and a visible one is hidden.
        /// Its menu item is disabled when the panel is removed, so the field is not null here.
        /// </summary>
        private void toolStripMenuItemReportForm_Click(object sender, EventArgs e)
        {
            if (this.m_SwitchReportForm.DockState == DockState.Hidden)
            {
                this.m_SwitchReportForm.Show();
            }
            else if (this.m_SwitchReportForm.DockState == DockState.Unknown)
            {
                this.m_SwitchReportForm.Show(this.dockPanel, DockState.DockRight);
            }
            else
            {
                this.m_SwitchReportForm.Hide();
            }
        }

        /// <summary>
        /// Toggles the slice panel in the same way as the report panel; its menu item is disabled
        /// when the panel is removed.
        /// </summary>
        private void toolStripMenuItemTablesForm_Click(object sender, EventArgs e)
        {
            if (this.m_SwitchRegEventSliceForm.DockState == DockState.Hidden)
            {
                this.m_SwitchRegEventSliceForm.Show();
            }
            else if (this.m_SwitchRegEventSliceForm.DockState == DockState.Unknown)
            {
                this.m_SwitchRegEventSliceForm.Show(this.dockPanel, DockState.DockRight);
            }
            else
            {
                this.m_SwitchRegEventSliceForm.Hide();
            }
        }

        /// <summary>
        /// Before the menu opens, each check mark is set from the panel's actual dock state, since
        /// the user can also hide a panel by closing it. A removed panel shows as unchecked.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.toolStripMenuItemReportForm.Checked = this.m_SwitchReportForm != null
                && this.m_SwitchReportForm.DockState != DockState.Unknown
                && this.m_SwitchReportForm.DockState != DockState.Hidden;
            this.toolStripMenuItemMonReportForm.Checked = this.m_SwitchMonReportForm != null
                && this.m_SwitchMonReportForm.DockState !=
                DockState.Unknown && this.m_SwitchMonReportForm.DockState != DockState.Hidden;
            this.toolStripMenuItemTablesForm.Checked = this.m_SwitchRegEventSliceForm != null
                && this.m_SwitchRegEventSliceForm.DockState != DockState.Unknown
                && this.m_SwitchRegEventSliceForm.DockState != DockState.Hidden;
        }

        #endregion Window Handling

        /// <summary>
        /// Shared by the test-parameters and reset buttons. The mode is chosen from the sender, and
        /// any other sender gives None. Only in ResourceInTestMode are the edited test settings
        /// copied back to the manager on OK. The dialog is disposed in finally because a form shown
        /// with ShowDialog is not disposed when it closes.
        /// </summary>
        private void toolStripButtonTestParams_Click(object sender, EventArgs e)
        {
            var formMode = new Func<SwitchParamsFormMode>(() =>
            {
                if (sender is ToolStripButton)
                {
                    var btn = (ToolStripButton)sender;
                    if (btn.Equals(this.tsBtnResetSwitch))
                        return SwitchParamsFormMode.SwithcReset;
                    else if (btn.Equals(this.toolStripButtonTestParams))
                        return SwitchParamsFormMode.ResourceInTestMode;
                }
                return SwitchParamsFormMode.None;
            }).Invoke();
            var sf = new SwitchParamsForm(formMode);
            try
            {
                sf.Term = Term;
                sf.TestSettings = Term.SwitchManager.TestModeSettings;
                if (sf.ShowDialog() == DialogResult.OK)
                {
                    if (formMode == SwitchParamsFormMode.ResourceInTestMode)
                        Term.SwitchManager.TestModeSettings = sf.TestSettings;
                }
            }
            finally
            {
                sf.Dispose();
            }
        }

        /// <summary>
        /// Queues a two-byte write to the test-mode block: 1 to turn test mode on or 0 to turn it
        /// off, followed by a zero byte. TestMode is flipped at once and the button is disabled
        /// until the write callback confirms or reverts the change. Without the block, nothing
        /// happens.
        /// </summary>
        private void toolStripButtonTestModeOn_Click(object sender, EventArgs e)
        {
            if (this.lzgMemoryBlockTestMode != null)
            {
                var dataToWrite = new List<byte>()
                {
                    this._Term.SwitchManager.TestMode? (byte)0: (byte)1,
                    0
                };
                this.Term.MemoryWriter.Add(new MemWriterInfo(this.lzgMemoryBlockTestMode.Address, lzgMemoryBlockTestMode.Size, dataToWrite, 0), this, TestModeWriteClientID);
                this.toolStripButtonTestModeOn.Enabled = false;
                this._Term.SwitchManager.TestMode = !this._Term.SwitchManager.TestMode; //меняем значение
            }
        }

        /// <summary>
        /// Writes the test-mode report in the same layout as the text report plus an extra heading,
        /// calling GetTestModeReport on each control and table. Nothing is written unless the
        /// manager reports that a test-mode run exists. The report and slice panels are read
        /// directly; their menu item is disabled when the configuration removes them.
        /// </summary>
        private void toolStripMenuItemLastTestModeReport_Click(object sender, EventArgs e)
        {
            if (!Term.SwitchManager.ExistTestMode)
            {
                Melrevio.Common.Common.ShowInfo(Melrevio.ARMForms.Properties.Resources.SwitchRegForm_toolStripMenuItemLastTestModeReport_Click_TestMode);
                return;
            }
            this.saveFileDialog.InitialDirectory = Path.GetDirectoryName(this.Term.FullTerminalDir);
            this.saveFileDialog.FileName = Melrevio.Common.Common.RemoveInvalidFileNameChars(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReport + this.Term.Config.Client.DeliveryName + DateTime.Now.ToString("_HH-mm-ss_yyyy-MM-dd"));
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (TextWriter tw = new StreamWriter(this.saveFileDialog.FileName, false, Encoding.Default))
                    {
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepProgress + this.saveFileDialog.FileName, DebugLevel.Info);
                        tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReport + this.Term.Config.Client.DeliveryName + " " + this.Term.GetCaption() + Environment.NewLine);

                        tw.WriteLine(Melrevio.ARMForms.Properties.Resources.SwitchRegForm_toolStripMenuItemLastTestModeReport_Click_TestModeReport + Environment.NewLine);

                        // Uses the same reversed index as the text report, so the first switch
                        // reads the entries at Count - 1.
                        int index = this.Term.SwitchManager.DeviceSwitches.Count - 1;
                        foreach (ArmDeviceSwitch sw in this.Term.SwitchManager.DeviceSwitches)
                        {
                            tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepSwitch + sw.CZGSwitch.Name);
                            tw.WriteLine(m_SwitchReportForm.ReportControls[index].GetTestModeReport());
                            if (m_SwitchMonReportForm != null)
                            {
                                tw.WriteLine(m_SwitchMonReportForm.ReportControls[index].GetTestModeReport());
                            }
                            tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepTableOffs + sw.CZGSwitch.Name);
                            tw.WriteLine(m_SwitchRegEventSliceForm.SwitchTablesOff[index].GetTestModeReport());

                            tw.WriteLine(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepTableOns + sw.CZGSwitch.Name);
                            tw.WriteLine(m_SwitchRegEventSliceForm.SwitchTablesOn[index].GetTestModeReport());
                            index--;
                        }
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReportReady + this.saveFileDialog.FileName, DebugLevel.Info);
                    }
                }
                catch (Exception exc)
                {
                    // Errors are logged and shown, and any partly written file is left in place.
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReportError, exc, DebugLevel.Info);
                    Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchReportError, exc);
                }
            }

        }

        /// <summary>
        /// Toggles the monitoring report panel in the same way as the report panel; its menu item
        /// is disabled once the panel is removed.
        /// </summary>
        private void toolStripMenuItemMonReportForm_Click(object sender, EventArgs e)
        {
            if (this.m_SwitchMonReportForm.DockState == DockState.Hidden)
            {
                this.m_SwitchMonReportForm.Show();
            }
            else if (this.m_SwitchMonReportForm.DockState == DockState.Unknown)
            {
                this.m_SwitchMonReportForm.Show(this.dockPanel, DockState.DockRight);
            }
            else
            {
                this.m_SwitchMonReportForm.Hide();
            }
        }

        #region IToolStripMenuSupport Members

        /// <summary>
        /// Raised through OnFormToolStateChange when focus enters or leaves this form, carrying the
        /// form ID and Active or Inactive.
        /// </summary>
        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        /// <summary>
        /// Gives the host access to this form's toolbar through IToolStripMenuSupport.
        /// </summary>
        public ToolStrip FormToolStrip
        {
            get
            {
                return this.toolStrip;
            }
        }

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (this.FormToolStateChangeHandler != null)
            {
                this.FormToolStateChangeHandler(this, e);
            }
        }

        #endregion IToolStripMenuSupport Members

        #region Leave Enter

        /// <summary>
        /// Leaving the form tells the host that its toolbar is now inactive.
        /// </summary>
        private void SwitchRegForm_Leave(object sender, EventArgs e)
        {
            this.OnFormToolStateChange(new FormToolStateChangeEventArgs(this.FormID, FormToolState.Inactive));
        }

        /// <summary>
        /// Entering the form tells the host that its toolbar is active.
        /// </summary>
        private void SwitchRegForm_Enter(object sender, EventArgs e)
        {
            this.OnFormToolStateChange(new FormToolStateChangeEventArgs(this.FormID, FormToolState.Active));
        }

        #endregion Leave Enter

        #endregion Event Handlers

        #endregion Private

        #region Implementation of ISettingsSupport

        /// <summary>
        /// A missing file leaves the defaults in place. Each attribute is optional and applied as
        /// soon as it is read, so a parse error partway through keeps the values already set and
        /// reports the error. Clearing XmlResolver stops external references in the file from being
        /// resolved.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
                XmlElement xmlForm = doc.DocumentElement;
                if (xmlForm != null)
                {
                    if (xmlForm.Attributes[IsPrimaryAttributeName] != null)
                    {
                        // Only the checked state is set here; the flag reaches the switches later,
                        // in InitializeConfig.
                        this.toolStripButtonPrimary.Checked = Convert.ToBoolean(xmlForm.Attributes[IsPrimaryAttributeName].Value);
                    }
                    if (xmlForm.Attributes[SliceFormStateAttributeName] != null)
                        this.SliceFormState = (DockState)Enum.Parse(typeof(DockState), xmlForm.Attributes[SliceFormStateAttributeName].Value);
                    if (xmlForm.Attributes[ReportFormStateAttributeName] != null)
                        this.ReportFormState = (DockState)Enum.Parse(typeof(DockState), xmlForm.Attributes[ReportFormStateAttributeName].Value);
                    if (xmlForm.Attributes[MonReportFormStateAttributeName] != null)
                        this.MonReportFormState = (DockState)Enum.Parse(typeof(DockState), xmlForm.Attributes[MonReportFormStateAttributeName].Value);
                    if (xmlForm.Attributes[PortionRightAttributeName] != null)
                    {
                        // Parsed with the current culture, matching the culture-dependent ToString
                        // in SaveSettings. Only values strictly between 0 and 1 are applied, and
                        // only to the side where the slice panel docks. For example, 0.3 with
                        // DockRight sets DockRightPortion to 0.3, while for Document or Float no
                        // portion is set.
                        double val = Convert.ToDouble(xmlForm.Attributes[PortionRightAttributeName].Value);
                        if (val > 0 && val < 1)
                        {
                            if (this.SliceFormState == DockState.DockBottom || this.SliceFormState == DockState.DockBottomAutoHide)
                                this.dockPanel.DockBottomPortion = val;
                            else if (this.SliceFormState == DockState.DockLeft || this.SliceFormState == DockState.DockLeftAutoHide)
                                this.dockPanel.DockLeftPortion = val;
                            else if (this.SliceFormState == DockState.DockTop || this.SliceFormState == DockState.DockTopAutoHide)
                                this.dockPanel.DockTopPortion = val;
                            else if (this.SliceFormState == DockState.DockRight || this.SliceFormState == DockState.DockRightAutoHide)
                                this.dockPanel.DockRightPortion = val;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, exc);
            }
        }

        /// <summary>
        /// Writes an XML declaration and one root element carrying the attributes. Dock states are
        /// saved only for panels that still exist, so a removed panel falls back to its default on
        /// the next load.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            var doc = new XmlDocument();
            try
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement form = doc.CreateElement(RootTagName);
                XmlAttribute aForm = doc.CreateAttribute(IsPrimaryAttributeName);
                aForm.Value = this.toolStripButtonPrimary.Checked.ToString();
                form.Attributes.Append(aForm);
                // Applies the primary flag to every switch again and redraws the panels, following
                // the same path as a button click.
                this.toolStripButtonPrimary_Click(this.toolStripButtonPrimary, EventArgs.Empty);
                aForm = doc.CreateAttribute(SliceFormStateAttributeName);
                if (this.m_SwitchRegEventSliceForm != null)
                {
                    aForm.Value = this.m_SwitchRegEventSliceForm.DockState.ToString();
                    form.Attributes.Append(aForm);
                }
                aForm = doc.CreateAttribute(ReportFormStateAttributeName);
                if (this.m_SwitchReportForm != null)
                {
                    aForm.Value = this.m_SwitchReportForm.DockState.ToString();
                    form.Attributes.Append(aForm);
                }
                aForm = doc.CreateAttribute(MonReportFormStateAttributeName);
                if (m_SwitchMonReportForm != null)
                {
                    aForm.Value = this.m_SwitchMonReportForm.DockState.ToString();
                    form.Attributes.Append(aForm);
                }
                // The portion comes from the first existing panel among slice, monitoring report,
                // events and report, read from the side that panel is docked on. A Document,
                // Float, Hidden or Unknown state leaves the value empty, and an empty value is
                // saved as 0.25.
                aForm = doc.CreateAttribute(PortionRightAttributeName);
                DockContent prop = null;
                if (this.m_SwitchRegEventSliceForm != null)
                    prop = this.m_SwitchRegEventSliceForm;
                else if (m_SwitchMonReportForm != null)
                    prop = m_SwitchMonReportForm;
                else if (this.m_SwitchRegEventsForm != null)
                    prop = this.m_SwitchRegEventsForm;
                else if (this.m_SwitchReportForm != null)
                    prop = this.m_SwitchReportForm;
                if (prop != null)
                {
                    if (prop.DockState == DockState.Unknown || prop.DockState == DockState.Hidden || prop.DockState == DockState.Document ||
                        prop.DockState == DockState.Float)
                    {
                    }
                    else if (prop.DockState == DockState.DockBottom || prop.DockState == DockState.DockBottomAutoHide)
                    {
                        aForm.Value = this.dockPanel.DockBottomPortion.ToString();
                    }
                    else if (prop.DockState == DockState.DockLeft || prop.DockState == DockState.DockLeftAutoHide)
                    {
                        aForm.Value = this.dockPanel.DockLeftPortion.ToString();
                    }
                    else if (prop.DockState == DockState.DockTop || prop.DockState == DockState.DockTopAutoHide)
                    {
                        aForm.Value = this.dockPanel.DockTopPortion.ToString();
                    }
                    else if (prop.DockState == DockState.DockRight || prop.DockState == DockState.DockRightAutoHide)
                    {
                        aForm.Value = this.dockPanel.DockRightPortion.ToString();
                    }
                }
                if (string.IsNullOrEmpty(aForm.Value))
                    aForm.Value = (0.25).ToString();
                form.Attributes.Append(aForm);

                doc.AppendChild(form);
                doc.Save(fileName);
            }
            catch (Exception exc)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, exc);
            }
        }

        #endregion Implementation of ISettingsSupport

        #endregion Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer components container, which owns the context menu and the action
        /// list, and then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. tsBtnResetSwitch shares the test-parameters click handler
        /// and is bound to actResetSwitch through actionList1. The primary button and the panel
        /// menu items check on click, the context menu is attached to the form, and the dock panel
        /// uses single-document docking.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchRegForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRefreshSwitchReg = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrimary = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonSwitchReport = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemTxtReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGraphReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLastTestModeReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonTestParams = new System.Windows.Forms.ToolStripButton();
            this.tsBtnResetSwitch = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTestModeOn = new System.Windows.Forms.ToolStripButton();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemReportForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTablesForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMonReportForm = new System.Windows.Forms.ToolStripMenuItem();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actResetSwitch = new Crad.Windows.Forms.Actions.Action();
            this.toolStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();

            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripButtonRefreshSwitchReg,
                this.toolStripButtonPrimary,
                this.toolStripDropDownButtonSwitchReport,
                this.toolStripButtonTestParams,
                this.tsBtnResetSwitch,
                this.toolStripButtonTestModeOn});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";

            this.toolStripButtonRefreshSwitchReg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefreshSwitchReg.Image = global::Melrevio.ARMForms.Properties.Resources.RefreshImage;
            resources.ApplyResources(this.toolStripButtonRefreshSwitchReg, "toolStripButtonRefreshSwitchReg");
            this.toolStripButtonRefreshSwitchReg.Name = "toolStripButtonRefreshSwitchReg";
            this.toolStripButtonRefreshSwitchReg.Click += new System.EventHandler(this.toolStripButtonRefreshSwitchReg_Click);

            this.toolStripButtonPrimary.CheckOnClick = true;
            this.toolStripButtonPrimary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrimary.Image = global::Melrevio.ARMForms.Properties.Resources.PrimaryValuesImage;
            resources.ApplyResources(this.toolStripButtonPrimary, "toolStripButtonPrimary");
            this.toolStripButtonPrimary.Name = "toolStripButtonPrimary";
            this.toolStripButtonPrimary.Click += new System.EventHandler(this.toolStripButtonPrimary_Click);

            this.toolStripDropDownButtonSwitchReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonSwitchReport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItemTxtReport,
                this.toolStripMenuItemGraphReport,
                this.toolStripMenuItemLastTestModeReport});
            this.toolStripDropDownButtonSwitchReport.Image = global::Melrevio.ARMForms.Properties.Resources.SwitchAutoReport;
            resources.ApplyResources(this.toolStripDropDownButtonSwitchReport, "toolStripDropDownButtonSwitchReport");
            this.toolStripDropDownButtonSwitchReport.Name = "toolStripDropDownButtonSwitchReport";

            this.toolStripMenuItemTxtReport.Name = "toolStripMenuItemTxtReport";
            resources.ApplyResources(this.toolStripMenuItemTxtReport, "toolStripMenuItemTxtReport");
            this.toolStripMenuItemTxtReport.Click += new System.EventHandler(this.toolStripButtonPrintReport_Click);

            this.toolStripMenuItemGraphReport.Name = "toolStripMenuItemGraphReport";
            resources.ApplyResources(this.toolStripMenuItemGraphReport, "toolStripMenuItemGraphReport");
            this.toolStripMenuItemGraphReport.Click += new System.EventHandler(this.toolStripMenuItemGraphReport_Click);

            this.toolStripMenuItemLastTestModeReport.Name = "toolStripMenuItemLastTestModeReport";
            resources.ApplyResources(this.toolStripMenuItemLastTestModeReport, "toolStripMenuItemLastTestModeReport");
            this.toolStripMenuItemLastTestModeReport.Click += new System.EventHandler(this.toolStripMenuItemLastTestModeReport_Click);

            this.toolStripButtonTestParams.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTestParams.Image = global::Melrevio.ARMForms.Properties.Resources.TestParamsImage;
            resources.ApplyResources(this.toolStripButtonTestParams, "toolStripButtonTestParams");
            this.toolStripButtonTestParams.Name = "toolStripButtonTestParams";
            this.toolStripButtonTestParams.Click += new System.EventHandler(this.toolStripButtonTestParams_Click);

            this.actionList1.SetAction(this.tsBtnResetSwitch, this.actResetSwitch);
            this.tsBtnResetSwitch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnResetSwitch.Image = global::Melrevio.ARMForms.Properties.Resources.SwitchResetImage;
            resources.ApplyResources(this.tsBtnResetSwitch, "tsBtnResetSwitch");
            this.tsBtnResetSwitch.Name = "tsBtnResetSwitch";
            this.tsBtnResetSwitch.Click += new System.EventHandler(this.toolStripButtonTestParams_Click);

            this.toolStripButtonTestModeOn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonTestModeOn, "toolStripButtonTestModeOn");
            this.toolStripButtonTestModeOn.Image = global::Melrevio.ARMForms.Properties.Resources.StartAutoEmulImage;
            this.toolStripButtonTestModeOn.Name = "toolStripButtonTestModeOn";
            this.toolStripButtonTestModeOn.Click += new System.EventHandler(this.toolStripButtonTestModeOn_Click);

            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Name = "dockPanel";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();

            resources.ApplyResources(this.printPreviewDialog, "printPreviewDialog");
            this.printPreviewDialog.Name = "printPreviewDialog";

            this.printDialog.UseEXDialog = true;

            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");

            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItemReportForm,
                this.toolStripMenuItemTablesForm,
                this.toolStripMenuItemMonReportForm});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);

            this.toolStripMenuItemReportForm.Checked = true;
            this.toolStripMenuItemReportForm.CheckOnClick = true;
            this.toolStripMenuItemReportForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemReportForm.Name = "toolStripMenuItemReportForm";
            resources.ApplyResources(this.toolStripMenuItemReportForm, "toolStripMenuItemReportForm");
            this.toolStripMenuItemReportForm.Click += new System.EventHandler(this.toolStripMenuItemReportForm_Click);

            this.toolStripMenuItemTablesForm.Checked = true;
            this.toolStripMenuItemTablesForm.CheckOnClick = true;
            this.toolStripMenuItemTablesForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemTablesForm.Name = "toolStripMenuItemTablesForm";
            resources.ApplyResources(this.toolStripMenuItemTablesForm, "toolStripMenuItemTablesForm");
            this.toolStripMenuItemTablesForm.Click += new System.EventHandler(this.toolStripMenuItemTablesForm_Click);

            this.toolStripMenuItemMonReportForm.Name = "toolStripMenuItemMonReportForm";
            resources.ApplyResources(this.toolStripMenuItemMonReportForm, "toolStripMenuItemMonReportForm");
            this.toolStripMenuItemMonReportForm.Click += new System.EventHandler(this.toolStripMenuItemMonReportForm_Click);

            this.actionList1.Actions.Add(this.actResetSwitch);
            this.actionList1.ContainerControl = this;

            this.actResetSwitch.Image = global::Melrevio.ARMForms.Properties.Resources.SwitchResetImage;
            resources.ApplyResources(this.actResetSwitch, "actResetSwitch");

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolStrip);
            this.Name = "SwitchRegForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SwitchRegForm_FormClosing);
            this.Enter += new System.EventHandler(this.SwitchRegForm_Enter);
            this.Leave += new System.EventHandler(this.SwitchRegForm_Leave);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
