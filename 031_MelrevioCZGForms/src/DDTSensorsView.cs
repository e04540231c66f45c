/*
 * Edits the settings of serial sensor-line protocols found in the loaded configuration: a list on
 * the left picks one protocol, and a grid plus a timeout box on the right show and edit that
 * protocol's sensors. The selected protocol is held in CurrentProtocol, and
 * UpdateCurrentDDTSensorClient rebuilds the grid and timeout text from it after each selection
 * change and each command. Each edit is validated against numeric limits read from the
 * configuration at initialization. Accepted edits are then applied through ExecuteCommand with a
 * resource-string description. Add, delete and group actions are enabled or disabled by their
 * Update handlers based on the current sensor count and the grid selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;
using Action = Crad.Windows.Forms.Actions.Action;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Класс представления конфигурации линий датчиков ДДТ
    /// </summary>
    public class DDTSensorsView : CzgDocumentView2
    {
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private DataGridView dataGridViewParameters;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private TextBox textBoxTimeOut;
        private ActionList actionList1;
        private Action actionAddSensor;
        private Action actionDeleteSensor;
        private SplitContainer splitContainer1;
        private ListBox listBoxDDTSensors;
        private DataGridViewTextBoxColumn clmnIndex;
        private DataGridViewTextBoxColumn clmnNetworkAddress;
        private DataGridViewCheckBoxNoCacheColumn clmnPollingResolution;
        private DataGridViewTextBoxColumn clmnDecrease;
        private Action actionGroupSettings;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem groupToolStripMenuItem;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These are fallback limits. OnInitalizing overwrites the sensor-count, timeout and
        /// decrease pairs when the configuration supplies them, but the network-address range
        /// 1..255 is never overridden.
        /// </summary>
        private int _minAddress = 1;
        private int _maxAddress = 255;
        private int _minDecrease = 10;
        private int _maxDecrease = 150;
        private int _maxSensorCount = 255;
        private int _minSensorCount = 1;
        private int _maxTimeOut = 160;
        private int _minTimeOut = 10;

        /// <summary>
        /// The protocol chosen in the list box. While it is null, the grid has no rows and the
        /// timeout box is empty.
        /// </summary>
        private CzgDDTSensorProtocol CurrentProtocol { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public DDTSensorsView()
        {
            InitializeComponent();
            // Turns on double buffering for the grid to reduce redraw flicker.
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dataGridViewParameters, true);
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            // Making these columns int-typed is what lets CellEndEdit cast cell values straight to
            // int.
            clmnIndex.ValueType = clmnNetworkAddress.ValueType = clmnDecrease.ValueType = typeof(int);

            // Each configured limit replaces both its min and max together, and only when the
            // limit object exists. The values are narrowed to int by casts.
            var sensorCountLimit = CZGConfig.LZGConfig.LimitsList.DDTSensorsCountLimit;
            if (sensorCountLimit != null)
            {
                _maxSensorCount = (int)sensorCountLimit.Max;
                _minSensorCount = (int)sensorCountLimit.Min;
            }
            var timeoutLimit = CZGConfig.LZGConfig.LimitsList.DDTSensorsTimeOutLimit;
            if (timeoutLimit != null)
            {
                _maxTimeOut = (int)timeoutLimit.Max;
                _minTimeOut = (int)timeoutLimit.Min;
            }
            var decreaseLimit = CZGConfig.LZGConfig.LimitsList.DDTSensorsDecreaseLimit;
            if (decreaseLimit != null)
            {
                _maxDecrease = (int)decreaseLimit.Max;
                _minDecrease = (int)decreaseLimit.Min;
            }
            // Clears the selection so that OnUpdatingView falls back to the first list item.
            CurrentProtocol = null;
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            listBoxDDTSensors.Items.Clear();
            // Refills the list from every CzgDDTSensorProtocol among the serial protocols. The
            // previous protocol stays selected if it is still in the list; otherwise the first
            // item is selected.
            listBoxDDTSensors.Items.AddRange(CZGConfig.SerialProtocols.OfType<CzgDDTSensorProtocol>().Cast<object>().ToArray());
            if (CurrentProtocol != null && listBoxDDTSensors.Items.Contains(CurrentProtocol))
                listBoxDDTSensors.SelectedItem = CurrentProtocol;
            else if (listBoxDDTSensors.Items.Count > 0) listBoxDDTSensors.SelectedIndex = 0;

            // Refreshes the grid and timeout box for whatever CurrentProtocol is after the
            // selection step.
            UpdateCurrentDDTSensorClient();
        }

        private void UpdateCurrentDDTSensorClient()
        {
            if (CurrentProtocol == null)
            {
                dataGridViewParameters.RowCount = 0;
                textBoxTimeOut.Text = string.Empty;
                return;
            }
            textBoxTimeOut.Text = CurrentProtocol.TimeOut.ToString();

            // Rows are addressed by sensor.Index, so each sensor's Index must be a valid row
            // position below the list count. The first column shows Index + 1; for example, the
            // sensor with Index 0 appears as 1.
            dataGridViewParameters.RowCount = CurrentProtocol.CzgDDTSensorList.Count;
            foreach (var sensor in CurrentProtocol.CzgDDTSensorList)
            {
                var dataGridViewRow = dataGridViewParameters.Rows[sensor.Index];
                dataGridViewRow.Cells[clmnIndex.Index].Value = sensor.Index + 1;
                dataGridViewRow.Cells[clmnNetworkAddress.Index].Value = sensor.SensorNetworkAddress;
                dataGridViewRow.Cells[clmnPollingResolution.Index].Value = sensor.PollingResolution;
                dataGridViewRow.Cells[clmnDecrease.Index].Value = sensor.Decrease;
            }
        }

        #region UIcommands
        private void actionAddSensor_Update(object sender, EventArgs e)
        {
            var action = (Action)sender;
            // Adding is allowed only while the sensor count is below _maxSensorCount. With the
            // default of 255, the action greys out at 255 sensors.
            action.Enabled = CurrentProtocol != null && CurrentProtocol.CzgDDTSensorList.Count < _maxSensorCount;
        }

        private void actionAddSensor_Execute(object sender, EventArgs e)
        {
            ExecuteCommand(Resources.DDTSensorsView_action_Adding_a_sensor, () => CurrentProtocol.AddSensor());
            UpdateCurrentDDTSensorClient();
        }

        private void actionDeleteSensor_Update(object sender, EventArgs e)
        {
            var action = (Action)sender;
            // Counts distinct rows touched by the selected cells, so several cells in one row
            // count once. With 5 sensors, a minimum of 1 and 3 rows selected, 5 − 3 = 2 ≥ 1
            // enables deletion; selecting all 5 rows leaves 0 and disables it.
            var selectedRowsCount = dataGridViewParameters.SelectedCells.Cast<DataGridViewCell>().Select(x => x.RowIndex).Distinct().Count();
            action.Enabled = selectedRowsCount > 0 && CurrentProtocol != null && CurrentProtocol.CzgDDTSensorList.Count - selectedRowsCount >= _minSensorCount;
        }

        private void actionDeleteSensor_Execute(object sender, EventArgs e)
        {
            // Captures the sensor objects, not the row indices, before removing anything, so
            // removals cannot shift which sensors are targeted. Distinct drops duplicates from
            // several cells in one row.
            var removingSensors = dataGridViewParameters.SelectedCells.Cast<DataGridViewCell>().Select(cell => CurrentProtocol.CzgDDTSensorList[cell.RowIndex]).Distinct().ToList();
            if (!removingSensors.Any()) return;
            // The singular or plural description is chosen by how many sensors are being removed.
            ExecuteCommand(removingSensors.Count == 1 ? Resources.DDTSensorsView_action_Removing_a_sensor : Resources.DDTSensorsView_action_Removing_sensors,
                           delegate
                               {
                                   foreach (var sensor in removingSensors)
                                   {
                                       CurrentProtocol.CzgDDTSensorList.RemoveSensor(sensor);
                                   }
                               });

            // Clears the grid selection before the grid is rebuilt with fewer rows.
            dataGridViewParameters.ClearSelection();
            UpdateCurrentDDTSensorClient();
        }
        #endregion

        #region DataGrid events
        private CzgDDTSensor GetSensor(int colIndex, int rowIndex)
        {
            // Returns null for header cells (negative indices), for rows beyond the sensor list,
            // or when no protocol is selected. Callers treat null as "nothing to do".
            return CurrentProtocol != null && rowIndex >= 0 && colIndex >= 0 && rowIndex < CurrentProtocol.CzgDDTSensorList.Count
                       ? CurrentProtocol.CzgDDTSensorList[rowIndex] : null;
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var sensor = GetSensor(e.ColumnIndex, e.RowIndex);
            if (sensor == null) return;
            // Cells whose parameter reports IsChanged are highlighted. Address and decrease cells
            // use the changed fore colour, and the polling checkbox uses the changed back colour.
            if (e.ColumnIndex == clmnNetworkAddress.Index && sensor.SensorNetworkAddress_Param.IsChanged)
                e.CellStyle.ForeColor = Features.ChangedCellForeColor;
            if (e.ColumnIndex == clmnPollingResolution.Index && sensor.PollingResolution_Param.IsChanged)
                e.CellStyle.BackColor = Features.ChangedCellBackColor;
            if (e.ColumnIndex == clmnDecrease.Index && sensor.Decrease_Param.IsChanged)
                e.CellStyle.ForeColor = Features.ChangedCellForeColor;
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!(CurrentProtocol != null && e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < CurrentProtocol.CzgDDTSensorList.Count))
                return;

            int address;
            if (e.ColumnIndex == clmnNetworkAddress.Index)
            {
                if (int.TryParse(e.FormattedValue.ToString(), out address))
                {
                    // Rejects addresses outside _minAddress.._maxAddress. e.Cancel keeps the cell
                    // in edit mode.
                    if (address < _minAddress || address > _maxAddress)
                    {
                        Melrevio.Common.Common.ShowError(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.ValueMustBeInRange, _minAddress, _maxAddress));
                        e.Cancel = true;
                        return;
                    }
                    // Rejects an address already used by a different sensor, matching sensor.Index
                    // against the edited row. For example, typing row 0's address into row 2 is
                    // refused.
                    if (CurrentProtocol.CzgDDTSensorList.Any(x => x.Index != e.RowIndex && x.SensorNetworkAddress == address))
                    {
                        Melrevio.Common.Common.ShowError(Resources.DDTSensorsView_CellValidating_The_address_is_already_in_use);
                        e.Cancel = true;
                        return;
                    }
                }
                else Melrevio.Common.Common.ShowError(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.ValueMustBeInRange, _minAddress, _maxAddress));
            }
            // This rejects a value that is unparsed, below the minimum, or above the maximum. With
            // the defaults 10..150, "5" fails the minimum test and "200" fails the maximum test.
            if (e.ColumnIndex == clmnDecrease.Index && (!(int.TryParse(e.FormattedValue.ToString(), out address) && address >= _minDecrease) || address > _maxDecrease))
            {
                Melrevio.Common.Common.ShowError(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.ValueMustBeInRange, _minDecrease, _maxDecrease));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Обработка окончания редактирования ячейки таблицы конфигурации линий датчиков ДДТ
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var sensor = GetSensor(e.ColumnIndex, e.RowIndex);
            if (sensor == null) return;
            if (e.ColumnIndex == clmnNetworkAddress.Index)
            {
                // The cast relies on the int ValueType and on CellParsing having already stored an
                // int. If the value is unchanged, no command is issued.
                var address = (int)dataGridViewParameters[e.ColumnIndex, e.RowIndex].Value;
                if (sensor.SensorNetworkAddress == address)
                    return;

                ExecuteCommand(Resources.DDTSensorsView_Changing_the_sensor_address,
                               () => sensor.SensorNetworkAddress = address);
            }
            else if (e.ColumnIndex == clmnDecrease.Index)
            {
                var decrease = (int)dataGridViewParameters[e.ColumnIndex, e.RowIndex].Value;
                if (sensor.Decrease == decrease)
                    return;

                ExecuteCommand(Resources.DDTSensorsView_Change_decrease_2,
                               () => sensor.Decrease = decrease);
            }
            else if (e.ColumnIndex == clmnPollingResolution.Index)
            {
                // The polling column holds bools, so it is cast to bool. As with the other
                // columns, a command runs only when the value actually differs.
                var pollingResolution = (bool)dataGridViewParameters[e.ColumnIndex, e.RowIndex].Value;
                if (sensor.PollingResolution == pollingResolution)
                    return;

                ExecuteCommand(Resources.DDTSensorsView_Change_polling_resolution,
                               () => sensor.PollingResolution = pollingResolution);
            }
        }

        private void listBoxDDTSensors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The `as` cast yields null when nothing is selected, which clears the grid.
            CurrentProtocol = listBoxDDTSensors.SelectedItem as CzgDDTSensorProtocol;
            UpdateCurrentDDTSensorClient();
        }

        private void textBoxTimeOut_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int address;
            // Uses the same range test as the decrease column. With the defaults 10..160, "9" and
            // "161" are both rejected, and cancelling keeps focus in the text box.
            if (!(int.TryParse(textBoxTimeOut.Text, out address) && address >= _minTimeOut) || address > _maxTimeOut)
            {
                Melrevio.Common.Common.ShowError(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.ValueMustBeInRange, _minTimeOut, _maxTimeOut));
                e.Cancel = true;
            }
        }

        private void dataGridViewParameters_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (!(CurrentProtocol != null && e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < CurrentProtocol.CzgDDTSensorList.Count))
                return;
            int result;
            var sensor = CurrentProtocol.CzgDDTSensorList[e.RowIndex];
            if (e.ColumnIndex == clmnNetworkAddress.Index)
            {
                // Text that is not an integer falls back to the sensor's current value, so the
                // cell never receives a non-int. ParsingApplied stops the grid's own conversion
                // from running afterwards.
                e.Value = int.TryParse(e.Value.ToString(), out result) ? result : sensor.SensorNetworkAddress;
            }
            else if (e.ColumnIndex == clmnDecrease.Index)
            {
                e.Value = int.TryParse(e.Value.ToString(), out result) ? result : sensor.Decrease;
            }
            e.ParsingApplied = true;
        }
        #endregion

        private void textBoxTimeOut_Validated(object sender, EventArgs e)
        {
            int timeOut;
            // Runs only after Validating has passed. It repeats the range check and issues a
            // command only when a protocol is selected and the timeout actually changes.
            if (CurrentProtocol != null && int.TryParse(textBoxTimeOut.Text, out timeOut) && timeOut >= _minTimeOut && timeOut <= _maxTimeOut && CurrentProtocol.TimeOut != timeOut)
            {
                ExecuteCommand(Resources.DDTSensorsView_Changing_the_response_timeout_from_sensors,
                               () => { CurrentProtocol.TimeOut = timeOut; });
            }
        }

        private void actionGroupSettings_Execute(object sender, EventArgs e)
        {
            // Group settings require whole rows to be selected, unlike deletion, which works from
            // any selected cells.
            if (dataGridViewParameters.SelectedRows.Count == 0 || IsUpdating) return;

            using (var groupSetupDialog = new GroupSetup())
            {
                // Offers two choices keyed by column index: polling resolution, defaulting to
                // true, and decrease, defaulting to 20 within the decrease limits. ReturnIndex
                // identifies which one the user set.
                groupSetupDialog.SetupItems.Add(new SetupItemType<bool>(clmnPollingResolution.HeaderText, clmnPollingResolution.Index, true));
                groupSetupDialog.SetupItems.Add(new SetupItemTypeInt(clmnDecrease.HeaderText, clmnDecrease.Index, 20, _minDecrease, _maxDecrease));

                // The selected sensors are captured before the dialog opens. A command runs only
                // if at least one of them differs from the returned value.
                var sensors = dataGridViewParameters.SelectedRows.Cast<DataGridViewRow>().Select(x => CurrentProtocol.CzgDDTSensorList[x.Index]).ToList();
                if (groupSetupDialog.ShowDialog(this) != DialogResult.OK) return;
                if (groupSetupDialog.ReturnIndex == clmnDecrease.Index && sensors.Any(x => x.Decrease != (int)groupSetupDialog.ReturnValue))
                    ExecuteCommand(Resources.DDTSensorsView_Change_decrease_2, () => sensors.Each(x => x.Decrease = (int)groupSetupDialog.ReturnValue));
                else if (groupSetupDialog.ReturnIndex == clmnPollingResolution.Index && sensors.Any(x => x.PollingResolution != (bool)groupSetupDialog.ReturnValue))
                    ExecuteCommand(Resources.DDTSensorsView_Change_polling_resolution, () => sensors.Each(x => x.PollingResolution = (bool)groupSetupDialog.ReturnValue));
            }
            // Rebuilds the grid even when the dialog was cancelled or nothing changed.
            UpdateCurrentDDTSensorClient();
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Suppresses the context menu when no full row is selected, matching the
            // group-settings requirement.
            if (dataGridViewParameters.SelectedRows.Count == 0)
                e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the protocol list sits in the fixed left panel, and the grid, timeout
        /// row and toolbar sit in the right panel. It also subscribes the grid, text box and list
        /// events. ActionList binds the toolbar buttons and menu item to the actions, so the
        /// actions' Update handlers drive whether those controls are enabled.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DDTSensorsView));
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new DataGridViewCellStyle();
            splitContainer1 = new SplitContainer();
            listBoxDDTSensors = new ListBox();
            dataGridViewParameters = new DataGridView();
            clmnIndex = new DataGridViewTextBoxColumn();
            clmnNetworkAddress = new DataGridViewTextBoxColumn();
            clmnPollingResolution = new DataGridViewCheckBoxNoCacheColumn();
            clmnDecrease = new DataGridViewTextBoxColumn();
            contextMenuStrip1 = new ContextMenuStrip(components);
            groupToolStripMenuItem = new ToolStripMenuItem();
            tableLayoutPanel1 = new TableLayoutPanel();
            label1 = new Label();
            textBoxTimeOut = new TextBox();
            toolStrip1 = new ToolStrip();
            toolStripButton1 = new ToolStripButton();
            toolStripButton2 = new ToolStripButton();
            actionList1 = new ActionList(components);
            actionGroupSettings = new Action();
            actionAddSensor = new Action();
            actionDeleteSensor = new Action();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewParameters)).BeginInit();
            contextMenuStrip1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(actionList1)).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(splitContainer1.Panel1, "splitContainer1.Panel1");
            splitContainer1.Panel1.Controls.Add(listBoxDDTSensors);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(splitContainer1.Panel2, "splitContainer1.Panel2");
            splitContainer1.Panel2.Controls.Add(dataGridViewParameters);
            splitContainer1.Panel2.Controls.Add(tableLayoutPanel1);
            splitContainer1.Panel2.Controls.Add(toolStrip1);
            // 
            // listBoxDDTSensors
            // 
            resources.ApplyResources(listBoxDDTSensors, "listBoxDDTSensors");
            listBoxDDTSensors.FormattingEnabled = true;
            listBoxDDTSensors.Name = "listBoxDDTSensors";
            listBoxDDTSensors.SelectedIndexChanged += listBoxDDTSensors_SelectedIndexChanged;
            // 
            // dataGridViewParameters
            // 
            resources.ApplyResources(dataGridViewParameters, "dataGridViewParameters");
            dataGridViewParameters.AllowUserToAddRows = false;
            dataGridViewParameters.AllowUserToDeleteRows = false;
            dataGridViewParameters.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dataGridViewParameters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewParameters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewParameters.Columns.AddRange(new DataGridViewColumn[] {
                clmnIndex,
                clmnNetworkAddress,
                clmnPollingResolution,
                clmnDecrease});
            dataGridViewParameters.ContextMenuStrip = contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            dataGridViewParameters.DefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewParameters.Name = "dataGridViewParameters";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            dataGridViewParameters.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewParameters.CellEndEdit += dataGridView1_CellEndEdit;
            dataGridViewParameters.CellFormatting += dataGridView1_CellFormatting;
            dataGridViewParameters.CellParsing += dataGridViewParameters_CellParsing;
            dataGridViewParameters.CellValidating += dataGridView1_CellValidating;
            // 
            // clmnIndex
            // 
            clmnIndex.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(clmnIndex, "clmnIndex");
            clmnIndex.Name = "clmnIndex";
            clmnIndex.ReadOnly = true;
            clmnIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnNetworkAddress
            // 
            resources.ApplyResources(clmnNetworkAddress, "clmnNetworkAddress");
            clmnNetworkAddress.Name = "clmnNetworkAddress";
            clmnNetworkAddress.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnPollingResolution
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clmnPollingResolution.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(clmnPollingResolution, "clmnPollingResolution");
            clmnPollingResolution.Name = "clmnPollingResolution";
            // 
            // clmnDecrease
            // 
            resources.ApplyResources(clmnDecrease, "clmnDecrease");
            clmnDecrease.Name = "clmnDecrease";
            clmnDecrease.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                groupToolStripMenuItem});
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            // 
            // groupToolStripMenuItem
            // 
            resources.ApplyResources(groupToolStripMenuItem, "groupToolStripMenuItem");
            actionList1.SetAction(groupToolStripMenuItem, actionGroupSettings);
            groupToolStripMenuItem.Name = "groupToolStripMenuItem";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(textBoxTimeOut, 1, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // textBoxTimeOut
            // 
            resources.ApplyResources(textBoxTimeOut, "textBoxTimeOut");
            textBoxTimeOut.Name = "textBoxTimeOut";
            textBoxTimeOut.Validating += textBoxTimeOut_Validating;
            textBoxTimeOut.Validated += textBoxTimeOut_Validated;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                toolStripButton1,
                toolStripButton2});
            toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(toolStripButton1, "toolStripButton1");
            actionList1.SetAction(toolStripButton1, actionAddSensor);
            toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(toolStripButton2, "toolStripButton2");
            actionList1.SetAction(toolStripButton2, actionDeleteSensor);
            toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton2.Name = "toolStripButton2";
            // 
            // actionList1
            // 
            actionList1.Actions.Add(actionAddSensor);
            actionList1.Actions.Add(actionDeleteSensor);
            actionList1.Actions.Add(actionGroupSettings);
            actionList1.ContainerControl = this;
            // 
            // actionGroupSettings
            // 
            resources.ApplyResources(actionGroupSettings, "actionGroupSettings");
            actionGroupSettings.Execute += actionGroupSettings_Execute;
            // 
            // actionAddSensor
            // 
            actionAddSensor.Image = ((System.Drawing.Image)(resources.GetObject("actionAddSensor.Image")));
            resources.ApplyResources(actionAddSensor, "actionAddSensor");
            actionAddSensor.Execute += actionAddSensor_Execute;
            actionAddSensor.Update += actionAddSensor_Update;
            // 
            // actionDeleteSensor
            // 
            actionDeleteSensor.Image = ((System.Drawing.Image)(resources.GetObject("actionDeleteSensor.Image")));
            resources.ApplyResources(actionDeleteSensor, "actionDeleteSensor");
            actionDeleteSensor.Execute += actionDeleteSensor_Execute;
            actionDeleteSensor.Update += actionDeleteSensor_Update;
            // 
            // DDTSensorsView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(splitContainer1);
            Name = "DDTSensorsView";
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dataGridViewParameters)).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(actionList1)).EndInit();
            ResumeLayout(false);
        }
    }
}
