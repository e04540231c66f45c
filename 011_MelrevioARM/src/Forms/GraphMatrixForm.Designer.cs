namespace Melrevio.ARM.Forms
{
	partial class GraphMatrixForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel panelIMOS;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panelBlocks;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxMode;
        private ARMForms.Controls.LegendPanel legendPanel1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphMatrixForm));
            this.panelIMOS = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelBlocks = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxMode = new System.Windows.Forms.ToolStripComboBox();
            this.legendPanel1 = new Melrevio.ARMForms.Controls.LegendPanel();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelIMOS
            // 
            resources.ApplyResources(this.panelIMOS, "panelIMOS");
            this.panelIMOS.Name = "panelIMOS";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panelBlocks
            // 
            resources.ApplyResources(this.panelBlocks, "panelBlocks");
            this.panelBlocks.Name = "panelBlocks";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripComboBoxMode});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripComboBoxMode
            // 
            this.toolStripComboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.toolStripComboBoxMode, "toolStripComboBoxMode");
            this.toolStripComboBoxMode.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBoxMode.Items"),
            resources.GetString("toolStripComboBoxMode.Items1"),
            resources.GetString("toolStripComboBoxMode.Items2"),
            resources.GetString("toolStripComboBoxMode.Items3")});
            this.toolStripComboBoxMode.Name = "toolStripComboBoxMode";
            this.toolStripComboBoxMode.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxMode_SelectedIndexChanged);
            // 
            // legendPanel1
            // 
            resources.ApplyResources(this.legendPanel1, "legendPanel1");
            this.legendPanel1.Name = "legendPanel1";
            // 
            // GraphMatrixForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBlocks);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelIMOS);
            this.Controls.Add(this.legendPanel1);
            this.Controls.Add(this.toolStrip);
            this.Name = "GraphMatrixForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GraphMatrixForm_FormClosing);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

	}
}
