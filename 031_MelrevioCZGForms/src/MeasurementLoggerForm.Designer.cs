namespace Melrevio.CZGForms
{
    partial class MeasurementLoggerForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasurementLoggerForm));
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.listViewRegistratorLogs = new System.Windows.Forms.ListView();
            this.JournalName = new System.Windows.Forms.ColumnHeader();
            this.tsJournalMenu = new System.Windows.Forms.ToolStrip();
            this.tsAddLog = new System.Windows.Forms.ToolStripButton();
            this.tsRemoveJournal = new System.Windows.Forms.ToolStripButton();
            this.tsUpJournal = new System.Windows.Forms.ToolStripButton();
            this.tsDownJournal = new System.Windows.Forms.ToolStripButton();
            this.tsBtnRename = new System.Windows.Forms.ToolStripButton();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabPageTriggers = new System.Windows.Forms.TabPage();
            this.dgvTriggers = new System.Windows.Forms.DataGridView();
            this.clmnTriggerNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTriggerEventName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTriggerType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnTriggerImos = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnTriggerCondition = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnTriggerPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripForTriggers = new System.Windows.Forms.ToolStrip();
            this.tsAddTrigger = new System.Windows.Forms.ToolStripButton();
            this.tsRemoveTrigger = new System.Windows.Forms.ToolStripButton();
            this.tsTriggerMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tsTriggerMoveDown = new System.Windows.Forms.ToolStripButton();
            this.tabPageMesurings = new System.Windows.Forms.TabPage();
            this.dgvMeasurings = new System.Windows.Forms.DataGridView();
            this.clmnMeasNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMeasNameForReg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnCalcMeas = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnMeasUnit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.toolStripForMeasurings = new System.Windows.Forms.ToolStrip();
            this.tsAddMeasuring = new System.Windows.Forms.ToolStripButton();
            this.tsRemoveMeasuring = new System.Windows.Forms.ToolStripButton();
            this.tsMeasuringMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tsMeasuringMoveDown = new System.Windows.Forms.ToolStripButton();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAddRegistratorLog = new Crad.Windows.Forms.Actions.Action();
            this.actRemoveRegistratorLog = new Crad.Windows.Forms.Actions.Action();
            this.actRegistratorLogMoveUp = new Crad.Windows.Forms.Actions.Action();
            this.actRegistratorLogMoveDown = new Crad.Windows.Forms.Actions.Action();
            this.actLogRename = new Crad.Windows.Forms.Actions.Action();
            this.actAddTrigger = new Crad.Windows.Forms.Actions.Action();
            this.actRemoveTrigger = new Crad.Windows.Forms.Actions.Action();
            this.actTriggerMoveUp = new Crad.Windows.Forms.Actions.Action();
            this.actTriggerMoveDown = new Crad.Windows.Forms.Actions.Action();
            this.actAddMeasurement = new Crad.Windows.Forms.Actions.Action();
            this.actRemoveMeasurement = new Crad.Windows.Forms.Actions.Action();
            this.actMeasurementMoveUp = new Crad.Windows.Forms.Actions.Action();
            this.actMeasurementMoveDown = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn5 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tsJournalMenu.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabPageTriggers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTriggers)).BeginInit();
            this.toolStripForTriggers.SuspendLayout();
            this.tabPageMesurings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasurings)).BeginInit();
            this.toolStripForMeasurings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
            this.splitContainer.Panel1.Controls.Add(this.listViewRegistratorLogs);
            this.splitContainer.Panel1.Controls.Add(this.tsJournalMenu);
            // 
            // splitContainer.Panel2
            // 
            resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
            this.splitContainer.Panel2.Controls.Add(this.tabMain);
            // 
            // listViewRegistratorLogs
            // 
            resources.ApplyResources(this.listViewRegistratorLogs, "listViewRegistratorLogs");
            this.listViewRegistratorLogs.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewRegistratorLogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.JournalName});
            this.listViewRegistratorLogs.FullRowSelect = true;
            this.listViewRegistratorLogs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewRegistratorLogs.HideSelection = false;
            this.listViewRegistratorLogs.LabelEdit = true;
            this.listViewRegistratorLogs.MultiSelect = false;
            this.listViewRegistratorLogs.Name = "listViewRegistratorLogs";
            this.listViewRegistratorLogs.ShowItemToolTips = true;
            this.listViewRegistratorLogs.UseCompatibleStateImageBehavior = false;
            this.listViewRegistratorLogs.View = System.Windows.Forms.View.List;
            this.listViewRegistratorLogs.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ListViewRegistratorLogs_AfterLabelEdit);
            this.listViewRegistratorLogs.SelectedIndexChanged += new System.EventHandler(this.listViewRegistratorLogs_SelectedIndexChanged);
            this.listViewRegistratorLogs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListViewRegistratorLogs_KeyDown);
            this.listViewRegistratorLogs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListViewRegistratorLogs_MouseClick);
            this.listViewRegistratorLogs.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListViewRegistratorLogs_MouseUp);
            this.listViewRegistratorLogs.Resize += new System.EventHandler(this.ListViewRegistratorLogs_Resize);
            // 
            // JournalName
            // 
            resources.ApplyResources(this.JournalName, "JournalName");
            // 
            // tsJournalMenu
            // 
            resources.ApplyResources(this.tsJournalMenu, "tsJournalMenu");
            this.tsJournalMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAddLog,
            this.tsRemoveJournal,
            this.tsUpJournal,
            this.tsDownJournal,
            this.tsBtnRename});
            this.tsJournalMenu.Name = "tsJournalMenu";
            // 
            // tsAddLog
            // 
            resources.ApplyResources(this.tsAddLog, "tsAddLog");
            this.actionList.SetAction(this.tsAddLog, this.actAddRegistratorLog);
            this.tsAddLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAddLog.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.tsAddLog.Name = "tsAddLog";
            // 
            // tsRemoveJournal
            // 
            resources.ApplyResources(this.tsRemoveJournal, "tsRemoveJournal");
            this.actionList.SetAction(this.tsRemoveJournal, this.actRemoveRegistratorLog);
            this.tsRemoveJournal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRemoveJournal.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.tsRemoveJournal.Name = "tsRemoveJournal";
            // 
            // tsUpJournal
            // 
            resources.ApplyResources(this.tsUpJournal, "tsUpJournal");
            this.actionList.SetAction(this.tsUpJournal, this.actRegistratorLogMoveUp);
            this.tsUpJournal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsUpJournal.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.tsUpJournal.Name = "tsUpJournal";
            // 
            // tsDownJournal
            // 
            resources.ApplyResources(this.tsDownJournal, "tsDownJournal");
            this.actionList.SetAction(this.tsDownJournal, this.actRegistratorLogMoveDown);
            this.tsDownJournal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDownJournal.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.tsDownJournal.Name = "tsDownJournal";
            // 
            // tsBtnRename
            // 
            resources.ApplyResources(this.tsBtnRename, "tsBtnRename");
            this.actionList.SetAction(this.tsBtnRename, this.actLogRename);
            this.tsBtnRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnRename.Image = global::Melrevio.CZGForms.Properties.Resources.pencils;
            this.tsBtnRename.Name = "tsBtnRename";
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tabPageTriggers);
            this.tabMain.Controls.Add(this.tabPageMesurings);
            this.tabMain.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabTriggers_DrawItem);
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // tabPageTriggers
            // 
            resources.ApplyResources(this.tabPageTriggers, "tabPageTriggers");
            this.tabPageTriggers.Controls.Add(this.dgvTriggers);
            this.tabPageTriggers.Controls.Add(this.toolStripForTriggers);
            this.tabPageTriggers.Name = "tabPageTriggers";
            this.tabPageTriggers.UseVisualStyleBackColor = true;
            // 
            // dgvTriggers
            // 
            resources.ApplyResources(this.dgvTriggers, "dgvTriggers");
            this.dgvTriggers.AllowUserToAddRows = false;
            this.dgvTriggers.AllowUserToDeleteRows = false;
            this.dgvTriggers.AllowUserToResizeColumns = false;
            this.dgvTriggers.AllowUserToResizeRows = false;
            this.dgvTriggers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTriggers.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTriggers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTriggers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTriggers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnTriggerNumber,
            this.clmnTriggerEventName,
            this.clmnTriggerType,
            this.clmnTriggerImos,
            this.clmnTriggerCondition,
            this.clmnTriggerPeriod});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTriggers.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTriggers.MultiSelect = false;
            this.dgvTriggers.Name = "dgvTriggers";
            this.dgvTriggers.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvTriggers.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTriggers_CellClick);
            this.dgvTriggers.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvTriggers_CellFormatting);
            this.dgvTriggers.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTriggers_DataError);
            this.dgvTriggers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvTriggers_KeyDown);
            // 
            // clmnTriggerNumber
            // 
            this.clmnTriggerNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            this.clmnTriggerNumber.DefaultCellStyle = dataGridViewCellStyle3;
            this.clmnTriggerNumber.Frozen = true;
            resources.ApplyResources(this.clmnTriggerNumber, "clmnTriggerNumber");
            this.clmnTriggerNumber.Name = "clmnTriggerNumber";
            this.clmnTriggerNumber.ReadOnly = true;
            this.clmnTriggerNumber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnTriggerEventName
            // 
            this.clmnTriggerEventName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.clmnTriggerEventName.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.clmnTriggerEventName, "clmnTriggerEventName");
            this.clmnTriggerEventName.Name = "clmnTriggerEventName";
            // 
            // clmnTriggerType
            // 
            this.clmnTriggerType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnTriggerType.DefaultCellStyle = dataGridViewCellStyle5;
            this.clmnTriggerType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.clmnTriggerType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.clmnTriggerType, "clmnTriggerType");
            this.clmnTriggerType.MaxDropDownItems = 10;
            this.clmnTriggerType.Name = "clmnTriggerType";
            // 
            // clmnTriggerImos
            // 
            this.clmnTriggerImos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnTriggerImos.DefaultCellStyle = dataGridViewCellStyle6;
            this.clmnTriggerImos.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.clmnTriggerImos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.clmnTriggerImos, "clmnTriggerImos");
            this.clmnTriggerImos.MaxDropDownItems = 12;
            this.clmnTriggerImos.Name = "clmnTriggerImos";
            // 
            // clmnTriggerCondition
            // 
            this.clmnTriggerCondition.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnTriggerCondition.DefaultCellStyle = dataGridViewCellStyle7;
            this.clmnTriggerCondition.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.clmnTriggerCondition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.clmnTriggerCondition, "clmnTriggerCondition");
            this.clmnTriggerCondition.Name = "clmnTriggerCondition";
            // 
            // clmnTriggerPeriod
            // 
            this.clmnTriggerPeriod.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnTriggerPeriod.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.clmnTriggerPeriod, "clmnTriggerPeriod");
            this.clmnTriggerPeriod.Name = "clmnTriggerPeriod";
            this.clmnTriggerPeriod.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // toolStripForTriggers
            // 
            resources.ApplyResources(this.toolStripForTriggers, "toolStripForTriggers");
            this.toolStripForTriggers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAddTrigger,
            this.tsRemoveTrigger,
            this.tsTriggerMoveUp,
            this.tsTriggerMoveDown});
            this.toolStripForTriggers.Name = "toolStripForTriggers";
            // 
            // tsAddTrigger
            // 
            resources.ApplyResources(this.tsAddTrigger, "tsAddTrigger");
            this.actionList.SetAction(this.tsAddTrigger, this.actAddTrigger);
            this.tsAddTrigger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAddTrigger.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.tsAddTrigger.Name = "tsAddTrigger";
            // 
            // tsRemoveTrigger
            // 
            resources.ApplyResources(this.tsRemoveTrigger, "tsRemoveTrigger");
            this.actionList.SetAction(this.tsRemoveTrigger, this.actRemoveTrigger);
            this.tsRemoveTrigger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRemoveTrigger.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.tsRemoveTrigger.Name = "tsRemoveTrigger";
            // 
            // tsTriggerMoveUp
            // 
            resources.ApplyResources(this.tsTriggerMoveUp, "tsTriggerMoveUp");
            this.actionList.SetAction(this.tsTriggerMoveUp, this.actTriggerMoveUp);
            this.tsTriggerMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTriggerMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.tsTriggerMoveUp.Name = "tsTriggerMoveUp";
            // 
            // tsTriggerMoveDown
            // 
            resources.ApplyResources(this.tsTriggerMoveDown, "tsTriggerMoveDown");
            this.actionList.SetAction(this.tsTriggerMoveDown, this.actTriggerMoveDown);
            this.tsTriggerMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTriggerMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.tsTriggerMoveDown.Name = "tsTriggerMoveDown";
            // 
            // tabPageMesurings
            // 
            resources.ApplyResources(this.tabPageMesurings, "tabPageMesurings");
            this.tabPageMesurings.Controls.Add(this.dgvMeasurings);
            this.tabPageMesurings.Controls.Add(this.toolStripForMeasurings);
            this.tabPageMesurings.Name = "tabPageMesurings";
            this.tabPageMesurings.UseVisualStyleBackColor = true;
            // 
            // dgvMeasurings
            // 
            resources.ApplyResources(this.dgvMeasurings, "dgvMeasurings");
            this.dgvMeasurings.AllowUserToAddRows = false;
            this.dgvMeasurings.AllowUserToDeleteRows = false;
            this.dgvMeasurings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMeasurings.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMeasurings.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dgvMeasurings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMeasurings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnMeasNumber,
            this.clmnMeasNameForReg,
            this.clmnCalcMeas,
            this.clmnMeasUnit});
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMeasurings.DefaultCellStyle = dataGridViewCellStyle10;
            this.dgvMeasurings.MultiSelect = false;
            this.dgvMeasurings.Name = "dgvMeasurings";
            this.dgvMeasurings.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvMeasurings.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMeasurings_CellClick);
            this.dgvMeasurings.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMeasurings_CellEndEdit);
            this.dgvMeasurings.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMeasurings_CellFormatting);
            this.dgvMeasurings.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvMeasurings_DataError);
            this.dgvMeasurings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvMeasurings_KeyDown);
            // 
            // clmnMeasNumber
            // 
            this.clmnMeasNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.Silver;
            this.clmnMeasNumber.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.clmnMeasNumber, "clmnMeasNumber");
            this.clmnMeasNumber.Name = "clmnMeasNumber";
            this.clmnMeasNumber.ReadOnly = true;
            this.clmnMeasNumber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnMeasNameForReg
            // 
            this.clmnMeasNameForReg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.clmnMeasNameForReg.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.clmnMeasNameForReg, "clmnMeasNameForReg");
            this.clmnMeasNameForReg.Name = "clmnMeasNameForReg";
            // 
            // clmnCalcMeas
            // 
            this.clmnCalcMeas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.clmnCalcMeas.DefaultCellStyle = dataGridViewCellStyle13;
            this.clmnCalcMeas.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.clmnCalcMeas.DropDownWidth = 20;
            this.clmnCalcMeas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.clmnCalcMeas, "clmnCalcMeas");
            this.clmnCalcMeas.MaxDropDownItems = 10;
            this.clmnCalcMeas.Name = "clmnCalcMeas";
            // 
            // clmnMeasUnit
            // 
            this.clmnMeasUnit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.clmnMeasUnit.DefaultCellStyle = dataGridViewCellStyle14;
            this.clmnMeasUnit.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.clmnMeasUnit.DropDownWidth = 20;
            this.clmnMeasUnit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.clmnMeasUnit, "clmnMeasUnit");
            this.clmnMeasUnit.MaxDropDownItems = 10;
            this.clmnMeasUnit.Name = "clmnMeasUnit";
            // 
            // toolStripForMeasurings
            // 
            resources.ApplyResources(this.toolStripForMeasurings, "toolStripForMeasurings");
            this.toolStripForMeasurings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAddMeasuring,
            this.tsRemoveMeasuring,
            this.tsMeasuringMoveUp,
            this.tsMeasuringMoveDown});
            this.toolStripForMeasurings.Name = "toolStripForMeasurings";
            // 
            // tsAddMeasuring
            // 
            resources.ApplyResources(this.tsAddMeasuring, "tsAddMeasuring");
            this.actionList.SetAction(this.tsAddMeasuring, this.actAddMeasurement);
            this.tsAddMeasuring.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAddMeasuring.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.tsAddMeasuring.Name = "tsAddMeasuring";
            // 
            // tsRemoveMeasuring
            // 
            resources.ApplyResources(this.tsRemoveMeasuring, "tsRemoveMeasuring");
            this.actionList.SetAction(this.tsRemoveMeasuring, this.actRemoveMeasurement);
            this.tsRemoveMeasuring.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRemoveMeasuring.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.tsRemoveMeasuring.Name = "tsRemoveMeasuring";
            // 
            // tsMeasuringMoveUp
            // 
            resources.ApplyResources(this.tsMeasuringMoveUp, "tsMeasuringMoveUp");
            this.actionList.SetAction(this.tsMeasuringMoveUp, this.actMeasurementMoveUp);
            this.tsMeasuringMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMeasuringMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.tsMeasuringMoveUp.Name = "tsMeasuringMoveUp";
            // 
            // tsMeasuringMoveDown
            // 
            resources.ApplyResources(this.tsMeasuringMoveDown, "tsMeasuringMoveDown");
            this.actionList.SetAction(this.tsMeasuringMoveDown, this.actMeasurementMoveDown);
            this.tsMeasuringMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMeasuringMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.tsMeasuringMoveDown.Name = "tsMeasuringMoveDown";
            // 
            // actionList
            // 
            this.actionList.Actions.Add(this.actAddRegistratorLog);
            this.actionList.Actions.Add(this.actRemoveRegistratorLog);
            this.actionList.Actions.Add(this.actRegistratorLogMoveUp);
            this.actionList.Actions.Add(this.actRegistratorLogMoveDown);
            this.actionList.Actions.Add(this.actAddTrigger);
            this.actionList.Actions.Add(this.actRemoveTrigger);
            this.actionList.Actions.Add(this.actTriggerMoveUp);
            this.actionList.Actions.Add(this.actTriggerMoveDown);
            this.actionList.Actions.Add(this.actAddMeasurement);
            this.actionList.Actions.Add(this.actRemoveMeasurement);
            this.actionList.Actions.Add(this.actMeasurementMoveUp);
            this.actionList.Actions.Add(this.actMeasurementMoveDown);
            this.actionList.Actions.Add(this.actLogRename);
            this.actionList.ContainerControl = this;
            // 
            // actAddRegistratorLog
            // 
            this.actAddRegistratorLog.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddRegistratorLog, "actAddRegistratorLog");
            this.actAddRegistratorLog.Execute += new System.EventHandler(this.actAddRegistratorLog_Execute);
            this.actAddRegistratorLog.Update += new System.EventHandler(this.actAddRegistratorLog_Update);
            // 
            // actRemoveRegistratorLog
            // 
            this.actRemoveRegistratorLog.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveRegistratorLog, "actRemoveRegistratorLog");
            this.actRemoveRegistratorLog.Execute += new System.EventHandler(this.actRemoveRegistratorLog_Execute);
            this.actRemoveRegistratorLog.Update += new System.EventHandler(this.actRemoveRegistratorLog_Update);
            // 
            // actRegistratorLogMoveUp
            // 
            this.actRegistratorLogMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.actRegistratorLogMoveUp, "actRegistratorLogMoveUp");
            this.actRegistratorLogMoveUp.Execute += new System.EventHandler(this.actRegistratorLogMoveUp_Execute);
            this.actRegistratorLogMoveUp.Update += new System.EventHandler(this.actRegistratorLogMoveUp_Update);
            // 
            // actRegistratorLogMoveDown
            // 
            this.actRegistratorLogMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.actRegistratorLogMoveDown, "actRegistratorLogMoveDown");
            this.actRegistratorLogMoveDown.Execute += new System.EventHandler(this.actRegistratorLogMoveDown_Execute);
            this.actRegistratorLogMoveDown.Update += new System.EventHandler(this.actRegistratorLogMoveDown_Update);
            // 
            // actLogRename
            // 
            this.actLogRename.Image = global::Melrevio.CZGForms.Properties.Resources.pencils;
            resources.ApplyResources(this.actLogRename, "actLogRename");
            this.actLogRename.Execute += new System.EventHandler(this.actLogRename_Execute);
            this.actLogRename.Update += new System.EventHandler(this.actLogRename_Update);
            // 
            // actAddTrigger
            // 
            this.actAddTrigger.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddTrigger, "actAddTrigger");
            this.actAddTrigger.Execute += new System.EventHandler(this.actAddTrigger_Execute);
            this.actAddTrigger.Update += new System.EventHandler(this.actAddTrigger_Update);
            // 
            // actRemoveTrigger
            // 
            this.actRemoveTrigger.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveTrigger, "actRemoveTrigger");
            this.actRemoveTrigger.Execute += new System.EventHandler(this.actRemoveTrigger_Execute);
            this.actRemoveTrigger.Update += new System.EventHandler(this.actRemoveTrigger_Update);
            // 
            // actTriggerMoveUp
            // 
            this.actTriggerMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.actTriggerMoveUp, "actTriggerMoveUp");
            this.actTriggerMoveUp.Execute += new System.EventHandler(this.actTriggerMoveUp_Execute);
            this.actTriggerMoveUp.Update += new System.EventHandler(this.actTriggerMoveUp_Update);
            // 
            // actTriggerMoveDown
            // 
            this.actTriggerMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.actTriggerMoveDown, "actTriggerMoveDown");
            this.actTriggerMoveDown.Execute += new System.EventHandler(this.actTriggerMoveDown_Execute);
            this.actTriggerMoveDown.Update += new System.EventHandler(this.actTriggerMoveDown_Update);
            // 
            // actAddMeasurement
            // 
            this.actAddMeasurement.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddMeasurement, "actAddMeasurement");
            this.actAddMeasurement.Execute += new System.EventHandler(this.actAddMeasurement_Execute);
            this.actAddMeasurement.Update += new System.EventHandler(this.actAddMeasurement_Update);
            // 
            // actRemoveMeasurement
            // 
            this.actRemoveMeasurement.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveMeasurement, "actRemoveMeasurement");
            this.actRemoveMeasurement.Execute += new System.EventHandler(this.actRemoveMeasurement_Execute);
            this.actRemoveMeasurement.Update += new System.EventHandler(this.actRemoveMeasurement_Update);
            // 
            // actMeasurementMoveUp
            // 
            this.actMeasurementMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.actMeasurementMoveUp, "actMeasurementMoveUp");
            this.actMeasurementMoveUp.Execute += new System.EventHandler(this.actMeasurementMoveUp_Execute);
            this.actMeasurementMoveUp.Update += new System.EventHandler(this.actMeasurementMoveUp_Update);
            // 
            // actMeasurementMoveDown
            // 
            this.actMeasurementMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.actMeasurementMoveDown, "actMeasurementMoveDown");
            this.actMeasurementMoveDown.Execute += new System.EventHandler(this.actMeasurementMoveDown_Execute);
            this.actMeasurementMoveDown.Update += new System.EventHandler(this.actMeasurementMoveDown_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Index";
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.Silver;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewComboBoxColumn1.DataPropertyName = "TriggerType";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewComboBoxColumn1.DefaultCellStyle = dataGridViewCellStyle17;
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn1.DropDownWidth = 12;
            this.dataGridViewComboBoxColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.MaxDropDownItems = 10;
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.ReadOnly = true;
            this.dataGridViewComboBoxColumn1.Sorted = true;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewComboBoxColumn2.DataPropertyName = "Imos";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewComboBoxColumn2.DefaultCellStyle = dataGridViewCellStyle18;
            this.dataGridViewComboBoxColumn2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn2.DropDownWidth = 25;
            this.dataGridViewComboBoxColumn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.MaxDropDownItems = 12;
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewComboBoxColumn3.DataPropertyName = "TriggerCondition";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewComboBoxColumn3.DefaultCellStyle = dataGridViewCellStyle19;
            this.dataGridViewComboBoxColumn3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            this.dataGridViewComboBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Period";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle21.BackColor = System.Drawing.Color.Silver;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle21;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle22;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn4
            // 
            this.dataGridViewComboBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewComboBoxColumn4.DefaultCellStyle = dataGridViewCellStyle23;
            this.dataGridViewComboBoxColumn4.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn4.DropDownWidth = 20;
            this.dataGridViewComboBoxColumn4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumn4, "dataGridViewComboBoxColumn4");
            this.dataGridViewComboBoxColumn4.MaxDropDownItems = 10;
            this.dataGridViewComboBoxColumn4.Name = "dataGridViewComboBoxColumn4";
            this.dataGridViewComboBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn5
            // 
            this.dataGridViewComboBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewComboBoxColumn5.DefaultCellStyle = dataGridViewCellStyle24;
            this.dataGridViewComboBoxColumn5.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn5.DropDownWidth = 20;
            this.dataGridViewComboBoxColumn5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewComboBoxColumn5, "dataGridViewComboBoxColumn5");
            this.dataGridViewComboBoxColumn5.MaxDropDownItems = 10;
            this.dataGridViewComboBoxColumn5.Name = "dataGridViewComboBoxColumn5";
            this.dataGridViewComboBoxColumn5.ReadOnly = true;
            // 
            // MeasurementLoggerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "MeasurementLoggerForm";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tsJournalMenu.ResumeLayout(false);
            this.tsJournalMenu.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tabPageTriggers.ResumeLayout(false);
            this.tabPageTriggers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTriggers)).EndInit();
            this.toolStripForTriggers.ResumeLayout(false);
            this.toolStripForTriggers.PerformLayout();
            this.tabPageMesurings.ResumeLayout(false);
            this.tabPageMesurings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasurings)).EndInit();
            this.toolStripForMeasurings.ResumeLayout(false);
            this.toolStripForMeasurings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ToolStrip tsJournalMenu;
        private System.Windows.Forms.ListView listViewRegistratorLogs;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabPageTriggers;
        private System.Windows.Forms.TabPage tabPageMesurings;
        private System.Windows.Forms.ToolStripButton tsAddLog;
        private System.Windows.Forms.ToolStripButton tsRemoveJournal;
        private System.Windows.Forms.ToolStripButton tsUpJournal;
        private System.Windows.Forms.ToolStripButton tsDownJournal;
        private System.Windows.Forms.ToolStrip toolStripForMeasurings;
        private System.Windows.Forms.ToolStripButton tsAddMeasuring;
        private System.Windows.Forms.ToolStripButton tsRemoveMeasuring;
        private System.Windows.Forms.ToolStripButton tsMeasuringMoveUp;
        private System.Windows.Forms.ToolStripButton tsMeasuringMoveDown;
        private System.Windows.Forms.DataGridView dgvMeasurings;
        private Crad.Windows.Forms.Actions.ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actAddRegistratorLog;
        private Crad.Windows.Forms.Actions.Action actRemoveRegistratorLog;
        private Crad.Windows.Forms.Actions.Action actRegistratorLogMoveUp;
        private Crad.Windows.Forms.Actions.Action actRegistratorLogMoveDown;
        private System.Windows.Forms.ColumnHeader JournalName;
        private System.Windows.Forms.ToolStrip toolStripForTriggers;
        private System.Windows.Forms.ToolStripButton tsAddTrigger;
        private System.Windows.Forms.ToolStripButton tsRemoveTrigger;
        private System.Windows.Forms.ToolStripButton tsTriggerMoveUp;
        private System.Windows.Forms.ToolStripButton tsTriggerMoveDown;
        private System.Windows.Forms.DataGridView dgvTriggers;
        private Crad.Windows.Forms.Actions.Action actAddTrigger;
        private Crad.Windows.Forms.Actions.Action actRemoveTrigger;
        private Crad.Windows.Forms.Actions.Action actTriggerMoveUp;
        private Crad.Windows.Forms.Actions.Action actTriggerMoveDown;
        private Crad.Windows.Forms.Actions.Action actAddMeasurement;
        private Crad.Windows.Forms.Actions.Action actRemoveMeasurement;
        private Crad.Windows.Forms.Actions.Action actMeasurementMoveUp;
        private Crad.Windows.Forms.Actions.Action actMeasurementMoveDown;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn5;
        private System.Windows.Forms.ToolStripButton tsBtnRename;
        private Crad.Windows.Forms.Actions.Action actLogRename;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnTriggerNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnTriggerEventName;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnTriggerType;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnTriggerImos;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnTriggerCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnTriggerPeriod;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasNameForReg;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnCalcMeas;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnMeasUnit;
    }
}
