using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using Melrevio.UUtils;

namespace Melrevio.CZGForms
{
    partial class UPASKSettingsForm
    {
        private IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UPASKSettingsForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            tabControl = new TabControl();
            tpCommonParameters = new TabPage();
            mainTableLayoutPanel = new TableLayoutPanel();
            gbTransmitter = new GroupBox();
            label29 = new Label();
            label28 = new Label();
            label22 = new Label();
            label8 = new Label();
            label15 = new Label();
            label11 = new Label();
            label5 = new Label();
            label7 = new Label();
            cbDigitRecieve = new CheckBox();
            cbTransmOn = new CheckBox();
            cbTransmFreqWidth = new ComboBox();
            udTransmCentralFreq = new NumericUpDown();
            cbTransTelemech = new ComboBox();
            cbTransmSpectr = new ComboBox();
            udTransmCommandSignalLevel = new NumericUpDown();
            cbSecureSignCmdLevel = new ComboBox();
            gbReceiver = new GroupBox();
            label27 = new Label();
            cbDigitTrans = new CheckBox();
            label6 = new Label();
            label3 = new Label();
            label9 = new Label();
            label17 = new Label();
            label4 = new Label();
            label2 = new Label();
            label1 = new Label();
            label16 = new Label();
            cbReceiverFreqWidth = new ComboBox();
            cbReceiverOn = new CheckBox();
            udReceiverCalibrationLevel = new NumericUpDown();
            udReceiverCentralFreq = new NumericUpDown();
            cbReceiverSpectr = new ComboBox();
            udReceiverSensitivity = new NumericUpDown();
            cbAttenuator = new CheckBox();
            cbRecTelemech = new ComboBox();
            tpReceiver = new TabPage();
            panel1 = new Panel();
            label12 = new Label();
            btnResieverResetDefault = new Button();
            udReceiverSecurityFreq = new NumericUpDown();
            btnReciverSetDelayForCommands = new Button();
            udReceiverTelemechanicFreq = new NumericUpDown();
            label14 = new Label();
            udReciverDelayForAllCommands = new NumericUpDown();
            label13 = new Label();
            groupBox2 = new GroupBox();
            dtGrdViewReciverSignals = new DataGridView();
            clmnRCmdNo = new DataGridViewTextBoxColumn();
            clmnRCmdName = new DataGridViewTextBoxColumn();
            clmnRInOut = new DataGridViewCheckBoxNoCacheColumn();
            clmnRSrabDelay = new DataGridViewTextBoxColumn();
            clmnRFreq1 = new DataGridViewTextBoxColumn();
            clmnRFreq2 = new DataGridViewTextBoxColumn();
            clmnRDigitalTransmission = new DataGridViewCheckBoxNoCacheColumn();
            clmnCommandsReassignment = new DataGridViewComboBoxColumn();
            tpTransmitter = new TabPage();
            groupBox4 = new GroupBox();
            dtGrdViewTransmSignals = new DataGridView();
            clmnTCmdNo = new DataGridViewTextBoxColumn();
            clmnTCmdName = new DataGridViewTextBoxColumn();
            clmnTInputLink = new DataGridViewTextBoxColumn();
            clmnTBtnInputLink = new DataGridViewButtonColumn();
            clmnTInputName = new DataGridViewTextBoxColumn();
            clmnTInOut = new DataGridViewCheckBoxNoCacheColumn();
            clmnTGroup = new DataGridViewComboBoxColumn();
            clmnTPriorityInGroup = new DataGridViewComboBoxColumn();
            clmnTDuration = new DataGridViewTextBoxColumn();
            clmnTTrackingCmd = new DataGridViewPaintCheckBoxColumn();
            clmnTFreq1 = new DataGridViewTextBoxColumn();
            clmnTFreq2 = new DataGridViewTextBoxColumn();
            clmnTDigitalRecieve = new DataGridViewCheckBoxNoCacheColumn();
            pnTransmitterDefault = new Panel();
            udTransTelemechanicFreq = new NumericUpDown();
            cbTrackingCmdWithoutLimit = new CheckBox();
            label18 = new Label();
            btnTransmSetDelayForCommands = new Button();
            udTransmDelayForAllCommands = new NumericUpDown();
            label20 = new Label();
            btnTransmResetDefault = new Button();
            udTransmSecureFreq = new NumericUpDown();
            label21 = new Label();
            tpAlarmSettings = new TabPage();
            gbTransmitterAlarmParam = new GroupBox();
            tableLayoutPanel4 = new TableLayoutPanel();
            label19 = new Label();
            udTransmAlarmSecureSignLevel = new NumericUpDown();
            label32 = new Label();
            udTransmFaultSecureSignalLevel = new NumericUpDown();
            btnMeasurerCorrection = new Button();
            gbReceiverAlarmParam = new GroupBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            label23 = new Label();
            udReceiverSecureSignStockWarningLevel = new NumericUpDown();
            label25 = new Label();
            udReceiverWarningSignalNoiseLevel = new NumericUpDown();
            label26 = new Label();
            udReceiverBlockSignalNoiseLevel = new NumericUpDown();
            label10 = new Label();
            cbSignalNoiseBlockingTime = new ComboBox();
            label30 = new Label();
            cbReceiverBlocked = new CheckBox();
            label31 = new Label();
            cbOutLevelControl = new CheckBox();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            dataGridViewComboBoxColumn2 = new DataGridViewComboBoxColumn();
            dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn11 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn12 = new DataGridViewTextBoxColumn();
            dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            dataGridViewCheckBoxColumn2 = new DataGridViewCheckBoxColumn();
            dataGridViewCheckBoxColumn3 = new DataGridViewCheckBoxColumn();
            dataGridViewCheckBoxColumn4 = new DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn13 = new DataGridViewTextBoxColumn();
            tabControl.SuspendLayout();
            tpCommonParameters.SuspendLayout();
            mainTableLayoutPanel.SuspendLayout();
            gbTransmitter.SuspendLayout();
            ((ISupportInitialize)(udTransmCentralFreq)).BeginInit();
            ((ISupportInitialize)(udTransmCommandSignalLevel)).BeginInit();
            gbReceiver.SuspendLayout();
            ((ISupportInitialize)(udReceiverCalibrationLevel)).BeginInit();
            ((ISupportInitialize)(udReceiverCentralFreq)).BeginInit();
            ((ISupportInitialize)(udReceiverSensitivity)).BeginInit();
            tpReceiver.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)(udReceiverSecurityFreq)).BeginInit();
            ((ISupportInitialize)(udReceiverTelemechanicFreq)).BeginInit();
            ((ISupportInitialize)(udReciverDelayForAllCommands)).BeginInit();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)(dtGrdViewReciverSignals)).BeginInit();
            tpTransmitter.SuspendLayout();
            groupBox4.SuspendLayout();
            ((ISupportInitialize)(dtGrdViewTransmSignals)).BeginInit();
            pnTransmitterDefault.SuspendLayout();
            ((ISupportInitialize)(udTransTelemechanicFreq)).BeginInit();
            ((ISupportInitialize)(udTransmDelayForAllCommands)).BeginInit();
            ((ISupportInitialize)(udTransmSecureFreq)).BeginInit();
            tpAlarmSettings.SuspendLayout();
            gbTransmitterAlarmParam.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            ((ISupportInitialize)(udTransmAlarmSecureSignLevel)).BeginInit();
            ((ISupportInitialize)(udTransmFaultSecureSignalLevel)).BeginInit();
            gbReceiverAlarmParam.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)(udReceiverSecureSignStockWarningLevel)).BeginInit();
            ((ISupportInitialize)(udReceiverWarningSignalNoiseLevel)).BeginInit();
            ((ISupportInitialize)(udReceiverBlockSignalNoiseLevel)).BeginInit();
            SuspendLayout();
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tpCommonParameters);
            tabControl.Controls.Add(tpReceiver);
            tabControl.Controls.Add(tpTransmitter);
            tabControl.Controls.Add(tpAlarmSettings);
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.DrawItem += tabControl_DrawItem;
            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
            // 
            // tpCommonParameters
            // 
            resources.ApplyResources(tpCommonParameters, "tpCommonParameters");
            tpCommonParameters.Controls.Add(mainTableLayoutPanel);
            tpCommonParameters.Name = "tpCommonParameters";
            tpCommonParameters.UseVisualStyleBackColor = true;
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(mainTableLayoutPanel, "mainTableLayoutPanel");
            mainTableLayoutPanel.Controls.Add(gbTransmitter, 0, 1);
            mainTableLayoutPanel.Controls.Add(gbReceiver, 0, 0);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // gbTransmitter
            // 
            resources.ApplyResources(gbTransmitter, "gbTransmitter");
            gbTransmitter.Controls.Add(label29);
            gbTransmitter.Controls.Add(label28);
            gbTransmitter.Controls.Add(label22);
            gbTransmitter.Controls.Add(label8);
            gbTransmitter.Controls.Add(label15);
            gbTransmitter.Controls.Add(label11);
            gbTransmitter.Controls.Add(label5);
            gbTransmitter.Controls.Add(label7);
            gbTransmitter.Controls.Add(cbDigitRecieve);
            gbTransmitter.Controls.Add(cbTransmOn);
            gbTransmitter.Controls.Add(cbTransmFreqWidth);
            gbTransmitter.Controls.Add(udTransmCentralFreq);
            gbTransmitter.Controls.Add(cbTransTelemech);
            gbTransmitter.Controls.Add(cbTransmSpectr);
            gbTransmitter.Controls.Add(udTransmCommandSignalLevel);
            gbTransmitter.Controls.Add(cbSecureSignCmdLevel);
            gbTransmitter.Name = "gbTransmitter";
            gbTransmitter.TabStop = false;
            // 
            // label29
            // 
            resources.ApplyResources(label29, "label29");
            label29.Name = "label29";
            // 
            // label28
            // 
            resources.ApplyResources(label28, "label28");
            label28.Name = "label28";
            // 
            // label22
            // 
            resources.ApplyResources(label22, "label22");
            label22.Name = "label22";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // label15
            // 
            resources.ApplyResources(label15, "label15");
            label15.Name = "label15";
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // cbDigitRecieve
            // 
            resources.ApplyResources(cbDigitRecieve, "cbDigitRecieve");
            cbDigitRecieve.Name = "cbDigitRecieve";
            cbDigitRecieve.UseVisualStyleBackColor = true;
            cbDigitRecieve.CheckedChanged += cbDigitRecieve_CheckedChanged;
            // 
            // cbTransmOn
            // 
            resources.ApplyResources(cbTransmOn, "cbTransmOn");
            cbTransmOn.Name = "cbTransmOn";
            cbTransmOn.UseVisualStyleBackColor = true;
            cbTransmOn.CheckedChanged += cbTransmOn_CheckedChanged;
            // 
            // cbTransmFreqWidth
            // 
            cbTransmFreqWidth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTransmFreqWidth.FormattingEnabled = true;
            resources.ApplyResources(cbTransmFreqWidth, "cbTransmFreqWidth");
            cbTransmFreqWidth.Name = "cbTransmFreqWidth";
            cbTransmFreqWidth.SelectedIndexChanged += cbTransmFreqWidth_SelectedIndexChanged;
            // 
            // udTransmCentralFreq
            // 
            udTransmCentralFreq.DecimalPlaces = 1;
            udTransmCentralFreq.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            resources.ApplyResources(udTransmCentralFreq, "udTransmCentralFreq");
            udTransmCentralFreq.Name = "udTransmCentralFreq";
            udTransmCentralFreq.Value = new decimal(new int[] { 12, 0, 0, 65536 });
            udTransmCentralFreq.ValueChanged += udTransmMiddleFreq_ValueChanged;
            udTransmCentralFreq.Validating += udReceiverCentralFreq_Validating;
            udTransmCentralFreq.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // cbTransTelemech
            // 
            cbTransTelemech.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTransTelemech.FormattingEnabled = true;
            resources.ApplyResources(cbTransTelemech, "cbTransTelemech");
            cbTransTelemech.Name = "cbTransTelemech";
            cbTransTelemech.SelectedIndexChanged += cbTransTelemech_SelectedIndexChanged;
            // 
            // cbTransmSpectr
            // 
            cbTransmSpectr.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTransmSpectr.FormattingEnabled = true;
            cbTransmSpectr.Items.AddRange(new object[] {
            resources.GetString("cbTransmSpectr.Items"),
            resources.GetString("cbTransmSpectr.Items1")});
            resources.ApplyResources(cbTransmSpectr, "cbTransmSpectr");
            cbTransmSpectr.Name = "cbTransmSpectr";
            cbTransmSpectr.SelectedIndexChanged += cbTransmSpectr_SelectedIndexChanged;
            // 
            // udTransmCommandSignalLevel
            // 
            udTransmCommandSignalLevel.DecimalPlaces = 1;
            udTransmCommandSignalLevel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            resources.ApplyResources(udTransmCommandSignalLevel, "udTransmCommandSignalLevel");
            udTransmCommandSignalLevel.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            udTransmCommandSignalLevel.Name = "udTransmCommandSignalLevel";
            udTransmCommandSignalLevel.Value = new decimal(new int[] { 12, 0, 0, 65536 });
            udTransmCommandSignalLevel.ValueChanged += udTransmCommandSignalLevel_ValueChanged;
            udTransmCommandSignalLevel.Validating += udReceiverCentralFreq_Validating;
            udTransmCommandSignalLevel.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // cbSecureSignCmdLevel
            // 
            cbSecureSignCmdLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSecureSignCmdLevel.FormattingEnabled = true;
            resources.ApplyResources(cbSecureSignCmdLevel, "cbSecureSignCmdLevel");
            cbSecureSignCmdLevel.Name = "cbSecureSignCmdLevel";
            cbSecureSignCmdLevel.SelectedIndexChanged += cbSecureSignCmdLevel_SelectedIndexChanged;
            // 
            // gbReceiver
            // 
            resources.ApplyResources(gbReceiver, "gbReceiver");
            gbReceiver.BackColor = Color.Transparent;
            gbReceiver.Controls.Add(label27);
            gbReceiver.Controls.Add(cbDigitTrans);
            gbReceiver.Controls.Add(label6);
            gbReceiver.Controls.Add(label3);
            gbReceiver.Controls.Add(label9);
            gbReceiver.Controls.Add(label17);
            gbReceiver.Controls.Add(label4);
            gbReceiver.Controls.Add(label2);
            gbReceiver.Controls.Add(label1);
            gbReceiver.Controls.Add(label16);
            gbReceiver.Controls.Add(cbReceiverFreqWidth);
            gbReceiver.Controls.Add(cbReceiverOn);
            gbReceiver.Controls.Add(udReceiverCalibrationLevel);
            gbReceiver.Controls.Add(udReceiverCentralFreq);
            gbReceiver.Controls.Add(cbReceiverSpectr);
            gbReceiver.Controls.Add(udReceiverSensitivity);
            gbReceiver.Controls.Add(cbAttenuator);
            gbReceiver.Controls.Add(cbRecTelemech);
            gbReceiver.Name = "gbReceiver";
            gbReceiver.TabStop = false;
            // 
            // label27
            // 
            resources.ApplyResources(label27, "label27");
            label27.Name = "label27";
            // 
            // cbDigitTrans
            // 
            resources.ApplyResources(cbDigitTrans, "cbDigitTrans");
            cbDigitTrans.Name = "cbDigitTrans";
            cbDigitTrans.UseVisualStyleBackColor = true;
            cbDigitTrans.CheckedChanged += cbDigitTrans_CheckedChanged;
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // label17
            // 
            resources.ApplyResources(label17, "label17");
            label17.Name = "label17";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label16
            // 
            resources.ApplyResources(label16, "label16");
            label16.Name = "label16";
            // 
            // cbReceiverFreqWidth
            // 
            cbReceiverFreqWidth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbReceiverFreqWidth.FormattingEnabled = true;
            resources.ApplyResources(cbReceiverFreqWidth, "cbReceiverFreqWidth");
            cbReceiverFreqWidth.Name = "cbReceiverFreqWidth";
            cbReceiverFreqWidth.SelectedIndexChanged += cbReceiverFreqWidth_SelectedIndexChanged;
            // 
            // cbReceiverOn
            // 
            resources.ApplyResources(cbReceiverOn, "cbReceiverOn");
            cbReceiverOn.Name = "cbReceiverOn";
            cbReceiverOn.UseVisualStyleBackColor = true;
            cbReceiverOn.CheckedChanged += cbReceiverOn_CheckedChanged;
            // 
            // udReceiverCalibrationLevel
            // 
            udReceiverCalibrationLevel.DecimalPlaces = 1;
            udReceiverCalibrationLevel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            resources.ApplyResources(udReceiverCalibrationLevel, "udReceiverCalibrationLevel");
            udReceiverCalibrationLevel.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            udReceiverCalibrationLevel.Minimum = new decimal(new int[] { 30, 0, 0, -2147483648 });
            udReceiverCalibrationLevel.Name = "udReceiverCalibrationLevel";
            udReceiverCalibrationLevel.Value = new decimal(new int[] { 12, 0, 0, 65536 });
            udReceiverCalibrationLevel.ValueChanged += udReceiverLevel_ValueChanged;
            udReceiverCalibrationLevel.Validating += udReceiverCentralFreq_Validating;
            udReceiverCalibrationLevel.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // udReceiverCentralFreq
            // 
            udReceiverCentralFreq.DecimalPlaces = 1;
            udReceiverCentralFreq.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            resources.ApplyResources(udReceiverCentralFreq, "udReceiverCentralFreq");
            udReceiverCentralFreq.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            udReceiverCentralFreq.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            udReceiverCentralFreq.Name = "udReceiverCentralFreq";
            udReceiverCentralFreq.Value = new decimal(new int[] { 500, 0, 0, 0 });
            udReceiverCentralFreq.ValueChanged += udReceiverCentralFreq_ValueChanged;
            udReceiverCentralFreq.Validating += udReceiverCentralFreq_Validating;
            udReceiverCentralFreq.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // cbReceiverSpectr
            // 
            cbReceiverSpectr.DropDownStyle = ComboBoxStyle.DropDownList;
            cbReceiverSpectr.FormattingEnabled = true;
            cbReceiverSpectr.Items.AddRange(new object[] {
            resources.GetString("cbReceiverSpectr.Items"),
            resources.GetString("cbReceiverSpectr.Items1")});
            resources.ApplyResources(cbReceiverSpectr, "cbReceiverSpectr");
            cbReceiverSpectr.Name = "cbReceiverSpectr";
            cbReceiverSpectr.SelectedValueChanged += cbReceiverSpectr_SelectedValueChanged;
            // 
            // udReceiverSensitivity
            // 
            udReceiverSensitivity.DecimalPlaces = 1;
            udReceiverSensitivity.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            resources.ApplyResources(udReceiverSensitivity, "udReceiverSensitivity");
            udReceiverSensitivity.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            udReceiverSensitivity.Minimum = new decimal(new int[] { 20, 0, 0, -2147483648 });
            udReceiverSensitivity.Name = "udReceiverSensitivity";
            udReceiverSensitivity.Value = new decimal(new int[] { 20, 0, 0, -2147483648 });
            udReceiverSensitivity.ValueChanged += udSensitivity_ValueChanged;
            udReceiverSensitivity.Validating += udReceiverCentralFreq_Validating;
            udReceiverSensitivity.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // cbAttenuator
            // 
            resources.ApplyResources(cbAttenuator, "cbAttenuator");
            cbAttenuator.Name = "cbAttenuator";
            cbAttenuator.UseVisualStyleBackColor = true;
            cbAttenuator.CheckedChanged += cbAttenuator_CheckedChanged;
            // 
            // cbRecTelemech
            // 
            cbRecTelemech.DropDownStyle = ComboBoxStyle.DropDownList;
            cbRecTelemech.FormattingEnabled = true;
            resources.ApplyResources(cbRecTelemech, "cbRecTelemech");
            cbRecTelemech.Name = "cbRecTelemech";
            cbRecTelemech.SelectedIndexChanged += cbRecTelemech_SelectedIndexChanged;
            // 
            // tpReceiver
            // 
            resources.ApplyResources(tpReceiver, "tpReceiver");
            tpReceiver.Controls.Add(panel1);
            tpReceiver.Controls.Add(groupBox2);
            tpReceiver.Name = "tpReceiver";
            tpReceiver.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Controls.Add(label12);
            panel1.Controls.Add(btnResieverResetDefault);
            panel1.Controls.Add(udReceiverSecurityFreq);
            panel1.Controls.Add(btnReciverSetDelayForCommands);
            panel1.Controls.Add(udReceiverTelemechanicFreq);
            panel1.Controls.Add(label14);
            panel1.Controls.Add(udReciverDelayForAllCommands);
            panel1.Controls.Add(label13);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // btnResieverResetDefault
            // 
            resources.ApplyResources(btnResieverResetDefault, "btnResieverResetDefault");
            btnResieverResetDefault.Name = "btnResieverResetDefault";
            btnResieverResetDefault.UseVisualStyleBackColor = true;
            btnResieverResetDefault.Click += btnResieverResetDefault_Click;
            // 
            // udReceiverSecurityFreq
            // 
            resources.ApplyResources(udReceiverSecurityFreq, "udReceiverSecurityFreq");
            udReceiverSecurityFreq.Name = "udReceiverSecurityFreq";
            udReceiverSecurityFreq.ValueChanged += udReceiverSecurityFreq_ValueChanged;
            udReceiverSecurityFreq.Validating += udReceiverCentralFreq_Validating;
            udReceiverSecurityFreq.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // btnReciverSetDelayForCommands
            // 
            resources.ApplyResources(btnReciverSetDelayForCommands, "btnReciverSetDelayForCommands");
            btnReciverSetDelayForCommands.Name = "btnReciverSetDelayForCommands";
            btnReciverSetDelayForCommands.UseVisualStyleBackColor = true;
            btnReciverSetDelayForCommands.Click += btnReciverSetDelayForCommands_Click;
            // 
            // udReceiverTelemechanicFreq
            // 
            resources.ApplyResources(udReceiverTelemechanicFreq, "udReceiverTelemechanicFreq");
            udReceiverTelemechanicFreq.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            udReceiverTelemechanicFreq.Name = "udReceiverTelemechanicFreq";
            udReceiverTelemechanicFreq.Value = new decimal(new int[] { 1, 0, 0, 0 });
            udReceiverTelemechanicFreq.ValueChanged += udReceiverTelemechanicFreq_ValueChanged;
            udReceiverTelemechanicFreq.Validating += udReceiverCentralFreq_Validating;
            udReceiverTelemechanicFreq.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";
            // 
            // udReciverDelayForAllCommands
            // 
            resources.ApplyResources(udReciverDelayForAllCommands, "udReciverDelayForAllCommands");
            udReciverDelayForAllCommands.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            udReciverDelayForAllCommands.Name = "udReciverDelayForAllCommands";
            udReciverDelayForAllCommands.Value = new decimal(new int[] { 5, 0, 0, 0 });
            udReciverDelayForAllCommands.ValueChanged += udReciverDelayForAllCommands_ValueChanged;
            udReciverDelayForAllCommands.Validating += udReceiverCentralFreq_Validating;
            udReciverDelayForAllCommands.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(dtGrdViewReciverSignals);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // dtGrdViewReciverSignals
            // 
            dtGrdViewReciverSignals.AllowUserToAddRows = false;
            dtGrdViewReciverSignals.AllowUserToDeleteRows = false;
            dtGrdViewReciverSignals.AllowUserToResizeRows = false;
            dtGrdViewReciverSignals.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dtGrdViewReciverSignals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dtGrdViewReciverSignals.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dtGrdViewReciverSignals.Columns.AddRange(new DataGridViewColumn[] {
            clmnRCmdNo,
            clmnRCmdName,
            clmnRInOut,
            clmnRSrabDelay,
            clmnRFreq1,
            clmnRFreq2,
            clmnRDigitalTransmission,
            clmnCommandsReassignment});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            dtGrdViewReciverSignals.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(dtGrdViewReciverSignals, "dtGrdViewReciverSignals");
            dtGrdViewReciverSignals.MultiSelect = false;
            dtGrdViewReciverSignals.Name = "dtGrdViewReciverSignals";
            dtGrdViewReciverSignals.RowHeadersVisible = false;
            dtGrdViewReciverSignals.CellParsing += dtGrdViewReciverSignals_CellParsing;
            dtGrdViewReciverSignals.CellValidating += dtGrdViewReciverSignals_CellValidating;
            dtGrdViewReciverSignals.DataError += dtGrdViewReciverSignals_DataError;
            // 
            // clmnRCmdNo
            // 
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            clmnRCmdNo.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(clmnRCmdNo, "clmnRCmdNo");
            clmnRCmdNo.Name = "clmnRCmdNo";
            clmnRCmdNo.ReadOnly = true;
            clmnRCmdNo.Resizable = DataGridViewTriState.True;
            // 
            // clmnRCmdName
            // 
            resources.ApplyResources(clmnRCmdName, "clmnRCmdName");
            clmnRCmdName.MaxInputLength = 60;
            clmnRCmdName.Name = "clmnRCmdName";
            // 
            // clmnRInOut
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clmnRInOut.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(clmnRInOut, "clmnRInOut");
            clmnRInOut.Name = "clmnRInOut";
            clmnRInOut.Resizable = DataGridViewTriState.True;
            // 
            // clmnRSrabDelay
            // 
            resources.ApplyResources(clmnRSrabDelay, "clmnRSrabDelay");
            clmnRSrabDelay.MaxInputLength = 5;
            clmnRSrabDelay.Name = "clmnRSrabDelay";
            clmnRSrabDelay.Resizable = DataGridViewTriState.True;
            clmnRSrabDelay.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnRFreq1
            // 
            resources.ApplyResources(clmnRFreq1, "clmnRFreq1");
            clmnRFreq1.MaxInputLength = 5;
            clmnRFreq1.Name = "clmnRFreq1";
            clmnRFreq1.Resizable = DataGridViewTriState.True;
            clmnRFreq1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnRFreq2
            // 
            resources.ApplyResources(clmnRFreq2, "clmnRFreq2");
            clmnRFreq2.MaxInputLength = 5;
            clmnRFreq2.Name = "clmnRFreq2";
            // 
            // clmnRDigitalTransmission
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clmnRDigitalTransmission.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(clmnRDigitalTransmission, "clmnRDigitalTransmission");
            clmnRDigitalTransmission.Name = "clmnRDigitalTransmission";
            // 
            // clmnCommandsReassignment
            // 
            resources.ApplyResources(clmnCommandsReassignment, "clmnCommandsReassignment");
            clmnCommandsReassignment.Name = "clmnCommandsReassignment";
            clmnCommandsReassignment.Resizable = DataGridViewTriState.True;
            // 
            // tpTransmitter
            // 
            resources.ApplyResources(tpTransmitter, "tpTransmitter");
            tpTransmitter.Controls.Add(groupBox4);
            tpTransmitter.Controls.Add(pnTransmitterDefault);
            tpTransmitter.Name = "tpTransmitter";
            tpTransmitter.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(dtGrdViewTransmSignals);
            resources.ApplyResources(groupBox4, "groupBox4");
            groupBox4.Name = "groupBox4";
            groupBox4.TabStop = false;
            // 
            // dtGrdViewTransmSignals
            // 
            dtGrdViewTransmSignals.AllowUserToAddRows = false;
            dtGrdViewTransmSignals.AllowUserToDeleteRows = false;
            dtGrdViewTransmSignals.AllowUserToResizeRows = false;
            dtGrdViewTransmSignals.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = SystemColors.Control;
            dataGridViewCellStyle6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle6.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            dtGrdViewTransmSignals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            dtGrdViewTransmSignals.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dtGrdViewTransmSignals.Columns.AddRange(new DataGridViewColumn[] {
            clmnTCmdNo,
            clmnTCmdName,
            clmnTInputLink,
            clmnTBtnInputLink,
            clmnTInputName,
            clmnTInOut,
            clmnTGroup,
            clmnTPriorityInGroup,
            clmnTDuration,
            clmnTTrackingCmd,
            clmnTFreq1,
            clmnTFreq2,
            clmnTDigitalRecieve});
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = SystemColors.Window;
            dataGridViewCellStyle7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle7.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.False;
            dtGrdViewTransmSignals.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(dtGrdViewTransmSignals, "dtGrdViewTransmSignals");
            dtGrdViewTransmSignals.MultiSelect = false;
            dtGrdViewTransmSignals.Name = "dtGrdViewTransmSignals";
            dtGrdViewTransmSignals.RowHeadersVisible = false;
            dtGrdViewTransmSignals.CellClick += dtGrdViewTransmSignals_CellClick;
            dtGrdViewTransmSignals.CellValidated += dtGrdViewTransmSignals_CellValidated;
            dtGrdViewTransmSignals.CellValidating += dtGrdViewTransmSignals_CellValidating;
            dtGrdViewTransmSignals.DataError += dtGrdViewTransmSignals_DataError;
            // 
            // clmnTCmdNo
            // 
            dataGridViewCellStyle8.BackColor = SystemColors.Control;
            clmnTCmdNo.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(clmnTCmdNo, "clmnTCmdNo");
            clmnTCmdNo.Name = "clmnTCmdNo";
            clmnTCmdNo.ReadOnly = true;
            // 
            // clmnTCmdName
            // 
            resources.ApplyResources(clmnTCmdName, "clmnTCmdName");
            clmnTCmdName.MaxInputLength = 60;
            clmnTCmdName.Name = "clmnTCmdName";
            // 
            // clmnTInputLink
            // 
            resources.ApplyResources(clmnTInputLink, "clmnTInputLink");
            clmnTInputLink.Name = "clmnTInputLink";
            // 
            // clmnTBtnInputLink
            // 
            resources.ApplyResources(clmnTBtnInputLink, "clmnTBtnInputLink");
            clmnTBtnInputLink.Name = "clmnTBtnInputLink";
            clmnTBtnInputLink.Resizable = DataGridViewTriState.True;
            clmnTBtnInputLink.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // clmnTInputName
            // 
            dataGridViewCellStyle9.BackColor = SystemColors.Control;
            clmnTInputName.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(clmnTInputName, "clmnTInputName");
            clmnTInputName.Name = "clmnTInputName";
            clmnTInputName.ReadOnly = true;
            // 
            // clmnTInOut
            // 
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clmnTInOut.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(clmnTInOut, "clmnTInOut");
            clmnTInOut.Name = "clmnTInOut";
            clmnTInOut.Resizable = DataGridViewTriState.True;
            // 
            // clmnTGroup
            // 
            clmnTGroup.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(clmnTGroup, "clmnTGroup");
            clmnTGroup.Name = "clmnTGroup";
            // 
            // clmnTPriorityInGroup
            // 
            clmnTPriorityInGroup.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(clmnTPriorityInGroup, "clmnTPriorityInGroup");
            clmnTPriorityInGroup.Name = "clmnTPriorityInGroup";
            clmnTPriorityInGroup.Resizable = DataGridViewTriState.True;
            // 
            // clmnTDuration
            // 
            resources.ApplyResources(clmnTDuration, "clmnTDuration");
            clmnTDuration.MaxInputLength = 5;
            clmnTDuration.Name = "clmnTDuration";
            // 
            // clmnTTrackingCmd
            // 
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.NullValue = "false";
            clmnTTrackingCmd.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(clmnTTrackingCmd, "clmnTTrackingCmd");
            clmnTTrackingCmd.Name = "clmnTTrackingCmd";
            clmnTTrackingCmd.Resizable = DataGridViewTriState.True;
            // 
            // clmnTFreq1
            // 
            resources.ApplyResources(clmnTFreq1, "clmnTFreq1");
            clmnTFreq1.MaxInputLength = 5;
            clmnTFreq1.Name = "clmnTFreq1";
            // 
            // clmnTFreq2
            // 
            resources.ApplyResources(clmnTFreq2, "clmnTFreq2");
            clmnTFreq2.MaxInputLength = 5;
            clmnTFreq2.Name = "clmnTFreq2";
            // 
            // clmnTDigitalRecieve
            // 
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clmnTDigitalRecieve.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(clmnTDigitalRecieve, "clmnTDigitalRecieve");
            clmnTDigitalRecieve.Name = "clmnTDigitalRecieve";
            // 
            // pnTransmitterDefault
            // 
            pnTransmitterDefault.Controls.Add(udTransTelemechanicFreq);
            pnTransmitterDefault.Controls.Add(cbTrackingCmdWithoutLimit);
            pnTransmitterDefault.Controls.Add(label18);
            pnTransmitterDefault.Controls.Add(btnTransmSetDelayForCommands);
            pnTransmitterDefault.Controls.Add(udTransmDelayForAllCommands);
            pnTransmitterDefault.Controls.Add(label20);
            pnTransmitterDefault.Controls.Add(btnTransmResetDefault);
            pnTransmitterDefault.Controls.Add(udTransmSecureFreq);
            pnTransmitterDefault.Controls.Add(label21);
            resources.ApplyResources(pnTransmitterDefault, "pnTransmitterDefault");
            pnTransmitterDefault.Name = "pnTransmitterDefault";
            // 
            // udTransTelemechanicFreq
            // 
            resources.ApplyResources(udTransTelemechanicFreq, "udTransTelemechanicFreq");
            udTransTelemechanicFreq.Name = "udTransTelemechanicFreq";
            udTransTelemechanicFreq.Value = new decimal(new int[] { 1, 0, 0, 0 });
            udTransTelemechanicFreq.ValueChanged += udTelemechanicFreq_ValueChanged;
            udTransTelemechanicFreq.Validating += udReceiverCentralFreq_Validating;
            udTransTelemechanicFreq.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // cbTrackingCmdWithoutLimit
            // 
            resources.ApplyResources(cbTrackingCmdWithoutLimit, "cbTrackingCmdWithoutLimit");
            cbTrackingCmdWithoutLimit.Name = "cbTrackingCmdWithoutLimit";
            cbTrackingCmdWithoutLimit.UseVisualStyleBackColor = true;
            cbTrackingCmdWithoutLimit.CheckedChanged += cbWatchingCommandIsOn_CheckedChanged;
            // 
            // label18
            // 
            resources.ApplyResources(label18, "label18");
            label18.Name = "label18";
            // 
            // btnTransmSetDelayForCommands
            // 
            resources.ApplyResources(btnTransmSetDelayForCommands, "btnTransmSetDelayForCommands");
            btnTransmSetDelayForCommands.Name = "btnTransmSetDelayForCommands";
            btnTransmSetDelayForCommands.UseVisualStyleBackColor = true;
            btnTransmSetDelayForCommands.Click += btnTransmSetDelayForCommands_Click;
            // 
            // udTransmDelayForAllCommands
            // 
            resources.ApplyResources(udTransmDelayForAllCommands, "udTransmDelayForAllCommands");
            udTransmDelayForAllCommands.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            udTransmDelayForAllCommands.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            udTransmDelayForAllCommands.Name = "udTransmDelayForAllCommands";
            udTransmDelayForAllCommands.Value = new decimal(new int[] { 50, 0, 0, 0 });
            udTransmDelayForAllCommands.ValueChanged += udTransmDelayForAllCommands_ValueChanged;
            udTransmDelayForAllCommands.Validating += udReceiverCentralFreq_Validating;
            udTransmDelayForAllCommands.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label20
            // 
            resources.ApplyResources(label20, "label20");
            label20.Name = "label20";
            // 
            // btnTransmResetDefault
            // 
            resources.ApplyResources(btnTransmResetDefault, "btnTransmResetDefault");
            btnTransmResetDefault.Name = "btnTransmResetDefault";
            btnTransmResetDefault.UseVisualStyleBackColor = true;
            btnTransmResetDefault.Click += btnTransmResetDefault_Click;
            // 
            // udTransmSecureFreq
            // 
            resources.ApplyResources(udTransmSecureFreq, "udTransmSecureFreq");
            udTransmSecureFreq.Name = "udTransmSecureFreq";
            udTransmSecureFreq.ValueChanged += udTransmSecureFreq_ValueChanged;
            udTransmSecureFreq.Validating += udReceiverCentralFreq_Validating;
            udTransmSecureFreq.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label21
            // 
            resources.ApplyResources(label21, "label21");
            label21.Name = "label21";
            // 
            // tpAlarmSettings
            // 
            resources.ApplyResources(tpAlarmSettings, "tpAlarmSettings");
            tpAlarmSettings.Controls.Add(gbTransmitterAlarmParam);
            tpAlarmSettings.Controls.Add(gbReceiverAlarmParam);
            tpAlarmSettings.Name = "tpAlarmSettings";
            tpAlarmSettings.UseVisualStyleBackColor = true;
            // 
            // gbTransmitterAlarmParam
            // 
            resources.ApplyResources(gbTransmitterAlarmParam, "gbTransmitterAlarmParam");
            gbTransmitterAlarmParam.Controls.Add(tableLayoutPanel4);
            gbTransmitterAlarmParam.Controls.Add(btnMeasurerCorrection);
            gbTransmitterAlarmParam.Name = "gbTransmitterAlarmParam";
            gbTransmitterAlarmParam.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(tableLayoutPanel4, "tableLayoutPanel4");
            tableLayoutPanel4.Controls.Add(label19, 0, 0);
            tableLayoutPanel4.Controls.Add(udTransmAlarmSecureSignLevel, 1, 0);
            tableLayoutPanel4.Controls.Add(label32, 0, 1);
            tableLayoutPanel4.Controls.Add(udTransmFaultSecureSignalLevel, 1, 1);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // label19
            // 
            resources.ApplyResources(label19, "label19");
            label19.Name = "label19";
            // 
            // udTransmAlarmSecureSignLevel
            // 
            resources.ApplyResources(udTransmAlarmSecureSignLevel, "udTransmAlarmSecureSignLevel");
            udTransmAlarmSecureSignLevel.DecimalPlaces = 1;
            udTransmAlarmSecureSignLevel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            udTransmAlarmSecureSignLevel.Maximum = new decimal(new int[] { 40, 0, 0, 0 });
            udTransmAlarmSecureSignLevel.Name = "udTransmAlarmSecureSignLevel";
            udTransmAlarmSecureSignLevel.ValueChanged += udAlarmSecureSignLevel_ValueChanged;
            udTransmAlarmSecureSignLevel.Validating += udReceiverCentralFreq_Validating;
            udTransmAlarmSecureSignLevel.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label32
            // 
            resources.ApplyResources(label32, "label32");
            label32.Name = "label32";
            // 
            // udTransmFaultSecureSignalLevel
            // 
            resources.ApplyResources(udTransmFaultSecureSignalLevel, "udTransmFaultSecureSignalLevel");
            udTransmFaultSecureSignalLevel.DecimalPlaces = 1;
            udTransmFaultSecureSignalLevel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            udTransmFaultSecureSignalLevel.Maximum = new decimal(new int[] { 40, 0, 0, 0 });
            udTransmFaultSecureSignalLevel.Name = "udTransmFaultSecureSignalLevel";
            udTransmFaultSecureSignalLevel.ValueChanged += udFaultSecureSignalLevel_ValueChanged;
            udTransmFaultSecureSignalLevel.Validating += udReceiverCentralFreq_Validating;
            udTransmFaultSecureSignalLevel.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // btnMeasurerCorrection
            // 
            resources.ApplyResources(btnMeasurerCorrection, "btnMeasurerCorrection");
            btnMeasurerCorrection.Name = "btnMeasurerCorrection";
            btnMeasurerCorrection.UseVisualStyleBackColor = true;
            // 
            // gbReceiverAlarmParam
            // 
            resources.ApplyResources(gbReceiverAlarmParam, "gbReceiverAlarmParam");
            gbReceiverAlarmParam.Controls.Add(tableLayoutPanel3);
            gbReceiverAlarmParam.Name = "gbReceiverAlarmParam";
            gbReceiverAlarmParam.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(label23, 0, 0);
            tableLayoutPanel3.Controls.Add(udReceiverSecureSignStockWarningLevel, 1, 0);
            tableLayoutPanel3.Controls.Add(label25, 0, 1);
            tableLayoutPanel3.Controls.Add(udReceiverWarningSignalNoiseLevel, 1, 1);
            tableLayoutPanel3.Controls.Add(label26, 0, 2);
            tableLayoutPanel3.Controls.Add(udReceiverBlockSignalNoiseLevel, 1, 2);
            tableLayoutPanel3.Controls.Add(label10, 0, 4);
            tableLayoutPanel3.Controls.Add(cbSignalNoiseBlockingTime, 1, 4);
            tableLayoutPanel3.Controls.Add(label30, 0, 5);
            tableLayoutPanel3.Controls.Add(cbReceiverBlocked, 1, 5);
            tableLayoutPanel3.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label23
            // 
            resources.ApplyResources(label23, "label23");
            label23.Name = "label23";
            // 
            // udReceiverSecureSignStockWarningLevel
            // 
            resources.ApplyResources(udReceiverSecureSignStockWarningLevel, "udReceiverSecureSignStockWarningLevel");
            udReceiverSecureSignStockWarningLevel.DecimalPlaces = 1;
            udReceiverSecureSignStockWarningLevel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            udReceiverSecureSignStockWarningLevel.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            udReceiverSecureSignStockWarningLevel.Minimum = new decimal(new int[] { 6, 0, 0, 0 });
            udReceiverSecureSignStockWarningLevel.Name = "udReceiverSecureSignStockWarningLevel";
            udReceiverSecureSignStockWarningLevel.Value = new decimal(new int[] { 6, 0, 0, 0 });
            udReceiverSecureSignStockWarningLevel.ValueChanged += udReceiverWarningLevel_ValueChanged;
            udReceiverSecureSignStockWarningLevel.Validating += udReceiverCentralFreq_Validating;
            udReceiverSecureSignStockWarningLevel.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label25
            // 
            resources.ApplyResources(label25, "label25");
            label25.Name = "label25";
            // 
            // udReceiverWarningSignalNoiseLevel
            // 
            resources.ApplyResources(udReceiverWarningSignalNoiseLevel, "udReceiverWarningSignalNoiseLevel");
            udReceiverWarningSignalNoiseLevel.DecimalPlaces = 1;
            udReceiverWarningSignalNoiseLevel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            udReceiverWarningSignalNoiseLevel.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            udReceiverWarningSignalNoiseLevel.Name = "udReceiverWarningSignalNoiseLevel";
            udReceiverWarningSignalNoiseLevel.ValueChanged += udReceiverWarningSignalNoiseLevel_ValueChanged;
            udReceiverWarningSignalNoiseLevel.Validating += udReceiverCentralFreq_Validating;
            udReceiverWarningSignalNoiseLevel.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label26
            // 
            resources.ApplyResources(label26, "label26");
            label26.Name = "label26";
            // 
            // udReceiverBlockSignalNoiseLevel
            // 
            resources.ApplyResources(udReceiverBlockSignalNoiseLevel, "udReceiverBlockSignalNoiseLevel");
            udReceiverBlockSignalNoiseLevel.DecimalPlaces = 1;
            udReceiverBlockSignalNoiseLevel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            udReceiverBlockSignalNoiseLevel.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            udReceiverBlockSignalNoiseLevel.Name = "udReceiverBlockSignalNoiseLevel";
            udReceiverBlockSignalNoiseLevel.ValueChanged += udReceiverFailureSignalNoiseLevel_ValueChanged;
            udReceiverBlockSignalNoiseLevel.Validating += udReceiverCentralFreq_Validating;
            udReceiverBlockSignalNoiseLevel.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            // 
            // cbSignalNoiseBlockingTime
            // 
            resources.ApplyResources(cbSignalNoiseBlockingTime, "cbSignalNoiseBlockingTime");
            cbSignalNoiseBlockingTime.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSignalNoiseBlockingTime.FormattingEnabled = true;
            cbSignalNoiseBlockingTime.Name = "cbSignalNoiseBlockingTime";
            cbSignalNoiseBlockingTime.SelectedIndexChanged += cbSignalNoiseBlockingTime_SelectedIndexChanged;
            // 
            // label30
            // 
            resources.ApplyResources(label30, "label30");
            label30.Name = "label30";
            // 
            // cbReceiverBlocked
            // 
            resources.ApplyResources(cbReceiverBlocked, "cbReceiverBlocked");
            cbReceiverBlocked.Name = "cbReceiverBlocked";
            cbReceiverBlocked.UseVisualStyleBackColor = true;
            cbReceiverBlocked.CheckedChanged += cbReceiverBlocked_CheckedChanged;
            // 
            // label31
            // 
            resources.ApplyResources(label31, "label31");
            label31.Name = "label31";
            // 
            // cbOutLevelControl
            // 
            resources.ApplyResources(cbOutLevelControl, "cbOutLevelControl");
            cbOutLevelControl.Name = "cbOutLevelControl";
            cbOutLevelControl.UseVisualStyleBackColor = true;
            cbOutLevelControl.CheckedChanged += cbOutLevelControl_CheckedChanged;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle13.BackColor = SystemColors.Control;
            dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            dataGridViewTextBoxColumn2.MaxInputLength = 60;
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            dataGridViewTextBoxColumn3.MaxInputLength = 5;
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.Resizable = DataGridViewTriState.True;
            dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            dataGridViewTextBoxColumn4.MaxInputLength = 5;
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.Resizable = DataGridViewTriState.True;
            dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            dataGridViewTextBoxColumn5.MaxInputLength = 5;
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            dataGridViewCellStyle14.BackColor = SystemColors.Control;
            dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn7
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            dataGridViewTextBoxColumn7.MaxInputLength = 60;
            dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            // 
            // dataGridViewTextBoxColumn8
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            // 
            // dataGridViewTextBoxColumn9
            // 
            dataGridViewCellStyle15.BackColor = SystemColors.Control;
            dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            dataGridViewTextBoxColumn9.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn1
            // 
            dataGridViewComboBoxColumn1.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            dataGridViewComboBoxColumn2.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            dataGridViewComboBoxColumn2.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn10
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
            dataGridViewTextBoxColumn10.MaxInputLength = 5;
            dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            dataGridViewTextBoxColumn10.Resizable = DataGridViewTriState.True;
            dataGridViewTextBoxColumn10.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn11
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn11, "dataGridViewTextBoxColumn11");
            dataGridViewTextBoxColumn11.MaxInputLength = 5;
            dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            // 
            // dataGridViewTextBoxColumn12
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn12, "dataGridViewTextBoxColumn12");
            dataGridViewTextBoxColumn12.MaxInputLength = 5;
            dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            // 
            // dataGridViewCheckBoxColumn1
            // 
            resources.ApplyResources(dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewCheckBoxColumn2
            // 
            resources.ApplyResources(dataGridViewCheckBoxColumn2, "dataGridViewCheckBoxColumn2");
            dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            // 
            // dataGridViewCheckBoxColumn3
            // 
            resources.ApplyResources(dataGridViewCheckBoxColumn3, "dataGridViewCheckBoxColumn3");
            dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            // 
            // dataGridViewCheckBoxColumn4
            // 
            resources.ApplyResources(dataGridViewCheckBoxColumn4, "dataGridViewCheckBoxColumn4");
            dataGridViewCheckBoxColumn4.Name = "dataGridViewCheckBoxColumn4";
            // 
            // dataGridViewTextBoxColumn13
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn13, "dataGridViewTextBoxColumn13");
            dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            // 
            // UPASKSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl);
            Name = "UPASKSettingsForm";
            tabControl.ResumeLayout(false);
            tpCommonParameters.ResumeLayout(false);
            tpCommonParameters.PerformLayout();
            mainTableLayoutPanel.ResumeLayout(false);
            mainTableLayoutPanel.PerformLayout();
            gbTransmitter.ResumeLayout(false);
            gbTransmitter.PerformLayout();
            ((ISupportInitialize)(udTransmCentralFreq)).EndInit();
            ((ISupportInitialize)(udTransmCommandSignalLevel)).EndInit();
            gbReceiver.ResumeLayout(false);
            gbReceiver.PerformLayout();
            ((ISupportInitialize)(udReceiverCalibrationLevel)).EndInit();
            ((ISupportInitialize)(udReceiverCentralFreq)).EndInit();
            ((ISupportInitialize)(udReceiverSensitivity)).EndInit();
            tpReceiver.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)(udReceiverSecurityFreq)).EndInit();
            ((ISupportInitialize)(udReceiverTelemechanicFreq)).EndInit();
            ((ISupportInitialize)(udReciverDelayForAllCommands)).EndInit();
            groupBox2.ResumeLayout(false);
            ((ISupportInitialize)(dtGrdViewReciverSignals)).EndInit();
            tpTransmitter.ResumeLayout(false);
            groupBox4.ResumeLayout(false);
            ((ISupportInitialize)(dtGrdViewTransmSignals)).EndInit();
            pnTransmitterDefault.ResumeLayout(false);
            pnTransmitterDefault.PerformLayout();
            ((ISupportInitialize)(udTransTelemechanicFreq)).EndInit();
            ((ISupportInitialize)(udTransmDelayForAllCommands)).EndInit();
            ((ISupportInitialize)(udTransmSecureFreq)).EndInit();
            tpAlarmSettings.ResumeLayout(false);
            tpAlarmSettings.PerformLayout();
            gbTransmitterAlarmParam.ResumeLayout(false);
            gbTransmitterAlarmParam.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            ((ISupportInitialize)(udTransmAlarmSecureSignLevel)).EndInit();
            ((ISupportInitialize)(udTransmFaultSecureSignalLevel)).EndInit();
            gbReceiverAlarmParam.ResumeLayout(false);
            gbReceiverAlarmParam.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ((ISupportInitialize)(udReceiverSecureSignStockWarningLevel)).EndInit();
            ((ISupportInitialize)(udReceiverWarningSignalNoiseLevel)).EndInit();
            ((ISupportInitialize)(udReceiverBlockSignalNoiseLevel)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private TabControl tabControl;
        private GroupBox gbTransmitter;
        private GroupBox gbReceiver;
        private Label label9;
        private Label label3;
        private Label label2;
        private Label label1;
        private TabPage tpReceiver;
        private GroupBox groupBox2;
        private TabPage tpTransmitter;
        private TabPage tpAlarmSettings;
        private Label label18;
        private Panel pnTransmitterDefault;
        private Label label20;
        private Label label21;
        private GroupBox groupBox4;
        private DataGridView dtGrdViewTransmSignals;
        private GroupBox gbReceiverAlarmParam;
        private Label label26;
        private Label label25;
        private NumericUpDown udReceiverBlockSignalNoiseLevel;
        private NumericUpDown udReceiverWarningSignalNoiseLevel;
        private NumericUpDown udReceiverSecureSignStockWarningLevel;
        private Label label23;
        private CheckBox cbReceiverBlocked;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        protected TabPage tpCommonParameters;
        private Label label4;
        private Label label6;
        private Label label13;
        private Label label12;
        private Label label14;
        private GroupBox gbTransmitterAlarmParam;
        private CheckBox cbOutLevelControl;
        private NumericUpDown udTransmAlarmSecureSignLevel;
        private Label label19;
        protected ComboBox cbReceiverSpectr;
        protected NumericUpDown udReceiverCalibrationLevel;
        protected CheckBox cbAttenuator;
        protected NumericUpDown udReceiverCentralFreq;
        protected ComboBox cbReceiverFreqWidth;
        protected CheckBox cbReceiverOn;
        protected NumericUpDown udReceiverSensitivity;
        protected ComboBox cbRecTelemech;
        protected CheckBox cbDigitTrans;
        protected NumericUpDown udReceiverSecurityFreq;
        protected NumericUpDown udReceiverTelemechanicFreq;
        protected Button btnReciverSetDelayForCommands;
        protected NumericUpDown udReciverDelayForAllCommands;
        protected Button btnResieverResetDefault;
        protected NumericUpDown udTransTelemechanicFreq;
        protected CheckBox cbTrackingCmdWithoutLimit;
        protected Button btnTransmSetDelayForCommands;
        protected NumericUpDown udTransmDelayForAllCommands;
        protected Button btnTransmResetDefault;
        protected NumericUpDown udTransmSecureFreq;
        protected Button btnMeasurerCorrection;
        private Label label27;
        private Label label17;
        private Label label16;
        private Label label31;
        private Label label30;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel3;
        protected TableLayoutPanel mainTableLayoutPanel;
        private Label label29;
        private Label label28;
        private Label label22;
        private Label label8;
        private Label label15;
        private Label label11;
        private Label label5;
        private Label label7;
        protected CheckBox cbDigitRecieve;
        protected CheckBox cbTransmOn;
        protected ComboBox cbTransmFreqWidth;
        protected NumericUpDown udTransmCentralFreq;
        protected ComboBox cbTransTelemech;
        protected ComboBox cbTransmSpectr;
        protected NumericUpDown udTransmCommandSignalLevel;
        protected ComboBox cbSecureSignCmdLevel;
        private DataGridViewTextBoxColumn clmnTCmdNo;
        protected DataGridViewTextBoxColumn clmnTCmdName;
        private DataGridViewTextBoxColumn clmnTInputLink;
        private DataGridViewButtonColumn clmnTBtnInputLink;
        protected DataGridViewTextBoxColumn clmnTInputName;
        protected DataGridViewCheckBoxNoCacheColumn clmnTInOut;
        protected DataGridViewComboBoxColumn clmnTGroup;
        protected DataGridViewComboBoxColumn clmnTPriorityInGroup;
        protected DataGridViewTextBoxColumn clmnTDuration;
        protected DataGridViewPaintCheckBoxColumn clmnTTrackingCmd;
        protected DataGridViewTextBoxColumn clmnTFreq1;
        protected DataGridViewTextBoxColumn clmnTFreq2;
        protected DataGridViewCheckBoxNoCacheColumn clmnTDigitalRecieve;
        protected DataGridView dtGrdViewReciverSignals;
        private Label label10;
        private ComboBox cbSignalNoiseBlockingTime;
        private NumericUpDown udTransmFaultSecureSignalLevel;
        private Label label32;
        private Panel panel1;
        private DataGridViewTextBoxColumn clmnRCmdNo;
        protected DataGridViewTextBoxColumn clmnRCmdName;
        protected DataGridViewCheckBoxNoCacheColumn clmnRInOut;
        protected DataGridViewTextBoxColumn clmnRSrabDelay;
        protected DataGridViewTextBoxColumn clmnRFreq1;
        protected DataGridViewTextBoxColumn clmnRFreq2;
        protected DataGridViewCheckBoxNoCacheColumn clmnRDigitalTransmission;
        private DataGridViewComboBoxColumn clmnCommandsReassignment;
    }
}
