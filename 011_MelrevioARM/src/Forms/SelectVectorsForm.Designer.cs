using System.ComponentModel;
using System.Windows.Forms;

namespace Melrevio.ARM.Forms
{
    partial class SelectVectorsForm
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
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Melrevio.ARM.Forms.SelectVectorsForm));
            this.panelControl = new Panel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.panelWork = new Panel();
            this.listViewVectors = new ListView();
            this.columnHeaderNo = new ColumnHeader();
            this.columnHeaderName = new ColumnHeader();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.toolStripMenuItemClearAll = new ToolStripMenuItem();
            this.toolStripMenuItemSetAll = new ToolStripMenuItem();
            this.panelControl.SuspendLayout();
            this.panelWork.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            base.SuspendLayout();
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            this.buttonOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.panelWork.Controls.Add(this.listViewVectors);
            resources.ApplyResources(this.panelWork, "panelWork");
            this.panelWork.Name = "panelWork";
            this.listViewVectors.CheckBoxes = true;
            this.listViewVectors.Columns.AddRange(new ColumnHeader[] { this.columnHeaderNo, this.columnHeaderName });
            this.listViewVectors.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.listViewVectors, "listViewVectors");
            this.listViewVectors.FullRowSelect = true;
            this.listViewVectors.GridLines = true;
            this.listViewVectors.Name = "listViewVectors";
            this.listViewVectors.UseCompatibleStateImageBehavior = false;
            this.listViewVectors.View = View.Details;
            resources.ApplyResources(this.columnHeaderNo, "columnHeaderNo");
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItemClearAll, this.toolStripMenuItemSetAll });
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.toolStripMenuItemClearAll.Name = "toolStripMenuItemClearAll";
            resources.ApplyResources(this.toolStripMenuItemClearAll, "toolStripMenuItemClearAll");
            this.toolStripMenuItemClearAll.Click += new System.EventHandler(this.toolStripMenuItemClearAll_Click);
            this.toolStripMenuItemSetAll.Name = "toolStripMenuItemSetAll";
            resources.ApplyResources(this.toolStripMenuItemSetAll, "toolStripMenuItemSetAll");
            this.toolStripMenuItemSetAll.Click += new System.EventHandler(this.toolStripMenuItemSetAll_Click);
            base.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.Controls.Add(this.panelWork);
            base.Controls.Add(this.panelControl);
            base.Name = "SelectVectorsForm";
            base.ShowInTaskbar = false;
            this.panelControl.ResumeLayout(false);
            this.panelWork.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ListView listViewVectors;
        private System.Windows.Forms.ColumnHeader columnHeaderNo;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClearAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetAll;
    }
}
