/*
 * A modal dialog that lets the user merge adjacent vectors of a CZG configuration into numbered
 * nominal groups, or split them apart again. Execute fills a two-column grid from the
 * configuration, with one row per group. Each row keeps its vectors in a List stored in the name
 * cell's Tag, and the painting, selection helpers and group/ungroup actions all read and rewrite
 * that list. Group number 0 means ungrouped, and after each edit the nonzero groups are renumbered
 * 1, 2, … in row order. Only pressing OK writes the rows back into the vectors, through
 * SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Utils;

namespace Melrevio.CZGForms
{
    public class VectorNominalGroupForm : Form
    {
        #region Const
        /// <summary>
        /// Column holding the row's group number. A value of 0 marks an ungrouped vector and is
        /// shown as a blank cell.
        /// </summary>
        private const int ColIndex_Group = 0;
        private const int ColIndex_VectorName = 1;
        /// <summary>
        /// Temporary value for a freshly merged row. It only needs to be nonzero, because
        /// EnumerateVectorsGroups replaces it straight away.
        /// </summary>
        private const int NonameGroupMarker = -1;
        #endregion

        private ToolStrip toolStrip1;
        private ToolStripButton tlStrpBtnAddGroup;
        private Button btnCancel;
        private Button btnOK;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripButton tlStrpBtnDeleteGroup;
        private ToolStripMenuItem tlStrpMnuItmAddGroup;
        private ToolStripMenuItem tlStrpMnuItmDeleteGroup;
        private DataGridView dtGrdVwVectorGroups;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actGroupVectors;
        private Crad.Windows.Forms.Actions.Action actUngroupVectors;
        private Panel panel1;
        private Panel panel2;
        private Label label2;
        private Label label1;
        private Label label3;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private System.ComponentModel.IContainer components = null;

        public VectorNominalGroupForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the text "N: name" with a 1-based position. For example, Index 0 with name "Ua"
        /// gives "1: Ua".
        /// </summary>
        static string GetVectorTitle(CZGVector vector)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}",
                (vector.Index + 1).ToString(System.Globalization.CultureInfo.CurrentCulture) + ":", vector.Name);
        }

        /// <summary>
        /// Walks the vectors in list order and folds runs of consecutive vectors that share a
        /// nonzero NominalGroup into one row. For example, groups 0,1,1,0 produce three rows: [v0],
        /// [v1,v2], [v3]. Group-0 vectors never merge, because the test requires curentGroup != 0.
        /// </summary>
        void LoadConfig(CZGConfig czgConfig)
        {
            int curentGroup = 0;
            int row = 0;
            foreach (CZGVector vector in czgConfig.VectorList)
            {
                if (curentGroup != 0 && curentGroup == vector.NominalGroup)
                {
                    dtGrdVwVectorGroups[ColIndex_VectorName, row].Value =
                        dtGrdVwVectorGroups[ColIndex_VectorName, row].Value.ToString() + "\n" + GetVectorTitle(vector);
                    List<CZGVector> vectors = (List<CZGVector>)dtGrdVwVectorGroups[ColIndex_VectorName, row].Tag;
                    vectors.Add(vector);
                    // The row grows by one template height per vector so CellPainting can give
                    // each vector its own line. For example, 3 vectors × 20 gives 60.
                    dtGrdVwVectorGroups.Rows[row].Height = vectors.Count * dtGrdVwVectorGroups.RowTemplate.Height;
                }
                else
                {
                    row = dtGrdVwVectorGroups.Rows.Add();
                    dtGrdVwVectorGroups[ColIndex_Group, row].Value = vector.NominalGroup;
                    curentGroup = vector.NominalGroup;
                    dtGrdVwVectorGroups[ColIndex_VectorName, row].Value = GetVectorTitle(vector);
                    // From here on the Tag list is what saving, painting and the actions use. The
                    // Value text is only filled in alongside it.
                    dtGrdVwVectorGroups[ColIndex_VectorName, row].Tag = new List<CZGVector>(new CZGVector[] { vector });
                }
            }
        }

        /// <summary>
        /// Runs in two passes. First it stamps each row's group number onto every vector in its Tag
        /// list. Then every grouped vector other than the one returned by
        /// GetFirstVectorOfVectorGroup copies that vector's settings.
        /// </summary>
        void SaveConfig(CZGConfig czgConfig)
        {
            // устанавливаем номинальную группу на основе данных дкрид-вью
            foreach (DataGridViewRow row in dtGrdVwVectorGroups.Rows)
            {
                // The cast expects a boxed int, which LoadConfig, EnumerateVectorsGroups and the
                // ungroup action always store.
                int nominalGroup = (int)row.Cells[ColIndex_Group].Value;
                List<CZGVector> vectors = (List<CZGVector>)row.Cells[ColIndex_VectorName].Tag;
                foreach (CZGVector vector in vectors)
                {
                    vector.NominalGroup = nominalGroup;
                }
            }

            // проверяем согласованность номиналов и трансформаций
            // те, которые не согласованы с первым вектором в группе, должны стать точно такими же
            foreach (CZGVector vector in czgConfig.VectorList)
            {
                // Ungrouped vectors keep their own settings.
                if (vector.NominalGroup != 0)
                {
                    CZGVector firstVector = czgConfig.VectorList.GetFirstVectorOfVectorGroup(vector);
                    // The first vector is skipped, so it acts as the template for the rest of its
                    // group.
                    if (firstVector != null && vector != firstVector)
                    {
                        vector.Nominal = firstVector.Nominal;
                        vector.Transformation = firstVector.Transformation;
                        vector.ARMVisible = firstVector.ARMVisible;

                        // Параметры выборок.
                        // Устанавливаем, независимо от версии и типа.
                        CZGVectorWithSamples vectorWithSampes = vector as CZGVectorWithSamples;
                        CZGVectorWithSamples firstVectorWithSamples = firstVector as CZGVectorWithSamples;
                        if (vectorWithSampes != null && firstVectorWithSamples != null)
                        {
                            vectorWithSampes.SamplesSettingRule = firstVectorWithSamples.SamplesSettingRule;
                            // The list is cleared before it is refilled, so the target ends up
                            // with exactly the first vector's samples, in the same order, rather
                            // than a merged list.
                            vectorWithSampes.Samples.Clear();
                            foreach(int sample in firstVectorWithSamples.Samples)
                                vectorWithSampes.Samples.Add(sample);
                        }

                        // Остальные ПА
                        if (vector.VectorType == CZGVectorType.Protect && firstVector.VectorType == CZGVectorType.Protect)
                        {
                            // These casts assume that a vector whose VectorType is Protect is a
                            // CZGProtectVector instance.
                            CZGProtectVector protectVector = (CZGProtectVector)vector;
                            CZGProtectVector firstProtectVector = (CZGProtectVector)firstVector;
                            protectVector.SensorInputValue = firstProtectVector.SensorInputValue;
                            protectVector.SensorOutputValue = firstProtectVector.SensorOutputValue;
                            protectVector.SensorType = firstProtectVector.SensorType;
                            protectVector.SensorMinValue = firstProtectVector.SensorMinValue;
                            protectVector.SensorMaxValue = firstProtectVector.SensorMaxValue;
                            protectVector.IndicationCoeff = firstProtectVector.IndicationCoeff;
                            protectVector.DecimationCount = firstProtectVector.DecimationCount;
                            protectVector.HarmonicNumber = firstProtectVector.HarmonicNumber;
                        }
                    }
                }
            }

            if (czgConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.2.0")
            {
                czgConfig.VectorList.UpdateVectorsSamples();
            }
        }

        /// <summary>
        /// Returns the distinct nonzero group numbers of the selected rows. If only ungrouped rows
        /// are selected, the result is empty.
        /// </summary>
        int[] GetSelectedGroups()
        {
            List<int> groups = new List<int>();
            foreach (DataGridViewRow row in dtGrdVwVectorGroups.SelectedRows)
            {
                int group = (int)row.Cells[ColIndex_Group].Value;
                if (group != 0 && !groups.Contains(group))
                    groups.Add(group);
            }

            return groups.ToArray();
        }

        /// <summary>
        /// Sorting by Index gives the group action and the contiguity check the vectors in list
        /// order, whatever order the selected rows come in.
        /// </summary>
        CZGVector[] GetSelectedVectors()
        {
            List<CZGVector> vectors = new List<CZGVector>();
            foreach (DataGridViewRow row in dtGrdVwVectorGroups.SelectedRows)
            {
                vectors.AddRange((List<CZGVector>)row.Cells[ColIndex_VectorName].Tag);
            }

            // сортируем по возрастанию список векторов
            vectors.Sort(delegate(CZGVector a, CZGVector b) { return a.Index - b.Index;});
            return vectors.ToArray();
        }

        /// <summary>
        /// Renumbers the nonzero groups from top to bottom and leaves zeros alone. For example,
        /// 0,-1,3,0 becomes 0,1,2,0.
        /// </summary>
        void EnumerateVectorsGroups()
        {
            int gorup = 0;
            foreach (DataGridViewRow row in dtGrdVwVectorGroups.Rows)
            {
                if ((int)row.Cells[ColIndex_Group].Value != 0)
                    row.Cells[ColIndex_Group].Value = ++gorup;
            }
        }

        #region Methods
        /// <summary>
        /// LoadConfig only fills the grid, and the actions only change the Tag lists. The
        /// configuration is therefore modified only on OK, through SaveConfig.
        /// </summary>
        public bool Execute(CZGConfig czgConfig)
        {
            // загрузка конфигурации
            LoadConfig(czgConfig);

            DialogResult res = this.ShowDialog();
            if (res == DialogResult.OK)
            {
                // сохранение конфигурации
                SaveConfig(czgConfig);
                return true;
            }

            return false;
        }
        #endregion

        #region DataGridView
        /// <summary>
        /// Blanks group 0. For selected name cells it swaps in the selection colours, because
        /// CellPainting fills the cell with CellStyle.BackColor.
        /// </summary>
        private void dtGrdVwVectorGroups_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid == null)
                return;
            
            if (e.RowIndex >= 0 && e.ColumnIndex == ColIndex_Group)
            {
                if (Convert.ToInt32(e.Value, System.Globalization.CultureInfo.CurrentCulture) == 0)
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }
            else if (e.RowIndex >= 0 && e.ColumnIndex == ColIndex_VectorName)
            {
                if (grid.SelectedCells.Contains(grid[e.ColumnIndex, e.RowIndex]))
                {
                    e.CellStyle.BackColor = e.CellStyle.SelectionBackColor;
                    e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor;
                    e.Value = e.Value ?? string.Empty;
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// Paints the name cell itself by splitting its bounds into equal slices, one per vector.
        /// For example, a 60-pixel cell with 3 vectors gets 20-pixel slices at offsets 0, 20 and
        /// 40.
        /// </summary>
        private void dtGrdVwVectorGroups_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid != null && e.RowIndex >= 0 && e.ColumnIndex == ColIndex_VectorName)
            {
                Graphics g = e.Graphics;
                DataGridViewPainter.DrawCell(g, e.CellBounds, e.CellStyle.BackColor, grid.GridColor, true);
                List<CZGVector> vectors = (List<CZGVector>)grid[e.ColumnIndex, e.RowIndex].Tag;
                for (int i = 0; i < vectors.Count; i++)
                {
                    Rectangle cellBounds = e.CellBounds;
                    // This is integer division, so any leftover pixels stay unused at the bottom.
                    cellBounds.Height = cellBounds.Height / vectors.Count;
                    cellBounds.Location = new Point(cellBounds.Left, cellBounds.Top + cellBounds.Height * i);
                    TextRenderer.DrawText(g, GetVectorTitle(vectors[i]), e.CellStyle.Font, cellBounds,
                        e.CellStyle.ForeColor, e.CellStyle.BackColor, TextFormatFlags.VerticalCenter);
                }

                // Setting Handled suppresses the default painting, which would otherwise draw the
                // cell's Value text over the slices.
                e.Handled = true;
            }
        }
        #endregion
        
        #region Actions
        /// <summary>
        /// Keeps the first entry of SelectedRows, deletes the other selected rows, and moves all
        /// the sorted vectors into the kept row's list. Only the Tag changes; painting reads the
        /// Tag, so the Value text is not used for display.
        /// </summary>
        private void actGroupVectors_Execute(object sender, EventArgs e)
        {
            List<CZGVector> groupedVectors = new List<CZGVector>(GetSelectedVectors());

            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dtGrdVwVectorGroups.SelectedRows)
                rows.Add(row);
            // This needs at least one selected row. The Update handler enables the action only
            // when two or more are selected.
            DataGridViewRow firstRow = rows[0];
            rows.Remove(firstRow);
            foreach (DataGridViewRow row in rows)
                dtGrdVwVectorGroups.Rows.Remove(row);
            
            // A nonzero marker makes EnumerateVectorsGroups give the row a real number.
            firstRow.Cells[ColIndex_Group].Value = NonameGroupMarker;
            (firstRow.Cells[ColIndex_VectorName].Tag as List<CZGVector>).Clear();
            (firstRow.Cells[ColIndex_VectorName].Tag as List<CZGVector>).AddRange(groupedVectors);
            firstRow.Height = groupedVectors.Count * dtGrdVwVectorGroups.RowTemplate.Height;

            EnumerateVectorsGroups();
        }

        /// <summary>
        /// Enables grouping only when all of these hold: at least two rows are selected, at most
        /// one existing group is among them, there are at most three vectors in total, and their
        /// indices form an unbroken run.
        /// </summary>
        private void actGroupVectors_Update(object sender, EventArgs e)
        {
            Crad.Windows.Forms.Actions.Action action = (Crad.Windows.Forms.Actions.Action)sender;
            if (dtGrdVwVectorGroups.SelectedRows.Count < 2)
            {
                action.Enabled = false;
            }
            else
            {
                List<int> groups = new List<int>(GetSelectedGroups());
                List<CZGVector> vectors = new List<CZGVector>(GetSelectedVectors());

                // More than one group means two existing groups would merge. More than three
                // vectors exceeds the largest group this form allows.
                if (groups.Count > 1 || vectors.Count > 3)
                {
                    action.Enabled = false;
                }
                else
                {
                    int minIndex = vectors[0].Index;
                    int maxIndex = vectors[0].Index;
                    foreach (CZGVector vector in vectors)
                    {
                        if (vector.Index < minIndex)
                            minIndex = vector.Index;
                        if (vector.Index > maxIndex)
                            maxIndex = vector.Index;
                    }

                    // An index span smaller than the count means there are no gaps. For example,
                    // 4,5,6 gives span 2 < 3 and is enabled, while 4,6 gives span 2 ≥ 2 and is
                    // disabled.
                    if (maxIndex - minIndex >= vectors.Count)
                    {
                        action.Enabled = false;
                    }
                    else
                        action.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Ungrouping is enabled as soon as any selected row carries a nonzero group.
        /// </summary>
        private void actUngroupVectors_Update(object sender, EventArgs e)
        {
            Crad.Windows.Forms.Actions.Action action = (Crad.Windows.Forms.Actions.Action)sender;
            if (dtGrdVwVectorGroups.SelectedRows.Count < 1)
            {
                action.Enabled = false;
            }
            else
            {
                List<int> groups = new List<int>(GetSelectedGroups());
                if (groups.Count == 0)
                {
                    action.Enabled = false;
                }
                else
                    action.Enabled = true;
            }
        }

        /// <summary>
        /// Each selected row is split back into one row per vector. For example, a row at index 2
        /// holding 3 vectors gets 2 blank rows inserted at index 3, and rows 2, 3 and 4 then hold
        /// one vector each.
        /// </summary>
        private void actUngroupVectors_Execute(object sender, EventArgs e)
        {
            // The selection is copied into a list first, so that inserting rows does not change
            // the collection being iterated.
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dtGrdVwVectorGroups.SelectedRows)
                rows.Add(row);

            foreach (DataGridViewRow row in rows)
            {
                row.Height = dtGrdVwVectorGroups.RowTemplate.Height;
                List<CZGVector> vectors = row.Cells[ColIndex_VectorName].Tag as List<CZGVector>;
                if (vectors.Count > 1)
                    dtGrdVwVectorGroups.Rows.Insert(row.Index + 1, vectors.Count - 1);
                for (int i = 0; i < vectors.Count; i++)
                {
                    // Rows just inserted have a null group Value. Writing 0 here is needed because
                    // EnumerateVectorsGroups casts that Value to int.
                    dtGrdVwVectorGroups[ColIndex_Group, row.Index + i].Value = 0;
                    dtGrdVwVectorGroups[ColIndex_VectorName, row.Index + i].Tag = new List<CZGVector>(new CZGVector[] { vectors[i] });
                }
            }

            EnumerateVectorsGroups();
        }
        #endregion

        /// <summary>
        /// Saving the settings persists the ClientSize that InitializeComponent binds to them.
        /// </summary>
        private void VectorNominalGroupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both actions are attached to a toolbar button and to a context menu item, so their
        /// Update handlers enable or disable both. The row template height of 20 is the unit used
        /// for the heights of multi-vector rows. Full-row selection makes SelectedRows reflect what
        /// the user picked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VectorNominalGroupForm));
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            toolStrip1 = new ToolStrip();
            tlStrpBtnAddGroup = new ToolStripButton();
            tlStrpBtnDeleteGroup = new ToolStripButton();
            contextMenuStrip1 = new ContextMenuStrip(components);
            tlStrpMnuItmAddGroup = new ToolStripMenuItem();
            tlStrpMnuItmDeleteGroup = new ToolStripMenuItem();
            imageList1 = new ImageList(components);
            btnCancel = new Button();
            btnOK = new Button();
            dtGrdVwVectorGroups = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            actionList1 = new ActionList(components);
            actGroupVectors = new Crad.Windows.Forms.Actions.Action();
            actUngroupVectors = new Crad.Windows.Forms.Actions.Action();
            panel1 = new Panel();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            panel2 = new Panel();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            toolStrip1.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dtGrdVwVectorGroups).BeginInit();
            ((System.ComponentModel.ISupportInitialize)actionList1).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { tlStrpBtnAddGroup, tlStrpBtnDeleteGroup });
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            // 
            // tlStrpBtnAddGroup
            // 
            actionList1.SetAction(tlStrpBtnAddGroup, actGroupVectors);
            tlStrpBtnAddGroup.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tlStrpBtnAddGroup.Image = Properties.Resources.Chain_Group;
            resources.ApplyResources(tlStrpBtnAddGroup, "tlStrpBtnAddGroup");
            tlStrpBtnAddGroup.Name = "tlStrpBtnAddGroup";
            // 
            // tlStrpBtnDeleteGroup
            // 
            actionList1.SetAction(tlStrpBtnDeleteGroup, actUngroupVectors);
            tlStrpBtnDeleteGroup.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tlStrpBtnDeleteGroup.Image = Properties.Resources.Delete;
            resources.ApplyResources(tlStrpBtnDeleteGroup, "tlStrpBtnDeleteGroup");
            tlStrpBtnDeleteGroup.Name = "tlStrpBtnDeleteGroup";
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { tlStrpMnuItmAddGroup, tlStrpMnuItmDeleteGroup });
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            // 
            // tlStrpMnuItmAddGroup
            // 
            actionList1.SetAction(tlStrpMnuItmAddGroup, actGroupVectors);
            tlStrpMnuItmAddGroup.Image = Properties.Resources.Chain_Group;
            resources.ApplyResources(tlStrpMnuItmAddGroup, "tlStrpMnuItmAddGroup");
            tlStrpMnuItmAddGroup.Name = "tlStrpMnuItmAddGroup";
            // 
            // tlStrpMnuItmDeleteGroup
            // 
            actionList1.SetAction(tlStrpMnuItmDeleteGroup, actUngroupVectors);
            tlStrpMnuItmDeleteGroup.Image = Properties.Resources.Delete;
            resources.ApplyResources(tlStrpMnuItmDeleteGroup, "tlStrpMnuItmDeleteGroup");
            tlStrpMnuItmDeleteGroup.Name = "tlStrpMnuItmDeleteGroup";
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Magenta;
            imageList1.Images.SetKeyName(0, "Empty.bmp");
            imageList1.Images.SetKeyName(1, "Chain_Group.bmp");
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // dtGrdVwVectorGroups
            // 
            dtGrdVwVectorGroups.AllowUserToAddRows = false;
            dtGrdVwVectorGroups.AllowUserToDeleteRows = false;
            dtGrdVwVectorGroups.AllowUserToResizeRows = false;
            resources.ApplyResources(dtGrdVwVectorGroups, "dtGrdVwVectorGroups");
            dtGrdVwVectorGroups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dtGrdVwVectorGroups.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2 });
            dtGrdVwVectorGroups.ContextMenuStrip = contextMenuStrip1;
            dtGrdVwVectorGroups.Name = "dtGrdVwVectorGroups";
            dtGrdVwVectorGroups.RowTemplate.Height = 20;
            dtGrdVwVectorGroups.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dtGrdVwVectorGroups.CellFormatting += new DataGridViewCellFormattingEventHandler(dtGrdVwVectorGroups_CellFormatting);
            dtGrdVwVectorGroups.CellPainting += new DataGridViewCellPaintingEventHandler(dtGrdVwVectorGroups_CellPainting);
            // 
            // Column1
            // 
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column1.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(Column1, "Column1");
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(Column2, "Column2");
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // actionList1
            // 
            actionList1.Actions.Add(actGroupVectors);
            actionList1.Actions.Add(actUngroupVectors);
            actionList1.ContainerControl = this;
            // 
            // actGroupVectors
            // 
            actGroupVectors.Image = Properties.Resources.Chain_Group;
            resources.ApplyResources(actGroupVectors, "actGroupVectors");
            actGroupVectors.Execute += new EventHandler(actGroupVectors_Execute);
            actGroupVectors.Update += new EventHandler(actGroupVectors_Update);
            // 
            // actUngroupVectors
            // 
            actUngroupVectors.Image = Properties.Resources.Delete;
            resources.ApplyResources(actUngroupVectors, "actUngroupVectors");
            actUngroupVectors.Execute += new EventHandler(actUngroupVectors_Execute);
            actUngroupVectors.Update += new EventHandler(actUngroupVectors_Update);
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.Window;
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // panel2
            // 
            panel2.Controls.Add(btnCancel);
            panel2.Controls.Add(btnOK);
            panel2.Controls.Add(toolStrip1);
            panel2.Controls.Add(dtGrdVwVectorGroups);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // VectorNominalGroupForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = Properties.Settings.Default.VectorNominalGroupForm_ClientSize;
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.DataBindings.Add(new Binding("ClientSize", Properties.Settings.Default, "VectorNominalGroupForm_ClientSize", true, DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "VectorNominalGroupForm";
            this.FormClosing += new FormClosingEventHandler(VectorNominalGroupForm_FormClosing);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dtGrdVwVectorGroups).EndInit();
            ((System.ComponentModel.ISupportInitialize)actionList1).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
