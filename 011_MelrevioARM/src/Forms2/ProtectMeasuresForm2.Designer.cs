namespace Melrevio.ARM.Forms2
{
    partial class ProtectMeasuresForm2
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtectMeasuresForm2));
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.collapsablePanelOutputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.listViewOutput = new Melrevio.Common.AntiFlickerControls.ListViewNf();
            this.columnOutName = new System.Windows.Forms.ColumnHeader();
            this.columnOutState = new System.Windows.Forms.ColumnHeader();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.collapsablePanelSettings = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dataGridViewSettings = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMeasurand = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxProtects = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonUseRC = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.collapsablePanelLogicInputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.listViewLogicInputs = new Melrevio.Common.AntiFlickerControls.ListViewNf();
            this.clmnLogicInputName = new System.Windows.Forms.ColumnHeader();
            this.clmnLogicInputImosValue = new System.Windows.Forms.ColumnHeader();
            this.collapsablePanelCalcMeasures = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.listViewCalcMeasures = new Melrevio.Common.AntiFlickerControls.ListViewNf();
            this.columnHeaderCMName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCMValue = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCMMeasure = new System.Windows.Forms.ColumnHeader();
            this.collapsablePanelMeasures = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.listViewMeasure = new Melrevio.Common.AntiFlickerControls.ListViewNf();
            this.columnMeasName = new System.Windows.Forms.ColumnHeader();
            this.columnMeasAbsValue = new System.Windows.Forms.ColumnHeader();
            this.columnMeasRelValue = new System.Windows.Forms.ColumnHeader();
            this.columnMeasAngle = new System.Windows.Forms.ColumnHeader();
            this.collapsablePanelInputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.listViewInput = new Melrevio.Common.AntiFlickerControls.ListViewNf();
            this.columnInName = new System.Windows.Forms.ColumnHeader();
            this.columnInAbsValue = new System.Windows.Forms.ColumnHeader();
            this.columnRelValue = new System.Windows.Forms.ColumnHeader();
            this.columnAngle = new System.Windows.Forms.ColumnHeader();
            this.columnAverValue = new System.Windows.Forms.ColumnHeader();
            this.columnFreq = new System.Windows.Forms.ColumnHeader();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.panelLeft.SuspendLayout();
            this.collapsablePanelOutputs.SuspendLayout();
            this.collapsablePanelSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSettings)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.collapsablePanelLogicInputs.SuspendLayout();
            this.collapsablePanelCalcMeasures.SuspendLayout();
            this.collapsablePanelMeasures.SuspendLayout();
            this.collapsablePanelInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panelLeft
            // 
            resources.ApplyResources(this.panelLeft, PanelLeft);
            this.panelLeft.Controls.Add(this.collapsablePanelOutputs);
            this.panelLeft.Controls.Add(this.splitter4);
            this.panelLeft.Controls.Add(this.collapsablePanelSettings);
            this.panelLeft.Name = PanelLeft;
            // 
            // collapsablePanelOutputs
            // 
            this.collapsablePanelOutputs.CollapsableHeight = 144;
            this.collapsablePanelOutputs.Collapsed = false;
            this.collapsablePanelOutputs.Controls.Add(this.listViewOutput);
            resources.ApplyResources(this.collapsablePanelOutputs, "collapsablePanelOutputs");
            this.collapsablePanelOutputs.Name = "collapsablePanelOutputs";
            // 
            // listViewOutput
            // 
            this.listViewOutput.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnOutName,
            this.columnOutState});
            resources.ApplyResources(this.listViewOutput, "listViewOutput");
            this.listViewOutput.FullRowSelect = true;
            this.listViewOutput.GridLines = true;
            this.listViewOutput.Name = "listViewOutput";
            this.listViewOutput.UseCompatibleStateImageBehavior = false;
            this.listViewOutput.View = System.Windows.Forms.View.Details;
            // 
            // columnOutName
            // 
            resources.ApplyResources(this.columnOutName, "columnOutName");
            // 
            // columnOutState
            // 
            resources.ApplyResources(this.columnOutState, "columnOutState");
            // 
            // splitter4
            // 
            resources.ApplyResources(this.splitter4, "splitter4");
            this.splitter4.Name = "splitter4";
            this.splitter4.TabStop = false;
            // 
            // collapsablePanelSettings
            // 
            this.collapsablePanelSettings.CollapsableHeight = 211;
            this.collapsablePanelSettings.Collapsed = false;
            this.collapsablePanelSettings.Controls.Add(this.dataGridViewSettings);
            resources.ApplyResources(this.collapsablePanelSettings, "collapsablePanelSettings");
            this.collapsablePanelSettings.Name = "collapsablePanelSettings";
            this.collapsablePanelSettings.Resize += new System.EventHandler(this.collapsablePanelSettings_Resize);
            // 
            // dataGridViewSettings
            // 
            this.dataGridViewSettings.AllowUserToAddRows = false;
            this.dataGridViewSettings.AllowUserToDeleteRows = false;
            this.dataGridViewSettings.AllowUserToResizeRows = false;
            this.dataGridViewSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnValue,
            this.ColumnMeasurand});
            resources.ApplyResources(this.dataGridViewSettings, "dataGridViewSettings");
            this.dataGridViewSettings.Name = "dataGridViewSettings";
            this.dataGridViewSettings.RowHeadersVisible = false;
            this.dataGridViewSettings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSettings_CellValueChanged);
            this.dataGridViewSettings.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewSettings_EditingControlShowing);
            // 
            // ColumnName
            // 
            resources.ApplyResources(this.ColumnName, "ColumnName");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnValue
            // 
            resources.ApplyResources(this.ColumnValue, "ColumnValue");
            this.ColumnValue.Name = "ColumnValue";
            this.ColumnValue.ReadOnly = true;
            this.ColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnMeasurand
            // 
            resources.ApplyResources(this.ColumnMeasurand, "ColumnMeasurand");
            this.ColumnMeasurand.Name = "ColumnMeasurand";
            this.ColumnMeasurand.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // splitter5
            // 
            resources.ApplyResources(this.splitter5, "splitter5");
            this.splitter5.Name = "splitter5";
            this.splitter5.TabStop = false;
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
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripComboBoxProtects,
            this.toolStripButtonUseRC});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripComboBoxProtects
            // 
            this.toolStripComboBoxProtects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.toolStripComboBoxProtects, "toolStripComboBoxProtects");
            this.toolStripComboBoxProtects.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBoxProtects.Items"),
            resources.GetString("toolStripComboBoxProtects.Items1"),
            resources.GetString("toolStripComboBoxProtects.Items2"),
            resources.GetString("toolStripComboBoxProtects.Items3"),
            resources.GetString("toolStripComboBoxProtects.Items4"),
            resources.GetString("toolStripComboBoxProtects.Items5"),
            resources.GetString("toolStripComboBoxProtects.Items6")});
            this.toolStripComboBoxProtects.Name = "toolStripComboBoxProtects";
            this.toolStripComboBoxProtects.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxProtects_SelectedIndexChanged);
            // 
            // toolStripButtonUseRC
            // 
            this.toolStripButtonUseRC.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonUseRC.CheckOnClick = true;
            this.toolStripButtonUseRC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUseRC.Image = global::Melrevio.ARM.Properties.Resources.UseRCImage;
            resources.ApplyResources(this.toolStripButtonUseRC, "toolStripButtonUseRC");
            this.toolStripButtonUseRC.Name = "toolStripButtonUseRC";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.collapsablePanelLogicInputs);
            this.panel2.Controls.Add(this.collapsablePanelCalcMeasures);
            this.panel2.Controls.Add(this.collapsablePanelMeasures);
            this.panel2.Controls.Add(this.splitter1);
            this.panel2.Controls.Add(this.collapsablePanelInputs);
            this.panel2.Controls.Add(this.splitter5);
            this.panel2.Controls.Add(this.panelLeft);
            this.panel2.Name = "panel2";
            // 
            // collapsablePanelLogicInputs
            // 
            this.collapsablePanelLogicInputs.CollapsableHeight = 119;
            this.collapsablePanelLogicInputs.Collapsed = false;
            this.collapsablePanelLogicInputs.Controls.Add(this.listViewLogicInputs);
            resources.ApplyResources(this.collapsablePanelLogicInputs, "collapsablePanelLogicInputs");
            this.collapsablePanelLogicInputs.Name = "collapsablePanelLogicInputs";
            // 
            // listViewLogicInputs
            // 
            this.listViewLogicInputs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmnLogicInputName,
            this.clmnLogicInputImosValue});
            resources.ApplyResources(this.listViewLogicInputs, "listViewLogicInputs");
            this.listViewLogicInputs.FullRowSelect = true;
            this.listViewLogicInputs.GridLines = true;
            this.listViewLogicInputs.Name = "listViewLogicInputs";
            this.listViewLogicInputs.UseCompatibleStateImageBehavior = false;
            this.listViewLogicInputs.View = System.Windows.Forms.View.Details;
            // 
            // clmnLogicInputName
            // 
            resources.ApplyResources(this.clmnLogicInputName, "clmnLogicInputName");
            // 
            // clmnLogicInputImosValue
            // 
            resources.ApplyResources(this.clmnLogicInputImosValue, "clmnLogicInputImosValue");
            // 
            // collapsablePanelCalcMeasures
            // 
            this.collapsablePanelCalcMeasures.CollapsableHeight = 144;
            this.collapsablePanelCalcMeasures.Collapsed = false;
            this.collapsablePanelCalcMeasures.Controls.Add(this.listViewCalcMeasures);
            resources.ApplyResources(this.collapsablePanelCalcMeasures, "collapsablePanelCalcMeasures");
            this.collapsablePanelCalcMeasures.Name = "collapsablePanelCalcMeasures";
            // 
            // listViewCalcMeasures
            // 
            this.listViewCalcMeasures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCMName,
            this.columnHeaderCMValue,
            this.columnHeaderCMMeasure});
            resources.ApplyResources(this.listViewCalcMeasures, "listViewCalcMeasures");
            this.listViewCalcMeasures.FullRowSelect = true;
            this.listViewCalcMeasures.GridLines = true;
            this.listViewCalcMeasures.Name = "listViewCalcMeasures";
            this.listViewCalcMeasures.UseCompatibleStateImageBehavior = false;
            this.listViewCalcMeasures.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderCMName
            // 
            resources.ApplyResources(this.columnHeaderCMName, "columnHeaderCMName");
            // 
            // columnHeaderCMValue
            // 
            resources.ApplyResources(this.columnHeaderCMValue, "columnHeaderCMValue");
            // 
            // columnHeaderCMMeasure
            // 
            resources.ApplyResources(this.columnHeaderCMMeasure, "columnHeaderCMMeasure");
            // 
            // collapsablePanelMeasures
            // 
            this.collapsablePanelMeasures.CollapsableHeight = 141;
            this.collapsablePanelMeasures.Collapsed = false;
            this.collapsablePanelMeasures.Controls.Add(this.listViewMeasure);
            resources.ApplyResources(this.collapsablePanelMeasures, "collapsablePanelMeasures");
            this.collapsablePanelMeasures.Name = "collapsablePanelMeasures";
            // 
            // listViewMeasure
            // 
            this.listViewMeasure.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnMeasName,
            this.columnMeasAbsValue,
            this.columnMeasRelValue,
            this.columnMeasAngle});
            resources.ApplyResources(this.listViewMeasure, "listViewMeasure");
            this.listViewMeasure.FullRowSelect = true;
            this.listViewMeasure.GridLines = true;
            this.listViewMeasure.Name = "listViewMeasure";
            this.listViewMeasure.OwnerDraw = true;
            this.listViewMeasure.UseCompatibleStateImageBehavior = false;
            this.listViewMeasure.View = System.Windows.Forms.View.Details;
            this.listViewMeasure.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listViewMeasure_DrawColumnHeader);
            this.listViewMeasure.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewMeasure_DrawItem);
            this.listViewMeasure.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewMeasure_DrawSubItem);
            this.listViewMeasure.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewMeasure_MouseDown);
            // 
            // columnMeasName
            // 
            resources.ApplyResources(this.columnMeasName, "columnMeasName");
            // 
            // columnMeasAbsValue
            // 
            resources.ApplyResources(this.columnMeasAbsValue, "columnMeasAbsValue");
            // 
            // columnMeasRelValue
            // 
            resources.ApplyResources(this.columnMeasRelValue, "columnMeasRelValue");
            // 
            // columnMeasAngle
            // 
            resources.ApplyResources(this.columnMeasAngle, "columnMeasAngle");
            // 
            // collapsablePanelInputs
            // 
            this.collapsablePanelInputs.CollapsableHeight = 208;
            this.collapsablePanelInputs.Collapsed = false;
            this.collapsablePanelInputs.Controls.Add(this.listViewInput);
            resources.ApplyResources(this.collapsablePanelInputs, "collapsablePanelInputs");
            this.collapsablePanelInputs.Name = "collapsablePanelInputs";
            this.collapsablePanelInputs.Resize += new System.EventHandler(this.collapsablePanelInputs_Resize);
            // 
            // listViewInput
            // 
            this.listViewInput.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnInName,
            this.columnInAbsValue,
            this.columnRelValue,
            this.columnAngle,
            this.columnAverValue,
            this.columnFreq});
            resources.ApplyResources(this.listViewInput, "listViewInput");
            this.listViewInput.FullRowSelect = true;
            this.listViewInput.GridLines = true;
            this.listViewInput.Name = "listViewInput";
            this.listViewInput.OwnerDraw = true;
            this.listViewInput.UseCompatibleStateImageBehavior = false;
            this.listViewInput.View = System.Windows.Forms.View.Details;
            this.listViewInput.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listViewInput_DrawColumnHeader);
            this.listViewInput.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewInput_DrawItem);
            this.listViewInput.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewInput_DrawSubItem);
            this.listViewInput.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewInput_MouseDown);
            // 
            // columnInName
            // 
            resources.ApplyResources(this.columnInName, "columnInName");
            // 
            // columnInAbsValue
            // 
            resources.ApplyResources(this.columnInAbsValue, "columnInAbsValue");
            // 
            // columnRelValue
            // 
            resources.ApplyResources(this.columnRelValue, "columnRelValue");
            // 
            // columnAngle
            // 
            resources.ApplyResources(this.columnAngle, "columnAngle");
            // 
            // columnAverValue
            // 
            resources.ApplyResources(this.columnAverValue, "columnAverValue");
            // 
            // columnFreq
            // 
            resources.ApplyResources(this.columnFreq, "columnFreq");
            // 
            // timerUpdate
            // 
            this.timerUpdate.Interval = 3000;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // ProtectMeasuresForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip);
            this.Name = "ProtectMeasuresForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProtectMeasuresForm_FormClosing);
            this.Load += new System.EventHandler(this.ProtectMeasuresForm2_Load);
            this.panelLeft.ResumeLayout(false);
            this.collapsablePanelOutputs.ResumeLayout(false);
            this.collapsablePanelSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSettings)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.collapsablePanelLogicInputs.ResumeLayout(false);
            this.collapsablePanelCalcMeasures.ResumeLayout(false);
            this.collapsablePanelMeasures.ResumeLayout(false);
            this.collapsablePanelInputs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.Splitter splitter5;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelSettings;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelOutputs;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxProtects;
        private System.Windows.Forms.ToolStripButton toolStripButtonUseRC;
        private System.Windows.Forms.ColumnHeader columnOutName;
        private System.Windows.Forms.ColumnHeader columnOutState;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelInputs;
        private System.Windows.Forms.ColumnHeader columnInName;
        private System.Windows.Forms.ColumnHeader columnInAbsValue;
        private System.Windows.Forms.ColumnHeader columnRelValue;
        private System.Windows.Forms.ColumnHeader columnAngle;
        private System.Windows.Forms.ColumnHeader columnAverValue;
        private System.Windows.Forms.ColumnHeader columnFreq;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelMeasures;
        private System.Windows.Forms.ColumnHeader columnMeasName;
        private System.Windows.Forms.ColumnHeader columnMeasAbsValue;
        private System.Windows.Forms.ColumnHeader columnMeasRelValue;
        private System.Windows.Forms.ColumnHeader columnMeasAngle;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView dataGridViewSettings;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelCalcMeasures;
        private System.Windows.Forms.ColumnHeader columnHeaderCMName;
        private System.Windows.Forms.ColumnHeader columnHeaderCMValue;
        private System.Windows.Forms.ColumnHeader columnHeaderCMMeasure;
        private System.Windows.Forms.Timer timerUpdate;
        private Melrevio.Common.AntiFlickerControls.ListViewNf listViewOutput;
        private Melrevio.Common.AntiFlickerControls.ListViewNf listViewMeasure;
        private Melrevio.Common.AntiFlickerControls.ListViewNf listViewCalcMeasures;
        private Melrevio.Common.AntiFlickerControls.ListViewNf listViewInput;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnMeasurand;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelLogicInputs;
        private Melrevio.Common.AntiFlickerControls.ListViewNf listViewLogicInputs;
        private System.Windows.Forms.ColumnHeader clmnLogicInputImosValue;
        private System.Windows.Forms.ColumnHeader clmnLogicInputName;
    }
}
