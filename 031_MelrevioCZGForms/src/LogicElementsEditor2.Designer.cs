#pragma warning disable 1591

namespace Melrevio.CZGForms
{
    partial class LogicElementsEditor2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>


        #region Component Designer generated code



        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicElementsEditor2));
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
            this.scElements = new System.Windows.Forms.SplitContainer();
            this.dtGrdVwLogicElements = new System.Windows.Forms.DataGridView();
            this.clmnProtect = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.clmnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnAnalogConst = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDTLogicElementType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnDtSettingValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnProgramLiningSettingValue = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnCounterSettingValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMonostableConstantSettingValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMinimum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMaximum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnPulseGeneratorPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnPulseGeneratorPulseWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomNMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomNMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomNStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomDeadCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomDeadLevels = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSettingChangeable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnEnableInLAPNU = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnBelonging = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.LE_Desc_Ru = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LE_Desc_En = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSettingVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenu_SettingsIndividual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenu_SettingsGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenu_SettingsActiveGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dgViewGroupSettings = new System.Windows.Forms.DataGridView();
            this.clmnGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDtSettingValue_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnAnalogConst_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnProgramLiningSettingValue_Group = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnCounterSettingValue_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMonostableConstantSettingValue_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnPulseGeneratorPeriod_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnPulseGeneratorPulseWidth_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomNMax_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomNMin_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomNStart_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomDeadCount_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnChRomDeadLevels_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.legendPanel = new Melrevio.CZGForms.Controls.LegendPanel();
            this.tabCntrlLogicElementType = new System.Windows.Forms.TabControl();
            this.tbPgDT = new System.Windows.Forms.TabPage();
            this.tbPgProgramLining = new System.Windows.Forms.TabPage();
            this.tbPgCounters = new System.Windows.Forms.TabPage();
            this.tbPgMonostableConstants = new System.Windows.Forms.TabPage();
            this.tbPgMonostableConstantInterruptedList = new System.Windows.Forms.TabPage();
            this.tabPgPulseGenerators = new System.Windows.Forms.TabPage();
            this.tabChroms = new System.Windows.Forms.TabPage();
            this.tbPgAnalogConstants = new System.Windows.Forms.TabPage();
            this.tsCommand = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.bindingSrcLogicElements = new System.Windows.Forms.BindingSource(this.components);
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actSetIndividualSettings = new Crad.Windows.Forms.Actions.Action();
            this.actSetGeneralSettings = new Crad.Windows.Forms.Actions.Action();
            this.actSetGeneralActiveSetting = new Crad.Windows.Forms.Actions.Action();
            this.actCopyToClipboard = new Crad.Windows.Forms.Actions.Action();
            this.actPasteFromClipboard = new Crad.Windows.Forms.Actions.Action();
            this.actMoveLogicElementUp = new Crad.Windows.Forms.Actions.Action();
            this.actMoveLogicElementDown = new Crad.Windows.Forms.Actions.Action();
            this.actMoveDtToProtect = new Crad.Windows.Forms.Actions.Action();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actClearCells = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.scElements)).BeginInit();
            this.scElements.Panel1.SuspendLayout();
            this.scElements.Panel2.SuspendLayout();
            this.scElements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwLogicElements)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewGroupSettings)).BeginInit();
            this.tabCntrlLogicElementType.SuspendLayout();
            this.tsCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSrcLogicElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // scElements
            // 
            resources.ApplyResources(this.scElements, "scElements");
            this.scElements.Name = "scElements";
            // 
            // scElements.Panel1
            // 
            this.scElements.Panel1.Controls.Add(this.dtGrdVwLogicElements);
            // 
            // scElements.Panel2
            // 
            this.scElements.Panel2.Controls.Add(this.dgViewGroupSettings);
            // 
            // dtGrdVwLogicElements
            // 
            this.dtGrdVwLogicElements.AllowUserToAddRows = false;
            this.dtGrdVwLogicElements.AllowUserToDeleteRows = false;
            this.dtGrdVwLogicElements.AllowUserToResizeRows = false;
            this.dtGrdVwLogicElements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwLogicElements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnProtect,
            this.clmnNumber,
            this.clmnName,
            this.clmnAnalogConst,
            this.clmnDTLogicElementType,
            this.clmnDtSettingValue,
            this.clmnProgramLiningSettingValue,
            this.clmnCounterSettingValue,
            this.clmnMonostableConstantSettingValue,
            this.clmnMinimum,
            this.clmnMaximum,
            this.clmnPulseGeneratorPeriod,
            this.clmnPulseGeneratorPulseWidth,
            this.clmnChRomNMax,
            this.clmnChRomNMin,
            this.clmnChRomNStart,
            this.clmnChRomDeadCount,
            this.clmnChRomDeadLevels,
            this.clmnSettingChangeable,
            this.clmnEnableInLAPNU,
            this.clmnBelonging,
            this.LE_Desc_Ru,
            this.LE_Desc_En,
            this.clmnSettingVisible});
            this.dtGrdVwLogicElements.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.dtGrdVwLogicElements, "dtGrdVwLogicElements");
            this.dtGrdVwLogicElements.Name = "dtGrdVwLogicElements";
            this.dtGrdVwLogicElements.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwLogicElements_CellEndEdit);
            this.dtGrdVwLogicElements.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwLogicElements_CellFormatting);
            this.dtGrdVwLogicElements.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtGrdVwLogicElements_CellMouseUp);
            this.dtGrdVwLogicElements.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwLogicElements_CellParsing);
            this.dtGrdVwLogicElements.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwLogicElements_CellValidated);
            this.dtGrdVwLogicElements.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwLogicElements_CellValidating);
            this.dtGrdVwLogicElements.CurrentCellChanged += new System.EventHandler(this.dtGrdVwLogicElements_CurrentCellChanged);
            this.dtGrdVwLogicElements.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dtGrdVwLogicElements_DataBindingComplete);
            // 
            // clmnProtect
            // 
            this.clmnProtect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.clmnProtect.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.clmnProtect, "clmnProtect");
            this.clmnProtect.Name = "clmnProtect";
            this.clmnProtect.ReadOnly = true;
            // 
            // clmnNumber
            // 
            this.clmnNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.clmnNumber, "clmnNumber");
            this.clmnNumber.Name = "clmnNumber";
            this.clmnNumber.ReadOnly = true;
            this.clmnNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnName
            // 
            this.clmnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Format = "N4";
            this.clmnName.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.Name = "clmnName";
            this.clmnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnAnalogConst
            // 
            resources.ApplyResources(this.clmnAnalogConst, "clmnAnalogConst");
            this.clmnAnalogConst.Name = "clmnAnalogConst";
            // 
            // clmnDTLogicElementType
            // 
            this.clmnDTLogicElementType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnDTLogicElementType.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnDTLogicElementType, "clmnDTLogicElementType");
            this.clmnDTLogicElementType.Name = "clmnDTLogicElementType";
            // 
            // clmnDtSettingValue
            // 
            dataGridViewCellStyle3.Format = "N3";
            this.clmnDtSettingValue.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.clmnDtSettingValue, "clmnDtSettingValue");
            this.clmnDtSettingValue.Name = "clmnDtSettingValue";
            this.clmnDtSettingValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnDtSettingValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnProgramLiningSettingValue
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnProgramLiningSettingValue.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.clmnProgramLiningSettingValue, "clmnProgramLiningSettingValue");
            this.clmnProgramLiningSettingValue.Name = "clmnProgramLiningSettingValue";
            this.clmnProgramLiningSettingValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnCounterSettingValue
            // 
            resources.ApplyResources(this.clmnCounterSettingValue, "clmnCounterSettingValue");
            this.clmnCounterSettingValue.Name = "clmnCounterSettingValue";
            this.clmnCounterSettingValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMonostableConstantSettingValue
            // 
            dataGridViewCellStyle5.Format = "N3";
            this.clmnMonostableConstantSettingValue.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.clmnMonostableConstantSettingValue, "clmnMonostableConstantSettingValue");
            this.clmnMonostableConstantSettingValue.Name = "clmnMonostableConstantSettingValue";
            this.clmnMonostableConstantSettingValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMinimum
            // 
            dataGridViewCellStyle6.Format = "N3";
            dataGridViewCellStyle6.NullValue = null;
            this.clmnMinimum.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.clmnMinimum, "clmnMinimum");
            this.clmnMinimum.Name = "clmnMinimum";
            this.clmnMinimum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMaximum
            // 
            dataGridViewCellStyle7.Format = "N3";
            dataGridViewCellStyle7.NullValue = null;
            this.clmnMaximum.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.clmnMaximum, "clmnMaximum");
            this.clmnMaximum.Name = "clmnMaximum";
            this.clmnMaximum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnPulseGeneratorPeriod
            // 
            resources.ApplyResources(this.clmnPulseGeneratorPeriod, "clmnPulseGeneratorPeriod");
            this.clmnPulseGeneratorPeriod.Name = "clmnPulseGeneratorPeriod";
            this.clmnPulseGeneratorPeriod.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnPulseGeneratorPulseWidth
            // 
            resources.ApplyResources(this.clmnPulseGeneratorPulseWidth, "clmnPulseGeneratorPulseWidth");
            this.clmnPulseGeneratorPulseWidth.Name = "clmnPulseGeneratorPulseWidth";
            this.clmnPulseGeneratorPulseWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnChRomNMax
            // 
            resources.ApplyResources(this.clmnChRomNMax, "clmnChRomNMax");
            this.clmnChRomNMax.Name = "clmnChRomNMax";
            // 
            // clmnChRomNMin
            // 
            resources.ApplyResources(this.clmnChRomNMin, "clmnChRomNMin");
            this.clmnChRomNMin.Name = "clmnChRomNMin";
            // 
            // clmnChRomNStart
            // 
            resources.ApplyResources(this.clmnChRomNStart, "clmnChRomNStart");
            this.clmnChRomNStart.Name = "clmnChRomNStart";
            // 
            // clmnChRomDeadCount
            // 
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.clmnChRomDeadCount.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.clmnChRomDeadCount, "clmnChRomDeadCount");
            this.clmnChRomDeadCount.Name = "clmnChRomDeadCount";
            // 
            // clmnChRomDeadLevels
            // 
            resources.ApplyResources(this.clmnChRomDeadLevels, "clmnChRomDeadLevels");
            this.clmnChRomDeadLevels.Name = "clmnChRomDeadLevels";
            // 
            // clmnSettingChangeable
            // 
            resources.ApplyResources(this.clmnSettingChangeable, "clmnSettingChangeable");
            this.clmnSettingChangeable.Name = "clmnSettingChangeable";
            // 
            // clmnEnableInLAPNU
            // 
            resources.ApplyResources(this.clmnEnableInLAPNU, "clmnEnableInLAPNU");
            this.clmnEnableInLAPNU.Name = "clmnEnableInLAPNU";
            // 
            // clmnBelonging
            // 
            this.clmnBelonging.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnBelonging.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnBelonging, "clmnBelonging");
            this.clmnBelonging.Name = "clmnBelonging";
            // 
            // LE_Desc_Ru
            // 
            resources.ApplyResources(this.LE_Desc_Ru, "LE_Desc_Ru");
            this.LE_Desc_Ru.MaxInputLength = 256;
            this.LE_Desc_Ru.Name = "LE_Desc_Ru";
            // 
            // LE_Desc_En
            // 
            resources.ApplyResources(this.LE_Desc_En, "LE_Desc_En");
            this.LE_Desc_En.MaxInputLength = 256;
            this.LE_Desc_En.Name = "LE_Desc_En";
            // 
            // clmnSettingVisible
            // 
            resources.ApplyResources(this.clmnSettingVisible, "clmnSettingVisible");
            this.clmnSettingVisible.Name = "clmnSettingVisible";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenu_SettingsIndividual,
            this.toolStripMenu_SettingsGeneral,
            this.toolStripMenu_SettingsActiveGeneral,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.clearToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // toolStripMenu_SettingsIndividual
            // 
            this.actionList1.SetAction(this.toolStripMenu_SettingsIndividual, this.actSetIndividualSettings);
            this.toolStripMenu_SettingsIndividual.Name = "toolStripMenu_SettingsIndividual";
            resources.ApplyResources(this.toolStripMenu_SettingsIndividual, "toolStripMenu_SettingsIndividual");
            // 
            // toolStripMenu_SettingsGeneral
            // 
            this.actionList1.SetAction(this.toolStripMenu_SettingsGeneral, this.actSetGeneralSettings);
            this.toolStripMenu_SettingsGeneral.Name = "toolStripMenu_SettingsGeneral";
            resources.ApplyResources(this.toolStripMenu_SettingsGeneral, "toolStripMenu_SettingsGeneral");
            // 
            // toolStripMenu_SettingsActiveGeneral
            // 
            this.actionList1.SetAction(this.toolStripMenu_SettingsActiveGeneral, this.actSetGeneralActiveSetting);
            this.toolStripMenu_SettingsActiveGeneral.Name = "toolStripMenu_SettingsActiveGeneral";
            resources.ApplyResources(this.toolStripMenu_SettingsActiveGeneral, "toolStripMenu_SettingsActiveGeneral");
            // 
            // copyToolStripMenuItem
            // 
            this.actionList1.SetAction(this.copyToolStripMenuItem, this.actCopyToClipboard);
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            // 
            // pasteToolStripMenuItem
            // 
            this.actionList1.SetAction(this.pasteToolStripMenuItem, this.actPasteFromClipboard);
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            // 
            // dgViewGroupSettings
            // 
            this.dgViewGroupSettings.AllowUserToAddRows = false;
            this.dgViewGroupSettings.AllowUserToDeleteRows = false;
            this.dgViewGroupSettings.AllowUserToResizeRows = false;
            this.dgViewGroupSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewGroupSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnGroup,
            this.clmnDtSettingValue_Group,
            this.clmnAnalogConst_Group,
            this.clmnProgramLiningSettingValue_Group,
            this.clmnCounterSettingValue_Group,
            this.clmnMonostableConstantSettingValue_Group,
            this.clmnPulseGeneratorPeriod_Group,
            this.clmnPulseGeneratorPulseWidth_Group,
            this.clmnChRomNMax_Group,
            this.clmnChRomNMin_Group,
            this.clmnChRomNStart_Group,
            this.clmnChRomDeadCount_Group,
            this.clmnChRomDeadLevels_Group});
            resources.ApplyResources(this.dgViewGroupSettings, "dgViewGroupSettings");
            this.dgViewGroupSettings.Name = "dgViewGroupSettings";
            this.dgViewGroupSettings.RowHeadersVisible = false;
            this.dgViewGroupSettings.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewGroupSettings_CellEndEdit);
            this.dgViewGroupSettings.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgViewGroupSettings_CellFormatting);
            this.dgViewGroupSettings.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgViewGroupSettings_CellMouseClick);
            this.dgViewGroupSettings.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwLogicElements_CellParsing);
            this.dgViewGroupSettings.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwLogicElements_CellValidated);
            this.dgViewGroupSettings.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwLogicElements_CellValidating);
            // 
            // clmnGroup
            // 
            resources.ApplyResources(this.clmnGroup, "clmnGroup");
            this.clmnGroup.Name = "clmnGroup";
            this.clmnGroup.ReadOnly = true;
            this.clmnGroup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnDtSettingValue_Group
            // 
            dataGridViewCellStyle9.Format = "N3";
            this.clmnDtSettingValue_Group.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.clmnDtSettingValue_Group, "clmnDtSettingValue_Group");
            this.clmnDtSettingValue_Group.Name = "clmnDtSettingValue_Group";
            this.clmnDtSettingValue_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnAnalogConst_Group
            // 
            resources.ApplyResources(this.clmnAnalogConst_Group, "clmnAnalogConst_Group");
            this.clmnAnalogConst_Group.Name = "clmnAnalogConst_Group";
            // 
            // clmnProgramLiningSettingValue_Group
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnProgramLiningSettingValue_Group.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.clmnProgramLiningSettingValue_Group, "clmnProgramLiningSettingValue_Group");
            this.clmnProgramLiningSettingValue_Group.Name = "clmnProgramLiningSettingValue_Group";
            // 
            // clmnCounterSettingValue_Group
            // 
            resources.ApplyResources(this.clmnCounterSettingValue_Group, "clmnCounterSettingValue_Group");
            this.clmnCounterSettingValue_Group.Name = "clmnCounterSettingValue_Group";
            this.clmnCounterSettingValue_Group.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnCounterSettingValue_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMonostableConstantSettingValue_Group
            // 
            dataGridViewCellStyle11.Format = "N3";
            this.clmnMonostableConstantSettingValue_Group.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.clmnMonostableConstantSettingValue_Group, "clmnMonostableConstantSettingValue_Group");
            this.clmnMonostableConstantSettingValue_Group.Name = "clmnMonostableConstantSettingValue_Group";
            this.clmnMonostableConstantSettingValue_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnPulseGeneratorPeriod_Group
            // 
            resources.ApplyResources(this.clmnPulseGeneratorPeriod_Group, "clmnPulseGeneratorPeriod_Group");
            this.clmnPulseGeneratorPeriod_Group.Name = "clmnPulseGeneratorPeriod_Group";
            this.clmnPulseGeneratorPeriod_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnPulseGeneratorPulseWidth_Group
            // 
            resources.ApplyResources(this.clmnPulseGeneratorPulseWidth_Group, "clmnPulseGeneratorPulseWidth_Group");
            this.clmnPulseGeneratorPulseWidth_Group.Name = "clmnPulseGeneratorPulseWidth_Group";
            this.clmnPulseGeneratorPulseWidth_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnChRomNMax_Group
            // 
            resources.ApplyResources(this.clmnChRomNMax_Group, "clmnChRomNMax_Group");
            this.clmnChRomNMax_Group.Name = "clmnChRomNMax_Group";
            this.clmnChRomNMax_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnChRomNMin_Group
            // 
            resources.ApplyResources(this.clmnChRomNMin_Group, "clmnChRomNMin_Group");
            this.clmnChRomNMin_Group.Name = "clmnChRomNMin_Group";
            this.clmnChRomNMin_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnChRomNStart_Group
            // 
            resources.ApplyResources(this.clmnChRomNStart_Group, "clmnChRomNStart_Group");
            this.clmnChRomNStart_Group.Name = "clmnChRomNStart_Group";
            this.clmnChRomNStart_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnChRomDeadCount_Group
            // 
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            this.clmnChRomDeadCount_Group.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.clmnChRomDeadCount_Group, "clmnChRomDeadCount_Group");
            this.clmnChRomDeadCount_Group.Name = "clmnChRomDeadCount_Group";
            this.clmnChRomDeadCount_Group.ReadOnly = true;
            this.clmnChRomDeadCount_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnChRomDeadLevels_Group
            // 
            resources.ApplyResources(this.clmnChRomDeadLevels_Group, "clmnChRomDeadLevels_Group");
            this.clmnChRomDeadLevels_Group.Name = "clmnChRomDeadLevels_Group";
            this.clmnChRomDeadLevels_Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // legendPanel
            // 
            resources.ApplyResources(this.legendPanel, "legendPanel");
            this.legendPanel.Name = "legendPanel";
            // 
            // tabCntrlLogicElementType
            // 
            this.tabCntrlLogicElementType.Controls.Add(this.tbPgDT);
            this.tabCntrlLogicElementType.Controls.Add(this.tbPgProgramLining);
            this.tabCntrlLogicElementType.Controls.Add(this.tbPgCounters);
            this.tabCntrlLogicElementType.Controls.Add(this.tbPgMonostableConstants);
            this.tabCntrlLogicElementType.Controls.Add(this.tbPgMonostableConstantInterruptedList);
            this.tabCntrlLogicElementType.Controls.Add(this.tabPgPulseGenerators);
            this.tabCntrlLogicElementType.Controls.Add(this.tabChroms);
            this.tabCntrlLogicElementType.Controls.Add(this.tbPgAnalogConstants);
            resources.ApplyResources(this.tabCntrlLogicElementType, "tabCntrlLogicElementType");
            this.tabCntrlLogicElementType.Name = "tabCntrlLogicElementType";
            this.tabCntrlLogicElementType.SelectedIndex = 0;
            this.tabCntrlLogicElementType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabCntrlLogicElementType_DrawItem);
            this.tabCntrlLogicElementType.SelectedIndexChanged += new System.EventHandler(this.tabCntrlLogicElementType_SelectedIndexChanged);
            // 
            // tbPgDT
            // 
            resources.ApplyResources(this.tbPgDT, "tbPgDT");
            this.tbPgDT.Name = "tbPgDT";
            this.tbPgDT.UseVisualStyleBackColor = true;
            // 
            // tbPgProgramLining
            // 
            resources.ApplyResources(this.tbPgProgramLining, "tbPgProgramLining");
            this.tbPgProgramLining.Name = "tbPgProgramLining";
            this.tbPgProgramLining.UseVisualStyleBackColor = true;
            // 
            // tbPgCounters
            // 
            resources.ApplyResources(this.tbPgCounters, "tbPgCounters");
            this.tbPgCounters.Name = "tbPgCounters";
            this.tbPgCounters.UseVisualStyleBackColor = true;
            // 
            // tbPgMonostableConstants
            // 
            resources.ApplyResources(this.tbPgMonostableConstants, "tbPgMonostableConstants");
            this.tbPgMonostableConstants.Name = "tbPgMonostableConstants";
            this.tbPgMonostableConstants.UseVisualStyleBackColor = true;
            // 
            // tbPgMonostableConstantInterruptedList
            // 
            resources.ApplyResources(this.tbPgMonostableConstantInterruptedList, "tbPgMonostableConstantInterruptedList");
            this.tbPgMonostableConstantInterruptedList.Name = "tbPgMonostableConstantInterruptedList";
            this.tbPgMonostableConstantInterruptedList.UseVisualStyleBackColor = true;
            // 
            // tabPgPulseGenerators
            // 
            resources.ApplyResources(this.tabPgPulseGenerators, "tabPgPulseGenerators");
            this.tabPgPulseGenerators.Name = "tabPgPulseGenerators";
            this.tabPgPulseGenerators.UseVisualStyleBackColor = true;
            // 
            // tabChroms
            // 
            resources.ApplyResources(this.tabChroms, "tabChroms");
            this.tabChroms.Name = "tabChroms";
            this.tabChroms.UseVisualStyleBackColor = true;
            // 
            // tbPgAnalogConstants
            // 
            resources.ApplyResources(this.tbPgAnalogConstants, "tbPgAnalogConstants");
            this.tbPgAnalogConstants.Name = "tbPgAnalogConstants";
            this.tbPgAnalogConstants.UseVisualStyleBackColor = true;
            // 
            // tsCommand
            // 
            this.tsCommand.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton5});
            resources.ApplyResources(this.tsCommand, "tsCommand");
            this.tsCommand.Name = "tsCommand";
            // 
            // toolStripButton3
            // 
            this.actionList1.SetAction(this.toolStripButton3, this.actMoveLogicElementUp);
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.actionList1.SetAction(this.toolStripButton4, this.actMoveLogicElementDown);
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripButton5
            // 
            this.actionList1.SetAction(this.toolStripButton5, this.actMoveDtToProtect);
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Name = "toolStripButton5";
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actMoveLogicElementUp);
            this.actionList1.Actions.Add(this.actMoveLogicElementDown);
            this.actionList1.Actions.Add(this.actMoveDtToProtect);
            this.actionList1.Actions.Add(this.actSetIndividualSettings);
            this.actionList1.Actions.Add(this.actSetGeneralSettings);
            this.actionList1.Actions.Add(this.actSetGeneralActiveSetting);
            this.actionList1.Actions.Add(this.actPasteFromClipboard);
            this.actionList1.Actions.Add(this.actCopyToClipboard);
            this.actionList1.Actions.Add(this.actClearCells);
            this.actionList1.ContainerControl = this;
            // 
            // actSetIndividualSettings
            // 
            this.actSetIndividualSettings.Execute += new System.EventHandler(this.actSetIndividualSettings_Execute);
            // 
            // actSetGeneralSettings
            // 
            this.actSetGeneralSettings.Execute += new System.EventHandler(this.actSetGeneralSettings_Execute);
            // 
            // actSetGeneralActiveSetting
            // 
            this.actSetGeneralActiveSetting.Execute += new System.EventHandler(this.actSetGeneralActiveSettings_Execute);
            // 
            // actCopyToClipboard
            // 
            resources.ApplyResources(this.actCopyToClipboard, "actCopyToClipboard");
            this.actCopyToClipboard.Execute += new System.EventHandler(this.actCopyToClipboard_Execute);
            this.actCopyToClipboard.Update += new System.EventHandler(this.actCopyToClipboard_Update);
            // 
            // actPasteFromClipboard
            // 
            resources.ApplyResources(this.actPasteFromClipboard, "actPasteFromClipboard");
            this.actPasteFromClipboard.Execute += new System.EventHandler(this.actPasteFromClipboard_Execute);
            this.actPasteFromClipboard.Update += new System.EventHandler(this.actPasteFromClipboard_Update);
            // 
            // actMoveLogicElementUp
            // 
            this.actMoveLogicElementUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.actMoveLogicElementUp.Execute += new System.EventHandler(this.actionMoveLogicElementUp_Execute);
            this.actMoveLogicElementUp.Update += new System.EventHandler(this.actMoveLogicElementUp_Update);
            // 
            // actMoveLogicElementDown
            // 
            this.actMoveLogicElementDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.actMoveLogicElementDown.Execute += new System.EventHandler(this.actionMoveLogicElementDown_Execute);
            this.actMoveLogicElementDown.Update += new System.EventHandler(this.actMoveLogicElementDown_Update);
            // 
            // actMoveDtToProtect
            // 
            this.actMoveDtToProtect.Image = ((System.Drawing.Image)(resources.GetObject("actMoveDtToProtect.Image")));
            this.actMoveDtToProtect.Execute += new System.EventHandler(this.actionMoveDtToProtect_Execute);
            // 
            // clearToolStripMenuItem
            // 
            this.actionList1.SetAction(this.clearToolStripMenuItem, this.actClearCells);
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            resources.ApplyResources(this.clearToolStripMenuItem, "clearToolStripMenuItem");
            // 
            // actClearCells
            // 
            resources.ApplyResources(this.actClearCells, "actClearCells");
            this.actClearCells.Execute += new System.EventHandler(this.actClearCells_Execute);
            this.actClearCells.Update += new System.EventHandler(this.actClearCells_Update);
            // 
            // LogicElementsEditor2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scElements);
            this.Controls.Add(this.legendPanel);
            this.Controls.Add(this.tsCommand);
            this.Controls.Add(this.tabCntrlLogicElementType);
            this.Name = "LogicElementsEditor2";
            this.scElements.Panel1.ResumeLayout(false);
            this.scElements.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scElements)).EndInit();
            this.scElements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwLogicElements)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewGroupSettings)).EndInit();
            this.tabCntrlLogicElementType.ResumeLayout(false);
            this.tsCommand.ResumeLayout(false);
            this.tsCommand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSrcLogicElements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
               
        
    }
}

#pragma warning restore 1591
