namespace Melrevio.ARMForms.MenuEditor
{
    partial class MenuNodeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuNodeForm));
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelWork = new System.Windows.Forms.Panel();
            this.panelCommonProps = new System.Windows.Forms.Panel();
            this.comboBoxIcon = new System.Windows.Forms.ComboBox();
            this.textBoxMenuName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelFormProps = new System.Windows.Forms.Panel();
            this.comboBoxLinkedForm = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panelControl.SuspendLayout();
            this.panelWork.SuspendLayout();
            this.panelCommonProps.SuspendLayout();
            this.panelFormProps.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelWork
            // 
            this.panelWork.Controls.Add(this.panelCommonProps);
            this.panelWork.Controls.Add(this.panelFormProps);
            resources.ApplyResources(this.panelWork, "panelWork");
            this.panelWork.Name = "panelWork";
            // 
            // panelCommonProps
            // 
            this.panelCommonProps.Controls.Add(this.comboBoxIcon);
            this.panelCommonProps.Controls.Add(this.textBoxMenuName);
            this.panelCommonProps.Controls.Add(this.label2);
            this.panelCommonProps.Controls.Add(this.label1);
            resources.ApplyResources(this.panelCommonProps, "panelCommonProps");
            this.panelCommonProps.Name = "panelCommonProps";
            // 
            // comboBoxIcon
            // 
            this.comboBoxIcon.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIcon.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxIcon, "comboBoxIcon");
            this.comboBoxIcon.Name = "comboBoxIcon";
            this.comboBoxIcon.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox1_DrawItem);
            // 
            // textBoxMenuName
            // 
            resources.ApplyResources(this.textBoxMenuName, "textBoxMenuName");
            this.textBoxMenuName.Name = "textBoxMenuName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelFormProps
            // 
            this.panelFormProps.Controls.Add(this.comboBoxLinkedForm);
            this.panelFormProps.Controls.Add(this.label3);
            resources.ApplyResources(this.panelFormProps, "panelFormProps");
            this.panelFormProps.Name = "panelFormProps";
            // 
            // comboBoxLinkedForm
            // 
            this.comboBoxLinkedForm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLinkedForm.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLinkedForm, "comboBoxLinkedForm");
            this.comboBoxLinkedForm.Name = "comboBoxLinkedForm";
            this.comboBoxLinkedForm.MouseHover += new System.EventHandler(this.comboBoxLinkedForm_MouseHover);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // MenuNodeForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelWork);
            this.Controls.Add(this.panelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuNodeForm";
            this.ShowInTaskbar = false;
            this.panelControl.ResumeLayout(false);
            this.panelWork.ResumeLayout(false);
            this.panelCommonProps.ResumeLayout(false);
            this.panelCommonProps.PerformLayout();
            this.panelFormProps.ResumeLayout(false);
            this.panelFormProps.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panelCommonProps;
        private System.Windows.Forms.ComboBox comboBoxIcon;
        private System.Windows.Forms.TextBox textBoxMenuName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelFormProps;
        private System.Windows.Forms.ComboBox comboBoxLinkedForm;
        private System.Windows.Forms.Label label3;
    }
}
