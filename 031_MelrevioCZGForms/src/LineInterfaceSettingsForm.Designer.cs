namespace Melrevio.CZGForms
{
    partial class LineInterfaceSettingsForm
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpCommonParameters = new System.Windows.Forms.TabPage();
            this.tpCommandSetOptions = new System.Windows.Forms.TabPage();
            this.tpCommandTable = new System.Windows.Forms.TabPage();
            this.tpMatrixCommand = new System.Windows.Forms.TabPage();
            this.tpTimeSlots = new System.Windows.Forms.TabPage();
            this.tpModuleSFP = new System.Windows.Forms.TabPage();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.gbLineInterfac = new System.Windows.Forms.GroupBox();
            this.cbEnableLineInterface = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbTypeLineInterface = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSyncLineInterface = new System.Windows.Forms.ComboBox();
            this.gbLoopTest = new System.Windows.Forms.GroupBox();
            this.cbEnableLoopbackTest = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.nbLoopbackTimeThresHold = new System.Windows.Forms.NumericUpDown();
            this.gbSpeed = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbSpeed = new System.Windows.Forms.ComboBox();
            this.cbDataByte = new System.Windows.Forms.Label();
            this.cbDataBytes = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbControlParity = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbTypeInterface = new System.Windows.Forms.ComboBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.cbByteShift = new System.Windows.Forms.CheckBox();
            this.gbLineInterfacTwo = new System.Windows.Forms.GroupBox();
            this.cbEnableLineInterfaceTwo = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cbTypeLineInterfaceTwo = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.cbSyncLineInterfaceTwo = new System.Windows.Forms.ComboBox();
            this.gbLoopTestTwo = new System.Windows.Forms.GroupBox();
            this.cbEnableLoopbackTestInterfTwo = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.nbLoopbackTimeThresHoldInterfTwo = new System.Windows.Forms.NumericUpDown();
            this.gbSpeedTwo = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbSpeedInterfTwo = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbDataBytesInterfTwo = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cbControlParityTwo = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cbTypeInterfaceTwo = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cbByteShiftTwo = new System.Windows.Forms.CheckBox();
            this.pnCommandSetParams33_48 = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.gbLine33_48_FirstInterface = new System.Windows.Forms.GroupBox();
            this.cbEnableCmdTransm3 = new System.Windows.Forms.CheckBox();
            this.cbEnableCmdRec3 = new System.Windows.Forms.CheckBox();
            this.nbTransmAddr3 = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddr3 = new System.Windows.Forms.NumericUpDown();
            this.cbCmdCount3 = new System.Windows.Forms.ComboBox();
            this.cbCmdReserv3 = new System.Windows.Forms.ComboBox();
            this.nbTransAddrReserv3 = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddrReserv3 = new System.Windows.Forms.NumericUpDown();
            this.gbLine33_48_SecondInterface = new System.Windows.Forms.GroupBox();
            this.cbEnableCmdTransm3SecondInterface = new System.Windows.Forms.CheckBox();
            this.cbEnableCmdRec3SecondInterface = new System.Windows.Forms.CheckBox();
            this.nbTransmAddr3SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddr3SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.cbCmdCount3SecondInterface = new System.Windows.Forms.ComboBox();
            this.cbCmdReserv3SecondInterface = new System.Windows.Forms.ComboBox();
            this.nbTransAddrReserv3SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddrReserv3SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.pnCommandSetParams17_32 = new System.Windows.Forms.Panel();
            this.gbCmdParams17_32 = new System.Windows.Forms.GroupBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.gbLine17_32_FirstInterface = new System.Windows.Forms.GroupBox();
            this.cbEnableCmdTransm2 = new System.Windows.Forms.CheckBox();
            this.cbEnableCmdRec2 = new System.Windows.Forms.CheckBox();
            this.nbTransmAddr2 = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddr2 = new System.Windows.Forms.NumericUpDown();
            this.cbCmdCount2 = new System.Windows.Forms.ComboBox();
            this.cbCmdReserv2 = new System.Windows.Forms.ComboBox();
            this.nbTransAddrReserv2 = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddrReserv2 = new System.Windows.Forms.NumericUpDown();
            this.gbLine17_32_SecondInterface = new System.Windows.Forms.GroupBox();
            this.cbEnableCmdTransm2SecondInterface = new System.Windows.Forms.CheckBox();
            this.cbEnableCmdRec2SecondInterface = new System.Windows.Forms.CheckBox();
            this.nbTransmAddr2SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddr2SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.cbCmdCount2SecondInterface = new System.Windows.Forms.ComboBox();
            this.cbCmdReserv2SecondInterface = new System.Windows.Forms.ComboBox();
            this.nbTransAddrReserv2SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddrReserv2SecondInterface = new System.Windows.Forms.NumericUpDown();
            this.pnCommandSetParams1_16 = new System.Windows.Forms.Panel();
            this.gbCmdParams1_16 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.gbLine1_16_FirstInterface = new System.Windows.Forms.GroupBox();
            this.cbEnableCmdTransm = new System.Windows.Forms.CheckBox();
            this.cbEnableCmdRec = new System.Windows.Forms.CheckBox();
            this.nbTransmAddr = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddr = new System.Windows.Forms.NumericUpDown();
            this.cbCmdCount = new System.Windows.Forms.ComboBox();
            this.cbCmdReserv = new System.Windows.Forms.ComboBox();
            this.nbTransAddrReserv = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddrReserv = new System.Windows.Forms.NumericUpDown();
            this.gbLine1_16_SecondInterface = new System.Windows.Forms.GroupBox();
            this.cbEnableCmdTransmSecondInterface = new System.Windows.Forms.CheckBox();
            this.cbEnableCmdRecSecondInterface = new System.Windows.Forms.CheckBox();
            this.nbTransmAddrSecondInterface = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddrSecondInterface = new System.Windows.Forms.NumericUpDown();
            this.cbCmdCountSecondInterface = new System.Windows.Forms.ComboBox();
            this.cbCmdReservSecondInterface = new System.Windows.Forms.ComboBox();
            this.nbTransAddrReservSecondInterface = new System.Windows.Forms.NumericUpDown();
            this.nbRecAddrReservSecondInterface = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnCommandTable = new System.Windows.Forms.Panel();
            this.panelLineInterfaceSettings = new System.Windows.Forms.Panel();
            this.btnResetDefaultLineInterface1 = new System.Windows.Forms.Button();
            this.panelLineInterfaceTransferDuration = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.udDurationAllCommandLine1 = new System.Windows.Forms.NumericUpDown();
            this.btnSetTransferDelayLine1ForCommands = new System.Windows.Forms.Button();
            this.panelSecondLineInterfaceSettings = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.panelSecondLineInterfaceTransferDuration = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.udDurationAllCommandLine2 = new System.Windows.Forms.NumericUpDown();
            this.btnSetTransferDelayLine2ForCommands = new System.Windows.Forms.Button();
            this.gbSecondInterfaceCommand = new System.Windows.Forms.GroupBox();
            this.lbSecondCommand = new System.Windows.Forms.Label();
            this.linkLbSecondCommand = new System.Windows.Forms.LinkLabel();
            this.clmnCmdNoTwo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRecInOutTwo = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnTransferInOutTwo = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnTransferModeTwo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnTransferDurationTwo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnInputBindingTwo = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dtGrdViewCommandsSecondLineInterface = new System.Windows.Forms.DataGridView();
            this.gbFirstInterfaceCommand = new System.Windows.Forms.GroupBox();
            this.lbFirstCommand = new System.Windows.Forms.Label();
            this.linkLbFirstCommand = new System.Windows.Forms.LinkLabel();
            this.clmnCmdNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRecInOut = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnTransferInOut = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnTransferMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnTransferDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnInputBinding = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dtGrdViewCommandsLineInterface = new System.Windows.Forms.DataGridView();
            this.pnMatrix = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnAddSignals = new System.Windows.Forms.Button();
            this.btnDefaultSetting = new System.Windows.Forms.Button();
            this.groupBoxMatrix = new System.Windows.Forms.GroupBox();
            this.lbMatrix = new System.Windows.Forms.Label();
            this.linkMatrix = new System.Windows.Forms.LinkLabel();
            this.dataGridViewMatrix = new Melrevio.CZGForms.Controls.DataGridViewMatrix();
            this.toolStripMatrixInputs = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnSettingsTimeSlot = new System.Windows.Forms.Panel();
            this.pnFirstSettingsTimeSlot = new System.Windows.Forms.Panel();
            this.btnSetDefaultFirstInterface = new System.Windows.Forms.Button();
            this.pnSecondSettingsTimeSlot = new System.Windows.Forms.Panel();
            this.btnSetDefaultSecondInterface = new System.Windows.Forms.Button();
            this.gbSecondInterfaceTimeSlots = new System.Windows.Forms.GroupBox();
            this.lbSecondTimeSlot = new System.Windows.Forms.Label();
            this.linkLbSecondTimeSlot = new System.Windows.Forms.LinkLabel();
            this.clmnSecondTimeSlot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxNoCacheColumn1 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn2 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn3 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn4 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn5 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn6 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnSecondTelemehanic = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn8 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn9 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn10 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn11 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn12 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn13 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn14 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn15 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn16 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn17 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn18 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dataGridViewCheckBoxNoCacheColumn19 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.dtGrdVwSecondInterfaceTimeSlot = new System.Windows.Forms.DataGridView();
            this.gbFirstInterfaceTimeSlots = new System.Windows.Forms.GroupBox();
            this.lbFirstTimeSlot = new System.Windows.Forms.Label();
            this.linkLbFirstTimeSlot = new System.Windows.Forms.LinkLabel();
            this.clmnFirstTimeSlot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnFirstCommand_1_16 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstCommand_17_32 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstCommand_33_48 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstCommand_49_64 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstCommand_65_80 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstCommand_81_96 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstTelemehanic = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservFirstCommand_1_16 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservFirstCommand_17_32 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservFirstCommand_33_48 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservFirstCommand_49_64 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservFirstCommand_65_80 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservFirstCommand_81_96 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservTwoCommand_1_16 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservTwoCommand_17_32 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservTwoCommand_33_48 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservTwoCommand_49_64 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservTwoCommand_65_80 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFirstReservTwoCommand_81_96 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnInputResource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtGrdVwFirstInterfaceTimeSlot = new System.Windows.Forms.DataGridView();
            this.clmnTypeTsSrc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTypeTsMatrix = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnIndexOfModule = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnIndexOfPart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gbFirstInOutFunction = new System.Windows.Forms.GroupBox();
            this.cbFirstInOutFunction = new System.Windows.Forms.CheckBox();
            this.gbSecondInOutFunction = new System.Windows.Forms.GroupBox();
            this.cbSecondInOutFunction = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.gbTempFirstLineInterface = new System.Windows.Forms.GroupBox();
            this.cbFirstTempControl = new System.Windows.Forms.CheckBox();
            this.cbFirstTempSetting = new System.Windows.Forms.ComboBox();
            this.nbFirstTempThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstTempThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstTempThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbFirstTempThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.gbTempSecondLineInterface = new System.Windows.Forms.GroupBox();
            this.cbSecondTempControl = new System.Windows.Forms.CheckBox();
            this.cbSecondTempSetting = new System.Windows.Forms.ComboBox();
            this.nbSecondTempThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondTempThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondTempThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbSecondTempThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.gbVoltageFirstLineInterface = new System.Windows.Forms.GroupBox();
            this.cbFirstVoltageControl = new System.Windows.Forms.CheckBox();
            this.cbFirstVoltageSetting = new System.Windows.Forms.ComboBox();
            this.nbFirstVoltageThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstVoltageThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstVoltageThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbFirstVoltageThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.gbVoltageSecondLineInterface = new System.Windows.Forms.GroupBox();
            this.cbSecondVoltageControl = new System.Windows.Forms.CheckBox();
            this.cbSecondVoltageSetting = new System.Windows.Forms.ComboBox();
            this.nbSecondVoltageThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondVoltageThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondVoltageThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbSecondVoltageThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.gbCurrentFirstLineInterface = new System.Windows.Forms.GroupBox();
            this.cbFirstCurrentControl = new System.Windows.Forms.CheckBox();
            this.cbFirstCurrentSetting = new System.Windows.Forms.ComboBox();
            this.nbFirstCurrentThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstCurrentThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstCurrentThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbFirstCurrentThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.gbCurrentSecondLineInterface = new System.Windows.Forms.GroupBox();
            this.cbSecondCurrentControl = new System.Windows.Forms.CheckBox();
            this.cbSecondCurrentSetting = new System.Windows.Forms.ComboBox();
            this.nbSecondCurrentThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondCurrentThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondCurrentThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbSecondCurrentThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.gbTransmitterPowerFirstLineInterface = new System.Windows.Forms.GroupBox();
            this.cbFirstTransmitterPowerControl = new System.Windows.Forms.CheckBox();
            this.cbFirstTransmitterPowerSetting = new System.Windows.Forms.ComboBox();
            this.nbFirstTransmitterPowerThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstTransmitterPowerThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstTransmitterPowerThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbFirstTransmitterPowerThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.gbTransmitterPowerSecondLineInterface = new System.Windows.Forms.GroupBox();
            this.cbSecondTransmitterPowerControl = new System.Windows.Forms.CheckBox();
            this.cbSecondTransmitterPowerSetting = new System.Windows.Forms.ComboBox();
            this.nbSecondTransmitterPowerThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondTransmitterPowerThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondTransmitterPowerThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbSecondTransmitterPowerThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.gbReceiverPowerFirstLineInterface = new System.Windows.Forms.GroupBox();
            this.cbFirstReceiverPowerControl = new System.Windows.Forms.CheckBox();
            this.cbFirstReceiverPowerSetting = new System.Windows.Forms.ComboBox();
            this.nbFirstReceiverPowerThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstReceiverPowerThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbFirstReceiverPowerThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbFirstReceiverPowerThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.gbReceiverPowerSecondLineInterface = new System.Windows.Forms.GroupBox();
            this.cbSecondReceiverPowerControl = new System.Windows.Forms.CheckBox();
            this.cbSecondReceiverPowerSetting = new System.Windows.Forms.ComboBox();
            this.nbSecondReceiverPowerThresHoldUpErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondReceiverPowerThresHoldDownErr = new System.Windows.Forms.NumericUpDown();
            this.nbSecondReceiverPowerThresHoldUpWarn = new System.Windows.Forms.NumericUpDown();
            this.nbSecondReceiverPowerThresHoldDownWarn = new System.Windows.Forms.NumericUpDown();
            this.tabControl.SuspendLayout();
            this.tpCommonParameters.SuspendLayout();
            this.tpCommandSetOptions.SuspendLayout();
            this.tpCommandTable.SuspendLayout();
            this.tpMatrixCommand.SuspendLayout();
            this.tpTimeSlots.SuspendLayout();
            this.tpModuleSFP.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.gbLineInterfac.SuspendLayout();
            this.gbLoopTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLoopbackTimeThresHold)).BeginInit();
            this.gbSpeed.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.gbLineInterfacTwo.SuspendLayout();
            this.gbLoopTestTwo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLoopbackTimeThresHoldInterfTwo)).BeginInit();
            this.gbSpeedTwo.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.pnCommandSetParams33_48.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gbLine33_48_FirstInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv3)).BeginInit();
            this.gbLine33_48_SecondInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr3SecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr3SecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv3SecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv3SecondInterface)).BeginInit();
            this.pnCommandSetParams17_32.SuspendLayout();
            this.gbCmdParams17_32.SuspendLayout();
            this.gbLine17_32_FirstInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv2)).BeginInit();
            this.gbLine17_32_SecondInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr2SecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr2SecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv2SecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv2SecondInterface)).BeginInit();
            this.pnCommandSetParams1_16.SuspendLayout();
            this.gbCmdParams1_16.SuspendLayout();
            this.gbLine1_16_FirstInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv)).BeginInit();
            this.gbLine1_16_SecondInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddrSecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrSecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReservSecondInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReservSecondInterface)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnCommandTable.SuspendLayout();
            this.panelLineInterfaceSettings.SuspendLayout();
            this.panelLineInterfaceTransferDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDurationAllCommandLine1)).BeginInit();
            this.panelSecondLineInterfaceSettings.SuspendLayout();
            this.panelSecondLineInterfaceTransferDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDurationAllCommandLine2)).BeginInit();
            this.gbSecondInterfaceCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewCommandsSecondLineInterface)).BeginInit();
            this.gbFirstInterfaceCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewCommandsLineInterface)).BeginInit();
            this.pnMatrix.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMatrix)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnSettingsTimeSlot.SuspendLayout();
            this.pnFirstSettingsTimeSlot.SuspendLayout();
            this.pnSecondSettingsTimeSlot.SuspendLayout();
            this.gbSecondInterfaceTimeSlots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwSecondInterfaceTimeSlot)).BeginInit();
            this.gbFirstInterfaceTimeSlots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwFirstInterfaceTimeSlot)).BeginInit();
            this.panel4.SuspendLayout();
            this.gbFirstInOutFunction.SuspendLayout();
            this.gbSecondInOutFunction.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbTempFirstLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldDownWarn)).BeginInit();
            this.gbTempSecondLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldDownWarn)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.gbVoltageFirstLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldDownWarn)).BeginInit();
            this.gbVoltageSecondLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldDownWarn)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.gbCurrentFirstLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldDownWarn)).BeginInit();
            this.gbCurrentSecondLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldDownWarn)).BeginInit();
            this.groupBox11.SuspendLayout();
            this.gbTransmitterPowerFirstLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldDownWarn)).BeginInit();
            this.gbTransmitterPowerSecondLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldDownWarn)).BeginInit();
            this.groupBox14.SuspendLayout();
            this.gbReceiverPowerFirstLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldDownWarn)).BeginInit();
            this.gbReceiverPowerSecondLineInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldUpErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldDownErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldUpWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldDownWarn)).BeginInit();
            this.SuspendLayout();
            // tabControl
            this.tabControl.Controls.Add(this.tpCommonParameters);
            this.tabControl.Controls.Add(this.tpCommandSetOptions);
            this.tabControl.Controls.Add(this.tpCommandTable);
            this.tabControl.Controls.Add(this.tpMatrixCommand);
            this.tabControl.Controls.Add(this.tpTimeSlots);
            this.tabControl.Controls.Add(this.tpModuleSFP);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(900, 640);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // tpCommonParameters
            this.tpCommonParameters.Controls.Add(this.mainTableLayoutPanel);
            this.tpCommonParameters.Location = new System.Drawing.Point(4, 22);
            this.tpCommonParameters.Name = "tpCommonParameters";
            this.tpCommonParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommonParameters.Size = new System.Drawing.Size(892, 614);
            this.tpCommonParameters.TabIndex = 0;
            this.tpCommonParameters.Text = "General parameters";
            this.tpCommonParameters.UseVisualStyleBackColor = true;
            // tpCommandSetOptions
            this.tpCommandSetOptions.Controls.Add(this.pnCommandSetParams33_48);
            this.tpCommandSetOptions.Controls.Add(this.pnCommandSetParams17_32);
            this.tpCommandSetOptions.Controls.Add(this.pnCommandSetParams1_16);
            this.tpCommandSetOptions.AutoScroll = true;
            this.tpCommandSetOptions.Location = new System.Drawing.Point(4, 22);
            this.tpCommandSetOptions.Name = "tpCommandSetOptions";
            this.tpCommandSetOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommandSetOptions.Size = new System.Drawing.Size(892, 614);
            this.tpCommandSetOptions.TabIndex = 1;
            this.tpCommandSetOptions.Text = "Command set parameters";
            this.tpCommandSetOptions.UseVisualStyleBackColor = true;
            // tpCommandTable
            this.tpCommandTable.Controls.Add(this.panel1);
            this.tpCommandTable.Controls.Add(this.pnCommandTable);
            this.tpCommandTable.Location = new System.Drawing.Point(4, 22);
            this.tpCommandTable.Name = "tpCommandTable";
            this.tpCommandTable.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommandTable.Size = new System.Drawing.Size(892, 614);
            this.tpCommandTable.TabIndex = 2;
            this.tpCommandTable.Text = "Command settings";
            this.tpCommandTable.UseVisualStyleBackColor = true;
            // tpMatrixCommand
            this.tpMatrixCommand.Controls.Add(this.pnMatrix);
            this.tpMatrixCommand.Controls.Add(this.panel3);
            this.tpMatrixCommand.Location = new System.Drawing.Point(4, 22);
            this.tpMatrixCommand.Name = "tpMatrixCommand";
            this.tpMatrixCommand.Padding = new System.Windows.Forms.Padding(3);
            this.tpMatrixCommand.Size = new System.Drawing.Size(892, 614);
            this.tpMatrixCommand.TabIndex = 3;
            this.tpMatrixCommand.Text = "Command matrix";
            this.tpMatrixCommand.UseVisualStyleBackColor = true;
            // tpTimeSlots
            this.tpTimeSlots.Controls.Add(this.panel2);
            this.tpTimeSlots.Controls.Add(this.pnSettingsTimeSlot);
            this.tpTimeSlots.Location = new System.Drawing.Point(4, 22);
            this.tpTimeSlots.Name = "tpTimeSlots";
            this.tpTimeSlots.Padding = new System.Windows.Forms.Padding(3);
            this.tpTimeSlots.Size = new System.Drawing.Size(892, 614);
            this.tpTimeSlots.TabIndex = 4;
            this.tpTimeSlots.Text = "Time slots";
            this.tpTimeSlots.UseVisualStyleBackColor = true;
            // tpModuleSFP
            this.tpModuleSFP.Controls.Add(this.panel4);
            this.tpModuleSFP.Location = new System.Drawing.Point(4, 22);
            this.tpModuleSFP.Name = "tpModuleSFP";
            this.tpModuleSFP.Padding = new System.Windows.Forms.Padding(3);
            this.tpModuleSFP.Size = new System.Drawing.Size(892, 614);
            this.tpModuleSFP.TabIndex = 5;
            this.tpModuleSFP.Text = "SFP module";
            this.tpModuleSFP.UseVisualStyleBackColor = true;
            // mainTableLayoutPanel
            this.mainTableLayoutPanel.ColumnCount = 2;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTableLayoutPanel.Controls.Add(this.gbLineInterfac, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.gbLineInterfacTwo, 1, 0);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 1;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(886, 608);
            this.mainTableLayoutPanel.TabIndex = 0;
            // gbLineInterfac
            this.gbLineInterfac.Controls.Add(this.cbEnableLineInterface);
            this.gbLineInterfac.Controls.Add(this.label1);
            this.gbLineInterfac.Controls.Add(this.cbTypeLineInterface);
            this.gbLineInterfac.Controls.Add(this.label2);
            this.gbLineInterfac.Controls.Add(this.cbSyncLineInterface);
            this.gbLineInterfac.Controls.Add(this.gbLoopTest);
            this.gbLineInterfac.Controls.Add(this.gbSpeed);
            this.gbLineInterfac.Controls.Add(this.groupBox7);
            this.gbLineInterfac.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLineInterfac.Location = new System.Drawing.Point(3, 3);
            this.gbLineInterfac.Name = "gbLineInterfac";
            this.gbLineInterfac.Size = new System.Drawing.Size(437, 602);
            this.gbLineInterfac.TabIndex = 1;
            this.gbLineInterfac.TabStop = false;
            this.gbLineInterfac.Text = "Line interface 1";
            // cbEnableLineInterface
            this.cbEnableLineInterface.AutoSize = true;
            this.cbEnableLineInterface.Location = new System.Drawing.Point(12, 22);
            this.cbEnableLineInterface.Name = "cbEnableLineInterface";
            this.cbEnableLineInterface.TabIndex = 2;
            this.cbEnableLineInterface.Text = "Enable line interface";
            this.cbEnableLineInterface.UseVisualStyleBackColor = true;
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 52);
            this.label1.Name = "label1";
            this.label1.Text = "Line interface type";
            // cbTypeLineInterface
            this.cbTypeLineInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypeLineInterface.FormattingEnabled = true;
            this.cbTypeLineInterface.Location = new System.Drawing.Point(200, 49);
            this.cbTypeLineInterface.Name = "cbTypeLineInterface";
            this.cbTypeLineInterface.Size = new System.Drawing.Size(220, 21);
            this.cbTypeLineInterface.TabIndex = 3;
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 80);
            this.label2.Name = "label2";
            this.label2.Text = "Synchronization";
            // cbSyncLineInterface
            this.cbSyncLineInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncLineInterface.FormattingEnabled = true;
            this.cbSyncLineInterface.Location = new System.Drawing.Point(200, 77);
            this.cbSyncLineInterface.Name = "cbSyncLineInterface";
            this.cbSyncLineInterface.Size = new System.Drawing.Size(220, 21);
            this.cbSyncLineInterface.TabIndex = 4;
            // gbLoopTest
            this.gbLoopTest.Controls.Add(this.cbEnableLoopbackTest);
            this.gbLoopTest.Controls.Add(this.label16);
            this.gbLoopTest.Controls.Add(this.nbLoopbackTimeThresHold);
            this.gbLoopTest.Location = new System.Drawing.Point(6, 108);
            this.gbLoopTest.Name = "gbLoopTest";
            this.gbLoopTest.Size = new System.Drawing.Size(428, 76);
            this.gbLoopTest.TabIndex = 5;
            this.gbLoopTest.TabStop = false;
            this.gbLoopTest.Text = "Loopback test";
            // cbEnableLoopbackTest
            this.cbEnableLoopbackTest.AutoSize = true;
            this.cbEnableLoopbackTest.Location = new System.Drawing.Point(10, 22);
            this.cbEnableLoopbackTest.Name = "cbEnableLoopbackTest";
            this.cbEnableLoopbackTest.TabIndex = 6;
            this.cbEnableLoopbackTest.Text = "Enable loopback test";
            this.cbEnableLoopbackTest.UseVisualStyleBackColor = true;
            // label16
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 48);
            this.label16.Name = "label16";
            this.label16.Text = "Time threshold, s";
            // nbLoopbackTimeThresHold
            this.nbLoopbackTimeThresHold.Location = new System.Drawing.Point(194, 46);
            this.nbLoopbackTimeThresHold.Name = "nbLoopbackTimeThresHold";
            this.nbLoopbackTimeThresHold.Size = new System.Drawing.Size(80, 20);
            this.nbLoopbackTimeThresHold.TabIndex = 7;
            // gbSpeed
            this.gbSpeed.Controls.Add(this.label6);
            this.gbSpeed.Controls.Add(this.cbSpeed);
            this.gbSpeed.Controls.Add(this.cbDataByte);
            this.gbSpeed.Controls.Add(this.cbDataBytes);
            this.gbSpeed.Controls.Add(this.label9);
            this.gbSpeed.Controls.Add(this.cbControlParity);
            this.gbSpeed.Controls.Add(this.label3);
            this.gbSpeed.Controls.Add(this.cbTypeInterface);
            this.gbSpeed.Location = new System.Drawing.Point(6, 190);
            this.gbSpeed.Name = "gbSpeed";
            this.gbSpeed.Size = new System.Drawing.Size(428, 136);
            this.gbSpeed.TabIndex = 8;
            this.gbSpeed.TabStop = false;
            this.gbSpeed.Text = "Telemechanics";
            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 24);
            this.label6.Name = "label6";
            this.label6.Text = "Speed";
            // cbSpeed
            this.cbSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpeed.FormattingEnabled = true;
            this.cbSpeed.Location = new System.Drawing.Point(194, 21);
            this.cbSpeed.Name = "cbSpeed";
            this.cbSpeed.Size = new System.Drawing.Size(220, 21);
            this.cbSpeed.TabIndex = 9;
            // cbDataByte
            this.cbDataByte.AutoSize = true;
            this.cbDataByte.Location = new System.Drawing.Point(10, 52);
            this.cbDataByte.Name = "cbDataByte";
            this.cbDataByte.Text = "Data bits";
            // cbDataBytes
            this.cbDataBytes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataBytes.FormattingEnabled = true;
            this.cbDataBytes.Location = new System.Drawing.Point(194, 49);
            this.cbDataBytes.Name = "cbDataBytes";
            this.cbDataBytes.Size = new System.Drawing.Size(220, 21);
            this.cbDataBytes.TabIndex = 10;
            // label9
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 80);
            this.label9.Name = "label9";
            this.label9.Text = "Parity control";
            // cbControlParity
            this.cbControlParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbControlParity.FormattingEnabled = true;
            this.cbControlParity.Location = new System.Drawing.Point(194, 77);
            this.cbControlParity.Name = "cbControlParity";
            this.cbControlParity.Size = new System.Drawing.Size(220, 21);
            this.cbControlParity.TabIndex = 11;
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 108);
            this.label3.Name = "label3";
            this.label3.Text = "Interface type";
            // cbTypeInterface
            this.cbTypeInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypeInterface.FormattingEnabled = true;
            this.cbTypeInterface.Location = new System.Drawing.Point(194, 105);
            this.cbTypeInterface.Name = "cbTypeInterface";
            this.cbTypeInterface.Size = new System.Drawing.Size(220, 21);
            this.cbTypeInterface.TabIndex = 12;
            // groupBox7
            this.groupBox7.Controls.Add(this.cbByteShift);
            this.groupBox7.Location = new System.Drawing.Point(6, 332);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(428, 50);
            this.groupBox7.TabIndex = 13;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Compatibility";
            // cbByteShift
            this.cbByteShift.AutoSize = true;
            this.cbByteShift.Location = new System.Drawing.Point(10, 22);
            this.cbByteShift.Name = "cbByteShift";
            this.cbByteShift.TabIndex = 14;
            this.cbByteShift.Text = "Byte shift";
            this.cbByteShift.UseVisualStyleBackColor = true;
            // gbLineInterfacTwo
            this.gbLineInterfacTwo.Controls.Add(this.cbEnableLineInterfaceTwo);
            this.gbLineInterfacTwo.Controls.Add(this.label27);
            this.gbLineInterfacTwo.Controls.Add(this.cbTypeLineInterfaceTwo);
            this.gbLineInterfacTwo.Controls.Add(this.label28);
            this.gbLineInterfacTwo.Controls.Add(this.cbSyncLineInterfaceTwo);
            this.gbLineInterfacTwo.Controls.Add(this.gbLoopTestTwo);
            this.gbLineInterfacTwo.Controls.Add(this.gbSpeedTwo);
            this.gbLineInterfacTwo.Controls.Add(this.groupBox8);
            this.gbLineInterfacTwo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLineInterfacTwo.Location = new System.Drawing.Point(3, 3);
            this.gbLineInterfacTwo.Name = "gbLineInterfacTwo";
            this.gbLineInterfacTwo.Size = new System.Drawing.Size(437, 602);
            this.gbLineInterfacTwo.TabIndex = 15;
            this.gbLineInterfacTwo.TabStop = false;
            this.gbLineInterfacTwo.Text = "Line interface 2";
            // cbEnableLineInterfaceTwo
            this.cbEnableLineInterfaceTwo.AutoSize = true;
            this.cbEnableLineInterfaceTwo.Location = new System.Drawing.Point(12, 22);
            this.cbEnableLineInterfaceTwo.Name = "cbEnableLineInterfaceTwo";
            this.cbEnableLineInterfaceTwo.TabIndex = 16;
            this.cbEnableLineInterfaceTwo.Text = "Enable line interface";
            this.cbEnableLineInterfaceTwo.UseVisualStyleBackColor = true;
            // label27
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(12, 52);
            this.label27.Name = "label27";
            this.label27.Text = "Line interface type";
            // cbTypeLineInterfaceTwo
            this.cbTypeLineInterfaceTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypeLineInterfaceTwo.FormattingEnabled = true;
            this.cbTypeLineInterfaceTwo.Location = new System.Drawing.Point(200, 49);
            this.cbTypeLineInterfaceTwo.Name = "cbTypeLineInterfaceTwo";
            this.cbTypeLineInterfaceTwo.Size = new System.Drawing.Size(220, 21);
            this.cbTypeLineInterfaceTwo.TabIndex = 17;
            // label28
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(12, 80);
            this.label28.Name = "label28";
            this.label28.Text = "Synchronization";
            // cbSyncLineInterfaceTwo
            this.cbSyncLineInterfaceTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncLineInterfaceTwo.FormattingEnabled = true;
            this.cbSyncLineInterfaceTwo.Location = new System.Drawing.Point(200, 77);
            this.cbSyncLineInterfaceTwo.Name = "cbSyncLineInterfaceTwo";
            this.cbSyncLineInterfaceTwo.Size = new System.Drawing.Size(220, 21);
            this.cbSyncLineInterfaceTwo.TabIndex = 18;
            // gbLoopTestTwo
            this.gbLoopTestTwo.Controls.Add(this.cbEnableLoopbackTestInterfTwo);
            this.gbLoopTestTwo.Controls.Add(this.label8);
            this.gbLoopTestTwo.Controls.Add(this.nbLoopbackTimeThresHoldInterfTwo);
            this.gbLoopTestTwo.Location = new System.Drawing.Point(6, 108);
            this.gbLoopTestTwo.Name = "gbLoopTestTwo";
            this.gbLoopTestTwo.Size = new System.Drawing.Size(428, 76);
            this.gbLoopTestTwo.TabIndex = 19;
            this.gbLoopTestTwo.TabStop = false;
            this.gbLoopTestTwo.Text = "Loopback test";
            // cbEnableLoopbackTestInterfTwo
            this.cbEnableLoopbackTestInterfTwo.AutoSize = true;
            this.cbEnableLoopbackTestInterfTwo.Location = new System.Drawing.Point(10, 22);
            this.cbEnableLoopbackTestInterfTwo.Name = "cbEnableLoopbackTestInterfTwo";
            this.cbEnableLoopbackTestInterfTwo.TabIndex = 20;
            this.cbEnableLoopbackTestInterfTwo.Text = "Enable loopback test";
            this.cbEnableLoopbackTestInterfTwo.UseVisualStyleBackColor = true;
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 48);
            this.label8.Name = "label8";
            this.label8.Text = "Time threshold, s";
            // nbLoopbackTimeThresHoldInterfTwo
            this.nbLoopbackTimeThresHoldInterfTwo.Location = new System.Drawing.Point(194, 46);
            this.nbLoopbackTimeThresHoldInterfTwo.Name = "nbLoopbackTimeThresHoldInterfTwo";
            this.nbLoopbackTimeThresHoldInterfTwo.Size = new System.Drawing.Size(80, 20);
            this.nbLoopbackTimeThresHoldInterfTwo.TabIndex = 21;
            // gbSpeedTwo
            this.gbSpeedTwo.Controls.Add(this.label10);
            this.gbSpeedTwo.Controls.Add(this.cbSpeedInterfTwo);
            this.gbSpeedTwo.Controls.Add(this.label11);
            this.gbSpeedTwo.Controls.Add(this.cbDataBytesInterfTwo);
            this.gbSpeedTwo.Controls.Add(this.label12);
            this.gbSpeedTwo.Controls.Add(this.cbControlParityTwo);
            this.gbSpeedTwo.Controls.Add(this.label13);
            this.gbSpeedTwo.Controls.Add(this.cbTypeInterfaceTwo);
            this.gbSpeedTwo.Location = new System.Drawing.Point(6, 190);
            this.gbSpeedTwo.Name = "gbSpeedTwo";
            this.gbSpeedTwo.Size = new System.Drawing.Size(428, 136);
            this.gbSpeedTwo.TabIndex = 22;
            this.gbSpeedTwo.TabStop = false;
            this.gbSpeedTwo.Text = "Telemechanics";
            // label10
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 24);
            this.label10.Name = "label10";
            this.label10.Text = "Speed";
            // cbSpeedInterfTwo
            this.cbSpeedInterfTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpeedInterfTwo.FormattingEnabled = true;
            this.cbSpeedInterfTwo.Location = new System.Drawing.Point(194, 21);
            this.cbSpeedInterfTwo.Name = "cbSpeedInterfTwo";
            this.cbSpeedInterfTwo.Size = new System.Drawing.Size(220, 21);
            this.cbSpeedInterfTwo.TabIndex = 23;
            // label11
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 52);
            this.label11.Name = "label11";
            this.label11.Text = "Data bits";
            // cbDataBytesInterfTwo
            this.cbDataBytesInterfTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataBytesInterfTwo.FormattingEnabled = true;
            this.cbDataBytesInterfTwo.Location = new System.Drawing.Point(194, 49);
            this.cbDataBytesInterfTwo.Name = "cbDataBytesInterfTwo";
            this.cbDataBytesInterfTwo.Size = new System.Drawing.Size(220, 21);
            this.cbDataBytesInterfTwo.TabIndex = 24;
            // label12
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 80);
            this.label12.Name = "label12";
            this.label12.Text = "Parity control";
            // cbControlParityTwo
            this.cbControlParityTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbControlParityTwo.FormattingEnabled = true;
            this.cbControlParityTwo.Location = new System.Drawing.Point(194, 77);
            this.cbControlParityTwo.Name = "cbControlParityTwo";
            this.cbControlParityTwo.Size = new System.Drawing.Size(220, 21);
            this.cbControlParityTwo.TabIndex = 25;
            // label13
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 108);
            this.label13.Name = "label13";
            this.label13.Text = "Interface type";
            // cbTypeInterfaceTwo
            this.cbTypeInterfaceTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypeInterfaceTwo.FormattingEnabled = true;
            this.cbTypeInterfaceTwo.Location = new System.Drawing.Point(194, 105);
            this.cbTypeInterfaceTwo.Name = "cbTypeInterfaceTwo";
            this.cbTypeInterfaceTwo.Size = new System.Drawing.Size(220, 21);
            this.cbTypeInterfaceTwo.TabIndex = 26;
            // groupBox8
            this.groupBox8.Controls.Add(this.cbByteShiftTwo);
            this.groupBox8.Location = new System.Drawing.Point(6, 332);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(428, 50);
            this.groupBox8.TabIndex = 27;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Compatibility";
            // cbByteShiftTwo
            this.cbByteShiftTwo.AutoSize = true;
            this.cbByteShiftTwo.Location = new System.Drawing.Point(10, 22);
            this.cbByteShiftTwo.Name = "cbByteShiftTwo";
            this.cbByteShiftTwo.TabIndex = 28;
            this.cbByteShiftTwo.Text = "Byte shift";
            this.cbByteShiftTwo.UseVisualStyleBackColor = true;
            // pnCommandSetParams33_48
            this.pnCommandSetParams33_48.Controls.Add(this.groupBox4);
            this.pnCommandSetParams33_48.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCommandSetParams33_48.Location = new System.Drawing.Point(0, 0);
            this.pnCommandSetParams33_48.Name = "pnCommandSetParams33_48";
            this.pnCommandSetParams33_48.Size = new System.Drawing.Size(700, 255);
            this.pnCommandSetParams33_48.TabIndex = 2;
            // groupBox4
            this.groupBox4.Controls.Add(this.label60);
            this.groupBox4.Controls.Add(this.label61);
            this.groupBox4.Controls.Add(this.label62);
            this.groupBox4.Controls.Add(this.label63);
            this.groupBox4.Controls.Add(this.label64);
            this.groupBox4.Controls.Add(this.label65);
            this.groupBox4.Controls.Add(this.label66);
            this.groupBox4.Controls.Add(this.label67);
            this.groupBox4.Controls.Add(this.gbLine33_48_FirstInterface);
            this.groupBox4.Controls.Add(this.gbLine33_48_SecondInterface);
            this.groupBox4.Location = new System.Drawing.Point(0, 5);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(690, 248);
            this.groupBox4.TabIndex = 29;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Command set parameters 33 48";
            // label60
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(10, 41);
            this.label60.Name = "label60";
            this.label60.Text = "Enable transmission";
            // label61
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(10, 66);
            this.label61.Name = "label61";
            this.label61.Text = "Enable reception";
            // label62
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(10, 91);
            this.label62.Name = "label62";
            this.label62.Text = "Transmission address";
            // label63
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(10, 116);
            this.label63.Name = "label63";
            this.label63.Text = "Reception address";
            // label64
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(10, 141);
            this.label64.Name = "label64";
            this.label64.Text = "Command mode";
            // label65
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(10, 166);
            this.label65.Name = "label65";
            this.label65.Text = "Reserve";
            // label66
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(10, 191);
            this.label66.Name = "label66";
            this.label66.Text = "Reserve transmission address";
            // label67
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(10, 216);
            this.label67.Name = "label67";
            this.label67.Text = "Reserve reception address";
            // gbLine33_48_FirstInterface
            this.gbLine33_48_FirstInterface.Controls.Add(this.cbEnableCmdTransm3);
            this.gbLine33_48_FirstInterface.Controls.Add(this.cbEnableCmdRec3);
            this.gbLine33_48_FirstInterface.Controls.Add(this.nbTransmAddr3);
            this.gbLine33_48_FirstInterface.Controls.Add(this.nbRecAddr3);
            this.gbLine33_48_FirstInterface.Controls.Add(this.cbCmdCount3);
            this.gbLine33_48_FirstInterface.Controls.Add(this.cbCmdReserv3);
            this.gbLine33_48_FirstInterface.Controls.Add(this.nbTransAddrReserv3);
            this.gbLine33_48_FirstInterface.Controls.Add(this.nbRecAddrReserv3);
            this.gbLine33_48_FirstInterface.Location = new System.Drawing.Point(260, 16);
            this.gbLine33_48_FirstInterface.Name = "gbLine33_48_FirstInterface";
            this.gbLine33_48_FirstInterface.Size = new System.Drawing.Size(200, 226);
            this.gbLine33_48_FirstInterface.TabIndex = 30;
            this.gbLine33_48_FirstInterface.TabStop = false;
            this.gbLine33_48_FirstInterface.Text = "Line interface 1";
            // cbEnableCmdTransm3
            this.cbEnableCmdTransm3.AutoSize = true;
            this.cbEnableCmdTransm3.Location = new System.Drawing.Point(10, 22);
            this.cbEnableCmdTransm3.Name = "cbEnableCmdTransm3";
            this.cbEnableCmdTransm3.TabIndex = 31;
            this.cbEnableCmdTransm3.Tag = "4";
            this.cbEnableCmdTransm3.Text = "";
            this.cbEnableCmdTransm3.UseVisualStyleBackColor = true;
            this.cbEnableCmdTransm3.CheckedChanged += new System.EventHandler(this.cbEnableCmdTrans_CheckedChanged);
            // cbEnableCmdRec3
            this.cbEnableCmdRec3.AutoSize = true;
            this.cbEnableCmdRec3.Location = new System.Drawing.Point(10, 47);
            this.cbEnableCmdRec3.Name = "cbEnableCmdRec3";
            this.cbEnableCmdRec3.TabIndex = 32;
            this.cbEnableCmdRec3.Tag = "4";
            this.cbEnableCmdRec3.Text = "";
            this.cbEnableCmdRec3.UseVisualStyleBackColor = true;
            this.cbEnableCmdRec3.CheckedChanged += new System.EventHandler(this.cbEnableCmdRec_CheckedChanged);
            // nbTransmAddr3
            this.nbTransmAddr3.Location = new System.Drawing.Point(10, 70);
            this.nbTransmAddr3.Name = "nbTransmAddr3";
            this.nbTransmAddr3.Size = new System.Drawing.Size(170, 20);
            this.nbTransmAddr3.TabIndex = 33;
            this.nbTransmAddr3.Tag = "4";
            // nbRecAddr3
            this.nbRecAddr3.Location = new System.Drawing.Point(10, 95);
            this.nbRecAddr3.Name = "nbRecAddr3";
            this.nbRecAddr3.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddr3.TabIndex = 34;
            this.nbRecAddr3.Tag = "4";
            // cbCmdCount3
            this.cbCmdCount3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdCount3.FormattingEnabled = true;
            this.cbCmdCount3.Location = new System.Drawing.Point(10, 120);
            this.cbCmdCount3.Name = "cbCmdCount3";
            this.cbCmdCount3.Size = new System.Drawing.Size(170, 21);
            this.cbCmdCount3.TabIndex = 35;
            this.cbCmdCount3.Tag = "4";
            // cbCmdReserv3
            this.cbCmdReserv3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdReserv3.FormattingEnabled = true;
            this.cbCmdReserv3.Location = new System.Drawing.Point(10, 145);
            this.cbCmdReserv3.Name = "cbCmdReserv3";
            this.cbCmdReserv3.Size = new System.Drawing.Size(170, 21);
            this.cbCmdReserv3.TabIndex = 36;
            this.cbCmdReserv3.Tag = "4";
            // nbTransAddrReserv3
            this.nbTransAddrReserv3.Location = new System.Drawing.Point(10, 170);
            this.nbTransAddrReserv3.Name = "nbTransAddrReserv3";
            this.nbTransAddrReserv3.Size = new System.Drawing.Size(170, 20);
            this.nbTransAddrReserv3.TabIndex = 37;
            this.nbTransAddrReserv3.Tag = "4";
            // nbRecAddrReserv3
            this.nbRecAddrReserv3.Location = new System.Drawing.Point(10, 195);
            this.nbRecAddrReserv3.Name = "nbRecAddrReserv3";
            this.nbRecAddrReserv3.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddrReserv3.TabIndex = 38;
            this.nbRecAddrReserv3.Tag = "4";
            // gbLine33_48_SecondInterface
            this.gbLine33_48_SecondInterface.Controls.Add(this.cbEnableCmdTransm3SecondInterface);
            this.gbLine33_48_SecondInterface.Controls.Add(this.cbEnableCmdRec3SecondInterface);
            this.gbLine33_48_SecondInterface.Controls.Add(this.nbTransmAddr3SecondInterface);
            this.gbLine33_48_SecondInterface.Controls.Add(this.nbRecAddr3SecondInterface);
            this.gbLine33_48_SecondInterface.Controls.Add(this.cbCmdCount3SecondInterface);
            this.gbLine33_48_SecondInterface.Controls.Add(this.cbCmdReserv3SecondInterface);
            this.gbLine33_48_SecondInterface.Controls.Add(this.nbTransAddrReserv3SecondInterface);
            this.gbLine33_48_SecondInterface.Controls.Add(this.nbRecAddrReserv3SecondInterface);
            this.gbLine33_48_SecondInterface.Location = new System.Drawing.Point(470, 16);
            this.gbLine33_48_SecondInterface.Name = "gbLine33_48_SecondInterface";
            this.gbLine33_48_SecondInterface.Size = new System.Drawing.Size(200, 226);
            this.gbLine33_48_SecondInterface.TabIndex = 39;
            this.gbLine33_48_SecondInterface.TabStop = false;
            this.gbLine33_48_SecondInterface.Text = "Line interface 2";
            // cbEnableCmdTransm3SecondInterface
            this.cbEnableCmdTransm3SecondInterface.AutoSize = true;
            this.cbEnableCmdTransm3SecondInterface.Location = new System.Drawing.Point(10, 22);
            this.cbEnableCmdTransm3SecondInterface.Name = "cbEnableCmdTransm3SecondInterface";
            this.cbEnableCmdTransm3SecondInterface.TabIndex = 40;
            this.cbEnableCmdTransm3SecondInterface.Tag = "5";
            this.cbEnableCmdTransm3SecondInterface.Text = "";
            this.cbEnableCmdTransm3SecondInterface.UseVisualStyleBackColor = true;
            this.cbEnableCmdTransm3SecondInterface.CheckedChanged += new System.EventHandler(this.cbEnableCmdTrans_CheckedChanged);
            // cbEnableCmdRec3SecondInterface
            this.cbEnableCmdRec3SecondInterface.AutoSize = true;
            this.cbEnableCmdRec3SecondInterface.Location = new System.Drawing.Point(10, 47);
            this.cbEnableCmdRec3SecondInterface.Name = "cbEnableCmdRec3SecondInterface";
            this.cbEnableCmdRec3SecondInterface.TabIndex = 41;
            this.cbEnableCmdRec3SecondInterface.Tag = "5";
            this.cbEnableCmdRec3SecondInterface.Text = "";
            this.cbEnableCmdRec3SecondInterface.UseVisualStyleBackColor = true;
            this.cbEnableCmdRec3SecondInterface.CheckedChanged += new System.EventHandler(this.cbEnableCmdRec_CheckedChanged);
            // nbTransmAddr3SecondInterface
            this.nbTransmAddr3SecondInterface.Location = new System.Drawing.Point(10, 70);
            this.nbTransmAddr3SecondInterface.Name = "nbTransmAddr3SecondInterface";
            this.nbTransmAddr3SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbTransmAddr3SecondInterface.TabIndex = 42;
            this.nbTransmAddr3SecondInterface.Tag = "5";
            // nbRecAddr3SecondInterface
            this.nbRecAddr3SecondInterface.Location = new System.Drawing.Point(10, 95);
            this.nbRecAddr3SecondInterface.Name = "nbRecAddr3SecondInterface";
            this.nbRecAddr3SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddr3SecondInterface.TabIndex = 43;
            this.nbRecAddr3SecondInterface.Tag = "5";
            // cbCmdCount3SecondInterface
            this.cbCmdCount3SecondInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdCount3SecondInterface.FormattingEnabled = true;
            this.cbCmdCount3SecondInterface.Location = new System.Drawing.Point(10, 120);
            this.cbCmdCount3SecondInterface.Name = "cbCmdCount3SecondInterface";
            this.cbCmdCount3SecondInterface.Size = new System.Drawing.Size(170, 21);
            this.cbCmdCount3SecondInterface.TabIndex = 44;
            this.cbCmdCount3SecondInterface.Tag = "5";
            // cbCmdReserv3SecondInterface
            this.cbCmdReserv3SecondInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdReserv3SecondInterface.FormattingEnabled = true;
            this.cbCmdReserv3SecondInterface.Location = new System.Drawing.Point(10, 145);
            this.cbCmdReserv3SecondInterface.Name = "cbCmdReserv3SecondInterface";
            this.cbCmdReserv3SecondInterface.Size = new System.Drawing.Size(170, 21);
            this.cbCmdReserv3SecondInterface.TabIndex = 45;
            this.cbCmdReserv3SecondInterface.Tag = "5";
            // nbTransAddrReserv3SecondInterface
            this.nbTransAddrReserv3SecondInterface.Location = new System.Drawing.Point(10, 170);
            this.nbTransAddrReserv3SecondInterface.Name = "nbTransAddrReserv3SecondInterface";
            this.nbTransAddrReserv3SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbTransAddrReserv3SecondInterface.TabIndex = 46;
            this.nbTransAddrReserv3SecondInterface.Tag = "5";
            // nbRecAddrReserv3SecondInterface
            this.nbRecAddrReserv3SecondInterface.Location = new System.Drawing.Point(10, 195);
            this.nbRecAddrReserv3SecondInterface.Name = "nbRecAddrReserv3SecondInterface";
            this.nbRecAddrReserv3SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddrReserv3SecondInterface.TabIndex = 47;
            this.nbRecAddrReserv3SecondInterface.Tag = "5";
            // pnCommandSetParams17_32
            this.pnCommandSetParams17_32.Controls.Add(this.gbCmdParams17_32);
            this.pnCommandSetParams17_32.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCommandSetParams17_32.Location = new System.Drawing.Point(0, 0);
            this.pnCommandSetParams17_32.Name = "pnCommandSetParams17_32";
            this.pnCommandSetParams17_32.Size = new System.Drawing.Size(700, 255);
            this.pnCommandSetParams17_32.TabIndex = 1;
            // gbCmdParams17_32
            this.gbCmdParams17_32.Controls.Add(this.label52);
            this.gbCmdParams17_32.Controls.Add(this.label53);
            this.gbCmdParams17_32.Controls.Add(this.label54);
            this.gbCmdParams17_32.Controls.Add(this.label55);
            this.gbCmdParams17_32.Controls.Add(this.label56);
            this.gbCmdParams17_32.Controls.Add(this.label57);
            this.gbCmdParams17_32.Controls.Add(this.label58);
            this.gbCmdParams17_32.Controls.Add(this.label59);
            this.gbCmdParams17_32.Controls.Add(this.gbLine17_32_FirstInterface);
            this.gbCmdParams17_32.Controls.Add(this.gbLine17_32_SecondInterface);
            this.gbCmdParams17_32.Location = new System.Drawing.Point(0, 5);
            this.gbCmdParams17_32.Name = "gbCmdParams17_32";
            this.gbCmdParams17_32.Size = new System.Drawing.Size(690, 248);
            this.gbCmdParams17_32.TabIndex = 48;
            this.gbCmdParams17_32.TabStop = false;
            this.gbCmdParams17_32.Text = "Command set parameters 17 32";
            // label52
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(10, 41);
            this.label52.Name = "label52";
            this.label52.Text = "Enable transmission";
            // label53
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(10, 66);
            this.label53.Name = "label53";
            this.label53.Text = "Enable reception";
            // label54
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(10, 91);
            this.label54.Name = "label54";
            this.label54.Text = "Transmission address";
            // label55
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(10, 116);
            this.label55.Name = "label55";
            this.label55.Text = "Reception address";
            // label56
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(10, 141);
            this.label56.Name = "label56";
            this.label56.Text = "Command mode";
            // label57
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(10, 166);
            this.label57.Name = "label57";
            this.label57.Text = "Reserve";
            // label58
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(10, 191);
            this.label58.Name = "label58";
            this.label58.Text = "Reserve transmission address";
            // label59
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(10, 216);
            this.label59.Name = "label59";
            this.label59.Text = "Reserve reception address";
            // gbLine17_32_FirstInterface
            this.gbLine17_32_FirstInterface.Controls.Add(this.cbEnableCmdTransm2);
            this.gbLine17_32_FirstInterface.Controls.Add(this.cbEnableCmdRec2);
            this.gbLine17_32_FirstInterface.Controls.Add(this.nbTransmAddr2);
            this.gbLine17_32_FirstInterface.Controls.Add(this.nbRecAddr2);
            this.gbLine17_32_FirstInterface.Controls.Add(this.cbCmdCount2);
            this.gbLine17_32_FirstInterface.Controls.Add(this.cbCmdReserv2);
            this.gbLine17_32_FirstInterface.Controls.Add(this.nbTransAddrReserv2);
            this.gbLine17_32_FirstInterface.Controls.Add(this.nbRecAddrReserv2);
            this.gbLine17_32_FirstInterface.Location = new System.Drawing.Point(260, 16);
            this.gbLine17_32_FirstInterface.Name = "gbLine17_32_FirstInterface";
            this.gbLine17_32_FirstInterface.Size = new System.Drawing.Size(200, 226);
            this.gbLine17_32_FirstInterface.TabIndex = 49;
            this.gbLine17_32_FirstInterface.TabStop = false;
            this.gbLine17_32_FirstInterface.Text = "Line interface 1";
            // cbEnableCmdTransm2
            this.cbEnableCmdTransm2.AutoSize = true;
            this.cbEnableCmdTransm2.Location = new System.Drawing.Point(10, 22);
            this.cbEnableCmdTransm2.Name = "cbEnableCmdTransm2";
            this.cbEnableCmdTransm2.TabIndex = 50;
            this.cbEnableCmdTransm2.Tag = "2";
            this.cbEnableCmdTransm2.Text = "";
            this.cbEnableCmdTransm2.UseVisualStyleBackColor = true;
            this.cbEnableCmdTransm2.CheckedChanged += new System.EventHandler(this.cbEnableCmdTrans_CheckedChanged);
            // cbEnableCmdRec2
            this.cbEnableCmdRec2.AutoSize = true;
            this.cbEnableCmdRec2.Location = new System.Drawing.Point(10, 47);
            this.cbEnableCmdRec2.Name = "cbEnableCmdRec2";
            this.cbEnableCmdRec2.TabIndex = 51;
            this.cbEnableCmdRec2.Tag = "2";
            this.cbEnableCmdRec2.Text = "";
            this.cbEnableCmdRec2.UseVisualStyleBackColor = true;
            this.cbEnableCmdRec2.CheckedChanged += new System.EventHandler(this.cbEnableCmdRec_CheckedChanged);
            // nbTransmAddr2
            this.nbTransmAddr2.Location = new System.Drawing.Point(10, 70);
            this.nbTransmAddr2.Name = "nbTransmAddr2";
            this.nbTransmAddr2.Size = new System.Drawing.Size(170, 20);
            this.nbTransmAddr2.TabIndex = 52;
            this.nbTransmAddr2.Tag = "2";
            // nbRecAddr2
            this.nbRecAddr2.Location = new System.Drawing.Point(10, 95);
            this.nbRecAddr2.Name = "nbRecAddr2";
            this.nbRecAddr2.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddr2.TabIndex = 53;
            this.nbRecAddr2.Tag = "2";
            // cbCmdCount2
            this.cbCmdCount2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdCount2.FormattingEnabled = true;
            this.cbCmdCount2.Location = new System.Drawing.Point(10, 120);
            this.cbCmdCount2.Name = "cbCmdCount2";
            this.cbCmdCount2.Size = new System.Drawing.Size(170, 21);
            this.cbCmdCount2.TabIndex = 54;
            this.cbCmdCount2.Tag = "2";
            // cbCmdReserv2
            this.cbCmdReserv2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdReserv2.FormattingEnabled = true;
            this.cbCmdReserv2.Location = new System.Drawing.Point(10, 145);
            this.cbCmdReserv2.Name = "cbCmdReserv2";
            this.cbCmdReserv2.Size = new System.Drawing.Size(170, 21);
            this.cbCmdReserv2.TabIndex = 55;
            this.cbCmdReserv2.Tag = "2";
            // nbTransAddrReserv2
            this.nbTransAddrReserv2.Location = new System.Drawing.Point(10, 170);
            this.nbTransAddrReserv2.Name = "nbTransAddrReserv2";
            this.nbTransAddrReserv2.Size = new System.Drawing.Size(170, 20);
            this.nbTransAddrReserv2.TabIndex = 56;
            this.nbTransAddrReserv2.Tag = "2";
            // nbRecAddrReserv2
            this.nbRecAddrReserv2.Location = new System.Drawing.Point(10, 195);
            this.nbRecAddrReserv2.Name = "nbRecAddrReserv2";
            this.nbRecAddrReserv2.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddrReserv2.TabIndex = 57;
            this.nbRecAddrReserv2.Tag = "2";
            // gbLine17_32_SecondInterface
            this.gbLine17_32_SecondInterface.Controls.Add(this.cbEnableCmdTransm2SecondInterface);
            this.gbLine17_32_SecondInterface.Controls.Add(this.cbEnableCmdRec2SecondInterface);
            this.gbLine17_32_SecondInterface.Controls.Add(this.nbTransmAddr2SecondInterface);
            this.gbLine17_32_SecondInterface.Controls.Add(this.nbRecAddr2SecondInterface);
            this.gbLine17_32_SecondInterface.Controls.Add(this.cbCmdCount2SecondInterface);
            this.gbLine17_32_SecondInterface.Controls.Add(this.cbCmdReserv2SecondInterface);
            this.gbLine17_32_SecondInterface.Controls.Add(this.nbTransAddrReserv2SecondInterface);
            this.gbLine17_32_SecondInterface.Controls.Add(this.nbRecAddrReserv2SecondInterface);
            this.gbLine17_32_SecondInterface.Location = new System.Drawing.Point(470, 16);
            this.gbLine17_32_SecondInterface.Name = "gbLine17_32_SecondInterface";
            this.gbLine17_32_SecondInterface.Size = new System.Drawing.Size(200, 226);
            this.gbLine17_32_SecondInterface.TabIndex = 58;
            this.gbLine17_32_SecondInterface.TabStop = false;
            this.gbLine17_32_SecondInterface.Text = "Line interface 2";
            // cbEnableCmdTransm2SecondInterface
            this.cbEnableCmdTransm2SecondInterface.AutoSize = true;
            this.cbEnableCmdTransm2SecondInterface.Location = new System.Drawing.Point(10, 22);
            this.cbEnableCmdTransm2SecondInterface.Name = "cbEnableCmdTransm2SecondInterface";
            this.cbEnableCmdTransm2SecondInterface.TabIndex = 59;
            this.cbEnableCmdTransm2SecondInterface.Tag = "3";
            this.cbEnableCmdTransm2SecondInterface.Text = "";
            this.cbEnableCmdTransm2SecondInterface.UseVisualStyleBackColor = true;
            this.cbEnableCmdTransm2SecondInterface.CheckedChanged += new System.EventHandler(this.cbEnableCmdTrans_CheckedChanged);
            // cbEnableCmdRec2SecondInterface
            this.cbEnableCmdRec2SecondInterface.AutoSize = true;
            this.cbEnableCmdRec2SecondInterface.Location = new System.Drawing.Point(10, 47);
            this.cbEnableCmdRec2SecondInterface.Name = "cbEnableCmdRec2SecondInterface";
            this.cbEnableCmdRec2SecondInterface.TabIndex = 60;
            this.cbEnableCmdRec2SecondInterface.Tag = "3";
            this.cbEnableCmdRec2SecondInterface.Text = "";
            this.cbEnableCmdRec2SecondInterface.UseVisualStyleBackColor = true;
            this.cbEnableCmdRec2SecondInterface.CheckedChanged += new System.EventHandler(this.cbEnableCmdRec_CheckedChanged);
            // nbTransmAddr2SecondInterface
            this.nbTransmAddr2SecondInterface.Location = new System.Drawing.Point(10, 70);
            this.nbTransmAddr2SecondInterface.Name = "nbTransmAddr2SecondInterface";
            this.nbTransmAddr2SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbTransmAddr2SecondInterface.TabIndex = 61;
            this.nbTransmAddr2SecondInterface.Tag = "3";
            // nbRecAddr2SecondInterface
            this.nbRecAddr2SecondInterface.Location = new System.Drawing.Point(10, 95);
            this.nbRecAddr2SecondInterface.Name = "nbRecAddr2SecondInterface";
            this.nbRecAddr2SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddr2SecondInterface.TabIndex = 62;
            this.nbRecAddr2SecondInterface.Tag = "3";
            // cbCmdCount2SecondInterface
            this.cbCmdCount2SecondInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdCount2SecondInterface.FormattingEnabled = true;
            this.cbCmdCount2SecondInterface.Location = new System.Drawing.Point(10, 120);
            this.cbCmdCount2SecondInterface.Name = "cbCmdCount2SecondInterface";
            this.cbCmdCount2SecondInterface.Size = new System.Drawing.Size(170, 21);
            this.cbCmdCount2SecondInterface.TabIndex = 63;
            this.cbCmdCount2SecondInterface.Tag = "3";
            // cbCmdReserv2SecondInterface
            this.cbCmdReserv2SecondInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdReserv2SecondInterface.FormattingEnabled = true;
            this.cbCmdReserv2SecondInterface.Location = new System.Drawing.Point(10, 145);
            this.cbCmdReserv2SecondInterface.Name = "cbCmdReserv2SecondInterface";
            this.cbCmdReserv2SecondInterface.Size = new System.Drawing.Size(170, 21);
            this.cbCmdReserv2SecondInterface.TabIndex = 64;
            this.cbCmdReserv2SecondInterface.Tag = "3";
            // nbTransAddrReserv2SecondInterface
            this.nbTransAddrReserv2SecondInterface.Location = new System.Drawing.Point(10, 170);
            this.nbTransAddrReserv2SecondInterface.Name = "nbTransAddrReserv2SecondInterface";
            this.nbTransAddrReserv2SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbTransAddrReserv2SecondInterface.TabIndex = 65;
            this.nbTransAddrReserv2SecondInterface.Tag = "3";
            // nbRecAddrReserv2SecondInterface
            this.nbRecAddrReserv2SecondInterface.Location = new System.Drawing.Point(10, 195);
            this.nbRecAddrReserv2SecondInterface.Name = "nbRecAddrReserv2SecondInterface";
            this.nbRecAddrReserv2SecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddrReserv2SecondInterface.TabIndex = 66;
            this.nbRecAddrReserv2SecondInterface.Tag = "3";
            // pnCommandSetParams1_16
            this.pnCommandSetParams1_16.Controls.Add(this.gbCmdParams1_16);
            this.pnCommandSetParams1_16.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCommandSetParams1_16.Location = new System.Drawing.Point(0, 0);
            this.pnCommandSetParams1_16.Name = "pnCommandSetParams1_16";
            this.pnCommandSetParams1_16.Size = new System.Drawing.Size(700, 255);
            this.pnCommandSetParams1_16.TabIndex = 0;
            // gbCmdParams1_16
            this.gbCmdParams1_16.Controls.Add(this.label4);
            this.gbCmdParams1_16.Controls.Add(this.label5);
            this.gbCmdParams1_16.Controls.Add(this.label7);
            this.gbCmdParams1_16.Controls.Add(this.label38);
            this.gbCmdParams1_16.Controls.Add(this.label39);
            this.gbCmdParams1_16.Controls.Add(this.label40);
            this.gbCmdParams1_16.Controls.Add(this.label41);
            this.gbCmdParams1_16.Controls.Add(this.label42);
            this.gbCmdParams1_16.Controls.Add(this.gbLine1_16_FirstInterface);
            this.gbCmdParams1_16.Controls.Add(this.gbLine1_16_SecondInterface);
            this.gbCmdParams1_16.Location = new System.Drawing.Point(0, 5);
            this.gbCmdParams1_16.Name = "gbCmdParams1_16";
            this.gbCmdParams1_16.Size = new System.Drawing.Size(690, 248);
            this.gbCmdParams1_16.TabIndex = 67;
            this.gbCmdParams1_16.TabStop = false;
            this.gbCmdParams1_16.Text = "Command set parameters 1 16";
            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 41);
            this.label4.Name = "label4";
            this.label4.Text = "Enable transmission";
            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 66);
            this.label5.Name = "label5";
            this.label5.Text = "Enable reception";
            // label7
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 91);
            this.label7.Name = "label7";
            this.label7.Text = "Transmission address";
            // label38
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(10, 116);
            this.label38.Name = "label38";
            this.label38.Text = "Reception address";
            // label39
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(10, 141);
            this.label39.Name = "label39";
            this.label39.Text = "Command mode";
            // label40
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(10, 166);
            this.label40.Name = "label40";
            this.label40.Text = "Reserve";
            // label41
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(10, 191);
            this.label41.Name = "label41";
            this.label41.Text = "Reserve transmission address";
            // label42
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(10, 216);
            this.label42.Name = "label42";
            this.label42.Text = "Reserve reception address";
            // gbLine1_16_FirstInterface
            this.gbLine1_16_FirstInterface.Controls.Add(this.cbEnableCmdTransm);
            this.gbLine1_16_FirstInterface.Controls.Add(this.cbEnableCmdRec);
            this.gbLine1_16_FirstInterface.Controls.Add(this.nbTransmAddr);
            this.gbLine1_16_FirstInterface.Controls.Add(this.nbRecAddr);
            this.gbLine1_16_FirstInterface.Controls.Add(this.cbCmdCount);
            this.gbLine1_16_FirstInterface.Controls.Add(this.cbCmdReserv);
            this.gbLine1_16_FirstInterface.Controls.Add(this.nbTransAddrReserv);
            this.gbLine1_16_FirstInterface.Controls.Add(this.nbRecAddrReserv);
            this.gbLine1_16_FirstInterface.Location = new System.Drawing.Point(260, 16);
            this.gbLine1_16_FirstInterface.Name = "gbLine1_16_FirstInterface";
            this.gbLine1_16_FirstInterface.Size = new System.Drawing.Size(200, 226);
            this.gbLine1_16_FirstInterface.TabIndex = 68;
            this.gbLine1_16_FirstInterface.TabStop = false;
            this.gbLine1_16_FirstInterface.Text = "Line interface 1";
            // cbEnableCmdTransm
            this.cbEnableCmdTransm.AutoSize = true;
            this.cbEnableCmdTransm.Location = new System.Drawing.Point(10, 22);
            this.cbEnableCmdTransm.Name = "cbEnableCmdTransm";
            this.cbEnableCmdTransm.TabIndex = 69;
            this.cbEnableCmdTransm.Tag = "0";
            this.cbEnableCmdTransm.Text = "";
            this.cbEnableCmdTransm.UseVisualStyleBackColor = true;
            this.cbEnableCmdTransm.CheckedChanged += new System.EventHandler(this.cbEnableCmdTrans_CheckedChanged);
            // cbEnableCmdRec
            this.cbEnableCmdRec.AutoSize = true;
            this.cbEnableCmdRec.Location = new System.Drawing.Point(10, 47);
            this.cbEnableCmdRec.Name = "cbEnableCmdRec";
            this.cbEnableCmdRec.TabIndex = 70;
            this.cbEnableCmdRec.Tag = "0";
            this.cbEnableCmdRec.Text = "";
            this.cbEnableCmdRec.UseVisualStyleBackColor = true;
            this.cbEnableCmdRec.CheckedChanged += new System.EventHandler(this.cbEnableCmdRec_CheckedChanged);
            // nbTransmAddr
            this.nbTransmAddr.Location = new System.Drawing.Point(10, 70);
            this.nbTransmAddr.Name = "nbTransmAddr";
            this.nbTransmAddr.Size = new System.Drawing.Size(170, 20);
            this.nbTransmAddr.TabIndex = 71;
            this.nbTransmAddr.Tag = "0";
            // nbRecAddr
            this.nbRecAddr.Location = new System.Drawing.Point(10, 95);
            this.nbRecAddr.Name = "nbRecAddr";
            this.nbRecAddr.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddr.TabIndex = 72;
            this.nbRecAddr.Tag = "0";
            // cbCmdCount
            this.cbCmdCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdCount.FormattingEnabled = true;
            this.cbCmdCount.Location = new System.Drawing.Point(10, 120);
            this.cbCmdCount.Name = "cbCmdCount";
            this.cbCmdCount.Size = new System.Drawing.Size(170, 21);
            this.cbCmdCount.TabIndex = 73;
            this.cbCmdCount.Tag = "0";
            // cbCmdReserv
            this.cbCmdReserv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdReserv.FormattingEnabled = true;
            this.cbCmdReserv.Location = new System.Drawing.Point(10, 145);
            this.cbCmdReserv.Name = "cbCmdReserv";
            this.cbCmdReserv.Size = new System.Drawing.Size(170, 21);
            this.cbCmdReserv.TabIndex = 74;
            this.cbCmdReserv.Tag = "0";
            // nbTransAddrReserv
            this.nbTransAddrReserv.Location = new System.Drawing.Point(10, 170);
            this.nbTransAddrReserv.Name = "nbTransAddrReserv";
            this.nbTransAddrReserv.Size = new System.Drawing.Size(170, 20);
            this.nbTransAddrReserv.TabIndex = 75;
            this.nbTransAddrReserv.Tag = "0";
            // nbRecAddrReserv
            this.nbRecAddrReserv.Location = new System.Drawing.Point(10, 195);
            this.nbRecAddrReserv.Name = "nbRecAddrReserv";
            this.nbRecAddrReserv.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddrReserv.TabIndex = 76;
            this.nbRecAddrReserv.Tag = "0";
            // gbLine1_16_SecondInterface
            this.gbLine1_16_SecondInterface.Controls.Add(this.cbEnableCmdTransmSecondInterface);
            this.gbLine1_16_SecondInterface.Controls.Add(this.cbEnableCmdRecSecondInterface);
            this.gbLine1_16_SecondInterface.Controls.Add(this.nbTransmAddrSecondInterface);
            this.gbLine1_16_SecondInterface.Controls.Add(this.nbRecAddrSecondInterface);
            this.gbLine1_16_SecondInterface.Controls.Add(this.cbCmdCountSecondInterface);
            this.gbLine1_16_SecondInterface.Controls.Add(this.cbCmdReservSecondInterface);
            this.gbLine1_16_SecondInterface.Controls.Add(this.nbTransAddrReservSecondInterface);
            this.gbLine1_16_SecondInterface.Controls.Add(this.nbRecAddrReservSecondInterface);
            this.gbLine1_16_SecondInterface.Location = new System.Drawing.Point(470, 16);
            this.gbLine1_16_SecondInterface.Name = "gbLine1_16_SecondInterface";
            this.gbLine1_16_SecondInterface.Size = new System.Drawing.Size(200, 226);
            this.gbLine1_16_SecondInterface.TabIndex = 77;
            this.gbLine1_16_SecondInterface.TabStop = false;
            this.gbLine1_16_SecondInterface.Text = "Line interface 2";
            // cbEnableCmdTransmSecondInterface
            this.cbEnableCmdTransmSecondInterface.AutoSize = true;
            this.cbEnableCmdTransmSecondInterface.Location = new System.Drawing.Point(10, 22);
            this.cbEnableCmdTransmSecondInterface.Name = "cbEnableCmdTransmSecondInterface";
            this.cbEnableCmdTransmSecondInterface.TabIndex = 78;
            this.cbEnableCmdTransmSecondInterface.Tag = "1";
            this.cbEnableCmdTransmSecondInterface.Text = "";
            this.cbEnableCmdTransmSecondInterface.UseVisualStyleBackColor = true;
            this.cbEnableCmdTransmSecondInterface.CheckedChanged += new System.EventHandler(this.cbEnableCmdTrans_CheckedChanged);
            // cbEnableCmdRecSecondInterface
            this.cbEnableCmdRecSecondInterface.AutoSize = true;
            this.cbEnableCmdRecSecondInterface.Location = new System.Drawing.Point(10, 47);
            this.cbEnableCmdRecSecondInterface.Name = "cbEnableCmdRecSecondInterface";
            this.cbEnableCmdRecSecondInterface.TabIndex = 79;
            this.cbEnableCmdRecSecondInterface.Tag = "1";
            this.cbEnableCmdRecSecondInterface.Text = "";
            this.cbEnableCmdRecSecondInterface.UseVisualStyleBackColor = true;
            this.cbEnableCmdRecSecondInterface.CheckedChanged += new System.EventHandler(this.cbEnableCmdRec_CheckedChanged);
            // nbTransmAddrSecondInterface
            this.nbTransmAddrSecondInterface.Location = new System.Drawing.Point(10, 70);
            this.nbTransmAddrSecondInterface.Name = "nbTransmAddrSecondInterface";
            this.nbTransmAddrSecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbTransmAddrSecondInterface.TabIndex = 80;
            this.nbTransmAddrSecondInterface.Tag = "1";
            // nbRecAddrSecondInterface
            this.nbRecAddrSecondInterface.Location = new System.Drawing.Point(10, 95);
            this.nbRecAddrSecondInterface.Name = "nbRecAddrSecondInterface";
            this.nbRecAddrSecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddrSecondInterface.TabIndex = 81;
            this.nbRecAddrSecondInterface.Tag = "1";
            // cbCmdCountSecondInterface
            this.cbCmdCountSecondInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdCountSecondInterface.FormattingEnabled = true;
            this.cbCmdCountSecondInterface.Location = new System.Drawing.Point(10, 120);
            this.cbCmdCountSecondInterface.Name = "cbCmdCountSecondInterface";
            this.cbCmdCountSecondInterface.Size = new System.Drawing.Size(170, 21);
            this.cbCmdCountSecondInterface.TabIndex = 82;
            this.cbCmdCountSecondInterface.Tag = "1";
            // cbCmdReservSecondInterface
            this.cbCmdReservSecondInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCmdReservSecondInterface.FormattingEnabled = true;
            this.cbCmdReservSecondInterface.Location = new System.Drawing.Point(10, 145);
            this.cbCmdReservSecondInterface.Name = "cbCmdReservSecondInterface";
            this.cbCmdReservSecondInterface.Size = new System.Drawing.Size(170, 21);
            this.cbCmdReservSecondInterface.TabIndex = 83;
            this.cbCmdReservSecondInterface.Tag = "1";
            // nbTransAddrReservSecondInterface
            this.nbTransAddrReservSecondInterface.Location = new System.Drawing.Point(10, 170);
            this.nbTransAddrReservSecondInterface.Name = "nbTransAddrReservSecondInterface";
            this.nbTransAddrReservSecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbTransAddrReservSecondInterface.TabIndex = 84;
            this.nbTransAddrReservSecondInterface.Tag = "1";
            // nbRecAddrReservSecondInterface
            this.nbRecAddrReservSecondInterface.Location = new System.Drawing.Point(10, 195);
            this.nbRecAddrReservSecondInterface.Name = "nbRecAddrReservSecondInterface";
            this.nbRecAddrReservSecondInterface.Size = new System.Drawing.Size(170, 20);
            this.nbRecAddrReservSecondInterface.TabIndex = 85;
            this.nbRecAddrReservSecondInterface.Tag = "1";
            // panel1
            this.panel1.Controls.Add(this.gbSecondInterfaceCommand);
            this.panel1.Controls.Add(this.gbFirstInterfaceCommand);
            this.panel1.AutoScroll = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 67);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 544);
            this.panel1.TabIndex = 86;
            // pnCommandTable
            this.pnCommandTable.Controls.Add(this.panelLineInterfaceSettings);
            this.pnCommandTable.Controls.Add(this.panelLineInterfaceTransferDuration);
            this.pnCommandTable.Controls.Add(this.panelSecondLineInterfaceSettings);
            this.pnCommandTable.Controls.Add(this.panelSecondLineInterfaceTransferDuration);
            this.pnCommandTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCommandTable.Location = new System.Drawing.Point(3, 3);
            this.pnCommandTable.Name = "pnCommandTable";
            this.pnCommandTable.Size = new System.Drawing.Size(886, 64);
            this.pnCommandTable.TabIndex = 87;
            // panelLineInterfaceSettings
            this.panelLineInterfaceSettings.Controls.Add(this.btnResetDefaultLineInterface1);
            this.panelLineInterfaceSettings.Location = new System.Drawing.Point(0, 0);
            this.panelLineInterfaceSettings.Name = "panelLineInterfaceSettings";
            this.panelLineInterfaceSettings.Size = new System.Drawing.Size(270, 32);
            this.panelLineInterfaceSettings.TabIndex = 88;
            // btnResetDefaultLineInterface1
            this.btnResetDefaultLineInterface1.Location = new System.Drawing.Point(3, 3);
            this.btnResetDefaultLineInterface1.Name = "btnResetDefaultLineInterface1";
            this.btnResetDefaultLineInterface1.Size = new System.Drawing.Size(260, 26);
            this.btnResetDefaultLineInterface1.TabIndex = 89;
            this.btnResetDefaultLineInterface1.Text = "Default settings: line interface 1";
            this.btnResetDefaultLineInterface1.UseVisualStyleBackColor = true;
            this.btnResetDefaultLineInterface1.Click += new System.EventHandler(this.btnResetDefaultLineInterface_Click);
            // panelLineInterfaceTransferDuration
            this.panelLineInterfaceTransferDuration.Controls.Add(this.label21);
            this.panelLineInterfaceTransferDuration.Controls.Add(this.udDurationAllCommandLine1);
            this.panelLineInterfaceTransferDuration.Controls.Add(this.btnSetTransferDelayLine1ForCommands);
            this.panelLineInterfaceTransferDuration.Location = new System.Drawing.Point(270, 0);
            this.panelLineInterfaceTransferDuration.Name = "panelLineInterfaceTransferDuration";
            this.panelLineInterfaceTransferDuration.Size = new System.Drawing.Size(560, 32);
            this.panelLineInterfaceTransferDuration.TabIndex = 90;
            // label21
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(3, 9);
            this.label21.Name = "label21";
            this.label21.Text = "Transfer duration of all commands, ms";
            // udDurationAllCommandLine1
            this.udDurationAllCommandLine1.Location = new System.Drawing.Point(330, 6);
            this.udDurationAllCommandLine1.Name = "udDurationAllCommandLine1";
            this.udDurationAllCommandLine1.Size = new System.Drawing.Size(80, 20);
            this.udDurationAllCommandLine1.TabIndex = 91;
            this.udDurationAllCommandLine1.ValueChanged += new System.EventHandler(this.udDurationAllCommandLine_ValueChanged);
            // btnSetTransferDelayLine1ForCommands
            this.btnSetTransferDelayLine1ForCommands.Location = new System.Drawing.Point(416, 3);
            this.btnSetTransferDelayLine1ForCommands.Name = "btnSetTransferDelayLine1ForCommands";
            this.btnSetTransferDelayLine1ForCommands.Size = new System.Drawing.Size(130, 26);
            this.btnSetTransferDelayLine1ForCommands.TabIndex = 92;
            this.btnSetTransferDelayLine1ForCommands.Text = "Set for all commands";
            this.btnSetTransferDelayLine1ForCommands.UseVisualStyleBackColor = true;
            this.btnSetTransferDelayLine1ForCommands.Click += new System.EventHandler(this.btnbtnSetTransferDelayLineForCommands_Click);
            // panelSecondLineInterfaceSettings
            this.panelSecondLineInterfaceSettings.Controls.Add(this.button2);
            this.panelSecondLineInterfaceSettings.Location = new System.Drawing.Point(0, 32);
            this.panelSecondLineInterfaceSettings.Name = "panelSecondLineInterfaceSettings";
            this.panelSecondLineInterfaceSettings.Size = new System.Drawing.Size(270, 32);
            this.panelSecondLineInterfaceSettings.TabIndex = 93;
            // button2
            this.button2.Location = new System.Drawing.Point(3, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(260, 26);
            this.button2.TabIndex = 94;
            this.button2.Text = "Default settings: line interface 2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.btnResetDefaultLineInterface2_Click);
            // panelSecondLineInterfaceTransferDuration
            this.panelSecondLineInterfaceTransferDuration.Controls.Add(this.label18);
            this.panelSecondLineInterfaceTransferDuration.Controls.Add(this.udDurationAllCommandLine2);
            this.panelSecondLineInterfaceTransferDuration.Controls.Add(this.btnSetTransferDelayLine2ForCommands);
            this.panelSecondLineInterfaceTransferDuration.Location = new System.Drawing.Point(270, 32);
            this.panelSecondLineInterfaceTransferDuration.Name = "panelSecondLineInterfaceTransferDuration";
            this.panelSecondLineInterfaceTransferDuration.Size = new System.Drawing.Size(560, 32);
            this.panelSecondLineInterfaceTransferDuration.TabIndex = 95;
            // label18
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(3, 9);
            this.label18.Name = "label18";
            this.label18.Text = "Transfer duration of all commands, ms";
            // udDurationAllCommandLine2
            this.udDurationAllCommandLine2.Location = new System.Drawing.Point(330, 6);
            this.udDurationAllCommandLine2.Name = "udDurationAllCommandLine2";
            this.udDurationAllCommandLine2.Size = new System.Drawing.Size(80, 20);
            this.udDurationAllCommandLine2.TabIndex = 96;
            this.udDurationAllCommandLine2.ValueChanged += new System.EventHandler(this.udDurationAllCommandLine2_ValueChanged);
            // btnSetTransferDelayLine2ForCommands
            this.btnSetTransferDelayLine2ForCommands.Location = new System.Drawing.Point(416, 3);
            this.btnSetTransferDelayLine2ForCommands.Name = "btnSetTransferDelayLine2ForCommands";
            this.btnSetTransferDelayLine2ForCommands.Size = new System.Drawing.Size(130, 26);
            this.btnSetTransferDelayLine2ForCommands.TabIndex = 97;
            this.btnSetTransferDelayLine2ForCommands.Text = "Set for all commands";
            this.btnSetTransferDelayLine2ForCommands.UseVisualStyleBackColor = true;
            this.btnSetTransferDelayLine2ForCommands.Click += new System.EventHandler(this.btnbtnSetTransferDelayLine2ForCommands_Click);
            // gbSecondInterfaceCommand
            this.gbSecondInterfaceCommand.Controls.Add(this.lbSecondCommand);
            this.gbSecondInterfaceCommand.Controls.Add(this.linkLbSecondCommand);
            this.gbSecondInterfaceCommand.Controls.Add(this.dtGrdViewCommandsSecondLineInterface);
            this.gbSecondInterfaceCommand.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSecondInterfaceCommand.Location = new System.Drawing.Point(0, 250);
            this.gbSecondInterfaceCommand.MinimumSize = new System.Drawing.Size(0, 60);
            this.gbSecondInterfaceCommand.Name = "gbSecondInterfaceCommand";
            this.gbSecondInterfaceCommand.Size = new System.Drawing.Size(886, 250);
            this.gbSecondInterfaceCommand.TabIndex = 98;
            this.gbSecondInterfaceCommand.TabStop = false;
            this.gbSecondInterfaceCommand.Text = "Line interface 2";
            // lbSecondCommand
            this.lbSecondCommand.AutoSize = true;
            this.lbSecondCommand.Location = new System.Drawing.Point(10, 25);
            this.lbSecondCommand.Name = "lbSecondCommand";
            this.lbSecondCommand.Text = "Line interface 2 is off.";
            // linkLbSecondCommand
            this.linkLbSecondCommand.AutoSize = true;
            this.linkLbSecondCommand.Location = new System.Drawing.Point(200, 25);
            this.linkLbSecondCommand.Name = "linkLbSecondCommand";
            this.linkLbSecondCommand.TabIndex = 99;
            this.linkLbSecondCommand.TabStop = true;
            this.linkLbSecondCommand.Text = "Turn on";
            this.linkLbSecondCommand.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // clmnCmdNoTwo
            this.clmnCmdNoTwo.HeaderText = "No.";
            this.clmnCmdNoTwo.Name = "clmnCmdNoTwo";
            this.clmnCmdNoTwo.ReadOnly = true;
            this.clmnCmdNoTwo.Width = 50;
            // clmnRecInOutTwo
            this.clmnRecInOutTwo.HeaderText = "Reception";
            this.clmnRecInOutTwo.Name = "clmnRecInOutTwo";
            this.clmnRecInOutTwo.Width = 80;
            // clmnTransferInOutTwo
            this.clmnTransferInOutTwo.HeaderText = "Transmission";
            this.clmnTransferInOutTwo.Name = "clmnTransferInOutTwo";
            this.clmnTransferInOutTwo.Width = 90;
            // clmnTransferModeTwo
            this.clmnTransferModeTwo.HeaderText = "Transfer mode";
            this.clmnTransferModeTwo.Name = "clmnTransferModeTwo";
            this.clmnTransferModeTwo.Width = 150;
            // clmnTransferDurationTwo
            this.clmnTransferDurationTwo.HeaderText = "Transfer duration, ms";
            this.clmnTransferDurationTwo.Name = "clmnTransferDurationTwo";
            this.clmnTransferDurationTwo.Width = 140;
            // clmnInputBindingTwo
            this.clmnInputBindingTwo.HeaderText = "Input binding";
            this.clmnInputBindingTwo.Name = "clmnInputBindingTwo";
            this.clmnInputBindingTwo.Width = 100;
            // dtGrdViewCommandsSecondLineInterface
            this.dtGrdViewCommandsSecondLineInterface.AllowUserToAddRows = false;
            this.dtGrdViewCommandsSecondLineInterface.AllowUserToDeleteRows = false;
            this.dtGrdViewCommandsSecondLineInterface.AllowUserToResizeRows = false;
            this.dtGrdViewCommandsSecondLineInterface.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtGrdViewCommandsSecondLineInterface.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdViewCommandsSecondLineInterface.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnCmdNoTwo,
            this.clmnRecInOutTwo,
            this.clmnTransferInOutTwo,
            this.clmnTransferModeTwo,
            this.clmnTransferDurationTwo,
            this.clmnInputBindingTwo});
            this.dtGrdViewCommandsSecondLineInterface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtGrdViewCommandsSecondLineInterface.Location = new System.Drawing.Point(3, 16);
            this.dtGrdViewCommandsSecondLineInterface.Name = "dtGrdViewCommandsSecondLineInterface";
            this.dtGrdViewCommandsSecondLineInterface.RowHeadersVisible = false;
            this.dtGrdViewCommandsSecondLineInterface.Size = new System.Drawing.Size(894, 231);
            this.dtGrdViewCommandsSecondLineInterface.TabIndex = 100;
            this.dtGrdViewCommandsSecondLineInterface.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdViewCommandsSecondLineInterface_CellFormatting);
            this.dtGrdViewCommandsSecondLineInterface.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdViewCommandsLineInterface_CellParsing);
            this.dtGrdViewCommandsSecondLineInterface.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdViewCommandsLineInterface2_DataError);
            // gbFirstInterfaceCommand
            this.gbFirstInterfaceCommand.Controls.Add(this.lbFirstCommand);
            this.gbFirstInterfaceCommand.Controls.Add(this.linkLbFirstCommand);
            this.gbFirstInterfaceCommand.Controls.Add(this.dtGrdViewCommandsLineInterface);
            this.gbFirstInterfaceCommand.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFirstInterfaceCommand.Location = new System.Drawing.Point(0, 0);
            this.gbFirstInterfaceCommand.MinimumSize = new System.Drawing.Size(0, 60);
            this.gbFirstInterfaceCommand.Name = "gbFirstInterfaceCommand";
            this.gbFirstInterfaceCommand.Size = new System.Drawing.Size(886, 250);
            this.gbFirstInterfaceCommand.TabIndex = 101;
            this.gbFirstInterfaceCommand.TabStop = false;
            this.gbFirstInterfaceCommand.Text = "Line interface 1";
            // lbFirstCommand
            this.lbFirstCommand.AutoSize = true;
            this.lbFirstCommand.Location = new System.Drawing.Point(10, 25);
            this.lbFirstCommand.Name = "lbFirstCommand";
            this.lbFirstCommand.Text = "Line interface 1 is off.";
            // linkLbFirstCommand
            this.linkLbFirstCommand.AutoSize = true;
            this.linkLbFirstCommand.Location = new System.Drawing.Point(200, 25);
            this.linkLbFirstCommand.Name = "linkLbFirstCommand";
            this.linkLbFirstCommand.TabIndex = 102;
            this.linkLbFirstCommand.TabStop = true;
            this.linkLbFirstCommand.Text = "Turn on";
            this.linkLbFirstCommand.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // clmnCmdNo
            this.clmnCmdNo.HeaderText = "No.";
            this.clmnCmdNo.Name = "clmnCmdNo";
            this.clmnCmdNo.ReadOnly = true;
            this.clmnCmdNo.Width = 50;
            // clmnRecInOut
            this.clmnRecInOut.HeaderText = "Reception";
            this.clmnRecInOut.Name = "clmnRecInOut";
            this.clmnRecInOut.Width = 80;
            // clmnTransferInOut
            this.clmnTransferInOut.HeaderText = "Transmission";
            this.clmnTransferInOut.Name = "clmnTransferInOut";
            this.clmnTransferInOut.Width = 90;
            // clmnTransferMode
            this.clmnTransferMode.HeaderText = "Transfer mode";
            this.clmnTransferMode.Name = "clmnTransferMode";
            this.clmnTransferMode.Width = 150;
            // clmnTransferDuration
            this.clmnTransferDuration.HeaderText = "Transfer duration, ms";
            this.clmnTransferDuration.Name = "clmnTransferDuration";
            this.clmnTransferDuration.Width = 140;
            // clmnInputBinding
            this.clmnInputBinding.HeaderText = "Input binding";
            this.clmnInputBinding.Name = "clmnInputBinding";
            this.clmnInputBinding.Width = 100;
            // dtGrdViewCommandsLineInterface
            this.dtGrdViewCommandsLineInterface.AllowUserToAddRows = false;
            this.dtGrdViewCommandsLineInterface.AllowUserToDeleteRows = false;
            this.dtGrdViewCommandsLineInterface.AllowUserToResizeRows = false;
            this.dtGrdViewCommandsLineInterface.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtGrdViewCommandsLineInterface.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdViewCommandsLineInterface.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnCmdNo,
            this.clmnRecInOut,
            this.clmnTransferInOut,
            this.clmnTransferMode,
            this.clmnTransferDuration,
            this.clmnInputBinding});
            this.dtGrdViewCommandsLineInterface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtGrdViewCommandsLineInterface.Location = new System.Drawing.Point(3, 16);
            this.dtGrdViewCommandsLineInterface.Name = "dtGrdViewCommandsLineInterface";
            this.dtGrdViewCommandsLineInterface.RowHeadersVisible = false;
            this.dtGrdViewCommandsLineInterface.Size = new System.Drawing.Size(894, 231);
            this.dtGrdViewCommandsLineInterface.TabIndex = 103;
            this.dtGrdViewCommandsLineInterface.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdViewCommandsLineInterface_CellFormatting);
            this.dtGrdViewCommandsLineInterface.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdViewCommandsLineInterface_CellParsing);
            this.dtGrdViewCommandsLineInterface.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdViewCommandsLineInterface1_DataError);
            // pnMatrix
            this.pnMatrix.Controls.Add(this.groupBoxMatrix);
            this.pnMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMatrix.Location = new System.Drawing.Point(3, 37);
            this.pnMatrix.Name = "pnMatrix";
            this.pnMatrix.Size = new System.Drawing.Size(886, 574);
            this.pnMatrix.TabIndex = 104;
            // panel3
            this.panel3.Controls.Add(this.btnAddSignals);
            this.panel3.Controls.Add(this.btnDefaultSetting);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(886, 34);
            this.panel3.TabIndex = 105;
            // btnAddSignals
            this.btnAddSignals.Location = new System.Drawing.Point(3, 4);
            this.btnAddSignals.Name = "btnAddSignals";
            this.btnAddSignals.Size = new System.Drawing.Size(160, 26);
            this.btnAddSignals.TabIndex = 106;
            this.btnAddSignals.Text = "Add signals";
            this.btnAddSignals.UseVisualStyleBackColor = true;
            this.btnAddSignals.Click += new System.EventHandler(this.btnAddSignals_Click);
            // btnDefaultSetting
            this.btnDefaultSetting.Location = new System.Drawing.Point(169, 4);
            this.btnDefaultSetting.Name = "btnDefaultSetting";
            this.btnDefaultSetting.Size = new System.Drawing.Size(160, 26);
            this.btnDefaultSetting.TabIndex = 107;
            this.btnDefaultSetting.Text = "Default settings";
            this.btnDefaultSetting.UseVisualStyleBackColor = true;
            this.btnDefaultSetting.Click += new System.EventHandler(this.btnDefaultSetting_Click);
            // groupBoxMatrix
            this.groupBoxMatrix.Controls.Add(this.lbMatrix);
            this.groupBoxMatrix.Controls.Add(this.linkMatrix);
            this.groupBoxMatrix.Controls.Add(this.dataGridViewMatrix);
            this.groupBoxMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxMatrix.Location = new System.Drawing.Point(0, 0);
            this.groupBoxMatrix.Name = "groupBoxMatrix";
            this.groupBoxMatrix.Size = new System.Drawing.Size(886, 574);
            this.groupBoxMatrix.TabIndex = 108;
            this.groupBoxMatrix.TabStop = false;
            this.groupBoxMatrix.Text = "Command formation matrix";
            // lbMatrix
            this.lbMatrix.AutoSize = true;
            this.lbMatrix.Location = new System.Drawing.Point(10, 25);
            this.lbMatrix.Name = "lbMatrix";
            this.lbMatrix.Text = "Both line interfaces are off.";
            // linkMatrix
            this.linkMatrix.AutoSize = true;
            this.linkMatrix.Location = new System.Drawing.Point(220, 25);
            this.linkMatrix.Name = "linkMatrix";
            this.linkMatrix.TabIndex = 109;
            this.linkMatrix.TabStop = true;
            this.linkMatrix.Text = "Turn on";
            this.linkMatrix.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // dataGridViewMatrix
            this.dataGridViewMatrix.ContextMenuStrip = this.contextMenuStrip2;
            this.dataGridViewMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMatrix.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewMatrix.Name = "dataGridViewMatrix";
            this.dataGridViewMatrix.Size = new System.Drawing.Size(880, 555);
            this.dataGridViewMatrix.TabIndex = 110;
            this.dataGridViewMatrix.MatrixCellClick += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellClickEventArgs>(this.dataGridViewMatrix_MatrixCellClick);
            this.dataGridViewMatrix.MatrixHeaderRowDoubleClick += new System.EventHandler<System.EventArgs>(this.dataGridViewMatrix_CellDoubleClick);
            this.dataGridViewMatrix.MatrixCellContentPainting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellContentPaintingEventArgs>(this.dataGridViewMatrix_MatrixCellContentPainting);
            // toolStripMatrixInputs
            this.toolStripMatrixInputs.Name = "toolStripMatrixInputs";
            this.toolStripMatrixInputs.Size = new System.Drawing.Size(180, 22);
            this.toolStripMatrixInputs.Text = "Edit signal";
            this.toolStripMatrixInputs.Click += new System.EventHandler(this.toolStripMatrixInputs_Click);
            // contextMenuStrip2
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMatrixInputs});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(181, 26);
            // panel2
            this.panel2.Controls.Add(this.gbSecondInterfaceTimeSlots);
            this.panel2.Controls.Add(this.gbFirstInterfaceTimeSlots);
            this.panel2.AutoScroll = true;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 37);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(886, 574);
            this.panel2.TabIndex = 111;
            // pnSettingsTimeSlot
            this.pnSettingsTimeSlot.Controls.Add(this.pnFirstSettingsTimeSlot);
            this.pnSettingsTimeSlot.Controls.Add(this.pnSecondSettingsTimeSlot);
            this.pnSettingsTimeSlot.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnSettingsTimeSlot.Location = new System.Drawing.Point(3, 3);
            this.pnSettingsTimeSlot.Name = "pnSettingsTimeSlot";
            this.pnSettingsTimeSlot.Size = new System.Drawing.Size(886, 34);
            this.pnSettingsTimeSlot.TabIndex = 112;
            // pnFirstSettingsTimeSlot
            this.pnFirstSettingsTimeSlot.Controls.Add(this.btnSetDefaultFirstInterface);
            this.pnFirstSettingsTimeSlot.Location = new System.Drawing.Point(0, 0);
            this.pnFirstSettingsTimeSlot.Name = "pnFirstSettingsTimeSlot";
            this.pnFirstSettingsTimeSlot.Size = new System.Drawing.Size(270, 34);
            this.pnFirstSettingsTimeSlot.TabIndex = 113;
            // btnSetDefaultFirstInterface
            this.btnSetDefaultFirstInterface.Location = new System.Drawing.Point(3, 4);
            this.btnSetDefaultFirstInterface.Name = "btnSetDefaultFirstInterface";
            this.btnSetDefaultFirstInterface.Size = new System.Drawing.Size(260, 26);
            this.btnSetDefaultFirstInterface.TabIndex = 114;
            this.btnSetDefaultFirstInterface.Text = "Default settings: line interface 1";
            this.btnSetDefaultFirstInterface.UseVisualStyleBackColor = true;
            this.btnSetDefaultFirstInterface.Click += new System.EventHandler(this.btnSetDefaultFirstInterface_Click);
            // pnSecondSettingsTimeSlot
            this.pnSecondSettingsTimeSlot.Controls.Add(this.btnSetDefaultSecondInterface);
            this.pnSecondSettingsTimeSlot.Location = new System.Drawing.Point(270, 0);
            this.pnSecondSettingsTimeSlot.Name = "pnSecondSettingsTimeSlot";
            this.pnSecondSettingsTimeSlot.Size = new System.Drawing.Size(270, 34);
            this.pnSecondSettingsTimeSlot.TabIndex = 115;
            // btnSetDefaultSecondInterface
            this.btnSetDefaultSecondInterface.Location = new System.Drawing.Point(3, 4);
            this.btnSetDefaultSecondInterface.Name = "btnSetDefaultSecondInterface";
            this.btnSetDefaultSecondInterface.Size = new System.Drawing.Size(260, 26);
            this.btnSetDefaultSecondInterface.TabIndex = 116;
            this.btnSetDefaultSecondInterface.Text = "Default settings: line interface 2";
            this.btnSetDefaultSecondInterface.UseVisualStyleBackColor = true;
            this.btnSetDefaultSecondInterface.Click += new System.EventHandler(this.btnSetDefaultSecondInterface_Click);
            // gbSecondInterfaceTimeSlots
            this.gbSecondInterfaceTimeSlots.Controls.Add(this.lbSecondTimeSlot);
            this.gbSecondInterfaceTimeSlots.Controls.Add(this.linkLbSecondTimeSlot);
            this.gbSecondInterfaceTimeSlots.Controls.Add(this.dtGrdVwSecondInterfaceTimeSlot);
            this.gbSecondInterfaceTimeSlots.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSecondInterfaceTimeSlots.Location = new System.Drawing.Point(0, 280);
            this.gbSecondInterfaceTimeSlots.MinimumSize = new System.Drawing.Size(0, 60);
            this.gbSecondInterfaceTimeSlots.Name = "gbSecondInterfaceTimeSlots";
            this.gbSecondInterfaceTimeSlots.Size = new System.Drawing.Size(886, 280);
            this.gbSecondInterfaceTimeSlots.TabIndex = 117;
            this.gbSecondInterfaceTimeSlots.TabStop = false;
            this.gbSecondInterfaceTimeSlots.Text = "Line interface 2";
            // lbSecondTimeSlot
            this.lbSecondTimeSlot.AutoSize = true;
            this.lbSecondTimeSlot.Location = new System.Drawing.Point(10, 25);
            this.lbSecondTimeSlot.Name = "lbSecondTimeSlot";
            this.lbSecondTimeSlot.Text = "Line interface 2 is off.";
            // linkLbSecondTimeSlot
            this.linkLbSecondTimeSlot.AutoSize = true;
            this.linkLbSecondTimeSlot.Location = new System.Drawing.Point(200, 25);
            this.linkLbSecondTimeSlot.Name = "linkLbSecondTimeSlot";
            this.linkLbSecondTimeSlot.TabIndex = 118;
            this.linkLbSecondTimeSlot.TabStop = true;
            this.linkLbSecondTimeSlot.Text = "Turn on";
            this.linkLbSecondTimeSlot.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // clmnSecondTimeSlot
            this.clmnSecondTimeSlot.HeaderText = "Time slot";
            this.clmnSecondTimeSlot.Name = "clmnSecondTimeSlot";
            this.clmnSecondTimeSlot.ReadOnly = true;
            this.clmnSecondTimeSlot.Width = 70;
            // dataGridViewCheckBoxNoCacheColumn1
            this.dataGridViewCheckBoxNoCacheColumn1.HeaderText = "Commands 1-16";
            this.dataGridViewCheckBoxNoCacheColumn1.Name = "dataGridViewCheckBoxNoCacheColumn1";
            this.dataGridViewCheckBoxNoCacheColumn1.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn2
            this.dataGridViewCheckBoxNoCacheColumn2.HeaderText = "Commands 17-32";
            this.dataGridViewCheckBoxNoCacheColumn2.Name = "dataGridViewCheckBoxNoCacheColumn2";
            this.dataGridViewCheckBoxNoCacheColumn2.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn3
            this.dataGridViewCheckBoxNoCacheColumn3.HeaderText = "Commands 33-48";
            this.dataGridViewCheckBoxNoCacheColumn3.Name = "dataGridViewCheckBoxNoCacheColumn3";
            this.dataGridViewCheckBoxNoCacheColumn3.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn4
            this.dataGridViewCheckBoxNoCacheColumn4.HeaderText = "Commands 49-64";
            this.dataGridViewCheckBoxNoCacheColumn4.Name = "dataGridViewCheckBoxNoCacheColumn4";
            this.dataGridViewCheckBoxNoCacheColumn4.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn5
            this.dataGridViewCheckBoxNoCacheColumn5.HeaderText = "Commands 65-80";
            this.dataGridViewCheckBoxNoCacheColumn5.Name = "dataGridViewCheckBoxNoCacheColumn5";
            this.dataGridViewCheckBoxNoCacheColumn5.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn6
            this.dataGridViewCheckBoxNoCacheColumn6.HeaderText = "Commands 81-96";
            this.dataGridViewCheckBoxNoCacheColumn6.Name = "dataGridViewCheckBoxNoCacheColumn6";
            this.dataGridViewCheckBoxNoCacheColumn6.Width = 90;
            // clmnSecondTelemehanic
            this.clmnSecondTelemehanic.HeaderText = "Telemechanics";
            this.clmnSecondTelemehanic.Name = "clmnSecondTelemehanic";
            this.clmnSecondTelemehanic.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn8
            this.dataGridViewCheckBoxNoCacheColumn8.HeaderText = "Reserve 1: commands 1-16";
            this.dataGridViewCheckBoxNoCacheColumn8.Name = "dataGridViewCheckBoxNoCacheColumn8";
            this.dataGridViewCheckBoxNoCacheColumn8.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn9
            this.dataGridViewCheckBoxNoCacheColumn9.HeaderText = "Reserve 1: commands 17-32";
            this.dataGridViewCheckBoxNoCacheColumn9.Name = "dataGridViewCheckBoxNoCacheColumn9";
            this.dataGridViewCheckBoxNoCacheColumn9.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn10
            this.dataGridViewCheckBoxNoCacheColumn10.HeaderText = "Reserve 1: commands 33-48";
            this.dataGridViewCheckBoxNoCacheColumn10.Name = "dataGridViewCheckBoxNoCacheColumn10";
            this.dataGridViewCheckBoxNoCacheColumn10.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn11
            this.dataGridViewCheckBoxNoCacheColumn11.HeaderText = "Reserve 1: commands 49-64";
            this.dataGridViewCheckBoxNoCacheColumn11.Name = "dataGridViewCheckBoxNoCacheColumn11";
            this.dataGridViewCheckBoxNoCacheColumn11.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn12
            this.dataGridViewCheckBoxNoCacheColumn12.HeaderText = "Reserve 1: commands 65-80";
            this.dataGridViewCheckBoxNoCacheColumn12.Name = "dataGridViewCheckBoxNoCacheColumn12";
            this.dataGridViewCheckBoxNoCacheColumn12.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn13
            this.dataGridViewCheckBoxNoCacheColumn13.HeaderText = "Reserve 1: commands 81-96";
            this.dataGridViewCheckBoxNoCacheColumn13.Name = "dataGridViewCheckBoxNoCacheColumn13";
            this.dataGridViewCheckBoxNoCacheColumn13.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn14
            this.dataGridViewCheckBoxNoCacheColumn14.HeaderText = "Reserve 2: commands 1-16";
            this.dataGridViewCheckBoxNoCacheColumn14.Name = "dataGridViewCheckBoxNoCacheColumn14";
            this.dataGridViewCheckBoxNoCacheColumn14.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn15
            this.dataGridViewCheckBoxNoCacheColumn15.HeaderText = "Reserve 2: commands 17-32";
            this.dataGridViewCheckBoxNoCacheColumn15.Name = "dataGridViewCheckBoxNoCacheColumn15";
            this.dataGridViewCheckBoxNoCacheColumn15.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn16
            this.dataGridViewCheckBoxNoCacheColumn16.HeaderText = "Reserve 2: commands 33-48";
            this.dataGridViewCheckBoxNoCacheColumn16.Name = "dataGridViewCheckBoxNoCacheColumn16";
            this.dataGridViewCheckBoxNoCacheColumn16.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn17
            this.dataGridViewCheckBoxNoCacheColumn17.HeaderText = "Reserve 2: commands 49-64";
            this.dataGridViewCheckBoxNoCacheColumn17.Name = "dataGridViewCheckBoxNoCacheColumn17";
            this.dataGridViewCheckBoxNoCacheColumn17.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn18
            this.dataGridViewCheckBoxNoCacheColumn18.HeaderText = "Reserve 2: commands 65-80";
            this.dataGridViewCheckBoxNoCacheColumn18.Name = "dataGridViewCheckBoxNoCacheColumn18";
            this.dataGridViewCheckBoxNoCacheColumn18.Width = 90;
            // dataGridViewCheckBoxNoCacheColumn19
            this.dataGridViewCheckBoxNoCacheColumn19.HeaderText = "Reserve 2: commands 81-96";
            this.dataGridViewCheckBoxNoCacheColumn19.Name = "dataGridViewCheckBoxNoCacheColumn19";
            this.dataGridViewCheckBoxNoCacheColumn19.Width = 90;
            // dtGrdVwSecondInterfaceTimeSlot
            this.dtGrdVwSecondInterfaceTimeSlot.AllowUserToAddRows = false;
            this.dtGrdVwSecondInterfaceTimeSlot.AllowUserToDeleteRows = false;
            this.dtGrdVwSecondInterfaceTimeSlot.AllowUserToResizeRows = false;
            this.dtGrdVwSecondInterfaceTimeSlot.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtGrdVwSecondInterfaceTimeSlot.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwSecondInterfaceTimeSlot.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnSecondTimeSlot,
            this.dataGridViewCheckBoxNoCacheColumn1,
            this.dataGridViewCheckBoxNoCacheColumn2,
            this.dataGridViewCheckBoxNoCacheColumn3,
            this.dataGridViewCheckBoxNoCacheColumn4,
            this.dataGridViewCheckBoxNoCacheColumn5,
            this.dataGridViewCheckBoxNoCacheColumn6,
            this.clmnSecondTelemehanic,
            this.dataGridViewCheckBoxNoCacheColumn8,
            this.dataGridViewCheckBoxNoCacheColumn9,
            this.dataGridViewCheckBoxNoCacheColumn10,
            this.dataGridViewCheckBoxNoCacheColumn11,
            this.dataGridViewCheckBoxNoCacheColumn12,
            this.dataGridViewCheckBoxNoCacheColumn13,
            this.dataGridViewCheckBoxNoCacheColumn14,
            this.dataGridViewCheckBoxNoCacheColumn15,
            this.dataGridViewCheckBoxNoCacheColumn16,
            this.dataGridViewCheckBoxNoCacheColumn17,
            this.dataGridViewCheckBoxNoCacheColumn18,
            this.dataGridViewCheckBoxNoCacheColumn19});
            this.dtGrdVwSecondInterfaceTimeSlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtGrdVwSecondInterfaceTimeSlot.Location = new System.Drawing.Point(3, 16);
            this.dtGrdVwSecondInterfaceTimeSlot.Name = "dtGrdVwSecondInterfaceTimeSlot";
            this.dtGrdVwSecondInterfaceTimeSlot.RowHeadersVisible = false;
            this.dtGrdVwSecondInterfaceTimeSlot.Size = new System.Drawing.Size(894, 231);
            this.dtGrdVwSecondInterfaceTimeSlot.TabIndex = 119;
            this.dtGrdVwSecondInterfaceTimeSlot.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwFirstInterfaceTimeSlot_CellContentClick);
            this.dtGrdVwSecondInterfaceTimeSlot.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwFirstInterfaceTimeSlot_CellFormatting);
            // gbFirstInterfaceTimeSlots
            this.gbFirstInterfaceTimeSlots.Controls.Add(this.lbFirstTimeSlot);
            this.gbFirstInterfaceTimeSlots.Controls.Add(this.linkLbFirstTimeSlot);
            this.gbFirstInterfaceTimeSlots.Controls.Add(this.dtGrdVwFirstInterfaceTimeSlot);
            this.gbFirstInterfaceTimeSlots.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFirstInterfaceTimeSlots.Location = new System.Drawing.Point(0, 0);
            this.gbFirstInterfaceTimeSlots.MinimumSize = new System.Drawing.Size(0, 60);
            this.gbFirstInterfaceTimeSlots.Name = "gbFirstInterfaceTimeSlots";
            this.gbFirstInterfaceTimeSlots.Size = new System.Drawing.Size(886, 280);
            this.gbFirstInterfaceTimeSlots.TabIndex = 120;
            this.gbFirstInterfaceTimeSlots.TabStop = false;
            this.gbFirstInterfaceTimeSlots.Text = "Line interface 1";
            // lbFirstTimeSlot
            this.lbFirstTimeSlot.AutoSize = true;
            this.lbFirstTimeSlot.Location = new System.Drawing.Point(10, 25);
            this.lbFirstTimeSlot.Name = "lbFirstTimeSlot";
            this.lbFirstTimeSlot.Text = "Line interface 1 is off.";
            // linkLbFirstTimeSlot
            this.linkLbFirstTimeSlot.AutoSize = true;
            this.linkLbFirstTimeSlot.Location = new System.Drawing.Point(200, 25);
            this.linkLbFirstTimeSlot.Name = "linkLbFirstTimeSlot";
            this.linkLbFirstTimeSlot.TabIndex = 121;
            this.linkLbFirstTimeSlot.TabStop = true;
            this.linkLbFirstTimeSlot.Text = "Turn on";
            this.linkLbFirstTimeSlot.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // clmnFirstTimeSlot
            this.clmnFirstTimeSlot.HeaderText = "Time slot";
            this.clmnFirstTimeSlot.Name = "clmnFirstTimeSlot";
            this.clmnFirstTimeSlot.ReadOnly = true;
            this.clmnFirstTimeSlot.Width = 70;
            // clmnFirstCommand_1_16
            this.clmnFirstCommand_1_16.HeaderText = "Commands 1-16";
            this.clmnFirstCommand_1_16.Name = "clmnFirstCommand_1_16";
            this.clmnFirstCommand_1_16.Width = 90;
            // clmnFirstCommand_17_32
            this.clmnFirstCommand_17_32.HeaderText = "Commands 17-32";
            this.clmnFirstCommand_17_32.Name = "clmnFirstCommand_17_32";
            this.clmnFirstCommand_17_32.Width = 90;
            // clmnFirstCommand_33_48
            this.clmnFirstCommand_33_48.HeaderText = "Commands 33-48";
            this.clmnFirstCommand_33_48.Name = "clmnFirstCommand_33_48";
            this.clmnFirstCommand_33_48.Width = 90;
            // clmnFirstCommand_49_64
            this.clmnFirstCommand_49_64.HeaderText = "Commands 49-64";
            this.clmnFirstCommand_49_64.Name = "clmnFirstCommand_49_64";
            this.clmnFirstCommand_49_64.Width = 90;
            // clmnFirstCommand_65_80
            this.clmnFirstCommand_65_80.HeaderText = "Commands 65-80";
            this.clmnFirstCommand_65_80.Name = "clmnFirstCommand_65_80";
            this.clmnFirstCommand_65_80.Width = 90;
            // clmnFirstCommand_81_96
            this.clmnFirstCommand_81_96.HeaderText = "Commands 81-96";
            this.clmnFirstCommand_81_96.Name = "clmnFirstCommand_81_96";
            this.clmnFirstCommand_81_96.Width = 90;
            // clmnFirstTelemehanic
            this.clmnFirstTelemehanic.HeaderText = "Telemechanics";
            this.clmnFirstTelemehanic.Name = "clmnFirstTelemehanic";
            this.clmnFirstTelemehanic.Width = 90;
            // clmnFirstReservFirstCommand_1_16
            this.clmnFirstReservFirstCommand_1_16.HeaderText = "Reserve 1: commands 1-16";
            this.clmnFirstReservFirstCommand_1_16.Name = "clmnFirstReservFirstCommand_1_16";
            this.clmnFirstReservFirstCommand_1_16.Width = 90;
            // clmnFirstReservFirstCommand_17_32
            this.clmnFirstReservFirstCommand_17_32.HeaderText = "Reserve 1: commands 17-32";
            this.clmnFirstReservFirstCommand_17_32.Name = "clmnFirstReservFirstCommand_17_32";
            this.clmnFirstReservFirstCommand_17_32.Width = 90;
            // clmnFirstReservFirstCommand_33_48
            this.clmnFirstReservFirstCommand_33_48.HeaderText = "Reserve 1: commands 33-48";
            this.clmnFirstReservFirstCommand_33_48.Name = "clmnFirstReservFirstCommand_33_48";
            this.clmnFirstReservFirstCommand_33_48.Width = 90;
            // clmnFirstReservFirstCommand_49_64
            this.clmnFirstReservFirstCommand_49_64.HeaderText = "Reserve 1: commands 49-64";
            this.clmnFirstReservFirstCommand_49_64.Name = "clmnFirstReservFirstCommand_49_64";
            this.clmnFirstReservFirstCommand_49_64.Width = 90;
            // clmnFirstReservFirstCommand_65_80
            this.clmnFirstReservFirstCommand_65_80.HeaderText = "Reserve 1: commands 65-80";
            this.clmnFirstReservFirstCommand_65_80.Name = "clmnFirstReservFirstCommand_65_80";
            this.clmnFirstReservFirstCommand_65_80.Width = 90;
            // clmnFirstReservFirstCommand_81_96
            this.clmnFirstReservFirstCommand_81_96.HeaderText = "Reserve 1: commands 81-96";
            this.clmnFirstReservFirstCommand_81_96.Name = "clmnFirstReservFirstCommand_81_96";
            this.clmnFirstReservFirstCommand_81_96.Width = 90;
            // clmnFirstReservTwoCommand_1_16
            this.clmnFirstReservTwoCommand_1_16.HeaderText = "Reserve 2: commands 1-16";
            this.clmnFirstReservTwoCommand_1_16.Name = "clmnFirstReservTwoCommand_1_16";
            this.clmnFirstReservTwoCommand_1_16.Width = 90;
            // clmnFirstReservTwoCommand_17_32
            this.clmnFirstReservTwoCommand_17_32.HeaderText = "Reserve 2: commands 17-32";
            this.clmnFirstReservTwoCommand_17_32.Name = "clmnFirstReservTwoCommand_17_32";
            this.clmnFirstReservTwoCommand_17_32.Width = 90;
            // clmnFirstReservTwoCommand_33_48
            this.clmnFirstReservTwoCommand_33_48.HeaderText = "Reserve 2: commands 33-48";
            this.clmnFirstReservTwoCommand_33_48.Name = "clmnFirstReservTwoCommand_33_48";
            this.clmnFirstReservTwoCommand_33_48.Width = 90;
            // clmnFirstReservTwoCommand_49_64
            this.clmnFirstReservTwoCommand_49_64.HeaderText = "Reserve 2: commands 49-64";
            this.clmnFirstReservTwoCommand_49_64.Name = "clmnFirstReservTwoCommand_49_64";
            this.clmnFirstReservTwoCommand_49_64.Width = 90;
            // clmnFirstReservTwoCommand_65_80
            this.clmnFirstReservTwoCommand_65_80.HeaderText = "Reserve 2: commands 65-80";
            this.clmnFirstReservTwoCommand_65_80.Name = "clmnFirstReservTwoCommand_65_80";
            this.clmnFirstReservTwoCommand_65_80.Width = 90;
            // clmnFirstReservTwoCommand_81_96
            this.clmnFirstReservTwoCommand_81_96.HeaderText = "Reserve 2: commands 81-96";
            this.clmnFirstReservTwoCommand_81_96.Name = "clmnFirstReservTwoCommand_81_96";
            this.clmnFirstReservTwoCommand_81_96.Width = 90;
            // clmnInputResource
            this.clmnInputResource.HeaderText = "Input resource";
            this.clmnInputResource.Name = "clmnInputResource";
            this.clmnInputResource.Visible = false;
            this.clmnInputResource.Width = 90;
            // dtGrdVwFirstInterfaceTimeSlot
            this.dtGrdVwFirstInterfaceTimeSlot.AllowUserToAddRows = false;
            this.dtGrdVwFirstInterfaceTimeSlot.AllowUserToDeleteRows = false;
            this.dtGrdVwFirstInterfaceTimeSlot.AllowUserToResizeRows = false;
            this.dtGrdVwFirstInterfaceTimeSlot.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtGrdVwFirstInterfaceTimeSlot.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwFirstInterfaceTimeSlot.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnFirstTimeSlot,
            this.clmnFirstCommand_1_16,
            this.clmnFirstCommand_17_32,
            this.clmnFirstCommand_33_48,
            this.clmnFirstCommand_49_64,
            this.clmnFirstCommand_65_80,
            this.clmnFirstCommand_81_96,
            this.clmnFirstTelemehanic,
            this.clmnFirstReservFirstCommand_1_16,
            this.clmnFirstReservFirstCommand_17_32,
            this.clmnFirstReservFirstCommand_33_48,
            this.clmnFirstReservFirstCommand_49_64,
            this.clmnFirstReservFirstCommand_65_80,
            this.clmnFirstReservFirstCommand_81_96,
            this.clmnFirstReservTwoCommand_1_16,
            this.clmnFirstReservTwoCommand_17_32,
            this.clmnFirstReservTwoCommand_33_48,
            this.clmnFirstReservTwoCommand_49_64,
            this.clmnFirstReservTwoCommand_65_80,
            this.clmnFirstReservTwoCommand_81_96,
            this.clmnInputResource});
            this.dtGrdVwFirstInterfaceTimeSlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtGrdVwFirstInterfaceTimeSlot.Location = new System.Drawing.Point(3, 16);
            this.dtGrdVwFirstInterfaceTimeSlot.Name = "dtGrdVwFirstInterfaceTimeSlot";
            this.dtGrdVwFirstInterfaceTimeSlot.RowHeadersVisible = false;
            this.dtGrdVwFirstInterfaceTimeSlot.Size = new System.Drawing.Size(894, 231);
            this.dtGrdVwFirstInterfaceTimeSlot.TabIndex = 122;
            this.dtGrdVwFirstInterfaceTimeSlot.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwFirstInterfaceTimeSlot_CellContentClick);
            this.dtGrdVwFirstInterfaceTimeSlot.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwFirstInterfaceTimeSlot_CellFormatting);
            // clmnTypeTsSrc
            this.clmnTypeTsSrc.HeaderText = "Telemechanics source";
            this.clmnTypeTsSrc.Name = "clmnTypeTsSrc";
            // clmnTypeTsMatrix
            this.clmnTypeTsMatrix.HeaderText = "Telemechanics matrix";
            this.clmnTypeTsMatrix.Name = "clmnTypeTsMatrix";
            // clmnIndexOfModule
            this.clmnIndexOfModule.HeaderText = "Module";
            this.clmnIndexOfModule.Name = "clmnIndexOfModule";
            // clmnIndexOfPart
            this.clmnIndexOfPart.HeaderText = "Part";
            this.clmnIndexOfPart.Name = "clmnIndexOfPart";
            // panel4
            this.panel4.Controls.Add(this.gbFirstInOutFunction);
            this.panel4.Controls.Add(this.gbSecondInOutFunction);
            this.panel4.Controls.Add(this.groupBox2);
            this.panel4.Controls.Add(this.groupBox3);
            this.panel4.Controls.Add(this.groupBox6);
            this.panel4.Controls.Add(this.groupBox11);
            this.panel4.Controls.Add(this.groupBox14);
            this.panel4.AutoScroll = true;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(886, 608);
            this.panel4.TabIndex = 123;
            // gbFirstInOutFunction
            this.gbFirstInOutFunction.Controls.Add(this.cbFirstInOutFunction);
            this.gbFirstInOutFunction.Location = new System.Drawing.Point(6, 6);
            this.gbFirstInOutFunction.Name = "gbFirstInOutFunction";
            this.gbFirstInOutFunction.Size = new System.Drawing.Size(300, 50);
            this.gbFirstInOutFunction.TabIndex = 124;
            this.gbFirstInOutFunction.TabStop = false;
            this.gbFirstInOutFunction.Text = "DDM function: line interface 1";
            // cbFirstInOutFunction
            this.cbFirstInOutFunction.AutoSize = true;
            this.cbFirstInOutFunction.Location = new System.Drawing.Point(10, 22);
            this.cbFirstInOutFunction.Name = "cbFirstInOutFunction";
            this.cbFirstInOutFunction.TabIndex = 125;
            this.cbFirstInOutFunction.Text = "Enabled";
            this.cbFirstInOutFunction.UseVisualStyleBackColor = true;
            this.cbFirstInOutFunction.CheckedChanged += new System.EventHandler(this.cbFirstInOutFunction_CheckedChanged);
            // gbSecondInOutFunction
            this.gbSecondInOutFunction.Controls.Add(this.cbSecondInOutFunction);
            this.gbSecondInOutFunction.Location = new System.Drawing.Point(312, 6);
            this.gbSecondInOutFunction.Name = "gbSecondInOutFunction";
            this.gbSecondInOutFunction.Size = new System.Drawing.Size(300, 50);
            this.gbSecondInOutFunction.TabIndex = 126;
            this.gbSecondInOutFunction.TabStop = false;
            this.gbSecondInOutFunction.Text = "DDM function: line interface 2";
            // cbSecondInOutFunction
            this.cbSecondInOutFunction.AutoSize = true;
            this.cbSecondInOutFunction.Location = new System.Drawing.Point(10, 22);
            this.cbSecondInOutFunction.Name = "cbSecondInOutFunction";
            this.cbSecondInOutFunction.TabIndex = 127;
            this.cbSecondInOutFunction.Text = "Enabled";
            this.cbSecondInOutFunction.UseVisualStyleBackColor = true;
            this.cbSecondInOutFunction.CheckedChanged += new System.EventHandler(this.cbSecondInOutFunction_CheckedChanged);
            // groupBox2
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.gbTempFirstLineInterface);
            this.groupBox2.Controls.Add(this.gbTempSecondLineInterface);
            this.groupBox2.Location = new System.Drawing.Point(6, 62);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(640, 190);
            this.groupBox2.TabIndex = 128;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Temperature";
            // label14
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 64);
            this.label14.Name = "label14";
            this.label14.Text = "Threshold setting";
            // label15
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 89);
            this.label15.Name = "label15";
            this.label15.Text = "Upper error threshold";
            // label19
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(10, 114);
            this.label19.Name = "label19";
            this.label19.Text = "Lower error threshold";
            // label20
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(10, 139);
            this.label20.Name = "label20";
            this.label20.Text = "Upper warning threshold";
            // label22
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(10, 164);
            this.label22.Name = "label22";
            this.label22.Text = "Lower warning threshold";
            // gbTempFirstLineInterface
            this.gbTempFirstLineInterface.Controls.Add(this.cbFirstTempControl);
            this.gbTempFirstLineInterface.Controls.Add(this.cbFirstTempSetting);
            this.gbTempFirstLineInterface.Controls.Add(this.nbFirstTempThresHoldUpErr);
            this.gbTempFirstLineInterface.Controls.Add(this.nbFirstTempThresHoldDownErr);
            this.gbTempFirstLineInterface.Controls.Add(this.nbFirstTempThresHoldUpWarn);
            this.gbTempFirstLineInterface.Controls.Add(this.nbFirstTempThresHoldDownWarn);
            this.gbTempFirstLineInterface.Location = new System.Drawing.Point(220, 12);
            this.gbTempFirstLineInterface.Name = "gbTempFirstLineInterface";
            this.gbTempFirstLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbTempFirstLineInterface.TabIndex = 129;
            this.gbTempFirstLineInterface.TabStop = false;
            this.gbTempFirstLineInterface.Text = "Line interface 1";
            // cbFirstTempControl
            this.cbFirstTempControl.AutoSize = true;
            this.cbFirstTempControl.Location = new System.Drawing.Point(10, 22);
            this.cbFirstTempControl.Name = "cbFirstTempControl";
            this.cbFirstTempControl.TabIndex = 130;
            this.cbFirstTempControl.Text = "Control";
            this.cbFirstTempControl.UseVisualStyleBackColor = true;
            // cbFirstTempSetting
            this.cbFirstTempSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirstTempSetting.FormattingEnabled = true;
            this.cbFirstTempSetting.Location = new System.Drawing.Point(10, 45);
            this.cbFirstTempSetting.Name = "cbFirstTempSetting";
            this.cbFirstTempSetting.Size = new System.Drawing.Size(180, 21);
            this.cbFirstTempSetting.TabIndex = 131;
            // nbFirstTempThresHoldUpErr
            this.nbFirstTempThresHoldUpErr.DecimalPlaces = 2;
            this.nbFirstTempThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTempThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbFirstTempThresHoldUpErr.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbFirstTempThresHoldUpErr.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbFirstTempThresHoldUpErr.Name = "nbFirstTempThresHoldUpErr";
            this.nbFirstTempThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTempThresHoldUpErr.TabIndex = 132;
            // nbFirstTempThresHoldDownErr
            this.nbFirstTempThresHoldDownErr.DecimalPlaces = 2;
            this.nbFirstTempThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTempThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbFirstTempThresHoldDownErr.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbFirstTempThresHoldDownErr.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbFirstTempThresHoldDownErr.Name = "nbFirstTempThresHoldDownErr";
            this.nbFirstTempThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTempThresHoldDownErr.TabIndex = 133;
            // nbFirstTempThresHoldUpWarn
            this.nbFirstTempThresHoldUpWarn.DecimalPlaces = 2;
            this.nbFirstTempThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTempThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbFirstTempThresHoldUpWarn.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbFirstTempThresHoldUpWarn.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbFirstTempThresHoldUpWarn.Name = "nbFirstTempThresHoldUpWarn";
            this.nbFirstTempThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTempThresHoldUpWarn.TabIndex = 134;
            // nbFirstTempThresHoldDownWarn
            this.nbFirstTempThresHoldDownWarn.DecimalPlaces = 2;
            this.nbFirstTempThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTempThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbFirstTempThresHoldDownWarn.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbFirstTempThresHoldDownWarn.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbFirstTempThresHoldDownWarn.Name = "nbFirstTempThresHoldDownWarn";
            this.nbFirstTempThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTempThresHoldDownWarn.TabIndex = 135;
            // gbTempSecondLineInterface
            this.gbTempSecondLineInterface.Controls.Add(this.cbSecondTempControl);
            this.gbTempSecondLineInterface.Controls.Add(this.cbSecondTempSetting);
            this.gbTempSecondLineInterface.Controls.Add(this.nbSecondTempThresHoldUpErr);
            this.gbTempSecondLineInterface.Controls.Add(this.nbSecondTempThresHoldDownErr);
            this.gbTempSecondLineInterface.Controls.Add(this.nbSecondTempThresHoldUpWarn);
            this.gbTempSecondLineInterface.Controls.Add(this.nbSecondTempThresHoldDownWarn);
            this.gbTempSecondLineInterface.Location = new System.Drawing.Point(426, 12);
            this.gbTempSecondLineInterface.Name = "gbTempSecondLineInterface";
            this.gbTempSecondLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbTempSecondLineInterface.TabIndex = 136;
            this.gbTempSecondLineInterface.TabStop = false;
            this.gbTempSecondLineInterface.Text = "Line interface 2";
            // cbSecondTempControl
            this.cbSecondTempControl.AutoSize = true;
            this.cbSecondTempControl.Location = new System.Drawing.Point(10, 22);
            this.cbSecondTempControl.Name = "cbSecondTempControl";
            this.cbSecondTempControl.TabIndex = 137;
            this.cbSecondTempControl.Text = "Control";
            this.cbSecondTempControl.UseVisualStyleBackColor = true;
            // cbSecondTempSetting
            this.cbSecondTempSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSecondTempSetting.FormattingEnabled = true;
            this.cbSecondTempSetting.Location = new System.Drawing.Point(10, 45);
            this.cbSecondTempSetting.Name = "cbSecondTempSetting";
            this.cbSecondTempSetting.Size = new System.Drawing.Size(180, 21);
            this.cbSecondTempSetting.TabIndex = 138;
            // nbSecondTempThresHoldUpErr
            this.nbSecondTempThresHoldUpErr.DecimalPlaces = 2;
            this.nbSecondTempThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTempThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbSecondTempThresHoldUpErr.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbSecondTempThresHoldUpErr.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbSecondTempThresHoldUpErr.Name = "nbSecondTempThresHoldUpErr";
            this.nbSecondTempThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTempThresHoldUpErr.TabIndex = 139;
            // nbSecondTempThresHoldDownErr
            this.nbSecondTempThresHoldDownErr.DecimalPlaces = 2;
            this.nbSecondTempThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTempThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbSecondTempThresHoldDownErr.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbSecondTempThresHoldDownErr.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbSecondTempThresHoldDownErr.Name = "nbSecondTempThresHoldDownErr";
            this.nbSecondTempThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTempThresHoldDownErr.TabIndex = 140;
            // nbSecondTempThresHoldUpWarn
            this.nbSecondTempThresHoldUpWarn.DecimalPlaces = 2;
            this.nbSecondTempThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTempThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbSecondTempThresHoldUpWarn.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbSecondTempThresHoldUpWarn.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbSecondTempThresHoldUpWarn.Name = "nbSecondTempThresHoldUpWarn";
            this.nbSecondTempThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTempThresHoldUpWarn.TabIndex = 141;
            // nbSecondTempThresHoldDownWarn
            this.nbSecondTempThresHoldDownWarn.DecimalPlaces = 2;
            this.nbSecondTempThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTempThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbSecondTempThresHoldDownWarn.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nbSecondTempThresHoldDownWarn.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.nbSecondTempThresHoldDownWarn.Name = "nbSecondTempThresHoldDownWarn";
            this.nbSecondTempThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTempThresHoldDownWarn.TabIndex = 142;
            // groupBox3
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.label49);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.gbVoltageFirstLineInterface);
            this.groupBox3.Controls.Add(this.gbVoltageSecondLineInterface);
            this.groupBox3.Location = new System.Drawing.Point(6, 258);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(640, 190);
            this.groupBox3.TabIndex = 143;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Voltage";
            // label23
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(10, 64);
            this.label23.Name = "label23";
            this.label23.Text = "Threshold setting";
            // label49
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(10, 89);
            this.label49.Name = "label49";
            this.label49.Text = "Upper error threshold";
            // label24
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(10, 114);
            this.label24.Name = "label24";
            this.label24.Text = "Lower error threshold";
            // label25
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(10, 139);
            this.label25.Name = "label25";
            this.label25.Text = "Upper warning threshold";
            // label26
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(10, 164);
            this.label26.Name = "label26";
            this.label26.Text = "Lower warning threshold";
            // gbVoltageFirstLineInterface
            this.gbVoltageFirstLineInterface.Controls.Add(this.cbFirstVoltageControl);
            this.gbVoltageFirstLineInterface.Controls.Add(this.cbFirstVoltageSetting);
            this.gbVoltageFirstLineInterface.Controls.Add(this.nbFirstVoltageThresHoldUpErr);
            this.gbVoltageFirstLineInterface.Controls.Add(this.nbFirstVoltageThresHoldDownErr);
            this.gbVoltageFirstLineInterface.Controls.Add(this.nbFirstVoltageThresHoldUpWarn);
            this.gbVoltageFirstLineInterface.Controls.Add(this.nbFirstVoltageThresHoldDownWarn);
            this.gbVoltageFirstLineInterface.Location = new System.Drawing.Point(220, 12);
            this.gbVoltageFirstLineInterface.Name = "gbVoltageFirstLineInterface";
            this.gbVoltageFirstLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbVoltageFirstLineInterface.TabIndex = 144;
            this.gbVoltageFirstLineInterface.TabStop = false;
            this.gbVoltageFirstLineInterface.Text = "Line interface 1";
            // cbFirstVoltageControl
            this.cbFirstVoltageControl.AutoSize = true;
            this.cbFirstVoltageControl.Location = new System.Drawing.Point(10, 22);
            this.cbFirstVoltageControl.Name = "cbFirstVoltageControl";
            this.cbFirstVoltageControl.TabIndex = 145;
            this.cbFirstVoltageControl.Text = "Control";
            this.cbFirstVoltageControl.UseVisualStyleBackColor = true;
            // cbFirstVoltageSetting
            this.cbFirstVoltageSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirstVoltageSetting.FormattingEnabled = true;
            this.cbFirstVoltageSetting.Location = new System.Drawing.Point(10, 45);
            this.cbFirstVoltageSetting.Name = "cbFirstVoltageSetting";
            this.cbFirstVoltageSetting.Size = new System.Drawing.Size(180, 21);
            this.cbFirstVoltageSetting.TabIndex = 146;
            // nbFirstVoltageThresHoldUpErr
            this.nbFirstVoltageThresHoldUpErr.DecimalPlaces = 2;
            this.nbFirstVoltageThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbFirstVoltageThresHoldUpErr.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldUpErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstVoltageThresHoldUpErr.Name = "nbFirstVoltageThresHoldUpErr";
            this.nbFirstVoltageThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstVoltageThresHoldUpErr.TabIndex = 147;
            // nbFirstVoltageThresHoldDownErr
            this.nbFirstVoltageThresHoldDownErr.DecimalPlaces = 2;
            this.nbFirstVoltageThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbFirstVoltageThresHoldDownErr.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldDownErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstVoltageThresHoldDownErr.Name = "nbFirstVoltageThresHoldDownErr";
            this.nbFirstVoltageThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstVoltageThresHoldDownErr.TabIndex = 148;
            // nbFirstVoltageThresHoldUpWarn
            this.nbFirstVoltageThresHoldUpWarn.DecimalPlaces = 2;
            this.nbFirstVoltageThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbFirstVoltageThresHoldUpWarn.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldUpWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstVoltageThresHoldUpWarn.Name = "nbFirstVoltageThresHoldUpWarn";
            this.nbFirstVoltageThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstVoltageThresHoldUpWarn.TabIndex = 149;
            // nbFirstVoltageThresHoldDownWarn
            this.nbFirstVoltageThresHoldDownWarn.DecimalPlaces = 2;
            this.nbFirstVoltageThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbFirstVoltageThresHoldDownWarn.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbFirstVoltageThresHoldDownWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstVoltageThresHoldDownWarn.Name = "nbFirstVoltageThresHoldDownWarn";
            this.nbFirstVoltageThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstVoltageThresHoldDownWarn.TabIndex = 150;
            // gbVoltageSecondLineInterface
            this.gbVoltageSecondLineInterface.Controls.Add(this.cbSecondVoltageControl);
            this.gbVoltageSecondLineInterface.Controls.Add(this.cbSecondVoltageSetting);
            this.gbVoltageSecondLineInterface.Controls.Add(this.nbSecondVoltageThresHoldUpErr);
            this.gbVoltageSecondLineInterface.Controls.Add(this.nbSecondVoltageThresHoldDownErr);
            this.gbVoltageSecondLineInterface.Controls.Add(this.nbSecondVoltageThresHoldUpWarn);
            this.gbVoltageSecondLineInterface.Controls.Add(this.nbSecondVoltageThresHoldDownWarn);
            this.gbVoltageSecondLineInterface.Location = new System.Drawing.Point(426, 12);
            this.gbVoltageSecondLineInterface.Name = "gbVoltageSecondLineInterface";
            this.gbVoltageSecondLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbVoltageSecondLineInterface.TabIndex = 151;
            this.gbVoltageSecondLineInterface.TabStop = false;
            this.gbVoltageSecondLineInterface.Text = "Line interface 2";
            // cbSecondVoltageControl
            this.cbSecondVoltageControl.AutoSize = true;
            this.cbSecondVoltageControl.Location = new System.Drawing.Point(10, 22);
            this.cbSecondVoltageControl.Name = "cbSecondVoltageControl";
            this.cbSecondVoltageControl.TabIndex = 152;
            this.cbSecondVoltageControl.Text = "Control";
            this.cbSecondVoltageControl.UseVisualStyleBackColor = true;
            // cbSecondVoltageSetting
            this.cbSecondVoltageSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSecondVoltageSetting.FormattingEnabled = true;
            this.cbSecondVoltageSetting.Location = new System.Drawing.Point(10, 45);
            this.cbSecondVoltageSetting.Name = "cbSecondVoltageSetting";
            this.cbSecondVoltageSetting.Size = new System.Drawing.Size(180, 21);
            this.cbSecondVoltageSetting.TabIndex = 153;
            // nbSecondVoltageThresHoldUpErr
            this.nbSecondVoltageThresHoldUpErr.DecimalPlaces = 2;
            this.nbSecondVoltageThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbSecondVoltageThresHoldUpErr.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldUpErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondVoltageThresHoldUpErr.Name = "nbSecondVoltageThresHoldUpErr";
            this.nbSecondVoltageThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondVoltageThresHoldUpErr.TabIndex = 154;
            // nbSecondVoltageThresHoldDownErr
            this.nbSecondVoltageThresHoldDownErr.DecimalPlaces = 2;
            this.nbSecondVoltageThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbSecondVoltageThresHoldDownErr.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldDownErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondVoltageThresHoldDownErr.Name = "nbSecondVoltageThresHoldDownErr";
            this.nbSecondVoltageThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondVoltageThresHoldDownErr.TabIndex = 155;
            // nbSecondVoltageThresHoldUpWarn
            this.nbSecondVoltageThresHoldUpWarn.DecimalPlaces = 2;
            this.nbSecondVoltageThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbSecondVoltageThresHoldUpWarn.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldUpWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondVoltageThresHoldUpWarn.Name = "nbSecondVoltageThresHoldUpWarn";
            this.nbSecondVoltageThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondVoltageThresHoldUpWarn.TabIndex = 156;
            // nbSecondVoltageThresHoldDownWarn
            this.nbSecondVoltageThresHoldDownWarn.DecimalPlaces = 2;
            this.nbSecondVoltageThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbSecondVoltageThresHoldDownWarn.Maximum = new decimal(new int[] { 655, 0, 0, 131072 });
            this.nbSecondVoltageThresHoldDownWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondVoltageThresHoldDownWarn.Name = "nbSecondVoltageThresHoldDownWarn";
            this.nbSecondVoltageThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondVoltageThresHoldDownWarn.TabIndex = 157;
            // groupBox6
            this.groupBox6.Controls.Add(this.label29);
            this.groupBox6.Controls.Add(this.label30);
            this.groupBox6.Controls.Add(this.label31);
            this.groupBox6.Controls.Add(this.label43);
            this.groupBox6.Controls.Add(this.label44);
            this.groupBox6.Controls.Add(this.gbCurrentFirstLineInterface);
            this.groupBox6.Controls.Add(this.gbCurrentSecondLineInterface);
            this.groupBox6.Location = new System.Drawing.Point(6, 454);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(640, 190);
            this.groupBox6.TabIndex = 158;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Current";
            // label29
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(10, 64);
            this.label29.Name = "label29";
            this.label29.Text = "Threshold setting";
            // label30
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(10, 89);
            this.label30.Name = "label30";
            this.label30.Text = "Upper error threshold";
            // label31
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(10, 114);
            this.label31.Name = "label31";
            this.label31.Text = "Lower error threshold";
            // label43
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(10, 139);
            this.label43.Name = "label43";
            this.label43.Text = "Upper warning threshold";
            // label44
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(10, 164);
            this.label44.Name = "label44";
            this.label44.Text = "Lower warning threshold";
            // gbCurrentFirstLineInterface
            this.gbCurrentFirstLineInterface.Controls.Add(this.cbFirstCurrentControl);
            this.gbCurrentFirstLineInterface.Controls.Add(this.cbFirstCurrentSetting);
            this.gbCurrentFirstLineInterface.Controls.Add(this.nbFirstCurrentThresHoldUpErr);
            this.gbCurrentFirstLineInterface.Controls.Add(this.nbFirstCurrentThresHoldDownErr);
            this.gbCurrentFirstLineInterface.Controls.Add(this.nbFirstCurrentThresHoldUpWarn);
            this.gbCurrentFirstLineInterface.Controls.Add(this.nbFirstCurrentThresHoldDownWarn);
            this.gbCurrentFirstLineInterface.Location = new System.Drawing.Point(220, 12);
            this.gbCurrentFirstLineInterface.Name = "gbCurrentFirstLineInterface";
            this.gbCurrentFirstLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbCurrentFirstLineInterface.TabIndex = 159;
            this.gbCurrentFirstLineInterface.TabStop = false;
            this.gbCurrentFirstLineInterface.Text = "Line interface 1";
            // cbFirstCurrentControl
            this.cbFirstCurrentControl.AutoSize = true;
            this.cbFirstCurrentControl.Location = new System.Drawing.Point(10, 22);
            this.cbFirstCurrentControl.Name = "cbFirstCurrentControl";
            this.cbFirstCurrentControl.TabIndex = 160;
            this.cbFirstCurrentControl.Text = "Control";
            this.cbFirstCurrentControl.UseVisualStyleBackColor = true;
            // cbFirstCurrentSetting
            this.cbFirstCurrentSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirstCurrentSetting.FormattingEnabled = true;
            this.cbFirstCurrentSetting.Location = new System.Drawing.Point(10, 45);
            this.cbFirstCurrentSetting.Name = "cbFirstCurrentSetting";
            this.cbFirstCurrentSetting.Size = new System.Drawing.Size(180, 21);
            this.cbFirstCurrentSetting.TabIndex = 161;
            // nbFirstCurrentThresHoldUpErr
            this.nbFirstCurrentThresHoldUpErr.DecimalPlaces = 2;
            this.nbFirstCurrentThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstCurrentThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbFirstCurrentThresHoldUpErr.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbFirstCurrentThresHoldUpErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstCurrentThresHoldUpErr.Name = "nbFirstCurrentThresHoldUpErr";
            this.nbFirstCurrentThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstCurrentThresHoldUpErr.TabIndex = 162;
            // nbFirstCurrentThresHoldDownErr
            this.nbFirstCurrentThresHoldDownErr.DecimalPlaces = 2;
            this.nbFirstCurrentThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstCurrentThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbFirstCurrentThresHoldDownErr.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbFirstCurrentThresHoldDownErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstCurrentThresHoldDownErr.Name = "nbFirstCurrentThresHoldDownErr";
            this.nbFirstCurrentThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstCurrentThresHoldDownErr.TabIndex = 163;
            // nbFirstCurrentThresHoldUpWarn
            this.nbFirstCurrentThresHoldUpWarn.DecimalPlaces = 2;
            this.nbFirstCurrentThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstCurrentThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbFirstCurrentThresHoldUpWarn.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbFirstCurrentThresHoldUpWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstCurrentThresHoldUpWarn.Name = "nbFirstCurrentThresHoldUpWarn";
            this.nbFirstCurrentThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstCurrentThresHoldUpWarn.TabIndex = 164;
            // nbFirstCurrentThresHoldDownWarn
            this.nbFirstCurrentThresHoldDownWarn.DecimalPlaces = 2;
            this.nbFirstCurrentThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstCurrentThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbFirstCurrentThresHoldDownWarn.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbFirstCurrentThresHoldDownWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbFirstCurrentThresHoldDownWarn.Name = "nbFirstCurrentThresHoldDownWarn";
            this.nbFirstCurrentThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstCurrentThresHoldDownWarn.TabIndex = 165;
            // gbCurrentSecondLineInterface
            this.gbCurrentSecondLineInterface.Controls.Add(this.cbSecondCurrentControl);
            this.gbCurrentSecondLineInterface.Controls.Add(this.cbSecondCurrentSetting);
            this.gbCurrentSecondLineInterface.Controls.Add(this.nbSecondCurrentThresHoldUpErr);
            this.gbCurrentSecondLineInterface.Controls.Add(this.nbSecondCurrentThresHoldDownErr);
            this.gbCurrentSecondLineInterface.Controls.Add(this.nbSecondCurrentThresHoldUpWarn);
            this.gbCurrentSecondLineInterface.Controls.Add(this.nbSecondCurrentThresHoldDownWarn);
            this.gbCurrentSecondLineInterface.Location = new System.Drawing.Point(426, 12);
            this.gbCurrentSecondLineInterface.Name = "gbCurrentSecondLineInterface";
            this.gbCurrentSecondLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbCurrentSecondLineInterface.TabIndex = 166;
            this.gbCurrentSecondLineInterface.TabStop = false;
            this.gbCurrentSecondLineInterface.Text = "Line interface 2";
            // cbSecondCurrentControl
            this.cbSecondCurrentControl.AutoSize = true;
            this.cbSecondCurrentControl.Location = new System.Drawing.Point(10, 22);
            this.cbSecondCurrentControl.Name = "cbSecondCurrentControl";
            this.cbSecondCurrentControl.TabIndex = 167;
            this.cbSecondCurrentControl.Text = "Control";
            this.cbSecondCurrentControl.UseVisualStyleBackColor = true;
            // cbSecondCurrentSetting
            this.cbSecondCurrentSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSecondCurrentSetting.FormattingEnabled = true;
            this.cbSecondCurrentSetting.Location = new System.Drawing.Point(10, 45);
            this.cbSecondCurrentSetting.Name = "cbSecondCurrentSetting";
            this.cbSecondCurrentSetting.Size = new System.Drawing.Size(180, 21);
            this.cbSecondCurrentSetting.TabIndex = 168;
            // nbSecondCurrentThresHoldUpErr
            this.nbSecondCurrentThresHoldUpErr.DecimalPlaces = 2;
            this.nbSecondCurrentThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondCurrentThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbSecondCurrentThresHoldUpErr.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbSecondCurrentThresHoldUpErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondCurrentThresHoldUpErr.Name = "nbSecondCurrentThresHoldUpErr";
            this.nbSecondCurrentThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondCurrentThresHoldUpErr.TabIndex = 169;
            // nbSecondCurrentThresHoldDownErr
            this.nbSecondCurrentThresHoldDownErr.DecimalPlaces = 2;
            this.nbSecondCurrentThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondCurrentThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbSecondCurrentThresHoldDownErr.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbSecondCurrentThresHoldDownErr.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondCurrentThresHoldDownErr.Name = "nbSecondCurrentThresHoldDownErr";
            this.nbSecondCurrentThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondCurrentThresHoldDownErr.TabIndex = 170;
            // nbSecondCurrentThresHoldUpWarn
            this.nbSecondCurrentThresHoldUpWarn.DecimalPlaces = 2;
            this.nbSecondCurrentThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondCurrentThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbSecondCurrentThresHoldUpWarn.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbSecondCurrentThresHoldUpWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondCurrentThresHoldUpWarn.Name = "nbSecondCurrentThresHoldUpWarn";
            this.nbSecondCurrentThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondCurrentThresHoldUpWarn.TabIndex = 171;
            // nbSecondCurrentThresHoldDownWarn
            this.nbSecondCurrentThresHoldDownWarn.DecimalPlaces = 2;
            this.nbSecondCurrentThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondCurrentThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbSecondCurrentThresHoldDownWarn.Maximum = new decimal(new int[] { 131, 0, 0, 0 });
            this.nbSecondCurrentThresHoldDownWarn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbSecondCurrentThresHoldDownWarn.Name = "nbSecondCurrentThresHoldDownWarn";
            this.nbSecondCurrentThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondCurrentThresHoldDownWarn.TabIndex = 172;
            // groupBox11
            this.groupBox11.Controls.Add(this.label45);
            this.groupBox11.Controls.Add(this.label46);
            this.groupBox11.Controls.Add(this.label47);
            this.groupBox11.Controls.Add(this.label48);
            this.groupBox11.Controls.Add(this.label32);
            this.groupBox11.Controls.Add(this.gbTransmitterPowerFirstLineInterface);
            this.groupBox11.Controls.Add(this.gbTransmitterPowerSecondLineInterface);
            this.groupBox11.Location = new System.Drawing.Point(6, 650);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(640, 190);
            this.groupBox11.TabIndex = 173;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Transmitter power";
            // label45
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(10, 64);
            this.label45.Name = "label45";
            this.label45.Text = "Threshold setting";
            // label46
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(10, 89);
            this.label46.Name = "label46";
            this.label46.Text = "Upper error threshold";
            // label47
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(10, 114);
            this.label47.Name = "label47";
            this.label47.Text = "Lower error threshold";
            // label48
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(10, 139);
            this.label48.Name = "label48";
            this.label48.Text = "Upper warning threshold";
            // label32
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(10, 164);
            this.label32.Name = "label32";
            this.label32.Text = "Lower warning threshold";
            // gbTransmitterPowerFirstLineInterface
            this.gbTransmitterPowerFirstLineInterface.Controls.Add(this.cbFirstTransmitterPowerControl);
            this.gbTransmitterPowerFirstLineInterface.Controls.Add(this.cbFirstTransmitterPowerSetting);
            this.gbTransmitterPowerFirstLineInterface.Controls.Add(this.nbFirstTransmitterPowerThresHoldUpErr);
            this.gbTransmitterPowerFirstLineInterface.Controls.Add(this.nbFirstTransmitterPowerThresHoldDownErr);
            this.gbTransmitterPowerFirstLineInterface.Controls.Add(this.nbFirstTransmitterPowerThresHoldUpWarn);
            this.gbTransmitterPowerFirstLineInterface.Controls.Add(this.nbFirstTransmitterPowerThresHoldDownWarn);
            this.gbTransmitterPowerFirstLineInterface.Location = new System.Drawing.Point(220, 12);
            this.gbTransmitterPowerFirstLineInterface.Name = "gbTransmitterPowerFirstLineInterface";
            this.gbTransmitterPowerFirstLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbTransmitterPowerFirstLineInterface.TabIndex = 174;
            this.gbTransmitterPowerFirstLineInterface.TabStop = false;
            this.gbTransmitterPowerFirstLineInterface.Text = "Line interface 1";
            // cbFirstTransmitterPowerControl
            this.cbFirstTransmitterPowerControl.AutoSize = true;
            this.cbFirstTransmitterPowerControl.Location = new System.Drawing.Point(10, 22);
            this.cbFirstTransmitterPowerControl.Name = "cbFirstTransmitterPowerControl";
            this.cbFirstTransmitterPowerControl.TabIndex = 175;
            this.cbFirstTransmitterPowerControl.Text = "Control";
            this.cbFirstTransmitterPowerControl.UseVisualStyleBackColor = true;
            // cbFirstTransmitterPowerSetting
            this.cbFirstTransmitterPowerSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirstTransmitterPowerSetting.FormattingEnabled = true;
            this.cbFirstTransmitterPowerSetting.Location = new System.Drawing.Point(10, 45);
            this.cbFirstTransmitterPowerSetting.Name = "cbFirstTransmitterPowerSetting";
            this.cbFirstTransmitterPowerSetting.Size = new System.Drawing.Size(180, 21);
            this.cbFirstTransmitterPowerSetting.TabIndex = 176;
            // nbFirstTransmitterPowerThresHoldUpErr
            this.nbFirstTransmitterPowerThresHoldUpErr.DecimalPlaces = 2;
            this.nbFirstTransmitterPowerThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbFirstTransmitterPowerThresHoldUpErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldUpErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstTransmitterPowerThresHoldUpErr.Name = "nbFirstTransmitterPowerThresHoldUpErr";
            this.nbFirstTransmitterPowerThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTransmitterPowerThresHoldUpErr.TabIndex = 177;
            // nbFirstTransmitterPowerThresHoldDownErr
            this.nbFirstTransmitterPowerThresHoldDownErr.DecimalPlaces = 2;
            this.nbFirstTransmitterPowerThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbFirstTransmitterPowerThresHoldDownErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldDownErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstTransmitterPowerThresHoldDownErr.Name = "nbFirstTransmitterPowerThresHoldDownErr";
            this.nbFirstTransmitterPowerThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTransmitterPowerThresHoldDownErr.TabIndex = 178;
            // nbFirstTransmitterPowerThresHoldUpWarn
            this.nbFirstTransmitterPowerThresHoldUpWarn.DecimalPlaces = 2;
            this.nbFirstTransmitterPowerThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbFirstTransmitterPowerThresHoldUpWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldUpWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstTransmitterPowerThresHoldUpWarn.Name = "nbFirstTransmitterPowerThresHoldUpWarn";
            this.nbFirstTransmitterPowerThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTransmitterPowerThresHoldUpWarn.TabIndex = 179;
            // nbFirstTransmitterPowerThresHoldDownWarn
            this.nbFirstTransmitterPowerThresHoldDownWarn.DecimalPlaces = 2;
            this.nbFirstTransmitterPowerThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbFirstTransmitterPowerThresHoldDownWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstTransmitterPowerThresHoldDownWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstTransmitterPowerThresHoldDownWarn.Name = "nbFirstTransmitterPowerThresHoldDownWarn";
            this.nbFirstTransmitterPowerThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstTransmitterPowerThresHoldDownWarn.TabIndex = 180;
            // gbTransmitterPowerSecondLineInterface
            this.gbTransmitterPowerSecondLineInterface.Controls.Add(this.cbSecondTransmitterPowerControl);
            this.gbTransmitterPowerSecondLineInterface.Controls.Add(this.cbSecondTransmitterPowerSetting);
            this.gbTransmitterPowerSecondLineInterface.Controls.Add(this.nbSecondTransmitterPowerThresHoldUpErr);
            this.gbTransmitterPowerSecondLineInterface.Controls.Add(this.nbSecondTransmitterPowerThresHoldDownErr);
            this.gbTransmitterPowerSecondLineInterface.Controls.Add(this.nbSecondTransmitterPowerThresHoldUpWarn);
            this.gbTransmitterPowerSecondLineInterface.Controls.Add(this.nbSecondTransmitterPowerThresHoldDownWarn);
            this.gbTransmitterPowerSecondLineInterface.Location = new System.Drawing.Point(426, 12);
            this.gbTransmitterPowerSecondLineInterface.Name = "gbTransmitterPowerSecondLineInterface";
            this.gbTransmitterPowerSecondLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbTransmitterPowerSecondLineInterface.TabIndex = 181;
            this.gbTransmitterPowerSecondLineInterface.TabStop = false;
            this.gbTransmitterPowerSecondLineInterface.Text = "Line interface 2";
            // cbSecondTransmitterPowerControl
            this.cbSecondTransmitterPowerControl.AutoSize = true;
            this.cbSecondTransmitterPowerControl.Location = new System.Drawing.Point(10, 22);
            this.cbSecondTransmitterPowerControl.Name = "cbSecondTransmitterPowerControl";
            this.cbSecondTransmitterPowerControl.TabIndex = 182;
            this.cbSecondTransmitterPowerControl.Text = "Control";
            this.cbSecondTransmitterPowerControl.UseVisualStyleBackColor = true;
            // cbSecondTransmitterPowerSetting
            this.cbSecondTransmitterPowerSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSecondTransmitterPowerSetting.FormattingEnabled = true;
            this.cbSecondTransmitterPowerSetting.Location = new System.Drawing.Point(10, 45);
            this.cbSecondTransmitterPowerSetting.Name = "cbSecondTransmitterPowerSetting";
            this.cbSecondTransmitterPowerSetting.Size = new System.Drawing.Size(180, 21);
            this.cbSecondTransmitterPowerSetting.TabIndex = 183;
            // nbSecondTransmitterPowerThresHoldUpErr
            this.nbSecondTransmitterPowerThresHoldUpErr.DecimalPlaces = 2;
            this.nbSecondTransmitterPowerThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbSecondTransmitterPowerThresHoldUpErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldUpErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondTransmitterPowerThresHoldUpErr.Name = "nbSecondTransmitterPowerThresHoldUpErr";
            this.nbSecondTransmitterPowerThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTransmitterPowerThresHoldUpErr.TabIndex = 184;
            // nbSecondTransmitterPowerThresHoldDownErr
            this.nbSecondTransmitterPowerThresHoldDownErr.DecimalPlaces = 2;
            this.nbSecondTransmitterPowerThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbSecondTransmitterPowerThresHoldDownErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldDownErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondTransmitterPowerThresHoldDownErr.Name = "nbSecondTransmitterPowerThresHoldDownErr";
            this.nbSecondTransmitterPowerThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTransmitterPowerThresHoldDownErr.TabIndex = 185;
            // nbSecondTransmitterPowerThresHoldUpWarn
            this.nbSecondTransmitterPowerThresHoldUpWarn.DecimalPlaces = 2;
            this.nbSecondTransmitterPowerThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbSecondTransmitterPowerThresHoldUpWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldUpWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondTransmitterPowerThresHoldUpWarn.Name = "nbSecondTransmitterPowerThresHoldUpWarn";
            this.nbSecondTransmitterPowerThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTransmitterPowerThresHoldUpWarn.TabIndex = 186;
            // nbSecondTransmitterPowerThresHoldDownWarn
            this.nbSecondTransmitterPowerThresHoldDownWarn.DecimalPlaces = 2;
            this.nbSecondTransmitterPowerThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbSecondTransmitterPowerThresHoldDownWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondTransmitterPowerThresHoldDownWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondTransmitterPowerThresHoldDownWarn.Name = "nbSecondTransmitterPowerThresHoldDownWarn";
            this.nbSecondTransmitterPowerThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondTransmitterPowerThresHoldDownWarn.TabIndex = 187;
            // groupBox14
            this.groupBox14.Controls.Add(this.label33);
            this.groupBox14.Controls.Add(this.label34);
            this.groupBox14.Controls.Add(this.label35);
            this.groupBox14.Controls.Add(this.label36);
            this.groupBox14.Controls.Add(this.label37);
            this.groupBox14.Controls.Add(this.gbReceiverPowerFirstLineInterface);
            this.groupBox14.Controls.Add(this.gbReceiverPowerSecondLineInterface);
            this.groupBox14.Location = new System.Drawing.Point(6, 846);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(640, 190);
            this.groupBox14.TabIndex = 188;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Receiver power";
            // label33
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(10, 64);
            this.label33.Name = "label33";
            this.label33.Text = "Threshold setting";
            // label34
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(10, 89);
            this.label34.Name = "label34";
            this.label34.Text = "Upper error threshold";
            // label35
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(10, 114);
            this.label35.Name = "label35";
            this.label35.Text = "Lower error threshold";
            // label36
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(10, 139);
            this.label36.Name = "label36";
            this.label36.Text = "Upper warning threshold";
            // label37
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(10, 164);
            this.label37.Name = "label37";
            this.label37.Text = "Lower warning threshold";
            // gbReceiverPowerFirstLineInterface
            this.gbReceiverPowerFirstLineInterface.Controls.Add(this.cbFirstReceiverPowerControl);
            this.gbReceiverPowerFirstLineInterface.Controls.Add(this.cbFirstReceiverPowerSetting);
            this.gbReceiverPowerFirstLineInterface.Controls.Add(this.nbFirstReceiverPowerThresHoldUpErr);
            this.gbReceiverPowerFirstLineInterface.Controls.Add(this.nbFirstReceiverPowerThresHoldDownErr);
            this.gbReceiverPowerFirstLineInterface.Controls.Add(this.nbFirstReceiverPowerThresHoldUpWarn);
            this.gbReceiverPowerFirstLineInterface.Controls.Add(this.nbFirstReceiverPowerThresHoldDownWarn);
            this.gbReceiverPowerFirstLineInterface.Location = new System.Drawing.Point(220, 12);
            this.gbReceiverPowerFirstLineInterface.Name = "gbReceiverPowerFirstLineInterface";
            this.gbReceiverPowerFirstLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbReceiverPowerFirstLineInterface.TabIndex = 189;
            this.gbReceiverPowerFirstLineInterface.TabStop = false;
            this.gbReceiverPowerFirstLineInterface.Text = "Line interface 1";
            // cbFirstReceiverPowerControl
            this.cbFirstReceiverPowerControl.AutoSize = true;
            this.cbFirstReceiverPowerControl.Location = new System.Drawing.Point(10, 22);
            this.cbFirstReceiverPowerControl.Name = "cbFirstReceiverPowerControl";
            this.cbFirstReceiverPowerControl.TabIndex = 190;
            this.cbFirstReceiverPowerControl.Text = "Control";
            this.cbFirstReceiverPowerControl.UseVisualStyleBackColor = true;
            // cbFirstReceiverPowerSetting
            this.cbFirstReceiverPowerSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirstReceiverPowerSetting.FormattingEnabled = true;
            this.cbFirstReceiverPowerSetting.Location = new System.Drawing.Point(10, 45);
            this.cbFirstReceiverPowerSetting.Name = "cbFirstReceiverPowerSetting";
            this.cbFirstReceiverPowerSetting.Size = new System.Drawing.Size(180, 21);
            this.cbFirstReceiverPowerSetting.TabIndex = 191;
            // nbFirstReceiverPowerThresHoldUpErr
            this.nbFirstReceiverPowerThresHoldUpErr.DecimalPlaces = 2;
            this.nbFirstReceiverPowerThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbFirstReceiverPowerThresHoldUpErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldUpErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstReceiverPowerThresHoldUpErr.Name = "nbFirstReceiverPowerThresHoldUpErr";
            this.nbFirstReceiverPowerThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstReceiverPowerThresHoldUpErr.TabIndex = 192;
            // nbFirstReceiverPowerThresHoldDownErr
            this.nbFirstReceiverPowerThresHoldDownErr.DecimalPlaces = 2;
            this.nbFirstReceiverPowerThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbFirstReceiverPowerThresHoldDownErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldDownErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstReceiverPowerThresHoldDownErr.Name = "nbFirstReceiverPowerThresHoldDownErr";
            this.nbFirstReceiverPowerThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbFirstReceiverPowerThresHoldDownErr.TabIndex = 193;
            // nbFirstReceiverPowerThresHoldUpWarn
            this.nbFirstReceiverPowerThresHoldUpWarn.DecimalPlaces = 2;
            this.nbFirstReceiverPowerThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbFirstReceiverPowerThresHoldUpWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldUpWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstReceiverPowerThresHoldUpWarn.Name = "nbFirstReceiverPowerThresHoldUpWarn";
            this.nbFirstReceiverPowerThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstReceiverPowerThresHoldUpWarn.TabIndex = 194;
            // nbFirstReceiverPowerThresHoldDownWarn
            this.nbFirstReceiverPowerThresHoldDownWarn.DecimalPlaces = 2;
            this.nbFirstReceiverPowerThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbFirstReceiverPowerThresHoldDownWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbFirstReceiverPowerThresHoldDownWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbFirstReceiverPowerThresHoldDownWarn.Name = "nbFirstReceiverPowerThresHoldDownWarn";
            this.nbFirstReceiverPowerThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbFirstReceiverPowerThresHoldDownWarn.TabIndex = 195;
            // gbReceiverPowerSecondLineInterface
            this.gbReceiverPowerSecondLineInterface.Controls.Add(this.cbSecondReceiverPowerControl);
            this.gbReceiverPowerSecondLineInterface.Controls.Add(this.cbSecondReceiverPowerSetting);
            this.gbReceiverPowerSecondLineInterface.Controls.Add(this.nbSecondReceiverPowerThresHoldUpErr);
            this.gbReceiverPowerSecondLineInterface.Controls.Add(this.nbSecondReceiverPowerThresHoldDownErr);
            this.gbReceiverPowerSecondLineInterface.Controls.Add(this.nbSecondReceiverPowerThresHoldUpWarn);
            this.gbReceiverPowerSecondLineInterface.Controls.Add(this.nbSecondReceiverPowerThresHoldDownWarn);
            this.gbReceiverPowerSecondLineInterface.Location = new System.Drawing.Point(426, 12);
            this.gbReceiverPowerSecondLineInterface.Name = "gbReceiverPowerSecondLineInterface";
            this.gbReceiverPowerSecondLineInterface.Size = new System.Drawing.Size(200, 174);
            this.gbReceiverPowerSecondLineInterface.TabIndex = 196;
            this.gbReceiverPowerSecondLineInterface.TabStop = false;
            this.gbReceiverPowerSecondLineInterface.Text = "Line interface 2";
            // cbSecondReceiverPowerControl
            this.cbSecondReceiverPowerControl.AutoSize = true;
            this.cbSecondReceiverPowerControl.Location = new System.Drawing.Point(10, 22);
            this.cbSecondReceiverPowerControl.Name = "cbSecondReceiverPowerControl";
            this.cbSecondReceiverPowerControl.TabIndex = 197;
            this.cbSecondReceiverPowerControl.Text = "Control";
            this.cbSecondReceiverPowerControl.UseVisualStyleBackColor = true;
            // cbSecondReceiverPowerSetting
            this.cbSecondReceiverPowerSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSecondReceiverPowerSetting.FormattingEnabled = true;
            this.cbSecondReceiverPowerSetting.Location = new System.Drawing.Point(10, 45);
            this.cbSecondReceiverPowerSetting.Name = "cbSecondReceiverPowerSetting";
            this.cbSecondReceiverPowerSetting.Size = new System.Drawing.Size(180, 21);
            this.cbSecondReceiverPowerSetting.TabIndex = 198;
            // nbSecondReceiverPowerThresHoldUpErr
            this.nbSecondReceiverPowerThresHoldUpErr.DecimalPlaces = 2;
            this.nbSecondReceiverPowerThresHoldUpErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldUpErr.Location = new System.Drawing.Point(10, 70);
            this.nbSecondReceiverPowerThresHoldUpErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldUpErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondReceiverPowerThresHoldUpErr.Name = "nbSecondReceiverPowerThresHoldUpErr";
            this.nbSecondReceiverPowerThresHoldUpErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondReceiverPowerThresHoldUpErr.TabIndex = 199;
            // nbSecondReceiverPowerThresHoldDownErr
            this.nbSecondReceiverPowerThresHoldDownErr.DecimalPlaces = 2;
            this.nbSecondReceiverPowerThresHoldDownErr.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldDownErr.Location = new System.Drawing.Point(10, 95);
            this.nbSecondReceiverPowerThresHoldDownErr.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldDownErr.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondReceiverPowerThresHoldDownErr.Name = "nbSecondReceiverPowerThresHoldDownErr";
            this.nbSecondReceiverPowerThresHoldDownErr.Size = new System.Drawing.Size(100, 20);
            this.nbSecondReceiverPowerThresHoldDownErr.TabIndex = 200;
            // nbSecondReceiverPowerThresHoldUpWarn
            this.nbSecondReceiverPowerThresHoldUpWarn.DecimalPlaces = 2;
            this.nbSecondReceiverPowerThresHoldUpWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldUpWarn.Location = new System.Drawing.Point(10, 120);
            this.nbSecondReceiverPowerThresHoldUpWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldUpWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondReceiverPowerThresHoldUpWarn.Name = "nbSecondReceiverPowerThresHoldUpWarn";
            this.nbSecondReceiverPowerThresHoldUpWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondReceiverPowerThresHoldUpWarn.TabIndex = 201;
            // nbSecondReceiverPowerThresHoldDownWarn
            this.nbSecondReceiverPowerThresHoldDownWarn.DecimalPlaces = 2;
            this.nbSecondReceiverPowerThresHoldDownWarn.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldDownWarn.Location = new System.Drawing.Point(10, 145);
            this.nbSecondReceiverPowerThresHoldDownWarn.Maximum = new decimal(new int[] { 816, 0, 0, 131072 });
            this.nbSecondReceiverPowerThresHoldDownWarn.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nbSecondReceiverPowerThresHoldDownWarn.Name = "nbSecondReceiverPowerThresHoldDownWarn";
            this.nbSecondReceiverPowerThresHoldDownWarn.Size = new System.Drawing.Size(100, 20);
            this.nbSecondReceiverPowerThresHoldDownWarn.TabIndex = 202;
            // 
            // LineInterfaceSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.tabControl);
            this.Name = "LineInterfaceSettingsForm";
            this.Text = "Line interface settings";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnLayout);
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondReceiverPowerThresHoldUpErr)).EndInit();
            this.gbReceiverPowerSecondLineInterface.ResumeLayout(false);
            this.gbReceiverPowerSecondLineInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstReceiverPowerThresHoldUpErr)).EndInit();
            this.gbReceiverPowerFirstLineInterface.ResumeLayout(false);
            this.gbReceiverPowerFirstLineInterface.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTransmitterPowerThresHoldUpErr)).EndInit();
            this.gbTransmitterPowerSecondLineInterface.ResumeLayout(false);
            this.gbTransmitterPowerSecondLineInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTransmitterPowerThresHoldUpErr)).EndInit();
            this.gbTransmitterPowerFirstLineInterface.ResumeLayout(false);
            this.gbTransmitterPowerFirstLineInterface.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondCurrentThresHoldUpErr)).EndInit();
            this.gbCurrentSecondLineInterface.ResumeLayout(false);
            this.gbCurrentSecondLineInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstCurrentThresHoldUpErr)).EndInit();
            this.gbCurrentFirstLineInterface.ResumeLayout(false);
            this.gbCurrentFirstLineInterface.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondVoltageThresHoldUpErr)).EndInit();
            this.gbVoltageSecondLineInterface.ResumeLayout(false);
            this.gbVoltageSecondLineInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstVoltageThresHoldUpErr)).EndInit();
            this.gbVoltageFirstLineInterface.ResumeLayout(false);
            this.gbVoltageFirstLineInterface.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSecondTempThresHoldUpErr)).EndInit();
            this.gbTempSecondLineInterface.ResumeLayout(false);
            this.gbTempSecondLineInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldDownWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldUpWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldDownErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbFirstTempThresHoldUpErr)).EndInit();
            this.gbTempFirstLineInterface.ResumeLayout(false);
            this.gbTempFirstLineInterface.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbSecondInOutFunction.ResumeLayout(false);
            this.gbSecondInOutFunction.PerformLayout();
            this.gbFirstInOutFunction.ResumeLayout(false);
            this.gbFirstInOutFunction.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwFirstInterfaceTimeSlot)).EndInit();
            this.gbFirstInterfaceTimeSlots.ResumeLayout(false);
            this.gbFirstInterfaceTimeSlots.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwSecondInterfaceTimeSlot)).EndInit();
            this.gbSecondInterfaceTimeSlots.ResumeLayout(false);
            this.gbSecondInterfaceTimeSlots.PerformLayout();
            this.pnSecondSettingsTimeSlot.ResumeLayout(false);
            this.pnSecondSettingsTimeSlot.PerformLayout();
            this.pnFirstSettingsTimeSlot.ResumeLayout(false);
            this.pnFirstSettingsTimeSlot.PerformLayout();
            this.pnSettingsTimeSlot.ResumeLayout(false);
            this.pnSettingsTimeSlot.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMatrix)).EndInit();
            this.groupBoxMatrix.ResumeLayout(false);
            this.groupBoxMatrix.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnMatrix.ResumeLayout(false);
            this.pnMatrix.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewCommandsLineInterface)).EndInit();
            this.gbFirstInterfaceCommand.ResumeLayout(false);
            this.gbFirstInterfaceCommand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewCommandsSecondLineInterface)).EndInit();
            this.gbSecondInterfaceCommand.ResumeLayout(false);
            this.gbSecondInterfaceCommand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDurationAllCommandLine2)).EndInit();
            this.panelSecondLineInterfaceTransferDuration.ResumeLayout(false);
            this.panelSecondLineInterfaceTransferDuration.PerformLayout();
            this.panelSecondLineInterfaceSettings.ResumeLayout(false);
            this.panelSecondLineInterfaceSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDurationAllCommandLine1)).EndInit();
            this.panelLineInterfaceTransferDuration.ResumeLayout(false);
            this.panelLineInterfaceTransferDuration.PerformLayout();
            this.panelLineInterfaceSettings.ResumeLayout(false);
            this.panelLineInterfaceSettings.PerformLayout();
            this.pnCommandTable.ResumeLayout(false);
            this.pnCommandTable.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReservSecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReservSecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrSecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddrSecondInterface)).EndInit();
            this.gbLine1_16_SecondInterface.ResumeLayout(false);
            this.gbLine1_16_SecondInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr)).EndInit();
            this.gbLine1_16_FirstInterface.ResumeLayout(false);
            this.gbLine1_16_FirstInterface.PerformLayout();
            this.gbCmdParams1_16.ResumeLayout(false);
            this.gbCmdParams1_16.PerformLayout();
            this.pnCommandSetParams1_16.ResumeLayout(false);
            this.pnCommandSetParams1_16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv2SecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv2SecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr2SecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr2SecondInterface)).EndInit();
            this.gbLine17_32_SecondInterface.ResumeLayout(false);
            this.gbLine17_32_SecondInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr2)).EndInit();
            this.gbLine17_32_FirstInterface.ResumeLayout(false);
            this.gbLine17_32_FirstInterface.PerformLayout();
            this.gbCmdParams17_32.ResumeLayout(false);
            this.gbCmdParams17_32.PerformLayout();
            this.pnCommandSetParams17_32.ResumeLayout(false);
            this.pnCommandSetParams17_32.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv3SecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv3SecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr3SecondInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr3SecondInterface)).EndInit();
            this.gbLine33_48_SecondInterface.ResumeLayout(false);
            this.gbLine33_48_SecondInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddrReserv3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransAddrReserv3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRecAddr3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbTransmAddr3)).EndInit();
            this.gbLine33_48_FirstInterface.ResumeLayout(false);
            this.gbLine33_48_FirstInterface.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.pnCommandSetParams33_48.ResumeLayout(false);
            this.pnCommandSetParams33_48.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.gbSpeedTwo.ResumeLayout(false);
            this.gbSpeedTwo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLoopbackTimeThresHoldInterfTwo)).EndInit();
            this.gbLoopTestTwo.ResumeLayout(false);
            this.gbLoopTestTwo.PerformLayout();
            this.gbLineInterfacTwo.ResumeLayout(false);
            this.gbLineInterfacTwo.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.gbSpeed.ResumeLayout(false);
            this.gbSpeed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLoopbackTimeThresHold)).EndInit();
            this.gbLoopTest.ResumeLayout(false);
            this.gbLoopTest.PerformLayout();
            this.gbLineInterfac.ResumeLayout(false);
            this.gbLineInterfac.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.tpModuleSFP.ResumeLayout(false);
            this.tpModuleSFP.PerformLayout();
            this.tpTimeSlots.ResumeLayout(false);
            this.tpTimeSlots.PerformLayout();
            this.tpMatrixCommand.ResumeLayout(false);
            this.tpMatrixCommand.PerformLayout();
            this.tpCommandTable.ResumeLayout(false);
            this.tpCommandTable.PerformLayout();
            this.tpCommandSetOptions.ResumeLayout(false);
            this.tpCommandSetOptions.PerformLayout();
            this.tpCommonParameters.ResumeLayout(false);
            this.tpCommonParameters.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn clmnInputResource;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnTypeTsSrc;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnTypeTsMatrix;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnIndexOfModule;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnIndexOfPart;
    }
}
