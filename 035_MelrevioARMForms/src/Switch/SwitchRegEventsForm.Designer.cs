namespace Melrevio.ARMForms.Switch
{
    partial class SwitchRegEventsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchRegEventsForm));
            this.listViewSwitchEvents = new System.Windows.Forms.ListView();
            this.columnDateTime = new System.Windows.Forms.ColumnHeader();
            this.columnPhase = new System.Windows.Forms.ColumnHeader();
            this.columnState = new System.Windows.Forms.ColumnHeader();
            this.columnValue = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.ProgerssBarPanel = new System.Windows.Forms.Panel();
            this.LabelDataUpdate = new System.Windows.Forms.Label();
            this.PrgssBarDataUpdate = new System.Windows.Forms.ProgressBar();
            this.ProgerssBarPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewSwitchEvents
            // 
            this.listViewSwitchEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDateTime,
            this.columnPhase,
            this.columnState,
            this.columnValue});
            resources.ApplyResources(this.listViewSwitchEvents, "listViewSwitchEvents");
            this.listViewSwitchEvents.FullRowSelect = true;
            this.listViewSwitchEvents.GridLines = true;
            this.listViewSwitchEvents.HideSelection = false;
            this.listViewSwitchEvents.MultiSelect = false;
            this.listViewSwitchEvents.Name = "listViewSwitchEvents";
            this.listViewSwitchEvents.SmallImageList = this.imageList;
            this.listViewSwitchEvents.UseCompatibleStateImageBehavior = false;
            this.listViewSwitchEvents.View = System.Windows.Forms.View.Details;
            this.listViewSwitchEvents.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSwitchEvents_ColumnClick);
            this.listViewSwitchEvents.SelectedIndexChanged += new System.EventHandler(this.listViewSwitchEvents_SelectedIndexChanged);
            // 
            // columnDateTime
            // 
            resources.ApplyResources(this.columnDateTime, "columnDateTime");
            // 
            // columnPhase
            // 
            resources.ApplyResources(this.columnPhase, "columnPhase");
            // 
            // columnState
            // 
            resources.ApplyResources(this.columnState, "columnState");
            // 
            // columnValue
            // 
            resources.ApplyResources(this.columnValue, "columnValue");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList.Images.SetKeyName(0, "LedOnImage.bmp");
            this.imageList.Images.SetKeyName(1, "LEDOffImage.bmp");
            this.imageList.Images.SetKeyName(2, "LedResetImage.bmp");
            // 
            // ProgerssBarPanel
            // 
            this.ProgerssBarPanel.Controls.Add(this.LabelDataUpdate);
            this.ProgerssBarPanel.Controls.Add(this.PrgssBarDataUpdate);
            resources.ApplyResources(this.ProgerssBarPanel, "ProgerssBarPanel");
            this.ProgerssBarPanel.Name = "ProgerssBarPanel";
            // 
            // LabelDataUpdate
            // 
            resources.ApplyResources(this.LabelDataUpdate, "LabelDataUpdate");
            this.LabelDataUpdate.Name = "LabelDataUpdate";
            // 
            // PrgssBarDataUpdate
            // 
            resources.ApplyResources(this.PrgssBarDataUpdate, "PrgssBarDataUpdate");
            this.PrgssBarDataUpdate.MarqueeAnimationSpeed = 30;
            this.PrgssBarDataUpdate.Name = "PrgssBarDataUpdate";
            this.PrgssBarDataUpdate.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // SwitchRegEventsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewSwitchEvents);
            this.Controls.Add(this.ProgerssBarPanel);
            this.Name = "SwitchRegEventsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SwitchRegEventsForm_FormClosing);
            this.ProgerssBarPanel.ResumeLayout(false);
            this.ProgerssBarPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView listViewSwitchEvents;
        private System.Windows.Forms.ColumnHeader columnDateTime;
        private System.Windows.Forms.ColumnHeader columnState;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ColumnHeader columnValue;
        private System.Windows.Forms.ColumnHeader columnPhase;
        private System.Windows.Forms.Panel ProgerssBarPanel;
        private System.Windows.Forms.Label LabelDataUpdate;
        private System.Windows.Forms.ProgressBar PrgssBarDataUpdate;
    }
}
