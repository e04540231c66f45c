namespace Melrevio.ARM.Forms
{
    partial class ReportsCompareForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsCompareForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listBoxFile1 = new Melrevio.ARMForms.Controls.ListBoxWithScrollEvent();
            this.listBoxFile2 = new Melrevio.ARMForms.Controls.ListBoxWithScrollEvent();
            this.panelTools = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCompare = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSelectFont = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNextDiff = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrevDiff = new System.Windows.Forms.ToolStripButton();
            this.buttonFile2 = new System.Windows.Forms.Button();
            this.textBoxFile2 = new System.Windows.Forms.TextBox();
            this.buttonFile1 = new System.Windows.Forms.Button();
            this.textBoxFile1 = new System.Windows.Forms.TextBox();
            this.panelWork = new System.Windows.Forms.Panel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelTools.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.panelWork.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listBoxFile1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listBoxFile2);
            // 
            // listBoxFile1
            // 
            resources.ApplyResources(this.listBoxFile1, "listBoxFile1");
            this.listBoxFile1.FormattingEnabled = true;
            this.listBoxFile1.Name = "listBoxFile1";
            this.listBoxFile1.ScrollHandler += new Melrevio.ARMForms.Controls.ScrollEventHandler(this.listBoxFile1_ScrollHandler);
            this.listBoxFile1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxFile1_DrawItem);
            this.listBoxFile1.SelectedIndexChanged += new System.EventHandler(this.listBoxFile1_SelectedIndexChanged);
            // 
            // listBoxFile2
            // 
            resources.ApplyResources(this.listBoxFile2, "listBoxFile2");
            this.listBoxFile2.FormattingEnabled = true;
            this.listBoxFile2.Name = "listBoxFile2";
            this.listBoxFile2.ScrollHandler += new Melrevio.ARMForms.Controls.ScrollEventHandler(this.listBoxFile2_ScrollHandler);
            this.listBoxFile2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxFile2_DrawItem);
            this.listBoxFile2.SelectedIndexChanged += new System.EventHandler(this.listBoxFile2_SelectedIndexChanged);
            // 
            // panelTools
            // 
            this.panelTools.Controls.Add(this.toolStrip);
            this.panelTools.Controls.Add(this.buttonFile2);
            this.panelTools.Controls.Add(this.textBoxFile2);
            this.panelTools.Controls.Add(this.buttonFile1);
            this.panelTools.Controls.Add(this.textBoxFile1);
            resources.ApplyResources(this.panelTools, "panelTools");
            this.panelTools.Name = "panelTools";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCompare,
            this.toolStripButtonSelectFont,
            this.toolStripSeparator1,
            this.toolStripButtonNextDiff,
            this.toolStripButtonPrevDiff});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonCompare
            // 
            this.toolStripButtonCompare.Image = global::Melrevio.ARM.Properties.Resources.CompareReportsImage;
            resources.ApplyResources(this.toolStripButtonCompare, "toolStripButtonCompare");
            this.toolStripButtonCompare.Name = "toolStripButtonCompare";
            this.toolStripButtonCompare.Click += new System.EventHandler(this.toolStripButtonCompare_Click);
            // 
            // toolStripButtonSelectFont
            // 
            this.toolStripButtonSelectFont.Image = global::Melrevio.ARM.Properties.Resources.FontImage;
            resources.ApplyResources(this.toolStripButtonSelectFont, "toolStripButtonSelectFont");
            this.toolStripButtonSelectFont.Name = "toolStripButtonSelectFont";
            this.toolStripButtonSelectFont.Click += new System.EventHandler(this.toolStripButtonSelectFont_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonNextDiff
            // 
            this.toolStripButtonNextDiff.Image = global::Melrevio.ARM.Properties.Resources.NextDifferImage;
            resources.ApplyResources(this.toolStripButtonNextDiff, "toolStripButtonNextDiff");
            this.toolStripButtonNextDiff.Name = "toolStripButtonNextDiff";
            this.toolStripButtonNextDiff.Click += new System.EventHandler(this.toolStripButtonNextDiff_Click);
            // 
            // toolStripButtonPrevDiff
            // 
            this.toolStripButtonPrevDiff.Image = global::Melrevio.ARM.Properties.Resources.PrevDifferImage;
            resources.ApplyResources(this.toolStripButtonPrevDiff, "toolStripButtonPrevDiff");
            this.toolStripButtonPrevDiff.Name = "toolStripButtonPrevDiff";
            this.toolStripButtonPrevDiff.Click += new System.EventHandler(this.toolStripButtonPrevDiff_Click);
            // 
            // buttonFile2
            // 
            resources.ApplyResources(this.buttonFile2, "buttonFile2");
            this.buttonFile2.Name = "buttonFile2";
            this.buttonFile2.UseVisualStyleBackColor = true;
            this.buttonFile2.Click += new System.EventHandler(this.buttonFile2_Click);
            // 
            // textBoxFile2
            // 
            resources.ApplyResources(this.textBoxFile2, "textBoxFile2");
            this.textBoxFile2.Name = "textBoxFile2";
            // 
            // buttonFile1
            // 
            resources.ApplyResources(this.buttonFile1, "buttonFile1");
            this.buttonFile1.Name = "buttonFile1";
            this.buttonFile1.UseVisualStyleBackColor = true;
            this.buttonFile1.Click += new System.EventHandler(this.buttonFile1_Click);
            // 
            // textBoxFile1
            // 
            resources.ApplyResources(this.textBoxFile1, "textBoxFile1");
            this.textBoxFile1.Name = "textBoxFile1";
            // 
            // panelWork
            // 
            this.panelWork.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panelWork, "panelWork");
            this.panelWork.Name = "panelWork";
            // 
            // openFileDialog
            // 
            this.openFileDialog.CheckFileExists = false;
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.FilterIndex = 2;
            // 
            // fontDialog
            // 
            this.fontDialog.Color = System.Drawing.SystemColors.ControlText;
            // 
            // ReportsCompareForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelWork);
            this.Controls.Add(this.panelTools);
            this.Name = "ReportsCompareForm";
            this.Resize += new System.EventHandler(this.ReportsCompareForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelTools.ResumeLayout(false);
            this.panelTools.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelWork.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelTools;
        private System.Windows.Forms.Button buttonFile2;
        private System.Windows.Forms.TextBox textBoxFile2;
        private System.Windows.Forms.Button buttonFile1;
        private System.Windows.Forms.TextBox textBoxFile1;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonCompare;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectFont;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.FontDialog fontDialog;
        private Melrevio.ARMForms.Controls.ListBoxWithScrollEvent listBoxFile1;
        private Melrevio.ARMForms.Controls.ListBoxWithScrollEvent listBoxFile2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonNextDiff;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrevDiff;
    }
}
