namespace Melrevio.ARM.Forms2
{
  partial class ProtectGraphForm2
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtectGraphForm2));
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonSettingsButton = new System.Windows.Forms.ToolStripButton();
      this.panel = new Melrevio.Common.AntiFlickerControls.PanelNf();
      this.toolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip
      // 
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSettingsButton});
      resources.ApplyResources(this.toolStrip, "toolStrip");
      this.toolStrip.Name = "toolStrip";
      // 
      // toolStripButtonSettingsButton
      // 
      resources.ApplyResources(this.toolStripButtonSettingsButton, "toolStripButtonSettingsButton");
      this.toolStripButtonSettingsButton.Name = "toolStripButtonSettingsButton";
      this.toolStripButtonSettingsButton.Click += new System.EventHandler(this.toolStripButtonSettingsButton_Click);
      // 
      // panel
      // 
      resources.ApplyResources(this.panel, "panel");
      ((System.Windows.Forms.Control)this.panel).Name = "panel";
      // 
      // ProtectGraphForm2
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel);
      this.Controls.Add(this.toolStrip);
      this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
      this.HideOnClose = true;
      this.Name = "ProtectGraphForm2";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProtectGraphForm2_FormClosing);
      this.Load += new System.EventHandler(this.ProtectGraphForm_Load);
      this.Resize += new System.EventHandler(this.ProtectGraphForm_Resize);
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripButton toolStripButtonSettingsButton;
    private Melrevio.Common.AntiFlickerControls.PanelNf panel;
  }
}
