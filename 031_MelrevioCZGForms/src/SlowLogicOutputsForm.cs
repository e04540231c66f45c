/*
 * Shows the slow logic outputs from CZGConfig.SlowLogicOutputs in a grid and lets the user add
 * bool, dp or float outputs, remove them, move them up or down, and paste addresses or
 * descriptions. Each edit goes through the view model and is followed by UpdateView. UpdateView
 * rebuilds the grid's data source, restores any remembered selection, and sets colours and
 * read-only flags for each row. The code assumes that a grid row index equals the matching item's
 * Index. OnInitalizing must create the view model before any add, remove or move action runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.Common;
using DataGridViewCheckBoxNoCacheColumn = Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn;

namespace Melrevio.CZGForms
{
    public class SlowLogicOutputsForm : CzgDocumentView2
    {
        private SlowLogicOutputsViewModel viewModel;
        /// <summary>
        /// The list is read from CZGConfig on every access and never cached in this form.
        /// </summary>
        private CzgSlowLogicOutputItemList _Outputs => CZGConfig.SlowLogicOutputs;

        /// <summary>
        /// Holds the items selected before a move so UpdateView can select them again. Null or
        /// empty means there is nothing to restore.
        /// </summary>
        private List<CzgSlowLogicOutputItem> selectedItems;

        private IContainer components = null;
        private ToolStrip toolStrip1;
        private CustomDataGrid dgvOutputs;
        private ToolStripButton btnRemove;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private ToolStripComboBox tscbAddingPosition;
        private ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actAddBool;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private Crad.Windows.Forms.Actions.Action actUp;
        private Crad.Windows.Forms.Actions.Action actDown;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private ToolStripDropDownButton btnAddOutput;
        private ToolStripMenuItem AddBool;
        private Crad.Windows.Forms.Actions.Action actAddDP;
        private Crad.Windows.Forms.Actions.Action actAddFloat;
        private ToolStripMenuItem AddDP;
        private ToolStripMenuItem AddFloat;
        private Crad.Windows.Forms.Actions.Action actPaste;
        private DataGridViewTextBoxColumn clmnType;
        private DataGridViewTextBoxColumn clmnNumber;
        private DataGridViewTextBoxColumn clmnAddress;
        private DataGridViewCheckBoxNoCacheColumn clmnSendToFP;
        private DataGridViewTextBoxColumn clmnDesc;

        public SlowLogicOutputsForm()
        {
            InitializeComponent();
            // The names bind to LogicOutputViewModel properties. With AutoGenerateColumns off,
            // only these five columns appear.
            clmnNumber.DataPropertyName = "Num";
            clmnType.DataPropertyName = "Type";
            clmnAddress.DataPropertyName = "Address";
            clmnDesc.DataPropertyName = "Description";
            clmnSendToFP.DataPropertyName = "SendToFP";
            dgvOutputs.AutoGenerateColumns = false;
            // Double buffering reduces flicker when UpdateView replaces the data source and
            // restyles every row.
            SetControlDoubleBuffered.SetDoubleBufferedValue(dgvOutputs, true);
            InitUI();
        }

        private void InitUI()
        {
            // AddOutputs treats index 0 as the append mode and passes -1 for it.
            tscbAddingPosition.SelectedIndex = 0; // в конец
        }

        protected override void OnInitalizing()
        {
            // The old wrappers are detached before a new view model is built, so the grid never
            // shows rows bound to the previous one.
            dgvOutputs.DataSource = null;
            viewModel = new SlowLogicOutputsViewModel(this);
        }

        protected override void OnUninitalizing()
        {
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            UpdateView();
        }

        /// <summary>
        /// Each selected row index is matched to the output whose Index equals it. For example,
        /// selected rows 2 and 5 yield the items with Index 2 and 5, in the order SelectedRows
        /// gives them.
        /// </summary>
        private List<CzgSlowLogicOutputItem> GetSelectedItems()
            => dgvOutputs
                .SelectedRows
                .OfType<DataGridViewRow>()
                .Select(x => x.Index)
                .SelectMany(x => _Outputs.Where(i => i.Index == x))
                .Where(x => x != null)
                .ToList();

        public void UpdateView()
        {
            // The list is copied and every item is wrapped in a new LogicOutputViewModel. The grid
            // gets entirely new rows and drops its selection, which is why the selection is
            // restored below.
            dgvOutputs.DataSource = _Outputs
                .ToList()
                .Select(x => new LogicOutputViewModel(viewModel, x))
                .ToList();

            // With no outputs there are no rows, and the cell indexing below would fail.
            if (!_Outputs.Any())
                return;
            if (selectedItems?.Count > 0)
            {
                // Index is read again after the move. An item moved up from Index 3 is now at 2,
                // so row 2 becomes current and selected.
                dgvOutputs.CurrentCell = dgvOutputs[0, selectedItems.First().Index];
                foreach (var itemWithSelection in selectedItems)
                    dgvOutputs.Rows[itemWithSelection.Index].Selected = true;
            }

            foreach (var o in _Outputs)
            {
                // Service outputs are CadetBlue whatever their type. Other outputs are coloured by
                // SignalType through the dictionary, and a type missing from it throws
                // KeyNotFoundException.
                dgvOutputs[clmnType.Index, o.Index].Style.BackColor = o.IsService
                    ? Color.CadetBlue
                    : new Dictionary<LogicSignalType, Color>
                    {
                        { LogicSignalType.@bool, Color.Aqua },
                        { LogicSignalType.dp, Color.Bisque },
                        { LogicSignalType.@float, Color.Azure }
                    }[o.SignalType];
                // Only bool outputs may change SendToFP. The background shows this, and the next
                // line enforces it.
                dgvOutputs[clmnSendToFP.Index, o.Index].Style.BackColor = o.SignalType == LogicSignalType.@bool
                    ? Features.ReadWriteCellBackColor
                    : Features.ReadOnlyCellBackColor;
                dgvOutputs[clmnSendToFP.Index, o.Index].ReadOnly = o.SignalType != LogicSignalType.@bool;
                // Service outputs keep a fixed address and description.
                dgvOutputs[clmnDesc.Index, o.Index].ReadOnly = dgvOutputs[clmnAddress.Index, o.Index].ReadOnly = o.IsService;
                dgvOutputs[clmnAddress.Index, o.Index].Style.BackColor
                    = dgvOutputs[clmnDesc.Index, o.Index].Style.BackColor
                    = o.IsService
                        ? Features.ReadOnlyCellBackColor
                        : Features.ReadWriteCellBackColor;
                // The column is read-only from the designer; this only gives it the read-only
                // colour.
                dgvOutputs[clmnNumber.Index, o.Index].Style.BackColor = Features.ReadOnlyCellBackColor;
            }
        }

        private void actAdd_Execute(object sender, EventArgs e)
        {
            AddOutputs(LogicSignalType.@bool);
        }

        /// <summary>
        /// Name appends an x to the count, so a value of 5 displays as "5x".
        /// </summary>
        private class AddingCountItem
        {
            public int Value { get; }
            public string Name => $"{Value}x";

            public override string ToString()
            {
                return Name;
            }

            public AddingCountItem(int val)
            {
                Value = val;
            }
        }

        /// <summary>
        /// Asks for a count from 1 to 1000, and a cancel leaves the list unchanged. Position index
        /// 0 sends -1. Otherwise the current row index is used, or RowCount when there is no
        /// current row. For example, with row 4 current the outputs go in at position 4.
        /// </summary>
        private void AddOutputs(LogicSignalType sType)
        {
            if (InputNumberDialog.Show(
                    Resources.SignalsNumber, Resources.SignalsNumber, 1, 1000, out var count) != DialogResult.OK)
                return;
            viewModel.AddOutputs(sType, (int)count, tscbAddingPosition.SelectedIndex == 0 ? -1 : dgvOutputs.CurrentRow?.Index ?? dgvOutputs.RowCount);
            UpdateView();
        }

        private void actRemove_Execute(object sender, EventArgs e)
        {
            // This is a lazy query. It is evaluated by Any and then by ToArray.
            IEnumerable<int> rows = dgvOutputs.SelectedRows.OfType<DataGridViewRow>().Select(x => x.Index);
            if (!rows.Any())
                return;
            // Removed items must not be reselected, because their Index could point past the last
            // row after UpdateView.
            selectedItems = null;
            viewModel.Remove(rows.ToArray());
            UpdateView();
        }

        private void actRemove_Update(object sender, EventArgs e)
        {
            IEnumerable<LogicOutputViewModel> rows =
                dgvOutputs.SelectedRows.OfType<DataGridViewRow>().Select(x => x.DataBoundItem as LogicOutputViewModel).ToList();
            // Remove is enabled only when at least one row is selected and none of the selected
            // rows is a service output.
            actRemove.Enabled = rows.Any() && rows.All(x => !x.IsService);
        }

        private void actUp_Update(object sender, EventArgs e)
        {
            // The -1 asks the list whether every selected item can move one place up. actDown
            // passes +1 for down.
            actUp.Enabled = _Outputs.GetMovingEnabled(GetSelectedItems().ToArray(), -1);
        }

        private void actDown_Update(object sender, EventArgs e)
        {
            actDown.Enabled = _Outputs.GetMovingEnabled(GetSelectedItems().ToArray(), +1);
        }

        private void actUp_Execute(object sender, EventArgs e)
        {
            int[] rows = dgvOutputs.SelectedRows.OfType<DataGridViewRow>().Select(r => r.Index).ToArray();
            if (!rows.Any())
                return;
            // The item objects are remembered rather than row numbers, so UpdateView can select
            // them at their new positions.
            selectedItems = GetSelectedItems();
            viewModel.MoveUp(rows);
            UpdateView();
        }

        private void actDown_Execute(object sender, EventArgs e)
        {
            int[] rows = dgvOutputs.SelectedRows.OfType<DataGridViewRow>().Select(r => r.Index).ToArray();
            if (!rows.Any())
                return;
            selectedItems = GetSelectedItems();
            viewModel.MoveDown(rows);
            UpdateView();
        }

        private void actAddDP_Execute(object sender, EventArgs e)
        {
            AddOutputs(LogicSignalType.dp);
        }

        private void actAddFloat_Execute(object sender, EventArgs e)
        {
            AddOutputs(LogicSignalType.@float);
        }

        private void actPaste_Execute(object sender, EventArgs e)
        {
            // Without a current cell, column 0 is assumed.
            int columnIndex = dgvOutputs.CurrentCell?.ColumnIndex ?? 0;
            List<int> cols = dgvOutputs.SelectedCells.OfType<DataGridViewCell>().Select(cell => cell.ColumnIndex).Distinct()
                .OrderBy(cell => cell).ToList();
            // If the selected cells span several columns, the leftmost one wins. For example,
            // cells in columns 2 and 4 give column 2, the Address column. Columns other than
            // Address and Description do nothing.
            columnIndex = cols.Count > 1 ? cols[0] : columnIndex;
            if (columnIndex == clmnAddress.Index)
            {
                // The insertion runs through ExecuteCommand under a resource caption.
                ExecuteCommand(Resources.ImosView2_actPasteAddresses_Execute_Вставка_адресов).
                    Action((() =>
                        ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dgvOutputs, null, columnIndex)));
            }
            else if (columnIndex == clmnDesc.Index)
            {
                // The description paste uses the same inserter, with three extra flags given.
                ExecuteCommand(Resources.ImosView2_actPasteNames_Execute_Вставка_наименований).
                    Action((() =>
                        ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dgvOutputs, null, columnIndex, false, true, true)));
            }

        }

        /// <summary>
        /// components owns the action list, so it is disposed before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolbar items get their enabled state from the actions bound to them through
        /// actionList.SetAction, which the Update handlers above set. The grid columns are ordered
        /// Type, Number, Address, SendToFP, Description.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle sendToFPCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SlowLogicOutputsForm));
            this.toolStrip1 = new ToolStrip();
            this.btnAddOutput = new ToolStripDropDownButton();
            this.AddBool = new ToolStripMenuItem();
            this.AddDP = new ToolStripMenuItem();
            this.AddFloat = new ToolStripMenuItem();
            this.btnRemove = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripButton4 = new ToolStripButton();
            this.tscbAddingPosition = new ToolStripComboBox();
            this.dgvOutputs = new CustomDataGrid();
            this.clmnType = new DataGridViewTextBoxColumn();
            this.clmnNumber = new DataGridViewTextBoxColumn();
            this.clmnAddress = new DataGridViewTextBoxColumn();
            this.clmnSendToFP = new DataGridViewCheckBoxNoCacheColumn();
            this.clmnDesc = new DataGridViewTextBoxColumn();
            this.actionList = new ActionList(this.components);
            this.actAddBool = new Crad.Windows.Forms.Actions.Action();
            this.actAddDP = new Crad.Windows.Forms.Actions.Action();
            this.actAddFloat = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.actUp = new Crad.Windows.Forms.Actions.Action();
            this.actDown = new Crad.Windows.Forms.Actions.Action();
            this.actPaste = new Crad.Windows.Forms.Actions.Action();
            this.toolStrip1.SuspendLayout();
            ((ISupportInitialize)(this.dgvOutputs)).BeginInit();
            ((ISupportInitialize)(this.actionList)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnAddOutput,
                this.btnRemove,
                this.toolStripSeparator1,
                this.toolStripButton3,
                this.toolStripButton4,
                this.tscbAddingPosition});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnAddOutput
            // 
            this.btnAddOutput.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnAddOutput.DropDownItems.AddRange(new ToolStripItem[] {
                this.AddBool,
                this.AddDP,
                this.AddFloat});
            this.btnAddOutput.Image = Resources.AddPlus;
            resources.ApplyResources(this.btnAddOutput, "btnAddOutput");
            this.btnAddOutput.Name = "btnAddOutput";
            // 
            // AddBool
            // 
            this.actionList.SetAction(this.AddBool, this.actAddBool);
            this.AddBool.Image = Resources.AddPlus;
            resources.ApplyResources(this.AddBool, "AddBool");
            this.AddBool.Name = "AddBool";
            // 
            // AddDP
            // 
            this.actionList.SetAction(this.AddDP, this.actAddDP);
            this.AddDP.Image = Resources.AddPlus;
            resources.ApplyResources(this.AddDP, "AddDP");
            this.AddDP.Name = "AddDP";
            // 
            // AddFloat
            // 
            this.actionList.SetAction(this.AddFloat, this.actAddFloat);
            this.AddFloat.Image = Resources.AddPlus;
            resources.ApplyResources(this.AddFloat, "AddFloat");
            this.AddFloat.Name = "AddFloat";
            // 
            // btnRemove
            // 
            this.actionList.SetAction(this.btnRemove, this.actRemove);
            this.btnRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRemove.Image = Resources.Delete;
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButton3
            // 
            this.actionList.SetAction(this.toolStripButton3, this.actUp);
            this.toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.actionList.SetAction(this.toolStripButton4, this.actDown);
            this.toolStripButton4.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // tscbAddingPosition
            // 
            this.tscbAddingPosition.BackColor = SystemColors.Window;
            this.tscbAddingPosition.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tscbAddingPosition.DropDownWidth = 160;
            resources.ApplyResources(this.tscbAddingPosition, "tscbAddingPosition");
            this.tscbAddingPosition.Items.AddRange(new object[] {
                resources.GetString("tscbAddingPosition.Items"),
                resources.GetString("tscbAddingPosition.Items1")});
            this.tscbAddingPosition.Name = "tscbAddingPosition";
            // 
            // dgvOutputs
            // 
            this.dgvOutputs.AllowUserToAddRows = false;
            this.dgvOutputs.AllowUserToDeleteRows = false;
            this.dgvOutputs.AllowUserToResizeRows = false;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvOutputs.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvOutputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOutputs.Columns.AddRange(new DataGridViewColumn[] {
                this.clmnType,
                this.clmnNumber,
                this.clmnAddress,
                this.clmnSendToFP,
                this.clmnDesc});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvOutputs.DefaultCellStyle = defaultCellStyle;
            resources.ApplyResources(this.dgvOutputs, "dgvOutputs");
            this.dgvOutputs.Name = "dgvOutputs";
            rowHeaderCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderCellStyle.BackColor = SystemColors.Control;
            rowHeaderCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            rowHeaderCellStyle.ForeColor = SystemColors.WindowText;
            rowHeaderCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvOutputs.RowHeadersDefaultCellStyle = rowHeaderCellStyle;
            // 
            // clmnType
            // 
            resources.ApplyResources(this.clmnType, "clmnType");
            this.clmnType.Name = "clmnType";
            this.clmnType.ReadOnly = true;
            this.clmnType.Resizable = DataGridViewTriState.True;
            this.clmnType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnNumber
            // 
            resources.ApplyResources(this.clmnNumber, "clmnNumber");
            this.clmnNumber.Name = "clmnNumber";
            this.clmnNumber.ReadOnly = true;
            this.clmnNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnAddress
            // 
            resources.ApplyResources(this.clmnAddress, "clmnAddress");
            this.clmnAddress.Name = "clmnAddress";
            this.clmnAddress.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnSendToFP
            // 
            sendToFPCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.clmnSendToFP.DefaultCellStyle = sendToFPCellStyle;
            resources.ApplyResources(this.clmnSendToFP, "clmnSendToFP");
            this.clmnSendToFP.Name = "clmnSendToFP";
            this.clmnSendToFP.Resizable = DataGridViewTriState.True;
            this.clmnSendToFP.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // clmnDesc
            // 
            resources.ApplyResources(this.clmnDesc, "clmnDesc");
            this.clmnDesc.Name = "clmnDesc";
            this.clmnDesc.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // actionList
            // 
            this.actionList.Actions.Add(this.actAddBool);
            this.actionList.Actions.Add(this.actRemove);
            this.actionList.Actions.Add(this.actUp);
            this.actionList.Actions.Add(this.actDown);
            this.actionList.Actions.Add(this.actAddDP);
            this.actionList.Actions.Add(this.actAddFloat);
            this.actionList.Actions.Add(this.actPaste);
            this.actionList.ContainerControl = this;
            // 
            // actAddBool
            // 
            resources.ApplyResources(this.actAddBool, "actAddBool");
            this.actAddBool.Execute += new EventHandler(this.actAdd_Execute);
            // 
            // actAddDP
            // 
            resources.ApplyResources(this.actAddDP, "actAddDP");
            this.actAddDP.Execute += new EventHandler(this.actAddDP_Execute);
            // 
            // actAddFloat
            // 
            resources.ApplyResources(this.actAddFloat, "actAddFloat");
            this.actAddFloat.Execute += new EventHandler(this.actAddFloat_Execute);
            // 
            // actRemove
            // 
            this.actRemove.Image = Resources.Delete1;
            this.actRemove.Execute += new EventHandler(this.actRemove_Execute);
            this.actRemove.Update += new EventHandler(this.actRemove_Update);
            // 
            // actUp
            // 
            this.actUp.Image = Resources.Up_Strelka;
            this.actUp.Execute += new EventHandler(this.actUp_Execute);
            this.actUp.Update += new EventHandler(this.actUp_Update);
            // 
            // actDown
            // 
            this.actDown.Image = Resources.Down_Strelka;
            this.actDown.Execute += new EventHandler(this.actDown_Execute);
            this.actDown.Update += new EventHandler(this.actDown_Update);
            // 
            // actPaste
            // 
            resources.ApplyResources(this.actPaste, "actPaste");
            this.actPaste.Execute += new EventHandler(this.actPaste_Execute);
            // 
            // SlowLogicOutputsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dgvOutputs);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SlowLogicOutputsForm";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((ISupportInitialize)(this.dgvOutputs)).EndInit();
            ((ISupportInitialize)(this.actionList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
