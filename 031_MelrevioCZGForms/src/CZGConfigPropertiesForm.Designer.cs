namespace Melrevio.CZGForms
{
    partial class CZGConfigPropertiesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CZGConfigPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tbPgVersions = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtBxADVVersion = new System.Windows.Forms.MaskedTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtBxDSPVersion = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtBxSwitchRegVersion = new System.Windows.Forms.MaskedTextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txtBxRegVersion = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBxOscillVersion = new System.Windows.Forms.MaskedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBxDZGVersion = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBxLZGVersion = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBxCZGVersion = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPgClientInfo = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.txtBxUniqCabinetNumber = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtBxCabinetNumber = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbBxHalfSet = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtBxCabinetName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtBxProtectObject = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtBxDeliveryName = new System.Windows.Forms.TextBox();
            this.richTxtBxProtectObjectList = new System.Windows.Forms.RichTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbPgProject = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlCzgFile = new System.Windows.Forms.Panel();
            this.txtBxCZGFileName = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.pnlDzgFile = new System.Windows.Forms.Panel();
            this.label28 = new System.Windows.Forms.Label();
            this.txtBxDZGFileName = new System.Windows.Forms.TextBox();
            this.pnlLogicFile = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.txtBxLogicFileName = new System.Windows.Forms.TextBox();
            this.pnlEightFile = new System.Windows.Forms.Panel();
            this.txtBxEightFile = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tbPgInterfaces = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label18 = new System.Windows.Forms.Label();
            this.txtBxTerminalNetworkAddress = new System.Windows.Forms.TextBox();
            this.dtGrdVwInterfaces = new System.Windows.Forms.DataGridView();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Name_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label16 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbPgTimeSync = new System.Windows.Forms.TabPage();
            this.pnlHardwareSync = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.numUpDnHardwareSyncCalibratingValue = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.numUpDnHardwareSyncTimeDelay = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.cmbBxHardwareSyncFixEdge = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbBxHardwareSyncReceptCircuit = new System.Windows.Forms.ComboBox();
            this.chkBxHardwareSyncEnabled = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.numUpDownSoftSyncTimeCorrectionInSeconds = new System.Windows.Forms.NumericUpDown();
            this.label32 = new System.Windows.Forms.Label();
            this.numUpDnSoftwareSyncCorrection = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.cmbBxSoftwareSyncInterface = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.tbPgASU = new System.Windows.Forms.TabPage();
            this.chkBxResetFromASUEnable = new System.Windows.Forms.CheckBox();
            this.tbPgChecks = new System.Windows.Forms.TabPage();
            this.czgChecksControl = new Melrevio.CZGForms.Controls.CZGChecksControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tbPgVersions.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tbPgClientInfo.SuspendLayout();
            this.tbPgProject.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.pnlCzgFile.SuspendLayout();
            this.pnlDzgFile.SuspendLayout();
            this.pnlLogicFile.SuspendLayout();
            this.pnlEightFile.SuspendLayout();
            this.tbPgInterfaces.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwInterfaces)).BeginInit();
            this.tbPgTimeSync.SuspendLayout();
            this.pnlHardwareSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncCalibratingValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncTimeDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownSoftSyncTimeCorrectionInSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnSoftwareSyncCorrection)).BeginInit();
            this.tbPgASU.SuspendLayout();
            this.tbPgChecks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tbPgVersions);
            this.tabControl.Controls.Add(this.tbPgClientInfo);
            this.tabControl.Controls.Add(this.tbPgProject);
            this.tabControl.Controls.Add(this.tbPgInterfaces);
            this.tabControl.Controls.Add(this.tbPgTimeSync);
            this.tabControl.Controls.Add(this.tbPgASU);
            this.tabControl.Controls.Add(this.tbPgChecks);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.ImageList = this.imageList1;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tbPgVersions
            // 
            resources.ApplyResources(this.tbPgVersions, "tbPgVersions");
            this.tbPgVersions.Controls.Add(this.tableLayoutPanel2);
            this.tbPgVersions.Name = "tbPgVersions";
            this.tbPgVersions.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.txtBxADVVersion, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.txtBxDSPVersion, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.txtBxSwitchRegVersion, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.label31, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.txtBxRegVersion, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.txtBxOscillVersion, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.txtBxDZGVersion, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.txtBxLZGVersion, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtBxCZGVersion, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // txtBxADVVersion
            // 
            resources.ApplyResources(this.txtBxADVVersion, "txtBxADVVersion");
            this.txtBxADVVersion.Name = "txtBxADVVersion";
            this.txtBxADVVersion.ReadOnly = true;
            this.txtBxADVVersion.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.txtBxADVVersion_MaskInputRejected);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtBxDSPVersion
            // 
            resources.ApplyResources(this.txtBxDSPVersion, "txtBxDSPVersion");
            this.txtBxDSPVersion.Name = "txtBxDSPVersion";
            this.txtBxDSPVersion.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtBxSwitchRegVersion
            // 
            resources.ApplyResources(this.txtBxSwitchRegVersion, "txtBxSwitchRegVersion");
            this.txtBxSwitchRegVersion.Name = "txtBxSwitchRegVersion";
            this.txtBxSwitchRegVersion.ReadOnly = true;
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // txtBxRegVersion
            // 
            resources.ApplyResources(this.txtBxRegVersion, "txtBxRegVersion");
            this.txtBxRegVersion.Name = "txtBxRegVersion";
            this.txtBxRegVersion.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // txtBxOscillVersion
            // 
            resources.ApplyResources(this.txtBxOscillVersion, "txtBxOscillVersion");
            this.txtBxOscillVersion.Name = "txtBxOscillVersion";
            this.txtBxOscillVersion.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtBxDZGVersion
            // 
            resources.ApplyResources(this.txtBxDZGVersion, "txtBxDZGVersion");
            this.txtBxDZGVersion.Name = "txtBxDZGVersion";
            this.txtBxDZGVersion.ReadOnly = true;
            this.txtBxDZGVersion.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.txtBxDZGVersion_MaskInputRejected);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtBxLZGVersion
            // 
            resources.ApplyResources(this.txtBxLZGVersion, "txtBxLZGVersion");
            this.txtBxLZGVersion.Name = "txtBxLZGVersion";
            this.txtBxLZGVersion.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtBxCZGVersion
            // 
            resources.ApplyResources(this.txtBxCZGVersion, "txtBxCZGVersion");
            this.txtBxCZGVersion.Name = "txtBxCZGVersion";
            this.txtBxCZGVersion.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbPgClientInfo
            // 
            resources.ApplyResources(this.tbPgClientInfo, "tbPgClientInfo");
            this.tbPgClientInfo.Controls.Add(this.label15);
            this.tbPgClientInfo.Controls.Add(this.txtBxUniqCabinetNumber);
            this.tbPgClientInfo.Controls.Add(this.label14);
            this.tbPgClientInfo.Controls.Add(this.txtBxCabinetNumber);
            this.tbPgClientInfo.Controls.Add(this.label13);
            this.tbPgClientInfo.Controls.Add(this.cmbBxHalfSet);
            this.tbPgClientInfo.Controls.Add(this.label12);
            this.tbPgClientInfo.Controls.Add(this.txtBxCabinetName);
            this.tbPgClientInfo.Controls.Add(this.label11);
            this.tbPgClientInfo.Controls.Add(this.txtBxProtectObject);
            this.tbPgClientInfo.Controls.Add(this.label10);
            this.tbPgClientInfo.Controls.Add(this.txtBxDeliveryName);
            this.tbPgClientInfo.Controls.Add(this.richTxtBxProtectObjectList);
            this.tbPgClientInfo.Controls.Add(this.label9);
            this.tbPgClientInfo.Controls.Add(this.label8);
            this.tbPgClientInfo.Controls.Add(this.panel2);
            this.tbPgClientInfo.Controls.Add(this.panel1);
            this.tbPgClientInfo.Name = "tbPgClientInfo";
            this.tbPgClientInfo.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // txtBxUniqCabinetNumber
            // 
            resources.ApplyResources(this.txtBxUniqCabinetNumber, "txtBxUniqCabinetNumber");
            this.txtBxUniqCabinetNumber.Name = "txtBxUniqCabinetNumber";
            this.txtBxUniqCabinetNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBxUniqCabinetNumber_KeyDown);
            this.txtBxUniqCabinetNumber.Validated += new System.EventHandler(this.txtBxUniqCabinetNumber_Validated);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // txtBxCabinetNumber
            // 
            resources.ApplyResources(this.txtBxCabinetNumber, "txtBxCabinetNumber");
            this.txtBxCabinetNumber.Name = "txtBxCabinetNumber";
            this.txtBxCabinetNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBxCabinetNumber_KeyDown);
            this.txtBxCabinetNumber.Validated += new System.EventHandler(this.txtBxCabinetNumber_Validated);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // cmbBxHalfSet
            // 
            this.cmbBxHalfSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxHalfSet.FormattingEnabled = true;
            this.cmbBxHalfSet.Items.AddRange(new object[] {
            resources.GetString("cmbBxHalfSet.Items"),
            resources.GetString("cmbBxHalfSet.Items1"),
            resources.GetString("cmbBxHalfSet.Items2")});
            resources.ApplyResources(this.cmbBxHalfSet, "cmbBxHalfSet");
            this.cmbBxHalfSet.Name = "cmbBxHalfSet";
            this.cmbBxHalfSet.SelectionChangeCommitted += new System.EventHandler(this.cmbBxHalfSet_SelectionChangeCommitted);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // txtBxCabinetName
            // 
            resources.ApplyResources(this.txtBxCabinetName, "txtBxCabinetName");
            this.txtBxCabinetName.Name = "txtBxCabinetName";
            this.txtBxCabinetName.Validated += new System.EventHandler(this.txtBxCabinetName_Validated);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // txtBxProtectObject
            // 
            resources.ApplyResources(this.txtBxProtectObject, "txtBxProtectObject");
            this.txtBxProtectObject.Name = "txtBxProtectObject";
            this.txtBxProtectObject.Validated += new System.EventHandler(this.txtBxProtectObject_Validated);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // txtBxDeliveryName
            // 
            resources.ApplyResources(this.txtBxDeliveryName, "txtBxDeliveryName");
            this.txtBxDeliveryName.Name = "txtBxDeliveryName";
            this.txtBxDeliveryName.Validated += new System.EventHandler(this.txtBxDeliveryName_Validated);
            // 
            // richTxtBxProtectObjectList
            // 
            resources.ApplyResources(this.richTxtBxProtectObjectList, "richTxtBxProtectObjectList");
            this.richTxtBxProtectObjectList.Name = "richTxtBxProtectObjectList";
            this.richTxtBxProtectObjectList.Validated += new System.EventHandler(this.richTxtBxProtectObjectList_Validated);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel2.Name = "panel2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel1.Name = "panel1";
            // 
            // tbPgProject
            // 
            resources.ApplyResources(this.tbPgProject, "tbPgProject");
            this.tbPgProject.Controls.Add(this.flowLayoutPanel2);
            this.tbPgProject.Name = "tbPgProject";
            this.tbPgProject.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.pnlCzgFile);
            this.flowLayoutPanel2.Controls.Add(this.pnlDzgFile);
            this.flowLayoutPanel2.Controls.Add(this.pnlLogicFile);
            this.flowLayoutPanel2.Controls.Add(this.pnlEightFile);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // pnlCzgFile
            // 
            this.pnlCzgFile.Controls.Add(this.txtBxCZGFileName);
            this.pnlCzgFile.Controls.Add(this.label27);
            resources.ApplyResources(this.pnlCzgFile, "pnlCzgFile");
            this.pnlCzgFile.Name = "pnlCzgFile";
            // 
            // txtBxCZGFileName
            // 
            resources.ApplyResources(this.txtBxCZGFileName, "txtBxCZGFileName");
            this.txtBxCZGFileName.Name = "txtBxCZGFileName";
            this.txtBxCZGFileName.ReadOnly = true;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // pnlDzgFile
            // 
            this.pnlDzgFile.Controls.Add(this.label28);
            this.pnlDzgFile.Controls.Add(this.txtBxDZGFileName);
            resources.ApplyResources(this.pnlDzgFile, "pnlDzgFile");
            this.pnlDzgFile.Name = "pnlDzgFile";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // txtBxDZGFileName
            // 
            resources.ApplyResources(this.txtBxDZGFileName, "txtBxDZGFileName");
            this.txtBxDZGFileName.Name = "txtBxDZGFileName";
            this.txtBxDZGFileName.TextChanged += new System.EventHandler(this.txtBxDZGFileName_TextChanged);
            // 
            // pnlLogicFile
            // 
            this.pnlLogicFile.Controls.Add(this.label29);
            this.pnlLogicFile.Controls.Add(this.txtBxLogicFileName);
            resources.ApplyResources(this.pnlLogicFile, "pnlLogicFile");
            this.pnlLogicFile.Name = "pnlLogicFile";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // txtBxLogicFileName
            // 
            resources.ApplyResources(this.txtBxLogicFileName, "txtBxLogicFileName");
            this.txtBxLogicFileName.Name = "txtBxLogicFileName";
            this.txtBxLogicFileName.TextChanged += new System.EventHandler(this.txtBxLogicFileName_TextChanged);
            // 
            // pnlEightFile
            // 
            this.pnlEightFile.Controls.Add(this.txtBxEightFile);
            this.pnlEightFile.Controls.Add(this.label30);
            resources.ApplyResources(this.pnlEightFile, "pnlEightFile");
            this.pnlEightFile.Name = "pnlEightFile";
            // 
            // txtBxEightFile
            // 
            resources.ApplyResources(this.txtBxEightFile, "txtBxEightFile");
            this.txtBxEightFile.Name = "txtBxEightFile";
            this.txtBxEightFile.TextChanged += new System.EventHandler(this.txtBxEightFile_TextChanged);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // tbPgInterfaces
            // 
            resources.ApplyResources(this.tbPgInterfaces, "tbPgInterfaces");
            this.tbPgInterfaces.Controls.Add(this.tableLayoutPanel3);
            this.tbPgInterfaces.Controls.Add(this.tableLayoutPanel1);
            this.tbPgInterfaces.Name = "tbPgInterfaces";
            this.tbPgInterfaces.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label18, 2, 3);
            this.tableLayoutPanel3.Controls.Add(this.txtBxTerminalNetworkAddress, 3, 3);
            this.tableLayoutPanel3.Controls.Add(this.dtGrdVwInterfaces, 2, 7);
            this.tableLayoutPanel3.Controls.Add(this.label16, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel4, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.panel3, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.label17, 1, 5);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // txtBxTerminalNetworkAddress
            // 
            resources.ApplyResources(this.txtBxTerminalNetworkAddress, "txtBxTerminalNetworkAddress");
            this.txtBxTerminalNetworkAddress.Name = "txtBxTerminalNetworkAddress";
            this.txtBxTerminalNetworkAddress.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxTerminalNetworkAddress_Validating);
            this.txtBxTerminalNetworkAddress.Validated += new System.EventHandler(this.txtBxTerminalNetworkAddress_Validated);
            // 
            // dtGrdVwInterfaces
            // 
            this.dtGrdVwInterfaces.AllowUserToAddRows = false;
            this.dtGrdVwInterfaces.AllowUserToDeleteRows = false;
            this.dtGrdVwInterfaces.AllowUserToResizeRows = false;
            this.dtGrdVwInterfaces.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dtGrdVwInterfaces.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwInterfaces.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdVwInterfaces.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwInterfaces.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column5,
            this.Name_,
            this.Column2,
            this.Column1,
            this.Column3,
            this.Column4});
            this.tableLayoutPanel3.SetColumnSpan(this.dtGrdVwInterfaces, 2);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwInterfaces.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dtGrdVwInterfaces, "dtGrdVwInterfaces");
            this.dtGrdVwInterfaces.MultiSelect = false;
            this.dtGrdVwInterfaces.Name = "dtGrdVwInterfaces";
            this.dtGrdVwInterfaces.RowHeadersVisible = false;
            this.dtGrdVwInterfaces.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwInterfaces_CellEndEdit);
            this.dtGrdVwInterfaces.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwInterfaces_CellValidating);
            // 
            // Column5
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column5.Frozen = true;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Name_
            // 
            this.Name_.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Name_.Frozen = true;
            resources.ApplyResources(this.Name_, "Name_");
            this.Name_.Name = "Name_";
            this.Name_.ReadOnly = true;
            this.Name_.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            // 
            // Column3
            // 
            this.Column3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.tableLayoutPanel3.SetColumnSpan(this.label16, 3);
            this.label16.Name = "label16";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.tableLayoutPanel3.SetColumnSpan(this.panel4, 4);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.tableLayoutPanel3.SetColumnSpan(this.panel3, 4);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.tableLayoutPanel3.SetColumnSpan(this.label17, 3);
            this.label17.Name = "label17";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tbPgTimeSync
            // 
            resources.ApplyResources(this.tbPgTimeSync, "tbPgTimeSync");
            this.tbPgTimeSync.Controls.Add(this.pnlHardwareSync);
            this.tbPgTimeSync.Controls.Add(this.label33);
            this.tbPgTimeSync.Controls.Add(this.numUpDownSoftSyncTimeCorrectionInSeconds);
            this.tbPgTimeSync.Controls.Add(this.label32);
            this.tbPgTimeSync.Controls.Add(this.numUpDnSoftwareSyncCorrection);
            this.tbPgTimeSync.Controls.Add(this.label21);
            this.tbPgTimeSync.Controls.Add(this.cmbBxSoftwareSyncInterface);
            this.tbPgTimeSync.Controls.Add(this.label22);
            this.tbPgTimeSync.Controls.Add(this.panel5);
            this.tbPgTimeSync.Controls.Add(this.label19);
            this.tbPgTimeSync.Name = "tbPgTimeSync";
            this.tbPgTimeSync.UseVisualStyleBackColor = true;
            // 
            // pnlHardwareSync
            // 
            this.pnlHardwareSync.Controls.Add(this.label20);
            this.pnlHardwareSync.Controls.Add(this.panel6);
            this.pnlHardwareSync.Controls.Add(this.label26);
            this.pnlHardwareSync.Controls.Add(this.numUpDnHardwareSyncCalibratingValue);
            this.pnlHardwareSync.Controls.Add(this.label25);
            this.pnlHardwareSync.Controls.Add(this.numUpDnHardwareSyncTimeDelay);
            this.pnlHardwareSync.Controls.Add(this.label24);
            this.pnlHardwareSync.Controls.Add(this.cmbBxHardwareSyncFixEdge);
            this.pnlHardwareSync.Controls.Add(this.label23);
            this.pnlHardwareSync.Controls.Add(this.cmbBxHardwareSyncReceptCircuit);
            this.pnlHardwareSync.Controls.Add(this.chkBxHardwareSyncEnabled);
            resources.ApplyResources(this.pnlHardwareSync, "pnlHardwareSync");
            this.pnlHardwareSync.Name = "pnlHardwareSync";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.ActiveBorder;
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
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
            this.numUpDnHardwareSyncCalibratingValue.Validated += new System.EventHandler(this.numUpDnHardwareSyncCalibratingValue_Validated);
            this.numUpDnHardwareSyncCalibratingValue.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // numUpDnHardwareSyncTimeDelay
            // 
            this.numUpDnHardwareSyncTimeDelay.BackColor = System.Drawing.SystemColors.Window;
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
            this.numUpDnHardwareSyncTimeDelay.Validated += new System.EventHandler(this.numUpDnHardwareSyncTimeDelay_Validated);
            this.numUpDnHardwareSyncTimeDelay.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // cmbBxHardwareSyncFixEdge
            // 
            this.cmbBxHardwareSyncFixEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxHardwareSyncFixEdge.FormattingEnabled = true;
            this.cmbBxHardwareSyncFixEdge.Items.AddRange(new object[] {
            resources.GetString("cmbBxHardwareSyncFixEdge.Items"),
            resources.GetString("cmbBxHardwareSyncFixEdge.Items1")});
            resources.ApplyResources(this.cmbBxHardwareSyncFixEdge, "cmbBxHardwareSyncFixEdge");
            this.cmbBxHardwareSyncFixEdge.Name = "cmbBxHardwareSyncFixEdge";
            this.cmbBxHardwareSyncFixEdge.SelectionChangeCommitted += new System.EventHandler(this.cmbBxHardwareSyncFixEdge_SelectionChangeCommitted);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cmbBxHardwareSyncReceptCircuit
            // 
            this.cmbBxHardwareSyncReceptCircuit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxHardwareSyncReceptCircuit.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxHardwareSyncReceptCircuit, "cmbBxHardwareSyncReceptCircuit");
            this.cmbBxHardwareSyncReceptCircuit.Name = "cmbBxHardwareSyncReceptCircuit";
            this.cmbBxHardwareSyncReceptCircuit.SelectionChangeCommitted += new System.EventHandler(this.cmbBxHardwareSyncReceptCircuit_SelectionChangeCommitted);
            // 
            // chkBxHardwareSyncEnabled
            // 
            resources.ApplyResources(this.chkBxHardwareSyncEnabled, "chkBxHardwareSyncEnabled");
            this.chkBxHardwareSyncEnabled.Name = "chkBxHardwareSyncEnabled";
            this.chkBxHardwareSyncEnabled.UseVisualStyleBackColor = true;
            this.chkBxHardwareSyncEnabled.Click += new System.EventHandler(this.chkBxHardwareSyncEnabled_Click);
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            this.toolTip1.SetToolTip(this.label33, resources.GetString("label33.ToolTip"));
            // 
            // numUpDownSoftSyncTimeCorrectionInSeconds
            // 
            resources.ApplyResources(this.numUpDownSoftSyncTimeCorrectionInSeconds, "numUpDownSoftSyncTimeCorrectionInSeconds");
            this.numUpDownSoftSyncTimeCorrectionInSeconds.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.numUpDownSoftSyncTimeCorrectionInSeconds.Minimum = new decimal(new int[] {
            1800,
            0,
            0,
            -2147483648});
            this.numUpDownSoftSyncTimeCorrectionInSeconds.Name = "numUpDownSoftSyncTimeCorrectionInSeconds";
            this.numUpDownSoftSyncTimeCorrectionInSeconds.Validated += new System.EventHandler(this.numUpDnSoftwareSyncCorrection_Validated);
            this.numUpDownSoftSyncTimeCorrectionInSeconds.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            this.toolTip1.SetToolTip(this.label32, resources.GetString("label32.ToolTip"));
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
            this.numUpDnSoftwareSyncCorrection.Validated += new System.EventHandler(this.numUpDnSoftwareSyncCorrection_Validated);
            this.numUpDnSoftwareSyncCorrection.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            this.toolTip1.SetToolTip(this.label21, resources.GetString("label21.ToolTip"));
            // 
            // cmbBxSoftwareSyncInterface
            // 
            this.cmbBxSoftwareSyncInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSoftwareSyncInterface.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxSoftwareSyncInterface, "cmbBxSoftwareSyncInterface");
            this.cmbBxSoftwareSyncInterface.Name = "cmbBxSoftwareSyncInterface";
            this.cmbBxSoftwareSyncInterface.SelectionChangeCommitted += new System.EventHandler(this.cmbBxSoftwareSyncInterface_SelectionChangeCommitted);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // tbPgASU
            // 
            resources.ApplyResources(this.tbPgASU, "tbPgASU");
            this.tbPgASU.Controls.Add(this.chkBxResetFromASUEnable);
            this.tbPgASU.Name = "tbPgASU";
            this.tbPgASU.UseVisualStyleBackColor = true;
            // 
            // chkBxResetFromASUEnable
            // 
            resources.ApplyResources(this.chkBxResetFromASUEnable, "chkBxResetFromASUEnable");
            this.chkBxResetFromASUEnable.Name = "chkBxResetFromASUEnable";
            this.chkBxResetFromASUEnable.UseVisualStyleBackColor = true;
            this.chkBxResetFromASUEnable.Click += new System.EventHandler(this.chkBxResetFromASUEnable_Click);
            // 
            // tbPgChecks
            // 
            resources.ApplyResources(this.tbPgChecks, "tbPgChecks");
            this.tbPgChecks.Controls.Add(this.czgChecksControl);
            this.tbPgChecks.Name = "tbPgChecks";
            this.tbPgChecks.UseVisualStyleBackColor = true;
            // 
            // czgChecksControl
            // 
            resources.ApplyResources(this.czgChecksControl, "czgChecksControl");
            this.czgChecksControl.CzgCommandsManager = null;
            this.czgChecksControl.CZGConfig = null;
            this.czgChecksControl.Name = "czgChecksControl";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Client.bmp");
            this.imageList1.Images.SetKeyName(1, "Project.bmp");
            this.imageList1.Images.SetKeyName(2, "Version.bmp");
            this.imageList1.Images.SetKeyName(3, "Interface.bmp");
            this.imageList1.Images.SetKeyName(4, "Timer.bmp");
            this.imageList1.Images.SetKeyName(5, "LVS.bmp");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // CZGConfigPropertiesForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl);
            this.Name = "CZGConfigPropertiesForm";
            this.tabControl.ResumeLayout(false);
            this.tbPgVersions.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tbPgClientInfo.ResumeLayout(false);
            this.tbPgClientInfo.PerformLayout();
            this.tbPgProject.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.pnlCzgFile.ResumeLayout(false);
            this.pnlCzgFile.PerformLayout();
            this.pnlDzgFile.ResumeLayout(false);
            this.pnlDzgFile.PerformLayout();
            this.pnlLogicFile.ResumeLayout(false);
            this.pnlLogicFile.PerformLayout();
            this.pnlEightFile.ResumeLayout(false);
            this.pnlEightFile.PerformLayout();
            this.tbPgInterfaces.ResumeLayout(false);
            this.tbPgInterfaces.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwInterfaces)).EndInit();
            this.tbPgTimeSync.ResumeLayout(false);
            this.tbPgTimeSync.PerformLayout();
            this.pnlHardwareSync.ResumeLayout(false);
            this.pnlHardwareSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncCalibratingValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnHardwareSyncTimeDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownSoftSyncTimeCorrectionInSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnSoftwareSyncCorrection)).EndInit();
            this.tbPgASU.ResumeLayout(false);
            this.tbPgASU.PerformLayout();
            this.tbPgChecks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tbPgVersions;
        private System.Windows.Forms.TabPage tbPgClientInfo;
        private System.Windows.Forms.TabPage tbPgProject;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtBxProtectObject;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtBxDeliveryName;
        private System.Windows.Forms.RichTextBox richTxtBxProtectObjectList;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtBxUniqCabinetNumber;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtBxCabinetNumber;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbBxHalfSet;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtBxCabinetName;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.TabPage tbPgInterfaces;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dtGrdVwInterfaces;
        private System.Windows.Forms.TabPage tbPgTimeSync;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown numUpDnSoftwareSyncCorrection;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.NumericUpDown numUpDnHardwareSyncTimeDelay;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cmbBxHardwareSyncFixEdge;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cmbBxHardwareSyncReceptCircuit;
        private System.Windows.Forms.CheckBox chkBxHardwareSyncEnabled;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cmbBxSoftwareSyncInterface;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.NumericUpDown numUpDnHardwareSyncCalibratingValue;
        private System.Windows.Forms.TextBox txtBxLogicFileName;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtBxDZGFileName;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtBxCZGFileName;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txtBxEightFile;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Panel pnlHardwareSync;
        private System.Windows.Forms.TabPage tbPgASU;
        private System.Windows.Forms.CheckBox chkBxResetFromASUEnable;
        private System.Windows.Forms.TabPage tbPgChecks;
        private Melrevio.CZGForms.Controls.CZGChecksControl czgChecksControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox txtBxCZGVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox txtBxLZGVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox txtBxDZGVersion;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MaskedTextBox txtBxOscillVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox txtBxRegVersion;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.MaskedTextBox txtBxSwitchRegVersion;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.MaskedTextBox txtBxDSPVersion;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MaskedTextBox txtBxADVVersion;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel pnlCzgFile;
        private System.Windows.Forms.Panel pnlDzgFile;
        private System.Windows.Forms.Panel pnlLogicFile;
        private System.Windows.Forms.Panel pnlEightFile;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox txtBxTerminalNetworkAddress;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.NumericUpDown numUpDownSoftSyncTimeCorrectionInSeconds;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Name_;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
