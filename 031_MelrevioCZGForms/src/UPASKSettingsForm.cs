/*
 * Binds a settings view for the receiver and transmitter of a UPASK block to the block's settings
 * inside the current CZG configuration. The properties read the block type, the transfer method,
 * the receiver and the transmitter from CZGConfig.UpaskSettings, and fall back to zero or null
 * when either is missing. UpdateView copies configuration values into the controls and grids while
 * the view model is marked as updating, and many writes detach their change handler first so a
 * programmatic value is not sent back as an edit. User edits run through the event handlers, which
 * pass the current receiver or transmitter and the new value to a UPASKViewModel method.
 * OnInitalizing gives the view model the configuration and command manager, and OnUpdatingView
 * refreshes the view model, then the tab set, then the controls, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.ARMLib;
using Melrevio.Common;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Crad.Windows.Forms.Actions;
using Melrevio.UUtils;

namespace Melrevio.CZGForms
{
    public partial class UPASKSettingsForm : CzgDocumentView2, IUPASKSettingsView
    {
        /// <summary>
        /// Created in the constructor with this form as its view. It gets its configuration and
        /// command manager in OnInitalizing and loses them in OnUninitalizing, and every edit
        /// handler below goes through it.
        /// </summary>
        private UPASKViewModel _viewModel;

        /// <summary>
        /// Key/text pairs for both telemechanic combo boxes, rebuilt at the start of each
        /// UpdateView. Each combo box is given its own ToList copy, so the two do not share one
        /// binding position.
        /// </summary>
        private List<KeyValuePair<int, string>> _telemechanicValues;

        /// <summary>
        /// Flags value; with no configuration or no UPASK settings it is 0, so SetControlsVisible
        /// hides both device group boxes and their tabs.
        /// </summary>
        private UPASKBlockType BlockType
        {
            get { return CZGConfig == null || CZGConfig.UpaskSettings == null ? 0 : CZGConfig.UpaskSettings.BlockType; }
        }

        /// <summary>
        /// Falls back to 0 when settings are missing; only DoubleFreqSerial and DoubleFreqParallel
        /// make the second-frequency grid columns visible.
        /// </summary>
        private TransferMethod TransferMethod
        {
            get
            {
                return CZGConfig == null || CZGConfig.UpaskSettings == null ? 0 : CZGConfig.UpaskSettings.TransferMethod;
            }
        }

        /// <summary>
        /// Null whenever the configuration or its UPASK settings are missing;
        /// UpdateReceiverSettings and the receiver handlers return early in that case.
        /// </summary>
        private UpaskReceiver _Receiver
        {
            get { return CZGConfig == null || CZGConfig.UpaskSettings == null ? null : CZGConfig.UpaskSettings.Receiver; }
        }

        /// <summary>
        /// Null under the same conditions as _Receiver; UpdateTransmitterSettings and the
        /// transmitter handlers return early on null.
        /// </summary>
        private UpaskTransmitter _transmitter
        {
            get { return CZGConfig == null || CZGConfig.UpaskSettings == null ? null : CZGConfig.UpaskSettings.Transmitter; }
        }

        /// <summary>
        /// Gates the input-link dialog in dtGrdViewTransmSignals_CellClick. The constructor sets it
        /// to true, and a derived form can clear it to make the button column inert.
        /// </summary>
        protected bool EnableLinkColumn { get; set; }

        /// <summary>
        /// Wires data binding once: grid columns get their property names, combo boxes get display
        /// and value members, and the static bandwidth and blocking-time lists are bound. Values
        /// from the configuration are loaded later by UpdateView.
        /// </summary>
        public UPASKSettingsForm()
        {
            InitializeComponent();

            EnableLinkColumn = true;


            #region ViewModel

            _viewModel = new UPASKViewModel(this);

            #endregion


            SetControlDoubleBuffered.SetDoubleBufferedValue(new Control[]{dtGrdViewReciverSignals, dtGrdViewTransmSignals},true);

            // The bound property names are taken from member lambdas on ReceiverSignalItem, so
            // renaming a property there fails to compile instead of leaving a column silently
            // unbound.
            clmnRCmdNo.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.Number);
            clmnRCmdName.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.CmdName);
            clmnRInOut.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.InOut);
            clmnRSrabDelay.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.ReactionDelay);
            clmnRFreq1.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.Frequency1);
            clmnRFreq2.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.Frequency2);
            clmnRDigitalTransmission.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.DigitalTransmission);
            clmnCommandsReassignment.DataPropertyName = StaticReflection.GetMemberName<ReceiverSignalItem>(e => e.CommandNumForReassign);
            // Without this, setting DataSource in UpdateReceiverSettings would add a column for
            // every public property of the item type next to the designer columns.
            dtGrdViewReciverSignals.AutoGenerateColumns = false;

            clmnTCmdNo.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.Number);
            clmnTCmdName.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.CmdName);
            clmnTInputLink.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.BlockOrImosLink);
            clmnTBtnInputLink.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.BtnLinkText);
            clmnTInputName.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.InputName);
            clmnTInOut.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.InOut);
            clmnTGroup.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.Group);
            // OnInitalizing assigns the group data source and sets these two members again as the
            // literal strings "Value" and "Key", which name the same pair properties.
            clmnTGroup.ValueMember = StaticReflection.GetMemberName((KeyValuePair<int, string> e) => e.Key);
            clmnTGroup.DisplayMember = StaticReflection.GetMemberName((KeyValuePair<int, string> e) => e.Value);
            clmnTDuration.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.TransferDuration);
            clmnTTrackingCmd.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.TrackingCommand);
            clmnTFreq1.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.Frequency1);
            clmnTFreq2.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.Frequency2);
            clmnTDigitalRecieve.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.DigitalReceive);
            dtGrdViewTransmSignals.AutoGenerateColumns = false;

            TabText = Text;

            // The reassignment list built in UpdateReceiverSettings is made of int/string pairs.
            // The cell stores the Key and shows the Value.
            clmnCommandsReassignment.DisplayMember = "Value";
            clmnCommandsReassignment.ValueMember = "Key";

            // The handlers later cast SelectedValue of these boxes to int or byte, so the Key type
            // of each bound list must match that cast exactly.
            cbSignalNoiseBlockingTime.DisplayMember = cbReceiverFreqWidth.DisplayMember = cbTransmFreqWidth.DisplayMember = "Value";
            cbSignalNoiseBlockingTime.ValueMember = cbReceiverFreqWidth.ValueMember = cbTransmFreqWidth.ValueMember = "Key";

            // Assigning a DataSource selects its first item and raises SelectedIndexChanged.
            // Detaching the handler keeps that automatic selection from reaching the view model as
            // if the user had picked it.
            cbReceiverFreqWidth.SelectedIndexChanged -= cbReceiverFreqWidth_SelectedIndexChanged;
            cbReceiverFreqWidth.DataSource = UpaskStaticData.BandWidths.ToList();
            cbReceiverFreqWidth.SelectedIndexChanged += cbReceiverFreqWidth_SelectedIndexChanged;

            cbSignalNoiseBlockingTime.SelectedIndexChanged -= cbSignalNoiseBlockingTime_SelectedIndexChanged;
            cbSignalNoiseBlockingTime.DataSource = UpaskStaticData.SignalNoiseBlockingTimes.ToList();
            cbSignalNoiseBlockingTime.SelectedIndexChanged += cbSignalNoiseBlockingTime_SelectedIndexChanged;

            cbTransmFreqWidth.SelectedIndexChanged -= cbTransmFreqWidth_SelectedIndexChanged;
            cbTransmFreqWidth.DataSource = UpaskStaticData.BandWidths.ToList();
            cbTransmFreqWidth.SelectedIndexChanged += cbTransmFreqWidth_SelectedIndexChanged;

            // These three boxes get their lists later, in UpdateReceiverSettings and
            // UpdateTransmitterSettings, because the lists depend on the configuration's limits.
            cbSecureSignCmdLevel.DisplayMember = cbRecTelemech.DisplayMember = cbTransTelemech.DisplayMember = "Value";
            cbSecureSignCmdLevel.ValueMember = cbRecTelemech.ValueMember = cbTransTelemech.ValueMember = "Key";

            // Scroll minimums depend on the measured sizes of the layout panels, so they are
            // recomputed on every layout pass.
            Layout += OnLayout;
        }

        /// <summary>
        /// Sets the minimum scroll area of three tab pages so that scroll bars appear when the form
        /// is smaller than the content. On the common page, the height is the first two row heights
        /// of mainTableLayoutPanel added together; for example, rows of 250 and 300 give a minimum
        /// height of 550. The transmitter page keeps its own height and only takes its width from
        /// pnTransmitterDefault. The alarm page stacks the minimum heights of both alarm group
        /// boxes.
        /// </summary>
        private void OnLayout(object sender, LayoutEventArgs e)
        {
            tpCommonParameters.AutoScrollMinSize= new Size(mainTableLayoutPanel.GetColumnWidths()[0] + mainTableLayoutPanel.GetRowHeights()[1], mainTableLayoutPanel.GetRowHeights()[0] + mainTableLayoutPanel.GetRowHeights()[1]);
            tpTransmitter.AutoScrollMinSize = new Size(pnTransmitterDefault.MinimumSize.Width,tpTransmitter.AutoScrollMinSize.Height);
            tpAlarmSettings.AutoScrollMinSize = new Size(gbTransmitterAlarmParam.MinimumSize.Width, gbReceiverAlarmParam.MinimumSize.Height+gbTransmitterAlarmParam.MinimumSize.Height);
        }

        #region IUPASKSettingsView Members

        /// <summary>
        /// Unlike OnUpdatingView, this refreshes only the controls. It does not call the view
        /// model's Update or rebuild the tab set.
        /// </summary>
        public void RequestUpdateView()
        {
            UpdateView();
        }

        /// <summary>
        /// Rebuilds the tab order from the block-type flags: common page first, then the receiver
        /// page if that flag is set, then the transmitter page if that flag is set, and the alarm
        /// page last. For example, a block with only the Transmitter flag ends up with Common,
        /// Transmitter and Alarm.
        /// </summary>
        private void SetControlsVisible()
        {
            // Bit tests, so a block type carrying both bits shows both group boxes and both device
            // tabs.
            var receiver = (BlockType & UPASKBlockType.Receiver) != 0;
            var transmiter = (BlockType & UPASKBlockType.Transmitter) != 0;
            gbReceiver.Visible = receiver;
            gbTransmitter.Visible = transmiter;

            var selectedTab = tabControl.SelectedTab;

            // Removing and inserting pages moves the selection. With the handler detached, each
            // step does not trigger a full UpdateView.
            tabControl.SelectedIndexChanged -= tabControl_SelectedIndexChanged;

            tabControl.TabPages.Remove(tpReceiver);
            tabControl.TabPages.Remove(tpTransmitter);
            tabControl.TabPages.Remove(tpAlarmSettings);

            // Index 1 is always just after the common page, because tpCommonParameters is never
            // removed here.
            if (receiver)
                    tabControl.TabPages.Insert(1, tpReceiver);

            if (transmiter)
                tabControl.TabPages.Insert(tabControl.TabPages.Count, tpTransmitter);
            
            // The alarm page is added back for every block type. Its two group boxes are hidden
            // below according to the flags, so with no flags the page is present but empty.
            tabControl.TabPages.Insert(tabControl.TabPages.Count, tpAlarmSettings);
            
            // Keeps the user on the same page if it survived the rebuild; otherwise the first page
            // is selected.
            if (!tabControl.Contains(selectedTab))
                tabControl.SelectedIndex = 0;
            else
                tabControl.SelectedTab = selectedTab;
            
            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;

            gbReceiverAlarmParam.Visible = receiver;
            gbTransmitterAlarmParam.Visible = transmiter;

            if (!tabControl.Contains(selectedTab)) tabControl.SelectedIndex = 0;
            else
            tabControl.SelectedTab = selectedTab;
        }

        /// <summary>
        /// UpdateView binds the grids to the view model's item lists, so the view model is updated
        /// before the tab set and the controls are refreshed.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            _viewModel.Update();
            SetControlsVisible();
            UpdateView();
        }

        /// <summary>
        /// Copies the current receiver and transmitter settings into every control. It runs on each
        /// tab switch, on an interface request and on view updates. The grids are rebound, which
        /// resets their current cell, so each grid's position is saved beforehand and restored
        /// afterwards.
        /// </summary>
        public void UpdateView()
        {
            _viewModel.IsUpdating = true;
            // Must run before both Update*Settings calls, which bind the telemechanic combo boxes
            // to this list.
            UpdateTelemechanicValues();

            //запомнить состояние гридов
            int curCol = dtGrdViewTransmSignals.CurrentCell == null ? -1 : dtGrdViewTransmSignals.CurrentCell.ColumnIndex;
            int curRow = dtGrdViewTransmSignals.CurrentCell == null ? -1 : dtGrdViewTransmSignals.CurrentCell.RowIndex;

            UpdateTransmitterSettings();

            //восстановить состояние гридов
            if (curCol > -1 && curCol < dtGrdViewTransmSignals.Columns.Count && curRow > -1 && curRow < dtGrdViewTransmSignals.Rows.Count)
                {
                // A hidden cell cannot be made current. For example, if the saved column is the
                // second frequency and the transfer method is now single-frequency, the cursor
                // falls back to column 0 of the same row.
                if (!dtGrdViewTransmSignals.Columns[curCol].Visible)
                        dtGrdViewTransmSignals.CurrentCell = dtGrdViewTransmSignals[0, curRow];
                    else
                        dtGrdViewTransmSignals.CurrentCell = dtGrdViewTransmSignals[curCol, curRow];
            }

            //запомнить состояние гридов
            curCol = dtGrdViewReciverSignals.CurrentCell == null ? -1 : dtGrdViewReciverSignals.CurrentCell.ColumnIndex;
            curRow = dtGrdViewReciverSignals.CurrentCell == null ? -1 : dtGrdViewReciverSignals.CurrentCell.RowIndex;

            UpdateReceiverSettings();

            //восстановить состояние гридов
            if (curCol > -1 && curCol < dtGrdViewReciverSignals.Columns.Count && curRow > -1 && curRow < dtGrdViewReciverSignals.Rows.Count)
            {
                if (!dtGrdViewReciverSignals.Columns[curCol].Visible)
                    dtGrdViewReciverSignals.CurrentCell = dtGrdViewReciverSignals[0, curRow];
                else
                    dtGrdViewReciverSignals.CurrentCell = dtGrdViewReciverSignals[curCol, curRow];
            }

        // The reset-to-default buttons are only usable when the base view's IsInGenerator is true;
        // both follow the same flag.
        btnResieverResetDefault.Enabled = btnTransmResetDefault.Enabled = IsInGenerator;

            // Both Update*Settings methods return early only from themselves, so the flag is
            // cleared even when a device is missing.
            _viewModel.IsUpdating = false;
        }

        #endregion

        #region UserRule

        /// <summary>
        /// Picks a role from the host application: Gateway and ARM use the logged-in ARM user role,
        /// Configurator is treated as Admin, and any other host as Operator. Only the Engineer and
        /// Metrolog roles change anything here: they lose the switches, the transmitter defaults
        /// panel and the receiver alarm box, and both grids become read-only.
        /// </summary>
        protected virtual void SetAvailabilityIU()
        {
            UserGroupRole userGroup;
            if (HostApplicationType == HostApplicationType.Gateway || HostApplicationType == HostApplicationType.ARM)
                userGroup = Common.Common.ArmUserRole;
            else if (HostApplicationType == HostApplicationType.Configurator)
                userGroup = UserGroupRole.Admin;
            else
                userGroup = UserGroupRole.Operator;

            if (userGroup == UserGroupRole.Admin)
            { }
            else if (userGroup == UserGroupRole.Engineer || userGroup == UserGroupRole.Metrolog)
            {
                cbReceiverOn.Enabled = cbAttenuator.Enabled = udReceiverCalibrationLevel.Enabled =
                    udTransmCommandSignalLevel.Enabled = pnTransmitterDefault.Enabled = cbTransmOn.Enabled=gbReceiverAlarmParam.Enabled = false;

                // Every column of both grids is made read-only and painted with the read-only
                // color, so editable and locked cells look alike for these roles.
                dtGrdViewReciverSignals.Columns.Cast<DataGridViewColumn>().ToList().ForEach(c =>
                                                                                                {
                                                                                                    c.ReadOnly = true;
                                                                                                    c.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
                                                                                                });

                dtGrdViewTransmSignals.Columns.Cast<DataGridViewColumn>().ToList().ForEach(c =>
                                                                                               {
                                                                                                   c.ReadOnly = true;
                                                                                                   c.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
                                                                                               });
                // Hiding the button column is enough to block the link dialog, because CellClick
                // only opens it for this column's index.
                clmnTBtnInputLink.Visible = false;


            }
        }

        /// <summary>
        /// Visibility is rebuilt before availability, so the role rules apply to the controls and
        /// tabs that are currently shown.
        /// </summary>
        protected override void ApplyUserPermissions()
        {
            base.ApplyUserPermissions();
            SetControlsVisible();
            SetAvailabilityIU();
        }

        #endregion

        #region Update Values

        /// <summary>
        /// Requires CZGConfig and its LZGConfig to be set, unlike the null-tolerant properties
        /// above; it is called at the start of UpdateView.
        /// </summary>
        private void UpdateTelemechanicValues()
        {
            var limit = CZGConfig.LZGConfig.LimitsList["RX_CONFIG_Telemechanics"];
            // There are two outcomes. A missing limit or a limit of another kind falls back to the
            // static table, and an enum limit is converted to key/text pairs. Its Value
            // strings are parsed with the invariant culture, so the limit entry "3" always becomes
            // key 3 regardless of the user's locale.
            _telemechanicValues = limit == null ? UpaskStaticData.TelemechanicValues.ToList() :
                                                    !(limit is LzgLimitEnumWithValue) ? UpaskStaticData.TelemechanicValues.ToList() :
                                                    (limit as LzgLimitEnumWithValue).Values.ToList().Select(x => new KeyValuePair<int, string>(int.Parse(x.Value, CultureInfo.InvariantCulture), x.Name)).ToList();
        }
        /// <summary>
        /// Loads receiver values into the common-page controls, the receiver grid and the receiver
        /// alarm box. Spin box bounds are set before their values, and bandwidth-dependent bounds
        /// come after the bandwidth combo box, because they read its selection.
        /// </summary>
        private void UpdateReceiverSettings()
        {
            if (_Receiver == null) return;

            // The first entry has key 0 and empty text, followed by one entry per receiver signal
            // numbered from 1. For example, 3 signals give (0,""), (1,"1"), (2,"2"), (3,"3"). The
            // list is set before the grid is rebound, because a combo cell value without a
            // matching key raises DataError.
            var signalNums = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(0, string.Empty) };
            signalNums.AddRange(Enumerable.Range(1, _Receiver.Signals.Count).Select(x => new KeyValuePair<int, string>(x, x.ToString(CultureInfo.CurrentCulture))));
            clmnCommandsReassignment.DataSource = signalNums;

            // The grid binds to a copy of the view model's list, so changes to that list appear
            // only after the next UpdateView.
            dtGrdViewReciverSignals.DataSource = _viewModel.ReceiverSignalItems.ToList();
            clmnRFreq2.Visible = TransferMethod == TransferMethod.DoubleFreqSerial || TransferMethod == TransferMethod.DoubleFreqParallel;
            // The per-signal digital flag is editable only while the receiver-wide digital
            // transmission flag is on, and the back color mirrors that.
            clmnRDigitalTransmission.ReadOnly = !_Receiver.DigitalTrans;
            clmnRDigitalTransmission.DefaultCellStyle.BackColor = clmnRDigitalTransmission.ReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;

            // This is an exact-value match, not a flag test, so only the Receiver and Transceiver
            // values show the reassignment column.
            clmnCommandsReassignment.Visible =new[] {UPASKBlockType.Receiver, UPASKBlockType.Transceiver}.Contains(BlockType);

            // This write is not wrapped in a handler detach. A real change raises CheckedChanged
            // and reaches the view model while IsUpdating is true; the same holds for the
            // attenuator, blocked, spectrum and level writes below.
            cbReceiverOn.Checked = _Receiver.IsOn;

            // Selecting by value matches the receiver's bandwidth key. The lines that follow read
            // the resulting SelectedIndex.
            cbReceiverFreqWidth.SelectedIndexChanged -= cbReceiverFreqWidth_SelectedIndexChanged;
            cbReceiverFreqWidth.SelectedValue = _Receiver.NominalBandwidth;
            cbReceiverFreqWidth.SelectedIndexChanged += cbReceiverFreqWidth_SelectedIndexChanged;

            cbRecTelemech.SelectedIndexChanged -= cbRecTelemech_SelectedIndexChanged;
            cbRecTelemech.DataSource = _telemechanicValues.ToList();
            cbRecTelemech.SelectedValue = _Receiver.Telemechanic;
            cbRecTelemech.SelectedIndexChanged += cbRecTelemech_SelectedIndexChanged;

            udReceiverCentralFreq.ValueChanged -= udReceiverCentralFreq_ValueChanged;
            // CentralFreqs is indexed by the combo box position, so its rows must follow the order
            // of BandWidths. The central-frequency handler stays detached until the value is
            // written at the end, so clamping caused by the new bounds is not sent as an edit.
            udReceiverCentralFreq.Minimum = (decimal)UpaskStaticData.CentralFreqs[cbReceiverFreqWidth.SelectedIndex][0];
            udReceiverCentralFreq.Maximum = (decimal)UpaskStaticData.CentralFreqs[cbReceiverFreqWidth.SelectedIndex][1];

            udReceiverSecurityFreq.ValueChanged -= udReceiverSecurityFreq_ValueChanged;
            // FreqsMin and FreqsMax are keyed by the bandwidth value itself, unlike CentralFreqs,
            // which is keyed by list position.
            udReceiverSecurityFreq.Minimum = UpaskStaticData.FreqsMin[_Receiver.NominalBandwidth];
            udReceiverSecurityFreq.Maximum = UpaskStaticData.FreqsMax[_Receiver.NominalBandwidth];
            udReceiverSecurityFreq.Value = _Receiver.SecureSignalFreq;
            udReceiverSecurityFreq.ValueChanged += udReceiverSecurityFreq_ValueChanged;

            udReceiverTelemechanicFreq.ValueChanged -= udReceiverTelemechanicFreq_ValueChanged;
            udReceiverTelemechanicFreq.Minimum = UpaskStaticData.FreqsMin[_Receiver.NominalBandwidth];
            udReceiverTelemechanicFreq.Maximum = UpaskStaticData.FreqsMax[_Receiver.NominalBandwidth];
            udReceiverTelemechanicFreq.Value = _Receiver.TelemechanicFreq;
            udReceiverTelemechanicFreq.ValueChanged += udReceiverTelemechanicFreq_ValueChanged;

            // Written after all bounds are in place, so a value inside the new range is kept
            // unchanged. The handler is reattached only afterwards.
            udReceiverCentralFreq.Value = (decimal)_Receiver.CentralFreq;
            udReceiverCentralFreq.ValueChanged += udReceiverCentralFreq_ValueChanged;

            udReceiverSensitivity.Minimum = (decimal)UpaskStaticData.ReactionSensitivityLimit.Min;
            udReceiverSensitivity.Maximum = (decimal)UpaskStaticData.ReactionSensitivityLimit.Max;
            udReceiverSensitivity.ValueChanged -= udSensitivity_ValueChanged;
            udReceiverSensitivity.Value = (decimal)_Receiver.Sensitivity;
            udReceiverSensitivity.ValueChanged += udSensitivity_ValueChanged;
            
            // Index 1 means an inverse spectrum, which matches the test in
            // cbReceiverSpectr_SelectedValueChanged.
            cbReceiverSpectr.SelectedIndex = _Receiver.SpectrumIsInverse ? 1 : 0;
            cbAttenuator.Checked = _Receiver.AttenuatorIsOn;

            udReceiverCalibrationLevel.Minimum = (decimal)UpaskStaticData.ReceiverLevelLimit.Min;
            udReceiverCalibrationLevel.Maximum = (decimal)UpaskStaticData.ReceiverLevelLimit.Max;
            udReceiverCalibrationLevel.Value = (decimal)_Receiver.ReceiverLevel;

            // The three receiver alarm thresholds take their ranges from the LZG limits list,
            // replacing the designer ranges, before their values are loaded.
            udReceiverSecureSignStockWarningLevel.Minimum = (decimal)CZGConfig.LZGConfig.LimitsList.SecureSignStockWarningLevelLimit.Min;
            udReceiverSecureSignStockWarningLevel.Maximum = (decimal)CZGConfig.LZGConfig.LimitsList.SecureSignStockWarningLevelLimit.Max;
            udReceiverSecureSignStockWarningLevel.Value = (decimal)_Receiver.SecureSignStockWarningLevel;

            udReceiverWarningSignalNoiseLevel.Minimum = (decimal)CZGConfig.LZGConfig.LimitsList.WarningSignalNoiseLevelLimit.Min;
            udReceiverWarningSignalNoiseLevel.Maximum = (decimal)CZGConfig.LZGConfig.LimitsList.WarningSignalNoiseLevelLimit.Max;
            udReceiverWarningSignalNoiseLevel.Value = (decimal)_Receiver.WarningSignalNoiseLevel;

            udReceiverBlockSignalNoiseLevel.Minimum = (decimal)CZGConfig.LZGConfig.LimitsList.BlockSignalNoiseLevelLimit.Min;
            udReceiverBlockSignalNoiseLevel.Maximum = (decimal)CZGConfig.LZGConfig.LimitsList.BlockSignalNoiseLevelLimit.Max;
            udReceiverBlockSignalNoiseLevel.Value = (decimal)_Receiver.BlockSignalNoiseLevel;

            cbSignalNoiseBlockingTime.SelectedIndexChanged -= cbSignalNoiseBlockingTime_SelectedIndexChanged;
            // The handler unboxes SelectedValue as byte, so the keys in SignalNoiseBlockingTimes
            // must be boxed bytes; a boxed int would fail that cast.
            cbSignalNoiseBlockingTime.SelectedValue = _Receiver.SignalNoiseBlockingTime;
            cbSignalNoiseBlockingTime.SelectedIndexChanged += cbSignalNoiseBlockingTime_SelectedIndexChanged;

            cbReceiverBlocked.Checked = _Receiver.IsBlocked;

            // Detached because this flag is loaded from the model. Its effect on the grid's
            // digital column was already applied above.
            cbDigitTrans.CheckedChanged -= cbDigitTrans_CheckedChanged;
            cbDigitTrans.Checked = _Receiver.DigitalTrans;
            cbDigitTrans.CheckedChanged += cbDigitTrans_CheckedChanged;
        }

        /// <summary>
        /// Mirrors UpdateReceiverSettings for the transmitter, and also sets the ranges of both
        /// delay-for-all spin boxes and the visibility of the correction button.
        /// </summary>
        public void UpdateTransmitterSettings()
        {
            if (_transmitter == null) return;
            var limits= CZGConfig.LZGConfig.LimitsList;

            // Bound to a copy of the view model's list; the priority cells built below are
            // replaced on every rebind.
            dtGrdViewTransmSignals.DataSource = _viewModel.TransmitterSignalItems.ToList();
            clmnTFreq2.Visible = TransferMethod == TransferMethod.DoubleFreqSerial || TransferMethod == TransferMethod.DoubleFreqParallel;

            clmnTDigitalRecieve.ReadOnly = !_transmitter.DigitalReceive;
            clmnTDigitalRecieve.DefaultCellStyle.BackColor = clmnTDigitalRecieve.ReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;


            // Each row gets its own combo cell, whose choices come from that item's Priorities,
            // because the allowed priorities differ per row. The binding name is cleared while the
            // cells are swapped and set back after the loop. For example, an item with Priorities
            // [1,2,3] and Priority 2 gets a cell listing 1, 2 and 3 with 2 selected.
            clmnTPriorityInGroup.DataPropertyName = string.Empty;
            for (int i = 0; i < _viewModel.TransmitterSignalItems.Count; i++)
            {
                // Stops if the view model holds more items than the grid has rows.
                if (dtGrdViewTransmSignals.Rows.Count <= i) break;
                var priority = _viewModel.TransmitterSignalItems[i].Priority;
                
                var column = clmnTPriorityInGroup.Index;
                // The cell being replaced is disposed first; only the new cell stays in the row.
                dtGrdViewTransmSignals[column, i].Dispose();
                var priorityCell = new DataGridViewComboBoxCell
                {
                    DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing,
                    DataSource = _viewModel.TransmitterSignalItems[i].Priorities.ToList()
                };
                dtGrdViewTransmSignals.Rows[i].Cells[column] = priorityCell;
                priorityCell.Value = priority;

            }
            clmnTPriorityInGroup.DataPropertyName = StaticReflection.GetMemberName<TransmitterSignalItem>(e => e.Priority);

            cbTransmOn.Checked = _transmitter.IsOn;

            cbTransmFreqWidth.SelectedIndexChanged -= cbTransmFreqWidth_SelectedIndexChanged;
            cbTransmFreqWidth.SelectedValue = _transmitter.NominalBandwidth;
            cbTransmFreqWidth.SelectedIndexChanged += cbTransmFreqWidth_SelectedIndexChanged;

            udTransmCentralFreq.ValueChanged -= udTransmMiddleFreq_ValueChanged;
            // Same bandwidth-index lookup as on the receiver side. The central-frequency handler
            // stays detached until its value is written below.
            udTransmCentralFreq.Minimum = (decimal)UpaskStaticData.CentralFreqs[cbTransmFreqWidth.SelectedIndex][0];
            udTransmCentralFreq.Maximum = (decimal)UpaskStaticData.CentralFreqs[cbTransmFreqWidth.SelectedIndex][1];

            udTransmSecureFreq.ValueChanged -= udTransmSecureFreq_ValueChanged;
            udTransmSecureFreq.Minimum = UpaskStaticData.FreqsMin[_transmitter.NominalBandwidth];
            udTransmSecureFreq.Maximum = UpaskStaticData.FreqsMax[_transmitter.NominalBandwidth];
            udTransmSecureFreq.Value = _transmitter.SecureSignalFreq;
            udTransmSecureFreq.ValueChanged += udTransmSecureFreq_ValueChanged;

            udTransTelemechanicFreq.ValueChanged -= udTelemechanicFreq_ValueChanged;
            udTransTelemechanicFreq.Minimum = UpaskStaticData.FreqsMin[_transmitter.NominalBandwidth];
            udTransTelemechanicFreq.Maximum = UpaskStaticData.FreqsMax[_transmitter.NominalBandwidth];
            udTransTelemechanicFreq.Value = _transmitter.TelemechanicFreq;
            udTransTelemechanicFreq.ValueChanged += udTelemechanicFreq_ValueChanged;

            udTransmCentralFreq.Value = (decimal)_transmitter.CentralFreq;
            udTransmCentralFreq.ValueChanged += udTransmMiddleFreq_ValueChanged;

            cbTransmSpectr.SelectedIndex = _transmitter.SpectrumIsInverse ? 1 : 0;

            udTransmCommandSignalLevel.Value = (decimal)_transmitter.CmdLevel;
            udTransmCommandSignalLevel.Minimum = (decimal)UpaskStaticData.CmdLevelLimit.Min;
            udTransmCommandSignalLevel.Maximum = (decimal)UpaskStaticData.CmdLevelLimit.Max;

            cbTrackingCmdWithoutLimit.Checked = _transmitter.TrackingCmdWithoutLimit;

            udTransTelemechanicFreq.Value = _transmitter.TelemechanicFreq;

            cbTransTelemech.SelectedIndexChanged -= cbTransTelemech_SelectedIndexChanged;
            cbTransTelemech.DataSource = _telemechanicValues.ToList();
            cbTransTelemech.SelectedValue = _transmitter.Telemechanic;
            cbTransTelemech.SelectedIndexChanged += cbTransTelemech_SelectedIndexChanged;

            cbDigitRecieve.CheckedChanged -= cbDigitRecieve_CheckedChanged;
            cbDigitRecieve.Checked = _transmitter.DigitalReceive;
            cbDigitRecieve.CheckedChanged += cbDigitRecieve_CheckedChanged;

            cbSecureSignCmdLevel.SelectedIndexChanged -= cbSecureSignCmdLevel_SelectedIndexChanged;
            // When the LZG limits list has this entry, its enum values become the choices, parsed
            // with the invariant culture. Otherwise the static secure-signal level list is used.
            var limit = CZGConfig.LZGConfig.LimitsList["TX_CONFIG_SS_level_rel_com"];
            var tmp = limit != null ? (limit as LzgLimitEnumWithValue).Values.ToList().Select(x => new KeyValuePair<int, string>(int.Parse(x.Value, CultureInfo.InvariantCulture), x.Name)).ToList() : UpaskStaticData.SecureSignCmdLevels.ToList();
            cbSecureSignCmdLevel.DataSource = tmp;
            cbSecureSignCmdLevel.SelectedValue = _transmitter.SecureSignCmdLevel;
            cbSecureSignCmdLevel.SelectedIndexChanged += cbSecureSignCmdLevel_SelectedIndexChanged;

            cbOutLevelControl.CheckedChanged -= cbOutLevelControl_CheckedChanged;
            cbOutLevelControl.Checked = _transmitter.OutLevelControl;
            cbOutLevelControl.CheckedChanged += cbOutLevelControl_CheckedChanged;

            udTransmAlarmSecureSignLevel.ValueChanged -= udAlarmSecureSignLevel_ValueChanged;
            udTransmAlarmSecureSignLevel.Value = (decimal)_transmitter.AlarmSecureSignLevel;
            udTransmAlarmSecureSignLevel.ValueChanged += udAlarmSecureSignLevel_ValueChanged;

            udTransmAlarmSecureSignLevel.Minimum = (decimal)limits.AlarmSecureSignLevelLimit.Min;
            udTransmAlarmSecureSignLevel.Maximum = (decimal)limits.AlarmSecureSignLevelLimit.Max;

            udTransmFaultSecureSignalLevel.Minimum = (decimal)limits.FaultSecureSignalLevelLimit.Min;
            udTransmFaultSecureSignalLevel.Maximum = (decimal)limits.FaultSecureSignalLevelLimit.Max;

            udTransmFaultSecureSignalLevel.ValueChanged -= udFaultSecureSignalLevel_ValueChanged;
            udTransmFaultSecureSignalLevel.Value = (decimal)_transmitter.FaultSecureSignalLevel;
            udTransmFaultSecureSignalLevel.ValueChanged += udFaultSecureSignalLevel_ValueChanged;

            // The delay-for-all spin boxes take their ranges from the reaction-delay and
            // transfer-duration limits, replacing the designer ranges.
            udReciverDelayForAllCommands.Minimum = (decimal)limits.ReactionDelayLimit.Min;
            udReciverDelayForAllCommands.Maximum = (decimal)limits.ReactionDelayLimit.Max;

            udTransmDelayForAllCommands.Minimum = (decimal)limits.TransferDurationLimit.Min;
            udTransmDelayForAllCommands.Maximum = (decimal)limits.TransferDurationLimit.Max;

            // Shown only when the form is hosted in the ARM application.
            btnMeasurerCorrection.Visible = HostApplicationType == HostApplicationType.ARM;
        }
        #endregion

        #region Init & Uninit

        /// <summary>
        /// The view model needs the configuration and command manager before any UpdateView reads
        /// its lists. The group column's choices are static, so they are bound once here.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            _viewModel.CzgConfig = CZGConfig;
            _viewModel.CommandManager = CzgCommandManager;
            clmnTGroup.DataSource = UpaskStaticData.Groups;
            clmnTGroup.DisplayMember = "Value";
            clmnTGroup.ValueMember = "Key";

        }

        /// <summary>
        /// The view model's references are dropped before the base class tears down its own state.
        /// </summary>
        protected override void OnUninitalizing()
        {
            _viewModel.CzgConfig = null;
            _viewModel.CommandManager = null;
            base.OnUninitalizing();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Every handler in this region follows the same pattern: return if the device is missing,
        /// then pass the device and the control's new value to the matching view-model method
        /// instead of writing the settings object directly.
        /// </summary>
        private void cbReceiverOn_CheckedChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverIsOn(_Receiver, cbReceiverOn.Checked);
        }

        private void cbAttenuator_CheckedChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverAttenuatorIsOn(_Receiver, cbAttenuator.Checked);
        }

        /// <summary>
        /// SelectedValue is unboxed as int, so the BandWidths keys must be ints. The frequency
        /// bounds that depend on bandwidth are only recomputed in UpdateReceiverSettings.
        /// </summary>
        private void cbReceiverFreqWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            var value = (int)cbReceiverFreqWidth.SelectedValue;
            _viewModel.ChangeReceiverNominalBandwidth(_Receiver, value);
        }

        private void cbTransmFreqWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            int value = (int)cbTransmFreqWidth.SelectedValue;
            _viewModel.ChangeTransmitterNominalBandwidth(_transmitter, value);
        }

        /// <summary>
        /// The spin box value is converted from decimal to double for the model.
        /// </summary>
        private void udReceiverCentralFreq_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverCentralFreq(_Receiver, (double)udReceiverCentralFreq.Value);
        }

        private void udReceiverLevel_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverLevelControl(_Receiver, (double)udReceiverCalibrationLevel.Value);
        }

        /// <summary>
        /// Wired to SelectedValueChanged rather than SelectedIndexChanged. The items are plain
        /// strings, so the value follows the index, and index 1 means inverse.
        /// </summary>
        private void cbReceiverSpectr_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverSpectrumIsInverse(_Receiver, cbReceiverSpectr.SelectedIndex == 1);
        }

        /// <summary>
        /// A row index of -1 (header) or beyond the signal list is ignored. The row index is used
        /// directly as an index into _transmitter.Signals, so grid rows must stay in the same order
        /// as the signals.
        /// </summary>
        private void dtGrdViewTransmSignals_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_transmitter == null || _transmitter.Signals.Count <= e.RowIndex || e.RowIndex < 0) return;
            var item = _transmitter.Signals[e.RowIndex];

            // Opens the link dialog only for the button column and only when EnableLinkColumn is
            // set. The dialog is pre-filled with the current link, and Cancel leaves the signal
            // unchanged.
            if (e.ColumnIndex == clmnTBtnInputLink.Index && EnableLinkColumn)
                using (var dlg = new BlockInputLinkDialog(CZGConfig))
                {
                    // A linked block that is not a CzgDigitalBlock arrives in the dialog as null.
                    dlg.SelectedBlock = item.LinkedBlock as CzgDigitalBlock;
                    dlg.SelectedBit = item.BlockBitIndex;
                    dlg.SelectedImos = item.LinkedImos;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        _viewModel.ChangeTransmitterSignalBlockLink(item, dlg.SelectedBlock, dlg.SelectedBit, dlg.SelectedImos);
                    }
                }
        }

        private void cbTransmOn_CheckedChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterIsOn(_transmitter, cbTransmOn.Checked);
        }

        private void udTransmMiddleFreq_ValueChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterCentralFreq(_transmitter, (double)udTransmCentralFreq.Value);
        }

        private void cbTransmSpectr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterSpectrumIsInverse(_transmitter, cbTransmSpectr.SelectedIndex == 1);
        }

        private void udTransmCommandSignalLevel_ValueChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterCmdLevelControl(_transmitter, (double)udTransmCommandSignalLevel.Value);
        }

        /// <summary>
        /// The decimal value is cast to int. This spin box has no decimal places, so nothing is
        /// truncated.
        /// </summary>
        private void udReceiverSecurityFreq_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverSecureSignalFreq(_Receiver, (int)udReceiverSecurityFreq.Value);
        }

        private void udTransmSecureFreq_ValueChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterSecureSignalFreq(_transmitter, (int)udTransmSecureFreq.Value);
        }

        private void cbWatchingCommandIsOn_CheckedChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterTrackingCmdWithoutLimit(_transmitter, cbTrackingCmdWithoutLimit.Checked);
        }

        private void udTelemechanicFreq_ValueChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterTelemechanicFreq(_transmitter, (int)udTransTelemechanicFreq.Value);
        }

        private void udReceiverWarningLevel_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverSecureSignStockWarningLevel(_Receiver, (double)udReceiverSecureSignStockWarningLevel.Value);
        }

        private void udReceiverWarningSignalNoiseLevel_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverWarningSignalNoiseLevel(_Receiver, (double)udReceiverWarningSignalNoiseLevel.Value);
        }

        private void udReceiverFailureSignalNoiseLevel_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverBlockSignalNoiseLevel(_Receiver, (double)udReceiverBlockSignalNoiseLevel.Value);
        }

        private void cbReceiverBlocked_CheckedChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverIsBlocked(_Receiver, cbReceiverBlocked.Checked);
        }

        /// <summary>
        /// Replaces every receiver signal setting through the view model; the grid shows the result
        /// after the next UpdateView.
        /// </summary>
        private void btnResieverResetDefault_Click(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverSignalsDefault(_Receiver.Signals);
        }

        /// <summary>
        /// An attached DataError handler stops the grid from showing its default error dialog. Here
        /// bad values are dropped without a message.
        /// </summary>
        private void dtGrdViewTransmSignals_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Applies one reaction delay to every receiver signal. The spin box range comes from
        /// ReactionDelayLimit, set in UpdateTransmitterSettings.
        /// </summary>
        private void btnReciverSetDelayForCommands_Click(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverSignalReactionDelayForAll(_Receiver.Signals, (int)udReciverDelayForAllCommands.Value);
        }

        private void btnTransmSetDelayForCommands_Click(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterSignalTransferDurationForAll(_transmitter.Signals, (int)udTransmDelayForAllCommands.Value);
        }

        private void btnTransmResetDefault_Click(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterSignalsDefault(_transmitter.Signals);
        }

        /// <summary>
        /// Switching tabs reloads every control from the configuration. SetControlsVisible detaches
        /// this handler while it reorders the pages.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Only the two frequency columns and the delay column must hold integers. A non-integer
        /// entry cancels the edit so the old value returns, and e.Cancel is left unset so focus can
        /// still leave the cell. For example, "12a" reverts to the previous number.
        /// </summary>
        private void dtGrdViewReciverSignals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == clmnRFreq1.Index || e.ColumnIndex == clmnRFreq2.Index || e.ColumnIndex == clmnRSrabDelay.Index)
            {
                int result;
                if (!int.TryParse((string)e.FormattedValue, out result))
                {
                    dtGrdViewReciverSignals.CancelEdit();
                }
            }
        }

        private void dtGrdViewTransmSignals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == clmnTFreq1.Index || e.ColumnIndex == clmnTFreq2.Index || e.ColumnIndex == clmnTDuration.Index)
            {
                int result;
                if (!int.TryParse((string)e.FormattedValue, out result))
                {
                    dtGrdViewTransmSignals.CancelEdit();
                }
            }
        }

        /// <summary>
        /// Runs after any cell in a row is validated and sends that row's priority to the view
        /// model. A null or non-Int32 value is skipped, so the priority is re-sent whenever any
        /// cell of the row passes validation.
        /// </summary>
        private void dtGrdViewTransmSignals_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (_transmitter == null || e.RowIndex < 0 || e.RowIndex >= _transmitter.Signals.Count) return;
            var signal = _transmitter.Signals[e.RowIndex];
            if (signal == null || dtGrdViewTransmSignals[clmnTPriorityInGroup.Index, e.RowIndex].Value == null) return;
            if (dtGrdViewTransmSignals[clmnTPriorityInGroup.Index, e.RowIndex].Value is Int32)
                _viewModel.ChangeTransmitterSignalPriority(signal, (Int32)dtGrdViewTransmSignals[clmnTPriorityInGroup.Index, e.RowIndex].Value);
        }

        /// <summary>
        /// Handles only the reaction-delay column. The parsed number is clamped into
        /// ReactionDelayLimit; for example, with a limit of 0..20, typing 35 stores 20 and -4
        /// stores 0. ParsingApplied tells the grid to use e.Value instead of its own conversion.
        /// </summary>
        private void dtGrdViewReciverSignals_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (!(e.ColumnIndex == clmnRSrabDelay.Index) || !(e.RowIndex < dtGrdViewReciverSignals.Rows.Count) || e.RowIndex < 0) return;
            int result;
            // A failed parse cancels the edit, so the previous delay stays.
            if (!int.TryParse((string)e.Value, NumberStyles.Number, CultureInfo.CurrentCulture, out result))
            {
                dtGrdViewReciverSignals.CancelEdit();
                return;
            }
            e.Value = Math.Max((int)CZGConfig.LZGConfig.LimitsList.ReactionDelayLimit.Min, Math.Min((int)CZGConfig.LZGConfig.LimitsList.ReactionDelayLimit.Max, result));
            e.ParsingApplied = true;
        }

        /// <summary>
        /// Shared by every spin box on the form despite its name. If the user blanks the text, it
        /// is refilled from the current Value so the control does not stay empty; for example, a
        /// Value of 12 gives back the text 12.
        /// </summary>
        private void udReceiverCentralFreq_Validating(object sender, CancelEventArgs e)
        {
            var nud = (NumericUpDown)sender;
            if (String.IsNullOrEmpty(nud.Text.Trim()))
                nud.Text = nud.Value.ToString(CultureInfo.CurrentCulture);
        }

        private void udSensitivity_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverSensitivity(_Receiver, (double)udReceiverSensitivity.Value);
        }

        private void cbRecTelemech_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            // The telemechanic keys come from int.Parse or the static table, so they unbox as int.
            int value = (int)cbRecTelemech.SelectedValue;
            _viewModel.ChangeReceiverTelemechanic(_Receiver, value);
        }

        private void cbTransTelemech_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            int value = (int)cbTransTelemech.SelectedValue;
            _viewModel.ChangeTransmitterTelemechanic(_transmitter, value);
        }

        /// <summary>
        /// The grid's digital column only becomes editable or locked on the next
        /// UpdateReceiverSettings.
        /// </summary>
        private void cbDigitTrans_CheckedChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverDigitalTrans(_Receiver, cbDigitTrans.Checked);
        }

        private void cbDigitRecieve_CheckedChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterDigitalRecieve(_transmitter, cbDigitRecieve.Checked);
        }

        private void udReceiverTelemechanicFreq_ValueChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            _viewModel.ChangeReceiverTelemechanicFreq(_Receiver, (int)udReceiverTelemechanicFreq.Value);
        }

        private void cbSecureSignCmdLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterSecureSignCmdLevel(_transmitter, (int)cbSecureSignCmdLevel.SelectedValue);
        }

        private void cbOutLevelControl_CheckedChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterOutLevelControl(_transmitter, cbOutLevelControl.Checked);
        }

        private void udAlarmSecureSignLevel_ValueChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterAlarmSecureSignLevel(_transmitter, (double)udTransmAlarmSecureSignLevel.Value);
        }

        private void cbSignalNoiseBlockingTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Receiver == null) return;
            // Unboxed as byte, which matches the key type required by cbSignalNoiseBlockingTime's
            // list.
            byte value = (byte)cbSignalNoiseBlockingTime.SelectedValue;
            _viewModel.ChangeSignalNoiseBlockingTime(_Receiver, value);
        }

        private void udFaultSecureSignalLevel_ValueChanged(object sender, EventArgs e)
        {
            if (_transmitter == null) return;
            _viewModel.ChangeTransmitterFaultSecureSignalLevel(_transmitter, (double)udTransmFaultSecureSignalLevel.Value);
        }

        private void udTransmDelayForAllCommands_ValueChanged(object sender, EventArgs e)
        {

        }

        private void udReciverDelayForAllCommands_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Like the transmitter grid, this suppresses the grid's default error dialog, for example
        /// when a reassignment cell holds a key that is missing from its list.
        /// </summary>
        private void dtGrdViewReciverSignals_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        #endregion
        #region Disposing

        /// <summary>
        /// The designer sets the tab control to owner-draw, so the tab headers are painted only by
        /// this call.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            Common.Common.DrawTabItem(sender, e, tabControl);
        }

        /// <summary>
        /// The designer's component container is disposed only on an explicit dispose; the base
        /// class then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
