namespace Melrevio.CZGForms
{
    partial class AddSubChainsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSubChainsForm));
            this.cmbBxChain1 = new System.Windows.Forms.ComboBox();
            this.cmbBxChain2 = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.operationSignLabel = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxPhases = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cmbBxChain1
            // 
            resources.ApplyResources(this.cmbBxChain1, "cmbBxChain1");
            this.cmbBxChain1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxChain1.FormattingEnabled = true;
            this.cmbBxChain1.Name = "cmbBxChain1";
            this.cmbBxChain1.SelectionChangeCommitted += new System.EventHandler(this.cmbBxChain1_SelectedIndexChanged);
            // 
            // cmbBxChain2
            // 
            resources.ApplyResources(this.cmbBxChain2, "cmbBxChain2");
            this.cmbBxChain2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxChain2.FormattingEnabled = true;
            this.cmbBxChain2.Name = "cmbBxChain2";
            this.cmbBxChain2.SelectionChangeCommitted += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // operationSignLabel
            // 
            resources.ApplyResources(this.operationSignLabel, "operationSignLabel");
            this.operationSignLabel.Name = "operationSignLabel";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBoxPhases
            // 
            resources.ApplyResources(this.checkBoxPhases, "checkBoxPhases");
            this.checkBoxPhases.Name = "checkBoxPhases";
            this.checkBoxPhases.UseVisualStyleBackColor = true;
            this.checkBoxPhases.CheckedChanged += new System.EventHandler(this.checkBoxPhases_CheckedChanged);
            // 
            // AddSubChainsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkBoxPhases);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.operationSignLabel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbBxChain2);
            this.Controls.Add(this.cmbBxChain1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSubChainsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddSubChainsForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cmbBxChain1;
        private System.Windows.Forms.ComboBox cmbBxChain2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label operationSignLabel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxPhases;
    }
}
