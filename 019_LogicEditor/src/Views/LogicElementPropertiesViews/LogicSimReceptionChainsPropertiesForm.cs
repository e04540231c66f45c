/*
 * Edits a reception chain element: its name and, per tab, one group of blocks, each block holding
 * parallel lists of bit names and labels. Assigning ReceptionChain fills each tab's list box from
 * the matching group, and selecting a block fills that tab's grid with its bits. Grid edits write
 * straight back into the selected block, and the toolbar buttons add or remove blocks in the
 * current group and refresh. OK then copies the name, resizes the element's outputs to the total
 * bit count and rewrites every output from the flattened bits and labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public class LogicSimReceptionChainsPropertiesForm : BaseElementLabelsPropertiesForm
    {
        #region Конструктор формы свойств схемо объекта синхронного сбора

        /// <summary>
        /// InitializeComponent must run before UpdateOperationsEnabled because that method touches
        /// textBoxName. Grids and list boxes are registered hardware first, then soft, so position
        /// i in each list matches tab i and group i of the chain.
        /// </summary>
        public LogicSimReceptionChainsPropertiesForm()
            : base(3, -1)
        {
            InitializeComponent();
            UpdateOperationsEnabled();
            dataGrids.AddRange(new DataGridView[] { dataGridViewHard, dataGridViewSoft });
            listBoxes.AddRange(new ListBox[] { listBoxHard, listBoxSoft });
        }

        #endregion

        /// <summary>
        /// Only the name box is locked; the grids and toolbar buttons stay editable in either mode.
        /// </summary>
        private void UpdateOperationsEnabled()
        {
            var readOnly = this.ReadOnly || Commons.AppFormMode == FormRightsMode.User;
            textBoxName.ReadOnly = readOnly;
        }

        ReceptionChain _receptionChain;

        /// <summary>
        /// A null value is stored but skips the refresh and leaves logicalElement unchanged; a
        /// non-null one refreshes the view before being handed to the base form.
        /// </summary>
        public ReceptionChain ReceptionChain
        {
            get
            {
                return _receptionChain;
            }
            set
            {
                _receptionChain = value;
                if (_receptionChain != null)
                {
                    this.UpdateView();
                    logicalElement = value;
                }
            }
        }

        bool m_ReadOnly = false;
        /// <summary>
        /// The setter reapplies the lock at once, so it can be changed while the form is open.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                m_ReadOnly = value;
                this.UpdateOperationsEnabled();
            }
        }

        List<DataGridView> dataGrids = new List<DataGridView>();
        List<ListBox> listBoxes = new List<ListBox>();
        /// <summary>
        /// Blocks added or removed during this session; the toolbar handlers append to them.
        /// </summary>
        List<BlockInDigitalInputGroup> _added = new List<BlockInDigitalInputGroup>();
        List<BlockInDigitalInputGroup> _removed = new List<BlockInDigitalInputGroup>();
        // Информационный массив по названиям блоков
        string[] _blockNames = new string[] {Resources.LogicSimReceptionChainsPropertiesFormHardwareBlockName,
                                             Resources.LogicSimReceptionChainsPropertiesFormDigitalBlockNames};
        // Обновление представления
        void UpdateView()
        {
            // Clears and refills every tab's list box, and also empties its grid, so a block must
            // be reselected to show its bits. A block with no labels gets one per bit index, taken
            // in order from the existing outputs through outputIndex, which runs across all
            // groups; e.g. with 3 outputs and a first label-less block of 16 bits, labels 0–2 come
            // from the outputs and the other 13 are empty. Blocks that already have labels consume
            // no outputs.
            if (_receptionChain != null)
            {
                int tabPageIdx = 0;
                int outputIndex = 0;
                textBoxName.Text = _receptionChain.Name;
                // Каждый таб содержит информацию о группе сигналов
                foreach (var gr in _receptionChain.RecChainStruct.Groups)
                {
                    listBoxes[tabPageIdx].Items.Clear();
                    dataGrids[tabPageIdx].Rows.Clear();
                    foreach (var bl in gr.Blocks)
                    {
                        listBoxes[tabPageIdx].Items.Add(bl);
                        if (bl.Labels.Count == 0)
                            0.UpTo(bl.Bits.Count - 1).Each(num =>
                            {
                                var labels = bl.Labels;
                                labels.Add(_receptionChain.Outputs.Count > outputIndex
                                               ? _receptionChain.Outputs[outputIndex++].Label
                                               : string.Empty);
                            });
                    }
                    tabPageIdx++;
                }
            }
        }

        // Приведение выходов элемента в соответствие с битами блоков
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (_receptionChain != null)
            {
                _receptionChain.Name = textBoxName.Text;
                var groups = _receptionChain.RecChainStruct.Groups;
                // Difference between bits and outputs; e.g. two 16-bit blocks and 20 outputs give
                // 12, so 12 blank outputs are appended, while 40 outputs give -8, so the last 8
                // are removed.
                int diff = groups.SelectMany(gr => gr.Blocks).Sum(b => b.Bits.Count) - _receptionChain.Outputs.Count;
                while (diff > 0)
                {
                    _receptionChain.AddOutput("", -1, "", -1);
                    diff--;
                }
                while (diff < 0)
                {
                    _receptionChain.RemoveOutput(_receptionChain.Outputs.Last());
                    diff++;
                }
                // Bits and labels are flattened in group, then block order, so output num pairs
                // with the num-th bit and label overall; each block's label list is expected to be
                // as long as its bit list.
                var bits = groups.SelectMany(gr => gr.Blocks).SelectMany(b => b.Bits).ToList();
                var labels = groups.SelectMany(gr => gr.Blocks).SelectMany(b => b.Labels).ToList();
                0.UpTo(bits.Count - 1).Each(num =>
                    _receptionChain.Outputs[num].UpdateProperties(labels[num], num, bits[num], num, null, true));
                // Runs after the output count may have changed, so connector positions follow the
                // new outputs.
                _receptionChain.RelocateConnectors();
            }
        }

        /// <summary>
        /// Shared by both list boxes; the grid is found by the sender's position in listBoxes. Rows
        /// hold a 1-based number, the bit name and the label at the same index; a null selection
        /// leaves the grid as it is.
        /// </summary>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var listBox = (ListBox)sender;
            var block = listBox.SelectedItem as BlockInDigitalInputGroup;
            var grid = dataGrids[listBoxes.IndexOf(listBox)];
            if (block != null)
            {
                grid.Rows.Clear();
                int rowNo = 1;
                int labelIdx = 0;
                foreach (var bit in block.Bits)
                {
                    grid.Rows.Add(rowNo++, bit, block.Labels[labelIdx++]);
                }
            }
        }

        /// <summary>
        /// The new block's name comes from the tab's format string and the group's block count plus
        /// one, e.g. the third block gets 3. It gets 16 bits named from the input format string,
        /// with empty labels. Selecting the last item raises listBox_SelectedIndexChanged, which
        /// shows the new block's bits.
        /// </summary>
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            var tabPageIdx = tabControl.SelectedIndex;
            var listBox = listBoxes[tabPageIdx];
            var newBlock = new BlockInDigitalInputGroup();
            newBlock.Name = string.Format(_blockNames[tabPageIdx],
                                          _receptionChain.RecChainStruct.Groups[tabControl.SelectedIndex].Blocks.Count + 1);
            1.UpTo(16).Each(num =>
            {
                newBlock.Bits.Add(string.Format(Resources.LogicSimReceptionChainsPropertiesFormInput, num));
                newBlock.Labels.Add(string.Empty);
            });
            _added.Add(newBlock);
            _receptionChain.RecChainStruct.Groups[tabControl.SelectedIndex].Blocks.Add(newBlock);
            UpdateView();
            listBox.SelectedItem = listBox.Items[listBox.Items.Count - 1];
        }

        /// <summary>
        /// After removal the first remaining block is selected, or none if the group is empty, in
        /// which case the grid stays cleared by UpdateView.
        /// </summary>
        private void tsbDel_Click(object sender, EventArgs e)
        {
            var tabPageIdx = tabControl.SelectedIndex;
            var listBox = listBoxes[tabPageIdx];
            if (listBox.SelectedItem != null)
            {
                var block = (BlockInDigitalInputGroup)listBox.SelectedItem;
                _removed.Add(block);
                ReceptionChain.RecChainStruct.Groups[tabControl.SelectedIndex].Blocks.Remove(block);
                UpdateView();
                listBox.SelectedIndex = listBox.Items.Count > 0 ? 0 : -1;
            }
        }

        /// <summary>
        /// Shared by both grids. Row index equals bit index because rows are filled in bit order.
        /// The hardware column indexes also serve the soft grid, whose name and label columns sit
        /// at the same positions. A null cell is stored as an empty string.
        /// </summary>
        private void dataGridViewHard_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var tabPageIdx = tabControl.SelectedIndex;
            var listBox = listBoxes[tabPageIdx];
            if (listBox.SelectedItem != null)
            {
                var block = (BlockInDigitalInputGroup)listBox.SelectedItem;
                var value = dataGrids[tabPageIdx].Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                if (e.ColumnIndex == colHardName.Index)
                    block.Bits[e.RowIndex] = value != null ? value.ToString() : string.Empty;
                if (e.ColumnIndex == colHardLabel.Index)
                    block.Labels[e.RowIndex] = value != null ? value.ToString() : string.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out both tabs from resources and wires their list boxes, grids and toolbar buttons
        /// to the same shared handlers.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(LogicSimReceptionChainsPropertiesForm));
            var dataGridViewCellStyle = new DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listBoxHard = new System.Windows.Forms.ListBox();
            this.dataGridViewHard = new System.Windows.Forms.DataGridView();
            this.colHardNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHardName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHardLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.listBoxSoft = new System.Windows.Forms.ListBox();
            this.dataGridViewSoft = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageHard = new System.Windows.Forms.TabPage();
            this.toolStripHard = new System.Windows.Forms.ToolStrip();
            this.tsbAddHard = new System.Windows.Forms.ToolStripButton();
            this.tsbHardDel = new System.Windows.Forms.ToolStripButton();
            this.tabPageSoft = new System.Windows.Forms.TabPage();
            this.toolStripSoft = new System.Windows.Forms.ToolStrip();
            this.tsbSoftAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbSoftDel = new System.Windows.Forms.ToolStripButton();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.panelControl = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSoft)).BeginInit();
            this.panelData.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageHard.SuspendLayout();
            this.toolStripHard.SuspendLayout();
            this.tabPageSoft.SuspendLayout();
            this.toolStripSoft.SuspendLayout();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listBoxHard);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewHard);
            // 
            // listBoxHard
            // 
            resources.ApplyResources(this.listBoxHard, "listBoxHard");
            this.listBoxHard.FormattingEnabled = true;
            this.listBoxHard.Name = "listBoxHard";
            this.listBoxHard.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // dataGridViewHard
            // 
            this.dataGridViewHard.AllowUserToAddRows = false;
            this.dataGridViewHard.AllowUserToDeleteRows = false;
            this.dataGridViewHard.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewHard.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colHardNo,
            this.colHardName,
            this.colHardLabel});

            resources.ApplyResources(this.dataGridViewHard, "dataGridViewHard");
            this.dataGridViewHard.Name = "dataGridViewHard";
            this.dataGridViewHard.RowHeadersVisible = false;
            this.dataGridViewHard.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewHard_CellEndEdit);
            // 
            // colHardNo
            // 

            dataGridViewCellStyle.BackColor = SystemColors.ControlLight;
            this.colHardNo.DefaultCellStyle = dataGridViewCellStyle;
            resources.ApplyResources(this.colHardNo, "colHardNo");
            this.colHardNo.Name = "colHardNo";
            this.colHardNo.ReadOnly = true;
            // 
            // colHardName
            // 
            resources.ApplyResources(this.colHardName, "colHardName");
            this.colHardName.Name = "colHardName";
            // 
            // colHardLabel
            // 
            resources.ApplyResources(this.colHardLabel, "colHardLabel");
            this.colHardLabel.Name = "colHardLabel";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.listBoxSoft);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.dataGridViewSoft);
            // 
            // listBoxSoft
            // 
            resources.ApplyResources(this.listBoxSoft, "listBoxSoft");
            this.listBoxSoft.FormattingEnabled = true;
            this.listBoxSoft.Name = "listBoxSoft";
            this.listBoxSoft.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // dataGridViewSoft
            // 
            this.dataGridViewSoft.AllowUserToAddRows = false;
            this.dataGridViewSoft.AllowUserToDeleteRows = false;
            this.dataGridViewSoft.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSoft.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            resources.ApplyResources(this.dataGridViewSoft, "dataGridViewSoft");
            this.dataGridViewSoft.Name = "dataGridViewSoft";
            this.dataGridViewSoft.RowHeadersVisible = false;
            this.dataGridViewSoft.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewHard_CellEndEdit);
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.tabControl);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageHard);
            this.tabControl.Controls.Add(this.tabPageSoft);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageHard
            // 
            this.tabPageHard.Controls.Add(this.splitContainer1);
            this.tabPageHard.Controls.Add(this.toolStripHard);
            resources.ApplyResources(this.tabPageHard, "tabPageHard");
            this.tabPageHard.Name = "tabPageHard";
            this.tabPageHard.UseVisualStyleBackColor = true;
            // 
            // toolStripHard
            // 
            this.toolStripHard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddHard,
            this.tsbHardDel});
            resources.ApplyResources(this.toolStripHard, "toolStripHard");
            this.toolStripHard.Name = "toolStripHard";
            // 
            // tsbAddHard
            // 
            this.tsbAddHard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddHard.Image = global::LogicEditor.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsbAddHard, "tsbAddHard");
            this.tsbAddHard.Name = "tsbAddHard";
            this.tsbAddHard.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbHardDel
            // 
            this.tsbHardDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHardDel.Image = global::LogicEditor.Properties.Resources.ImgDelete;
            resources.ApplyResources(this.tsbHardDel, "tsbHardDel");
            this.tsbHardDel.Name = "tsbHardDel";
            this.tsbHardDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // tabPageSoft
            // 
            this.tabPageSoft.Controls.Add(this.splitContainer2);
            this.tabPageSoft.Controls.Add(this.toolStripSoft);
            resources.ApplyResources(this.tabPageSoft, "tabPageSoft");
            this.tabPageSoft.Name = "tabPageSoft";
            this.tabPageSoft.UseVisualStyleBackColor = true;
            // 
            // toolStripSoft
            // 
            this.toolStripSoft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSoftAdd,
            this.tsbSoftDel});
            resources.ApplyResources(this.toolStripSoft, "toolStripSoft");
            this.toolStripSoft.Name = "toolStripSoft";
            // 
            // tsbSoftAdd
            // 
            this.tsbSoftAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSoftAdd.Image = global::LogicEditor.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsbSoftAdd, "tsbSoftAdd");
            this.tsbSoftAdd.Name = "tsbSoftAdd";
            this.tsbSoftAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbSoftDel
            // 
            this.tsbSoftDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSoftDel.Image = global::LogicEditor.Properties.Resources.ImgDelete;
            resources.ApplyResources(this.tsbSoftDel, "tsbSoftDel");
            this.tsbSoftDel.Name = "tsbSoftDel";
            this.tsbSoftDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // LogicSimReceptionChainsPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogicSimReceptionChainsPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHard)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSoft)).EndInit();
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageHard.ResumeLayout(false);
            this.tabPageHard.PerformLayout();
            this.toolStripHard.ResumeLayout(false);
            this.toolStripHard.PerformLayout();
            this.tabPageSoft.ResumeLayout(false);
            this.tabPageSoft.PerformLayout();
            this.toolStripSoft.ResumeLayout(false);
            this.toolStripSoft.PerformLayout();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Panel panelControl;
        private Panel panelData;
        private Button buttonOK;
        private Label labelName;
        private TextBox textBoxName;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private TabControl tabControl;
        private TabPage tabPageHard;
        private TabPage tabPageSoft;
        private SplitContainer splitContainer1;
        private ListBox listBoxHard;
        private DataGridView dataGridViewHard;
        private ToolStrip toolStripHard;
        private ToolStripButton tsbAddHard;
        private ToolStripButton tsbHardDel;
        private SplitContainer splitContainer2;
        private ListBox listBoxSoft;
        private DataGridView dataGridViewSoft;
        private ToolStrip toolStripSoft;
        private ToolStripButton tsbSoftAdd;
        private ToolStripButton tsbSoftDel;
        private DataGridViewTextBoxColumn colHardNo;
        private DataGridViewTextBoxColumn colHardName;
        private DataGridViewTextBoxColumn colHardLabel;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private IContainer components = null;
    }
}
