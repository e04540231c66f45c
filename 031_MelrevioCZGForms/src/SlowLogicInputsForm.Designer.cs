namespace Melrevio.CZGForms
{
    partial class SlowLogicInputsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlowLogicInputsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvSignalsMap = new System.Windows.Forms.DataGridView();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAddBool = new Crad.Windows.Forms.Actions.Action();
            this.actAddDP = new Crad.Windows.Forms.Actions.Action();
            this.actAddFloat = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.actAutoLink = new Crad.Windows.Forms.Actions.Action();
            this.actFilter = new Crad.Windows.Forms.Actions.Action();
            this.actMoveLeft = new Crad.Windows.Forms.Actions.Action();
            this.actMoveRight = new Crad.Windows.Forms.Actions.Action();
            this.toolStripBtnRemove = new System.Windows.Forms.ToolStripButton();
            this.addBool = new System.Windows.Forms.ToolStripMenuItem();
            this.addDP = new System.Windows.Forms.ToolStripMenuItem();
            this.addFloat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripBtnAutoLink = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsmiAddSignal = new System.Windows.Forms.ToolStripDropDownButton();
            this.sbInputs = new System.Windows.Forms.HScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSignalsMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSignalsMap
            // 
            this.dgvSignalsMap.AllowUserToAddRows = false;
            this.dgvSignalsMap.AllowUserToDeleteRows = false;
            this.dgvSignalsMap.AllowUserToResizeColumns = false;
            this.dgvSignalsMap.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvSignalsMap, "dgvSignalsMap");
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSignalsMap.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSignalsMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSignalsMap.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSignalsMap.MultiSelect = false;
            this.dgvSignalsMap.Name = "dgvSignalsMap";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSignalsMap.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSignalsMap.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvSignalsMap_ColumnAdded);
            this.dgvSignalsMap.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvSignalsMap_Scroll);
            this.dgvSignalsMap.SelectionChanged += new System.EventHandler(this.dgvSignalsMap_SelectionChanged);
            this.dgvSignalsMap.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvSignalsMap_KeyDown);
            // 
            // actionList
            // 
            this.actionList.Actions.AddRange(new Crad.Windows.Forms.Actions.Action[] {
            this.actAddBool,
            this.actAddDP,
            this.actAddFloat,
            this.actRemove,
            this.actAutoLink,
            this.actFilter,
            this.actMoveLeft,
            this.actMoveRight});
            this.actionList.ContainerControl = this;
            // 
            // actAddBool
            // 
            this.actAddBool.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddBool, "actAddBool");
            this.actAddBool.Execute += new System.EventHandler(this.actAddBool_Execute);
            // 
            // actAddDP
            // 
            this.actAddDP.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddDP, "actAddDP");
            this.actAddDP.Execute += new System.EventHandler(this.actAddDP_Execute);
            // 
            // actAddFloat
            // 
            this.actAddFloat.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddFloat, "actAddFloat");
            this.actAddFloat.Execute += new System.EventHandler(this.actAddFloat_Execute);
            // 
            // actRemove
            // 
            this.actRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete1;
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            this.actRemove.Update += new System.EventHandler(this.actRemove_Update);
            // 
            // actAutoLink
            // 
            this.actAutoLink.Image = global::Melrevio.CZGForms.Properties.Resources.broken_link;
            resources.ApplyResources(this.actAutoLink, "actAutoLink");
            this.actAutoLink.Execute += new System.EventHandler(this.actAutoLink_Execute);
            // 
            // actFilter
            // 
            this.actFilter.Image = global::Melrevio.CZGForms.Properties.Resources.DiagnosticToBlock;
            this.actFilter.Execute += new System.EventHandler(this.actFilter_Execute);
            // 
            // actMoveLeft
            // 
            this.actMoveLeft.Image = global::Melrevio.CZGForms.Properties.Resources.Left;
            this.actMoveLeft.Execute += new System.EventHandler(this.actMoveLeft_Execute);
            this.actMoveLeft.Update += new System.EventHandler(this.actMoveLeft_Update);
            // 
            // actMoveRight
            // 
            this.actMoveRight.Image = global::Melrevio.CZGForms.Properties.Resources.Right;
            this.actMoveRight.Execute += new System.EventHandler(this.actMoveRight_Execute);
            this.actMoveRight.Update += new System.EventHandler(this.actMoveRight_Update);
            // 
            // toolStripBtnRemove
            // 
            this.actionList.SetAction(this.toolStripBtnRemove, this.actRemove);
            this.toolStripBtnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete1;
            resources.ApplyResources(this.toolStripBtnRemove, "toolStripBtnRemove");
            this.toolStripBtnRemove.Name = "toolStripBtnRemove";
            // 
            // addBool
            // 
            this.actionList.SetAction(this.addBool, this.actAddBool);
            this.addBool.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.addBool, "addBool");
            this.addBool.Name = "addBool";
            // 
            // addDP
            // 
            this.actionList.SetAction(this.addDP, this.actAddDP);
            this.addDP.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.addDP, "addDP");
            this.addDP.Name = "addDP";
            // 
            // addFloat
            // 
            this.actionList.SetAction(this.addFloat, this.actAddFloat);
            this.addFloat.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.addFloat, "addFloat");
            this.addFloat.Name = "addFloat";
            // 
            // toolStripBtnAutoLink
            // 
            this.actionList.SetAction(this.toolStripBtnAutoLink, this.actAutoLink);
            this.toolStripBtnAutoLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnAutoLink.Image = global::Melrevio.CZGForms.Properties.Resources.broken_link;
            this.toolStripBtnAutoLink.Name = "toolStripBtnAutoLink";
            resources.ApplyResources(this.toolStripBtnAutoLink, "toolStripBtnAutoLink");
            // 
            // toolStripButton1
            // 
            this.actionList.SetAction(this.toolStripButton1, this.actFilter);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.DiagnosticToBlock;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.actionList.SetAction(this.toolStripButton2, this.actMoveLeft);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Left;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            this.actionList.SetAction(this.toolStripButton3, this.actMoveRight);
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Right;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddSignal,
            this.toolStripBtnRemove,
            this.toolStripBtnAutoLink,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsmiAddSignal
            // 
            this.tsmiAddSignal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiAddSignal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addBool,
            this.addDP,
            this.addFloat});
            this.tsmiAddSignal.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsmiAddSignal, "tsmiAddSignal");
            this.tsmiAddSignal.Name = "tsmiAddSignal";
            // 
            // sbInputs
            // 
            resources.ApplyResources(this.sbInputs, "sbInputs");
            this.sbInputs.Name = "sbInputs";
            // 
            // SlowLogicInputsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sbInputs);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dgvSignalsMap);
            this.Name = "SlowLogicInputsForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSignalsMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvSignalsMap;
        private Crad.Windows.Forms.Actions.ActionList actionList;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private Crad.Windows.Forms.Actions.Action actAddDP;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private System.Windows.Forms.ToolStripButton toolStripBtnRemove;
        private Crad.Windows.Forms.Actions.Action actAddBool;
        private Crad.Windows.Forms.Actions.Action actAddFloat;
        private System.Windows.Forms.ToolStripDropDownButton tsmiAddSignal;
        private System.Windows.Forms.ToolStripMenuItem addBool;
        private System.Windows.Forms.ToolStripMenuItem addDP;
        private System.Windows.Forms.ToolStripMenuItem addFloat;
        private Crad.Windows.Forms.Actions.Action actAutoLink;
        private System.Windows.Forms.ToolStripButton toolStripBtnAutoLink;
        private System.Windows.Forms.HScrollBar sbInputs;
        private Crad.Windows.Forms.Actions.Action actFilter;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private Crad.Windows.Forms.Actions.Action actMoveLeft;
        private Crad.Windows.Forms.Actions.Action actMoveRight;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
    }
}
