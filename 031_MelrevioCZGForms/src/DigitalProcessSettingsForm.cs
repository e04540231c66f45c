/*
 * Provides the form for editing the digital processing settings of a CzgConfig2, including the
 * receiver, transmitter, protection and compatibility tabs. The constructor builds the controls
 * and a view model bound to this form. OnInitalizing then gives the view model the config and
 * command manager, subscribes to the config's digital process block and fills each settings area
 * through the Load methods. Afterwards the block's events keep the visible controls and the
 * receiver command-count choices in step with its Function and SignalsCount. SetTabPageVisible
 * rebuilds the optional tabs from the flags in UpaskDigitalSettings, keeping the user's current
 * tab where possible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
    public partial class DigitalProcessSettingsForm : CzgDocumentViewBase
    {
        #region prop

        /// <summary>
        /// Created in the constructor with this form, but it only gets its config and command
        /// manager in OnInitalizing, so it has no config before initialization.
        /// </summary>
        private ViewModels.DigitalProcessViewModel _viewModel;
        /// <summary>
        /// Assigned from the config's block list in OnInitalizing, where the form also subscribes
        /// to its FunctionChanged and SignalsCountChanged events.
        /// </summary>
        public CzgDigitalProcessBlock DigitalProcessBlock;

        public CzgConfig2 CzgConfig
        {
            // The `as` cast yields null when the base config is missing or is not a CzgConfig2.
            // The null-conditional shortcut properties below then return null as well.
            get => CZGConfig as CzgConfig2;
        }

        /// <summary>
        /// Null when either the config or its UpaskDigitalSettings is null, because each step uses
        /// the null-conditional operator.
        /// </summary>
        DigitalProcessBlockParams DigitalProcessParams => CzgConfig?.UpaskDigitalSettings?.DigitalProcessParams;

        DigitalProcessBlockAutoParams DigitalProcessAutoParams => CzgConfig?.UpaskDigitalSettings?.DigitalProcessAutoParams;

        UpaskReceiver Receiver => CzgConfig?.UpaskDigitalSettings.Receiver;

        UpaskTransmitter Transmitter => CzgConfig?.UpaskDigitalSettings.Transmitter;
        
        UpaskHfProtect HfProtect => CzgConfig?.UpaskDigitalSettings?.HfProtect;

        DigitalProcessSettings Settings => CzgConfig?.UpaskDigitalSettings?.Settings;

        DigitalProcessUnitCompatable Compatable => CzgConfig?.UpaskDigitalSettings?.Compatable;


        private List<string> SignalNames;
        
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;

        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;

        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;

        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private TabPage tpTypeProtects;
       
        private List<TextBox> txtLinkImos = new List<TextBox>();
        /// <summary>
        /// Set to true during initialization, before any of the Load methods run, so they all see
        /// it enabled.
        /// </summary>
        protected bool EnableLinkColumn { get; set; }

        private System.ComponentModel.IContainer components = null;

        private TabPage tpAlarmSettings;
        private GroupBox gbTransmitterAlarmParam;

        private TableLayoutPanel tableLayoutPanel4;
        private NumericUpDown udTransmFaultSecureSignalLevel;
        private Label lbTransmFaultSecureSignalLevel;
        private NumericUpDown udTransmAlarmSecureSignLevel;
        private Label lbTransmAlarmSecureSignLevel;

        private TabPage tpTransmitter;
        private GroupBox groupBox4;
        private TabPage tpReceiver;
        private Panel panel1;
        protected Button btnRecResetDefault;

        private GroupBox groupBox2;
        protected DataGridView dtGrdViewReciverSignals;
        protected TabPage tpCommonParameters;
        protected TableLayoutPanel mainTableLayoutPanel;
        private GroupBox gbAutoMode;
        private GroupBox gbParams;
        private Panel pnTransfTelem;
        private Label lbTransfTelem;
        protected CheckBox cbTransfTelem;
        private Panel pnReceiverTelem;
        private Label lbReceiverTelem;
        protected CheckBox cbReceiverTelem;
        private Panel pnDeviceNum;
        private Label lbDeviceNum;
        protected ComboBox cbDeviceNum;
        private Panel pnLineType;
        private Label lbLineType;
        protected ComboBox cbLineType;
        private Panel pnTransferMethod;
        private Label lbTransferMethod;
        protected ComboBox cbTransferMethod;
        private Panel pnCentralFreq;
        private Label lbCentralFreq;
        protected NumericUpDown nbCentralFreq;
        private Panel pnTransfCentralFreq;
        private Label lbTransfCentralFreq;
        protected NumericUpDown nbTransfCentralFreq;
        private Panel pnRecCentralFreq;
        private Label lbRecCentralFreq;
        protected NumericUpDown nbRecCentralFreq;
        private TabControl tabControl;
        private GroupBox groupBox1;
        private Panel panel2;
        private Label lbLineDelay;
        protected ComboBox cbTypeManipulation;
        private Label lbTypeManipulation;
        protected NumericUpDown nbLineDelay;
        private Label lbTypeProtect;
        protected ComboBox cbTypeProtects;
        private GroupBox gbHfProtectAlarmParam;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lbHfProtectSecureSignStockWarningLevel;
        private NumericUpDown udHfProtectSecureSignStockWarningLevel;
        private Label lbHfProtectTimeManipulation;
        private NumericUpDown ubHfProtectTimeManipulation;
        private CheckBox cbHfProtectSignalWarning;
        private Label lbHfProtectSignalWarning;

        protected TabPage tpSettings;
        protected TableLayoutPanel tableLayoutPanel2;
        private GroupBox gbSensor;
        private Panel pnTwoAdditionalRough;
        private Label lbTwoAdditionalRough;
        private Panel pnTwoSmoothRough;
        private Label lbTwoSmoothRough;
        private Panel pnFirstAdditionalRough;
        protected NumericUpDown udTwoSmoothRough;
        private Panel pnSmoothRough;
        private Label lbSmoothRough;
        protected NumericUpDown udSmoothRough;
        private Panel pnStepRough;
        private Label lbStepRough;
        protected ComboBox cbStepRough;

        protected TabPage tpCompat;
        
        protected TableLayoutPanel tableLayoutPanel5;
        private GroupBox groupBox7;
        private Panel pnAttenuatorPulse;
        private Label label15;
        private Panel pnStartDuration;
        private Label label16;
        private Panel pnTypeAk;
        private Label label17;
        protected ComboBox cbTypeAc;
        private Panel pnExchangeProtocol;
        private Label label18;
        protected ComboBox cbExchangeProtocol;
        private Panel pnLineAk;
        private Label label20;
        private Panel pnRemoteDevice;
        private Label label21;
        protected NumericUpDown udTwoAdditionalRough;
        protected NumericUpDown udFirstAdditionalRough;
        private Label lbFirstAdditionalRough;

        private GroupBox gbPowerOutput;
        private Panel pnPowerOutputBuild;
        private Label lbPowerOutputBuild;
        protected ComboBox cbPowerOutputBuild;

        private GroupBox groupBox3;
        private Panel pnResetSignal;
        private Panel pnStartSignal;
        private Button btnResetSignalAttach;
        private TextBox tbResetSignalAttach;
        private Label lbResetSignalAttach;
        private Button btnStartAkSignalAttach;
        private TextBox tbStartAkSignalAttach;
        private Label lbStartAkSignalAttach;
        private Button btnPnSignalAttach;
        private TextBox tbPnSignalAttach;
        private Label lbPnSignalAttach;
        private Button btnStartSignalAttach;
        private TextBox tbStartSignalAttach;
        private Label lbStartSignalAttach;
        private TableLayoutPanel tableLayoutPanel6;

        protected NumericUpDown nbPulseAttenuator;
        protected NumericUpDown nbStartDuration;
        protected ComboBox cbLineAc;
        protected ComboBox cbRemoteDevice;
        private GroupBox gbReceiverAlarmParam;

        private TableLayoutPanel tableLayoutPanel3;
        private NumericUpDown udReceiverBlockSignalNoiseLevel;
        private NumericUpDown udReceiverWarningSignalNoiseLevel;
        private Label lbReceiverWarningSignalNoiseLevel;
        private Label lbReceiverBlockSignalNoiseLevel;
        private Label lbSignalNoiseBlockingTime;
        private Label lbReceiverUnBlock;
        private NumericUpDown udSignalNoiseBlockingTime;
        private ComboBox cbReceiverUnBlock;
        private CheckBox cbReceiverBlocked;
        private Label lbReceiverBlocked;
        private Label lbReceiverSecureSignStockWarningLevel;
        private NumericUpDown udReceiverSecureSignStockWarningLevel;

        private DataGridViewTextBoxColumn clmnRCmdNo;
        private DataGridViewTextBoxColumn clmnRCmdName;
        private DataGridViewCheckBoxNoCacheColumn clmnRInOut;
        private DataGridViewTextBoxColumn clmnRSrabDelay;
        private DataGridViewCheckBoxNoCacheColumn clmnRDigitalTransmission;
        private DataGridViewComboBoxColumn clmnCommandsReassignment;
        private DataGridViewTextBoxColumn clmnTCmdNo;
        private DataGridViewTextBoxColumn clmnTCmdName;
        private DataGridViewTextBoxColumn clmnTInputLink;
        private DataGridViewButtonColumn clmnTBtnInputLink;
        private DataGridViewTextBoxColumn clmnTInputName;

        private DataGridViewCheckBoxNoCacheColumn clmnTInOut;
        private DataGridViewComboBoxColumn clmnTGroup;
        private DataGridViewComboBoxColumn clmnTPriorityInGroup;
        private DataGridViewTextBoxColumn clmnTDuration;
        private DataGridViewPaintCheckBoxColumn clmnTTrackingCmd;
        private DataGridViewCheckBoxNoCacheColumn clmnTDigitalRecieve;
        
        protected DataGridView dtGrdViewTransmSignals;
        private Panel pnAutoThresHold;
        private Label lbAutoThresHold;
        protected NumericUpDown nbAutoThresHold;
        private Panel pnAutoPeriod;
        private Label lbAutoPeriod;
        protected ComboBox cbAutoPeriod;
        private Panel pnAutoMode;
        private Label lbAutoMode;
        protected ComboBox cbAutoMode;
        private Panel pnTwoRemoteStartSignal;
        private Button btnTwoRemoteManStartSignalAttach;
        private TextBox tbTwoRemoteManStartSignalAttach;
        private Button button7;
        private Button btnTwoRemoteResetSignalAttach;
        private TextBox tbTwoRemoteResetSignalAttach;
        private Button btnTwoRemoteStartSignalAttach;
        private TextBox tbTwoRemoteStartSignalAttach;
        private Panel pnRemoteStartSignal;
        private Button btnRemoteManStartSignalAttach;
        private TextBox tbRemoteManStartSignalAttach;
        private Label lbRemoteManStartSignalAttach;
        private Button btnRemoteResetSignalAttach;
        private TextBox tbRemoteResetSignalAttach;
        private Label lbRemoteResetSignalAttach;
        private Button btnRemoteStartSignalAttach;
        private TextBox tbRemoteStartSignalAttach;
        private Label lbRemoteStartSignalAttach;
        private Button btnManPnSignalAttach;
        private TextBox tbManPnSignalAttach;
        private Label lbManPnSignalAttach;
        private Label lbTwoRemoteManStartSignalAttach;
        private Label lbbTwoRemoteResetSignalAttach;
        private Label lbTwoRemoteStartSignalAttach;
        private Label lbFirstSmoothRough;
        private Panel panel5;
        private Panel pnTransmParallel;
        protected NumericUpDown udTransmDurationCommand;
        private Label lbTransmDurationCommand;
        protected ComboBox cbTransmCommandMode;
        private Label lbTransmCommandMode;
        protected ComboBox cbTransmCommandCount;
        private Label lbTransmCommandCount;
        private Panel panel3;
        protected CheckBox cbTransmOn;
        protected ComboBox cbTypePriority;
        private Label lbTypePriority;
        protected NumericUpDown udTransmDelayTrackingCommand;
        private Label lbTrackCmdDuration;
        protected CheckBox DigitalReceiver;
        protected CheckBox cbTrackingCmdWithoutLimit;
        protected Button btnTransmSetDelayForCommands;
        protected NumericUpDown udTransmDelayAllCommands;
        private Label lbTransmDelayCommand;
        private Panel panel4;

        protected Button btnTransmResetDefault;
        private Panel panel8;
        private Panel panel6;
        protected ComboBox cbRecCommandCount;
        private Label lbRecCommandCount;
        private Panel panel7;
        protected CheckBox cbRecOn;
        protected CheckBox DigitalTransmitter;
        protected Button btnRecSetDelayForCommands;
        protected NumericUpDown udRecDelayAllCommands;
        private Label lbRecDelayAllCommand;

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the view model receives this form and the
        /// double-buffering call below needs the grid instances to exist.
        /// </summary>
        public DigitalProcessSettingsForm()
        {
            InitializeComponent();
            _viewModel = new ViewModels.DigitalProcessViewModel(this);
            // Double buffering on both signal grids lets them draw off-screen first, which reduces
            // flicker when many rows are repainted.
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(
                new Control[] { dtGrdViewTransmSignals, dtGrdViewReciverSignals }, true);
        }

        /// <summary>
        /// Происходит при инициализации формы.
        /// </summary>
        protected override void OnInitalizing()
        {
            // Base initialization runs first; every later step reads CzgConfig or
            // CzgCommandManager from the base view.
            base.OnInitalizing();
            _viewModel.CzgConfig = CzgConfig;
            _viewModel.CommandManager = CzgCommandManager;
            // CzgConfig is dereferenced here without a null check, so initialization requires the
            // document config to be a non-null CzgConfig2.
            DigitalProcessBlock = CzgConfig.BlockList.DigitalProcessBlock;
            // Handlers are added with +=, not replaced, so each run of this method adds one more
            // subscription to the same block.
            DigitalProcessBlock.FunctionChanged += OnDigitalBlockFunctionChanged;
            DigitalProcessBlock.SignalsCountChanged += OnDigitalBlockSignalCountChanged;
            EnableLinkColumn = true;

            // Each Load method fills one area of the form, and they run in this fixed sequence
            // only after the view model, the block, its event handlers and EnableLinkColumn are
            // set up.
            LoadGeneralParameters();
            LoadReceiverCommandSettings();
            LoadTransmCommandSettings();
            LoadSignalization();
            LoadHfProtect();
            LoadSettings();
            LoadCompat();
        }

        /// <summary>
        /// Public entry point to UpdateView for code outside the form, such as the view model,
        /// which holds a reference to this form.
        /// </summary>
        public void RequestUpdateView()
        {
            UpdateView();
        }

        /// <summary>
        /// Returns without any change when the sender is not a CzgDigitalProcessBlock. Otherwise it
        /// re-evaluates the visibility of the compatibility parameters and then of the line type
        /// controls after the block's Function changes.
        /// </summary>
        public void OnDigitalBlockFunctionChanged(object sender, EventArgs e)
        {
             if (!(sender is CzgDigitalProcessBlock digtalBlock)) return;

             SetCompatableParametersVisible();
             SetLineTypeVisible();
        }

        public void OnDigitalBlockSignalCountChanged(object sender, EventArgs e)
        {
            // Events raised by anything other than a CzgDigitalProcessBlock are ignored.
            if (!(sender is CzgDigitalProcessBlock digtalBlock)) return;
            // Picks the command-count list from the signal count: when SignalsCount equals
            // DefaultSugnalsCount the combo gets DefaultCommandCount, and any other count gives
            // CommandCount. Replacing DataSource rebinds the items, so the current selection comes
            // from the new list.
            cbRecCommandCount.DataSource = digtalBlock.SignalsCount == digtalBlock.DefaultSugnalsCount
                ? DigitalProcessingData.DefaultCommandCount
                : DigitalProcessingData.CommandCount;
        }

        /// <summary>
        /// Rebuilds the optional tab pages from the current configuration. It removes all four
        /// optional pages and then re-inserts them, so repeated calls never duplicate a page and
        /// always start from the same fixed pages.
        /// </summary>
        private void SetTabPageVisible()
        {
            // Function is read from the block. compatVisible is true only for AutomaticProtection,
            // and the compatibility tab is added further down only when compatVisible is false.
            var function = DigitalProcessBlock.Function;
            // The selected tab is saved before any pages are removed so that the selection can be
            // restored after the rebuild.
            var currentTab = tabControl.SelectedTab;
            var compatVisible = function == UPASKFunction.AutomaticProtection;

            // Detaching the handler stops tabControl_SelectedIndexChanged from firing for the
            // intermediate selection changes that removing and inserting pages can cause. It is
            // reattached only after the final selection is set.
            tabControl.SelectedIndexChanged -= tabControl_SelectedIndexChanged;
            tabControl.TabPages.Remove(tpReceiver);
            tabControl.TabPages.Remove(tpTransmitter);
            tabControl.TabPages.Remove(tpTypeProtects);
            tabControl.TabPages.Remove(tpCompat);
            // The receiver page always goes to index 1, right after the first remaining page, so
            // at least one fixed page must stay in the control.
            if (CzgConfig.UpaskDigitalSettings.HasReceiver)
                tabControl.TabPages.Insert(1, tpReceiver); // приёмник
            if (CzgConfig.UpaskDigitalSettings.HasTransmitter)
                tabControl.TabPages.Insert(tabControl.TabPages.Count - 2, tpTransmitter); // передатчик
            if (CzgConfig.UpaskDigitalSettings.HasProtect)
                tabControl.TabPages.Insert(tabControl.TabPages.Count - 2, tpTypeProtects); // типы защит
            // The compatibility page is appended only after the Count - 2 inserts, so it always
            // ends up last and never shifts those positions.
            if (!compatVisible)
                tabControl.TabPages.Add(tpCompat); // Совместимость
            
            // When the previously selected page was removed in this rebuild, the selection falls
            // back to the first page. Otherwise the same page is selected again, even if its index
            // has changed.
            if (!tabControl.Contains(currentTab))
                tabControl.SelectedIndex = 0;
            else
                tabControl.SelectedTab = currentTab;
            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
            // These calls run only after the tab set and selection are final: the visibility that
            // depends on the UPASK function is applied, and then SetMaxEnabledSignalCount is
            // called on the parameters from the config.
            SetVisibleByUpaskFunction();
            DigitalProcessParams.SetMaxEnabledSignalCount();
        }
    }
}
