namespace Melrevio.CZGForms.Views.OperationalControl
{
    partial class GroupListEditorDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupListEditorDialog));
            this.tsButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.dgvGroups = new System.Windows.Forms.DataGridView();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAdd = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.actUp = new Crad.Windows.Forms.Actions.Action();
            this.actDown = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tsButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.SuspendLayout();
            // 
            // tsButtons
            // 
            this.tsButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4});
            resources.ApplyResources(this.tsButtons, "tsButtons");
            this.tsButtons.Name = "tsButtons";
            // 
            // toolStripButton1
            // 
            this.actionList.SetAction(this.toolStripButton1, this.actAdd);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.actionList.SetAction(this.toolStripButton2, this.actRemove);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            this.actionList.SetAction(this.toolStripButton3, this.actUp);
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.actionList.SetAction(this.toolStripButton4, this.actDown);
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // dgvGroups
            // 
            this.dgvGroups.AllowUserToAddRows = false;
            this.dgvGroups.AllowUserToDeleteRows = false;
            this.dgvGroups.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvGroups, "dgvGroups");
            this.dgvGroups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnName});
            this.dgvGroups.Name = "dgvGroups";
            this.dgvGroups.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvGroups_CellValidating);
            this.dgvGroups.Resize += new System.EventHandler(this.dgvGroups_Resize);
            // 
            // clmnName
            // 
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.MaxInputLength = 60;
            this.clmnName.Name = "clmnName";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.button2_Click);
            // 
            // actionList
            // 
            this.actionList.Actions.Add(this.actAdd);
            this.actionList.Actions.Add(this.actRemove);
            this.actionList.Actions.Add(this.actUp);
            this.actionList.Actions.Add(this.actDown);
            this.actionList.ContainerControl = this;
            // 
            // actAdd
            // 
            this.actAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
            // 
            // actRemove
            // 
            this.actRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            this.actRemove.Update += new System.EventHandler(this.actRemove_Update);
            // 
            // actUp
            // 
            this.actUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.actUp.Execute += new System.EventHandler(this.actUp_Execute);
            this.actUp.Update += new System.EventHandler(this.actUp_Update);
            // 
            // actDown
            // 
            this.actDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.actDown.Execute += new System.EventHandler(this.actDown_Execute);
            this.actDown.Update += new System.EventHandler(this.actDown_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.MaxInputLength = 60;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // GroupListEditorDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dgvGroups);
            this.Controls.Add(this.tsButtons);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupListEditorDialog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GroupListEditorDialog_KeyDown);
            this.tsButtons.ResumeLayout(false);
            this.tsButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip tsButtons;
        private System.Windows.Forms.DataGridView dgvGroups;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private Crad.Windows.Forms.Actions.ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private Crad.Windows.Forms.Actions.Action actUp;
        private Crad.Windows.Forms.Actions.Action actDown;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;
    }
}
