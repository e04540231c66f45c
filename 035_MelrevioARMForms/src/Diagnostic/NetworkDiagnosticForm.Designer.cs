using Melrevio.Common.AntiFlickerControls;

namespace Melrevio.ARMForms.Diagnostic
{
    using System.Windows.Forms;

    /// <summary>
    /// Диагностическая форма, показывающая счётчики МЭК-61850, Ethernet-IP, DNP.
    /// </summary>
    partial class NetworkDiagnosticForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkDiagnosticForm));
            this.listViewSerial = new ListViewNf();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxProtocol = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewSerial
            // 
            resources.ApplyResources(this.listViewSerial, "listViewSerial");
            this.listViewSerial.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderValue});
            this.listViewSerial.FullRowSelect = true;
            this.listViewSerial.GridLines = true;
            this.listViewSerial.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewSerial.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewSerial.Groups1"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewSerial.Groups2")))});
            this.listViewSerial.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewSerial.MultiSelect = false;
            this.listViewSerial.Name = "listViewSerial";
            this.listViewSerial.UseCompatibleStateImageBehavior = false;
            this.listViewSerial.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // columnHeaderValue
            // 
            resources.ApplyResources(this.columnHeaderValue, "columnHeaderValue");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxProtocol
            // 
            this.comboBoxProtocol.DisplayMember = "Name";
            this.comboBoxProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProtocol.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxProtocol, "comboBoxProtocol");
            this.comboBoxProtocol.Name = "comboBoxProtocol";
            this.comboBoxProtocol.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.comboBoxProtocol);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Name = "panel1";
            // 
            // NetworkDiagnosticForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewSerial);
            this.Controls.Add(this.panel1);
            this.Name = "NetworkDiagnosticForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NetworkDiagnosticForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ListViewNf listViewSerial;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private Label label1;
        private ComboBox comboBoxProtocol;
        private Panel panel1;
    }
}
