namespace Melrevio.ARMForms.ADCServices
{
  partial class ADCServiceFormNew
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADCServiceFormNew));
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPageZeroOffset = new System.Windows.Forms.TabPage();
      this.tabPageCoeff = new System.Windows.Forms.TabPage();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonRunCoeffs = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonWriteCoeffs = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonLoad = new System.Windows.Forms.ToolStripButton();
      this.NetworkBlocksButton = new System.Windows.Forms.ToolStripDropDownButton();
      this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
      this.statusStrip1.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripProgressBar});
      resources.ApplyResources(this.statusStrip1, "statusStrip1");
      this.statusStrip1.Name = "statusStrip1";
      // 
      // toolStripProgressBar
      // 
      this.toolStripProgressBar.Name = "toolStripProgressBar";
      resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
      this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tabPageZeroOffset);
      this.tabControl.Controls.Add(this.tabPageCoeff);
      resources.ApplyResources(this.tabControl, "tabControl");
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      // 
      // tabPageZeroOffset
      // 
      resources.ApplyResources(this.tabPageZeroOffset, "tabPageZeroOffset");
      this.tabPageZeroOffset.Name = "tabPageZeroOffset";
      this.tabPageZeroOffset.UseVisualStyleBackColor = true;
      // 
      // tabPageCoeff
      // 
      resources.ApplyResources(this.tabPageCoeff, "tabPageCoeff");
      this.tabPageCoeff.Name = "tabPageCoeff";
      this.tabPageCoeff.UseVisualStyleBackColor = true;
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripButtonRunCoeffs,
        this.toolStripButtonWriteCoeffs,
        this.toolStripButtonUndo,
        this.toolStripButtonSave,
        this.toolStripButtonLoad,
        this.toolStripButtonReset,
        this.NetworkBlocksButton});
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Name = "toolStrip1";
      // 
      // toolStripButtonRunCoeffs
      // 
      resources.ApplyResources(this.toolStripButtonRunCoeffs, "toolStripButtonRunCoeffs");
      this.toolStripButtonRunCoeffs.Image = global::Melrevio.ARMForms.Properties.Resources.CalcCoeffImage;
      this.toolStripButtonRunCoeffs.Name = "toolStripButtonRunCoeffs";
      this.toolStripButtonRunCoeffs.Click += new System.EventHandler(this.ToolStripButtonRunClick);
      // 
      // toolStripButtonWriteCoeffs
      // 
      this.toolStripButtonWriteCoeffs.Image = global::Melrevio.ARMForms.Properties.Resources.load;
      resources.ApplyResources(this.toolStripButtonWriteCoeffs, "toolStripButtonWriteCoeffs");
      this.toolStripButtonWriteCoeffs.Name = "toolStripButtonWriteCoeffs";
      this.toolStripButtonWriteCoeffs.Click += new System.EventHandler(this.toolStripButtonWriteCoeffs_Click);
      // 
      // toolStripButtonUndo
      // 
      this.toolStripButtonUndo.Image = global::Melrevio.ARMForms.Properties.Resources.WriteCoeffsImage;
      resources.ApplyResources(this.toolStripButtonUndo, "toolStripButtonUndo");
      this.toolStripButtonUndo.Name = "toolStripButtonUndo";
      this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
      // 
      // toolStripButtonSave
      // 
      this.toolStripButtonSave.Image = global::Melrevio.ARMForms.Properties.Resources.Save;
      resources.ApplyResources(this.toolStripButtonSave, "toolStripButtonSave");
      this.toolStripButtonSave.Name = "toolStripButtonSave";
      this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
      // 
      // toolStripButtonLoad
      // 
      this.toolStripButtonLoad.Image = global::Melrevio.ARMForms.Properties.Resources.SaveCoeffADC;
      resources.ApplyResources(this.toolStripButtonLoad, "toolStripButtonLoad");
      this.toolStripButtonLoad.Name = "toolStripButtonLoad";
      this.toolStripButtonLoad.Click += new System.EventHandler(this.toolStripButtonLoad_Click);
      // 
      // NetworkBlocksButton
      // 
      resources.ApplyResources(this.NetworkBlocksButton, "NetworkBlocksButton");
      this.NetworkBlocksButton.Name = "NetworkBlocksButton";
      // 
      // toolStripButtonReset
      // 
      this.toolStripButtonReset.Image = global::Melrevio.ARMForms.Properties.Resources.UnCheckAll;
      resources.ApplyResources(this.toolStripButtonReset, "toolStripButtonReset");
      this.toolStripButtonReset.Name = "toolStripButtonReset";
      this.toolStripButtonReset.Click += new System.EventHandler(this.toolStripButtonReset_Click);
      // 
      // ADCServiceFormNew
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.statusStrip1);
      this.Name = "ADCServiceFormNew";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ADCServiceForm_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ADCServiceForm_FormClosed);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.tabControl.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPageCoeff;
    private System.Windows.Forms.TabPage tabPageZeroOffset;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton toolStripButtonRunCoeffs;
    private System.Windows.Forms.ToolStripButton toolStripButtonWriteCoeffs;
    private System.Windows.Forms.ToolStripButton toolStripButtonSave;
    private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
    private System.Windows.Forms.ToolStripButton toolStripButtonLoad;
    private System.Windows.Forms.ToolStripDropDownButton NetworkBlocksButton;
    private System.Windows.Forms.ToolStripButton toolStripButtonReset;
  }
}
