namespace Melrevio.CZGForms
{
    partial class  BlocksView2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlocksView2));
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
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dataGrdVwBlockGeneralParameters = new System.Windows.Forms.DataGridView();
            this.colCommonParamsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCommonParamsValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelSVParams = new System.Windows.Forms.Panel();
            this.cbAvailableAgePackets = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelBlockParams = new System.Windows.Forms.Panel();
            this.adcSplashSensor = new Controls.AdcSplashSensorView();
            this.panelBlockBits = new System.Windows.Forms.Panel();
            this.dataGrdVwBlockBits = new System.Windows.Forms.DataGridView();
            this.columnBit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBlockBitWorkDtInMs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBlockBitReturnDtInMs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRelay = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnBlockBitBelonging = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnPulse = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnThreshold = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnReleaseThreshold = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnStartImpulsVoltage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRestartImpulsVoltage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnCurrentDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnCurrentAmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTriggeredCurrent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnUnTriggeredCurrent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPresetDIBlocks = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.contextMenuStripBlockBit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetBlocksName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.groupSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelBase = new System.Windows.Forms.Panel();
            this.checkBoxImpulseMode = new System.Windows.Forms.CheckBox();
            this.dataGridViewSwitchgearControl = new System.Windows.Forms.DataGridView();
            this.columnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnModule = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStateOutRelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDelaysOutRelay = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnStateDiscreteInput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnModuleErrors = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDelaysDiscreteInput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInverseDV = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.columnMaxWorkDtUUK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnWorkDtUUK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.presetDIColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panelSettingsTemplate = new System.Windows.Forms.FlowLayoutPanel();
            this.labelSettingsTemplate = new System.Windows.Forms.Label();
            this.comboBoxSettingsTemplate = new System.Windows.Forms.ComboBox();
            this.buttonDISettings = new System.Windows.Forms.Button();
            this.svBlockView = new Controls.SVBlockView();
            this.indicationBlockBitsView = new Controls.IndicationBlockBitsView();
            this.contextMenuStripIndicationBlockBits = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Insert = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemClearName = new System.Windows.Forms.ToolStripMenuItem();
            this.transceiverBlockView = new Controls.TransceiverBlockView();
            this.virtualAnalogBlockView = new Controls.VirtualAnalogBlockView();
            this.networkSensorBlockView = new Controls.NetworkSensorBlock();
            this.syncBlockView = new Controls.SyncBlockView();
            this.sensorAdcChannelsParametersEditor = new Controls.SensorAdcChannelsParametersEditor();
            this.waveBlockView = new Controls.WaveBlockView();
            this.lblBlockOtherParameters = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstVwBlocks = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripBlockList = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonRemoveBlocks = new System.Windows.Forms.ToolStripButton();
            this.actRemoveBlocks = new Crad.Windows.Forms.Actions.Action();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actionGroupSetting = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockGeneralParameters)).BeginInit();
            this.panelSVParams.SuspendLayout();
            this.panelBlockParams.SuspendLayout();
            this.panelBlockBits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockBits)).BeginInit();
            this.contextMenuStripBlockBit.SuspendLayout();
            this.panelBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSwitchgearControl)).BeginInit();
            this.panelSettingsTemplate.SuspendLayout();
            this.contextMenuStripIndicationBlockBits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStripBlockList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.dataGrdVwBlockGeneralParameters);
            this.splitContainer2.Panel1.Controls.Add(this.panelSVParams);
            this.splitContainer2.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.panelBlockParams);
            this.splitContainer2.Panel2.Controls.Add(this.lblBlockOtherParameters);
            // 
            // dataGrdVwBlockGeneralParameters
            // 
            this.dataGrdVwBlockGeneralParameters.AllowUserToAddRows = false;
            this.dataGrdVwBlockGeneralParameters.AllowUserToDeleteRows = false;
            this.dataGrdVwBlockGeneralParameters.AllowUserToOrderColumns = true;
            this.dataGrdVwBlockGeneralParameters.AllowUserToResizeRows = false;
            this.dataGrdVwBlockGeneralParameters.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrdVwBlockGeneralParameters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGrdVwBlockGeneralParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrdVwBlockGeneralParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCommonParamsName,
            this.colCommonParamsValue});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrdVwBlockGeneralParameters.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGrdVwBlockGeneralParameters, "dataGrdVwBlockGeneralParameters");
            this.dataGrdVwBlockGeneralParameters.MultiSelect = false;
            this.dataGrdVwBlockGeneralParameters.Name = "dataGrdVwBlockGeneralParameters";
            this.dataGrdVwBlockGeneralParameters.RowHeadersVisible = false;
            this.dataGrdVwBlockGeneralParameters.RowTemplate.Height = 18;
            this.dataGrdVwBlockGeneralParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrdVwBlockGeneralParameters_CellEndEdit);
            this.dataGrdVwBlockGeneralParameters.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGrdVwBlockGeneralParameters_CellFormatting);
            this.dataGrdVwBlockGeneralParameters.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGrdVwBlockGeneralParameters_CellParsing);
            this.dataGrdVwBlockGeneralParameters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGrdVwBlockGeneralParameters_CellValidating);
            this.dataGrdVwBlockGeneralParameters.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGrdVwBlockGeneralParameters_DataError);
            // 
            // colCommonParamsName
            // 
            this.colCommonParamsName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.colCommonParamsName.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.colCommonParamsName, "colCommonParamsName");
            this.colCommonParamsName.Name = "colCommonParamsName";
            this.colCommonParamsName.ReadOnly = true;
            this.colCommonParamsName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCommonParamsValue
            // 
            this.colCommonParamsValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colCommonParamsValue, "colCommonParamsValue");
            this.colCommonParamsValue.Name = "colCommonParamsValue";
            this.colCommonParamsValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panelSVParams
            // 
            this.panelSVParams.Controls.Add(this.cbAvailableAgePackets);
            this.panelSVParams.Controls.Add(this.label2);
            resources.ApplyResources(this.panelSVParams, "panelSVParams");
            this.panelSVParams.Name = "panelSVParams";
            // 
            // cbAvailableAgePackets
            // 
            this.cbAvailableAgePackets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAvailableAgePackets.FormattingEnabled = true;
            resources.ApplyResources(this.cbAvailableAgePackets, "cbAvailableAgePackets");
            this.cbAvailableAgePackets.Name = "cbAvailableAgePackets";
            this.cbAvailableAgePackets.SelectionChangeCommitted += new System.EventHandler(this.cbAvailableAgePackets_SelectionChangeCommitted);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelBlockParams
            // 
            resources.ApplyResources(this.panelBlockParams, "panelBlockParams");
            this.panelBlockParams.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panelBlockParams.Controls.Add(this.adcSplashSensor);
            this.panelBlockParams.Controls.Add(this.panelBlockBits);
            this.panelBlockParams.Controls.Add(this.dataGridViewSwitchgearControl);
            this.panelBlockParams.Controls.Add(this.panelSettingsTemplate);
            this.panelBlockParams.Controls.Add(this.svBlockView);
            this.panelBlockParams.Controls.Add(this.indicationBlockBitsView);
            this.panelBlockParams.Controls.Add(this.transceiverBlockView);
            this.panelBlockParams.Controls.Add(this.virtualAnalogBlockView);
            this.panelBlockParams.Controls.Add(this.networkSensorBlockView);
            this.panelBlockParams.Controls.Add(this.syncBlockView);
            this.panelBlockParams.Controls.Add(this.sensorAdcChannelsParametersEditor);
            this.panelBlockParams.Controls.Add(this.waveBlockView);
            this.panelBlockParams.Name = "panelBlockParams";
            // 
            // adcSplashSensor
            // 
            this.adcSplashSensor.BackColor = System.Drawing.SystemColors.Control;
            this.adcSplashSensor.Block = null;
            this.adcSplashSensor.CzgCommandManager = null;
            resources.ApplyResources(this.adcSplashSensor, "adcSplashSensor");
            this.adcSplashSensor.Name = "adcSplashSensor";
            // 
            // panelBlockBits
            // 
            this.panelBlockBits.Controls.Add(this.dataGrdVwBlockBits);
            this.panelBlockBits.Controls.Add(this.panelBase);
            resources.ApplyResources(this.panelBlockBits, "panelBlockBits");
            this.panelBlockBits.Name = "panelBlockBits";
            // 
            // dataGrdVwBlockBits
            // 
            this.dataGrdVwBlockBits.AllowUserToAddRows = false;
            this.dataGrdVwBlockBits.AllowUserToDeleteRows = false;
            this.dataGrdVwBlockBits.AllowUserToResizeRows = false;
            this.dataGrdVwBlockBits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrdVwBlockBits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnBit,
            this.columnBitName,
            this.columnBlockBitWorkDtInMs,
            this.columnBlockBitReturnDtInMs,
            this.ColumnRelay,
            this.columnBlockBitBelonging,
            this.clmnPulse,
            this.clmnThreshold,
            this.clmnReleaseThreshold,
            this.clmnStartImpulsVoltage,
            this.clmnRestartImpulsVoltage,
            this.clmnCurrentDuration,
            this.clmnCurrentAmp,
            this.clmnTriggeredCurrent,
            this.clmnUnTriggeredCurrent,
            this.columnPresetDIBlocks});
            this.dataGrdVwBlockBits.ContextMenuStrip = this.contextMenuStripBlockBit;
            resources.ApplyResources(this.dataGrdVwBlockBits, "dataGrdVwBlockBits");
            this.dataGrdVwBlockBits.Name = "dataGrdVwBlockBits";
            this.dataGrdVwBlockBits.RowHeadersVisible = false;
            this.dataGrdVwBlockBits.RowTemplate.Height = 18;
            this.dataGrdVwBlockBits.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrdVwBlockBits_CellEndEdit);
            this.dataGrdVwBlockBits.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGrdVwBlockBits_CellFormatting);
            this.dataGrdVwBlockBits.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGrdVwBlockBits_CellMouseDown);
            this.dataGrdVwBlockBits.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGrdVwBlockBits_CellParsing);
            this.dataGrdVwBlockBits.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGrdVwBlockBits_CellValidating);
            this.dataGrdVwBlockBits.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGrdVwBlockBits_DataError);
            this.dataGrdVwBlockBits.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrdVwBlockBits_MouseDown);
            // 
            // columnBit
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.columnBit.DefaultCellStyle = dataGridViewCellStyle4;
            this.columnBit.Frozen = true;
            resources.ApplyResources(this.columnBit, "columnBit");
            this.columnBit.Name = "columnBit";
            this.columnBit.ReadOnly = true;
            this.columnBit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.columnBit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnBitName
            // 
            resources.ApplyResources(this.columnBitName, "columnBitName");
            this.columnBitName.MaxInputLength = 50;
            this.columnBitName.Name = "columnBitName";
            this.columnBitName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnBlockBitWorkDtInMs
            // 
            resources.ApplyResources(this.columnBlockBitWorkDtInMs, "columnBlockBitWorkDtInMs");
            this.columnBlockBitWorkDtInMs.Name = "columnBlockBitWorkDtInMs";
            this.columnBlockBitWorkDtInMs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnBlockBitReturnDtInMs
            // 
            resources.ApplyResources(this.columnBlockBitReturnDtInMs, "columnBlockBitReturnDtInMs");
            this.columnBlockBitReturnDtInMs.Name = "columnBlockBitReturnDtInMs";
            this.columnBlockBitReturnDtInMs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnRelay
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.NullValue = false;
            this.ColumnRelay.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.ColumnRelay, "ColumnRelay");
            this.ColumnRelay.Name = "ColumnRelay";
            this.ColumnRelay.ReadOnly = true;
            // 
            // columnBlockBitBelonging
            // 
            this.columnBlockBitBelonging.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.columnBlockBitBelonging.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.columnBlockBitBelonging, "columnBlockBitBelonging");
            this.columnBlockBitBelonging.Name = "columnBlockBitBelonging";
            this.columnBlockBitBelonging.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnPulse
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnPulse.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.clmnPulse, "clmnPulse");
            this.clmnPulse.Name = "clmnPulse";
            this.clmnPulse.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnThreshold
            // 
            resources.ApplyResources(this.clmnThreshold, "clmnThreshold");
            this.clmnThreshold.Name = "clmnThreshold";
            // 
            // clmnReleaseThreshold
            // 
            resources.ApplyResources(this.clmnReleaseThreshold, "clmnReleaseThreshold");
            this.clmnReleaseThreshold.Name = "clmnReleaseThreshold";
            // 
            // clmnStartImpulsVoltage
            // 
            resources.ApplyResources(this.clmnStartImpulsVoltage, "clmnStartImpulsVoltage");
            this.clmnStartImpulsVoltage.Name = "clmnStartImpulsVoltage";
            // 
            // clmnRestartImpulsVoltage
            // 
            resources.ApplyResources(this.clmnRestartImpulsVoltage, "clmnRestartImpulsVoltage");
            this.clmnRestartImpulsVoltage.Name = "clmnRestartImpulsVoltage";
            // 
            // clmnCurrentDuration
            // 
            resources.ApplyResources(this.clmnCurrentDuration, "clmnCurrentDuration");
            this.clmnCurrentDuration.Name = "clmnCurrentDuration";
            // 
            // clmnCurrentAmp
            // 
            resources.ApplyResources(this.clmnCurrentAmp, "clmnCurrentAmp");
            this.clmnCurrentAmp.Name = "clmnCurrentAmp";
            // 
            // clmnTriggeredCurrent
            // 
            resources.ApplyResources(this.clmnTriggeredCurrent, "clmnTriggeredCurrent");
            this.clmnTriggeredCurrent.Name = "clmnTriggeredCurrent";
            // 
            // clmnUnTriggeredCurrent
            // 
            resources.ApplyResources(this.clmnUnTriggeredCurrent, "clmnUnTriggeredCurrent");
            this.clmnUnTriggeredCurrent.Name = "clmnUnTriggeredCurrent";
            // 
            // columnPresetDIBlocks
            // 
            this.columnPresetDIBlocks.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.columnPresetDIBlocks, "columnPresetDIBlocks");
            this.columnPresetDIBlocks.Name = "columnPresetDIBlocks";
            this.columnPresetDIBlocks.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // contextMenuStripBlockBit
            // 
            this.contextMenuStripBlockBit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemInsert,
            this.toolStripMenuItemSetBlocksName,
            this.toolStripMenuItemDelete,
            this.groupSettingToolStripMenuItem});
            this.contextMenuStripBlockBit.Name = "contextMenuStripBlockBit";
            resources.ApplyResources(this.contextMenuStripBlockBit, "contextMenuStripBlockBit");
            this.contextMenuStripBlockBit.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripBlockBit_Opening);
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemInsert
            // 
            this.toolStripMenuItemInsert.Name = "toolStripMenuItemInsert";
            resources.ApplyResources(this.toolStripMenuItemInsert, "toolStripMenuItemInsert");
            this.toolStripMenuItemInsert.Click += new System.EventHandler(this.toolStripMenuItemInsert_Click);
            // 
            // toolStripMenuItemSetBlocksName
            // 
            this.toolStripMenuItemSetBlocksName.Name = "toolStripMenuItemSetBlocksName";
            resources.ApplyResources(this.toolStripMenuItemSetBlocksName, "toolStripMenuItemSetBlocksName");
            this.toolStripMenuItemSetBlocksName.Click += new System.EventHandler(this.toolStripMenuItemSetBlocksName_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // groupSettingToolStripMenuItem
            // 
            this.actionList1.SetAction(this.groupSettingToolStripMenuItem, this.actionGroupSetting);
            this.groupSettingToolStripMenuItem.Name = "groupSettingToolStripMenuItem";
            resources.ApplyResources(this.groupSettingToolStripMenuItem, "groupSettingToolStripMenuItem");
            // 
            // panelBase
            // 
            resources.ApplyResources(this.panelBase, "panelBase");
            this.panelBase.BackColor = System.Drawing.SystemColors.Control;
            this.panelBase.Controls.Add(this.checkBoxImpulseMode);
            this.panelBase.Name = "panelBase";
            // 
            // checkBoxImpulseMode
            // 
            resources.ApplyResources(this.checkBoxImpulseMode, "checkBoxImpulseMode");
            this.checkBoxImpulseMode.Name = "checkBoxImpulseMode";
            this.checkBoxImpulseMode.UseVisualStyleBackColor = true;
            this.checkBoxImpulseMode.CheckedChanged += new System.EventHandler(this.checkBoxImpulseMode_CheckedChanged);
            // 
            // dataGridViewSwitchgearControl
            // 
            this.dataGridViewSwitchgearControl.AllowUserToAddRows = false;
            this.dataGridViewSwitchgearControl.AllowUserToDeleteRows = false;
            this.dataGridViewSwitchgearControl.AllowUserToResizeRows = false;
            this.dataGridViewSwitchgearControl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSwitchgearControl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnIndex,
            this.columnModule,
            this.columnStateOutRelay,
            this.columnDelaysOutRelay,
            this.columnStateDiscreteInput,
            this.columnModuleErrors,
            this.columnDelaysDiscreteInput,
            this.columnInverseDV,
            this.columnMaxWorkDtUUK,
            this.columnWorkDtUUK,
            this.presetDIColumn});
            this.dataGridViewSwitchgearControl.ContextMenuStrip = this.contextMenuStripBlockBit;
            resources.ApplyResources(this.dataGridViewSwitchgearControl, "dataGridViewSwitchgearControl");
            this.dataGridViewSwitchgearControl.Name = "dataGridViewSwitchgearControl";
            this.dataGridViewSwitchgearControl.RowHeadersVisible = false;
            this.dataGridViewSwitchgearControl.RowTemplate.Height = 19;
            this.dataGridViewSwitchgearControl.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSwitchgearControl_CellEndEdit);
            this.dataGridViewSwitchgearControl.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewSwitchgearControl_CellFormatting);
            this.dataGridViewSwitchgearControl.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewSwitchgearControl_CellMouseDown);
            this.dataGridViewSwitchgearControl.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridViewSwitchgearControl_CellParsing);
            this.dataGridViewSwitchgearControl.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewSwitchgearControl_CellValidating);
            this.dataGridViewSwitchgearControl.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewSwitchgearControl_DataError);
            this.dataGridViewSwitchgearControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrdVwBlockBits_MouseDown);
            // 
            // columnIndex
            // 
            this.columnIndex.Frozen = true;
            resources.ApplyResources(this.columnIndex, "columnIndex");
            this.columnIndex.Name = "columnIndex";
            this.columnIndex.ReadOnly = true;
            this.columnIndex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.columnIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnModule
            // 
            resources.ApplyResources(this.columnModule, "columnModule");
            this.columnModule.Name = "columnModule";
            this.columnModule.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnStateOutRelay
            // 
            resources.ApplyResources(this.columnStateOutRelay, "columnStateOutRelay");
            this.columnStateOutRelay.Name = "columnStateOutRelay";
            this.columnStateOutRelay.ReadOnly = true;
            this.columnStateOutRelay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnDelaysOutRelay
            // 
            this.columnDelaysOutRelay.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.columnDelaysOutRelay, "columnDelaysOutRelay");
            this.columnDelaysOutRelay.Name = "columnDelaysOutRelay";
            this.columnDelaysOutRelay.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // columnStateDiscreteInput
            // 
            resources.ApplyResources(this.columnStateDiscreteInput, "columnStateDiscreteInput");
            this.columnStateDiscreteInput.Name = "columnStateDiscreteInput";
            this.columnStateDiscreteInput.ReadOnly = true;
            this.columnStateDiscreteInput.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnModuleErrors
            // 
            resources.ApplyResources(this.columnModuleErrors, "columnModuleErrors");
            this.columnModuleErrors.Name = "columnModuleErrors";
            this.columnModuleErrors.ReadOnly = true;
            this.columnModuleErrors.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnDelaysDiscreteInput
            // 
            resources.ApplyResources(this.columnDelaysDiscreteInput, "columnDelaysDiscreteInput");
            this.columnDelaysDiscreteInput.Name = "columnDelaysDiscreteInput";
            this.columnDelaysDiscreteInput.ReadOnly = true;
            this.columnDelaysDiscreteInput.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnInverseDV
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.columnInverseDV.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.columnInverseDV, "columnInverseDV");
            this.columnInverseDV.Name = "columnInverseDV";
            // 
            // columnMaxWorkDtUUK
            // 
            resources.ApplyResources(this.columnMaxWorkDtUUK, "columnMaxWorkDtUUK");
            this.columnMaxWorkDtUUK.Name = "columnMaxWorkDtUUK";
            this.columnMaxWorkDtUUK.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnMaxWorkDtUUK.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnWorkDtUUK
            // 
            resources.ApplyResources(this.columnWorkDtUUK, "columnWorkDtUUK");
            this.columnWorkDtUUK.Name = "columnWorkDtUUK";
            this.columnWorkDtUUK.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // presetDIColumn
            // 
            this.presetDIColumn.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.presetDIColumn, "presetDIColumn");
            this.presetDIColumn.Name = "presetDIColumn";
            this.presetDIColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // panelSettingsTemplate
            // 
            resources.ApplyResources(this.panelSettingsTemplate, "panelSettingsTemplate");
            this.panelSettingsTemplate.BackColor = System.Drawing.SystemColors.Control;
            this.panelSettingsTemplate.Controls.Add(this.labelSettingsTemplate);
            this.panelSettingsTemplate.Controls.Add(this.comboBoxSettingsTemplate);
            this.panelSettingsTemplate.Controls.Add(this.buttonDISettings);
            this.panelSettingsTemplate.Name = "panelSettingsTemplate";
            // 
            // labelSettingsTemplate
            // 
            resources.ApplyResources(this.labelSettingsTemplate, "labelSettingsTemplate");
            this.labelSettingsTemplate.Name = "labelSettingsTemplate";
            // 
            // comboBoxSettingsTemplate
            // 
            resources.ApplyResources(this.comboBoxSettingsTemplate, "comboBoxSettingsTemplate");
            this.comboBoxSettingsTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsTemplate.FormattingEnabled = true;
            this.comboBoxSettingsTemplate.Name = "comboBoxSettingsTemplate";
            // 
            // buttonDISettings
            // 
            resources.ApplyResources(this.buttonDISettings, "buttonDISettings");
            this.buttonDISettings.Image = global::Melrevio.CZGForms.Properties.Resources.edit_column;
            this.buttonDISettings.Name = "buttonDISettings";
            this.buttonDISettings.UseVisualStyleBackColor = true;
            this.buttonDISettings.Click += new System.EventHandler(this.buttonDISettings_Click);
            // 
            // svBlockView
            // 
            this.svBlockView.Block = null;
            this.svBlockView.CzgCommandManager = null;
            this.svBlockView.CZGConfig = null;
            this.svBlockView.LicensePermissions = Melrevio.CZGForms.Controls.SVBlockView.EditEnableFlags.None;
            resources.ApplyResources(this.svBlockView, "svBlockView");
            this.svBlockView.Name = "svBlockView";
            // 
            // indicationBlockBitsView
            // 
            this.indicationBlockBitsView.ContextMenuStrip = this.contextMenuStripIndicationBlockBits;
            this.indicationBlockBitsView.CzgCommandManager = null;
            this.indicationBlockBitsView.IndicationBlock = null;
            resources.ApplyResources(this.indicationBlockBitsView, "indicationBlockBitsView");
            this.indicationBlockBitsView.Name = "indicationBlockBitsView";
            // 
            // contextMenuStripIndicationBlockBits
            // 
            this.contextMenuStripIndicationBlockBits.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_Copy,
            this.ToolStripMenuItem_Insert,
            this.ToolStripMenuItemClearName});
            this.contextMenuStripIndicationBlockBits.Name = "contextMenuStripIndicationBlockBits";
            resources.ApplyResources(this.contextMenuStripIndicationBlockBits, "contextMenuStripIndicationBlockBits");
            // 
            // ToolStripMenuItem_Copy
            // 
            this.ToolStripMenuItem_Copy.Name = "ToolStripMenuItem_Copy";
            resources.ApplyResources(this.ToolStripMenuItem_Copy, "ToolStripMenuItem_Copy");
            this.ToolStripMenuItem_Copy.Click += new System.EventHandler(this.ToolStripMenuItem_Copy_Click);
            // 
            // ToolStripMenuItem_Insert
            // 
            this.ToolStripMenuItem_Insert.Name = "ToolStripMenuItem_Insert";
            resources.ApplyResources(this.ToolStripMenuItem_Insert, "ToolStripMenuItem_Insert");
            this.ToolStripMenuItem_Insert.Click += new System.EventHandler(this.ToolStripMenuItem_Insert_Click);
            // 
            // ToolStripMenuItemClearName
            // 
            this.ToolStripMenuItemClearName.Name = "ToolStripMenuItemClearName";
            resources.ApplyResources(this.ToolStripMenuItemClearName, "ToolStripMenuItemClearName");
            this.ToolStripMenuItemClearName.Click += new System.EventHandler(this.ToolStripMenuItemClearName_Click);
            // 
            // transceiverBlockView
            // 
            this.transceiverBlockView.CzgCommandManager = null;
            this.transceiverBlockView.DigitalProcessBlock = null;
            this.transceiverBlockView.LineInterfaceBlock = null;
            resources.ApplyResources(this.transceiverBlockView, "transceiverBlockView");
            this.transceiverBlockView.Name = "transceiverBlockView";
            this.transceiverBlockView.TransceiverBlock = null;
            // 
            // virtualAnalogBlockView
            // 
            this.virtualAnalogBlockView.CzgCommandManager = null;
            resources.ApplyResources(this.virtualAnalogBlockView, "virtualAnalogBlockView");
            this.virtualAnalogBlockView.Name = "virtualAnalogBlockView";
            this.virtualAnalogBlockView.VirtualAnalogBlock = null;
            // 
            // networkSensorBlockView
            // 
            resources.ApplyResources(this.networkSensorBlockView, "networkSensorBlockView");
            this.networkSensorBlockView.BackColor = System.Drawing.SystemColors.Control;
            this.networkSensorBlockView.CommandsLog = null;
            this.networkSensorBlockView.Name = "networkSensorBlockView";
            this.networkSensorBlockView.SensorBlock = null;
            // 
            // syncBlockView
            // 
            this.syncBlockView.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.syncBlockView.CzgCommandManager = null;
            resources.ApplyResources(this.syncBlockView, "syncBlockView");
            this.syncBlockView.Name = "syncBlockView";
            this.syncBlockView.SyncBlock = null;
            // 
            // sensorAdcChannelsParametersEditor
            // 
            this.sensorAdcChannelsParametersEditor.CommandsLog = null;
            resources.ApplyResources(this.sensorAdcChannelsParametersEditor, "sensorAdcChannelsParametersEditor");
            this.sensorAdcChannelsParametersEditor.Name = "sensorAdcChannelsParametersEditor";
            this.sensorAdcChannelsParametersEditor.SensorBlock = null;
            // 
            // waveBlockView
            // 
            this.waveBlockView.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.waveBlockView.Block = null;
            this.waveBlockView.CzgCommandManager = null;
            resources.ApplyResources(this.waveBlockView, "waveBlockView");
            this.waveBlockView.Name = "waveBlockView";
            // 
            // lblBlockOtherParameters
            // 
            resources.ApplyResources(this.lblBlockOtherParameters, "lblBlockOtherParameters");
            this.lblBlockOtherParameters.Name = "lblBlockOtherParameters";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.lstVwBlocks);
            this.splitContainer1.Panel1.Controls.Add(this.toolStripBlockList);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // lstVwBlocks
            // 
            resources.ApplyResources(this.lstVwBlocks, "lstVwBlocks");
            this.lstVwBlocks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstVwBlocks.ContextMenuStrip = this.contextMenuStrip1;
            this.lstVwBlocks.FullRowSelect = true;
            this.lstVwBlocks.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstVwBlocks.HideSelection = false;
            this.lstVwBlocks.Name = "lstVwBlocks";
            this.lstVwBlocks.UseCompatibleStateImageBehavior = false;
            this.lstVwBlocks.View = System.Windows.Forms.View.Details;
            this.lstVwBlocks.SelectedIndexChanged += new System.EventHandler(this.lstVwBlocks_SelectedIndexChanged);
            this.lstVwBlocks.SizeChanged += new System.EventHandler(this.lstVwBlocks_SizeChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripMenuItem1
            // 
            this.actionList1.SetAction(this.toolStripMenuItem1, this.actRemoveBlocks);
            this.toolStripMenuItem1.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // toolStripBlockList
            // 
            this.toolStripBlockList.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBlockList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButtonRemoveBlocks});
            resources.ApplyResources(this.toolStripBlockList, "toolStripBlockList");
            this.toolStripBlockList.Name = "toolStripBlockList";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripButtonRemoveBlocks
            // 
            this.actionList1.SetAction(this.toolStripButtonRemoveBlocks, this.actRemoveBlocks);
            this.toolStripButtonRemoveBlocks.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonRemoveBlocks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemoveBlocks.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripButtonRemoveBlocks, "toolStripButtonRemoveBlocks");
            this.toolStripButtonRemoveBlocks.Name = "toolStripButtonRemoveBlocks";
            // 
            // actRemoveBlocks
            // 
            this.actRemoveBlocks.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveBlocks, "actRemoveBlocks");
            this.actRemoveBlocks.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actRemoveBlocks.Execute += new System.EventHandler(this.actRemoveBlocks_Execute);
            this.actRemoveBlocks.Update += new System.EventHandler(this.actRemoveBlocks_Update);
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actRemoveBlocks);
            this.actionList1.Actions.Add(this.actionGroupSetting);
            this.actionList1.ContainerControl = this;
            // 
            // actionGroupSetting
            // 
            resources.ApplyResources(this.actionGroupSetting, "actionGroupSetting");
            this.actionGroupSetting.Execute += new System.EventHandler(this.actionGroupSetting_Execute);
            this.actionGroupSetting.Update += new System.EventHandler(this.actionGroupSetting_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTextBoxColumn3.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.NullValue = false;
            this.dataGridViewCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // BlocksView2
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Name = "BlocksView2";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.BlocksView2_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.BlocksView2_DragOver);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockGeneralParameters)).EndInit();
            this.panelSVParams.ResumeLayout(false);
            this.panelBlockParams.ResumeLayout(false);
            this.panelBlockParams.PerformLayout();
            this.panelBlockBits.ResumeLayout(false);
            this.panelBlockBits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockBits)).EndInit();
            this.contextMenuStripBlockBit.ResumeLayout(false);
            this.panelBase.ResumeLayout(false);
            this.panelBase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSwitchgearControl)).EndInit();
            this.panelSettingsTemplate.ResumeLayout(false);
            this.panelSettingsTemplate.PerformLayout();
            this.contextMenuStripIndicationBlockBits.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStripBlockList.ResumeLayout(false);
            this.toolStripBlockList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
