namespace Melrevio.CZGForms
{
    partial class MMSClientSettingsForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MMSClientSettingsForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tvDevContainer = new System.Windows.Forms.TreeView();
            this.cmTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.panel5 = new System.Windows.Forms.Panel();
            this.tcEditorControls = new System.Windows.Forms.TabControl();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.actList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actClear = new Crad.Windows.Forms.Actions.Action();
            this.actMoveDown = new Crad.Windows.Forms.Actions.Action();
            this.actMoveUp = new Crad.Windows.Forms.Actions.Action();
            this.actExpand = new Crad.Windows.Forms.Actions.Action();
            this.actCollapse = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.actAddIED = new Crad.Windows.Forms.Actions.Action();
            this.actAddLD = new Crad.Windows.Forms.Actions.Action();
            this.actAddDS = new Crad.Windows.Forms.Actions.Action();
            this.actAddReport = new Crad.Windows.Forms.Actions.Action();
            this.actCloseTab = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.cmTree.SuspendLayout();
            this.panel5.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainer1.Panel1.Controls.Add(this.panel4);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel5);
            this.splitContainer1.Panel2.Controls.Add(this.toolStrip2);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton6,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton5});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton6
            // 
            this.actList.SetAction(this.toolStripButton6, this.actClear);
            this.toolStripButton6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = global::Melrevio.CZGForms.Properties.Resources.clear_512;
            resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
            this.toolStripButton6.Name = "toolStripButton6";
            // 
            // toolStripButton2
            // 
            this.actList.SetAction(this.toolStripButton2, this.actMoveDown);
            this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            this.actList.SetAction(this.toolStripButton3, this.actMoveUp);
            this.toolStripButton3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.actList.SetAction(this.toolStripButton4, this.actExpand);
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.arrowGreen;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripButton5
            // 
            this.actList.SetAction(this.toolStripButton5, this.actCollapse);
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = global::Melrevio.CZGForms.Properties.Resources.arrowGreen11;
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Name = "toolStripButton5";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.tvDevContainer);
            this.panel4.Name = "panel4";
            // 
            // tvDevContainer
            // 
            this.tvDevContainer.ContextMenuStrip = this.cmTree;
            resources.ApplyResources(this.tvDevContainer, "tvDevContainer");
            this.tvDevContainer.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvDevContainer.HideSelection = false;
            this.tvDevContainer.ImageList = this.imgList;
            this.tvDevContainer.Name = "tvDevContainer";
            this.tvDevContainer.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvDevContainer_DrawNode);
            this.tvDevContainer.Leave += new System.EventHandler(this.tvDevContainer_Leave);
            this.tvDevContainer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvDevContainer_MouseDoubleClick);
            this.tvDevContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvDevContainer_MouseDown);
            // 
            // cmTree
            // 
            this.cmTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem5});
            this.cmTree.Name = "cmTree";
            resources.ApplyResources(this.cmTree, "cmTree");
            this.cmTree.Opening += new System.ComponentModel.CancelEventHandler(this.cmTree_Opening);
            // 
            // removeToolStripMenuItem
            // 
            this.actList.SetAction(this.removeToolStripMenuItem, this.actRemove);
            this.removeToolStripMenuItem.Image = global::Melrevio.CZGForms.Properties.Resources.Wrong3;
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            this.actList.SetAction(this.toolStripMenuItem1, this.actAddIED);
            this.toolStripMenuItem1.Image = global::Melrevio.CZGForms.Properties.Resources.router;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem2
            // 
            this.actList.SetAction(this.toolStripMenuItem2, this.actAddLD);
            this.toolStripMenuItem2.Image = global::Melrevio.CZGForms.Properties.Resources.LD2;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // toolStripMenuItem3
            // 
            this.actList.SetAction(this.toolStripMenuItem3, this.actAddDS);
            this.toolStripMenuItem3.Image = global::Melrevio.CZGForms.Properties.Resources.DS;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItem5
            // 
            this.actList.SetAction(this.toolStripMenuItem5, this.actAddReport);
            this.toolStripMenuItem5.Image = global::Melrevio.CZGForms.Properties.Resources.RC;
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "router.png");
            this.imgList.Images.SetKeyName(1, "LD2.png");
            this.imgList.Images.SetKeyName(2, "DS.png");
            this.imgList.Images.SetKeyName(3, "Wrong.png");
            this.imgList.Images.SetKeyName(4, "RC.png");
            this.imgList.Images.SetKeyName(5, "RCb.png");
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tcEditorControls);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // tcEditorControls
            // 
            resources.ApplyResources(this.tcEditorControls, "tcEditorControls");
            this.tcEditorControls.ImageList = this.imgList;
            this.tcEditorControls.Name = "tcEditorControls";
            this.tcEditorControls.SelectedIndex = 0;
            this.tcEditorControls.SelectedIndexChanged += new System.EventHandler(this.tcEditorControls_SelectedIndexChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1});
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.Name = "toolStrip2";
            // 
            // toolStripButton1
            // 
            this.actList.SetAction(this.toolStripButton1, this.actCloseTab);
            this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Name = "label1";
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::Melrevio.CZGForms.Properties.Resources.mmsclient;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Name = "panel2";
            // 
            // actList
            // 
            this.actList.Actions.Add(this.actRemove);
            this.actList.Actions.Add(this.actAddIED);
            this.actList.Actions.Add(this.actAddLD);
            this.actList.Actions.Add(this.actAddDS);
            this.actList.Actions.Add(this.actCloseTab);
            this.actList.Actions.Add(this.actMoveUp);
            this.actList.Actions.Add(this.actMoveDown);
            this.actList.Actions.Add(this.actExpand);
            this.actList.Actions.Add(this.actCollapse);
            this.actList.Actions.Add(this.actClear);
            this.actList.Actions.Add(this.actAddReport);
            this.actList.ContainerControl = this;
            // 
            // actClear
            // 
            this.actClear.Execute += new System.EventHandler(this.actClear_Execute);
            this.actClear.Update += new System.EventHandler(this.actClear_Update);
            // 
            // actMoveDown
            // 
            this.actMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.actMoveDown.Execute += new System.EventHandler(this.actMoveDown_Execute);
            this.actMoveDown.Update += new System.EventHandler(this.actMoveDown_Update);
            // 
            // actMoveUp
            // 
            this.actMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.actMoveUp.Execute += new System.EventHandler(this.actMoveUp_Execute);
            this.actMoveUp.Update += new System.EventHandler(this.actMoveUp_Update);
            // 
            // actExpand
            // 
            this.actExpand.Image = global::Melrevio.CZGForms.Properties.Resources.arrowGreen;
            this.actExpand.Execute += new System.EventHandler(this.actExpand_Execute);
            this.actExpand.Update += new System.EventHandler(this.actExpand_Update);
            // 
            // actCollapse
            // 
            this.actCollapse.Image = global::Melrevio.CZGForms.Properties.Resources.arrowGreen11;
            this.actCollapse.Execute += new System.EventHandler(this.actCollapse_Execute);
            this.actCollapse.Update += new System.EventHandler(this.actCollapse_Update);
            // 
            // actRemove
            // 
            this.actRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Wrong3;
            resources.ApplyResources(this.actRemove, "actRemove");
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            // 
            // actAddIED
            // 
            this.actAddIED.Image = global::Melrevio.CZGForms.Properties.Resources.router;
            resources.ApplyResources(this.actAddIED, "actAddIED");
            this.actAddIED.Execute += new System.EventHandler(this.actAddIED_Execute);
            this.actAddIED.Update += new System.EventHandler(this.actAddIED_Update);
            // 
            // actAddLD
            // 
            this.actAddLD.Image = global::Melrevio.CZGForms.Properties.Resources.LD2;
            resources.ApplyResources(this.actAddLD, "actAddLD");
            this.actAddLD.Execute += new System.EventHandler(this.actAddLD_Execute);
            this.actAddLD.Update += new System.EventHandler(this.actAddIED_Update);
            // 
            // actAddDS
            // 
            this.actAddDS.Image = global::Melrevio.CZGForms.Properties.Resources.DS;
            resources.ApplyResources(this.actAddDS, "actAddDS");
            this.actAddDS.Execute += new System.EventHandler(this.actAddDS_Execute);
            this.actAddDS.Update += new System.EventHandler(this.actAddIED_Update);
            // 
            // actAddReport
            // 
            this.actAddReport.Image = global::Melrevio.CZGForms.Properties.Resources.RC;
            resources.ApplyResources(this.actAddReport, "actAddReport");
            this.actAddReport.Execute += new System.EventHandler(this.actAddReport_Execute);
            this.actAddReport.Update += new System.EventHandler(this.actAddIED_Update);
            // 
            // actCloseTab
            // 
            this.actCloseTab.Image = ((System.Drawing.Image)(resources.GetObject("actCloseTab.Image")));
            resources.ApplyResources(this.actCloseTab, "actCloseTab");
            this.actCloseTab.Execute += new System.EventHandler(this.actCloseTab_Execute);
            this.actCloseTab.Update += new System.EventHandler(this.actCloseTab_Update);
            // 
            // MMSClientSettingsForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MMSClientSettingsForm";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MMSClientSettingsForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MMSClientSettingsForm_DragEnter);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.cmTree.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel4;
        private Crad.Windows.Forms.Actions.ActionList actList;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TreeView tvDevContainer;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.ContextMenuStrip cmTree;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.TabControl tcEditorControls;
        private Crad.Windows.Forms.Actions.Action actAddIED;
        private Crad.Windows.Forms.Actions.Action actAddLD;
        private Crad.Windows.Forms.Actions.Action actAddDS;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private Crad.Windows.Forms.Actions.Action actCloseTab;
        private Crad.Windows.Forms.Actions.Action actMoveUp;
        private Crad.Windows.Forms.Actions.Action actMoveDown;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private Crad.Windows.Forms.Actions.Action actExpand;
        private Crad.Windows.Forms.Actions.Action actCollapse;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private Crad.Windows.Forms.Actions.Action actClear;
        private Crad.Windows.Forms.Actions.Action actAddReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
    }
}
