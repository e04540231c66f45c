namespace Melrevio.ARM
{
    partial class AnalogueMeasuresForm
    {
        /// <summary>
        /// Контейнер компонентов формы
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы должны быть освобождены</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalogueMeasuresForm));
            this.listViewMeasures = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemMeasuresQuickSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAnMeas = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAllShow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSelColumns = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUseRC = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonIncrDig = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDecrDig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowSelected = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIncFont = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDecFont = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveMeasures = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip.SuspendLayout();
            this.toolStripAnMeas.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewMeasures
            // 
            this.listViewMeasures.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewMeasures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listViewMeasures.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.listViewMeasures, "listViewMeasures");
            this.listViewMeasures.FullRowSelect = true;
            this.listViewMeasures.GridLines = true;
            this.listViewMeasures.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewMeasures.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewMeasures.Groups1")))});
            this.listViewMeasures.Name = "listViewMeasures";
            this.listViewMeasures.OwnerDraw = true;
            this.listViewMeasures.ShowGroups = false;
            this.listViewMeasures.ShowItemToolTips = true;
            this.listViewMeasures.UseCompatibleStateImageBehavior = false;
            this.listViewMeasures.View = System.Windows.Forms.View.Details;
            this.listViewMeasures.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listViewMeasures_ColumnWidthChanged);
            this.listViewMeasures.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listViewMeasures_ColumnWidthChanging);
            this.listViewMeasures.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listViewMeasures_DrawColumnHeader);
            this.listViewMeasures.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewMeasures_DrawSubItem);
            this.listViewMeasures.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.listViewMeasures_ItemMouseHover);
            this.listViewMeasures.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewMeasures_ItemSelectionChanged);
            this.listViewMeasures.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewMeasures_KeyDown);
            this.listViewMeasures.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewMeasures_KeyUp);
            this.listViewMeasures.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewMeasures_MouseDown);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMeasuresQuickSave});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemMeasuresQuickSave
            // 
            this.toolStripMenuItemMeasuresQuickSave.Name = "toolStripMenuItemMeasuresQuickSave";
            resources.ApplyResources(this.toolStripMenuItemMeasuresQuickSave, "toolStripMenuItemMeasuresQuickSave");
            this.toolStripMenuItemMeasuresQuickSave.Click += new System.EventHandler(this.toolStripButtonSaveMeasures_Click);
            // 
            // toolStripAnMeas
            // 
            this.toolStripAnMeas.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAllShow,
            this.toolStripButtonSelColumns,
            this.toolStripButtonUseRC,
            this.toolStripSeparator1,
            this.toolStripButtonIncrDig,
            this.toolStripButtonDecrDig,
            this.toolStripSeparator2,
            this.toolStripButtonShowSelected,
            this.toolStripButtonIncFont,
            this.toolStripButtonDecFont,
            this.toolStripButtonSaveMeasures});
            resources.ApplyResources(this.toolStripAnMeas, "toolStripAnMeas");
            this.toolStripAnMeas.Name = "toolStripAnMeas";
            // 
            // toolStripButtonAllShow
            // 
            this.toolStripButtonAllShow.CheckOnClick = true;
            this.toolStripButtonAllShow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAllShow.Image = global::Melrevio.ARM.Properties.Resources.ShowAllMeasuresImage;
            resources.ApplyResources(this.toolStripButtonAllShow, "toolStripButtonAllShow");
            this.toolStripButtonAllShow.MergeIndex = 0;
            this.toolStripButtonAllShow.Name = "toolStripButtonAllShow";
            this.toolStripButtonAllShow.Click += new System.EventHandler(this.toolStripButtonAllShow_Click);
            // 
            // toolStripButtonSelColumns
            // 
            this.toolStripButtonSelColumns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelColumns.Image = global::Melrevio.ARM.Properties.Resources.SelectColumnsImage;
            resources.ApplyResources(this.toolStripButtonSelColumns, "toolStripButtonSelColumns");
            this.toolStripButtonSelColumns.MergeIndex = 7;
            this.toolStripButtonSelColumns.Name = "toolStripButtonSelColumns";
            this.toolStripButtonSelColumns.Click += new System.EventHandler(this.toolStripButtonSelColumns_Click);
            // 
            // toolStripButtonUseRC
            // 
            this.toolStripButtonUseRC.CheckOnClick = true;
            resources.ApplyResources(this.toolStripButtonUseRC, "toolStripButtonUseRC");
            this.toolStripButtonUseRC.Image = global::Melrevio.ARM.Properties.Resources.UseRCImage;
            this.toolStripButtonUseRC.MergeIndex = 1;
            this.toolStripButtonUseRC.Name = "toolStripButtonUseRC";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonIncrDig
            // 
            this.toolStripButtonIncrDig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonIncrDig.Image = global::Melrevio.ARM.Properties.Resources.IncreaseDigitsImage;
            resources.ApplyResources(this.toolStripButtonIncrDig, "toolStripButtonIncrDig");
            this.toolStripButtonIncrDig.MergeIndex = 2;
            this.toolStripButtonIncrDig.Name = "toolStripButtonIncrDig";
            this.toolStripButtonIncrDig.Click += new System.EventHandler(this.toolStripButtonIncrDig_Click);
            // 
            // toolStripButtonDecrDig
            // 
            this.toolStripButtonDecrDig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDecrDig.Image = global::Melrevio.ARM.Properties.Resources.DecreaseDigitImage;
            resources.ApplyResources(this.toolStripButtonDecrDig, "toolStripButtonDecrDig");
            this.toolStripButtonDecrDig.MergeIndex = 3;
            this.toolStripButtonDecrDig.Name = "toolStripButtonDecrDig";
            this.toolStripButtonDecrDig.Click += new System.EventHandler(this.toolStripButtonDecrDig_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonShowSelected
            // 
            this.toolStripButtonShowSelected.CheckOnClick = true;
            this.toolStripButtonShowSelected.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowSelected.Image = global::Melrevio.ARM.Properties.Resources.ShowSelectedImageNew;
            resources.ApplyResources(this.toolStripButtonShowSelected, "toolStripButtonShowSelected");
            this.toolStripButtonShowSelected.MergeIndex = 4;
            this.toolStripButtonShowSelected.Name = "toolStripButtonShowSelected";
            this.toolStripButtonShowSelected.Click += new System.EventHandler(this.toolStripButtonShowSelected_Click);
            // 
            // toolStripButtonIncFont
            // 
            this.toolStripButtonIncFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonIncFont.Image = global::Melrevio.ARM.Properties.Resources.IncreaseFontImage;
            resources.ApplyResources(this.toolStripButtonIncFont, "toolStripButtonIncFont");
            this.toolStripButtonIncFont.MergeIndex = 5;
            this.toolStripButtonIncFont.Name = "toolStripButtonIncFont";
            this.toolStripButtonIncFont.Click += new System.EventHandler(this.toolStripButtonIncFont_Click);
            // 
            // toolStripButtonDecFont
            // 
            this.toolStripButtonDecFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDecFont.Image = global::Melrevio.ARM.Properties.Resources.DecreaseFontImage;
            resources.ApplyResources(this.toolStripButtonDecFont, "toolStripButtonDecFont");
            this.toolStripButtonDecFont.MergeIndex = 6;
            this.toolStripButtonDecFont.Name = "toolStripButtonDecFont";
            this.toolStripButtonDecFont.Click += new System.EventHandler(this.toolStripButtonDecFont_Click);
            // 
            // toolStripButtonSaveMeasures
            // 
            this.toolStripButtonSaveMeasures.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveMeasures.Image = global::Melrevio.ARM.Properties.Resources.MeasMonitorImage;
            resources.ApplyResources(this.toolStripButtonSaveMeasures, "toolStripButtonSaveMeasures");
            this.toolStripButtonSaveMeasures.Name = "toolStripButtonSaveMeasures";
            this.toolStripButtonSaveMeasures.Click += new System.EventHandler(this.toolStripButtonSaveMeasures_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // AnalogueMeasuresForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewMeasures);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStripAnMeas);
            this.Name = RootTagName;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnalogueMeasuresForm_FormClosing);
            this.Load += new System.EventHandler(this.AnalogueMeasuresForm_Load);
            this.Enter += new System.EventHandler(this.AnalogueMeasuresForm_Enter);
            this.Leave += new System.EventHandler(this.AnalogueMeasuresForm_Leave);
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStripAnMeas.ResumeLayout(false);
            this.toolStripAnMeas.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ToolStrip toolStripAnMeas;
        private System.Windows.Forms.ToolStripButton toolStripButtonAllShow;
        private System.Windows.Forms.ToolStripButton toolStripButtonIncrDig;
        private System.Windows.Forms.ToolStripButton toolStripButtonDecrDig;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowSelected;
        private System.Windows.Forms.ToolStripButton toolStripButtonIncFont;
        private System.Windows.Forms.ToolStripButton toolStripButtonDecFont;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelColumns;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveMeasures;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMeasuresQuickSave;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
    }
}
