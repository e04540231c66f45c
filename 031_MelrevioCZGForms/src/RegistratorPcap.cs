/*
 * Shows the six packet-capture recorder settings in a two-column grid and writes user edits back
 * to CZGConfig.Soft.RegistratorPcapSettings. The constructor builds the rows and cell types,
 * OnInitalizing swaps in a combo box whose choices come from the configured limits, and
 * OnUpdatingView copies the stored settings into the cells. An edit is first range-checked in
 * CellValidating against the CZGConfig.LZGConfig.LimitsList limits and, if rejected, discarded
 * with a message box. A committed edit reaches CellEndEdit, which sends it to the matching Change
 * method. That method applies it through ExecuteCommand and then refreshes every cell from the
 * stored settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms;
using Melrevio.ARMLib;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms
{
    public class RegistratorPcap : CzgDocumentView2
    {
        /// <summary>
        /// Pairs of an integer code parsed from the Pcap_Recorder_1 limit values and the name shown
        /// for it. Filled in OnInitalizing and used as the network-interface combo box's data
        /// source.
        /// </summary>
        private List<KeyValuePair<int, string>> _networkInterfaceValues;
        /// <summary>
        /// Keyed by row index, matching the RegistratorPcapParameterRowIndex constants. The
        /// constructor looks up keys 0 to RowsCount-1, so a new row needs a title entry here or the
        /// lookup throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, string> m_RegistratorPcapParametersTitles = new Dictionary<int, string>
        {
            { 0, Resources.RegistratorPcap_Enabled },
            { 1, Resources.RegistratorPcap_Network_Interface },
            { 2, Resources.RegistratorPcap_Pre_emergency_Recording_Time },
            { 3, Resources.RegistratorPcap_Post_emergency_Recording_Time },
            { 4, Resources.RegistratorPcap_Max_Files_Count },
            { 5, Resources.RegistratorPcap_Max_File_Size },
        };
        /// <summary>
        /// Cap on files count times file size, used when the Pcap_Recorder_6 limit is null. Both
        /// ChangeRegistratorPcapMaxFilesCount and ChangeRegistratorPcapMaxFileSize apply it, and so
        /// does CellValidating.
        /// </summary>
        private const int DefaultMaxTotalSizeFilesMb = 1000;
        /// <summary>
        /// Must match the number of entries in the titles dictionary and the highest row index plus
        /// one.
        /// </summary>
        private const int RegistratorPcapParametersRowsCount = 6;
        private const int RegistratorPcapParameterRowIndex_EnabledRegPcap = 0;
        private const int RegistratorPcapParameterRowIndex_NetworkInterface = 1;
        private const int RegistratorPcapParameterRowIndex_MaxTimeBeforeCrash = 2;
        private const int RegistratorPcapParameterRowIndex_MaxTimeAfterCrash = 3;
        private const int RegistratorPcapParameterRowIndex_MaxFilesCount = 4;
        private const int RegistratorPcapParameterRowIndex_MaxFileSize = 5;
        private const int RegistratorPcapColumnIndex_Title = 0;
        private const int RegistratorPcapColumnIndex_Value = 1;

        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        private DataGridView dtGrdVwRegistratorPcap;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private TextBox textBox1;
        private ContextMenuStrip contextMenuStrip1;
        private IContainer components = null;

        public RegistratorPcap()
        {
            InitializeComponent();
            // The grid disallows adding and deleting rows, so these six rows stay fixed for the
            // control's lifetime.
            dtGrdVwRegistratorPcap.RowCount = RegistratorPcapParametersRowsCount;

            // Задание наименований
            for (int row = 0; row < RegistratorPcapParametersRowsCount; row++)
            {
                // Fills the read-only first column with the localized titles, row by row.
                dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Title, row].Value =
                    m_RegistratorPcapParametersTitles[row];
            }

            // Задание типов ячеек
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_EnabledRegPcap]
                .Dispose();
            // The default text cell in the "enabled" row is disposed and replaced, so that row
            // shows a centred check box holding a bool.
            var checkBoxCell = new DataGridViewCheckBoxCellNoCache();
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_EnabledRegPcap] = checkBoxCell;
            checkBoxCell.ValueType = typeof(bool);
            checkBoxCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // An int ValueType makes the grid parse typed text into an int. The (int) casts in
            // CellEndEdit and CellValidating rely on this. The network-interface cell is later
            // replaced by a combo box in OnInitalizing.
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_NetworkInterface].ValueType = typeof(int);
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxTimeBeforeCrash].ValueType = typeof(int);
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxTimeAfterCrash].ValueType = typeof(int);
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxFilesCount].ValueType = typeof(int);
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxFileSize].ValueType = typeof(int);
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            // Для сетевого интерфейса используется комбобокс
            LzgLimitEnumWithValue networkInterfaceValues = CZGConfig.LZGConfig.LimitsList.Pcap_Recorder_1;
            // Each limit value string is parsed with the invariant culture, so a value that is not
            // an integer throws here during initialization. For example, a value "2" named "eth1"
            // becomes the pair (2, "eth1").
            _networkInterfaceValues = networkInterfaceValues.Values.ToList()
                                                            .Select(
                                                                x =>
                                                                new KeyValuePair<int, string>(
                                                                    int.Parse(
                                                                        x.Value,
                                                                        System.Globalization.CultureInfo.InvariantCulture),
                                                                    x.Name))
                                                            .ToList();

            var comboBoxCell = new DataGridViewComboBoxCell();
            comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            // DisplayMember shows the name, and ValueMember makes the cell's Value the integer
            // key. That key is what CellEndEdit casts to int and compares with NetworkInterface.
            comboBoxCell.DisplayMember = "Value";
            comboBoxCell.ValueMember = "Key";
            // The data source is a copy of the list, so later changes to _networkInterfaceValues
            // don't reach the combo box.
            comboBoxCell.DataSource = _networkInterfaceValues.ToList();
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_NetworkInterface] = comboBoxCell;
        }


        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            // Refreshes the grid from the current settings whenever the base view asks for an
            // update.
            UpdateRegistratorPcapParametersView();
        }

        /// <summary>
        /// Copies all six stored settings into the value column. Every Change method calls this
        /// afterwards, so the grid always ends up showing what is actually stored, including after
        /// a rejected value is replaced.
        /// </summary>
        private void UpdateRegistratorPcapParametersView()
        {
            CzgRegistratorPcapSettings registratorPcapSettings = CZGConfig.Soft.RegistratorPcapSettings;

            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_EnabledRegPcap].Value = registratorPcapSettings.EnabledRegPcap;
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_NetworkInterface].Value = registratorPcapSettings.NetworkInterface;
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxTimeBeforeCrash].Value = registratorPcapSettings.MaxTimeBeforeCrash;
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxTimeAfterCrash].Value = registratorPcapSettings.MaxTimeAfterCrash;
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxFilesCount].Value = registratorPcapSettings.MaxFilesCount;
            dtGrdVwRegistratorPcap[RegistratorPcapColumnIndex_Value, RegistratorPcapParameterRowIndex_MaxFileSize].Value = registratorPcapSettings.MaxFileSize;
        }

        private void ChangeRegistratorPcapEnabledRegPcap(bool newValue)
        {
            CzgRegistratorPcapSettings registratorPcapSettings = CZGConfig.Soft.RegistratorPcapSettings;
            // An unchanged value returns early, so no command is issued. This also covers a
            // cancelled edit, which leaves the old value in the cell.
            if (registratorPcapSettings.EnabledRegPcap == newValue)
                return;

            // Uses the fluent ExecuteCommand form titled with the "enabled" resource string. The
            // other Change methods build a CzgCommand and pass it in instead.
            ExecuteCommand(Resources.RegistratorPcap_Enabled)
                .WithArguments(registratorPcapSettings, newValue)
                .Action((paramOscillographySettings, value) => { registratorPcapSettings.EnabledRegPcap = value; });

            UpdateRegistratorPcapParametersView();
        }

        private void ChangeRegistratorPcapNetworkInterface(int newValue)
        {
            CzgRegistratorPcapSettings registratorPcapSettings = CZGConfig.Soft.RegistratorPcapSettings;
            // For the combo box the value is the selected key. Only keys from the Pcap_Recorder_1
            // list can be picked, so no range check follows.
            if (newValue == registratorPcapSettings.NetworkInterface)
                return;

            var command = new CzgCommand(Resources.RegistratorPcap_Network_Interface)
            {
                Action = () => { registratorPcapSettings.NetworkInterface = newValue; }
            };

            ExecuteCommand(command);
            UpdateRegistratorPcapParametersView();
        }

        private void ChangeRegistratorPcapMaxTimeBeforeCrash(int newValue)
        {
            CzgRegistratorPcapSettings registratorPcapSettings = CZGConfig.Soft.RegistratorPcapSettings;
            if (newValue == registratorPcapSettings.MaxTimeBeforeCrash)
                return;

            LzgLimitRange limitValuesPcapRecorder = CZGConfig.LZGConfig.LimitsList.Pcap_Recorder_2;
            // A value above the Pcap_Recorder_2 maximum is replaced by the stored value, so the
            // command writes back the existing setting. The lower bound is left to CellValidating.
            if (newValue > limitValuesPcapRecorder.Max)
                newValue = registratorPcapSettings.MaxTimeBeforeCrash;

            var command = new CzgCommand(Resources.OscillographyView2_ChangeOscillographyTimeBeforCrash_Change_time_before_accident)
            {
                Action = () => { registratorPcapSettings.MaxTimeBeforeCrash = newValue; }
            };

            ExecuteCommand(command);
            UpdateRegistratorPcapParametersView();
        }

        private void ChangeRegistratorPcapMaxTimeAfterCrash(int newValue)
        {
            CzgRegistratorPcapSettings registratorPcapSettings = CZGConfig.Soft.RegistratorPcapSettings;
            if (newValue == registratorPcapSettings.MaxTimeAfterCrash)
                return;

            LzgLimitRange limitValuesPcapRecorder = CZGConfig.LZGConfig.LimitsList.Pcap_Recorder_3;
            // Same pattern as the time-before setting, but checked against the Pcap_Recorder_3
            // maximum.
            if (newValue > limitValuesPcapRecorder.Max)
                newValue = registratorPcapSettings.MaxTimeAfterCrash;

            var command = new CzgCommand(Resources.OscillographyView2_ChangeOscillographyTimeAfterCrash_Changing_time_after_accident)
            {
                Action = () => { registratorPcapSettings.MaxTimeAfterCrash = newValue; }
            };

            ExecuteCommand(command);
            UpdateRegistratorPcapParametersView();
        }

        private void ChangeRegistratorPcapMaxFilesCount(int newValue)
        {
            CzgRegistratorPcapSettings registratorPcapSettings = CZGConfig.Soft.RegistratorPcapSettings;
            if (newValue == registratorPcapSettings.MaxFilesCount)
                return;

            LzgLimitsList limits = CZGConfig.LZGConfig.LimitsList;
            // Rejects the new count if count times the stored file size exceeds the total cap, or
            // if the count exceeds the Pcap_Recorder_4 maximum. For example, with file size 100
            // and no Pcap_Recorder_6, a count of 20 gives 2000, which is over 1000, so the stored
            // count is kept.
            if (newValue * registratorPcapSettings.MaxFileSize > (limits.Pcap_Recorder_6 != null ? limits.Pcap_Recorder_6.Max : DefaultMaxTotalSizeFilesMb) ||
                newValue > limits.Pcap_Recorder_4.Max)
                newValue = registratorPcapSettings.MaxFilesCount;

            var command = new CzgCommand(Resources.RegistratorPcap_Max_Files_Count)
            {
                Action = () => { registratorPcapSettings.MaxFilesCount = newValue; }
            };

            ExecuteCommand(command);
            UpdateRegistratorPcapParametersView();
        }

        private void ChangeRegistratorPcapMaxFileSize(int newValue)
        {
            CzgRegistratorPcapSettings registratorPcapSettings = CZGConfig.Soft.RegistratorPcapSettings;
            if (newValue == registratorPcapSettings.MaxFileSize)
                return;

            LzgLimitsList limits = CZGConfig.LZGConfig.LimitsList;
            // The mirror of the files-count check: the new size times the stored count must not
            // exceed the total cap, and the size must not exceed the Pcap_Recorder_5 maximum. For
            // example, with a count of 5 and a cap of 1000, a size of 250 gives 1250 and is
            // replaced by the stored size.
            if (newValue * registratorPcapSettings.MaxFilesCount > (limits.Pcap_Recorder_6 != null ? limits.Pcap_Recorder_6.Max : DefaultMaxTotalSizeFilesMb) ||
                newValue > limits.Pcap_Recorder_5.Max)
                newValue = registratorPcapSettings.MaxFileSize;

            var command = new CzgCommand(Resources.RegistratorPcap_Max_File_Size)
            {
                Action = () => { registratorPcapSettings.MaxFileSize = newValue; }
            };

            ExecuteCommand(command);
            UpdateRegistratorPcapParametersView();
        }

        private void dtGrdVwRegistratorPcap_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the value column is editable. The title column is read-only.
            if (e.ColumnIndex != RegistratorPcapColumnIndex_Value)
                return;

            var view = (DataGridView) sender;
            // Dispatches on the row index constants. The casts assume the cell holds a bool or
            // int, which is guaranteed by the cell types set in the constructor and OnInitalizing.
            // An empty cell would make the cast throw.
            switch (e.RowIndex)
            {
                case RegistratorPcapParameterRowIndex_EnabledRegPcap:
                    ChangeRegistratorPcapEnabledRegPcap((bool) view[e.ColumnIndex, e.RowIndex].Value);
                    break;
                case RegistratorPcapParameterRowIndex_NetworkInterface:
                    ChangeRegistratorPcapNetworkInterface((int) view[e.ColumnIndex, e.RowIndex].Value);
                    break;
                case RegistratorPcapParameterRowIndex_MaxTimeBeforeCrash:
                    ChangeRegistratorPcapMaxTimeBeforeCrash((int) view[e.ColumnIndex, e.RowIndex].Value);
                    break;
                case RegistratorPcapParameterRowIndex_MaxTimeAfterCrash:
                    ChangeRegistratorPcapMaxTimeAfterCrash((int) view[e.ColumnIndex, e.RowIndex].Value);
                    break;
                case RegistratorPcapParameterRowIndex_MaxFilesCount:
                    ChangeRegistratorPcapMaxFilesCount((int) view[e.ColumnIndex, e.RowIndex].Value);
                    break;
                case RegistratorPcapParameterRowIndex_MaxFileSize:
                    ChangeRegistratorPcapMaxFileSize((int) view[e.ColumnIndex, e.RowIndex].Value);
                    break;
            }
        }

        private void dtGrdVwRegistratorPcap_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Runs before an edit is committed and checks e.FormattedValue, the text typed so far.
            // The cell's current Value still holds the old value at this point.
            if (e.ColumnIndex == RegistratorPcapColumnIndex_Value)
            {
                string errorText = string.Empty;
                var view = (DataGridView) sender;
                var limits = CZGConfig.LZGConfig.LimitsList;
                // Files count and file size are checked together because they share the total-size
                // cap.
                if (e.RowIndex == RegistratorPcapParameterRowIndex_MaxFileSize ||
                    e.RowIndex == RegistratorPcapParameterRowIndex_MaxFilesCount)
                {
                    int newValue;
                    // Either text that is not an integer, or a files count below the
                    // Pcap_Recorder_4 minimum, produces the range message.
                    if (!int.TryParse(e.FormattedValue.ToString(), out newValue) ||
                        newValue < limits.Pcap_Recorder_4.Min && e.RowIndex == RegistratorPcapParameterRowIndex_MaxFilesCount  )
                    {
                        errorText = string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ValueMustBeInRange,
                            limits.Pcap_Recorder_4.Min,
                            limits.Pcap_Recorder_4.Max);
                    }
                    else if (newValue < limits.Pcap_Recorder_5.Min && e.RowIndex == RegistratorPcapParameterRowIndex_MaxFileSize)
                    {
                        errorText = string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ValueMustBeInRange,
                            limits.Pcap_Recorder_5.Min,
                            limits.Pcap_Recorder_5.Max);
                    }
                    else
                    {
                        // Reads the other row's committed value from the grid, not from settings.
                        // The new value is multiplied by it to check the total cap.
                        int fileSize = (int) view[e.ColumnIndex, RegistratorPcapParameterRowIndex_MaxFileSize].Value;
                        int maxFileCount = (int) view[e.ColumnIndex, RegistratorPcapParameterRowIndex_MaxFilesCount].Value;
                        // Falls back to DefaultMaxTotalSizeFilesMb when Pcap_Recorder_6 is absent.
                        double totalSize = limits.Pcap_Recorder_6 != null ? limits.Pcap_Recorder_6.Max : DefaultMaxTotalSizeFilesMb;
                        // The product check comes before the per-value maximum checks. For
                        // example, with file size 100 in the grid, entering 15 files gives 1500,
                        // which is over a cap of 1000, so the total-size message is shown rather
                        // than a range message.
                        if ((e.RowIndex == RegistratorPcapParameterRowIndex_MaxFilesCount && 
                            fileSize * newValue > totalSize) ||
                            (e.RowIndex == RegistratorPcapParameterRowIndex_MaxFileSize && 
                            maxFileCount * newValue > totalSize))
                        {
                            errorText = Resources.RegistratorPcap_dtGrdVwRegistratorPcap_CellValidating_;
                        }
                        else if (newValue > limits.Pcap_Recorder_5.Max && e.RowIndex == RegistratorPcapParameterRowIndex_MaxFileSize)
                        {
                            errorText = string.Format(
                                System.Globalization.CultureInfo.CurrentCulture,
                                Resources.ValueMustBeInRange,
                                limits.Pcap_Recorder_5.Min,
                                limits.Pcap_Recorder_5.Max);
                        }
                        else if (newValue > limits.Pcap_Recorder_4.Max && e.RowIndex == RegistratorPcapParameterRowIndex_MaxFilesCount)
                        {
                            errorText = string.Format(
                                System.Globalization.CultureInfo.CurrentCulture,
                                Resources.ValueMustBeInRange,
                                limits.Pcap_Recorder_4.Min,
                                limits.Pcap_Recorder_4.Max);
                        }
                    }
                }
                else if (e.RowIndex == RegistratorPcapParameterRowIndex_MaxTimeBeforeCrash)
                {
                    int newValue;
                    // Time before is checked against the Pcap_Recorder_2 minimum and maximum.
                    // Unparsable text fails here too.
                    if (!int.TryParse(e.FormattedValue.ToString(), out newValue) ||
                        newValue < limits.Pcap_Recorder_2.Min || newValue > limits.Pcap_Recorder_2.Max)
                    {
                        errorText = string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ValueMustBeInRange,
                            limits.Pcap_Recorder_2.Min,
                            limits.Pcap_Recorder_2.Max);
                    }
                }
                else if (e.RowIndex == RegistratorPcapParameterRowIndex_MaxTimeAfterCrash)
                {
                    int newValue;
                    // Time after is checked the same way against the Pcap_Recorder_3 range.
                    if (!int.TryParse(e.FormattedValue.ToString(), out newValue) ||
                        newValue < limits.Pcap_Recorder_3.Min || newValue > limits.Pcap_Recorder_3.Max)
                    {
                        errorText = string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ValueMustBeInRange,
                            limits.Pcap_Recorder_3.Min,
                            limits.Pcap_Recorder_3.Max);
                    }
                }
                // The network-interface and "enabled" rows never set errorText, so their edits
                // always pass.
                if (!string.IsNullOrEmpty(errorText))
                {
                    // CancelEdit restores the cell's previous value, and the validating event is
                    // not cancelled. When CellEndEdit then runs, the Change method sees the stored
                    // value and returns early, so the rejected input is never applied.
                    dtGrdVwRegistratorPcap.CancelEdit();
                    ArmMessageBox.Show(errorText, Resources.RegistratorPcap_dtGrdVwRegistratorPcapParameters_CellValidating_Editing_recorder_parameters_pcap, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the context menu strip, before the base
            // class disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. It adds the two grid columns (read-only frozen titles and
        /// editable values), turns off adding, deleting and resizing rows, and subscribes
        /// CellEndEdit and CellValidating, which drive all editing in this view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistratorPcap));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.dtGrdVwRegistratorPcap = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwRegistratorPcap)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // dtGrdVwRegistratorPcap
            // 
            this.dtGrdVwRegistratorPcap.AllowUserToAddRows = false;
            this.dtGrdVwRegistratorPcap.AllowUserToDeleteRows = false;
            this.dtGrdVwRegistratorPcap.AllowUserToResizeRows = false;
            this.dtGrdVwRegistratorPcap.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwRegistratorPcap.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdVwRegistratorPcap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwRegistratorPcap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwRegistratorPcap.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dtGrdVwRegistratorPcap, "dtGrdVwRegistratorPcap");
            this.dtGrdVwRegistratorPcap.Name = "dtGrdVwRegistratorPcap";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwRegistratorPcap.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dtGrdVwRegistratorPcap.RowHeadersVisible = false;
            this.dtGrdVwRegistratorPcap.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwRegistratorPcap_CellEndEdit);
            this.dtGrdVwRegistratorPcap.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwRegistratorPcap_CellValidating);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // RegistratorPcap
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtGrdVwRegistratorPcap);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "RegistratorPcap";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwRegistratorPcap)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
