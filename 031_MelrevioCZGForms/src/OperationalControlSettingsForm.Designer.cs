namespace Melrevio.CZGForms
{
    partial class OperationalControlSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationalControlSettingsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.scGrids = new System.Windows.Forms.SplitContainer();
            this.dgvItems = new System.Windows.Forms.DataGridView();
            this.clmnNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRowCount = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnColumnCount = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnActiveDefaultOut = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnDefaultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMinVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMaxVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tcOcsSettings = new System.Windows.Forms.TabControl();
            this.tpMatrix = new System.Windows.Forms.TabPage();
            this.tpVirtualKeys = new System.Windows.Forms.TabPage();
            this.tpVariables = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAdd = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.actMoveUp = new Crad.Windows.Forms.Actions.Action();
            this.actMoveDown = new Crad.Windows.Forms.Actions.Action();
            this.actGroups = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.scGrids)).BeginInit();
            this.scGrids.Panel1.SuspendLayout();
            this.scGrids.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
            this.tcOcsSettings.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // scGrids
            // 
            resources.ApplyResources(this.scGrids, "scGrids");
            this.scGrids.Name = "scGrids";
            // 
            // scGrids.Panel1
            // 
            this.scGrids.Panel1.Controls.Add(this.dgvItems);
            // 
            // dgvItems
            // 
            this.dgvItems.AllowUserToAddRows = false;
            this.dgvItems.AllowUserToDeleteRows = false;
            this.dgvItems.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNum,
            this.clmnName,
            this.clmnRowCount,
            this.clmnColumnCount,
            this.clmnActiveDefaultOut,
            this.clmnDefaultValue,
            this.clmnMinVal,
            this.clmnMaxVal,
            this.clmnUnit,
            this.clmnGroup});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvItems.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dgvItems, "dgvItems");
            this.dgvItems.Name = "dgvItems";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvItems.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvItems_CellParsing);
            this.dgvItems.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvItems_CellValidating);
            this.dgvItems.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvItems_DataError);
            this.dgvItems.SelectionChanged += new System.EventHandler(this.dgvItems_SelectionChanged);
            // 
            // clmnNum
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.clmnNum.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.clmnNum, "clmnNum");
            this.clmnNum.Name = "clmnNum";
            this.clmnNum.ReadOnly = true;
            // 
            // clmnName
            // 
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.Name = "clmnName";
            // 
            // clmnRowCount
            // 
            resources.ApplyResources(this.clmnRowCount, "clmnRowCount");
            this.clmnRowCount.Name = "clmnRowCount";
            // 
            // clmnColumnCount
            // 
            resources.ApplyResources(this.clmnColumnCount, "clmnColumnCount");
            this.clmnColumnCount.Name = "clmnColumnCount";
            // 
            // clmnActiveDefaultOut
            // 
            resources.ApplyResources(this.clmnActiveDefaultOut, "clmnActiveDefaultOut");
            this.clmnActiveDefaultOut.Name = "clmnActiveDefaultOut";
            // 
            // clmnDefaultValue
            // 
            resources.ApplyResources(this.clmnDefaultValue, "clmnDefaultValue");
            this.clmnDefaultValue.Name = "clmnDefaultValue";
            // 
            // clmnMinVal
            // 
            resources.ApplyResources(this.clmnMinVal, "clmnMinVal");
            this.clmnMinVal.Name = "clmnMinVal";
            // 
            // clmnMaxVal
            // 
            resources.ApplyResources(this.clmnMaxVal, "clmnMaxVal");
            this.clmnMaxVal.Name = "clmnMaxVal";
            // 
            // clmnUnit
            // 
            resources.ApplyResources(this.clmnUnit, "clmnUnit");
            this.clmnUnit.Name = "clmnUnit";
            // 
            // clmnGroup
            // 
            resources.ApplyResources(this.clmnGroup, "clmnGroup");
            this.clmnGroup.Name = "clmnGroup";
            this.clmnGroup.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // tcOcsSettings
            // 
            this.tcOcsSettings.Controls.Add(this.tpMatrix);
            this.tcOcsSettings.Controls.Add(this.tpVirtualKeys);
            this.tcOcsSettings.Controls.Add(this.tpVariables);
            resources.ApplyResources(this.tcOcsSettings, "tcOcsSettings");
            this.tcOcsSettings.Name = "tcOcsSettings";
            this.tcOcsSettings.SelectedIndex = 0;
            this.tcOcsSettings.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlDrawItem);
            this.tcOcsSettings.SelectedIndexChanged += new System.EventHandler(this.tcOcsSettings_SelectedIndexChanged);
            // 
            // tpMatrix
            // 
            resources.ApplyResources(this.tpMatrix, "tpMatrix");
            this.tpMatrix.Name = "tpMatrix";
            this.tpMatrix.UseVisualStyleBackColor = true;
            // 
            // tpVirtualKeys
            // 
            resources.ApplyResources(this.tpVirtualKeys, "tpVirtualKeys");
            this.tpVirtualKeys.Name = "tpVirtualKeys";
            this.tpVirtualKeys.UseVisualStyleBackColor = true;
            // 
            // tpVariables
            // 
            resources.ApplyResources(this.tpVariables, "tpVariables");
            this.tpVariables.Name = "tpVariables";
            this.tpVariables.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton5});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.actionList1.SetAction(this.toolStripButton1, this.actAdd);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.actionList1.SetAction(this.toolStripButton2, this.actRemove);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            this.actionList1.SetAction(this.toolStripButton3, this.actMoveUp);
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka1;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.actionList1.SetAction(this.toolStripButton4, this.actMoveDown);
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripButton5
            // 
            this.actionList1.SetAction(this.toolStripButton5, this.actGroups);
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = global::Melrevio.CZGForms.Properties.Resources.view_tree;
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Name = "toolStripButton5";
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actAdd);
            this.actionList1.Actions.Add(this.actRemove);
            this.actionList1.Actions.Add(this.actMoveUp);
            this.actionList1.Actions.Add(this.actMoveDown);
            this.actionList1.Actions.Add(this.actGroups);
            this.actionList1.ContainerControl = this;
            // 
            // actAdd
            // 
            this.actAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
            this.actAdd.Update += new System.EventHandler(this.actAdd_Update);
            // 
            // actRemove
            // 
            this.actRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            this.actRemove.Update += new System.EventHandler(this.actRemove_Update);
            // 
            // actMoveUp
            // 
            this.actMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka1;
            this.actMoveUp.Execute += new System.EventHandler(this.actMoveUp_Execute);
            this.actMoveUp.Update += new System.EventHandler(this.actMoveUp_Update);
            // 
            // actMoveDown
            // 
            this.actMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.actMoveDown.Execute += new System.EventHandler(this.actMoveDown_Execute);
            this.actMoveDown.Update += new System.EventHandler(this.actMoveDown_Update);
            // 
            // actGroups
            // 
            this.actGroups.Image = global::Melrevio.CZGForms.Properties.Resources.view_tree;
            this.actGroups.Execute += new System.EventHandler(this.actGroups_Execute);
            // 
            // OperationalControlSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scGrids);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tcOcsSettings);
            this.Name = "OperationalControlSettingsForm";
            this.scGrids.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scGrids)).EndInit();
            this.scGrids.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
            this.tcOcsSettings.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TabControl tcOcsSettings;
        private System.Windows.Forms.TabPage tpMatrix;
        private System.Windows.Forms.TabPage tpVirtualKeys;
        private System.Windows.Forms.TabPage tpVariables;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private Crad.Windows.Forms.Actions.Action actMoveUp;
        private Crad.Windows.Forms.Actions.Action actMoveDown;
        private System.Windows.Forms.SplitContainer scGrids;
        private System.Windows.Forms.DataGridView dgvItems;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private Crad.Windows.Forms.Actions.Action actGroups;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnRowCount;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnColumnCount;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnActiveDefaultOut;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnDefaultValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMinVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMaxVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnUnit;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnGroup;
    }
}
