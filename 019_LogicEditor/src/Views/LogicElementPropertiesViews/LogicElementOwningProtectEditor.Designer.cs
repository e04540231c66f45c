namespace LogicEditor.Views.LogicElementPropertiesViews
{
    partial class LogicElementOwningProtectEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicElementOwningProtectEditor));
            this.cmbBxOwningProtect = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbBxOwningProtect
            // 
            resources.ApplyResources(this.cmbBxOwningProtect, "cmbBxOwningProtect");
            this.cmbBxOwningProtect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxOwningProtect.FormattingEnabled = true;
            this.cmbBxOwningProtect.Name = "cmbBxOwningProtect";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // LogicElementOwningProtectEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbBxOwningProtect);
            this.Controls.Add(this.label2);
            this.Name = "LogicElementOwningProtectEditor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbBxOwningProtect;
        private System.Windows.Forms.Label label2;
    }
}
