namespace Melrevio.CZGForms
{
  partial class OffMatrixView2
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OffMatrixView2));
      this.применитьЗначениеДляВсехГруппToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tabControlSelectSettingsGroup = new System.Windows.Forms.TabControl();
      this.SuspendLayout();
      // 
      // применитьЗначениеДляВсехГруппToolStripMenuItem
      // 
      this.применитьЗначениеДляВсехГруппToolStripMenuItem.Name = "применитьЗначениеДляВсехГруппToolStripMenuItem";
      resources.ApplyResources(this.применитьЗначениеДляВсехГруппToolStripMenuItem, "применитьЗначениеДляВсехГруппToolStripMenuItem");
      // 
      // tabControlSelectSettingsGroup
      // 
      this.tabControlSelectSettingsGroup.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
      resources.ApplyResources(this.tabControlSelectSettingsGroup, "tabControlSelectSettingsGroup");
      this.tabControlSelectSettingsGroup.Name = "tabControlSelectSettingsGroup";
      this.tabControlSelectSettingsGroup.SelectedIndex = 0;
      this.tabControlSelectSettingsGroup.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlSelectSettingsGroup_DrawItem);
      this.tabControlSelectSettingsGroup.SelectedIndexChanged += new System.EventHandler(this.tabControlSelectSettingsGroup_SelectedIndexChanged);
      // 
      // OffMatrixView2
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tabControlSelectSettingsGroup);
      this.Name = "OffMatrixView2";
      this.Controls.SetChildIndex(this.tabControlSelectSettingsGroup, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.ToolStripMenuItem применитьЗначениеДляВсехГруппToolStripMenuItem;
    private System.Windows.Forms.TabControl tabControlSelectSettingsGroup;
  }
}
