namespace Melrevio.ARM.Forms2
{
    partial class VectorsForm2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectVectors;
        private System.Windows.Forms.ToolStripButton toolStripButtonRotate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAutoScale;
        private System.Windows.Forms.ToolStripButton toolStripButtonIncScale;
        private System.Windows.Forms.ToolStripButton toolStripButtonDecScale;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemVectorParamsForm;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemVectorChannelsForm;
        private System.Windows.Forms.ToolStripMenuItem CopyImageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveImageMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonBackground;
        private System.Windows.Forms.ColorDialog colorDialog;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VectorsForm2));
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
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemVectorParamsForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemVectorChannelsForm = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSelectVectors = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRotate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAutoScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIncScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDecScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBackground = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemVectorParamsForm,
            this.toolStripMenuItemVectorChannelsForm,
            this.CopyImageMenuItem,
            this.SaveImageMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemVectorParamsForm
            // 
            this.toolStripMenuItemVectorParamsForm.Checked = true;
            this.toolStripMenuItemVectorParamsForm.CheckOnClick = true;
            this.toolStripMenuItemVectorParamsForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemVectorParamsForm.Name = "toolStripMenuItemVectorParamsForm";
            resources.ApplyResources(this.toolStripMenuItemVectorParamsForm, "toolStripMenuItemVectorParamsForm");
            this.toolStripMenuItemVectorParamsForm.Click += new System.EventHandler(this.toolStripMenuItemVectorParamsForm_Click);
            // 
            // toolStripMenuItemVectorChannelsForm
            // 
            this.toolStripMenuItemVectorChannelsForm.Checked = true;
            this.toolStripMenuItemVectorChannelsForm.CheckOnClick = true;
            this.toolStripMenuItemVectorChannelsForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemVectorChannelsForm.Name = "toolStripMenuItemVectorChannelsForm";
            resources.ApplyResources(this.toolStripMenuItemVectorChannelsForm, "toolStripMenuItemVectorChannelsForm");
            this.toolStripMenuItemVectorChannelsForm.Click += new System.EventHandler(this.toolStripMenuItemVectorChannelsForm_Click);
            // 
            // CopyImageMenuItem
            // 
            this.CopyImageMenuItem.Name = "CopyImageMenuItem";
            resources.ApplyResources(this.CopyImageMenuItem, "CopyImageMenuItem");
            this.CopyImageMenuItem.Click += new System.EventHandler(this.CopyImage_Click);
            // 
            // SaveImageMenuItem
            // 
            this.SaveImageMenuItem.Name = "SaveImageMenuItem";
            resources.ApplyResources(this.SaveImageMenuItem, "SaveImageMenuItem");
            this.SaveImageMenuItem.Click += new System.EventHandler(this.SaveImageMenuItem_Click);
            // 
            // dockPanel
            // 
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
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
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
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
            this.toolStripButtonSelectVectors,
            this.toolStripSeparator2,
            this.toolStripButtonRotate,
            this.toolStripSeparator1,
            this.toolStripButtonAutoScale,
            this.toolStripButtonIncScale,
            this.toolStripButtonDecScale,
            this.toolStripButtonBackground});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonSelectVectors
            // 
            this.toolStripButtonSelectVectors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelectVectors.Image = global::Melrevio.ARM.Properties.Resources.SelectVectorsImage;
            resources.ApplyResources(this.toolStripButtonSelectVectors, "toolStripButtonSelectVectors");
            this.toolStripButtonSelectVectors.Name = "toolStripButtonSelectVectors";
            this.toolStripButtonSelectVectors.Click += new System.EventHandler(this.toolStripButtonSelectVectors_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonRotate
            // 
            this.toolStripButtonRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRotate.Image = global::Melrevio.ARM.Properties.Resources.RotateImage;
            resources.ApplyResources(this.toolStripButtonRotate, "toolStripButtonRotate");
            this.toolStripButtonRotate.Name = "toolStripButtonRotate";
            this.toolStripButtonRotate.Click += new System.EventHandler(this.toolStripButtonRotate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonAutoScale
            // 
            this.toolStripButtonAutoScale.Checked = true;
            this.toolStripButtonAutoScale.CheckOnClick = true;
            this.toolStripButtonAutoScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonAutoScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAutoScale.Image = global::Melrevio.ARM.Properties.Resources.ZoomImage;
            resources.ApplyResources(this.toolStripButtonAutoScale, "toolStripButtonAutoScale");
            this.toolStripButtonAutoScale.Name = "toolStripButtonAutoScale";
            this.toolStripButtonAutoScale.Click += new System.EventHandler(this.toolStripButtonAutoScale_Click);
            // 
            // toolStripButtonIncScale
            // 
            this.toolStripButtonIncScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonIncScale, "toolStripButtonIncScale");
            this.toolStripButtonIncScale.Image = global::Melrevio.ARM.Properties.Resources.ZoomPlusImage;
            this.toolStripButtonIncScale.Name = "toolStripButtonIncScale";
            this.toolStripButtonIncScale.Click += new System.EventHandler(this.toolStripButtonIncScale_Click);
            // 
            // toolStripButtonDecScale
            // 
            this.toolStripButtonDecScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDecScale, "toolStripButtonDecScale");
            this.toolStripButtonDecScale.Image = global::Melrevio.ARM.Properties.Resources.ZoomMinusImage;
            this.toolStripButtonDecScale.Name = "toolStripButtonDecScale";
            this.toolStripButtonDecScale.Click += new System.EventHandler(this.toolStripButtonDecScale_Click);
            // 
            // toolStripButtonBackground
            // 
            this.toolStripButtonBackground.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBackground.Image = global::Melrevio.ARM.Properties.Resources.BackgroundImage;
            resources.ApplyResources(this.toolStripButtonBackground, "toolStripButtonBackground");
            this.toolStripButtonBackground.Name = "toolStripButtonBackground";
            this.toolStripButtonBackground.Click += new System.EventHandler(this.toolStripButtonBackground_Click);
            // 
            // VectorsForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolStrip);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "VectorsForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VectorsForm_FormClosing);
            this.Shown += new System.EventHandler(this.VectorsForm_Shown);
            this.Enter += new System.EventHandler(this.VectorsForm_Enter);
            this.Leave += new System.EventHandler(this.VectorsForm_Leave);
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
