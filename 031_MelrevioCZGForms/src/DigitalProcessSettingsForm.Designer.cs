namespace Melrevio.CZGForms
{
    partial class DigitalProcessSettingsForm
    {
        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Это метод поддержки для конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalProcessSettingsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.tpTypeProtects = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbLineDelay = new System.Windows.Forms.Label();
            this.cbTypeManipulation = new System.Windows.Forms.ComboBox();
            this.lbTypeManipulation = new System.Windows.Forms.Label();
            this.nbLineDelay = new System.Windows.Forms.NumericUpDown();
            this.lbTypeProtect = new System.Windows.Forms.Label();
            this.cbTypeProtects = new System.Windows.Forms.ComboBox();
            this.tpAlarmSettings = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.gbHfProtectAlarmParam = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbHfProtectSecureSignStockWarningLevel = new System.Windows.Forms.Label();
            this.udHfProtectSecureSignStockWarningLevel = new System.Windows.Forms.NumericUpDown();
            this.lbHfProtectTimeManipulation = new System.Windows.Forms.Label();
            this.ubHfProtectTimeManipulation = new System.Windows.Forms.NumericUpDown();
            this.cbHfProtectSignalWarning = new System.Windows.Forms.CheckBox();
            this.lbHfProtectSignalWarning = new System.Windows.Forms.Label();
            this.gbTransmitterAlarmParam = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.lbTransmFaultSecureSignalLevel = new System.Windows.Forms.Label();
            this.lbTransmAlarmSecureSignLevel = new System.Windows.Forms.Label();
            this.udTransmAlarmSecureSignLevel = new System.Windows.Forms.NumericUpDown();
            this.udTransmFaultSecureSignalLevel = new System.Windows.Forms.NumericUpDown();
            this.gbReceiverAlarmParam = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.udReceiverBlockSignalNoiseLevel = new System.Windows.Forms.NumericUpDown();
            this.udReceiverWarningSignalNoiseLevel = new System.Windows.Forms.NumericUpDown();
            this.lbReceiverWarningSignalNoiseLevel = new System.Windows.Forms.Label();
            this.lbReceiverBlockSignalNoiseLevel = new System.Windows.Forms.Label();
            this.cbReceiverBlocked = new System.Windows.Forms.CheckBox();
            this.lbSignalNoiseBlockingTime = new System.Windows.Forms.Label();
            this.lbReceiverBlocked = new System.Windows.Forms.Label();
            this.lbReceiverUnBlock = new System.Windows.Forms.Label();
            this.udSignalNoiseBlockingTime = new System.Windows.Forms.NumericUpDown();
            this.cbReceiverUnBlock = new System.Windows.Forms.ComboBox();
            this.lbReceiverSecureSignStockWarningLevel = new System.Windows.Forms.Label();
            this.udReceiverSecureSignStockWarningLevel = new System.Windows.Forms.NumericUpDown();
            this.tpTransmitter = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnTransmResetDefault = new System.Windows.Forms.Button();
            this.pnTransmParallel = new System.Windows.Forms.Panel();
            this.udTransmDurationCommand = new System.Windows.Forms.NumericUpDown();
            this.lbTransmDurationCommand = new System.Windows.Forms.Label();
            this.cbTransmCommandMode = new System.Windows.Forms.ComboBox();
            this.lbTransmCommandMode = new System.Windows.Forms.Label();
            this.cbTransmCommandCount = new System.Windows.Forms.ComboBox();
            this.lbTransmCommandCount = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbTransmOn = new System.Windows.Forms.CheckBox();
            this.cbTypePriority = new System.Windows.Forms.ComboBox();
            this.lbTypePriority = new System.Windows.Forms.Label();
            this.udTransmDelayTrackingCommand = new System.Windows.Forms.NumericUpDown();
            this.lbTrackCmdDuration = new System.Windows.Forms.Label();
            this.DigitalReceiver = new System.Windows.Forms.CheckBox();
            this.cbTrackingCmdWithoutLimit = new System.Windows.Forms.CheckBox();
            this.btnTransmSetDelayForCommands = new System.Windows.Forms.Button();
            this.udTransmDelayAllCommands = new System.Windows.Forms.NumericUpDown();
            this.lbTransmDelayCommand = new System.Windows.Forms.Label();
            this.dtGrdViewTransmSignals = new System.Windows.Forms.DataGridView();
            this.clmnTCmdNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTCmdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTInputLink = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTBtnInputLink = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmnTInputName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTInOut = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnTGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnTPriorityInGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnTDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTTrackingCmd = new Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn();
            this.clmnTDigitalRecieve = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.tpReceiver = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.btnRecResetDefault = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.cbRecCommandCount = new System.Windows.Forms.ComboBox();
            this.lbRecCommandCount = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.cbRecOn = new System.Windows.Forms.CheckBox();
            this.DigitalTransmitter = new System.Windows.Forms.CheckBox();
            this.btnRecSetDelayForCommands = new System.Windows.Forms.Button();
            this.udRecDelayAllCommands = new System.Windows.Forms.NumericUpDown();
            this.lbRecDelayAllCommand = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dtGrdViewReciverSignals = new System.Windows.Forms.DataGridView();
            this.clmnRCmdNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRCmdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRInOut = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnRSrabDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRDigitalTransmission = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnCommandsReassignment = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tpCommonParameters = new System.Windows.Forms.TabPage();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.gbAutoMode = new System.Windows.Forms.GroupBox();
            this.pnAutoThresHold = new System.Windows.Forms.Panel();
            this.lbAutoThresHold = new System.Windows.Forms.Label();
            this.nbAutoThresHold = new System.Windows.Forms.NumericUpDown();
            this.pnAutoPeriod = new System.Windows.Forms.Panel();
            this.lbAutoPeriod = new System.Windows.Forms.Label();
            this.cbAutoPeriod = new System.Windows.Forms.ComboBox();
            this.pnAutoMode = new System.Windows.Forms.Panel();
            this.lbAutoMode = new System.Windows.Forms.Label();
            this.cbAutoMode = new System.Windows.Forms.ComboBox();
            this.gbParams = new System.Windows.Forms.GroupBox();
            this.pnTransfTelem = new System.Windows.Forms.Panel();
            this.lbTransfTelem = new System.Windows.Forms.Label();
            this.cbTransfTelem = new System.Windows.Forms.CheckBox();
            this.pnReceiverTelem = new System.Windows.Forms.Panel();
            this.lbReceiverTelem = new System.Windows.Forms.Label();
            this.cbReceiverTelem = new System.Windows.Forms.CheckBox();
            this.pnDeviceNum = new System.Windows.Forms.Panel();
            this.lbDeviceNum = new System.Windows.Forms.Label();
            this.cbDeviceNum = new System.Windows.Forms.ComboBox();
            this.pnLineType = new System.Windows.Forms.Panel();
            this.lbLineType = new System.Windows.Forms.Label();
            this.cbLineType = new System.Windows.Forms.ComboBox();
            this.pnTransferMethod = new System.Windows.Forms.Panel();
            this.lbTransferMethod = new System.Windows.Forms.Label();
            this.cbTransferMethod = new System.Windows.Forms.ComboBox();
            this.pnCentralFreq = new System.Windows.Forms.Panel();
            this.lbCentralFreq = new System.Windows.Forms.Label();
            this.nbCentralFreq = new System.Windows.Forms.NumericUpDown();
            this.pnTransfCentralFreq = new System.Windows.Forms.Panel();
            this.lbTransfCentralFreq = new System.Windows.Forms.Label();
            this.nbTransfCentralFreq = new System.Windows.Forms.NumericUpDown();
            this.pnRecCentralFreq = new System.Windows.Forms.Panel();
            this.lbRecCentralFreq = new System.Windows.Forms.Label();
            this.nbRecCentralFreq = new System.Windows.Forms.NumericUpDown();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpSettings = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnTwoRemoteStartSignal = new System.Windows.Forms.Panel();
            this.lbTwoRemoteManStartSignalAttach = new System.Windows.Forms.Label();
            this.lbbTwoRemoteResetSignalAttach = new System.Windows.Forms.Label();
            this.lbTwoRemoteStartSignalAttach = new System.Windows.Forms.Label();
            this.btnTwoRemoteManStartSignalAttach = new System.Windows.Forms.Button();
            this.tbTwoRemoteManStartSignalAttach = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.btnTwoRemoteResetSignalAttach = new System.Windows.Forms.Button();
            this.tbTwoRemoteResetSignalAttach = new System.Windows.Forms.TextBox();
            this.btnTwoRemoteStartSignalAttach = new System.Windows.Forms.Button();
            this.tbTwoRemoteStartSignalAttach = new System.Windows.Forms.TextBox();
            this.pnRemoteStartSignal = new System.Windows.Forms.Panel();
            this.btnRemoteManStartSignalAttach = new System.Windows.Forms.Button();
            this.tbRemoteManStartSignalAttach = new System.Windows.Forms.TextBox();
            this.lbRemoteManStartSignalAttach = new System.Windows.Forms.Label();
            this.btnRemoteResetSignalAttach = new System.Windows.Forms.Button();
            this.tbRemoteResetSignalAttach = new System.Windows.Forms.TextBox();
            this.lbRemoteResetSignalAttach = new System.Windows.Forms.Label();
            this.btnRemoteStartSignalAttach = new System.Windows.Forms.Button();
            this.tbRemoteStartSignalAttach = new System.Windows.Forms.TextBox();
            this.lbRemoteStartSignalAttach = new System.Windows.Forms.Label();
            this.pnResetSignal = new System.Windows.Forms.Panel();
            this.btnResetSignalAttach = new System.Windows.Forms.Button();
            this.tbResetSignalAttach = new System.Windows.Forms.TextBox();
            this.lbResetSignalAttach = new System.Windows.Forms.Label();
            this.pnStartSignal = new System.Windows.Forms.Panel();
            this.btnManPnSignalAttach = new System.Windows.Forms.Button();
            this.tbManPnSignalAttach = new System.Windows.Forms.TextBox();
            this.lbManPnSignalAttach = new System.Windows.Forms.Label();
            this.btnStartAkSignalAttach = new System.Windows.Forms.Button();
            this.tbStartAkSignalAttach = new System.Windows.Forms.TextBox();
            this.lbStartAkSignalAttach = new System.Windows.Forms.Label();
            this.btnPnSignalAttach = new System.Windows.Forms.Button();
            this.tbPnSignalAttach = new System.Windows.Forms.TextBox();
            this.lbPnSignalAttach = new System.Windows.Forms.Label();
            this.btnStartSignalAttach = new System.Windows.Forms.Button();
            this.tbStartSignalAttach = new System.Windows.Forms.TextBox();
            this.lbStartSignalAttach = new System.Windows.Forms.Label();
            this.gbPowerOutput = new System.Windows.Forms.GroupBox();
            this.pnPowerOutputBuild = new System.Windows.Forms.Panel();
            this.lbPowerOutputBuild = new System.Windows.Forms.Label();
            this.cbPowerOutputBuild = new System.Windows.Forms.ComboBox();
            this.gbSensor = new System.Windows.Forms.GroupBox();
            this.pnTwoAdditionalRough = new System.Windows.Forms.Panel();
            this.udTwoAdditionalRough = new System.Windows.Forms.NumericUpDown();
            this.lbTwoAdditionalRough = new System.Windows.Forms.Label();
            this.pnTwoSmoothRough = new System.Windows.Forms.Panel();
            this.udTwoSmoothRough = new System.Windows.Forms.NumericUpDown();
            this.lbTwoSmoothRough = new System.Windows.Forms.Label();
            this.pnFirstAdditionalRough = new System.Windows.Forms.Panel();
            this.udFirstAdditionalRough = new System.Windows.Forms.NumericUpDown();
            this.lbFirstAdditionalRough = new System.Windows.Forms.Label();
            this.pnSmoothRough = new System.Windows.Forms.Panel();
            this.lbFirstSmoothRough = new System.Windows.Forms.Label();
            this.lbSmoothRough = new System.Windows.Forms.Label();
            this.udSmoothRough = new System.Windows.Forms.NumericUpDown();
            this.pnStepRough = new System.Windows.Forms.Panel();
            this.lbStepRough = new System.Windows.Forms.Label();
            this.cbStepRough = new System.Windows.Forms.ComboBox();
            this.tpCompat = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.pnAttenuatorPulse = new System.Windows.Forms.Panel();
            this.nbPulseAttenuator = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.pnStartDuration = new System.Windows.Forms.Panel();
            this.nbStartDuration = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.pnTypeAk = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.cbTypeAc = new System.Windows.Forms.ComboBox();
            this.pnExchangeProtocol = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.cbExchangeProtocol = new System.Windows.Forms.ComboBox();
            this.pnLineAk = new System.Windows.Forms.Panel();
            this.cbLineAc = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.pnRemoteDevice = new System.Windows.Forms.Panel();
            this.cbRemoteDevice = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpTypeProtects.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLineDelay)).BeginInit();
            this.tpAlarmSettings.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.gbHfProtectAlarmParam.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udHfProtectSecureSignStockWarningLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ubHfProtectTimeManipulation)).BeginInit();
            this.gbTransmitterAlarmParam.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmAlarmSecureSignLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmFaultSecureSignalLevel)).BeginInit();
            this.gbReceiverAlarmParam.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverBlockSignalNoiseLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverWarningSignalNoiseLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSignalNoiseBlockingTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverSecureSignStockWarningLevel)).BeginInit();
            this.tpTransmitter.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnTransmParallel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDurationCommand)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDelayTrackingCommand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDelayAllCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewTransmSignals)).BeginInit();
            this.tpReceiver.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udRecDelayAllCommands)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewReciverSignals)).BeginInit();
            this.tpCommonParameters.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.gbAutoMode.SuspendLayout();
            this.pnAutoThresHold.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbAutoThresHold)).BeginInit();
            this.pnAutoPeriod.SuspendLayout();
            this.pnAutoMode.SuspendLayout();
            this.gbParams.SuspendLayout();
            this.pnTransfTelem.SuspendLayout();
            this.pnReceiverTelem.SuspendLayout();
            this.pnDeviceNum.SuspendLayout();
            this.pnLineType.SuspendLayout();
            this.pnTransferMethod.SuspendLayout();
            this.pnCentralFreq.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbCentralFreq)).BeginInit();
            this.pnTransfCentralFreq.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransfCentralFreq)).BeginInit();
            this.pnRecCentralFreq.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecCentralFreq)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tpSettings.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnTwoRemoteStartSignal.SuspendLayout();
            this.pnRemoteStartSignal.SuspendLayout();
            this.pnResetSignal.SuspendLayout();
            this.pnStartSignal.SuspendLayout();
            this.gbPowerOutput.SuspendLayout();
            this.pnPowerOutputBuild.SuspendLayout();
            this.gbSensor.SuspendLayout();
            this.pnTwoAdditionalRough.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTwoAdditionalRough)).BeginInit();
            this.pnTwoSmoothRough.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTwoSmoothRough)).BeginInit();
            this.pnFirstAdditionalRough.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udFirstAdditionalRough)).BeginInit();
            this.pnSmoothRough.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udSmoothRough)).BeginInit();
            this.pnStepRough.SuspendLayout();
            this.tpCompat.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.pnAttenuatorPulse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbPulseAttenuator)).BeginInit();
            this.pnStartDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbStartDuration)).BeginInit();
            this.pnTypeAk.SuspendLayout();
            this.pnExchangeProtocol.SuspendLayout();
            this.pnLineAk.SuspendLayout();
            this.pnRemoteDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpTypeProtects
            // 
            resources.ApplyResources(this.tpTypeProtects, "tpTypeProtects");
            this.tpTypeProtects.Controls.Add(this.groupBox1);
            this.tpTypeProtects.Name = "tpTypeProtects";
            this.tpTypeProtects.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.lbLineDelay);
            this.panel2.Controls.Add(this.cbTypeManipulation);
            this.panel2.Controls.Add(this.lbTypeManipulation);
            this.panel2.Controls.Add(this.nbLineDelay);
            this.panel2.Controls.Add(this.lbTypeProtect);
            this.panel2.Controls.Add(this.cbTypeProtects);
            this.panel2.Name = "panel2";
            // 
            // lbLineDelay
            // 
            resources.ApplyResources(this.lbLineDelay, "lbLineDelay");
            this.lbLineDelay.Name = "lbLineDelay";
            // 
            // cbTypeManipulation
            // 
            this.cbTypeManipulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypeManipulation.FormattingEnabled = true;
            resources.ApplyResources(this.cbTypeManipulation, "cbTypeManipulation");
            this.cbTypeManipulation.Name = "cbTypeManipulation";
            // 
            // lbTypeManipulation
            // 
            resources.ApplyResources(this.lbTypeManipulation, "lbTypeManipulation");
            this.lbTypeManipulation.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbTypeManipulation.Name = "lbTypeManipulation";
            // 
            // nbLineDelay
            // 
            this.nbLineDelay.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            resources.ApplyResources(this.nbLineDelay, "nbLineDelay");
            this.nbLineDelay.Maximum = new decimal(new int[] {
            18,
            0,
            0,
            0});
            this.nbLineDelay.Name = "nbLineDelay";
            this.nbLineDelay.Value = new decimal(new int[] {
            18,
            0,
            0,
            0});
            // 
            // lbTypeProtect
            // 
            resources.ApplyResources(this.lbTypeProtect, "lbTypeProtect");
            this.lbTypeProtect.Name = "lbTypeProtect";
            // 
            // cbTypeProtects
            // 
            this.cbTypeProtects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypeProtects.FormattingEnabled = true;
            resources.ApplyResources(this.cbTypeProtects, "cbTypeProtects");
            this.cbTypeProtects.Name = "cbTypeProtects";
            // 
            // tpAlarmSettings
            // 
            resources.ApplyResources(this.tpAlarmSettings, "tpAlarmSettings");
            this.tpAlarmSettings.Controls.Add(this.tableLayoutPanel6);
            this.tpAlarmSettings.Name = "tpAlarmSettings";
            this.tpAlarmSettings.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.gbHfProtectAlarmParam, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.gbTransmitterAlarmParam, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.gbReceiverAlarmParam, 0, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // gbHfProtectAlarmParam
            // 
            this.gbHfProtectAlarmParam.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.gbHfProtectAlarmParam, "gbHfProtectAlarmParam");
            this.gbHfProtectAlarmParam.Name = "gbHfProtectAlarmParam";
            this.gbHfProtectAlarmParam.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbHfProtectSecureSignStockWarningLevel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.udHfProtectSecureSignStockWarningLevel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbHfProtectTimeManipulation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ubHfProtectTimeManipulation, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbHfProtectSignalWarning, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbHfProtectSignalWarning, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lbHfProtectSecureSignStockWarningLevel
            // 
            resources.ApplyResources(this.lbHfProtectSecureSignStockWarningLevel, "lbHfProtectSecureSignStockWarningLevel");
            this.lbHfProtectSecureSignStockWarningLevel.Name = "lbHfProtectSecureSignStockWarningLevel";
            // 
            // udHfProtectSecureSignStockWarningLevel
            // 
            resources.ApplyResources(this.udHfProtectSecureSignStockWarningLevel, "udHfProtectSecureSignStockWarningLevel");
            this.udHfProtectSecureSignStockWarningLevel.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.udHfProtectSecureSignStockWarningLevel.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.udHfProtectSecureSignStockWarningLevel.Name = "udHfProtectSecureSignStockWarningLevel";
            this.udHfProtectSecureSignStockWarningLevel.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udHfProtectSecureSignStockWarningLevel.ValueChanged += new System.EventHandler(this.udHfProtectSecureSignStockWarningLevel_ValueChanged);
            // 
            // lbHfProtectTimeManipulation
            // 
            resources.ApplyResources(this.lbHfProtectTimeManipulation, "lbHfProtectTimeManipulation");
            this.lbHfProtectTimeManipulation.Name = "lbHfProtectTimeManipulation";
            // 
            // ubHfProtectTimeManipulation
            // 
            resources.ApplyResources(this.ubHfProtectTimeManipulation, "ubHfProtectTimeManipulation");
            this.ubHfProtectTimeManipulation.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.ubHfProtectTimeManipulation.Name = "ubHfProtectTimeManipulation";
            this.ubHfProtectTimeManipulation.ValueChanged += new System.EventHandler(this.ubHfProtectTimeManipulation_ValueChanged);
            // 
            // cbHfProtectSignalWarning
            // 
            resources.ApplyResources(this.cbHfProtectSignalWarning, "cbHfProtectSignalWarning");
            this.cbHfProtectSignalWarning.Name = "cbHfProtectSignalWarning";
            this.cbHfProtectSignalWarning.UseVisualStyleBackColor = true;
            this.cbHfProtectSignalWarning.CheckedChanged += new System.EventHandler(this.cbHfProtectSignalWarning_CheckedChanged);
            // 
            // lbHfProtectSignalWarning
            // 
            resources.ApplyResources(this.lbHfProtectSignalWarning, "lbHfProtectSignalWarning");
            this.lbHfProtectSignalWarning.Name = "lbHfProtectSignalWarning";
            // 
            // gbTransmitterAlarmParam
            // 
            this.gbTransmitterAlarmParam.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.gbTransmitterAlarmParam, "gbTransmitterAlarmParam");
            this.gbTransmitterAlarmParam.Name = "gbTransmitterAlarmParam";
            this.gbTransmitterAlarmParam.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.lbTransmFaultSecureSignalLevel, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.lbTransmAlarmSecureSignLevel, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.udTransmAlarmSecureSignLevel, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.udTransmFaultSecureSignalLevel, 1, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // lbTransmFaultSecureSignalLevel
            // 
            resources.ApplyResources(this.lbTransmFaultSecureSignalLevel, "lbTransmFaultSecureSignalLevel");
            this.lbTransmFaultSecureSignalLevel.Name = "lbTransmFaultSecureSignalLevel";
            // 
            // lbTransmAlarmSecureSignLevel
            // 
            resources.ApplyResources(this.lbTransmAlarmSecureSignLevel, "lbTransmAlarmSecureSignLevel");
            this.lbTransmAlarmSecureSignLevel.Name = "lbTransmAlarmSecureSignLevel";
            // 
            // udTransmAlarmSecureSignLevel
            // 
            resources.ApplyResources(this.udTransmAlarmSecureSignLevel, "udTransmAlarmSecureSignLevel");
            this.udTransmAlarmSecureSignLevel.DecimalPlaces = 1;
            this.udTransmAlarmSecureSignLevel.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.udTransmAlarmSecureSignLevel.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.udTransmAlarmSecureSignLevel.Name = "udTransmAlarmSecureSignLevel";
            this.udTransmAlarmSecureSignLevel.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.udTransmAlarmSecureSignLevel.ValueChanged += new System.EventHandler(this.udTransmAlarmSecureSignLevel_ValueChanged);
            // 
            // udTransmFaultSecureSignalLevel
            // 
            resources.ApplyResources(this.udTransmFaultSecureSignalLevel, "udTransmFaultSecureSignalLevel");
            this.udTransmFaultSecureSignalLevel.DecimalPlaces = 1;
            this.udTransmFaultSecureSignalLevel.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.udTransmFaultSecureSignalLevel.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.udTransmFaultSecureSignalLevel.Name = "udTransmFaultSecureSignalLevel";
            this.udTransmFaultSecureSignalLevel.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.udTransmFaultSecureSignalLevel.ValueChanged += new System.EventHandler(this.udFaultSecureSignalLevel_ValueChanged);
            // 
            // gbReceiverAlarmParam
            // 
            this.gbReceiverAlarmParam.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.gbReceiverAlarmParam, "gbReceiverAlarmParam");
            this.gbReceiverAlarmParam.Name = "gbReceiverAlarmParam";
            this.gbReceiverAlarmParam.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.udReceiverBlockSignalNoiseLevel, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.udReceiverWarningSignalNoiseLevel, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.lbReceiverWarningSignalNoiseLevel, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lbReceiverBlockSignalNoiseLevel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.cbReceiverBlocked, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.lbSignalNoiseBlockingTime, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.lbReceiverBlocked, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.lbReceiverUnBlock, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.udSignalNoiseBlockingTime, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.cbReceiverUnBlock, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.lbReceiverSecureSignStockWarningLevel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.udReceiverSecureSignStockWarningLevel, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // udReceiverBlockSignalNoiseLevel
            // 
            resources.ApplyResources(this.udReceiverBlockSignalNoiseLevel, "udReceiverBlockSignalNoiseLevel");
            this.udReceiverBlockSignalNoiseLevel.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.udReceiverBlockSignalNoiseLevel.Name = "udReceiverBlockSignalNoiseLevel";
            this.udReceiverBlockSignalNoiseLevel.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.udReceiverBlockSignalNoiseLevel.ValueChanged += new System.EventHandler(this.udReceiverBlockSignalNoiseLevel_ValueChanged);
            // 
            // udReceiverWarningSignalNoiseLevel
            // 
            resources.ApplyResources(this.udReceiverWarningSignalNoiseLevel, "udReceiverWarningSignalNoiseLevel");
            this.udReceiverWarningSignalNoiseLevel.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.udReceiverWarningSignalNoiseLevel.Name = "udReceiverWarningSignalNoiseLevel";
            this.udReceiverWarningSignalNoiseLevel.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udReceiverWarningSignalNoiseLevel.ValueChanged += new System.EventHandler(this.udReceiverWarningSignalNoiseLevel_ValueChanged);
            // 
            // lbReceiverWarningSignalNoiseLevel
            // 
            resources.ApplyResources(this.lbReceiverWarningSignalNoiseLevel, "lbReceiverWarningSignalNoiseLevel");
            this.lbReceiverWarningSignalNoiseLevel.Name = "lbReceiverWarningSignalNoiseLevel";
            // 
            // lbReceiverBlockSignalNoiseLevel
            // 
            resources.ApplyResources(this.lbReceiverBlockSignalNoiseLevel, "lbReceiverBlockSignalNoiseLevel");
            this.lbReceiverBlockSignalNoiseLevel.Name = "lbReceiverBlockSignalNoiseLevel";
            // 
            // cbReceiverBlocked
            // 
            resources.ApplyResources(this.cbReceiverBlocked, "cbReceiverBlocked");
            this.cbReceiverBlocked.Name = "cbReceiverBlocked";
            this.cbReceiverBlocked.UseVisualStyleBackColor = true;
            this.cbReceiverBlocked.CheckedChanged += new System.EventHandler(this.cbReceiverBlocked_CheckedChanged);
            // 
            // lbSignalNoiseBlockingTime
            // 
            resources.ApplyResources(this.lbSignalNoiseBlockingTime, "lbSignalNoiseBlockingTime");
            this.lbSignalNoiseBlockingTime.Name = "lbSignalNoiseBlockingTime";
            // 
            // lbReceiverBlocked
            // 
            resources.ApplyResources(this.lbReceiverBlocked, "lbReceiverBlocked");
            this.lbReceiverBlocked.Name = "lbReceiverBlocked";
            // 
            // lbReceiverUnBlock
            // 
            resources.ApplyResources(this.lbReceiverUnBlock, "lbReceiverUnBlock");
            this.lbReceiverUnBlock.Name = "lbReceiverUnBlock";
            // 
            // udSignalNoiseBlockingTime
            // 
            resources.ApplyResources(this.udSignalNoiseBlockingTime, "udSignalNoiseBlockingTime");
            this.udSignalNoiseBlockingTime.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.udSignalNoiseBlockingTime.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.udSignalNoiseBlockingTime.Name = "udSignalNoiseBlockingTime";
            this.udSignalNoiseBlockingTime.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.udSignalNoiseBlockingTime.ValueChanged += new System.EventHandler(this.udSignalNoiseBlockingTime_ValueChanged);
            // 
            // cbReceiverUnBlock
            // 
            resources.ApplyResources(this.cbReceiverUnBlock, "cbReceiverUnBlock");
            this.cbReceiverUnBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReceiverUnBlock.FormattingEnabled = true;
            this.cbReceiverUnBlock.Name = "cbReceiverUnBlock";
            // 
            // lbReceiverSecureSignStockWarningLevel
            // 
            resources.ApplyResources(this.lbReceiverSecureSignStockWarningLevel, "lbReceiverSecureSignStockWarningLevel");
            this.lbReceiverSecureSignStockWarningLevel.Name = "lbReceiverSecureSignStockWarningLevel";
            // 
            // udReceiverSecureSignStockWarningLevel
            // 
            resources.ApplyResources(this.udReceiverSecureSignStockWarningLevel, "udReceiverSecureSignStockWarningLevel");
            this.udReceiverSecureSignStockWarningLevel.Maximum = new decimal(new int[] {
            22,
            0,
            0,
            0});
            this.udReceiverSecureSignStockWarningLevel.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.udReceiverSecureSignStockWarningLevel.Name = "udReceiverSecureSignStockWarningLevel";
            this.udReceiverSecureSignStockWarningLevel.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.udReceiverSecureSignStockWarningLevel.ValueChanged += new System.EventHandler(this.udReceiverSecureSignStockWarningLevel_ValueChanged);
            // 
            // tpTransmitter
            // 
            resources.ApplyResources(this.tpTransmitter, "tpTransmitter");
            this.tpTransmitter.Controls.Add(this.groupBox4);
            this.tpTransmitter.Name = "tpTransmitter";
            this.tpTransmitter.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panel5);
            this.groupBox4.Controls.Add(this.dtGrdViewTransmSignals);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.panel4);
            this.panel5.Controls.Add(this.pnTransmParallel);
            this.panel5.Controls.Add(this.panel3);
            this.panel5.Name = "panel5";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnTransmResetDefault);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // btnTransmResetDefault
            // 
            resources.ApplyResources(this.btnTransmResetDefault, "btnTransmResetDefault");
            this.btnTransmResetDefault.Name = "btnTransmResetDefault";
            this.btnTransmResetDefault.UseVisualStyleBackColor = true;
            // 
            // pnTransmParallel
            // 
            this.pnTransmParallel.Controls.Add(this.udTransmDurationCommand);
            this.pnTransmParallel.Controls.Add(this.lbTransmDurationCommand);
            this.pnTransmParallel.Controls.Add(this.cbTransmCommandMode);
            this.pnTransmParallel.Controls.Add(this.lbTransmCommandMode);
            this.pnTransmParallel.Controls.Add(this.cbTransmCommandCount);
            this.pnTransmParallel.Controls.Add(this.lbTransmCommandCount);
            resources.ApplyResources(this.pnTransmParallel, "pnTransmParallel");
            this.pnTransmParallel.Name = "pnTransmParallel";
            // 
            // udTransmDurationCommand
            // 
            resources.ApplyResources(this.udTransmDurationCommand, "udTransmDurationCommand");
            this.udTransmDurationCommand.Minimum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.udTransmDurationCommand.Name = "udTransmDurationCommand";
            this.udTransmDurationCommand.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // lbTransmDurationCommand
            // 
            resources.ApplyResources(this.lbTransmDurationCommand, "lbTransmDurationCommand");
            this.lbTransmDurationCommand.Name = "lbTransmDurationCommand";
            // 
            // cbTransmCommandMode
            // 
            this.cbTransmCommandMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTransmCommandMode.FormattingEnabled = true;
            resources.ApplyResources(this.cbTransmCommandMode, "cbTransmCommandMode");
            this.cbTransmCommandMode.Name = "cbTransmCommandMode";
            // 
            // lbTransmCommandMode
            // 
            resources.ApplyResources(this.lbTransmCommandMode, "lbTransmCommandMode");
            this.lbTransmCommandMode.Name = "lbTransmCommandMode";
            // 
            // cbTransmCommandCount
            // 
            this.cbTransmCommandCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTransmCommandCount.FormattingEnabled = true;
            resources.ApplyResources(this.cbTransmCommandCount, "cbTransmCommandCount");
            this.cbTransmCommandCount.Name = "cbTransmCommandCount";
            // 
            // lbTransmCommandCount
            // 
            resources.ApplyResources(this.lbTransmCommandCount, "lbTransmCommandCount");
            this.lbTransmCommandCount.Name = "lbTransmCommandCount";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cbTransmOn);
            this.panel3.Controls.Add(this.cbTypePriority);
            this.panel3.Controls.Add(this.lbTypePriority);
            this.panel3.Controls.Add(this.udTransmDelayTrackingCommand);
            this.panel3.Controls.Add(this.lbTrackCmdDuration);
            this.panel3.Controls.Add(this.DigitalReceiver);
            this.panel3.Controls.Add(this.cbTrackingCmdWithoutLimit);
            this.panel3.Controls.Add(this.btnTransmSetDelayForCommands);
            this.panel3.Controls.Add(this.udTransmDelayAllCommands);
            this.panel3.Controls.Add(this.lbTransmDelayCommand);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // cbTransmOn
            // 
            resources.ApplyResources(this.cbTransmOn, "cbTransmOn");
            this.cbTransmOn.Name = "cbTransmOn";
            this.cbTransmOn.UseVisualStyleBackColor = true;
            this.cbTransmOn.CheckedChanged += new System.EventHandler(this.cbTransmOn_CheckedChanged);
            // 
            // cbTypePriority
            // 
            this.cbTypePriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypePriority.FormattingEnabled = true;
            resources.ApplyResources(this.cbTypePriority, "cbTypePriority");
            this.cbTypePriority.Name = "cbTypePriority";
            // 
            // lbTypePriority
            // 
            resources.ApplyResources(this.lbTypePriority, "lbTypePriority");
            this.lbTypePriority.Name = "lbTypePriority";
            // 
            // udTransmDelayTrackingCommand
            // 
            resources.ApplyResources(this.udTransmDelayTrackingCommand, "udTransmDelayTrackingCommand");
            this.udTransmDelayTrackingCommand.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.udTransmDelayTrackingCommand.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.udTransmDelayTrackingCommand.Name = "udTransmDelayTrackingCommand";
            this.udTransmDelayTrackingCommand.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.udTransmDelayTrackingCommand.ValueChanged += new System.EventHandler(this.udTransmDelayTrackingCommand_ValueChanged);
            // 
            // lbTrackCmdDuration
            // 
            resources.ApplyResources(this.lbTrackCmdDuration, "lbTrackCmdDuration");
            this.lbTrackCmdDuration.Name = "lbTrackCmdDuration";
            // 
            // DigitalReceiver
            // 
            resources.ApplyResources(this.DigitalReceiver, "DigitalReceiver");
            this.DigitalReceiver.Name = "DigitalReceiver";
            this.DigitalReceiver.UseVisualStyleBackColor = true;
            this.DigitalReceiver.CheckedChanged += new System.EventHandler(this.DigitalReceiver_CheckedChanged);
            // 
            // cbTrackingCmdWithoutLimit
            // 
            resources.ApplyResources(this.cbTrackingCmdWithoutLimit, "cbTrackingCmdWithoutLimit");
            this.cbTrackingCmdWithoutLimit.Name = "cbTrackingCmdWithoutLimit";
            this.cbTrackingCmdWithoutLimit.UseVisualStyleBackColor = true;
            this.cbTrackingCmdWithoutLimit.CheckedChanged += new System.EventHandler(this.cbTrackingCmdWithoutLimit_CheckedChanged);
            // 
            // btnTransmSetDelayForCommands
            // 
            resources.ApplyResources(this.btnTransmSetDelayForCommands, "btnTransmSetDelayForCommands");
            this.btnTransmSetDelayForCommands.Name = "btnTransmSetDelayForCommands";
            this.btnTransmSetDelayForCommands.UseVisualStyleBackColor = true;
            this.btnTransmSetDelayForCommands.Click += new System.EventHandler(this.btnTransmSetDelayForCommands_Click);
            // 
            // udTransmDelayAllCommands
            // 
            resources.ApplyResources(this.udTransmDelayAllCommands, "udTransmDelayAllCommands");
            this.udTransmDelayAllCommands.Minimum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.udTransmDelayAllCommands.Name = "udTransmDelayAllCommands";
            this.udTransmDelayAllCommands.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.udTransmDelayAllCommands.ValueChanged += new System.EventHandler(this.udTransmDelayAllCommands_ValueChanged);
            // 
            // lbTransmDelayCommand
            // 
            resources.ApplyResources(this.lbTransmDelayCommand, "lbTransmDelayCommand");
            this.lbTransmDelayCommand.Name = "lbTransmDelayCommand";
            // 
            // dtGrdViewTransmSignals
            // 
            this.dtGrdViewTransmSignals.AllowUserToAddRows = false;
            this.dtGrdViewTransmSignals.AllowUserToDeleteRows = false;
            this.dtGrdViewTransmSignals.AllowUserToResizeRows = false;
            this.dtGrdViewTransmSignals.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdViewTransmSignals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdViewTransmSignals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdViewTransmSignals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnTCmdNo,
            this.clmnTCmdName,
            this.clmnTInputLink,
            this.clmnTBtnInputLink,
            this.clmnTInputName,
            this.clmnTInOut,
            this.clmnTGroup,
            this.clmnTPriorityInGroup,
            this.clmnTDuration,
            this.clmnTTrackingCmd,
            this.clmnTDigitalRecieve});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdViewTransmSignals.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dtGrdViewTransmSignals, "dtGrdViewTransmSignals");
            this.dtGrdViewTransmSignals.MultiSelect = false;
            this.dtGrdViewTransmSignals.Name = "dtGrdViewTransmSignals";
            this.dtGrdViewTransmSignals.RowHeadersVisible = false;
            this.dtGrdViewTransmSignals.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdViewTransmSignals_CellClick);
            this.dtGrdViewTransmSignals.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdViewTransmSignals_CellFormatting);
            this.dtGrdViewTransmSignals.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdViewTransmSignals_CellValidated);
            this.dtGrdViewTransmSignals.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdViewTransmSignals_CellValidating);
            this.dtGrdViewTransmSignals.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdViewTransmSignals_DataError);
            // 
            // clmnTCmdNo
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.clmnTCmdNo.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.clmnTCmdNo, "clmnTCmdNo");
            this.clmnTCmdNo.Name = "clmnTCmdNo";
            this.clmnTCmdNo.ReadOnly = true;
            // 
            // clmnTCmdName
            // 
            resources.ApplyResources(this.clmnTCmdName, "clmnTCmdName");
            this.clmnTCmdName.MaxInputLength = 60;
            this.clmnTCmdName.Name = "clmnTCmdName";
            // 
            // clmnTInputLink
            // 
            resources.ApplyResources(this.clmnTInputLink, "clmnTInputLink");
            this.clmnTInputLink.Name = "clmnTInputLink";
            // 
            // clmnTBtnInputLink
            // 
            resources.ApplyResources(this.clmnTBtnInputLink, "clmnTBtnInputLink");
            this.clmnTBtnInputLink.Name = "clmnTBtnInputLink";
            this.clmnTBtnInputLink.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnTBtnInputLink.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmnTInputName
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.clmnTInputName.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.clmnTInputName, "clmnTInputName");
            this.clmnTInputName.Name = "clmnTInputName";
            this.clmnTInputName.ReadOnly = true;
            // 
            // clmnTInOut
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnTInOut.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.clmnTInOut, "clmnTInOut");
            this.clmnTInOut.Name = "clmnTInOut";
            this.clmnTInOut.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnTGroup
            // 
            this.clmnTGroup.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnTGroup, "clmnTGroup");
            this.clmnTGroup.Name = "clmnTGroup";
            // 
            // clmnTPriorityInGroup
            // 
            this.clmnTPriorityInGroup.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnTPriorityInGroup, "clmnTPriorityInGroup");
            this.clmnTPriorityInGroup.Name = "clmnTPriorityInGroup";
            this.clmnTPriorityInGroup.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnTDuration
            // 
            resources.ApplyResources(this.clmnTDuration, "clmnTDuration");
            this.clmnTDuration.MaxInputLength = 5;
            this.clmnTDuration.Name = "clmnTDuration";
            // 
            // clmnTTrackingCmd
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.NullValue = "false";
            this.clmnTTrackingCmd.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.clmnTTrackingCmd, "clmnTTrackingCmd");
            this.clmnTTrackingCmd.Name = "clmnTTrackingCmd";
            this.clmnTTrackingCmd.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnTDigitalRecieve
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnTDigitalRecieve.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.clmnTDigitalRecieve, "clmnTDigitalRecieve");
            this.clmnTDigitalRecieve.Name = "clmnTDigitalRecieve";
            // 
            // tpReceiver
            // 
            resources.ApplyResources(this.tpReceiver, "tpReceiver");
            this.tpReceiver.Controls.Add(this.panel1);
            this.tpReceiver.Controls.Add(this.groupBox2);
            this.tpReceiver.Name = "tpReceiver";
            this.tpReceiver.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.panel8);
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.panel7);
            this.panel1.Name = "panel1";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.btnRecResetDefault);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // btnRecResetDefault
            // 
            resources.ApplyResources(this.btnRecResetDefault, "btnRecResetDefault");
            this.btnRecResetDefault.Name = "btnRecResetDefault";
            this.btnRecResetDefault.UseVisualStyleBackColor = true;
            this.btnRecResetDefault.Click += new System.EventHandler(this.btnResieverResetDefault_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.cbRecCommandCount);
            this.panel6.Controls.Add(this.lbRecCommandCount);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // cbRecCommandCount
            // 
            this.cbRecCommandCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRecCommandCount.FormattingEnabled = true;
            resources.ApplyResources(this.cbRecCommandCount, "cbRecCommandCount");
            this.cbRecCommandCount.Name = "cbRecCommandCount";
            // 
            // lbRecCommandCount
            // 
            resources.ApplyResources(this.lbRecCommandCount, "lbRecCommandCount");
            this.lbRecCommandCount.Name = "lbRecCommandCount";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.cbRecOn);
            this.panel7.Controls.Add(this.DigitalTransmitter);
            this.panel7.Controls.Add(this.btnRecSetDelayForCommands);
            this.panel7.Controls.Add(this.udRecDelayAllCommands);
            this.panel7.Controls.Add(this.lbRecDelayAllCommand);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // cbRecOn
            // 
            resources.ApplyResources(this.cbRecOn, "cbRecOn");
            this.cbRecOn.Name = "cbRecOn";
            this.cbRecOn.UseVisualStyleBackColor = true;
            this.cbRecOn.CheckedChanged += new System.EventHandler(this.cbRecOn_CheckedChanged);
            // 
            // DigitalTransmitter
            // 
            resources.ApplyResources(this.DigitalTransmitter, "DigitalTransmitter");
            this.DigitalTransmitter.Name = "DigitalTransmitter";
            this.DigitalTransmitter.UseVisualStyleBackColor = true;
            this.DigitalTransmitter.CheckedChanged += new System.EventHandler(this.DigitalTransmitter_CheckedChanged);
            // 
            // btnRecSetDelayForCommands
            // 
            resources.ApplyResources(this.btnRecSetDelayForCommands, "btnRecSetDelayForCommands");
            this.btnRecSetDelayForCommands.Name = "btnRecSetDelayForCommands";
            this.btnRecSetDelayForCommands.UseVisualStyleBackColor = true;
            this.btnRecSetDelayForCommands.Click += new System.EventHandler(this.btnReciverSetDelayForCommands_Click);
            // 
            // udRecDelayAllCommands
            // 
            resources.ApplyResources(this.udRecDelayAllCommands, "udRecDelayAllCommands");
            this.udRecDelayAllCommands.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.udRecDelayAllCommands.Name = "udRecDelayAllCommands";
            this.udRecDelayAllCommands.ValueChanged += new System.EventHandler(this.udRecDelayAllCommands_ValueChanged);
            // 
            // lbRecDelayAllCommand
            // 
            resources.ApplyResources(this.lbRecDelayAllCommand, "lbRecDelayAllCommand");
            this.lbRecDelayAllCommand.Name = "lbRecDelayAllCommand";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dtGrdViewReciverSignals);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // dtGrdViewReciverSignals
            // 
            this.dtGrdViewReciverSignals.AllowUserToAddRows = false;
            this.dtGrdViewReciverSignals.AllowUserToDeleteRows = false;
            this.dtGrdViewReciverSignals.AllowUserToResizeRows = false;
            this.dtGrdViewReciverSignals.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdViewReciverSignals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dtGrdViewReciverSignals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdViewReciverSignals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnRCmdNo,
            this.clmnRCmdName,
            this.clmnRInOut,
            this.clmnRSrabDelay,
            this.clmnRDigitalTransmission,
            this.clmnCommandsReassignment});
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdViewReciverSignals.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.dtGrdViewReciverSignals, "dtGrdViewReciverSignals");
            this.dtGrdViewReciverSignals.MultiSelect = false;
            this.dtGrdViewReciverSignals.Name = "dtGrdViewReciverSignals";
            this.dtGrdViewReciverSignals.RowHeadersVisible = false;
            this.dtGrdViewReciverSignals.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdViewReciverSignals_CellFormatting);
            this.dtGrdViewReciverSignals.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdViewReciverSignals_CellParsing);
            this.dtGrdViewReciverSignals.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdViewReciverSignals_CellValidating);
            this.dtGrdViewReciverSignals.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdViewReciverSignals_DataError);
            // 
            // clmnRCmdNo
            // 
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            this.clmnRCmdNo.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.clmnRCmdNo, "clmnRCmdNo");
            this.clmnRCmdNo.Name = "clmnRCmdNo";
            this.clmnRCmdNo.ReadOnly = true;
            this.clmnRCmdNo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnRCmdName
            // 
            resources.ApplyResources(this.clmnRCmdName, "clmnRCmdName");
            this.clmnRCmdName.MaxInputLength = 60;
            this.clmnRCmdName.Name = "clmnRCmdName";
            // 
            // clmnRInOut
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnRInOut.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.clmnRInOut, "clmnRInOut");
            this.clmnRInOut.Name = "clmnRInOut";
            this.clmnRInOut.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnRSrabDelay
            // 
            resources.ApplyResources(this.clmnRSrabDelay, "clmnRSrabDelay");
            this.clmnRSrabDelay.MaxInputLength = 5;
            this.clmnRSrabDelay.Name = "clmnRSrabDelay";
            this.clmnRSrabDelay.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnRSrabDelay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnRDigitalTransmission
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnRDigitalTransmission.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.clmnRDigitalTransmission, "clmnRDigitalTransmission");
            this.clmnRDigitalTransmission.Name = "clmnRDigitalTransmission";
            // 
            // clmnCommandsReassignment
            // 
            resources.ApplyResources(this.clmnCommandsReassignment, "clmnCommandsReassignment");
            this.clmnCommandsReassignment.Name = "clmnCommandsReassignment";
            this.clmnCommandsReassignment.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // tpCommonParameters
            // 
            resources.ApplyResources(this.tpCommonParameters, "tpCommonParameters");
            this.tpCommonParameters.Controls.Add(this.mainTableLayoutPanel);
            this.tpCommonParameters.Name = "tpCommonParameters";
            this.tpCommonParameters.UseVisualStyleBackColor = true;
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.gbAutoMode, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.gbParams, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // gbAutoMode
            // 
            resources.ApplyResources(this.gbAutoMode, "gbAutoMode");
            this.gbAutoMode.Controls.Add(this.pnAutoThresHold);
            this.gbAutoMode.Controls.Add(this.pnAutoPeriod);
            this.gbAutoMode.Controls.Add(this.pnAutoMode);
            this.gbAutoMode.Name = "gbAutoMode";
            this.gbAutoMode.TabStop = false;
            // 
            // pnAutoThresHold
            // 
            this.pnAutoThresHold.Controls.Add(this.lbAutoThresHold);
            this.pnAutoThresHold.Controls.Add(this.nbAutoThresHold);
            resources.ApplyResources(this.pnAutoThresHold, "pnAutoThresHold");
            this.pnAutoThresHold.Name = "pnAutoThresHold";
            // 
            // lbAutoThresHold
            // 
            resources.ApplyResources(this.lbAutoThresHold, "lbAutoThresHold");
            this.lbAutoThresHold.Name = "lbAutoThresHold";
            // 
            // nbAutoThresHold
            // 
            resources.ApplyResources(this.nbAutoThresHold, "nbAutoThresHold");
            this.nbAutoThresHold.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nbAutoThresHold.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbAutoThresHold.Name = "nbAutoThresHold";
            this.nbAutoThresHold.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nbAutoThresHold.ValueChanged += new System.EventHandler(this.nbAutoThresHold_ValueChanged);
            // 
            // pnAutoPeriod
            // 
            this.pnAutoPeriod.Controls.Add(this.lbAutoPeriod);
            this.pnAutoPeriod.Controls.Add(this.cbAutoPeriod);
            resources.ApplyResources(this.pnAutoPeriod, "pnAutoPeriod");
            this.pnAutoPeriod.Name = "pnAutoPeriod";
            // 
            // lbAutoPeriod
            // 
            resources.ApplyResources(this.lbAutoPeriod, "lbAutoPeriod");
            this.lbAutoPeriod.Name = "lbAutoPeriod";
            // 
            // cbAutoPeriod
            // 
            this.cbAutoPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutoPeriod.FormattingEnabled = true;
            resources.ApplyResources(this.cbAutoPeriod, "cbAutoPeriod");
            this.cbAutoPeriod.Name = "cbAutoPeriod";
            // 
            // pnAutoMode
            // 
            this.pnAutoMode.Controls.Add(this.lbAutoMode);
            this.pnAutoMode.Controls.Add(this.cbAutoMode);
            resources.ApplyResources(this.pnAutoMode, "pnAutoMode");
            this.pnAutoMode.Name = "pnAutoMode";
            // 
            // lbAutoMode
            // 
            resources.ApplyResources(this.lbAutoMode, "lbAutoMode");
            this.lbAutoMode.Name = "lbAutoMode";
            // 
            // cbAutoMode
            // 
            this.cbAutoMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutoMode.FormattingEnabled = true;
            resources.ApplyResources(this.cbAutoMode, "cbAutoMode");
            this.cbAutoMode.Name = "cbAutoMode";
            // 
            // gbParams
            // 
            resources.ApplyResources(this.gbParams, "gbParams");
            this.gbParams.Controls.Add(this.pnTransfTelem);
            this.gbParams.Controls.Add(this.pnReceiverTelem);
            this.gbParams.Controls.Add(this.pnDeviceNum);
            this.gbParams.Controls.Add(this.pnLineType);
            this.gbParams.Controls.Add(this.pnTransferMethod);
            this.gbParams.Controls.Add(this.pnCentralFreq);
            this.gbParams.Controls.Add(this.pnTransfCentralFreq);
            this.gbParams.Controls.Add(this.pnRecCentralFreq);
            this.gbParams.Name = "gbParams";
            this.gbParams.TabStop = false;
            // 
            // pnTransfTelem
            // 
            this.pnTransfTelem.Controls.Add(this.lbTransfTelem);
            this.pnTransfTelem.Controls.Add(this.cbTransfTelem);
            resources.ApplyResources(this.pnTransfTelem, "pnTransfTelem");
            this.pnTransfTelem.Name = "pnTransfTelem";
            // 
            // lbTransfTelem
            // 
            resources.ApplyResources(this.lbTransfTelem, "lbTransfTelem");
            this.lbTransfTelem.Name = "lbTransfTelem";
            // 
            // cbTransfTelem
            // 
            resources.ApplyResources(this.cbTransfTelem, "cbTransfTelem");
            this.cbTransfTelem.Name = "cbTransfTelem";
            this.cbTransfTelem.UseVisualStyleBackColor = true;
            this.cbTransfTelem.CheckedChanged += new System.EventHandler(this.cbTransfTelem_CheckedChanged);
            // 
            // pnReceiverTelem
            // 
            this.pnReceiverTelem.Controls.Add(this.lbReceiverTelem);
            this.pnReceiverTelem.Controls.Add(this.cbReceiverTelem);
            resources.ApplyResources(this.pnReceiverTelem, "pnReceiverTelem");
            this.pnReceiverTelem.Name = "pnReceiverTelem";
            // 
            // lbReceiverTelem
            // 
            resources.ApplyResources(this.lbReceiverTelem, "lbReceiverTelem");
            this.lbReceiverTelem.Name = "lbReceiverTelem";
            // 
            // cbReceiverTelem
            // 
            resources.ApplyResources(this.cbReceiverTelem, "cbReceiverTelem");
            this.cbReceiverTelem.Name = "cbReceiverTelem";
            this.cbReceiverTelem.UseVisualStyleBackColor = true;
            this.cbReceiverTelem.CheckedChanged += new System.EventHandler(this.cbReceiverTelem_CheckedChanged);
            // 
            // pnDeviceNum
            // 
            this.pnDeviceNum.Controls.Add(this.lbDeviceNum);
            this.pnDeviceNum.Controls.Add(this.cbDeviceNum);
            resources.ApplyResources(this.pnDeviceNum, "pnDeviceNum");
            this.pnDeviceNum.Name = "pnDeviceNum";
            // 
            // lbDeviceNum
            // 
            resources.ApplyResources(this.lbDeviceNum, "lbDeviceNum");
            this.lbDeviceNum.Name = "lbDeviceNum";
            // 
            // cbDeviceNum
            // 
            this.cbDeviceNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeviceNum.FormattingEnabled = true;
            resources.ApplyResources(this.cbDeviceNum, "cbDeviceNum");
            this.cbDeviceNum.Name = "cbDeviceNum";
            // 
            // pnLineType
            // 
            this.pnLineType.Controls.Add(this.lbLineType);
            this.pnLineType.Controls.Add(this.cbLineType);
            resources.ApplyResources(this.pnLineType, "pnLineType");
            this.pnLineType.Name = "pnLineType";
            // 
            // lbLineType
            // 
            resources.ApplyResources(this.lbLineType, "lbLineType");
            this.lbLineType.Name = "lbLineType";
            // 
            // cbLineType
            // 
            this.cbLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLineType.FormattingEnabled = true;
            resources.ApplyResources(this.cbLineType, "cbLineType");
            this.cbLineType.Name = "cbLineType";
            this.cbLineType.SelectedIndexChanged += new System.EventHandler(this.cbLineType_SelectedIndexChanged);
            // 
            // pnTransferMethod
            // 
            this.pnTransferMethod.Controls.Add(this.lbTransferMethod);
            this.pnTransferMethod.Controls.Add(this.cbTransferMethod);
            resources.ApplyResources(this.pnTransferMethod, "pnTransferMethod");
            this.pnTransferMethod.Name = "pnTransferMethod";
            // 
            // lbTransferMethod
            // 
            resources.ApplyResources(this.lbTransferMethod, "lbTransferMethod");
            this.lbTransferMethod.Name = "lbTransferMethod";
            // 
            // cbTransferMethod
            // 
            this.cbTransferMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTransferMethod.FormattingEnabled = true;
            resources.ApplyResources(this.cbTransferMethod, "cbTransferMethod");
            this.cbTransferMethod.Name = "cbTransferMethod";
            // 
            // pnCentralFreq
            // 
            this.pnCentralFreq.Controls.Add(this.lbCentralFreq);
            this.pnCentralFreq.Controls.Add(this.nbCentralFreq);
            resources.ApplyResources(this.pnCentralFreq, "pnCentralFreq");
            this.pnCentralFreq.Name = "pnCentralFreq";
            // 
            // lbCentralFreq
            // 
            resources.ApplyResources(this.lbCentralFreq, "lbCentralFreq");
            this.lbCentralFreq.Name = "lbCentralFreq";
            // 
            // nbCentralFreq
            // 
            resources.ApplyResources(this.nbCentralFreq, "nbCentralFreq");
            this.nbCentralFreq.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nbCentralFreq.Minimum = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.nbCentralFreq.Name = "nbCentralFreq";
            this.nbCentralFreq.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nbCentralFreq.ValueChanged += new System.EventHandler(this.nbCentralFreq_ValueChanged);
            // 
            // pnTransfCentralFreq
            // 
            this.pnTransfCentralFreq.Controls.Add(this.lbTransfCentralFreq);
            this.pnTransfCentralFreq.Controls.Add(this.nbTransfCentralFreq);
            resources.ApplyResources(this.pnTransfCentralFreq, "pnTransfCentralFreq");
            this.pnTransfCentralFreq.Name = "pnTransfCentralFreq";
            // 
            // lbTransfCentralFreq
            // 
            resources.ApplyResources(this.lbTransfCentralFreq, "lbTransfCentralFreq");
            this.lbTransfCentralFreq.Name = "lbTransfCentralFreq";
            // 
            // nbTransfCentralFreq
            // 
            resources.ApplyResources(this.nbTransfCentralFreq, "nbTransfCentralFreq");
            this.nbTransfCentralFreq.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nbTransfCentralFreq.Minimum = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.nbTransfCentralFreq.Name = "nbTransfCentralFreq";
            this.nbTransfCentralFreq.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nbTransfCentralFreq.ValueChanged += new System.EventHandler(this.nbTransfCentralFreq_ValueChanged);
            // 
            // pnRecCentralFreq
            // 
            this.pnRecCentralFreq.Controls.Add(this.lbRecCentralFreq);
            this.pnRecCentralFreq.Controls.Add(this.nbRecCentralFreq);
            resources.ApplyResources(this.pnRecCentralFreq, "pnRecCentralFreq");
            this.pnRecCentralFreq.Name = "pnRecCentralFreq";
            // 
            // lbRecCentralFreq
            // 
            resources.ApplyResources(this.lbRecCentralFreq, "lbRecCentralFreq");
            this.lbRecCentralFreq.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbRecCentralFreq.Name = "lbRecCentralFreq";
            // 
            // nbRecCentralFreq
            // 
            resources.ApplyResources(this.nbRecCentralFreq, "nbRecCentralFreq");
            this.nbRecCentralFreq.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nbRecCentralFreq.Minimum = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.nbRecCentralFreq.Name = "nbRecCentralFreq";
            this.nbRecCentralFreq.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nbRecCentralFreq.ValueChanged += new System.EventHandler(this.nbRecCentralFreq_ValueChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpCommonParameters);
            this.tabControl.Controls.Add(this.tpReceiver);
            this.tabControl.Controls.Add(this.tpTransmitter);
            this.tabControl.Controls.Add(this.tpTypeProtects);
            this.tabControl.Controls.Add(this.tpAlarmSettings);
            this.tabControl.Controls.Add(this.tpSettings);
            this.tabControl.Controls.Add(this.tpCompat);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tpSettings
            // 
            resources.ApplyResources(this.tpSettings, "tpSettings");
            this.tpSettings.Controls.Add(this.tableLayoutPanel2);
            this.tpSettings.Name = "tpSettings";
            this.tpSettings.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.gbPowerOutput, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.gbSensor, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.pnTwoRemoteStartSignal);
            this.groupBox3.Controls.Add(this.pnRemoteStartSignal);
            this.groupBox3.Controls.Add(this.pnResetSignal);
            this.groupBox3.Controls.Add(this.pnStartSignal);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pnTwoRemoteStartSignal
            // 
            this.pnTwoRemoteStartSignal.Controls.Add(this.lbTwoRemoteManStartSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.lbbTwoRemoteResetSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.lbTwoRemoteStartSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.btnTwoRemoteManStartSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.tbTwoRemoteManStartSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.button7);
            this.pnTwoRemoteStartSignal.Controls.Add(this.btnTwoRemoteResetSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.tbTwoRemoteResetSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.btnTwoRemoteStartSignalAttach);
            this.pnTwoRemoteStartSignal.Controls.Add(this.tbTwoRemoteStartSignalAttach);
            resources.ApplyResources(this.pnTwoRemoteStartSignal, "pnTwoRemoteStartSignal");
            this.pnTwoRemoteStartSignal.Name = "pnTwoRemoteStartSignal";
            // 
            // lbTwoRemoteManStartSignalAttach
            // 
            resources.ApplyResources(this.lbTwoRemoteManStartSignalAttach, "lbTwoRemoteManStartSignalAttach");
            this.lbTwoRemoteManStartSignalAttach.Name = "lbTwoRemoteManStartSignalAttach";
            // 
            // lbbTwoRemoteResetSignalAttach
            // 
            resources.ApplyResources(this.lbbTwoRemoteResetSignalAttach, "lbbTwoRemoteResetSignalAttach");
            this.lbbTwoRemoteResetSignalAttach.Name = "lbbTwoRemoteResetSignalAttach";
            // 
            // lbTwoRemoteStartSignalAttach
            // 
            resources.ApplyResources(this.lbTwoRemoteStartSignalAttach, "lbTwoRemoteStartSignalAttach");
            this.lbTwoRemoteStartSignalAttach.Name = "lbTwoRemoteStartSignalAttach";
            // 
            // btnTwoRemoteManStartSignalAttach
            // 
            resources.ApplyResources(this.btnTwoRemoteManStartSignalAttach, "btnTwoRemoteManStartSignalAttach");
            this.btnTwoRemoteManStartSignalAttach.Name = "btnTwoRemoteManStartSignalAttach";
            this.btnTwoRemoteManStartSignalAttach.Tag = "10";
            this.btnTwoRemoteManStartSignalAttach.UseVisualStyleBackColor = true;
            this.btnTwoRemoteManStartSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbTwoRemoteManStartSignalAttach
            // 
            resources.ApplyResources(this.tbTwoRemoteManStartSignalAttach, "tbTwoRemoteManStartSignalAttach");
            this.tbTwoRemoteManStartSignalAttach.Name = "tbTwoRemoteManStartSignalAttach";
            // 
            // button7
            // 
            resources.ApplyResources(this.button7, "button7");
            this.button7.Name = "button7";
            this.button7.Tag = "2";
            this.button7.UseVisualStyleBackColor = true;
            // 
            // btnTwoRemoteResetSignalAttach
            // 
            resources.ApplyResources(this.btnTwoRemoteResetSignalAttach, "btnTwoRemoteResetSignalAttach");
            this.btnTwoRemoteResetSignalAttach.Name = "btnTwoRemoteResetSignalAttach";
            this.btnTwoRemoteResetSignalAttach.Tag = "8";
            this.btnTwoRemoteResetSignalAttach.UseVisualStyleBackColor = true;
            this.btnTwoRemoteResetSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbTwoRemoteResetSignalAttach
            // 
            resources.ApplyResources(this.tbTwoRemoteResetSignalAttach, "tbTwoRemoteResetSignalAttach");
            this.tbTwoRemoteResetSignalAttach.Name = "tbTwoRemoteResetSignalAttach";
            // 
            // btnTwoRemoteStartSignalAttach
            // 
            resources.ApplyResources(this.btnTwoRemoteStartSignalAttach, "btnTwoRemoteStartSignalAttach");
            this.btnTwoRemoteStartSignalAttach.Name = "btnTwoRemoteStartSignalAttach";
            this.btnTwoRemoteStartSignalAttach.Tag = "9";
            this.btnTwoRemoteStartSignalAttach.UseVisualStyleBackColor = true;
            this.btnTwoRemoteStartSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbTwoRemoteStartSignalAttach
            // 
            resources.ApplyResources(this.tbTwoRemoteStartSignalAttach, "tbTwoRemoteStartSignalAttach");
            this.tbTwoRemoteStartSignalAttach.Name = "tbTwoRemoteStartSignalAttach";
            // 
            // pnRemoteStartSignal
            // 
            this.pnRemoteStartSignal.Controls.Add(this.btnRemoteManStartSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.tbRemoteManStartSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.lbRemoteManStartSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.btnRemoteResetSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.tbRemoteResetSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.lbRemoteResetSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.btnRemoteStartSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.tbRemoteStartSignalAttach);
            this.pnRemoteStartSignal.Controls.Add(this.lbRemoteStartSignalAttach);
            resources.ApplyResources(this.pnRemoteStartSignal, "pnRemoteStartSignal");
            this.pnRemoteStartSignal.Name = "pnRemoteStartSignal";
            // 
            // btnRemoteManStartSignalAttach
            // 
            resources.ApplyResources(this.btnRemoteManStartSignalAttach, "btnRemoteManStartSignalAttach");
            this.btnRemoteManStartSignalAttach.Name = "btnRemoteManStartSignalAttach";
            this.btnRemoteManStartSignalAttach.Tag = "7";
            this.btnRemoteManStartSignalAttach.UseVisualStyleBackColor = true;
            this.btnRemoteManStartSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbRemoteManStartSignalAttach
            // 
            resources.ApplyResources(this.tbRemoteManStartSignalAttach, "tbRemoteManStartSignalAttach");
            this.tbRemoteManStartSignalAttach.Name = "tbRemoteManStartSignalAttach";
            // 
            // lbRemoteManStartSignalAttach
            // 
            resources.ApplyResources(this.lbRemoteManStartSignalAttach, "lbRemoteManStartSignalAttach");
            this.lbRemoteManStartSignalAttach.Name = "lbRemoteManStartSignalAttach";
            // 
            // btnRemoteResetSignalAttach
            // 
            resources.ApplyResources(this.btnRemoteResetSignalAttach, "btnRemoteResetSignalAttach");
            this.btnRemoteResetSignalAttach.Name = "btnRemoteResetSignalAttach";
            this.btnRemoteResetSignalAttach.Tag = "5";
            this.btnRemoteResetSignalAttach.UseVisualStyleBackColor = true;
            this.btnRemoteResetSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbRemoteResetSignalAttach
            // 
            resources.ApplyResources(this.tbRemoteResetSignalAttach, "tbRemoteResetSignalAttach");
            this.tbRemoteResetSignalAttach.Name = "tbRemoteResetSignalAttach";
            // 
            // lbRemoteResetSignalAttach
            // 
            resources.ApplyResources(this.lbRemoteResetSignalAttach, "lbRemoteResetSignalAttach");
            this.lbRemoteResetSignalAttach.Name = "lbRemoteResetSignalAttach";
            // 
            // btnRemoteStartSignalAttach
            // 
            resources.ApplyResources(this.btnRemoteStartSignalAttach, "btnRemoteStartSignalAttach");
            this.btnRemoteStartSignalAttach.Name = "btnRemoteStartSignalAttach";
            this.btnRemoteStartSignalAttach.Tag = "6";
            this.btnRemoteStartSignalAttach.UseVisualStyleBackColor = true;
            this.btnRemoteStartSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbRemoteStartSignalAttach
            // 
            resources.ApplyResources(this.tbRemoteStartSignalAttach, "tbRemoteStartSignalAttach");
            this.tbRemoteStartSignalAttach.Name = "tbRemoteStartSignalAttach";
            // 
            // lbRemoteStartSignalAttach
            // 
            resources.ApplyResources(this.lbRemoteStartSignalAttach, "lbRemoteStartSignalAttach");
            this.lbRemoteStartSignalAttach.Name = "lbRemoteStartSignalAttach";
            // 
            // pnResetSignal
            // 
            this.pnResetSignal.Controls.Add(this.btnResetSignalAttach);
            this.pnResetSignal.Controls.Add(this.tbResetSignalAttach);
            this.pnResetSignal.Controls.Add(this.lbResetSignalAttach);
            resources.ApplyResources(this.pnResetSignal, "pnResetSignal");
            this.pnResetSignal.Name = "pnResetSignal";
            // 
            // btnResetSignalAttach
            // 
            resources.ApplyResources(this.btnResetSignalAttach, "btnResetSignalAttach");
            this.btnResetSignalAttach.Name = "btnResetSignalAttach";
            this.btnResetSignalAttach.Tag = "4";
            this.btnResetSignalAttach.UseVisualStyleBackColor = true;
            this.btnResetSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbResetSignalAttach
            // 
            resources.ApplyResources(this.tbResetSignalAttach, "tbResetSignalAttach");
            this.tbResetSignalAttach.Name = "tbResetSignalAttach";
            // 
            // lbResetSignalAttach
            // 
            resources.ApplyResources(this.lbResetSignalAttach, "lbResetSignalAttach");
            this.lbResetSignalAttach.Name = "lbResetSignalAttach";
            // 
            // pnStartSignal
            // 
            this.pnStartSignal.Controls.Add(this.btnManPnSignalAttach);
            this.pnStartSignal.Controls.Add(this.tbManPnSignalAttach);
            this.pnStartSignal.Controls.Add(this.lbManPnSignalAttach);
            this.pnStartSignal.Controls.Add(this.btnStartAkSignalAttach);
            this.pnStartSignal.Controls.Add(this.tbStartAkSignalAttach);
            this.pnStartSignal.Controls.Add(this.lbStartAkSignalAttach);
            this.pnStartSignal.Controls.Add(this.btnPnSignalAttach);
            this.pnStartSignal.Controls.Add(this.tbPnSignalAttach);
            this.pnStartSignal.Controls.Add(this.lbPnSignalAttach);
            this.pnStartSignal.Controls.Add(this.btnStartSignalAttach);
            this.pnStartSignal.Controls.Add(this.tbStartSignalAttach);
            this.pnStartSignal.Controls.Add(this.lbStartSignalAttach);
            resources.ApplyResources(this.pnStartSignal, "pnStartSignal");
            this.pnStartSignal.Name = "pnStartSignal";
            // 
            // btnManPnSignalAttach
            // 
            resources.ApplyResources(this.btnManPnSignalAttach, "btnManPnSignalAttach");
            this.btnManPnSignalAttach.Name = "btnManPnSignalAttach";
            this.btnManPnSignalAttach.Tag = "2";
            this.btnManPnSignalAttach.UseVisualStyleBackColor = true;
            this.btnManPnSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbManPnSignalAttach
            // 
            resources.ApplyResources(this.tbManPnSignalAttach, "tbManPnSignalAttach");
            this.tbManPnSignalAttach.Name = "tbManPnSignalAttach";
            // 
            // lbManPnSignalAttach
            // 
            resources.ApplyResources(this.lbManPnSignalAttach, "lbManPnSignalAttach");
            this.lbManPnSignalAttach.Name = "lbManPnSignalAttach";
            // 
            // btnStartAkSignalAttach
            // 
            resources.ApplyResources(this.btnStartAkSignalAttach, "btnStartAkSignalAttach");
            this.btnStartAkSignalAttach.Name = "btnStartAkSignalAttach";
            this.btnStartAkSignalAttach.Tag = "3";
            this.btnStartAkSignalAttach.UseVisualStyleBackColor = true;
            this.btnStartAkSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbStartAkSignalAttach
            // 
            resources.ApplyResources(this.tbStartAkSignalAttach, "tbStartAkSignalAttach");
            this.tbStartAkSignalAttach.Name = "tbStartAkSignalAttach";
            // 
            // lbStartAkSignalAttach
            // 
            resources.ApplyResources(this.lbStartAkSignalAttach, "lbStartAkSignalAttach");
            this.lbStartAkSignalAttach.Name = "lbStartAkSignalAttach";
            // 
            // btnPnSignalAttach
            // 
            resources.ApplyResources(this.btnPnSignalAttach, "btnPnSignalAttach");
            this.btnPnSignalAttach.Name = "btnPnSignalAttach";
            this.btnPnSignalAttach.Tag = "1";
            this.btnPnSignalAttach.UseVisualStyleBackColor = true;
            this.btnPnSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbPnSignalAttach
            // 
            resources.ApplyResources(this.tbPnSignalAttach, "tbPnSignalAttach");
            this.tbPnSignalAttach.Name = "tbPnSignalAttach";
            // 
            // lbPnSignalAttach
            // 
            resources.ApplyResources(this.lbPnSignalAttach, "lbPnSignalAttach");
            this.lbPnSignalAttach.Name = "lbPnSignalAttach";
            // 
            // btnStartSignalAttach
            // 
            resources.ApplyResources(this.btnStartSignalAttach, "btnStartSignalAttach");
            this.btnStartSignalAttach.Name = "btnStartSignalAttach";
            this.btnStartSignalAttach.Tag = "0";
            this.btnStartSignalAttach.UseVisualStyleBackColor = true;
            this.btnStartSignalAttach.Click += new System.EventHandler(this.btnStartSignalAttach_Click);
            // 
            // tbStartSignalAttach
            // 
            resources.ApplyResources(this.tbStartSignalAttach, "tbStartSignalAttach");
            this.tbStartSignalAttach.Name = "tbStartSignalAttach";
            // 
            // lbStartSignalAttach
            // 
            resources.ApplyResources(this.lbStartSignalAttach, "lbStartSignalAttach");
            this.lbStartSignalAttach.Name = "lbStartSignalAttach";
            // 
            // gbPowerOutput
            // 
            resources.ApplyResources(this.gbPowerOutput, "gbPowerOutput");
            this.gbPowerOutput.Controls.Add(this.pnPowerOutputBuild);
            this.gbPowerOutput.Name = "gbPowerOutput";
            this.gbPowerOutput.TabStop = false;
            // 
            // pnPowerOutputBuild
            // 
            this.pnPowerOutputBuild.Controls.Add(this.lbPowerOutputBuild);
            this.pnPowerOutputBuild.Controls.Add(this.cbPowerOutputBuild);
            resources.ApplyResources(this.pnPowerOutputBuild, "pnPowerOutputBuild");
            this.pnPowerOutputBuild.Name = "pnPowerOutputBuild";
            // 
            // lbPowerOutputBuild
            // 
            resources.ApplyResources(this.lbPowerOutputBuild, "lbPowerOutputBuild");
            this.lbPowerOutputBuild.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbPowerOutputBuild.Name = "lbPowerOutputBuild";
            // 
            // cbPowerOutputBuild
            // 
            this.cbPowerOutputBuild.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPowerOutputBuild.FormattingEnabled = true;
            resources.ApplyResources(this.cbPowerOutputBuild, "cbPowerOutputBuild");
            this.cbPowerOutputBuild.Name = "cbPowerOutputBuild";
            // 
            // gbSensor
            // 
            resources.ApplyResources(this.gbSensor, "gbSensor");
            this.gbSensor.Controls.Add(this.pnTwoAdditionalRough);
            this.gbSensor.Controls.Add(this.pnTwoSmoothRough);
            this.gbSensor.Controls.Add(this.pnFirstAdditionalRough);
            this.gbSensor.Controls.Add(this.pnSmoothRough);
            this.gbSensor.Controls.Add(this.pnStepRough);
            this.gbSensor.Name = "gbSensor";
            this.gbSensor.TabStop = false;
            // 
            // pnTwoAdditionalRough
            // 
            this.pnTwoAdditionalRough.Controls.Add(this.udTwoAdditionalRough);
            this.pnTwoAdditionalRough.Controls.Add(this.lbTwoAdditionalRough);
            resources.ApplyResources(this.pnTwoAdditionalRough, "pnTwoAdditionalRough");
            this.pnTwoAdditionalRough.Name = "pnTwoAdditionalRough";
            // 
            // udTwoAdditionalRough
            // 
            resources.ApplyResources(this.udTwoAdditionalRough, "udTwoAdditionalRough");
            this.udTwoAdditionalRough.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.udTwoAdditionalRough.Name = "udTwoAdditionalRough";
            this.udTwoAdditionalRough.ValueChanged += new System.EventHandler(this.udTwoAdditionalRough_ValueChanged);
            // 
            // lbTwoAdditionalRough
            // 
            resources.ApplyResources(this.lbTwoAdditionalRough, "lbTwoAdditionalRough");
            this.lbTwoAdditionalRough.Name = "lbTwoAdditionalRough";
            // 
            // pnTwoSmoothRough
            // 
            this.pnTwoSmoothRough.Controls.Add(this.udTwoSmoothRough);
            this.pnTwoSmoothRough.Controls.Add(this.lbTwoSmoothRough);
            resources.ApplyResources(this.pnTwoSmoothRough, "pnTwoSmoothRough");
            this.pnTwoSmoothRough.Name = "pnTwoSmoothRough";
            // 
            // udTwoSmoothRough
            // 
            resources.ApplyResources(this.udTwoSmoothRough, "udTwoSmoothRough");
            this.udTwoSmoothRough.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.udTwoSmoothRough.Name = "udTwoSmoothRough";
            this.udTwoSmoothRough.ValueChanged += new System.EventHandler(this.udTwoSmoothRough_ValueChanged);
            // 
            // lbTwoSmoothRough
            // 
            resources.ApplyResources(this.lbTwoSmoothRough, "lbTwoSmoothRough");
            this.lbTwoSmoothRough.Name = "lbTwoSmoothRough";
            // 
            // pnFirstAdditionalRough
            // 
            this.pnFirstAdditionalRough.Controls.Add(this.udFirstAdditionalRough);
            this.pnFirstAdditionalRough.Controls.Add(this.lbFirstAdditionalRough);
            resources.ApplyResources(this.pnFirstAdditionalRough, "pnFirstAdditionalRough");
            this.pnFirstAdditionalRough.Name = "pnFirstAdditionalRough";
            // 
            // udFirstAdditionalRough
            // 
            resources.ApplyResources(this.udFirstAdditionalRough, "udFirstAdditionalRough");
            this.udFirstAdditionalRough.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.udFirstAdditionalRough.Name = "udFirstAdditionalRough";
            this.udFirstAdditionalRough.ValueChanged += new System.EventHandler(this.udFirstAdditionalRough_ValueChanged);
            // 
            // lbFirstAdditionalRough
            // 
            resources.ApplyResources(this.lbFirstAdditionalRough, "lbFirstAdditionalRough");
            this.lbFirstAdditionalRough.Name = "lbFirstAdditionalRough";
            // 
            // pnSmoothRough
            // 
            this.pnSmoothRough.Controls.Add(this.lbFirstSmoothRough);
            this.pnSmoothRough.Controls.Add(this.lbSmoothRough);
            this.pnSmoothRough.Controls.Add(this.udSmoothRough);
            resources.ApplyResources(this.pnSmoothRough, "pnSmoothRough");
            this.pnSmoothRough.Name = "pnSmoothRough";
            // 
            // lbFirstSmoothRough
            // 
            resources.ApplyResources(this.lbFirstSmoothRough, "lbFirstSmoothRough");
            this.lbFirstSmoothRough.Name = "lbFirstSmoothRough";
            // 
            // lbSmoothRough
            // 
            resources.ApplyResources(this.lbSmoothRough, "lbSmoothRough");
            this.lbSmoothRough.Name = "lbSmoothRough";
            // 
            // udSmoothRough
            // 
            resources.ApplyResources(this.udSmoothRough, "udSmoothRough");
            this.udSmoothRough.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.udSmoothRough.Name = "udSmoothRough";
            this.udSmoothRough.ValueChanged += new System.EventHandler(this.udSmoothRough_ValueChanged);
            // 
            // pnStepRough
            // 
            this.pnStepRough.Controls.Add(this.lbStepRough);
            this.pnStepRough.Controls.Add(this.cbStepRough);
            resources.ApplyResources(this.pnStepRough, "pnStepRough");
            this.pnStepRough.Name = "pnStepRough";
            // 
            // lbStepRough
            // 
            resources.ApplyResources(this.lbStepRough, "lbStepRough");
            this.lbStepRough.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbStepRough.Name = "lbStepRough";
            // 
            // cbStepRough
            // 
            this.cbStepRough.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStepRough.FormattingEnabled = true;
            resources.ApplyResources(this.cbStepRough, "cbStepRough");
            this.cbStepRough.Name = "cbStepRough";
            // 
            // tpCompat
            // 
            resources.ApplyResources(this.tpCompat, "tpCompat");
            this.tpCompat.Controls.Add(this.tableLayoutPanel5);
            this.tpCompat.Name = "tpCompat";
            this.tpCompat.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.groupBox7, 0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.pnAttenuatorPulse);
            this.groupBox7.Controls.Add(this.pnStartDuration);
            this.groupBox7.Controls.Add(this.pnTypeAk);
            this.groupBox7.Controls.Add(this.pnExchangeProtocol);
            this.groupBox7.Controls.Add(this.pnLineAk);
            this.groupBox7.Controls.Add(this.pnRemoteDevice);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // pnAttenuatorPulse
            // 
            this.pnAttenuatorPulse.Controls.Add(this.nbPulseAttenuator);
            this.pnAttenuatorPulse.Controls.Add(this.label15);
            resources.ApplyResources(this.pnAttenuatorPulse, "pnAttenuatorPulse");
            this.pnAttenuatorPulse.Name = "pnAttenuatorPulse";
            // 
            // nbPulseAttenuator
            // 
            resources.ApplyResources(this.nbPulseAttenuator, "nbPulseAttenuator");
            this.nbPulseAttenuator.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nbPulseAttenuator.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nbPulseAttenuator.Name = "nbPulseAttenuator";
            this.nbPulseAttenuator.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nbPulseAttenuator.ValueChanged += new System.EventHandler(this.nbPulseAttenuator_ValueChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // pnStartDuration
            // 
            this.pnStartDuration.Controls.Add(this.nbStartDuration);
            this.pnStartDuration.Controls.Add(this.label16);
            resources.ApplyResources(this.pnStartDuration, "pnStartDuration");
            this.pnStartDuration.Name = "pnStartDuration";
            // 
            // nbStartDuration
            // 
            resources.ApplyResources(this.nbStartDuration, "nbStartDuration");
            this.nbStartDuration.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nbStartDuration.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nbStartDuration.Name = "nbStartDuration";
            this.nbStartDuration.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nbStartDuration.ValueChanged += new System.EventHandler(this.nbStartDuration_ValueChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // pnTypeAk
            // 
            this.pnTypeAk.Controls.Add(this.label17);
            this.pnTypeAk.Controls.Add(this.cbTypeAc);
            resources.ApplyResources(this.pnTypeAk, "pnTypeAk");
            this.pnTypeAk.Name = "pnTypeAk";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // cbTypeAc
            // 
            this.cbTypeAc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypeAc.FormattingEnabled = true;
            resources.ApplyResources(this.cbTypeAc, "cbTypeAc");
            this.cbTypeAc.Name = "cbTypeAc";
            // 
            // pnExchangeProtocol
            // 
            this.pnExchangeProtocol.Controls.Add(this.label18);
            this.pnExchangeProtocol.Controls.Add(this.cbExchangeProtocol);
            resources.ApplyResources(this.pnExchangeProtocol, "pnExchangeProtocol");
            this.pnExchangeProtocol.Name = "pnExchangeProtocol";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // cbExchangeProtocol
            // 
            this.cbExchangeProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExchangeProtocol.FormattingEnabled = true;
            resources.ApplyResources(this.cbExchangeProtocol, "cbExchangeProtocol");
            this.cbExchangeProtocol.Name = "cbExchangeProtocol";
            // 
            // pnLineAk
            // 
            this.pnLineAk.Controls.Add(this.cbLineAc);
            this.pnLineAk.Controls.Add(this.label20);
            resources.ApplyResources(this.pnLineAk, "pnLineAk");
            this.pnLineAk.Name = "pnLineAk";
            // 
            // cbLineAc
            // 
            this.cbLineAc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLineAc.FormattingEnabled = true;
            resources.ApplyResources(this.cbLineAc, "cbLineAc");
            this.cbLineAc.Name = "cbLineAc";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // pnRemoteDevice
            // 
            this.pnRemoteDevice.Controls.Add(this.cbRemoteDevice);
            this.pnRemoteDevice.Controls.Add(this.label21);
            resources.ApplyResources(this.pnRemoteDevice, "pnRemoteDevice");
            this.pnRemoteDevice.Name = "pnRemoteDevice";
            // 
            // cbRemoteDevice
            // 
            this.cbRemoteDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRemoteDevice.FormattingEnabled = true;
            resources.ApplyResources(this.cbRemoteDevice, "cbRemoteDevice");
            this.cbRemoteDevice.Name = "cbRemoteDevice";
            this.cbRemoteDevice.SelectedIndexChanged += new System.EventHandler(this.cbRemoteDevice_SelectedIndexChanged);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Cursor = System.Windows.Forms.Cursors.Default;
            this.label21.Name = "label21";
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.MaxInputLength = 60;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle18;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn7
            // 
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.MaxInputLength = 60;
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            this.dataGridViewComboBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn8
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            // 
            // dataGridViewTextBoxColumn9
            // 
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn10
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
            this.dataGridViewTextBoxColumn10.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn11
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn11, "dataGridViewTextBoxColumn11");
            this.dataGridViewTextBoxColumn11.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            // 
            // dataGridViewTextBoxColumn12
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn12, "dataGridViewTextBoxColumn12");
            this.dataGridViewTextBoxColumn12.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            // 
            // dataGridViewCheckBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewCheckBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn2, "dataGridViewCheckBoxColumn2");
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            // 
            // dataGridViewCheckBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn3, "dataGridViewCheckBoxColumn3");
            this.dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            // 
            // dataGridViewCheckBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn4, "dataGridViewCheckBoxColumn4");
            this.dataGridViewCheckBoxColumn4.Name = "dataGridViewCheckBoxColumn4";
            // 
            // dataGridViewTextBoxColumn13
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn13, "dataGridViewTextBoxColumn13");
            this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            // 
            // DigitalProcessSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "DigitalProcessSettingsForm";
            this.tpTypeProtects.ResumeLayout(false);
            this.tpTypeProtects.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLineDelay)).EndInit();
            this.tpAlarmSettings.ResumeLayout(false);
            this.tpAlarmSettings.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.gbHfProtectAlarmParam.ResumeLayout(false);
            this.gbHfProtectAlarmParam.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udHfProtectSecureSignStockWarningLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ubHfProtectTimeManipulation)).EndInit();
            this.gbTransmitterAlarmParam.ResumeLayout(false);
            this.gbTransmitterAlarmParam.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udTransmAlarmSecureSignLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmFaultSecureSignalLevel)).EndInit();
            this.gbReceiverAlarmParam.ResumeLayout(false);
            this.gbReceiverAlarmParam.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverBlockSignalNoiseLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverWarningSignalNoiseLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSignalNoiseBlockingTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverSecureSignStockWarningLevel)).EndInit();
            this.tpTransmitter.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pnTransmParallel.ResumeLayout(false);
            this.pnTransmParallel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDurationCommand)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDelayTrackingCommand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDelayAllCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewTransmSignals)).EndInit();
            this.tpReceiver.ResumeLayout(false);
            this.tpReceiver.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udRecDelayAllCommands)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewReciverSignals)).EndInit();
            this.tpCommonParameters.ResumeLayout(false);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.gbAutoMode.ResumeLayout(false);
            this.pnAutoThresHold.ResumeLayout(false);
            this.pnAutoThresHold.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbAutoThresHold)).EndInit();
            this.pnAutoPeriod.ResumeLayout(false);
            this.pnAutoPeriod.PerformLayout();
            this.pnAutoMode.ResumeLayout(false);
            this.pnAutoMode.PerformLayout();
            this.gbParams.ResumeLayout(false);
            this.pnTransfTelem.ResumeLayout(false);
            this.pnTransfTelem.PerformLayout();
            this.pnReceiverTelem.ResumeLayout(false);
            this.pnReceiverTelem.PerformLayout();
            this.pnDeviceNum.ResumeLayout(false);
            this.pnDeviceNum.PerformLayout();
            this.pnLineType.ResumeLayout(false);
            this.pnLineType.PerformLayout();
            this.pnTransferMethod.ResumeLayout(false);
            this.pnTransferMethod.PerformLayout();
            this.pnCentralFreq.ResumeLayout(false);
            this.pnCentralFreq.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbCentralFreq)).EndInit();
            this.pnTransfCentralFreq.ResumeLayout(false);
            this.pnTransfCentralFreq.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransfCentralFreq)).EndInit();
            this.pnRecCentralFreq.ResumeLayout(false);
            this.pnRecCentralFreq.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecCentralFreq)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tpSettings.ResumeLayout(false);
            this.tpSettings.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.pnTwoRemoteStartSignal.ResumeLayout(false);
            this.pnTwoRemoteStartSignal.PerformLayout();
            this.pnRemoteStartSignal.ResumeLayout(false);
            this.pnRemoteStartSignal.PerformLayout();
            this.pnResetSignal.ResumeLayout(false);
            this.pnResetSignal.PerformLayout();
            this.pnStartSignal.ResumeLayout(false);
            this.pnStartSignal.PerformLayout();
            this.gbPowerOutput.ResumeLayout(false);
            this.pnPowerOutputBuild.ResumeLayout(false);
            this.pnPowerOutputBuild.PerformLayout();
            this.gbSensor.ResumeLayout(false);
            this.pnTwoAdditionalRough.ResumeLayout(false);
            this.pnTwoAdditionalRough.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTwoAdditionalRough)).EndInit();
            this.pnTwoSmoothRough.ResumeLayout(false);
            this.pnTwoSmoothRough.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTwoSmoothRough)).EndInit();
            this.pnFirstAdditionalRough.ResumeLayout(false);
            this.pnFirstAdditionalRough.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udFirstAdditionalRough)).EndInit();
            this.pnSmoothRough.ResumeLayout(false);
            this.pnSmoothRough.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udSmoothRough)).EndInit();
            this.pnStepRough.ResumeLayout(false);
            this.pnStepRough.PerformLayout();
            this.tpCompat.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.pnAttenuatorPulse.ResumeLayout(false);
            this.pnAttenuatorPulse.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbPulseAttenuator)).EndInit();
            this.pnStartDuration.ResumeLayout(false);
            this.pnStartDuration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbStartDuration)).EndInit();
            this.pnTypeAk.ResumeLayout(false);
            this.pnTypeAk.PerformLayout();
            this.pnExchangeProtocol.ResumeLayout(false);
            this.pnExchangeProtocol.PerformLayout();
            this.pnLineAk.ResumeLayout(false);
            this.pnLineAk.PerformLayout();
            this.pnRemoteDevice.ResumeLayout(false);
            this.pnRemoteDevice.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
