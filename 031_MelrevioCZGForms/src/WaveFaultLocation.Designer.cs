using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
	public partial class WaveFaultLocation
	{
		
		//Required by the Windows Form Designer
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaveFaultLocation));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle45 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle46 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle47 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle48 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle49 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle50 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle51 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle53 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle54 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle55 = new System.Windows.Forms.DataGridViewCellStyle();
			this.splitParameterLines = new System.Windows.Forms.SplitContainer();
			this.panelLinesListBox = new System.Windows.Forms.Panel();
			this.LinesListBox = new System.Windows.Forms.ListBox();
			this.toolStripLinesAction = new System.Windows.Forms.ToolStrip();
			this.tsbAdd = new System.Windows.Forms.ToolStripButton();
			this.tsbRemove = new System.Windows.Forms.ToolStripButton();
			this.panelControlLine = new System.Windows.Forms.Panel();
			this.lblControlLine = new System.Windows.Forms.Label();
			this.panelLineInformation = new System.Windows.Forms.Panel();
			this.panelLineParam = new System.Windows.Forms.Panel();
			this.grpNetWorkParameters = new System.Windows.Forms.GroupBox();
			this.dtGrdVwInterfaceSetting = new System.Windows.Forms.DataGridView();
			this.ColumnInterface = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.clmnIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnTimeOut = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnAttemptCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.grpTwflDiscreteInputs = new System.Windows.Forms.GroupBox();
			this.panelTwflDiscreteInputs = new System.Windows.Forms.Panel();
			this.panelSignalRPV = new System.Windows.Forms.Panel();
			this.signalRPVcmbx = new System.Windows.Forms.ComboBox();
			this.lblsignalRPVcmbx = new System.Windows.Forms.Label();
			this.panelStartVFL = new System.Windows.Forms.Panel();
			this.startVFLcmbx = new System.Windows.Forms.ComboBox();
			this.lblstartVFLcmbx = new System.Windows.Forms.Label();
			this.grpTwflInputs = new System.Windows.Forms.GroupBox();
			this.panelTwflInputs = new System.Windows.Forms.Panel();
			this.panelZeroSequenceCurrent = new System.Windows.Forms.Panel();
			this.ZeroSequenceCurrent = new System.Windows.Forms.ComboBox();
			this.lblZeroSequenceCurrent = new System.Windows.Forms.Label();
			this.panelThreePhaseParallelCurrent = new System.Windows.Forms.Panel();
			this.ThreePhaseParallelCurrent = new System.Windows.Forms.ComboBox();
			this.lblThreePhaseParallelCurrent = new System.Windows.Forms.Label();
			this.panelThreePhaseVoltage = new System.Windows.Forms.Panel();
			this.ThreePhaseVoltage = new System.Windows.Forms.ComboBox();
			this.lblThreePhaseVoltage = new System.Windows.Forms.Label();
			this.panelThreePhaseCurrent = new System.Windows.Forms.Panel();
			this.ThreePhaseCurrent = new System.Windows.Forms.ComboBox();
			this.lblThreePhaseCurrent = new System.Windows.Forms.Label();
			this.grpCreateConfig = new System.Windows.Forms.GroupBox();
			this.dtGrdVwFileConfigLine = new System.Windows.Forms.DataGridView();
			this.clmnNameGroupSettings = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnFileConfig_1 = new Melrevio.CZGForms.Controls.DataGridViewDisableButtonColumn();
			this.clmnFileConfig_2 = new Melrevio.CZGForms.Controls.DataGridViewDisableButtonColumn();
			this.panelCreateConfig = new System.Windows.Forms.Panel();
			this.CreateConfiguration = new System.Windows.Forms.Button();
			this.grpInputFunction = new System.Windows.Forms.GroupBox();
			this.InputFuncdataGridView = new System.Windows.Forms.DataGridView();
			this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnSetterCheckbox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.clmnOnEditFromARMAndMenuTerm = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.panelLineName = new System.Windows.Forms.Panel();
			this.panelTextLineName = new System.Windows.Forms.Panel();
			this.LineName = new System.Windows.Forms.TextBox();
			this.panelLblLineName = new System.Windows.Forms.Panel();
			this.lblLineName = new System.Windows.Forms.Label();
			this.tabControlHfOscillohraph = new System.Windows.Forms.TabControl();
			this.LineParam = new System.Windows.Forms.TabPage();
			this.panelParameterLine = new System.Windows.Forms.Panel();
			this.NetWorkPage = new System.Windows.Forms.TabPage();
			this.gbSerialPorts = new System.Windows.Forms.GroupBox();
			this.dataGridSerialPorts = new System.Windows.Forms.DataGridView();
			this.columnPortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnPortSpeed = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.columnDataBytes = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnParity = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.columnStopBits = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gbGSM = new System.Windows.Forms.GroupBox();
			this.dataGridViewGSM = new System.Windows.Forms.DataGridView();
			this.clmnArn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnPassword = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnPortGsm = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gbNetWorkInterfaces = new System.Windows.Forms.GroupBox();
			this.dataGridViewAdditionalEthernetPorts = new System.Windows.Forms.DataGridView();
			this.clmnInterface = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnGateway = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnNetWorkPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SyncTimePage = new System.Windows.Forms.TabPage();
			this.groupBoxHardwareSync = new System.Windows.Forms.GroupBox();
			this.numUpDnHardwareSyncCalibratingValue = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanelHardTimeSync = new System.Windows.Forms.TableLayoutPanel();
			this.chkBxHardwareSyncEnabled = new System.Windows.Forms.CheckBox();
			this.lblHardwareSyncCalibratingValue = new System.Windows.Forms.Label();
			this.comboBoxHardwareSyncSource = new System.Windows.Forms.ComboBox();
			this.cmbBxHardwareSyncFixEdge = new System.Windows.Forms.ComboBox();
			this.lblHardwareSyncSource = new System.Windows.Forms.Label();
			this.lblHardwareSyncFixEdge = new System.Windows.Forms.Label();
			this.comboBoxSyncSignalPeriond = new System.Windows.Forms.ComboBox();
			this.lblSyncPeriodDeviation = new System.Windows.Forms.Label();
			this.lblSyncSignalPeriond = new System.Windows.Forms.Label();
			this.lblHardwareSyncTimeDelay = new System.Windows.Forms.Label();
			this.numUpDnHardwareSyncTimeDelay = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownSyncPeriodDeviation = new System.Windows.Forms.NumericUpDown();
			this.gbProgrammTimeSync = new System.Windows.Forms.GroupBox();
			this.cbAutomaticSeasonTime = new System.Windows.Forms.CheckBox();
			this.cmbBxSoftwareSyncInterface = new System.Windows.Forms.ComboBox();
			this.tableLayoutTwflProgramTimeSync = new System.Windows.Forms.TableLayoutPanel();
			this.lblSoftwareSyncInterface = new System.Windows.Forms.Label();
			this.numUpDnSoftwareSyncCorrection = new System.Windows.Forms.NumericUpDown();
			this.lblSoftwareSyncCorrection = new System.Windows.Forms.Label();
			this.comboBoxProgramTimeSyncProtocol = new System.Windows.Forms.ComboBox();
			this.lblProgramTimeSyncProtocol = new System.Windows.Forms.Label();
			this.OscillographyPage = new System.Windows.Forms.TabPage();
			this.panelHfOcillographGrp = new System.Windows.Forms.Panel();
			this.panelStartOscillGrp = new System.Windows.Forms.Panel();
			this.startSignalGroupBox = new System.Windows.Forms.GroupBox();
			this.panelStartOscillpscope = new System.Windows.Forms.Panel();
			this.panelOscilloscopeSignal = new System.Windows.Forms.Panel();
			this.cmbxOscilloscopeTriggerSignal = new System.Windows.Forms.ComboBox();
			this.panelLblStartOscill = new System.Windows.Forms.Panel();
			this.lblStartOscill = new System.Windows.Forms.Label();
			this.panelPilotConfig = new System.Windows.Forms.Panel();
			this.pilotGroupBox = new System.Windows.Forms.GroupBox();
			this.ParamWorkFrameOsillWawesdataGridView = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panelHfOscillParams = new System.Windows.Forms.Panel();
			this.grpHfOscillograph = new System.Windows.Forms.GroupBox();
			this.HightFreqOscilldataGridView = new System.Windows.Forms.DataGridView();
			this.clmnParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panelHfOcillograph = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn15 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn17 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.splitParameterLines)).BeginInit();
			this.splitParameterLines.Panel1.SuspendLayout();
			this.splitParameterLines.Panel2.SuspendLayout();
			this.splitParameterLines.SuspendLayout();
			this.panelLinesListBox.SuspendLayout();
			this.toolStripLinesAction.SuspendLayout();
			this.panelControlLine.SuspendLayout();
			this.panelLineInformation.SuspendLayout();
			this.panelLineParam.SuspendLayout();
			this.grpNetWorkParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtGrdVwInterfaceSetting)).BeginInit();
			this.grpTwflDiscreteInputs.SuspendLayout();
			this.panelTwflDiscreteInputs.SuspendLayout();
			this.panelSignalRPV.SuspendLayout();
			this.panelStartVFL.SuspendLayout();
			this.grpTwflInputs.SuspendLayout();
			this.panelTwflInputs.SuspendLayout();
			this.panelZeroSequenceCurrent.SuspendLayout();
			this.panelThreePhaseParallelCurrent.SuspendLayout();
			this.panelThreePhaseVoltage.SuspendLayout();
			this.panelThreePhaseCurrent.SuspendLayout();
			this.grpCreateConfig.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtGrdVwFileConfigLine)).BeginInit();
			this.panelCreateConfig.SuspendLayout();
			this.grpInputFunction.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InputFuncdataGridView)).BeginInit();
			this.panelLineName.SuspendLayout();
			this.panelTextLineName.SuspendLayout();
			this.panelLblLineName.SuspendLayout();
			this.tabControlHfOscillohraph.SuspendLayout();
			this.LineParam.SuspendLayout();
			this.panelParameterLine.SuspendLayout();
			this.NetWorkPage.SuspendLayout();
			this.gbSerialPorts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridSerialPorts)).BeginInit();
			this.gbGSM.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewGSM)).BeginInit();
			this.gbNetWorkInterfaces.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewAdditionalEthernetPorts)).BeginInit();
			this.SyncTimePage.SuspendLayout();
			this.groupBoxHardwareSync.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncCalibratingValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncTimeDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSyncPeriodDeviation)).BeginInit();
			this.gbProgrammTimeSync.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDnSoftwareSyncCorrection)).BeginInit();
			this.OscillographyPage.SuspendLayout();
			this.panelHfOcillographGrp.SuspendLayout();
			this.panelStartOscillGrp.SuspendLayout();
			this.startSignalGroupBox.SuspendLayout();
			this.panelStartOscillpscope.SuspendLayout();
			this.panelOscilloscopeSignal.SuspendLayout();
			this.panelLblStartOscill.SuspendLayout();
			this.panelPilotConfig.SuspendLayout();
			this.pilotGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ParamWorkFrameOsillWawesdataGridView)).BeginInit();
			this.panelHfOscillParams.SuspendLayout();
			this.grpHfOscillograph.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HightFreqOscilldataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// splitParameterLines
			// 
			resources.ApplyResources(this.splitParameterLines, "splitParameterLines");
			this.splitParameterLines.Name = "splitParameterLines";
			// 
			// splitParameterLines.Panel1
			// 
			this.splitParameterLines.Panel1.Controls.Add(this.panelLinesListBox);
			this.splitParameterLines.Panel1.Controls.Add(this.panelControlLine);
			resources.ApplyResources(this.splitParameterLines.Panel1, "splitParameterLines.Panel1");
			// 
			// splitParameterLines.Panel2
			// 
			this.splitParameterLines.Panel2.Controls.Add(this.panelLineInformation);
			// 
			// panelLinesListBox
			// 
			this.panelLinesListBox.Controls.Add(this.LinesListBox);
			this.panelLinesListBox.Controls.Add(this.toolStripLinesAction);
			resources.ApplyResources(this.panelLinesListBox, "panelLinesListBox");
			this.panelLinesListBox.Name = "panelLinesListBox";
			// 
			// LinesListBox
			// 
			resources.ApplyResources(this.LinesListBox, "LinesListBox");
			this.LinesListBox.FormattingEnabled = true;
			this.LinesListBox.Name = "LinesListBox";
			this.LinesListBox.SelectedIndexChanged += new System.EventHandler(this.LinesListBox_SelectedIndexChanged);
			// 
			// toolStripLinesAction
			// 
			this.toolStripLinesAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbRemove});
			resources.ApplyResources(this.toolStripLinesAction, "toolStripLinesAction");
			this.toolStripLinesAction.Name = "toolStripLinesAction";
			// 
			// tsbAdd
			// 
			this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbAdd, "tsbAdd");
			this.tsbAdd.Name = "tsbAdd";
			this.tsbAdd.Click += new System.EventHandler(this.stripBtnAdd_Click);
			// 
			// tsbRemove
			// 
			this.tsbRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbRemove, "tsbRemove");
			this.tsbRemove.Name = "tsbRemove";
			this.tsbRemove.Click += new System.EventHandler(this.stripBtnRemove_Click);
			// 
			// panelControlLine
			// 
			this.panelControlLine.Controls.Add(this.lblControlLine);
			resources.ApplyResources(this.panelControlLine, "panelControlLine");
			this.panelControlLine.Name = "panelControlLine";
			// 
			// lblControlLine
			// 
			this.lblControlLine.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.lblControlLine, "lblControlLine");
			this.lblControlLine.Name = "lblControlLine";
			// 
			// panelLineInformation
			// 
			this.panelLineInformation.Controls.Add(this.panelLineParam);
			this.panelLineInformation.Controls.Add(this.panelLineName);
			resources.ApplyResources(this.panelLineInformation, "panelLineInformation");
			this.panelLineInformation.Name = "panelLineInformation";
			// 
			// panelLineParam
			// 
			this.panelLineParam.Controls.Add(this.grpNetWorkParameters);
			this.panelLineParam.Controls.Add(this.grpTwflDiscreteInputs);
			this.panelLineParam.Controls.Add(this.grpTwflInputs);
			this.panelLineParam.Controls.Add(this.grpCreateConfig);
			this.panelLineParam.Controls.Add(this.grpInputFunction);
			resources.ApplyResources(this.panelLineParam, "panelLineParam");
			this.panelLineParam.Name = "panelLineParam";
			// 
			// grpNetWorkParameters
			// 
			this.grpNetWorkParameters.Controls.Add(this.dtGrdVwInterfaceSetting);
			resources.ApplyResources(this.grpNetWorkParameters, "grpNetWorkParameters");
			this.grpNetWorkParameters.Name = "grpNetWorkParameters";
			this.grpNetWorkParameters.TabStop = false;
			// 
			// dtGrdVwInterfaceSetting
			// 
			this.dtGrdVwInterfaceSetting.AllowUserToAddRows = false;
			this.dtGrdVwInterfaceSetting.AllowUserToDeleteRows = false;
			this.dtGrdVwInterfaceSetting.AllowUserToResizeRows = false;
			this.dtGrdVwInterfaceSetting.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dtGrdVwInterfaceSetting.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dtGrdVwInterfaceSetting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dtGrdVwInterfaceSetting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInterface,
            this.clmnIpAddress,
            this.clmnPort,
            this.clmnTimeOut,
            this.clmnAttemptCount});
			resources.ApplyResources(this.dtGrdVwInterfaceSetting, "dtGrdVwInterfaceSetting");
			this.dtGrdVwInterfaceSetting.MultiSelect = false;
			this.dtGrdVwInterfaceSetting.Name = "dtGrdVwInterfaceSetting";
			this.dtGrdVwInterfaceSetting.RowHeadersVisible = false;
			this.dtGrdVwInterfaceSetting.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwInterfaceSetting_CellContentClick);
			this.dtGrdVwInterfaceSetting.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwInterfaceSetting_CellEndEdit);
			this.dtGrdVwInterfaceSetting.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwInterfaceSetting_CellValidating);
			// 
			// ColumnInterface
			// 
			this.ColumnInterface.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.ColumnInterface, "ColumnInterface");
			this.ColumnInterface.Name = "ColumnInterface";
			// 
			// clmnIpAddress
			// 
			resources.ApplyResources(this.clmnIpAddress, "clmnIpAddress");
			this.clmnIpAddress.Name = "clmnIpAddress";
			// 
			// clmnPort
			// 
			this.clmnPort.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.clmnPort, "clmnPort");
			this.clmnPort.Name = "clmnPort";
			this.clmnPort.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// clmnTimeOut
			// 
			this.clmnTimeOut.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.clmnTimeOut, "clmnTimeOut");
			this.clmnTimeOut.MaxInputLength = 3;
			this.clmnTimeOut.Name = "clmnTimeOut";
			this.clmnTimeOut.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.clmnTimeOut.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// clmnAttemptCount
			// 
			this.clmnAttemptCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.clmnAttemptCount, "clmnAttemptCount");
			this.clmnAttemptCount.MaxInputLength = 2;
			this.clmnAttemptCount.Name = "clmnAttemptCount";
			// 
			// grpTwflDiscreteInputs
			// 
			this.grpTwflDiscreteInputs.Controls.Add(this.panelTwflDiscreteInputs);
			resources.ApplyResources(this.grpTwflDiscreteInputs, "grpTwflDiscreteInputs");
			this.grpTwflDiscreteInputs.Name = "grpTwflDiscreteInputs";
			this.grpTwflDiscreteInputs.TabStop = false;
			// 
			// panelTwflDiscreteInputs
			// 
			this.panelTwflDiscreteInputs.Controls.Add(this.panelSignalRPV);
			this.panelTwflDiscreteInputs.Controls.Add(this.panelStartVFL);
			resources.ApplyResources(this.panelTwflDiscreteInputs, "panelTwflDiscreteInputs");
			this.panelTwflDiscreteInputs.Name = "panelTwflDiscreteInputs";
			// 
			// panelSignalRPV
			// 
			this.panelSignalRPV.Controls.Add(this.signalRPVcmbx);
			this.panelSignalRPV.Controls.Add(this.lblsignalRPVcmbx);
			resources.ApplyResources(this.panelSignalRPV, "panelSignalRPV");
			this.panelSignalRPV.Name = "panelSignalRPV";
			// 
			// signalRPVcmbx
			// 
			resources.ApplyResources(this.signalRPVcmbx, "signalRPVcmbx");
			this.signalRPVcmbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.signalRPVcmbx.FormattingEnabled = true;
			this.signalRPVcmbx.Name = "signalRPVcmbx";
			this.toolTip1.SetToolTip(this.signalRPVcmbx, resources.GetString("signalRPVcmbx.ToolTip"));
			this.signalRPVcmbx.SelectedValueChanged += new System.EventHandler(this.signalRPVcmbx_SelectedValueChanged);
			// 
			// lblsignalRPVcmbx
			// 
			resources.ApplyResources(this.lblsignalRPVcmbx, "lblsignalRPVcmbx");
			this.lblsignalRPVcmbx.Name = "lblsignalRPVcmbx";
			// 
			// panelStartVFL
			// 
			this.panelStartVFL.Controls.Add(this.startVFLcmbx);
			this.panelStartVFL.Controls.Add(this.lblstartVFLcmbx);
			resources.ApplyResources(this.panelStartVFL, "panelStartVFL");
			this.panelStartVFL.Name = "panelStartVFL";
			// 
			// startVFLcmbx
			// 
			resources.ApplyResources(this.startVFLcmbx, "startVFLcmbx");
			this.startVFLcmbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.startVFLcmbx.FormattingEnabled = true;
			this.startVFLcmbx.Name = "startVFLcmbx";
			this.toolTip1.SetToolTip(this.startVFLcmbx, resources.GetString("startVFLcmbx.ToolTip"));
			this.startVFLcmbx.SelectedValueChanged += new System.EventHandler(this.StartVFLcmbx_SelectedValueChanged);
			// 
			// lblstartVFLcmbx
			// 
			resources.ApplyResources(this.lblstartVFLcmbx, "lblstartVFLcmbx");
			this.lblstartVFLcmbx.Name = "lblstartVFLcmbx";
			// 
			// grpTwflInputs
			// 
			this.grpTwflInputs.Controls.Add(this.panelTwflInputs);
			resources.ApplyResources(this.grpTwflInputs, "grpTwflInputs");
			this.grpTwflInputs.Name = "grpTwflInputs";
			this.grpTwflInputs.TabStop = false;
			// 
			// panelTwflInputs
			// 
			this.panelTwflInputs.Controls.Add(this.panelZeroSequenceCurrent);
			this.panelTwflInputs.Controls.Add(this.panelThreePhaseParallelCurrent);
			this.panelTwflInputs.Controls.Add(this.panelThreePhaseVoltage);
			this.panelTwflInputs.Controls.Add(this.panelThreePhaseCurrent);
			resources.ApplyResources(this.panelTwflInputs, "panelTwflInputs");
			this.panelTwflInputs.Name = "panelTwflInputs";
			// 
			// panelZeroSequenceCurrent
			// 
			this.panelZeroSequenceCurrent.Controls.Add(this.ZeroSequenceCurrent);
			this.panelZeroSequenceCurrent.Controls.Add(this.lblZeroSequenceCurrent);
			resources.ApplyResources(this.panelZeroSequenceCurrent, "panelZeroSequenceCurrent");
			this.panelZeroSequenceCurrent.Name = "panelZeroSequenceCurrent";
			// 
			// ZeroSequenceCurrent
			// 
			this.ZeroSequenceCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ZeroSequenceCurrent.FormattingEnabled = true;
			resources.ApplyResources(this.ZeroSequenceCurrent, "ZeroSequenceCurrent");
			this.ZeroSequenceCurrent.Name = "ZeroSequenceCurrent";
			this.toolTip1.SetToolTip(this.ZeroSequenceCurrent, resources.GetString("ZeroSequenceCurrent.ToolTip"));
			// 
			// lblZeroSequenceCurrent
			// 
			resources.ApplyResources(this.lblZeroSequenceCurrent, "lblZeroSequenceCurrent");
			this.lblZeroSequenceCurrent.Name = "lblZeroSequenceCurrent";
			// 
			// panelThreePhaseParallelCurrent
			// 
			this.panelThreePhaseParallelCurrent.Controls.Add(this.ThreePhaseParallelCurrent);
			this.panelThreePhaseParallelCurrent.Controls.Add(this.lblThreePhaseParallelCurrent);
			resources.ApplyResources(this.panelThreePhaseParallelCurrent, "panelThreePhaseParallelCurrent");
			this.panelThreePhaseParallelCurrent.Name = "panelThreePhaseParallelCurrent";
			// 
			// ThreePhaseParallelCurrent
			// 
			resources.ApplyResources(this.ThreePhaseParallelCurrent, "ThreePhaseParallelCurrent");
			this.ThreePhaseParallelCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ThreePhaseParallelCurrent.FormattingEnabled = true;
			this.ThreePhaseParallelCurrent.Name = "ThreePhaseParallelCurrent";
			this.toolTip1.SetToolTip(this.ThreePhaseParallelCurrent, resources.GetString("ThreePhaseParallelCurrent.ToolTip"));
			// 
			// lblThreePhaseParallelCurrent
			// 
			resources.ApplyResources(this.lblThreePhaseParallelCurrent, "lblThreePhaseParallelCurrent");
			this.lblThreePhaseParallelCurrent.Name = "lblThreePhaseParallelCurrent";
			// 
			// panelThreePhaseVoltage
			// 
			this.panelThreePhaseVoltage.Controls.Add(this.ThreePhaseVoltage);
			this.panelThreePhaseVoltage.Controls.Add(this.lblThreePhaseVoltage);
			resources.ApplyResources(this.panelThreePhaseVoltage, "panelThreePhaseVoltage");
			this.panelThreePhaseVoltage.Name = "panelThreePhaseVoltage";
			// 
			// ThreePhaseVoltage
			// 
			resources.ApplyResources(this.ThreePhaseVoltage, "ThreePhaseVoltage");
			this.ThreePhaseVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ThreePhaseVoltage.FormattingEnabled = true;
			this.ThreePhaseVoltage.Name = "ThreePhaseVoltage";
			this.toolTip1.SetToolTip(this.ThreePhaseVoltage, resources.GetString("ThreePhaseVoltage.ToolTip"));
			// 
			// lblThreePhaseVoltage
			// 
			resources.ApplyResources(this.lblThreePhaseVoltage, "lblThreePhaseVoltage");
			this.lblThreePhaseVoltage.Name = "lblThreePhaseVoltage";
			// 
			// panelThreePhaseCurrent
			// 
			this.panelThreePhaseCurrent.Controls.Add(this.ThreePhaseCurrent);
			this.panelThreePhaseCurrent.Controls.Add(this.lblThreePhaseCurrent);
			resources.ApplyResources(this.panelThreePhaseCurrent, "panelThreePhaseCurrent");
			this.panelThreePhaseCurrent.Name = "panelThreePhaseCurrent";
			// 
			// ThreePhaseCurrent
			// 
			resources.ApplyResources(this.ThreePhaseCurrent, "ThreePhaseCurrent");
			this.ThreePhaseCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ThreePhaseCurrent.FormattingEnabled = true;
			this.ThreePhaseCurrent.Name = "ThreePhaseCurrent";
			this.toolTip1.SetToolTip(this.ThreePhaseCurrent, resources.GetString("ThreePhaseCurrent.ToolTip"));
			// 
			// lblThreePhaseCurrent
			// 
			resources.ApplyResources(this.lblThreePhaseCurrent, "lblThreePhaseCurrent");
			this.lblThreePhaseCurrent.Name = "lblThreePhaseCurrent";
			// 
			// grpCreateConfig
			// 
			this.grpCreateConfig.Controls.Add(this.dtGrdVwFileConfigLine);
			this.grpCreateConfig.Controls.Add(this.panelCreateConfig);
			resources.ApplyResources(this.grpCreateConfig, "grpCreateConfig");
			this.grpCreateConfig.Name = "grpCreateConfig";
			this.grpCreateConfig.TabStop = false;
			// 
			// dtGrdVwFileConfigLine
			// 
			this.dtGrdVwFileConfigLine.AllowUserToAddRows = false;
			this.dtGrdVwFileConfigLine.AllowUserToDeleteRows = false;
			this.dtGrdVwFileConfigLine.AllowUserToResizeColumns = false;
			this.dtGrdVwFileConfigLine.AllowUserToResizeRows = false;
			this.dtGrdVwFileConfigLine.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dtGrdVwFileConfigLine.BorderStyle = System.Windows.Forms.BorderStyle.None;
			dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle36.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle36.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle36.SelectionBackColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle36.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle36.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dtGrdVwFileConfigLine.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle36;
			this.dtGrdVwFileConfigLine.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dtGrdVwFileConfigLine.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNameGroupSettings,
            this.clmnBinding,
            this.clmnFileConfig_1,
            this.clmnFileConfig_2});
			dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle37.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle37.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle37.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle37.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle37.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dtGrdVwFileConfigLine.DefaultCellStyle = dataGridViewCellStyle37;
			resources.ApplyResources(this.dtGrdVwFileConfigLine, "dtGrdVwFileConfigLine");
			this.dtGrdVwFileConfigLine.MultiSelect = false;
			this.dtGrdVwFileConfigLine.Name = "dtGrdVwFileConfigLine";
			dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle38.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle38.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle38.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle38.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle38.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dtGrdVwFileConfigLine.RowHeadersDefaultCellStyle = dataGridViewCellStyle38;
			this.dtGrdVwFileConfigLine.RowHeadersVisible = false;
			this.dtGrdVwFileConfigLine.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwFileConfigLine_CellContentClick);
			this.dtGrdVwFileConfigLine.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dtGrdVwFileConfigLine_CellPainting);
			// 
			// clmnNameGroupSettings
			// 
			dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle39.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle39.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle39.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.clmnNameGroupSettings.DefaultCellStyle = dataGridViewCellStyle39;
			this.clmnNameGroupSettings.Frozen = true;
			resources.ApplyResources(this.clmnNameGroupSettings, "clmnNameGroupSettings");
			this.clmnNameGroupSettings.Name = "clmnNameGroupSettings";
			this.clmnNameGroupSettings.ReadOnly = true;
			this.clmnNameGroupSettings.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.clmnNameGroupSettings.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnBinding
			// 
			dataGridViewCellStyle40.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle40.SelectionForeColor = System.Drawing.Color.Black;
			this.clmnBinding.DefaultCellStyle = dataGridViewCellStyle40;
			this.clmnBinding.Frozen = true;
			resources.ApplyResources(this.clmnBinding, "clmnBinding");
			this.clmnBinding.Name = "clmnBinding";
			this.clmnBinding.ReadOnly = true;
			this.clmnBinding.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.clmnBinding.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnFileConfig_1
			// 
			dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle41.BackColor = System.Drawing.Color.White;
			this.clmnFileConfig_1.DefaultCellStyle = dataGridViewCellStyle41;
			resources.ApplyResources(this.clmnFileConfig_1, "clmnFileConfig_1");
			this.clmnFileConfig_1.Name = "clmnFileConfig_1";
			// 
			// clmnFileConfig_2
			// 
			dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle42.BackColor = System.Drawing.Color.White;
			this.clmnFileConfig_2.DefaultCellStyle = dataGridViewCellStyle42;
			resources.ApplyResources(this.clmnFileConfig_2, "clmnFileConfig_2");
			this.clmnFileConfig_2.Name = "clmnFileConfig_2";
			// 
			// panelCreateConfig
			// 
			this.panelCreateConfig.Controls.Add(this.CreateConfiguration);
			resources.ApplyResources(this.panelCreateConfig, "panelCreateConfig");
			this.panelCreateConfig.Name = "panelCreateConfig";
			// 
			// CreateConfiguration
			// 
			resources.ApplyResources(this.CreateConfiguration, "CreateConfiguration");
			this.CreateConfiguration.Name = "CreateConfiguration";
			this.CreateConfiguration.UseVisualStyleBackColor = true;
			this.CreateConfiguration.Click += new System.EventHandler(this.CreateConfiguration_Click);
			// 
			// grpInputFunction
			// 
			this.grpInputFunction.Controls.Add(this.InputFuncdataGridView);
			resources.ApplyResources(this.grpInputFunction, "grpInputFunction");
			this.grpInputFunction.Name = "grpInputFunction";
			this.grpInputFunction.TabStop = false;
			// 
			// InputFuncdataGridView
			// 
			this.InputFuncdataGridView.AllowUserToAddRows = false;
			this.InputFuncdataGridView.AllowUserToDeleteRows = false;
			this.InputFuncdataGridView.AllowUserToResizeRows = false;
			this.InputFuncdataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.InputFuncdataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.InputFuncdataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnName,
            this.clmnSetterCheckbox,
            this.clmnOnEditFromARMAndMenuTerm});
			resources.ApplyResources(this.InputFuncdataGridView, "InputFuncdataGridView");
			this.InputFuncdataGridView.MultiSelect = false;
			this.InputFuncdataGridView.Name = "InputFuncdataGridView";
			this.InputFuncdataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.InputFuncdataGridView.RowHeadersVisible = false;
			this.InputFuncdataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.InputFuncDtGrdVw_CellEndEdit);
			this.InputFuncdataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.InputFuncdataGridView_CellPainting);
			// 
			// clmnName
			// 
			resources.ApplyResources(this.clmnName, "clmnName");
			this.clmnName.Name = "clmnName";
			this.clmnName.ReadOnly = true;
			this.clmnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnSetterCheckbox
			// 
			this.clmnSetterCheckbox.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			resources.ApplyResources(this.clmnSetterCheckbox, "clmnSetterCheckbox");
			this.clmnSetterCheckbox.Name = "clmnSetterCheckbox";
			// 
			// clmnOnEditFromARMAndMenuTerm
			// 
			resources.ApplyResources(this.clmnOnEditFromARMAndMenuTerm, "clmnOnEditFromARMAndMenuTerm");
			this.clmnOnEditFromARMAndMenuTerm.Name = "clmnOnEditFromARMAndMenuTerm";
			// 
			// panelLineName
			// 
			this.panelLineName.Controls.Add(this.panelTextLineName);
			this.panelLineName.Controls.Add(this.panelLblLineName);
			resources.ApplyResources(this.panelLineName, "panelLineName");
			this.panelLineName.Name = "panelLineName";
			// 
			// panelTextLineName
			// 
			this.panelTextLineName.Controls.Add(this.LineName);
			resources.ApplyResources(this.panelTextLineName, "panelTextLineName");
			this.panelTextLineName.Name = "panelTextLineName";
			// 
			// LineName
			// 
			resources.ApplyResources(this.LineName, "LineName");
			this.LineName.Name = "LineName";
			this.LineName.Validating += new System.ComponentModel.CancelEventHandler(this.LineName_Validating);
			// 
			// panelLblLineName
			// 
			this.panelLblLineName.Controls.Add(this.lblLineName);
			resources.ApplyResources(this.panelLblLineName, "panelLblLineName");
			this.panelLblLineName.Name = "panelLblLineName";
			// 
			// lblLineName
			// 
			resources.ApplyResources(this.lblLineName, "lblLineName");
			this.lblLineName.Name = "lblLineName";
			// 
			// tabControlHfOscillohraph
			// 
			this.tabControlHfOscillohraph.Controls.Add(this.LineParam);
			this.tabControlHfOscillohraph.Controls.Add(this.NetWorkPage);
			this.tabControlHfOscillohraph.Controls.Add(this.SyncTimePage);
			this.tabControlHfOscillohraph.Controls.Add(this.OscillographyPage);
			resources.ApplyResources(this.tabControlHfOscillohraph, "tabControlHfOscillohraph");
			this.tabControlHfOscillohraph.Name = "tabControlHfOscillohraph";
			this.tabControlHfOscillohraph.SelectedIndex = 0;
			// 
			// LineParam
			// 
			this.LineParam.Controls.Add(this.panelParameterLine);
			resources.ApplyResources(this.LineParam, "LineParam");
			this.LineParam.Name = "LineParam";
			this.LineParam.UseVisualStyleBackColor = true;
			// 
			// panelParameterLine
			// 
			resources.ApplyResources(this.panelParameterLine, "panelParameterLine");
			this.panelParameterLine.Controls.Add(this.splitParameterLines);
			this.panelParameterLine.Name = "panelParameterLine";
			// 
			// NetWorkPage
			// 
			this.NetWorkPage.Controls.Add(this.gbSerialPorts);
			this.NetWorkPage.Controls.Add(this.gbGSM);
			this.NetWorkPage.Controls.Add(this.gbNetWorkInterfaces);
			resources.ApplyResources(this.NetWorkPage, "NetWorkPage");
			this.NetWorkPage.Name = "NetWorkPage";
			this.NetWorkPage.UseVisualStyleBackColor = true;
			// 
			// gbSerialPorts
			// 
			this.gbSerialPorts.Controls.Add(this.dataGridSerialPorts);
			resources.ApplyResources(this.gbSerialPorts, "gbSerialPorts");
			this.gbSerialPorts.Name = "gbSerialPorts";
			this.gbSerialPorts.TabStop = false;
			// 
			// dataGridSerialPorts
			// 
			this.dataGridSerialPorts.AllowUserToAddRows = false;
			this.dataGridSerialPorts.AllowUserToDeleteRows = false;
			this.dataGridSerialPorts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridSerialPorts.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridSerialPorts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridSerialPorts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPortName,
            this.columnPortSpeed,
            this.columnDataBytes,
            this.columnParity,
            this.columnStopBits});
			resources.ApplyResources(this.dataGridSerialPorts, "dataGridSerialPorts");
			this.dataGridSerialPorts.Name = "dataGridSerialPorts";
			this.dataGridSerialPorts.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridSerialPorts_CellEndEdit);
			this.dataGridSerialPorts.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridSerialPorts_CellValidating);
			// 
			// columnPortName
			// 
			resources.ApplyResources(this.columnPortName, "columnPortName");
			this.columnPortName.Name = "columnPortName";
			this.columnPortName.ReadOnly = true;
			// 
			// columnPortSpeed
			// 
			this.columnPortSpeed.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.columnPortSpeed, "columnPortSpeed");
			this.columnPortSpeed.Name = "columnPortSpeed";
			this.columnPortSpeed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// columnDataBytes
			// 
			resources.ApplyResources(this.columnDataBytes, "columnDataBytes");
			this.columnDataBytes.Name = "columnDataBytes";
			// 
			// columnParity
			// 
			this.columnParity.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.columnParity, "columnParity");
			this.columnParity.Name = "columnParity";
			// 
			// columnStopBits
			// 
			resources.ApplyResources(this.columnStopBits, "columnStopBits");
			this.columnStopBits.Name = "columnStopBits";
			// 
			// gbGSM
			// 
			this.gbGSM.Controls.Add(this.dataGridViewGSM);
			resources.ApplyResources(this.gbGSM, "gbGSM");
			this.gbGSM.Name = "gbGSM";
			this.gbGSM.TabStop = false;
			// 
			// dataGridViewGSM
			// 
			this.dataGridViewGSM.AllowUserToAddRows = false;
			this.dataGridViewGSM.AllowUserToDeleteRows = false;
			this.dataGridViewGSM.AllowUserToResizeRows = false;
			this.dataGridViewGSM.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridViewGSM.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridViewGSM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewGSM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnArn,
            this.clmnUserName,
            this.clmnPassword,
            this.clmnPortGsm});
			resources.ApplyResources(this.dataGridViewGSM, "dataGridViewGSM");
			this.dataGridViewGSM.Name = "dataGridViewGSM";
			this.dataGridViewGSM.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewGSM_CellEndEdit);
			this.dataGridViewGSM.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewGSM_CellValidating);
			// 
			// clmnArn
			// 
			resources.ApplyResources(this.clmnArn, "clmnArn");
			this.clmnArn.Name = "clmnArn";
			// 
			// clmnUserName
			// 
			resources.ApplyResources(this.clmnUserName, "clmnUserName");
			this.clmnUserName.Name = "clmnUserName";
			// 
			// clmnPassword
			// 
			resources.ApplyResources(this.clmnPassword, "clmnPassword");
			this.clmnPassword.Name = "clmnPassword";
			// 
			// clmnPortGsm
			// 
			resources.ApplyResources(this.clmnPortGsm, "clmnPortGsm");
			this.clmnPortGsm.Name = "clmnPortGsm";
			// 
			// gbNetWorkInterfaces
			// 
			this.gbNetWorkInterfaces.Controls.Add(this.dataGridViewAdditionalEthernetPorts);
			resources.ApplyResources(this.gbNetWorkInterfaces, "gbNetWorkInterfaces");
			this.gbNetWorkInterfaces.Name = "gbNetWorkInterfaces";
			this.gbNetWorkInterfaces.TabStop = false;
			// 
			// dataGridViewAdditionalEthernetPorts
			// 
			this.dataGridViewAdditionalEthernetPorts.AllowUserToAddRows = false;
			this.dataGridViewAdditionalEthernetPorts.AllowUserToDeleteRows = false;
			this.dataGridViewAdditionalEthernetPorts.AllowUserToResizeRows = false;
			this.dataGridViewAdditionalEthernetPorts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridViewAdditionalEthernetPorts.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridViewAdditionalEthernetPorts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewAdditionalEthernetPorts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnInterface,
            this.columnIpAddress,
            this.clmnMask,
            this.clmnGateway,
            this.clmnNetWorkPort});
			resources.ApplyResources(this.dataGridViewAdditionalEthernetPorts, "dataGridViewAdditionalEthernetPorts");
			this.dataGridViewAdditionalEthernetPorts.Name = "dataGridViewAdditionalEthernetPorts";
			this.dataGridViewAdditionalEthernetPorts.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAdditionalEthernetPorts_CellEndEdit);
			this.dataGridViewAdditionalEthernetPorts.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewAdditionalEthernetPorts_CellValidating);
			// 
			// clmnInterface
			// 
			resources.ApplyResources(this.clmnInterface, "clmnInterface");
			this.clmnInterface.Name = "clmnInterface";
			this.clmnInterface.ReadOnly = true;
			this.clmnInterface.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnIpAddress
			// 
			resources.ApplyResources(this.columnIpAddress, "columnIpAddress");
			this.columnIpAddress.Name = "columnIpAddress";
			// 
			// clmnMask
			// 
			resources.ApplyResources(this.clmnMask, "clmnMask");
			this.clmnMask.Name = "clmnMask";
			// 
			// clmnGateway
			// 
			resources.ApplyResources(this.clmnGateway, "clmnGateway");
			this.clmnGateway.Name = "clmnGateway";
			// 
			// clmnNetWorkPort
			// 
			resources.ApplyResources(this.clmnNetWorkPort, "clmnNetWorkPort");
			this.clmnNetWorkPort.Name = "clmnNetWorkPort";
			// 
			// SyncTimePage
			// 
			this.SyncTimePage.Controls.Add(this.groupBoxHardwareSync);
			this.SyncTimePage.Controls.Add(this.gbProgrammTimeSync);
			resources.ApplyResources(this.SyncTimePage, "SyncTimePage");
			this.SyncTimePage.Name = "SyncTimePage";
			this.SyncTimePage.UseVisualStyleBackColor = true;
			// 
			// groupBoxHardwareSync
			// 
			this.groupBoxHardwareSync.Controls.Add(this.numUpDnHardwareSyncCalibratingValue);
			this.groupBoxHardwareSync.Controls.Add(this.tableLayoutPanelHardTimeSync);
			this.groupBoxHardwareSync.Controls.Add(this.chkBxHardwareSyncEnabled);
			this.groupBoxHardwareSync.Controls.Add(this.lblHardwareSyncCalibratingValue);
			this.groupBoxHardwareSync.Controls.Add(this.comboBoxHardwareSyncSource);
			this.groupBoxHardwareSync.Controls.Add(this.cmbBxHardwareSyncFixEdge);
			this.groupBoxHardwareSync.Controls.Add(this.lblHardwareSyncSource);
			this.groupBoxHardwareSync.Controls.Add(this.lblHardwareSyncFixEdge);
			this.groupBoxHardwareSync.Controls.Add(this.comboBoxSyncSignalPeriond);
			this.groupBoxHardwareSync.Controls.Add(this.lblSyncPeriodDeviation);
			this.groupBoxHardwareSync.Controls.Add(this.lblSyncSignalPeriond);
			this.groupBoxHardwareSync.Controls.Add(this.lblHardwareSyncTimeDelay);
			this.groupBoxHardwareSync.Controls.Add(this.numUpDnHardwareSyncTimeDelay);
			this.groupBoxHardwareSync.Controls.Add(this.numericUpDownSyncPeriodDeviation);
			resources.ApplyResources(this.groupBoxHardwareSync, "groupBoxHardwareSync");
			this.groupBoxHardwareSync.Name = "groupBoxHardwareSync";
			this.groupBoxHardwareSync.TabStop = false;
			// 
			// numUpDnHardwareSyncCalibratingValue
			// 
			resources.ApplyResources(this.numUpDnHardwareSyncCalibratingValue, "numUpDnHardwareSyncCalibratingValue");
			this.numUpDnHardwareSyncCalibratingValue.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numUpDnHardwareSyncCalibratingValue.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
			this.numUpDnHardwareSyncCalibratingValue.Name = "numUpDnHardwareSyncCalibratingValue";
			this.numUpDnHardwareSyncCalibratingValue.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
			// 
			// tableLayoutPanelHardTimeSync
			// 
			resources.ApplyResources(this.tableLayoutPanelHardTimeSync, "tableLayoutPanelHardTimeSync");
			this.tableLayoutPanelHardTimeSync.Name = "tableLayoutPanelHardTimeSync";
			// 
			// chkBxHardwareSyncEnabled
			// 
			resources.ApplyResources(this.chkBxHardwareSyncEnabled, "chkBxHardwareSyncEnabled");
			this.chkBxHardwareSyncEnabled.Name = "chkBxHardwareSyncEnabled";
			this.chkBxHardwareSyncEnabled.UseVisualStyleBackColor = true;
			// 
			// lblHardwareSyncCalibratingValue
			// 
			resources.ApplyResources(this.lblHardwareSyncCalibratingValue, "lblHardwareSyncCalibratingValue");
			this.lblHardwareSyncCalibratingValue.Name = "lblHardwareSyncCalibratingValue";
			// 
			// comboBoxHardwareSyncSource
			// 
			this.comboBoxHardwareSyncSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxHardwareSyncSource, "comboBoxHardwareSyncSource");
			this.comboBoxHardwareSyncSource.FormattingEnabled = true;
			this.comboBoxHardwareSyncSource.Name = "comboBoxHardwareSyncSource";
			this.comboBoxHardwareSyncSource.SelectionChangeCommitted += new System.EventHandler(this.comboBoxHardwareSyncSource_SelectionChangeCommitted);
			// 
			// cmbBxHardwareSyncFixEdge
			// 
			this.cmbBxHardwareSyncFixEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbBxHardwareSyncFixEdge, "cmbBxHardwareSyncFixEdge");
			this.cmbBxHardwareSyncFixEdge.FormattingEnabled = true;
			this.cmbBxHardwareSyncFixEdge.Items.AddRange(new object[] {
            resources.GetString("cmbBxHardwareSyncFixEdge.Items"),
            resources.GetString("cmbBxHardwareSyncFixEdge.Items1")});
			this.cmbBxHardwareSyncFixEdge.Name = "cmbBxHardwareSyncFixEdge";
			// 
			// lblHardwareSyncSource
			// 
			resources.ApplyResources(this.lblHardwareSyncSource, "lblHardwareSyncSource");
			this.lblHardwareSyncSource.Name = "lblHardwareSyncSource";
			// 
			// lblHardwareSyncFixEdge
			// 
			resources.ApplyResources(this.lblHardwareSyncFixEdge, "lblHardwareSyncFixEdge");
			this.lblHardwareSyncFixEdge.Name = "lblHardwareSyncFixEdge";
			// 
			// comboBoxSyncSignalPeriond
			// 
			this.comboBoxSyncSignalPeriond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxSyncSignalPeriond, "comboBoxSyncSignalPeriond");
			this.comboBoxSyncSignalPeriond.FormattingEnabled = true;
			this.comboBoxSyncSignalPeriond.Name = "comboBoxSyncSignalPeriond";
			// 
			// lblSyncPeriodDeviation
			// 
			resources.ApplyResources(this.lblSyncPeriodDeviation, "lblSyncPeriodDeviation");
			this.lblSyncPeriodDeviation.Name = "lblSyncPeriodDeviation";
			// 
			// lblSyncSignalPeriond
			// 
			resources.ApplyResources(this.lblSyncSignalPeriond, "lblSyncSignalPeriond");
			this.lblSyncSignalPeriond.Name = "lblSyncSignalPeriond";
			// 
			// lblHardwareSyncTimeDelay
			// 
			resources.ApplyResources(this.lblHardwareSyncTimeDelay, "lblHardwareSyncTimeDelay");
			this.lblHardwareSyncTimeDelay.Name = "lblHardwareSyncTimeDelay";
			// 
			// numUpDnHardwareSyncTimeDelay
			// 
			resources.ApplyResources(this.numUpDnHardwareSyncTimeDelay, "numUpDnHardwareSyncTimeDelay");
			this.numUpDnHardwareSyncTimeDelay.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.numUpDnHardwareSyncTimeDelay.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numUpDnHardwareSyncTimeDelay.Name = "numUpDnHardwareSyncTimeDelay";
			this.numUpDnHardwareSyncTimeDelay.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numUpDnHardwareSyncTimeDelay.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
			// 
			// numericUpDownSyncPeriodDeviation
			// 
			resources.ApplyResources(this.numericUpDownSyncPeriodDeviation, "numericUpDownSyncPeriodDeviation");
			this.numericUpDownSyncPeriodDeviation.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numericUpDownSyncPeriodDeviation.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
			this.numericUpDownSyncPeriodDeviation.Name = "numericUpDownSyncPeriodDeviation";
			this.numericUpDownSyncPeriodDeviation.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
			// 
			// gbProgrammTimeSync
			// 
			this.gbProgrammTimeSync.Controls.Add(this.cbAutomaticSeasonTime);
			this.gbProgrammTimeSync.Controls.Add(this.cmbBxSoftwareSyncInterface);
			this.gbProgrammTimeSync.Controls.Add(this.tableLayoutTwflProgramTimeSync);
			this.gbProgrammTimeSync.Controls.Add(this.lblSoftwareSyncInterface);
			this.gbProgrammTimeSync.Controls.Add(this.numUpDnSoftwareSyncCorrection);
			this.gbProgrammTimeSync.Controls.Add(this.lblSoftwareSyncCorrection);
			this.gbProgrammTimeSync.Controls.Add(this.comboBoxProgramTimeSyncProtocol);
			this.gbProgrammTimeSync.Controls.Add(this.lblProgramTimeSyncProtocol);
			resources.ApplyResources(this.gbProgrammTimeSync, "gbProgrammTimeSync");
			this.gbProgrammTimeSync.Name = "gbProgrammTimeSync";
			this.gbProgrammTimeSync.TabStop = false;
			// 
			// cbAutomaticSeasonTime
			// 
			resources.ApplyResources(this.cbAutomaticSeasonTime, "cbAutomaticSeasonTime");
			this.cbAutomaticSeasonTime.Name = "cbAutomaticSeasonTime";
			this.cbAutomaticSeasonTime.UseVisualStyleBackColor = true;
			this.cbAutomaticSeasonTime.CheckedChanged += new System.EventHandler(this.cbAutomaticSeasonTime_CheckedChanged);
			// 
			// cmbBxSoftwareSyncInterface
			// 
			resources.ApplyResources(this.cmbBxSoftwareSyncInterface, "cmbBxSoftwareSyncInterface");
			this.cmbBxSoftwareSyncInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBxSoftwareSyncInterface.FormattingEnabled = true;
			this.cmbBxSoftwareSyncInterface.Name = "cmbBxSoftwareSyncInterface";
			// 
			// tableLayoutTwflProgramTimeSync
			// 
			resources.ApplyResources(this.tableLayoutTwflProgramTimeSync, "tableLayoutTwflProgramTimeSync");
			this.tableLayoutTwflProgramTimeSync.Name = "tableLayoutTwflProgramTimeSync";
			// 
			// lblSoftwareSyncInterface
			// 
			resources.ApplyResources(this.lblSoftwareSyncInterface, "lblSoftwareSyncInterface");
			this.lblSoftwareSyncInterface.Name = "lblSoftwareSyncInterface";
			// 
			// numUpDnSoftwareSyncCorrection
			// 
			resources.ApplyResources(this.numUpDnSoftwareSyncCorrection, "numUpDnSoftwareSyncCorrection");
			this.numUpDnSoftwareSyncCorrection.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
			this.numUpDnSoftwareSyncCorrection.Minimum = new decimal(new int[] {
            24,
            0,
            0,
            -2147483648});
			this.numUpDnSoftwareSyncCorrection.Name = "numUpDnSoftwareSyncCorrection";
			this.numUpDnSoftwareSyncCorrection.ValueChanged += new System.EventHandler(this.numUpDnSoftwareSyncCorrection_ValueChanged);
			this.numUpDnSoftwareSyncCorrection.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
			// 
			// lblSoftwareSyncCorrection
			// 
			resources.ApplyResources(this.lblSoftwareSyncCorrection, "lblSoftwareSyncCorrection");
			this.lblSoftwareSyncCorrection.Name = "lblSoftwareSyncCorrection";
			// 
			// comboBoxProgramTimeSyncProtocol
			// 
			this.comboBoxProgramTimeSyncProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxProgramTimeSyncProtocol, "comboBoxProgramTimeSyncProtocol");
			this.comboBoxProgramTimeSyncProtocol.FormattingEnabled = true;
			this.comboBoxProgramTimeSyncProtocol.Name = "comboBoxProgramTimeSyncProtocol";
			// 
			// lblProgramTimeSyncProtocol
			// 
			resources.ApplyResources(this.lblProgramTimeSyncProtocol, "lblProgramTimeSyncProtocol");
			this.lblProgramTimeSyncProtocol.Name = "lblProgramTimeSyncProtocol";
			// 
			// OscillographyPage
			// 
			this.OscillographyPage.Controls.Add(this.panelHfOcillographGrp);
			resources.ApplyResources(this.OscillographyPage, "OscillographyPage");
			this.OscillographyPage.Name = "OscillographyPage";
			this.OscillographyPage.UseVisualStyleBackColor = true;
			// 
			// panelHfOcillographGrp
			// 
			this.panelHfOcillographGrp.BackColor = System.Drawing.Color.Transparent;
			this.panelHfOcillographGrp.Controls.Add(this.panelStartOscillGrp);
			this.panelHfOcillographGrp.Controls.Add(this.panelPilotConfig);
			this.panelHfOcillographGrp.Controls.Add(this.panelHfOscillParams);
			this.panelHfOcillographGrp.Controls.Add(this.panelHfOcillograph);
			resources.ApplyResources(this.panelHfOcillographGrp, "panelHfOcillographGrp");
			this.panelHfOcillographGrp.Name = "panelHfOcillographGrp";
			// 
			// panelStartOscillGrp
			// 
			this.panelStartOscillGrp.Controls.Add(this.startSignalGroupBox);
			resources.ApplyResources(this.panelStartOscillGrp, "panelStartOscillGrp");
			this.panelStartOscillGrp.Name = "panelStartOscillGrp";
			// 
			// startSignalGroupBox
			// 
			this.startSignalGroupBox.Controls.Add(this.panelStartOscillpscope);
			resources.ApplyResources(this.startSignalGroupBox, "startSignalGroupBox");
			this.startSignalGroupBox.Name = "startSignalGroupBox";
			this.startSignalGroupBox.TabStop = false;
			// 
			// panelStartOscillpscope
			// 
			this.panelStartOscillpscope.Controls.Add(this.panelOscilloscopeSignal);
			this.panelStartOscillpscope.Controls.Add(this.panelLblStartOscill);
			resources.ApplyResources(this.panelStartOscillpscope, "panelStartOscillpscope");
			this.panelStartOscillpscope.Name = "panelStartOscillpscope";
			// 
			// panelOscilloscopeSignal
			// 
			this.panelOscilloscopeSignal.Controls.Add(this.cmbxOscilloscopeTriggerSignal);
			resources.ApplyResources(this.panelOscilloscopeSignal, "panelOscilloscopeSignal");
			this.panelOscilloscopeSignal.Name = "panelOscilloscopeSignal";
			// 
			// cmbxOscilloscopeTriggerSignal
			// 
			resources.ApplyResources(this.cmbxOscilloscopeTriggerSignal, "cmbxOscilloscopeTriggerSignal");
			this.cmbxOscilloscopeTriggerSignal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbxOscilloscopeTriggerSignal.FormattingEnabled = true;
			this.cmbxOscilloscopeTriggerSignal.Name = "cmbxOscilloscopeTriggerSignal";
			this.cmbxOscilloscopeTriggerSignal.SelectedValueChanged += new System.EventHandler(this.cmbxOscilloscopeTriggerSignal_SelectedValueChanged);
			// 
			// panelLblStartOscill
			// 
			this.panelLblStartOscill.Controls.Add(this.lblStartOscill);
			resources.ApplyResources(this.panelLblStartOscill, "panelLblStartOscill");
			this.panelLblStartOscill.Name = "panelLblStartOscill";
			// 
			// lblStartOscill
			// 
			resources.ApplyResources(this.lblStartOscill, "lblStartOscill");
			this.lblStartOscill.Name = "lblStartOscill";
			// 
			// panelPilotConfig
			// 
			this.panelPilotConfig.BackColor = System.Drawing.Color.Transparent;
			this.panelPilotConfig.Controls.Add(this.pilotGroupBox);
			resources.ApplyResources(this.panelPilotConfig, "panelPilotConfig");
			this.panelPilotConfig.Name = "panelPilotConfig";
			// 
			// pilotGroupBox
			// 
			this.pilotGroupBox.Controls.Add(this.ParamWorkFrameOsillWawesdataGridView);
			resources.ApplyResources(this.pilotGroupBox, "pilotGroupBox");
			this.pilotGroupBox.Name = "pilotGroupBox";
			this.pilotGroupBox.TabStop = false;
			// 
			// ParamWorkFrameOsillWawesdataGridView
			// 
			this.ParamWorkFrameOsillWawesdataGridView.AllowUserToAddRows = false;
			this.ParamWorkFrameOsillWawesdataGridView.AllowUserToDeleteRows = false;
			this.ParamWorkFrameOsillWawesdataGridView.AllowUserToResizeColumns = false;
			this.ParamWorkFrameOsillWawesdataGridView.AllowUserToResizeRows = false;
			this.ParamWorkFrameOsillWawesdataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ParamWorkFrameOsillWawesdataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ParamWorkFrameOsillWawesdataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
			resources.ApplyResources(this.ParamWorkFrameOsillWawesdataGridView, "ParamWorkFrameOsillWawesdataGridView");
			this.ParamWorkFrameOsillWawesdataGridView.MultiSelect = false;
			this.ParamWorkFrameOsillWawesdataGridView.Name = "ParamWorkFrameOsillWawesdataGridView";
			this.ParamWorkFrameOsillWawesdataGridView.RowHeadersVisible = false;
			this.ParamWorkFrameOsillWawesdataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ParamWorkFrameOsillWaweDtGrdVw_CellEndEdit);
			this.ParamWorkFrameOsillWawesdataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.ParamWorkFrameOsillWawesdataGridView_CellFormatting);
			this.ParamWorkFrameOsillWawesdataGridView.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.ParamWorkFrameOsillWawesdataGridView_CellParsing);
			this.ParamWorkFrameOsillWawesdataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.ParamWorkFrameOsillWawesdataGridView_CellValidating);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn2
			// 
			dataGridViewCellStyle43.Format = "N3";
			dataGridViewCellStyle43.NullValue = null;
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle43;
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// panelHfOscillParams
			// 
			this.panelHfOscillParams.BackColor = System.Drawing.Color.Transparent;
			this.panelHfOscillParams.Controls.Add(this.grpHfOscillograph);
			resources.ApplyResources(this.panelHfOscillParams, "panelHfOscillParams");
			this.panelHfOscillParams.Name = "panelHfOscillParams";
			// 
			// grpHfOscillograph
			// 
			this.grpHfOscillograph.Controls.Add(this.HightFreqOscilldataGridView);
			resources.ApplyResources(this.grpHfOscillograph, "grpHfOscillograph");
			this.grpHfOscillograph.Name = "grpHfOscillograph";
			this.grpHfOscillograph.TabStop = false;
			// 
			// HightFreqOscilldataGridView
			// 
			this.HightFreqOscilldataGridView.AllowUserToAddRows = false;
			this.HightFreqOscilldataGridView.AllowUserToDeleteRows = false;
			this.HightFreqOscilldataGridView.AllowUserToResizeColumns = false;
			this.HightFreqOscilldataGridView.AllowUserToResizeRows = false;
			this.HightFreqOscilldataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.HightFreqOscilldataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.HightFreqOscilldataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnParam,
            this.clmnValue});
			resources.ApplyResources(this.HightFreqOscilldataGridView, "HightFreqOscilldataGridView");
			this.HightFreqOscilldataGridView.MultiSelect = false;
			this.HightFreqOscilldataGridView.Name = "HightFreqOscilldataGridView";
			this.HightFreqOscilldataGridView.RowHeadersVisible = false;
			this.HightFreqOscilldataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.HightFreqOscilldataGridView_CellEndEdit);
			this.HightFreqOscilldataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.HightFreqOscilldataGridView_CellFormatting);
			this.HightFreqOscilldataGridView.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.HightFreqOscilldataGridView_CellParsing);
			this.HightFreqOscilldataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.HightFreqOscilldataGridView_CellValidating);
			// 
			// clmnParam
			// 
			this.clmnParam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.clmnParam.FillWeight = 35.85313F;
			resources.ApplyResources(this.clmnParam, "clmnParam");
			this.clmnParam.Name = "clmnParam";
			this.clmnParam.ReadOnly = true;
			this.clmnParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnValue
			// 
			dataGridViewCellStyle44.NullValue = null;
			this.clmnValue.DefaultCellStyle = dataGridViewCellStyle44;
			this.clmnValue.FillWeight = 164.1469F;
			resources.ApplyResources(this.clmnValue, "clmnValue");
			this.clmnValue.Name = "clmnValue";
			this.clmnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// panelHfOcillograph
			// 
			resources.ApplyResources(this.panelHfOcillograph, "panelHfOcillograph");
			this.panelHfOcillograph.Name = "panelHfOcillograph";
			// 
			// dataGridViewComboBoxColumn1
			// 
			this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
			this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle45.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle45.SelectionForeColor = System.Drawing.Color.Black;
			this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle45;
			this.dataGridViewTextBoxColumn3.FillWeight = 35.85313F;
			resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
			this.dataGridViewTextBoxColumn3.MaxInputLength = 3;
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn4
			// 
			dataGridViewCellStyle46.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle46.SelectionForeColor = System.Drawing.Color.Black;
			this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle46;
			this.dataGridViewTextBoxColumn4.FillWeight = 164.1469F;
			resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
			this.dataGridViewTextBoxColumn4.MaxInputLength = 2;
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn5
			// 
			dataGridViewCellStyle47.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle47.SelectionForeColor = System.Drawing.Color.Black;
			this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle47;
			this.dataGridViewTextBoxColumn5.FillWeight = 101.5228F;
			this.dataGridViewTextBoxColumn5.Frozen = true;
			resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.ReadOnly = true;
			this.dataGridViewTextBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn6
			// 
			dataGridViewCellStyle48.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle48.SelectionForeColor = System.Drawing.Color.Black;
			this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle48;
			this.dataGridViewTextBoxColumn6.FillWeight = 98.47716F;
			this.dataGridViewTextBoxColumn6.Frozen = true;
			resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			this.dataGridViewTextBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn7
			// 
			dataGridViewCellStyle49.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle49;
			resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
			this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
			this.dataGridViewTextBoxColumn7.ReadOnly = true;
			this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewCheckBoxColumn1
			// 
			this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
			this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
			// 
			// dataGridViewCheckBoxColumn2
			// 
			resources.ApplyResources(this.dataGridViewCheckBoxColumn2, "dataGridViewCheckBoxColumn2");
			this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
			// 
			// dataGridViewTextBoxColumn8
			// 
			dataGridViewCellStyle50.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle50.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle50.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle50.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle50.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle50.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle50.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle50;
			this.dataGridViewTextBoxColumn8.Frozen = true;
			resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
			this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
			this.dataGridViewTextBoxColumn8.ReadOnly = true;
			this.dataGridViewTextBoxColumn8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewComboBoxColumn2
			// 
			this.dataGridViewComboBoxColumn2.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
			this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
			this.dataGridViewComboBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// dataGridViewTextBoxColumn9
			// 
			dataGridViewCellStyle51.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle51.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle51.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle51.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle51;
			this.dataGridViewTextBoxColumn9.Frozen = true;
			resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
			this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
			this.dataGridViewTextBoxColumn9.ReadOnly = true;
			this.dataGridViewTextBoxColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewComboBoxColumn3
			// 
			this.dataGridViewComboBoxColumn3.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
			this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
			// 
			// dataGridViewTextBoxColumn10
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
			this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
			this.dataGridViewTextBoxColumn10.ReadOnly = true;
			this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn11
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn11, "dataGridViewTextBoxColumn11");
			this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
			this.dataGridViewTextBoxColumn11.ReadOnly = true;
			this.dataGridViewTextBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn12
			// 
			this.dataGridViewTextBoxColumn12.DefaultCellStyle = dataGridViewCellStyle50;
			this.dataGridViewTextBoxColumn12.Frozen = true;
			resources.ApplyResources(this.dataGridViewTextBoxColumn12, "dataGridViewTextBoxColumn12");
			this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
			this.dataGridViewTextBoxColumn12.ReadOnly = true;
			this.dataGridViewTextBoxColumn12.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn13
			// 
			dataGridViewCellStyle53.SelectionBackColor = System.Drawing.SystemColors.ButtonHighlight;
			dataGridViewCellStyle53.SelectionForeColor = System.Drawing.Color.Black;
			this.dataGridViewTextBoxColumn13.DefaultCellStyle = dataGridViewCellStyle53;
			this.dataGridViewTextBoxColumn13.Frozen = true;
			resources.ApplyResources(this.dataGridViewTextBoxColumn13, "dataGridViewTextBoxColumn13");
			this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
			this.dataGridViewTextBoxColumn13.ReadOnly = true;
			this.dataGridViewTextBoxColumn13.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn14
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn14, "dataGridViewTextBoxColumn14");
			this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
			this.dataGridViewTextBoxColumn14.ReadOnly = true;
			this.dataGridViewTextBoxColumn14.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn15
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn15, "dataGridViewTextBoxColumn15");
			this.dataGridViewTextBoxColumn15.Name = "dataGridViewTextBoxColumn15";
			this.dataGridViewTextBoxColumn15.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn16
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn16, "dataGridViewTextBoxColumn16");
			this.dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
			this.dataGridViewTextBoxColumn16.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn17
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn17, "dataGridViewTextBoxColumn17");
			this.dataGridViewTextBoxColumn17.Name = "dataGridViewTextBoxColumn17";
			this.dataGridViewTextBoxColumn17.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn18
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn18, "dataGridViewTextBoxColumn18");
			this.dataGridViewTextBoxColumn18.Name = "dataGridViewTextBoxColumn18";
			// 
			// dataGridViewTextBoxColumn19
			// 
			this.dataGridViewTextBoxColumn19.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.dataGridViewTextBoxColumn19, "dataGridViewTextBoxColumn19");
			this.dataGridViewTextBoxColumn19.Name = "dataGridViewTextBoxColumn19";
			this.dataGridViewTextBoxColumn19.ReadOnly = true;
			this.dataGridViewTextBoxColumn19.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn19.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn20
			// 
			dataGridViewCellStyle54.Format = "N3";
			dataGridViewCellStyle54.NullValue = null;
			this.dataGridViewTextBoxColumn20.DefaultCellStyle = dataGridViewCellStyle54;
			resources.ApplyResources(this.dataGridViewTextBoxColumn20, "dataGridViewTextBoxColumn20");
			this.dataGridViewTextBoxColumn20.Name = "dataGridViewTextBoxColumn20";
			this.dataGridViewTextBoxColumn20.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn20.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn21
			// 
			this.dataGridViewTextBoxColumn21.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn21.FillWeight = 35.85313F;
			resources.ApplyResources(this.dataGridViewTextBoxColumn21, "dataGridViewTextBoxColumn21");
			this.dataGridViewTextBoxColumn21.Name = "dataGridViewTextBoxColumn21";
			this.dataGridViewTextBoxColumn21.ReadOnly = true;
			this.dataGridViewTextBoxColumn21.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn22
			// 
			dataGridViewCellStyle55.NullValue = null;
			this.dataGridViewTextBoxColumn22.DefaultCellStyle = dataGridViewCellStyle55;
			this.dataGridViewTextBoxColumn22.FillWeight = 164.1469F;
			resources.ApplyResources(this.dataGridViewTextBoxColumn22, "dataGridViewTextBoxColumn22");
			this.dataGridViewTextBoxColumn22.Name = "dataGridViewTextBoxColumn22";
			this.dataGridViewTextBoxColumn22.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// WaveFaultLocation
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.Controls.Add(this.tabControlHfOscillohraph);
			this.Name = "WaveFaultLocation";
			this.splitParameterLines.Panel1.ResumeLayout(false);
			this.splitParameterLines.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitParameterLines)).EndInit();
			this.splitParameterLines.ResumeLayout(false);
			this.panelLinesListBox.ResumeLayout(false);
			this.panelLinesListBox.PerformLayout();
			this.toolStripLinesAction.ResumeLayout(false);
			this.toolStripLinesAction.PerformLayout();
			this.panelControlLine.ResumeLayout(false);
			this.panelLineInformation.ResumeLayout(false);
			this.panelLineParam.ResumeLayout(false);
			this.grpNetWorkParameters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dtGrdVwInterfaceSetting)).EndInit();
			this.grpTwflDiscreteInputs.ResumeLayout(false);
			this.panelTwflDiscreteInputs.ResumeLayout(false);
			this.panelSignalRPV.ResumeLayout(false);
			this.panelStartVFL.ResumeLayout(false);
			this.grpTwflInputs.ResumeLayout(false);
			this.panelTwflInputs.ResumeLayout(false);
			this.panelZeroSequenceCurrent.ResumeLayout(false);
			this.panelThreePhaseParallelCurrent.ResumeLayout(false);
			this.panelThreePhaseVoltage.ResumeLayout(false);
			this.panelThreePhaseCurrent.ResumeLayout(false);
			this.grpCreateConfig.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dtGrdVwFileConfigLine)).EndInit();
			this.panelCreateConfig.ResumeLayout(false);
			this.grpInputFunction.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.InputFuncdataGridView)).EndInit();
			this.panelLineName.ResumeLayout(false);
			this.panelTextLineName.ResumeLayout(false);
			this.panelTextLineName.PerformLayout();
			this.panelLblLineName.ResumeLayout(false);
			this.tabControlHfOscillohraph.ResumeLayout(false);
			this.LineParam.ResumeLayout(false);
			this.panelParameterLine.ResumeLayout(false);
			this.NetWorkPage.ResumeLayout(false);
			this.gbSerialPorts.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridSerialPorts)).EndInit();
			this.gbGSM.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewGSM)).EndInit();
			this.gbNetWorkInterfaces.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewAdditionalEthernetPorts)).EndInit();
			this.SyncTimePage.ResumeLayout(false);
			this.groupBoxHardwareSync.ResumeLayout(false);
			this.groupBoxHardwareSync.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncCalibratingValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncTimeDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSyncPeriodDeviation)).EndInit();
			this.gbProgrammTimeSync.ResumeLayout(false);
			this.gbProgrammTimeSync.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDnSoftwareSyncCorrection)).EndInit();
			this.OscillographyPage.ResumeLayout(false);
			this.panelHfOcillographGrp.ResumeLayout(false);
			this.panelStartOscillGrp.ResumeLayout(false);
			this.startSignalGroupBox.ResumeLayout(false);
			this.panelStartOscillpscope.ResumeLayout(false);
			this.panelOscilloscopeSignal.ResumeLayout(false);
			this.panelLblStartOscill.ResumeLayout(false);
			this.panelPilotConfig.ResumeLayout(false);
			this.pilotGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ParamWorkFrameOsillWawesdataGridView)).EndInit();
			this.panelHfOscillParams.ResumeLayout(false);
			this.grpHfOscillograph.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.HightFreqOscilldataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
