namespace Melrevio.CZGForms
{
    partial class ARMProtectsView2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARMProtectsView2));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dtGrdProtects = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.collapsPnlProtectSettings = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectSettings = new System.Windows.Forms.DataGridView();
            this.collapsPnlProtectInputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectWorkStateParameters = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new Melrevio.CZGForms.Controls.DataGridViewComboBoxObjectListColumn();
            this.collapsablePanelName = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dataGridViewName = new System.Windows.Forms.DataGridView();
            this.clmnNameParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnNameValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.clmnSetting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMinimum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMaximum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSettingUnit = new Melrevio.CZGForms.Controls.DataGridViewComboBoxObjectListColumn();
            this.clmnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdProtects)).BeginInit();
            this.collapsPnlProtectSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectSettings)).BeginInit();
            this.collapsPnlProtectInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectWorkStateParameters)).BeginInit();
            this.collapsablePanelName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewName)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dtGrdProtects);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectSettings);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectInputs);
            this.splitContainer1.Panel2.Controls.Add(this.collapsablePanelName);
            // 
            // dtGrdProtects
            // 
            this.dtGrdProtects.AllowUserToAddRows = false;
            this.dtGrdProtects.AllowUserToDeleteRows = false;
            this.dtGrdProtects.AllowUserToResizeRows = false;
            this.dtGrdProtects.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtGrdProtects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdProtects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            resources.ApplyResources(this.dtGrdProtects, "dtGrdProtects");
            this.dtGrdProtects.MultiSelect = false;
            this.dtGrdProtects.Name = "dtGrdProtects";
            this.dtGrdProtects.RowHeadersVisible = false;
            this.dtGrdProtects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtGrdProtects.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dtGrdProtects_CellPainting);
            this.dtGrdProtects.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdProtects_CellValueChanged);
            this.dtGrdProtects.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdProtects_RowEnter);
            this.dtGrdProtects.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtGrdProtects_KeyDown);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // collapsPnlProtectSettings
            // 
            this.collapsPnlProtectSettings.CollapsableHeight = 81;
            this.collapsPnlProtectSettings.Collapsed = false;
            this.collapsPnlProtectSettings.Controls.Add(this.dtGrdVwProtectSettings);
            resources.ApplyResources(this.collapsPnlProtectSettings, "collapsPnlProtectSettings");
            this.collapsPnlProtectSettings.Name = "collapsPnlProtectSettings";
            // 
            // dtGrdVwProtectSettings
            // 
            this.dtGrdVwProtectSettings.AllowUserToAddRows = false;
            this.dtGrdVwProtectSettings.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectSettings.AllowUserToResizeRows = false;
            this.dtGrdVwProtectSettings.DefaultCellStyle.Format = Melrevio.CZGLib.Features.DoubleParameterFormatN2;
            this.dtGrdVwProtectSettings.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwProtectSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnSetting,
            this.clmnValue,
            this.clmnMinimum,
            this.clmnMaximum,
            this.clmnSettingUnit,
            this.clmnDescription});
            resources.ApplyResources(this.dtGrdVwProtectSettings, "dtGrdVwProtectSettings");
            this.dtGrdVwProtectSettings.Name = "dtGrdVwProtectSettings";
            this.dtGrdVwProtectSettings.RowHeadersVisible = false;
            this.dtGrdVwProtectSettings.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectSettings_CellEndEdit);
            this.dtGrdVwProtectSettings.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwProtectSettings_CellFormatting);
            this.dtGrdVwProtectSettings.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwProtectSettings_CellParsing);
            this.dtGrdVwProtectSettings.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwProtectSettings_CellValidating);
            this.dtGrdVwProtectSettings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectSettings_CellValueChanged);
            this.dtGrdVwProtectSettings.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dtGrdVwProtectSettings_EditingControlShowing);
            this.dtGrdVwProtectSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtGrdVwProtectSettings_KeyDown);
            // 
            // collapsPnlProtectInputs
            // 
            this.collapsPnlProtectInputs.CollapsableHeight = 81;
            this.collapsPnlProtectInputs.Collapsed = false;
            this.collapsPnlProtectInputs.Controls.Add(this.dtGrdVwProtectWorkStateParameters);
            resources.ApplyResources(this.collapsPnlProtectInputs, "collapsPnlProtectInputs");
            this.collapsPnlProtectInputs.Name = "collapsPnlProtectInputs";
            // 
            // dtGrdVwProtectWorkStateParameters
            // 
            this.dtGrdVwProtectWorkStateParameters.AllowUserToAddRows = false;
            this.dtGrdVwProtectWorkStateParameters.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectWorkStateParameters.AllowUserToResizeRows = false;
            this.dtGrdVwProtectWorkStateParameters.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwProtectWorkStateParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectWorkStateParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.Column3});
            resources.ApplyResources(this.dtGrdVwProtectWorkStateParameters, "dtGrdVwProtectWorkStateParameters");
            this.dtGrdVwProtectWorkStateParameters.Name = "dtGrdVwProtectWorkStateParameters";
            this.dtGrdVwProtectWorkStateParameters.RowHeadersVisible = false;
            this.dtGrdVwProtectWorkStateParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectInputs_CellEndEdit);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // collapsablePanelName
            // 
            this.collapsablePanelName.CollapsableHeight = 81;
            this.collapsablePanelName.Collapsed = false;
            this.collapsablePanelName.Controls.Add(this.dataGridViewName);
            resources.ApplyResources(this.collapsablePanelName, "collapsablePanelName");
            this.collapsablePanelName.Name = "collapsablePanelName";
            // 
            // dataGridViewName
            // 
            this.dataGridViewName.AllowUserToAddRows = false;
            this.dataGridViewName.AllowUserToDeleteRows = false;
            this.dataGridViewName.AllowUserToResizeRows = false;
            this.dataGridViewName.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewName.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewName.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNameParam,
            this.clmnNameValue});
            resources.ApplyResources(this.dataGridViewName, "dataGridViewName");
            this.dataGridViewName.Name = "dataGridViewName";
            this.dataGridViewName.RowHeadersVisible = false;
            // 
            // clmnNameParam
            // 
            this.clmnNameParam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.clmnNameParam.DefaultCellStyle = dataGridViewCellStyle2;
            this.clmnNameParam.Frozen = true;
            resources.ApplyResources(this.clmnNameParam, "clmnNameParam");
            this.clmnNameParam.Name = "clmnNameParam";
            this.clmnNameParam.ReadOnly = true;
            this.clmnNameParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnNameValue
            // 
            this.clmnNameValue.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.clmnNameValue, "clmnNameValue");
            this.clmnNameValue.Name = "clmnNameValue";
            this.clmnNameValue.ReadOnly = true;
            this.clmnNameValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnNameValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "Protect.bmp");
            this.imageList1.Images.SetKeyName(1, "RO.bmp");
            // 
            // clmnSetting
            // 
            this.clmnSetting.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.clmnSetting.DefaultCellStyle = dataGridViewCellStyle3;
            this.clmnSetting.Frozen = true;
            resources.ApplyResources(this.clmnSetting, "clmnSetting");
            this.clmnSetting.Name = "clmnSetting";
            this.clmnSetting.ReadOnly = true;
            this.clmnSetting.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnValue
            // 
            this.clmnValue.DividerWidth = 1;
            resources.ApplyResources(this.clmnValue, "clmnValue");
            this.clmnValue.Name = "clmnValue";
            this.clmnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMinimum
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.clmnMinimum.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.clmnMinimum, "clmnMinimum");
            this.clmnMinimum.Name = "clmnMinimum";
            this.clmnMinimum.ReadOnly = true;
            this.clmnMinimum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMaximum
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            this.clmnMaximum.DefaultCellStyle = dataGridViewCellStyle5;
            this.clmnMaximum.DividerWidth = 1;
            resources.ApplyResources(this.clmnMaximum, "clmnMaximum");
            this.clmnMaximum.Name = "clmnMaximum";
            this.clmnMaximum.ReadOnly = true;
            this.clmnMaximum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnSettingUnit
            // 
            this.clmnSettingUnit.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.clmnSettingUnit, "clmnSettingUnit");
            this.clmnSettingUnit.Name = "clmnSettingUnit";
            // 
            // clmnDescription
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            this.clmnDescription.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.clmnDescription, "clmnDescription");
            this.clmnDescription.Name = "clmnDescription";
            this.clmnDescription.ReadOnly = true;
            this.clmnDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ARMProtectsView2
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Name = "ARMProtectsView2";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdProtects)).EndInit();
            this.collapsPnlProtectSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectSettings)).EndInit();
            this.collapsPnlProtectInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectWorkStateParameters)).EndInit();
            this.collapsablePanelName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewName)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectInputs;
        private System.Windows.Forms.DataGridView dtGrdVwProtectWorkStateParameters;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectSettings;
        private System.Windows.Forms.DataGridView dtGrdVwProtectSettings;
        private System.Windows.Forms.DataGridView dtGrdProtects;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private Melrevio.CZGForms.Controls.DataGridViewComboBoxObjectListColumn Column3;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelName;
        private System.Windows.Forms.DataGridView dataGridViewName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnNameParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnNameValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnSetting;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMinimum;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMaximum;
        private Melrevio.CZGForms.Controls.DataGridViewComboBoxObjectListColumn clmnSettingUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnDescription;
    }
}
