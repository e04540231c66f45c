namespace Melrevio.ARM.Forms
{
    partial class SelectVectorsForVectorsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectVectorsForVectorsForm));
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelWork = new System.Windows.Forms.Panel();
            this.listViewVectors = new System.Windows.Forms.ListView();
            this.columnTransf = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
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
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Font = null;
            this.panelControl.Name = "panelControl";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = null;
            this.buttonOK.AccessibleName = null;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackgroundImage = null;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Font = null;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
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
            // panelWork
            // 
            this.panelWork.AccessibleDescription = null;
            this.panelWork.AccessibleName = null;
            resources.ApplyResources(this.panelWork, "panelWork");
            this.panelWork.BackgroundImage = null;
            this.panelWork.Controls.Add(this.listViewVectors);
            this.panelWork.Font = null;
            this.panelWork.Name = "panelWork";
            // 
            // listViewVectors
            // 
            this.listViewVectors.AccessibleDescription = null;
            this.listViewVectors.AccessibleName = null;
            resources.ApplyResources(this.listViewVectors, "listViewVectors");
            this.listViewVectors.BackgroundImage = null;
            this.listViewVectors.CheckBoxes = true;
            this.listViewVectors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTransf,
            this.columnName});
            this.listViewVectors.Font = null;
            this.listViewVectors.FullRowSelect = true;
            this.listViewVectors.GridLines = true;
            this.listViewVectors.LabelEdit = true;
            this.listViewVectors.Name = "listViewVectors";
            this.listViewVectors.UseCompatibleStateImageBehavior = false;
            this.listViewVectors.View = System.Windows.Forms.View.Details;
            this.listViewVectors.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewVectors_AfterLabelEdit);
            // 
            // columnTransf
            // 
            resources.ApplyResources(this.columnTransf, "columnTransf");
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // SelectVectorsForVectorsForm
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
            this.Icon = null;
            this.Name = "SelectVectorsForVectorsForm";
            this.ShowInTaskbar = false;
            this.panelControl.ResumeLayout(false);
            this.panelWork.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.ListView listViewVectors;
        private System.Windows.Forms.ColumnHeader columnTransf;
        private System.Windows.Forms.ColumnHeader columnName;
    }
}
