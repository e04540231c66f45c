/*
 * Shows a virtual key's outputs in a two-column grid (number, editable name) and lets the user add
 * or remove outputs. Each output is wrapped in a VKeyOutputVM bound to the grid. Add and remove
 * changes go through CommandManager as one CzgCommand each, then the grid is rebuilt and
 * UpdateViewDelegate tells the owner to refresh. CommandManager and UpdateViewDelegate should be
 * set before VirtualKey, because assigning VirtualKey rebuilds the view models at once with
 * whatever values they hold.
 */
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CzgServices.TransactionService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls.OcsControls
{
    public class OcsVirtualKeyCtrl : UserControl
    {

        #region Properties

        public VirtualKeyOcsItem VirtualKey
        {
            get { return _virtualKey; }
            set
            {
                _virtualKey = value;
                UpdateView();
            }
        }

        private List<VKeyOutputVM> _dataSource;

        /// <summary>
        /// Set-only: it locks or unlocks the toolbar and the name column together, while the number
        /// column stays read-only.
        /// </summary>
        public bool EnableToEdit
        {
            set
            {
                tsButtons.Enabled = value;
                clmnName.ReadOnly = !value;
            }
        }

        public UpdateDelegate UpdateViewDelegate { get; set; }

        public CzgCommandManager CommandManager { get; set; }

        public VirtualKeyOcsItem _virtualKey;

        #endregion

        private ToolStrip tsButtons;
        private DataGridView dgvOutputs;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private ActionList actionList;
        private DataGridViewTextBoxColumn clmnNum;
        private DataGridViewTextBoxColumn clmnName;
        private System.ComponentModel.IContainer components = null;

        public OcsVirtualKeyCtrl()
        {
            InitializeComponent();
            Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dgvOutputs, true);
            // With auto-generation off, only the two designer columns appear, bound to the Num and
            // Name properties of VKeyOutputVM.
            dgvOutputs.AutoGenerateColumns = false;
            clmnNum.DataPropertyName = "Num";
            clmnName.DataPropertyName = "Name";
        }


        /// <summary>
        /// Reads _virtualKey.Outputs, so it needs a non-null VirtualKey. Rebinding resets the grid,
        /// so the current row is remembered first and then restored only if it still exists. For
        /// example, with row 3 current and 3 rows left after a removal, 3 &lt; 3 fails and nothing
        /// is restored.
        /// </summary>
        public void UpdateView(List<int> selectedIndexes = null)
        {
            var firstIndex = dgvOutputs.CurrentCell?.RowIndex ?? -1;
            _dataSource = _virtualKey.Outputs.Select(x => new VKeyOutputVM(x, CommandManager, UpdateViewDelegate)).ToList();
            dgvOutputs.DataSource = new BindingSource { DataSource = _dataSource };
            if (selectedIndexes != null)
            {
                dgvOutputs.Rows.OfType<DataGridViewRow>().ToList().ForEach(r => r.Selected = false);
                selectedIndexes.ForEach(x => dgvOutputs.Rows[x].Selected = true);
            }
            else if (firstIndex > -1 && firstIndex < dgvOutputs.RowCount)
                dgvOutputs.CurrentCell = dgvOutputs.Rows[firstIndex].Cells[0];
        }

        private void actAdd_Execute(object sender, System.EventArgs e)
        {
            CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
            {
                _virtualKey.AddOutput();
            }));
            // Selection is read before UpdateView because rebinding clears it, and the same row
            // indexes are then selected again.
            var selectedIndexes = dgvOutputs.SelectedRows.OfType<DataGridViewRow>().Select(r => r.Index).OrderByDescending(x => x).ToList();
            UpdateView(selectedIndexes);
            UpdateViewDelegate?.Invoke();
        }

        private void actRemove_Update(object sender, System.EventArgs e)
        {
            // Enabled only when at least one row is selected and at least one output would remain:
            // with 3 outputs and all 3 selected, it stays disabled.
            actRemove.Enabled = _virtualKey != null && dgvOutputs.SelectedRows.Count < _virtualKey.OutputsCnt && dgvOutputs.SelectedRows.Count > 0;
        }

        private void actRemove_Execute(object sender, System.EventArgs e)
        {
            // Descending order matters: with rows 1 and 3 selected, 3 is removed first, so index 1
            // still points at the same output.
            var selectedIndexes = dgvOutputs.SelectedRows.OfType<DataGridViewRow>().Select(r => r.Index).OrderByDescending(x => x).ToList();
            CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
            {
                selectedIndexes.ForEach(x => _virtualKey.RemoveOutput(x));
            }));
            UpdateView();
            UpdateViewDelegate?.Invoke();
        }


        /// <summary>
        /// Rejects an empty or whitespace-only name, or one equal to another row's name, using an
        /// exact case-sensitive match without trimming. Both cases show the uniqueness error.
        /// </summary>
        private void dgvOutputs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == clmnName.Index)
            {
                List<string> strings = dgvOutputs.Rows.OfType<DataGridViewRow>().Select(r => r.Cells[clmnName.Index].Value as string).ToList();
                string value = e.FormattedValue as string ?? string.Empty;
                bool cancel = value.Trim() == string.Empty;
                for (var i = 0; i < strings.Count && !cancel; i++)
                {
                    if (i == e.RowIndex)
                        continue;
                    if (value == strings[i])
                        cancel = true;
                }

                if (cancel)
                {
                    Common.Common.ShowError(Resources.NameMustBeUnique);
                    e.Cancel = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OcsVirtualKeyCtrl));
            this.tsButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.dgvOutputs = new System.Windows.Forms.DataGridView();
            this.clmnNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actAdd = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.tsButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.SuspendLayout();
            // 
            // tsButtons
            // 
            this.tsButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            resources.ApplyResources(this.tsButtons, "tsButtons");
            this.tsButtons.Name = "tsButtons";
            // 
            // toolStripButton1
            // 
            this.actionList.SetAction(this.toolStripButton1, this.actAdd);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = Resources.AddPlus;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.actionList.SetAction(this.toolStripButton2, this.actRemove);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = Resources.Delete;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // dgvOutputs
            // 
            this.dgvOutputs.AllowUserToAddRows = false;
            this.dgvOutputs.AllowUserToDeleteRows = false;
            this.dgvOutputs.AllowUserToResizeRows = false;
            this.dgvOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNum,
            this.clmnName});
            resources.ApplyResources(this.dgvOutputs, "dgvOutputs");
            this.dgvOutputs.Name = "dgvOutputs";
            this.dgvOutputs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvOutputs_CellValidating);
            // 
            // clmnNum
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.clmnNum.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.clmnNum, "clmnNum");
            this.clmnNum.Name = "clmnNum";
            this.clmnNum.ReadOnly = true;
            // 
            // clmnName
            // 
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.MaxInputLength = 30;
            this.clmnName.Name = "clmnName";
            // 
            // actAdd
            // 
            this.actAdd.Image = Resources.AddPlus;
            this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
            // 
            // actRemove
            // 
            this.actRemove.Image = Resources.Delete;
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            this.actRemove.Update += new System.EventHandler(this.actRemove_Update);
            // 
            // actionList
            // 
            this.actionList.Actions.Add(this.actAdd);
            this.actionList.Actions.Add(this.actRemove);
            // 
            // OcsVirtualKeyCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvOutputs);
            this.Controls.Add(this.tsButtons);
            this.Name = "OcsVirtualKeyCtrl";
            this.tsButtons.ResumeLayout(false);
            this.tsButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public class VKeyOutputVM
        {
            private CzgStringItem _output;
            private CzgCommandManager _commandManager;

            public UpdateDelegate UpdateDelegate { get; set; }

            public VKeyOutputVM(CzgStringItem _output, CzgCommandManager _commandManager, UpdateDelegate updDel = null)
            {
                this._output = _output;
                this._commandManager = _commandManager;
                UpdateDelegate = updDel;
            }

            /// <summary>
            /// Shifts the zero-based item index to a one-based number for display.
            /// </summary>
            public int Num => _output.Index + 1;
            public string Name
            {
                get { return _output.Name; }
                // Writes straight to the item rather than through _commandManager, then raises the
                // change notice on the owning settings.
                set
                {
                    _output.Name = value;
                    _output?.Owner?.Owner?.OperationalControlSettings.OnParametersChanged();
                }
            }
        }

        /// <summary>
        /// Callback with no arguments that the owner supplies to refresh its own view after outputs
        /// change.
        /// </summary>
        public delegate void UpdateDelegate();


    }
}
