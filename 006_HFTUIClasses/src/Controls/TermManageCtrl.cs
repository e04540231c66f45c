/*
 * A WinForms user control that lets an operator send control commands to an HFT terminal and pick
 * its AC work mode. Each button handler passes one ControlCommands value to the terminal's command
 * manager, with CmdUpdateCallBack as the completion callback. That callback marshals UpdateView
 * onto the control's thread. UpdateView re-enables the control from the online state and rebuilds
 * the mode list from the remote device type. Picking a mode writes it into the terminal settings
 * inside a transaction.
 */
using HFTProtocols.Classes;
using HFTransceiverClasses;
using HFTUIClasses.Classes;
using HFTUIClasses.Properties;
using MementoMaster.Classes;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HFTUIClasses.Controls
{
    public partial class TermManageCtrl : UserControl, ITerminal, IUpdatable, IDisposable, IUpdateSubscriber
    {

        #region Controls
        private RadGroupBox gbACMode;
        private RadDropDownList ddlACMode;
        private RadLabel radLabel1;
        private RadGroupBox gbLocalManage;
        private RadButton btnLocalManipStart;
        private RadButton btnLocalStart;
        private RadButton btnLocalReset;
        private RadGroupBox gbRemoteManage;
        private RadButton btnRemoteStart2;
        private RadButton btnRemoteManipStart2;
        private RadButton btnRemoteReset2;
        private RadButton btnRemoteManipStart1;
        private RadButton btnRemoteStart1;
        private RadButton btnRemoteReset1;
        private RadGroupBox gbRemote2;
        private RadGroupBox gbRemote1;
        private IContainer components = null;
        #endregion

        #region Properties
        public UpdateDelegate UpdateSubscriberHandler { get; set; }
        public HFTTerminal Terminal { get; }
        /// <summary>
        /// Caption text taken from the project resources.
        /// </summary>
        public static String Title => Resources.HTFMonitor_Control;
        #endregion


        
        #region  Constructors
        public TermManageCtrl()
        {
            InitializeComponent();
            // The control starts disabled and stays so until UpdateView sees an online terminal,
            // so commands can't be sent before then.
            Enabled = false;
            // Drops any items the designer placed in the list, so it stays empty until UpdateView
            // fills it for the current device.
            ddlACMode.Items.Clear();

        }
        /// <summary>
        /// Terminal is set only here; with the parameterless constructor it stays null and
        /// UpdateView returns early with the control disabled.
        /// </summary>
        public TermManageCtrl(HFTTerminal terinal) : this()
        {
            Terminal = terinal;
        }
        #endregion

        
        #region Public Methods
        /// <summary>
        /// Hides the inherited Dispose; base.Dispose() still reaches the Dispose(bool) override
        /// below, which releases components.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        } 
        /// <summary>
        /// Commands need a live device, so the control is enabled only online. The AC mode list
        /// follows the remote device; the stored mode is selected with the handler detached, so a
        /// refresh does not write it back.
        /// </summary>
        public void UpdateView()
        {
            Enabled = Terminal != null && Terminal.IsOnline;
            if (Terminal == null) return;
            ddlACMode.SelectedValueChanged -= ddlACMode_SelectedValueChanged;
            ddlACMode.Items.Clear();
            // If no entry lists the current remote device, FirstOrDefault returns a default pair
            // whose Value is null, so the list is left empty.
            var modes = ControlEnums.ACWorkModeStateDatasources.FirstOrDefault(MatchesRemoteDevice).Value;
            // Each item shows the mode name as text and carries the byte code as its value, which
            // the change handler later casts back to byte.
            modes?.ForEach(x => ddlACMode.Items.Add(new RadListDataItem(x.Value, x.Key)));
            ddlACMode.SelectedValue = Terminal.DataModel.Settings.HftParameters.ACWorkMode;
            // Removing the handler before adding it keeps exactly one subscription, including the
            // one made in InitializeComponent.
            ddlACMode.SelectedValueChanged += ddlACMode_SelectedValueChanged;
        }
        #endregion

        #region Event Handlers

        private void btnLocalReset_Click(object sender, EventArgs e)
        {
            // Only Reset asks for confirmation; the other commands are sent at once.
            if (DialogService.ShowConfirmation(this, Resources.TermRestartConfirmation) != DialogResult.Yes) return;
                Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.Reset, CmdUpdateCallBack);
        }

        private void btnLocalStart_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.Start, CmdUpdateCallBack);
        }

        private void btnLocalManipStart_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.ManipStart, CmdUpdateCallBack);
        }

        private void btnRemoteReset1_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.Reset1, CmdUpdateCallBack);
        }

        private void btnRemoteReset2_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.Reset2, CmdUpdateCallBack);
        }

        private void btnRemoteStart1_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.Start1, CmdUpdateCallBack);
        }

        private void btnRemoteStart2_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.Start2, CmdUpdateCallBack);
        }

        private void btnRemoteManipStart1_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.ManipStart1, CmdUpdateCallBack);
        }

        private void btnRemoteManipStart2_Click(object sender, EventArgs e)
        {
            Terminal.CommandManager.RemoteControl(ControlEnums.ControlCommands.ManipStart2, CmdUpdateCallBack);
        }

        /// <summary>
        /// The command and its result are ignored; any completion just refreshes the view. Invoke
        /// is needed because the callback may arrive off the UI thread.
        /// </summary>
        void CmdUpdateCallBack(HFTModbusCommand cmd, bool res)
        {
            Invoke(new System.Action(UpdateView));
        }

        private void ddlACMode_SelectedValueChanged(object sender, EventArgs e)
        {
            // The new mode is written as a single committed transaction.
            TransactionServer.StartTransaction(false);
                Terminal.DataModel.Settings.HftParameters.ACWorkMode = (byte)ddlACMode.SelectedValue;
            TransactionServer.Commit("");
        }

        void OnSnapshot()
        {
            UpdateSubscriberHandler?.Invoke();
        }
        #endregion 

        #region Private Methods
        /// <summary>
        /// True when the entry's device-code list contains the terminal's configured remote device;
        /// used to choose which mode list applies.
        /// </summary>
        private bool MatchesRemoteDevice(KeyValuePair<List<SettingsEnums.RemoteDeviceCodes>, List<KeyValuePair<byte, string>>> modes) => modes.Key.Contains(Terminal.DataModel.Settings.HftParameters.RemoteDevice);
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: builds the three group boxes and wires every button Click plus the mode
        /// list's SelectedValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TermManageCtrl));
            this.gbACMode = new RadGroupBox();
            this.radLabel1 = new RadLabel();
            this.ddlACMode = new RadDropDownList();
            this.gbLocalManage = new RadGroupBox();
            this.btnLocalManipStart = new RadButton();
            this.btnLocalStart = new RadButton();
            this.btnLocalReset = new RadButton();
            this.gbRemoteManage = new RadGroupBox();
            this.gbRemote2 = new RadGroupBox();
            this.btnRemoteReset2 = new RadButton();
            this.btnRemoteManipStart2 = new RadButton();
            this.btnRemoteStart2 = new RadButton();
            this.gbRemote1 = new RadGroupBox();
            this.btnRemoteReset1 = new RadButton();
            this.btnRemoteStart1 = new RadButton();
            this.btnRemoteManipStart1 = new RadButton();
            ((ISupportInitialize)(this.gbACMode)).BeginInit();
            this.gbACMode.SuspendLayout();
            ((ISupportInitialize)(this.radLabel1)).BeginInit();
            ((ISupportInitialize)(this.ddlACMode)).BeginInit();
            ((ISupportInitialize)(this.gbLocalManage)).BeginInit();
            this.gbLocalManage.SuspendLayout();
            ((ISupportInitialize)(this.btnLocalManipStart)).BeginInit();
            ((ISupportInitialize)(this.btnLocalStart)).BeginInit();
            ((ISupportInitialize)(this.btnLocalReset)).BeginInit();
            ((ISupportInitialize)(this.gbRemoteManage)).BeginInit();
            this.gbRemoteManage.SuspendLayout();
            ((ISupportInitialize)(this.gbRemote2)).BeginInit();
            this.gbRemote2.SuspendLayout();
            ((ISupportInitialize)(this.btnRemoteReset2)).BeginInit();
            ((ISupportInitialize)(this.btnRemoteManipStart2)).BeginInit();
            ((ISupportInitialize)(this.btnRemoteStart2)).BeginInit();
            ((ISupportInitialize)(this.gbRemote1)).BeginInit();
            this.gbRemote1.SuspendLayout();
            ((ISupportInitialize)(this.btnRemoteReset1)).BeginInit();
            ((ISupportInitialize)(this.btnRemoteStart1)).BeginInit();
            ((ISupportInitialize)(this.btnRemoteManipStart1)).BeginInit();
            this.SuspendLayout();
            // 
            // gbACMode
            // 
            resources.ApplyResources(this.gbACMode, "gbACMode");
            this.gbACMode.AccessibleRole = AccessibleRole.Grouping;
            this.gbACMode.Controls.Add(this.radLabel1);
            this.gbACMode.Controls.Add(this.ddlACMode);
            this.gbACMode.Name = "gbACMode";
            this.gbACMode.RootElement.ControlBounds = new Rectangle(0, 0, 745, 54);
            // 
            // radLabel1
            // 
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.RootElement.ControlBounds = new Rectangle(10, 21, 53, 18);
            // 
            // ddlACMode
            // 
            resources.ApplyResources(this.ddlACMode, "ddlACMode");
            this.ddlACMode.DropDownStyle = RadDropDownStyle.DropDownList;
            this.ddlACMode.Name = "ddlACMode";
            this.ddlACMode.RootElement.ControlBounds = new Rectangle(74, 21, 125, 20);
            this.ddlACMode.SelectedValueChanged += new EventHandler(this.ddlACMode_SelectedValueChanged);
            // 
            // gbLocalManage
            // 
            resources.ApplyResources(this.gbLocalManage, "gbLocalManage");
            this.gbLocalManage.AccessibleRole = AccessibleRole.Grouping;
            this.gbLocalManage.Controls.Add(this.btnLocalManipStart);
            this.gbLocalManage.Controls.Add(this.btnLocalStart);
            this.gbLocalManage.Controls.Add(this.btnLocalReset);
            this.gbLocalManage.Name = "gbLocalManage";
            this.gbLocalManage.RootElement.ControlBounds = new Rectangle(0, 54, 745, 55);
            // 
            // btnLocalManipStart
            // 
            resources.ApplyResources(this.btnLocalManipStart, "btnLocalManipStart");
            this.btnLocalManipStart.Name = "btnLocalManipStart";
            this.btnLocalManipStart.RootElement.ControlBounds = new Rectangle(237, 21, 110, 24);
            this.btnLocalManipStart.Click += new EventHandler(this.btnLocalManipStart_Click);
            // 
            // btnLocalStart
            // 
            resources.ApplyResources(this.btnLocalStart, "btnLocalStart");
            this.btnLocalStart.Name = "btnLocalStart";
            this.btnLocalStart.RootElement.ControlBounds = new Rectangle(121, 21, 110, 24);
            this.btnLocalStart.Click += new EventHandler(this.btnLocalStart_Click);
            // 
            // btnLocalReset
            // 
            resources.ApplyResources(this.btnLocalReset, "btnLocalReset");
            this.btnLocalReset.Name = "btnLocalReset";
            this.btnLocalReset.RootElement.ControlBounds = new Rectangle(5, 21, 110, 24);
            this.btnLocalReset.Click += new EventHandler(this.btnLocalReset_Click);
            // 
            // gbRemoteManage
            // 
            resources.ApplyResources(this.gbRemoteManage, "gbRemoteManage");
            this.gbRemoteManage.AccessibleRole = AccessibleRole.Grouping;
            this.gbRemoteManage.Controls.Add(this.gbRemote2);
            this.gbRemoteManage.Controls.Add(this.gbRemote1);
            this.gbRemoteManage.Name = "gbRemoteManage";
            this.gbRemoteManage.RootElement.ControlBounds = new Rectangle(0, 109, 745, 146);
            // 
            // gbRemote2
            // 
            resources.ApplyResources(this.gbRemote2, "gbRemote2");
            this.gbRemote2.AccessibleRole = AccessibleRole.Grouping;
            this.gbRemote2.Controls.Add(this.btnRemoteReset2);
            this.gbRemote2.Controls.Add(this.btnRemoteManipStart2);
            this.gbRemote2.Controls.Add(this.btnRemoteStart2);
            this.gbRemote2.Name = "gbRemote2";
            this.gbRemote2.RootElement.ControlBounds = new Rectangle(135, 25, 127, 107);
            // 
            // btnRemoteReset2
            // 
            resources.ApplyResources(this.btnRemoteReset2, "btnRemoteReset2");
            this.btnRemoteReset2.Name = "btnRemoteReset2";
            this.btnRemoteReset2.RootElement.ControlBounds = new Rectangle(5, 12, 110, 24);
            this.btnRemoteReset2.Click += new EventHandler(this.btnRemoteReset2_Click);
            // 
            // btnRemoteManipStart2
            // 
            resources.ApplyResources(this.btnRemoteManipStart2, "btnRemoteManipStart2");
            this.btnRemoteManipStart2.Name = "btnRemoteManipStart2";
            this.btnRemoteManipStart2.RootElement.ControlBounds = new Rectangle(5, 72, 110, 24);
            this.btnRemoteManipStart2.Click += new EventHandler(this.btnRemoteManipStart2_Click);
            // 
            // btnRemoteStart2
            // 
            resources.ApplyResources(this.btnRemoteStart2, "btnRemoteStart2");
            this.btnRemoteStart2.Name = "btnRemoteStart2";
            this.btnRemoteStart2.RootElement.ControlBounds = new Rectangle(5, 42, 110, 24);
            this.btnRemoteStart2.Click += new EventHandler(this.btnRemoteStart2_Click);
            // 
            // gbRemote1
            // 
            resources.ApplyResources(this.gbRemote1, "gbRemote1");
            this.gbRemote1.AccessibleRole = AccessibleRole.Grouping;
            this.gbRemote1.Controls.Add(this.btnRemoteReset1);
            this.gbRemote1.Controls.Add(this.btnRemoteStart1);
            this.gbRemote1.Controls.Add(this.btnRemoteManipStart1);
            this.gbRemote1.Name = "gbRemote1";
            this.gbRemote1.RootElement.ControlBounds = new Rectangle(5, 25, 124, 107);
            // 
            // btnRemoteReset1
            // 
            resources.ApplyResources(this.btnRemoteReset1, "btnRemoteReset1");
            this.btnRemoteReset1.Name = "btnRemoteReset1";
            this.btnRemoteReset1.RootElement.ControlBounds = new Rectangle(5, 12, 110, 24);
            this.btnRemoteReset1.Click += new EventHandler(this.btnRemoteReset1_Click);
            // 
            // btnRemoteStart1
            // 
            resources.ApplyResources(this.btnRemoteStart1, "btnRemoteStart1");
            this.btnRemoteStart1.Name = "btnRemoteStart1";
            this.btnRemoteStart1.RootElement.ControlBounds = new Rectangle(5, 42, 110, 24);
            this.btnRemoteStart1.Click += new EventHandler(this.btnRemoteStart1_Click);
            // 
            // btnRemoteManipStart1
            // 
            resources.ApplyResources(this.btnRemoteManipStart1, "btnRemoteManipStart1");
            this.btnRemoteManipStart1.Name = "btnRemoteManipStart1";
            this.btnRemoteManipStart1.RootElement.ControlBounds = new Rectangle(5, 72, 110, 24);
            this.btnRemoteManipStart1.Click += new EventHandler(this.btnRemoteManipStart1_Click);
            // 
            // TermManageCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbRemoteManage);
            this.Controls.Add(this.gbLocalManage);
            this.Controls.Add(this.gbACMode);
            this.Name = "TermManageCtrl";
            ((ISupportInitialize)(this.gbACMode)).EndInit();
            this.gbACMode.ResumeLayout(false);
            this.gbACMode.PerformLayout();
            ((ISupportInitialize)(this.radLabel1)).EndInit();
            ((ISupportInitialize)(this.ddlACMode)).EndInit();
            ((ISupportInitialize)(this.gbLocalManage)).EndInit();
            this.gbLocalManage.ResumeLayout(false);
            ((ISupportInitialize)(this.btnLocalManipStart)).EndInit();
            ((ISupportInitialize)(this.btnLocalStart)).EndInit();
            ((ISupportInitialize)(this.btnLocalReset)).EndInit();
            ((ISupportInitialize)(this.gbRemoteManage)).EndInit();
            this.gbRemoteManage.ResumeLayout(false);
            ((ISupportInitialize)(this.gbRemote2)).EndInit();
            this.gbRemote2.ResumeLayout(false);
            ((ISupportInitialize)(this.btnRemoteReset2)).EndInit();
            ((ISupportInitialize)(this.btnRemoteManipStart2)).EndInit();
            ((ISupportInitialize)(this.btnRemoteStart2)).EndInit();
            ((ISupportInitialize)(this.gbRemote1)).EndInit();
            this.gbRemote1.ResumeLayout(false);
            ((ISupportInitialize)(this.btnRemoteReset1)).EndInit();
            ((ISupportInitialize)(this.btnRemoteStart1)).EndInit();
            ((ISupportInitialize)(this.btnRemoteManipStart1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
