#pragma warning disable 1591

namespace Melrevio.CZGForms
{
    partial class ProtectsView2
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtectsView2));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstVwProtects = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDelProtect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDuplicateProtect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ProtectSettingsIndividual = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ProtectSettingsGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripHeader = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonProtectGroups = new System.Windows.Forms.ToolStripButton();
            this.collapsPnlProtectSamples = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.suppressAssigningSamplesToProtectsCheckBox = new System.Windows.Forms.CheckBox();
            this.comboBoxExecutionPeriod = new System.Windows.Forms.ComboBox();
            this.labelExecutionPeriod = new System.Windows.Forms.Label();
            this.lblProtectDspProcessingTime = new System.Windows.Forms.Label();
            this.labelSamples = new System.Windows.Forms.Label();
            this.chkLstBxProtectSamples = new System.Windows.Forms.CheckedListBox();
            this.lnkLblSamplesAssignmentChart = new System.Windows.Forms.LinkLabel();
            this.lnkLblRecomputeSamples = new System.Windows.Forms.LinkLabel();
            this.collapsPnlPhysSignals = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dgvPhysSignals = new System.Windows.Forms.DataGridView();
            this.clmnPhysInput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnPhysOutput = new Melrevio.CZGForms.Controls.DataGridViewComboBoxColumnEx();
            this.collapsPnlProtectOutputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectOutputs = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.collapsPnlProtectSettings = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectSettings = new System.Windows.Forms.DataGridView();
            this.clmnSetting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMinimum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMaximum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSettingUnit = new Melrevio.CZGForms.Controls.DataGridViewComboBoxObjectListColumn();
            this.clmnUniqRange = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_SettingsIndividual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SettingsGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this.collapsPnlProtectDiscreteInputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectDiscreteInputs = new System.Windows.Forms.DataGridView();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.collapsPnlProtectInputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectInputs = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.collapsPnlProtectWorkStateParameters = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectLogicInputs = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.collapsPnlGeneralParameters = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwGeneralParameters = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actRemoveProtects = new Crad.Windows.Forms.Actions.Action();
            this.actMoveProtectUp = new Crad.Windows.Forms.Actions.Action();
            this.actMoveProtectDown = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.toolStripHeader.SuspendLayout();
            this.collapsPnlProtectSamples.SuspendLayout();
            this.collapsPnlPhysSignals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPhysSignals)).BeginInit();
            this.collapsPnlProtectOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectOutputs)).BeginInit();
            this.collapsPnlProtectSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectSettings)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.collapsPnlProtectDiscreteInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectDiscreteInputs)).BeginInit();
            this.collapsPnlProtectInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectInputs)).BeginInit();
            this.collapsPnlProtectWorkStateParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectLogicInputs)).BeginInit();
            this.collapsPnlGeneralParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwGeneralParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", global::Melrevio.CZGForms.Properties.Settings.Default, "ProtectsView2_splitContainer1_SplitterDistance", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lstVwProtects);
            this.splitContainer1.Panel1.Controls.Add(this.toolStripHeader);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectSamples);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlPhysSignals);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectOutputs);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectSettings);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectDiscreteInputs);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectInputs);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectWorkStateParameters);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlGeneralParameters);
            this.splitContainer1.SplitterDistance = global::Melrevio.CZGForms.Properties.Settings.Default.ProtectsView2_splitContainer1_SplitterDistance;
            // 
            // lstVwProtects
            // 
            this.lstVwProtects.AllowDrop = true;
            this.lstVwProtects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstVwProtects.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.lstVwProtects, "lstVwProtects");
            this.lstVwProtects.FullRowSelect = true;
            this.lstVwProtects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstVwProtects.HideSelection = false;
            this.lstVwProtects.Name = "lstVwProtects";
            this.lstVwProtects.OwnerDraw = true;
            this.lstVwProtects.UseCompatibleStateImageBehavior = false;
            this.lstVwProtects.View = System.Windows.Forms.View.Details;
            this.lstVwProtects.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstVwProtects_DrawItem);
            this.lstVwProtects.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lstVwProtects_DrawSubItem);
            this.lstVwProtects.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstVwProtects_ItemDrag);
            this.lstVwProtects.SelectedIndexChanged += new System.EventHandler(this.lstVwProtects_SelectedIndexChanged);
            this.lstVwProtects.SizeChanged += new System.EventHandler(this.lstVwProtects_SizeChanged);
            this.lstVwProtects.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstVwProtects_DragDrop);
            this.lstVwProtects.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstVwProtects_DragEnter);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDelProtect,
            this.toolStripMenuItemDuplicateProtect,
            this.toolStripMenuItem_ProtectSettingsIndividual,
            this.ToolStripMenuItem_ProtectSettingsGeneral});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // toolStripMenuItemDelProtect
            // 
            this.actionList.SetAction(this.toolStripMenuItemDelProtect, this.actRemoveProtects);
            this.toolStripMenuItemDelProtect.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripMenuItemDelProtect, "toolStripMenuItemDelProtect");
            this.toolStripMenuItemDelProtect.Name = "toolStripMenuItemDelProtect";
            // 
            // toolStripMenuItemDuplicateProtect
            // 
            this.toolStripMenuItemDuplicateProtect.Name = "toolStripMenuItemDuplicateProtect";
            resources.ApplyResources(this.toolStripMenuItemDuplicateProtect, "toolStripMenuItemDuplicateProtect");
            this.toolStripMenuItemDuplicateProtect.Click += new System.EventHandler(this.toolStripMenuItemDuplicateProtect_Click);
            // 
            // toolStripMenuItem_ProtectSettingsIndividual
            // 
            this.toolStripMenuItem_ProtectSettingsIndividual.Name = "toolStripMenuItem_ProtectSettingsIndividual";
            resources.ApplyResources(this.toolStripMenuItem_ProtectSettingsIndividual, "toolStripMenuItem_ProtectSettingsIndividual");
            this.toolStripMenuItem_ProtectSettingsIndividual.Click += new System.EventHandler(this.toolStripMenuItem_ProtectSettingsIndividual_Click);
            // 
            // ToolStripMenuItem_ProtectSettingsGeneral
            // 
            this.ToolStripMenuItem_ProtectSettingsGeneral.Name = "ToolStripMenuItem_ProtectSettingsGeneral";
            resources.ApplyResources(this.ToolStripMenuItem_ProtectSettingsGeneral, "ToolStripMenuItem_ProtectSettingsGeneral");
            this.ToolStripMenuItem_ProtectSettingsGeneral.Click += new System.EventHandler(this.ToolStripMenuItem_ProtectSettingsGeneral_Click);
            // 
            // toolStripHeader
            // 
            this.toolStripHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRemove,
            this.toolStripButtonUp,
            this.toolStripButtonDown,
            this.toolStripButtonProtectGroups});
            resources.ApplyResources(this.toolStripHeader, "toolStripHeader");
            this.toolStripHeader.Name = "toolStripHeader";
            // 
            // toolStripButtonRemove
            // 
            this.actionList.SetAction(this.toolStripButtonRemove, this.actRemoveProtects);
            this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripButtonRemove, "toolStripButtonRemove");
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            // 
            // toolStripButtonUp
            // 
            this.actionList.SetAction(this.toolStripButtonUp, this.actMoveProtectUp);
            this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButtonUp, "toolStripButtonUp");
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            // 
            // toolStripButtonDown
            // 
            this.actionList.SetAction(this.toolStripButtonDown, this.actMoveProtectDown);
            this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButtonDown, "toolStripButtonDown");
            this.toolStripButtonDown.Name = "toolStripButtonDown";
            // 
            // toolStripButtonProtectGroups
            // 
            this.toolStripButtonProtectGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonProtectGroups.Image = global::Melrevio.CZGForms.Properties.Resources.view_tree;
            resources.ApplyResources(this.toolStripButtonProtectGroups, "toolStripButtonProtectGroups");
            this.toolStripButtonProtectGroups.Name = "toolStripButtonProtectGroups";
            this.toolStripButtonProtectGroups.Click += new System.EventHandler(this.toolStripButtonProtectGroups_Click);
            // 
            // collapsPnlProtectSamples
            // 
            this.collapsPnlProtectSamples.CollapsableHeight = 149;
            this.collapsPnlProtectSamples.Collapsed = false;
            this.collapsPnlProtectSamples.Controls.Add(this.suppressAssigningSamplesToProtectsCheckBox);
            this.collapsPnlProtectSamples.Controls.Add(this.comboBoxExecutionPeriod);
            this.collapsPnlProtectSamples.Controls.Add(this.labelExecutionPeriod);
            this.collapsPnlProtectSamples.Controls.Add(this.lblProtectDspProcessingTime);
            this.collapsPnlProtectSamples.Controls.Add(this.labelSamples);
            this.collapsPnlProtectSamples.Controls.Add(this.chkLstBxProtectSamples);
            this.collapsPnlProtectSamples.Controls.Add(this.lnkLblSamplesAssignmentChart);
            this.collapsPnlProtectSamples.Controls.Add(this.lnkLblRecomputeSamples);
            resources.ApplyResources(this.collapsPnlProtectSamples, "collapsPnlProtectSamples");
            this.collapsPnlProtectSamples.Name = "collapsPnlProtectSamples";
            // 
            // suppressAssigningSamplesToProtectsCheckBox
            // 
            resources.ApplyResources(this.suppressAssigningSamplesToProtectsCheckBox, "suppressAssigningSamplesToProtectsCheckBox");
            this.suppressAssigningSamplesToProtectsCheckBox.Name = "suppressAssigningSamplesToProtectsCheckBox";
            this.suppressAssigningSamplesToProtectsCheckBox.UseVisualStyleBackColor = true;
            this.suppressAssigningSamplesToProtectsCheckBox.Click += new System.EventHandler(this.suppressAssigningSamplesToProtectsCheckBox_Click);
            // 
            // comboBoxExecutionPeriod
            // 
            this.comboBoxExecutionPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxExecutionPeriod, "comboBoxExecutionPeriod");
            this.comboBoxExecutionPeriod.FormattingEnabled = true;
            this.comboBoxExecutionPeriod.Name = "comboBoxExecutionPeriod";
            this.comboBoxExecutionPeriod.SelectedIndexChanged += new System.EventHandler(this.comboBoxExecutionPeriod_SelectedIndexChanged);
            // 
            // labelExecutionPeriod
            // 
            resources.ApplyResources(this.labelExecutionPeriod, "labelExecutionPeriod");
            this.labelExecutionPeriod.Name = "labelExecutionPeriod";
            // 
            // lblProtectDspProcessingTime
            // 
            resources.ApplyResources(this.lblProtectDspProcessingTime, "lblProtectDspProcessingTime");
            this.lblProtectDspProcessingTime.Name = "lblProtectDspProcessingTime";
            // 
            // labelSamples
            // 
            resources.ApplyResources(this.labelSamples, "labelSamples");
            this.labelSamples.Name = "labelSamples";
            // 
            // chkLstBxProtectSamples
            // 
            this.chkLstBxProtectSamples.CheckOnClick = true;
            resources.ApplyResources(this.chkLstBxProtectSamples, "chkLstBxProtectSamples");
            this.chkLstBxProtectSamples.FormattingEnabled = true;
            this.chkLstBxProtectSamples.Items.AddRange(new object[] {
            resources.GetString("chkLstBxProtectSamples.Items"),
            resources.GetString("chkLstBxProtectSamples.Items1"),
            resources.GetString("chkLstBxProtectSamples.Items2"),
            resources.GetString("chkLstBxProtectSamples.Items3"),
            resources.GetString("chkLstBxProtectSamples.Items4"),
            resources.GetString("chkLstBxProtectSamples.Items5"),
            resources.GetString("chkLstBxProtectSamples.Items6"),
            resources.GetString("chkLstBxProtectSamples.Items7"),
            resources.GetString("chkLstBxProtectSamples.Items8"),
            resources.GetString("chkLstBxProtectSamples.Items9"),
            resources.GetString("chkLstBxProtectSamples.Items10"),
            resources.GetString("chkLstBxProtectSamples.Items11"),
            resources.GetString("chkLstBxProtectSamples.Items12"),
            resources.GetString("chkLstBxProtectSamples.Items13"),
            resources.GetString("chkLstBxProtectSamples.Items14"),
            resources.GetString("chkLstBxProtectSamples.Items15"),
            resources.GetString("chkLstBxProtectSamples.Items16"),
            resources.GetString("chkLstBxProtectSamples.Items17"),
            resources.GetString("chkLstBxProtectSamples.Items18"),
            resources.GetString("chkLstBxProtectSamples.Items19"),
            resources.GetString("chkLstBxProtectSamples.Items20"),
            resources.GetString("chkLstBxProtectSamples.Items21"),
            resources.GetString("chkLstBxProtectSamples.Items22"),
            resources.GetString("chkLstBxProtectSamples.Items23")});
            this.chkLstBxProtectSamples.MultiColumn = true;
            this.chkLstBxProtectSamples.Name = "chkLstBxProtectSamples";
            this.chkLstBxProtectSamples.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkLstBxProtectSamples_ItemCheck);
            // 
            // lnkLblSamplesAssignmentChart
            // 
            resources.ApplyResources(this.lnkLblSamplesAssignmentChart, "lnkLblSamplesAssignmentChart");
            this.lnkLblSamplesAssignmentChart.Name = "lnkLblSamplesAssignmentChart";
            this.lnkLblSamplesAssignmentChart.TabStop = true;
            this.lnkLblSamplesAssignmentChart.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLblSamplesAssignmentChart_LinkClicked);
            // 
            // lnkLblRecomputeSamples
            // 
            resources.ApplyResources(this.lnkLblRecomputeSamples, "lnkLblRecomputeSamples");
            this.lnkLblRecomputeSamples.Name = "lnkLblRecomputeSamples";
            this.lnkLblRecomputeSamples.TabStop = true;
            this.lnkLblRecomputeSamples.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLblRecomputeSamples_LinkClicked);
            // 
            // collapsPnlPhysSignals
            // 
            this.collapsPnlPhysSignals.CollapsableHeight = 144;
            this.collapsPnlPhysSignals.Collapsed = false;
            this.collapsPnlPhysSignals.Controls.Add(this.dgvPhysSignals);
            resources.ApplyResources(this.collapsPnlPhysSignals, "collapsPnlPhysSignals");
            this.collapsPnlPhysSignals.Name = "collapsPnlPhysSignals";
            // 
            // dgvPhysSignals
            // 
            this.dgvPhysSignals.AllowUserToAddRows = false;
            this.dgvPhysSignals.AllowUserToDeleteRows = false;
            this.dgvPhysSignals.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPhysSignals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPhysSignals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPhysSignals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnPhysInput,
            this.clmnPhysOutput});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPhysSignals.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dgvPhysSignals, "dgvPhysSignals");
            this.dgvPhysSignals.Name = "dgvPhysSignals";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPhysSignals.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvPhysSignals.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPhysSignals_CellValueChanged);
            // 
            // clmnPhysInput
            // 
            resources.ApplyResources(this.clmnPhysInput, "clmnPhysInput");
            this.clmnPhysInput.Name = "clmnPhysInput";
            this.clmnPhysInput.ReadOnly = true;
            // 
            // clmnPhysOutput
            // 
            resources.ApplyResources(this.clmnPhysOutput, "clmnPhysOutput");
            this.clmnPhysOutput.Name = "clmnPhysOutput";
            this.clmnPhysOutput.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // collapsPnlProtectOutputs
            // 
            this.collapsPnlProtectOutputs.CollapsableHeight = 81;
            this.collapsPnlProtectOutputs.Collapsed = false;
            this.collapsPnlProtectOutputs.Controls.Add(this.dtGrdVwProtectOutputs);
            resources.ApplyResources(this.collapsPnlProtectOutputs, "collapsPnlProtectOutputs");
            this.collapsPnlProtectOutputs.Name = "collapsPnlProtectOutputs";
            // 
            // dtGrdVwProtectOutputs
            // 
            this.dtGrdVwProtectOutputs.AllowUserToAddRows = false;
            this.dtGrdVwProtectOutputs.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectOutputs.AllowUserToResizeRows = false;
            this.dtGrdVwProtectOutputs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwProtectOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.Column7});
            resources.ApplyResources(this.dtGrdVwProtectOutputs, "dtGrdVwProtectOutputs");
            this.dtGrdVwProtectOutputs.MultiSelect = false;
            this.dtGrdVwProtectOutputs.Name = "dtGrdVwProtectOutputs";
            this.dtGrdVwProtectOutputs.RowHeadersVisible = false;
            this.dtGrdVwProtectOutputs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectOutputs_CellValueChanged);
            this.dtGrdVwProtectOutputs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwGeneralParameters_DataError);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn3.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column7
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column7.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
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
            this.dtGrdVwProtectSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnSetting,
            this.clmnValue,
            this.clmnMinimum,
            this.clmnMaximum,
            this.clmnSettingUnit,
            this.clmnUniqRange,
            this.clmnDescription});
            this.dtGrdVwProtectSettings.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwProtectSettings.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.dtGrdVwProtectSettings, "dtGrdVwProtectSettings");
            this.dtGrdVwProtectSettings.Name = "dtGrdVwProtectSettings";
            this.dtGrdVwProtectSettings.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dtGrdVwProtectSettings_CellBeginEdit);
            this.dtGrdVwProtectSettings.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectSettings_CellEndEdit);
            this.dtGrdVwProtectSettings.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwProtectSettings_CellFormatting);
            this.dtGrdVwProtectSettings.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtGrdVwProtectSettings_CellMouseDown);
            this.dtGrdVwProtectSettings.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtGrdVwProtectSettings_CellMouseMove);
            this.dtGrdVwProtectSettings.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwProtectSettings_CellParsing);
            this.dtGrdVwProtectSettings.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwProtectSettings_CellValidating);
            this.dtGrdVwProtectSettings.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwGeneralParameters_DataError);
            this.dtGrdVwProtectSettings.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dtGrdVwProtectSettings_EditingControlShowing);
            this.dtGrdVwProtectSettings.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dtGrdVwProtectSettings_MouseUp);
            // 
            // clmnSetting
            // 
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            this.clmnSetting.DefaultCellStyle = dataGridViewCellStyle7;
            this.clmnSetting.Frozen = true;
            resources.ApplyResources(this.clmnSetting, "clmnSetting");
            this.clmnSetting.Name = "clmnSetting";
            this.clmnSetting.ReadOnly = true;
            this.clmnSetting.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmnSetting.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnValue
            // 
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clmnValue.DefaultCellStyle = dataGridViewCellStyle8;
            this.clmnValue.DividerWidth = 1;
            resources.ApplyResources(this.clmnValue, "clmnValue");
            this.clmnValue.Name = "clmnValue";
            this.clmnValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMinimum
            // 
            resources.ApplyResources(this.clmnMinimum, "clmnMinimum");
            this.clmnMinimum.Name = "clmnMinimum";
            this.clmnMinimum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMaximum
            // 
            this.clmnMaximum.DividerWidth = 1;
            resources.ApplyResources(this.clmnMaximum, "clmnMaximum");
            this.clmnMaximum.Name = "clmnMaximum";
            this.clmnMaximum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnSettingUnit
            // 
            this.clmnSettingUnit.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.clmnSettingUnit.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnSettingUnit, "clmnSettingUnit");
            this.clmnSettingUnit.Name = "clmnSettingUnit";
            // 
            // clmnUniqRange
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnUniqRange.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.clmnUniqRange, "clmnUniqRange");
            this.clmnUniqRange.Name = "clmnUniqRange";
            // 
            // clmnDescription
            // 
            resources.ApplyResources(this.clmnDescription, "clmnDescription");
            this.clmnDescription.Name = "clmnDescription";
            this.clmnDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_SettingsIndividual,
            this.toolStripMenuItem_SettingsGeneral});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItem_SettingsIndividual
            // 
            this.toolStripMenuItem_SettingsIndividual.Name = "toolStripMenuItem_SettingsIndividual";
            resources.ApplyResources(this.toolStripMenuItem_SettingsIndividual, "toolStripMenuItem_SettingsIndividual");
            this.toolStripMenuItem_SettingsIndividual.Click += new System.EventHandler(this.toolStripMenuItem_SettingsIndividual_Click);
            // 
            // toolStripMenuItem_SettingsGeneral
            // 
            this.toolStripMenuItem_SettingsGeneral.Name = "toolStripMenuItem_SettingsGeneral";
            resources.ApplyResources(this.toolStripMenuItem_SettingsGeneral, "toolStripMenuItem_SettingsGeneral");
            this.toolStripMenuItem_SettingsGeneral.Click += new System.EventHandler(this.toolStripMenuItem_SettingsGeneral_Click);
            // 
            // collapsPnlProtectDiscreteInputs
            // 
            this.collapsPnlProtectDiscreteInputs.CollapsableHeight = 77;
            this.collapsPnlProtectDiscreteInputs.Collapsed = false;
            this.collapsPnlProtectDiscreteInputs.Controls.Add(this.dtGrdVwProtectDiscreteInputs);
            resources.ApplyResources(this.collapsPnlProtectDiscreteInputs, "collapsPnlProtectDiscreteInputs");
            this.collapsPnlProtectDiscreteInputs.Name = "collapsPnlProtectDiscreteInputs";
            // 
            // dtGrdVwProtectDiscreteInputs
            // 
            this.dtGrdVwProtectDiscreteInputs.AllowUserToAddRows = false;
            this.dtGrdVwProtectDiscreteInputs.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectDiscreteInputs.AllowUserToResizeRows = false;
            this.dtGrdVwProtectDiscreteInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectDiscreteInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column9,
            this.Column10});
            resources.ApplyResources(this.dtGrdVwProtectDiscreteInputs, "dtGrdVwProtectDiscreteInputs");
            this.dtGrdVwProtectDiscreteInputs.MultiSelect = false;
            this.dtGrdVwProtectDiscreteInputs.Name = "dtGrdVwProtectDiscreteInputs";
            this.dtGrdVwProtectDiscreteInputs.RowHeadersVisible = false;
            this.dtGrdVwProtectDiscreteInputs.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectDiscreteInputs_CellEndEdit);
            this.dtGrdVwProtectDiscreteInputs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectInputs_CellClick);
            this.dtGrdVwProtectDiscreteInputs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwGeneralParameters_DataError);
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            this.Column9.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.Column9, "Column9");
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column10
            // 
            this.Column10.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Column10.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.Column10, "Column10");
            this.Column10.Name = "Column10";
            // 
            // collapsPnlProtectInputs
            // 
            this.collapsPnlProtectInputs.CollapsableHeight = 81;
            this.collapsPnlProtectInputs.Collapsed = false;
            this.collapsPnlProtectInputs.Controls.Add(this.dtGrdVwProtectInputs);
            resources.ApplyResources(this.collapsPnlProtectInputs, "collapsPnlProtectInputs");
            this.collapsPnlProtectInputs.Name = "collapsPnlProtectInputs";
            // 
            // dtGrdVwProtectInputs
            // 
            this.dtGrdVwProtectInputs.AllowUserToAddRows = false;
            this.dtGrdVwProtectInputs.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectInputs.AllowUserToResizeRows = false;
            this.dtGrdVwProtectInputs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwProtectInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.Column3});
            resources.ApplyResources(this.dtGrdVwProtectInputs, "dtGrdVwProtectInputs");
            this.dtGrdVwProtectInputs.MultiSelect = false;
            this.dtGrdVwProtectInputs.Name = "dtGrdVwProtectInputs";
            this.dtGrdVwProtectInputs.RowHeadersVisible = false;
            this.dtGrdVwProtectInputs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectInputs_CellClick);
            this.dtGrdVwProtectInputs.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectInputs_CellEndEdit);
            this.dtGrdVwProtectInputs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwGeneralParameters_DataError);
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // collapsPnlProtectWorkStateParameters
            // 
            this.collapsPnlProtectWorkStateParameters.CollapsableHeight = 81;
            this.collapsPnlProtectWorkStateParameters.Collapsed = false;
            this.collapsPnlProtectWorkStateParameters.Controls.Add(this.dtGrdVwProtectLogicInputs);
            resources.ApplyResources(this.collapsPnlProtectWorkStateParameters, "collapsPnlProtectWorkStateParameters");
            this.collapsPnlProtectWorkStateParameters.Name = "collapsPnlProtectWorkStateParameters";
            // 
            // dtGrdVwProtectLogicInputs
            // 
            this.dtGrdVwProtectLogicInputs.AllowUserToAddRows = false;
            this.dtGrdVwProtectLogicInputs.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectLogicInputs.AllowUserToResizeRows = false;
            this.dtGrdVwProtectLogicInputs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwProtectLogicInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectLogicInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5});
            resources.ApplyResources(this.dtGrdVwProtectLogicInputs, "dtGrdVwProtectLogicInputs");
            this.dtGrdVwProtectLogicInputs.MultiSelect = false;
            this.dtGrdVwProtectLogicInputs.Name = "dtGrdVwProtectLogicInputs";
            this.dtGrdVwProtectLogicInputs.RowHeadersVisible = false;
            this.dtGrdVwProtectLogicInputs.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectWorkStateParameters_CellEndEdit);
            this.dtGrdVwProtectLogicInputs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwGeneralParameters_DataError);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTextBoxColumn4.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // collapsPnlGeneralParameters
            // 
            this.collapsPnlGeneralParameters.CollapsableHeight = 81;
            this.collapsPnlGeneralParameters.Collapsed = false;
            this.collapsPnlGeneralParameters.Controls.Add(this.dtGrdVwGeneralParameters);
            resources.ApplyResources(this.collapsPnlGeneralParameters, "collapsPnlGeneralParameters");
            this.collapsPnlGeneralParameters.Name = "collapsPnlGeneralParameters";
            // 
            // dtGrdVwGeneralParameters
            // 
            this.dtGrdVwGeneralParameters.AllowUserToAddRows = false;
            this.dtGrdVwGeneralParameters.AllowUserToDeleteRows = false;
            this.dtGrdVwGeneralParameters.AllowUserToResizeRows = false;
            this.dtGrdVwGeneralParameters.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwGeneralParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwGeneralParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            resources.ApplyResources(this.dtGrdVwGeneralParameters, "dtGrdVwGeneralParameters");
            this.dtGrdVwGeneralParameters.MultiSelect = false;
            this.dtGrdVwGeneralParameters.Name = "dtGrdVwGeneralParameters";
            this.dtGrdVwGeneralParameters.RowHeadersVisible = false;
            this.dtGrdVwGeneralParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwGeneralParameters_CellEndEdit);
            this.dtGrdVwGeneralParameters.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwGeneralParameters_CellFormatting);
            this.dtGrdVwGeneralParameters.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwGeneralParameters_CellParsing);
            this.dtGrdVwGeneralParameters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwGeneralParameters_CellValidating);
            this.dtGrdVwGeneralParameters.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwGeneralParameters_DataError);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle13;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            // actionList
            // 
            this.actionList.Actions.Add(this.actRemoveProtects);
            this.actionList.Actions.Add(this.actMoveProtectUp);
            this.actionList.Actions.Add(this.actMoveProtectDown);
            this.actionList.ContainerControl = this;
            // 
            // actRemoveProtects
            // 
            this.actRemoveProtects.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveProtects, "actRemoveProtects");
            this.actRemoveProtects.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actRemoveProtects.Execute += new System.EventHandler(this.actRemoveProtects_Execute);
            this.actRemoveProtects.Update += new System.EventHandler(this.actRemoveProtects_Update);
            // 
            // actMoveProtectUp
            // 
            this.actMoveProtectUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.actMoveProtectUp.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actMoveProtectUp.Execute += new System.EventHandler(this.actMoveProtectUp_Execute);
            this.actMoveProtectUp.Update += new System.EventHandler(this.actMoveProtectUp_Update);
            // 
            // actMoveProtectDown
            // 
            this.actMoveProtectDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.actMoveProtectDown.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actMoveProtectDown.Execute += new System.EventHandler(this.actMoveProtectDown_Execute);
            this.actMoveProtectDown.Update += new System.EventHandler(this.actMoveProtectDown_Update);
            // 
            // ProtectsView2
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Name = "ProtectsView2";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ProtectsView2_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.ProtectsView2_DragOver);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStripHeader.ResumeLayout(false);
            this.toolStripHeader.PerformLayout();
            this.collapsPnlProtectSamples.ResumeLayout(false);
            this.collapsPnlProtectSamples.PerformLayout();
            this.collapsPnlPhysSignals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPhysSignals)).EndInit();
            this.collapsPnlProtectOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectOutputs)).EndInit();
            this.collapsPnlProtectSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectSettings)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.collapsPnlProtectDiscreteInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectDiscreteInputs)).EndInit();
            this.collapsPnlProtectInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectInputs)).EndInit();
            this.collapsPnlProtectWorkStateParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectLogicInputs)).EndInit();
            this.collapsPnlGeneralParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwGeneralParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
