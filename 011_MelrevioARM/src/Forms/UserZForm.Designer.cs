namespace Melrevio.ARM.Forms
{
    partial class UserZForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ComboBox comboBoxIs;
        private System.Windows.Forms.ComboBox comboBoxUs;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserZForm));
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelWork = new System.Windows.Forms.Panel();
            this.comboBoxIs = new System.Windows.Forms.ComboBox();
            this.comboBoxUs = new System.Windows.Forms.ComboBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelControl.SuspendLayout();
            this.panelWork.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.AccessibleDescription = null;
            this.panelControl.AccessibleName = null;
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.BackgroundImage = null;
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Font = null;
            this.panelControl.Name = "panelControl";
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = null;
            this.buttonOK.AccessibleName = null;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackgroundImage = null;
            this.buttonOK.Font = null;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelWork
            // 
            this.panelWork.AccessibleDescription = null;
            this.panelWork.AccessibleName = null;
            resources.ApplyResources(this.panelWork, "panelWork");
            this.panelWork.BackgroundImage = null;
            this.panelWork.Controls.Add(this.comboBoxIs);
            this.panelWork.Controls.Add(this.comboBoxUs);
            this.panelWork.Controls.Add(this.textBoxName);
            this.panelWork.Controls.Add(this.label3);
            this.panelWork.Controls.Add(this.label2);
            this.panelWork.Controls.Add(this.label1);
            this.panelWork.Font = null;
            this.panelWork.Name = "panelWork";
            // 
            // comboBoxIs
            // 
            this.comboBoxIs.AccessibleDescription = null;
            this.comboBoxIs.AccessibleName = null;
            resources.ApplyResources(this.comboBoxIs, "comboBoxIs");
            this.comboBoxIs.BackgroundImage = null;
            this.comboBoxIs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIs.Font = null;
            this.comboBoxIs.FormattingEnabled = true;
            this.comboBoxIs.Name = "comboBoxIs";
            // 
            // comboBoxUs
            // 
            this.comboBoxUs.AccessibleDescription = null;
            this.comboBoxUs.AccessibleName = null;
            resources.ApplyResources(this.comboBoxUs, "comboBoxUs");
            this.comboBoxUs.BackgroundImage = null;
            this.comboBoxUs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUs.Font = null;
            this.comboBoxUs.FormattingEnabled = true;
            this.comboBoxUs.Name = "comboBoxUs";
            // 
            // textBoxName
            // 
            this.textBoxName.AccessibleDescription = null;
            this.textBoxName.AccessibleName = null;
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.BackgroundImage = null;
            this.textBoxName.Font = null;
            this.textBoxName.Name = "textBoxName";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // UserZForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelWork);
            this.Controls.Add(this.panelControl);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserZForm";
            this.ShowInTaskbar = false;
            this.panelControl.ResumeLayout(false);
            this.panelWork.ResumeLayout(false);
            this.panelWork.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
