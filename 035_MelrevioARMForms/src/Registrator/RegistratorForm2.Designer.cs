using System.Windows.Forms;
namespace Melrevio.ARMForms.Registrator
{
    partial class RegistratorForm2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistratorForm2));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEventsOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrevN = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextN = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarReg = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelRegStat = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemFilterForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSliceForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStateForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Name = "dockPanel";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRefresh,
            this.toolStripButtonReport,
            this.toolStripSeparator1,
            this.toolStripButtonEventsOptions,
            this.toolStripButtonPrevN,
            this.toolStripButtonNextN});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = global::Melrevio.ARMForms.Properties.Resources.RefreshImage;
            resources.ApplyResources(this.toolStripButtonRefresh, "toolStripButtonRefresh");
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripButtonReport
            // 
            this.toolStripButtonReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReport.Image = global::Melrevio.ARMForms.Properties.Resources.RegReportImage;
            resources.ApplyResources(this.toolStripButtonReport, "toolStripButtonReport");
            this.toolStripButtonReport.Name = "toolStripButtonReport";
            this.toolStripButtonReport.Click += new System.EventHandler(this.toolStripButtonReport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonEventsOptions
            // 
            this.toolStripButtonEventsOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonEventsOptions, "toolStripButtonEventsOptions");
            this.toolStripButtonEventsOptions.Image = global::Melrevio.ARMForms.Properties.Resources.FilterEventsOptionImage;
            this.toolStripButtonEventsOptions.Name = "toolStripButtonEventsOptions";
            this.toolStripButtonEventsOptions.Click += new System.EventHandler(this.toolStripButtonEventsOptions_Click);
            // 
            // toolStripButtonPrevN
            // 
            this.toolStripButtonPrevN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPrevN, "toolStripButtonPrevN");
            this.toolStripButtonPrevN.Image = global::Melrevio.ARMForms.Properties.Resources.PreviousEvents16;
            this.toolStripButtonPrevN.Name = "toolStripButtonPrevN";
            this.toolStripButtonPrevN.Click += new System.EventHandler(this.toolStripButtonPrevN_Click);
            // 
            // toolStripButtonNextN
            // 
            this.toolStripButtonNextN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonNextN, "toolStripButtonNextN");
            this.toolStripButtonNextN.Image = global::Melrevio.ARMForms.Properties.Resources.NextEvents16;
            this.toolStripButtonNextN.Name = "toolStripButtonNextN";
            this.toolStripButtonNextN.Click += new System.EventHandler(this.toolStripButtonNextN_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBarReg,
            this.toolStripStatusLabelRegStat});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // toolStripProgressBarReg
            // 
            resources.ApplyResources(this.toolStripProgressBarReg, "toolStripProgressBarReg");
            this.toolStripProgressBarReg.Name = "toolStripProgressBarReg";
            // 
            // toolStripStatusLabelRegStat
            // 
            this.toolStripStatusLabelRegStat.Name = "toolStripStatusLabelRegStat";
            resources.ApplyResources(this.toolStripStatusLabelRegStat, "toolStripStatusLabelRegStat");
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "txt";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFilterForm,
            this.toolStripMenuItemSliceForm,
            this.toolStripMenuItemStateForm});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemFilterForm
            // 
            this.toolStripMenuItemFilterForm.Checked = true;
            this.toolStripMenuItemFilterForm.CheckOnClick = true;
            this.toolStripMenuItemFilterForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemFilterForm.Name = "toolStripMenuItemFilterForm";
            resources.ApplyResources(this.toolStripMenuItemFilterForm, "toolStripMenuItemFilterForm");
            this.toolStripMenuItemFilterForm.Click += new System.EventHandler(this.toolStripMenuItemFilterForm_Click);
            // 
            // toolStripMenuItemSliceForm
            // 
            this.toolStripMenuItemSliceForm.Checked = true;
            this.toolStripMenuItemSliceForm.CheckOnClick = true;
            this.toolStripMenuItemSliceForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemSliceForm.Name = "toolStripMenuItemSliceForm";
            resources.ApplyResources(this.toolStripMenuItemSliceForm, "toolStripMenuItemSliceForm");
            this.toolStripMenuItemSliceForm.Click += new System.EventHandler(this.toolStripMenuItemSliceForm_Click);
            // 
            // toolStripMenuItemStateForm
            // 
            this.toolStripMenuItemStateForm.Checked = true;
            this.toolStripMenuItemStateForm.CheckOnClick = true;
            this.toolStripMenuItemStateForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemStateForm.Name = "toolStripMenuItemStateForm";
            resources.ApplyResources(this.toolStripMenuItemStateForm, "toolStripMenuItemStateForm");
            this.toolStripMenuItemStateForm.Click += new System.EventHandler(this.toolStripMenuItemStateForm_Click);
            // 
            // RegistratorForm2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.KeyPreview = true;
            this.Name = "RegistratorForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegEventsForm_FormClosing);
            this.Shown += new System.EventHandler(this.RegistratorForm_Shown);
            this.Enter += new System.EventHandler(this.RegistratorForm_Enter);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RegistratorForm2_KeyUp);
            this.Leave += new System.EventHandler(this.RegistratorForm_Leave);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonRefresh;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBarReg;
        private ToolStripStatusLabel toolStripStatusLabelRegStat;
        private ToolStripButton toolStripButtonReport;
        private SaveFileDialog saveFileDialog;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem toolStripMenuItemFilterForm;
        private ToolStripMenuItem toolStripMenuItemSliceForm;
        private ToolStripMenuItem toolStripMenuItemStateForm;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonEventsOptions;
        private ToolStripButton toolStripButtonPrevN;
        private ToolStripButton toolStripButtonNextN;
    }
}
