namespace Melrevio.CZGForms
{
    partial class CzgConfigSettingsView2
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CzgConfigSettingsView2));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.versionTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtBxVerCore = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBxADVVersion = new System.Windows.Forms.MaskedTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtBxDSPVersion = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtBxRegVersion = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBxOscillVersion = new System.Windows.Forms.MaskedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBxLZGVersion = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBxCZGVersion = new System.Windows.Forms.MaskedTextBox();
            this.projectFilesTabPage = new System.Windows.Forms.TabPage();
            this.panelBackground = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.labelInfoError = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.txtBxLogicFileName = new System.Windows.Forms.TextBox();
            this.txtBxCZGFileName = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.labelFlex = new System.Windows.Forms.Label();
            this.textBoxFlexLogicName = new System.Windows.Forms.TextBox();
            this.textBoxIec61850Model = new System.Windows.Forms.TextBox();
            this.textBoxLogicSchemeFileName = new System.Windows.Forms.TextBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.labelLogicSchemeFileName = new System.Windows.Forms.Label();
            this.textBoxSlowLogicSchemeFileName = new System.Windows.Forms.TextBox();
            this.labelSlowLogicSchemeFileName = new System.Windows.Forms.Label();
            this.textBoxElectricityMeteringFileName = new System.Windows.Forms.TextBox();
            this.labelElectricityMeteringFileName = new System.Windows.Forms.Label();
            this.clientTabPage = new System.Windows.Forms.TabPage();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dtGrdVwProtectSubObjects = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnDefault = new System.Windows.Forms.Button();
            this.dtGrdManufacterInfo = new System.Windows.Forms.DataGridView();
            this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.dtGrdAdditionalInfo = new System.Windows.Forms.DataGridView();
            this.clmnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnAttribyteValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.protectObjectDatagridView = new System.Windows.Forms.DataGridView();
            this.protectObjectNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonDateFactoryTerm = new System.Windows.Forms.Button();
            this.textBoxDateFactoryTerm = new System.Windows.Forms.TextBox();
            this.labelDateFactoryTerm = new System.Windows.Forms.Label();
            this.labelDateRelease = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonDateRelease = new System.Windows.Forms.Button();
            this.textBoxDateRelease = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbProtVc = new System.Windows.Forms.Label();
            this.txtBxDeliveryName = new System.Windows.Forms.TextBox();
            this.labelNameDelivery = new System.Windows.Forms.Label();
            this.txtBxProtectObject = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtBxCabinetName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lblHwConf = new System.Windows.Forms.Label();
            this.textBoxHwRev = new System.Windows.Forms.TextBox();
            this.txtBxConfVers = new System.Windows.Forms.TextBox();
            this.lblCfgVer = new System.Windows.Forms.Label();
            this.txtBX_FSdescrEN = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtBX_FSdescrRU = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtBxFuncSchVers = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblTermFactoryNum = new System.Windows.Forms.Label();
            this.txtBxUniqCabinetNumber = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbBxHalfSet = new System.Windows.Forms.ComboBox();
            this.lblTermNum = new System.Windows.Forms.Label();
            this.txtBxCabinetNumber = new System.Windows.Forms.TextBox();
            this.labelTerminalName = new System.Windows.Forms.Label();
            this.textBoxTerminalName = new System.Windows.Forms.TextBox();
            this.cmbBxProtVc = new System.Windows.Forms.ComboBox();
            this.txtBoxTerEnSystem = new System.Windows.Forms.TextBox();
            this.labelTerEnSystem = new System.Windows.Forms.Label();
            this.txtBoxSubElEnIndustry = new System.Windows.Forms.TextBox();
            this.labelSubElEnIndustry = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.actionMoveUpUserData = new Crad.Windows.Forms.Actions.Action();
            this.actionMoveDownUserData = new Crad.Windows.Forms.Actions.Action();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAddDopInfo = new Crad.Windows.Forms.Actions.Action();
            this.actRemoveDopInfo = new Crad.Windows.Forms.Actions.Action();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.ErrorProviderProjectFiles = new System.Windows.Forms.ErrorProvider(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl1.SuspendLayout();
            this.versionTabPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.projectFilesTabPage.SuspendLayout();
            this.panelBackground.SuspendLayout();
            this.panel7.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.clientTabPage.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectSubObjects)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdManufacterInfo)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdAdditionalInfo)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.protectObjectDatagridView)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProviderProjectFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.versionTabPage);
            this.tabControl1.Controls.Add(this.projectFilesTabPage);
            this.tabControl1.Controls.Add(this.clientTabPage);
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.errorProvider1.SetError(this.tabControl1, resources.GetString("tabControl1.Error"));
            this.ErrorProviderProjectFiles.SetError(this.tabControl1, resources.GetString("tabControl1.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.tabControl1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabControl1.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.tabControl1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabControl1.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.tabControl1, ((int)(resources.GetObject("tabControl1.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.tabControl1, ((int)(resources.GetObject("tabControl1.IconPadding1"))));
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabControl1, resources.GetString("tabControl1.ToolTip"));
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            // 
            // versionTabPage
            // 
            resources.ApplyResources(this.versionTabPage, "versionTabPage");
            this.versionTabPage.Controls.Add(this.tableLayoutPanel2);
            this.errorProvider1.SetError(this.versionTabPage, resources.GetString("versionTabPage.Error"));
            this.ErrorProviderProjectFiles.SetError(this.versionTabPage, resources.GetString("versionTabPage.Error1"));
            this.errorProvider1.SetIconAlignment(this.versionTabPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("versionTabPage.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.versionTabPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("versionTabPage.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.versionTabPage, ((int)(resources.GetObject("versionTabPage.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.versionTabPage, ((int)(resources.GetObject("versionTabPage.IconPadding1"))));
            this.versionTabPage.Name = "versionTabPage";
            this.toolTip1.SetToolTip(this.versionTabPage, resources.GetString("versionTabPage.ToolTip"));
            this.versionTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.txtBxVerCore, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.txtBxADVVersion, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.txtBxDSPVersion, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.txtBxRegVersion, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.txtBxOscillVersion, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.txtBxLZGVersion, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtBxCZGVersion, 1, 0);
            this.errorProvider1.SetError(this.tableLayoutPanel2, resources.GetString("tableLayoutPanel2.Error"));
            this.ErrorProviderProjectFiles.SetError(this.tableLayoutPanel2, resources.GetString("tableLayoutPanel2.Error1"));
            this.errorProvider1.SetIconAlignment(this.tableLayoutPanel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel2.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.tableLayoutPanel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel2.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.tableLayoutPanel2, ((int)(resources.GetObject("tableLayoutPanel2.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.tableLayoutPanel2, ((int)(resources.GetObject("tableLayoutPanel2.IconPadding1"))));
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.toolTip1.SetToolTip(this.tableLayoutPanel2, resources.GetString("tableLayoutPanel2.ToolTip"));
            // 
            // txtBxVerCore
            // 
            resources.ApplyResources(this.txtBxVerCore, "txtBxVerCore");
            this.ErrorProviderProjectFiles.SetError(this.txtBxVerCore, resources.GetString("txtBxVerCore.Error"));
            this.errorProvider1.SetError(this.txtBxVerCore, resources.GetString("txtBxVerCore.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxVerCore, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxVerCore.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxVerCore, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxVerCore.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxVerCore, ((int)(resources.GetObject("txtBxVerCore.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxVerCore, ((int)(resources.GetObject("txtBxVerCore.IconPadding1"))));
            this.txtBxVerCore.Name = "txtBxVerCore";
            this.txtBxVerCore.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxVerCore, resources.GetString("txtBxVerCore.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.errorProvider1.SetError(this.label3, resources.GetString("label3.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label3, resources.GetString("label3.Error1"));
            this.errorProvider1.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding1"))));
            this.label3.Name = "label3";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // txtBxADVVersion
            // 
            resources.ApplyResources(this.txtBxADVVersion, "txtBxADVVersion");
            this.ErrorProviderProjectFiles.SetError(this.txtBxADVVersion, resources.GetString("txtBxADVVersion.Error"));
            this.errorProvider1.SetError(this.txtBxADVVersion, resources.GetString("txtBxADVVersion.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxADVVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxADVVersion.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxADVVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxADVVersion.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxADVVersion, ((int)(resources.GetObject("txtBxADVVersion.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxADVVersion, ((int)(resources.GetObject("txtBxADVVersion.IconPadding1"))));
            this.txtBxADVVersion.Name = "txtBxADVVersion";
            this.txtBxADVVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxADVVersion, resources.GetString("txtBxADVVersion.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.errorProvider1.SetError(this.label7, resources.GetString("label7.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label7, resources.GetString("label7.Error1"));
            this.errorProvider1.SetIconAlignment(this.label7, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label7.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label7, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label7.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label7, ((int)(resources.GetObject("label7.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label7, ((int)(resources.GetObject("label7.IconPadding1"))));
            this.label7.Name = "label7";
            this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // txtBxDSPVersion
            // 
            resources.ApplyResources(this.txtBxDSPVersion, "txtBxDSPVersion");
            this.ErrorProviderProjectFiles.SetError(this.txtBxDSPVersion, resources.GetString("txtBxDSPVersion.Error"));
            this.errorProvider1.SetError(this.txtBxDSPVersion, resources.GetString("txtBxDSPVersion.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxDSPVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxDSPVersion.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxDSPVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxDSPVersion.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxDSPVersion, ((int)(resources.GetObject("txtBxDSPVersion.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxDSPVersion, ((int)(resources.GetObject("txtBxDSPVersion.IconPadding1"))));
            this.txtBxDSPVersion.Name = "txtBxDSPVersion";
            this.txtBxDSPVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxDSPVersion, resources.GetString("txtBxDSPVersion.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.errorProvider1.SetError(this.label6, resources.GetString("label6.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label6, resources.GetString("label6.Error1"));
            this.errorProvider1.SetIconAlignment(this.label6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label6.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label6.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label6, ((int)(resources.GetObject("label6.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label6, ((int)(resources.GetObject("label6.IconPadding1"))));
            this.label6.Name = "label6";
            this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // txtBxRegVersion
            // 
            resources.ApplyResources(this.txtBxRegVersion, "txtBxRegVersion");
            this.ErrorProviderProjectFiles.SetError(this.txtBxRegVersion, resources.GetString("txtBxRegVersion.Error"));
            this.errorProvider1.SetError(this.txtBxRegVersion, resources.GetString("txtBxRegVersion.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxRegVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxRegVersion.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxRegVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxRegVersion.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxRegVersion, ((int)(resources.GetObject("txtBxRegVersion.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxRegVersion, ((int)(resources.GetObject("txtBxRegVersion.IconPadding1"))));
            this.txtBxRegVersion.Name = "txtBxRegVersion";
            this.txtBxRegVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxRegVersion, resources.GetString("txtBxRegVersion.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.errorProvider1.SetError(this.label5, resources.GetString("label5.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label5, resources.GetString("label5.Error1"));
            this.errorProvider1.SetIconAlignment(this.label5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label5.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label5.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label5, ((int)(resources.GetObject("label5.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label5, ((int)(resources.GetObject("label5.IconPadding1"))));
            this.label5.Name = "label5";
            this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // txtBxOscillVersion
            // 
            resources.ApplyResources(this.txtBxOscillVersion, "txtBxOscillVersion");
            this.ErrorProviderProjectFiles.SetError(this.txtBxOscillVersion, resources.GetString("txtBxOscillVersion.Error"));
            this.errorProvider1.SetError(this.txtBxOscillVersion, resources.GetString("txtBxOscillVersion.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxOscillVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxOscillVersion.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxOscillVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxOscillVersion.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxOscillVersion, ((int)(resources.GetObject("txtBxOscillVersion.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxOscillVersion, ((int)(resources.GetObject("txtBxOscillVersion.IconPadding1"))));
            this.txtBxOscillVersion.Name = "txtBxOscillVersion";
            this.txtBxOscillVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxOscillVersion, resources.GetString("txtBxOscillVersion.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.errorProvider1.SetError(this.label4, resources.GetString("label4.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label4, resources.GetString("label4.Error1"));
            this.errorProvider1.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label4, ((int)(resources.GetObject("label4.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label4, ((int)(resources.GetObject("label4.IconPadding1"))));
            this.label4.Name = "label4";
            this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // txtBxLZGVersion
            // 
            resources.ApplyResources(this.txtBxLZGVersion, "txtBxLZGVersion");
            this.ErrorProviderProjectFiles.SetError(this.txtBxLZGVersion, resources.GetString("txtBxLZGVersion.Error"));
            this.errorProvider1.SetError(this.txtBxLZGVersion, resources.GetString("txtBxLZGVersion.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxLZGVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxLZGVersion.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxLZGVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxLZGVersion.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxLZGVersion, ((int)(resources.GetObject("txtBxLZGVersion.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxLZGVersion, ((int)(resources.GetObject("txtBxLZGVersion.IconPadding1"))));
            this.txtBxLZGVersion.Name = "txtBxLZGVersion";
            this.txtBxLZGVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxLZGVersion, resources.GetString("txtBxLZGVersion.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.errorProvider1.SetError(this.label2, resources.GetString("label2.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label2, resources.GetString("label2.Error1"));
            this.errorProvider1.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding1"))));
            this.label2.Name = "label2";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.errorProvider1.SetError(this.label1, resources.GetString("label1.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label1, resources.GetString("label1.Error1"));
            this.errorProvider1.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding1"))));
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // txtBxCZGVersion
            // 
            resources.ApplyResources(this.txtBxCZGVersion, "txtBxCZGVersion");
            this.ErrorProviderProjectFiles.SetError(this.txtBxCZGVersion, resources.GetString("txtBxCZGVersion.Error"));
            this.errorProvider1.SetError(this.txtBxCZGVersion, resources.GetString("txtBxCZGVersion.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxCZGVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCZGVersion.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxCZGVersion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCZGVersion.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxCZGVersion, ((int)(resources.GetObject("txtBxCZGVersion.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxCZGVersion, ((int)(resources.GetObject("txtBxCZGVersion.IconPadding1"))));
            this.txtBxCZGVersion.Name = "txtBxCZGVersion";
            this.txtBxCZGVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxCZGVersion, resources.GetString("txtBxCZGVersion.ToolTip"));
            // 
            // projectFilesTabPage
            // 
            resources.ApplyResources(this.projectFilesTabPage, "projectFilesTabPage");
            this.projectFilesTabPage.Controls.Add(this.panelBackground);
            this.errorProvider1.SetError(this.projectFilesTabPage, resources.GetString("projectFilesTabPage.Error"));
            this.ErrorProviderProjectFiles.SetError(this.projectFilesTabPage, resources.GetString("projectFilesTabPage.Error1"));
            this.errorProvider1.SetIconAlignment(this.projectFilesTabPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("projectFilesTabPage.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.projectFilesTabPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("projectFilesTabPage.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.projectFilesTabPage, ((int)(resources.GetObject("projectFilesTabPage.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.projectFilesTabPage, ((int)(resources.GetObject("projectFilesTabPage.IconPadding1"))));
            this.projectFilesTabPage.Name = "projectFilesTabPage";
            this.toolTip1.SetToolTip(this.projectFilesTabPage, resources.GetString("projectFilesTabPage.ToolTip"));
            this.projectFilesTabPage.UseVisualStyleBackColor = true;
            // 
            // panelBackground
            // 
            resources.ApplyResources(this.panelBackground, "panelBackground");
            this.panelBackground.Controls.Add(this.panel7);
            this.panelBackground.Controls.Add(this.tableLayoutPanel3);
            this.errorProvider1.SetError(this.panelBackground, resources.GetString("panelBackground.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panelBackground, resources.GetString("panelBackground.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panelBackground, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panelBackground.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.panelBackground, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panelBackground.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panelBackground, ((int)(resources.GetObject("panelBackground.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panelBackground, ((int)(resources.GetObject("panelBackground.IconPadding1"))));
            this.panelBackground.Name = "panelBackground";
            this.toolTip1.SetToolTip(this.panelBackground, resources.GetString("panelBackground.ToolTip"));
            this.panelBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Background_MouseDown);
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Controls.Add(this.labelInfoError);
            this.errorProvider1.SetError(this.panel7, resources.GetString("panel7.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panel7, resources.GetString("panel7.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panel7, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel7.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.panel7, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel7.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panel7, ((int)(resources.GetObject("panel7.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panel7, ((int)(resources.GetObject("panel7.IconPadding1"))));
            this.panel7.Name = "panel7";
            this.toolTip1.SetToolTip(this.panel7, resources.GetString("panel7.ToolTip"));
            this.panel7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Background_MouseDown);
            // 
            // labelInfoError
            // 
            resources.ApplyResources(this.labelInfoError, "labelInfoError");
            this.errorProvider1.SetError(this.labelInfoError, resources.GetString("labelInfoError.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelInfoError, resources.GetString("labelInfoError.Error1"));
            this.labelInfoError.ForeColor = System.Drawing.Color.Red;
            this.errorProvider1.SetIconAlignment(this.labelInfoError, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelInfoError.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelInfoError, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelInfoError.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelInfoError, ((int)(resources.GetObject("labelInfoError.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelInfoError, ((int)(resources.GetObject("labelInfoError.IconPadding1"))));
            this.labelInfoError.Name = "labelInfoError";
            this.toolTip1.SetToolTip(this.labelInfoError, resources.GetString("labelInfoError.ToolTip"));
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.txtBxLogicFileName, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.txtBxCZGFileName, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label29, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label27, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelFlex, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.textBoxFlexLogicName, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.textBoxIec61850Model, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.textBoxLogicSchemeFileName, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.labelModel, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.labelLogicSchemeFileName, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.textBoxSlowLogicSchemeFileName, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.labelSlowLogicSchemeFileName, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.textBoxElectricityMeteringFileName, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.labelElectricityMeteringFileName, 0, 6);
            this.errorProvider1.SetError(this.tableLayoutPanel3, resources.GetString("tableLayoutPanel3.Error"));
            this.ErrorProviderProjectFiles.SetError(this.tableLayoutPanel3, resources.GetString("tableLayoutPanel3.Error1"));
            this.errorProvider1.SetIconAlignment(this.tableLayoutPanel3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel3.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.tableLayoutPanel3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel3.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.tableLayoutPanel3, ((int)(resources.GetObject("tableLayoutPanel3.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.tableLayoutPanel3, ((int)(resources.GetObject("tableLayoutPanel3.IconPadding1"))));
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.toolTip1.SetToolTip(this.tableLayoutPanel3, resources.GetString("tableLayoutPanel3.ToolTip"));
            this.tableLayoutPanel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Background_MouseDown);
            // 
            // txtBxLogicFileName
            // 
            resources.ApplyResources(this.txtBxLogicFileName, "txtBxLogicFileName");
            this.ErrorProviderProjectFiles.SetError(this.txtBxLogicFileName, resources.GetString("txtBxLogicFileName.Error"));
            this.errorProvider1.SetError(this.txtBxLogicFileName, resources.GetString("txtBxLogicFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.txtBxLogicFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxLogicFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxLogicFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxLogicFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.txtBxLogicFileName, ((int)(resources.GetObject("txtBxLogicFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxLogicFileName, ((int)(resources.GetObject("txtBxLogicFileName.IconPadding1"))));
            this.txtBxLogicFileName.Name = "txtBxLogicFileName";
            this.toolTip1.SetToolTip(this.txtBxLogicFileName, resources.GetString("txtBxLogicFileName.ToolTip"));
            this.txtBxLogicFileName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtBxLogicFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxKeyDown);
            this.txtBxLogicFileName.Validated += new System.EventHandler(this.TextBoxValidated);
            // 
            // txtBxCZGFileName
            // 
            resources.ApplyResources(this.txtBxCZGFileName, "txtBxCZGFileName");
            this.ErrorProviderProjectFiles.SetError(this.txtBxCZGFileName, resources.GetString("txtBxCZGFileName.Error"));
            this.errorProvider1.SetError(this.txtBxCZGFileName, resources.GetString("txtBxCZGFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.txtBxCZGFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCZGFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxCZGFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCZGFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.txtBxCZGFileName, ((int)(resources.GetObject("txtBxCZGFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxCZGFileName, ((int)(resources.GetObject("txtBxCZGFileName.IconPadding1"))));
            this.txtBxCZGFileName.Name = "txtBxCZGFileName";
            this.txtBxCZGFileName.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtBxCZGFileName, resources.GetString("txtBxCZGFileName.ToolTip"));
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.errorProvider1.SetError(this.label29, resources.GetString("label29.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label29, resources.GetString("label29.Error1"));
            this.errorProvider1.SetIconAlignment(this.label29, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label29.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label29, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label29.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label29, ((int)(resources.GetObject("label29.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label29, ((int)(resources.GetObject("label29.IconPadding1"))));
            this.label29.Name = "label29";
            this.toolTip1.SetToolTip(this.label29, resources.GetString("label29.ToolTip"));
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.errorProvider1.SetError(this.label27, resources.GetString("label27.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label27, resources.GetString("label27.Error1"));
            this.errorProvider1.SetIconAlignment(this.label27, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label27.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label27, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label27.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label27, ((int)(resources.GetObject("label27.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label27, ((int)(resources.GetObject("label27.IconPadding1"))));
            this.label27.Name = "label27";
            this.toolTip1.SetToolTip(this.label27, resources.GetString("label27.ToolTip"));
            // 
            // labelFlex
            // 
            resources.ApplyResources(this.labelFlex, "labelFlex");
            this.errorProvider1.SetError(this.labelFlex, resources.GetString("labelFlex.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelFlex, resources.GetString("labelFlex.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelFlex, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelFlex.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelFlex, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelFlex.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelFlex, ((int)(resources.GetObject("labelFlex.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelFlex, ((int)(resources.GetObject("labelFlex.IconPadding1"))));
            this.labelFlex.Name = "labelFlex";
            this.toolTip1.SetToolTip(this.labelFlex, resources.GetString("labelFlex.ToolTip"));
            // 
            // textBoxFlexLogicName
            // 
            resources.ApplyResources(this.textBoxFlexLogicName, "textBoxFlexLogicName");
            this.ErrorProviderProjectFiles.SetError(this.textBoxFlexLogicName, resources.GetString("textBoxFlexLogicName.Error"));
            this.errorProvider1.SetError(this.textBoxFlexLogicName, resources.GetString("textBoxFlexLogicName.Error1"));
            this.errorProvider1.SetIconAlignment(this.textBoxFlexLogicName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxFlexLogicName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxFlexLogicName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxFlexLogicName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.textBoxFlexLogicName, ((int)(resources.GetObject("textBoxFlexLogicName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxFlexLogicName, ((int)(resources.GetObject("textBoxFlexLogicName.IconPadding1"))));
            this.textBoxFlexLogicName.Name = "textBoxFlexLogicName";
            this.toolTip1.SetToolTip(this.textBoxFlexLogicName, resources.GetString("textBoxFlexLogicName.ToolTip"));
            this.textBoxFlexLogicName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxFlexLogicName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxKeyDown);
            this.textBoxFlexLogicName.Validated += new System.EventHandler(this.TextBoxValidated);
            // 
            // textBoxIec61850Model
            // 
            resources.ApplyResources(this.textBoxIec61850Model, "textBoxIec61850Model");
            this.ErrorProviderProjectFiles.SetError(this.textBoxIec61850Model, resources.GetString("textBoxIec61850Model.Error"));
            this.errorProvider1.SetError(this.textBoxIec61850Model, resources.GetString("textBoxIec61850Model.Error1"));
            this.errorProvider1.SetIconAlignment(this.textBoxIec61850Model, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxIec61850Model.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxIec61850Model, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxIec61850Model.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.textBoxIec61850Model, ((int)(resources.GetObject("textBoxIec61850Model.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxIec61850Model, ((int)(resources.GetObject("textBoxIec61850Model.IconPadding1"))));
            this.textBoxIec61850Model.Name = "textBoxIec61850Model";
            this.toolTip1.SetToolTip(this.textBoxIec61850Model, resources.GetString("textBoxIec61850Model.ToolTip"));
            this.textBoxIec61850Model.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxIec61850Model.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxKeyDown);
            this.textBoxIec61850Model.Validated += new System.EventHandler(this.TextBoxValidated);
            // 
            // textBoxLogicSchemeFileName
            // 
            resources.ApplyResources(this.textBoxLogicSchemeFileName, "textBoxLogicSchemeFileName");
            this.ErrorProviderProjectFiles.SetError(this.textBoxLogicSchemeFileName, resources.GetString("textBoxLogicSchemeFileName.Error"));
            this.errorProvider1.SetError(this.textBoxLogicSchemeFileName, resources.GetString("textBoxLogicSchemeFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.textBoxLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxLogicSchemeFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxLogicSchemeFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.textBoxLogicSchemeFileName, ((int)(resources.GetObject("textBoxLogicSchemeFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxLogicSchemeFileName, ((int)(resources.GetObject("textBoxLogicSchemeFileName.IconPadding1"))));
            this.textBoxLogicSchemeFileName.Name = "textBoxLogicSchemeFileName";
            this.toolTip1.SetToolTip(this.textBoxLogicSchemeFileName, resources.GetString("textBoxLogicSchemeFileName.ToolTip"));
            this.textBoxLogicSchemeFileName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxLogicSchemeFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxKeyDown);
            this.textBoxLogicSchemeFileName.Validated += new System.EventHandler(this.TextBoxValidated);
            // 
            // labelModel
            // 
            resources.ApplyResources(this.labelModel, "labelModel");
            this.errorProvider1.SetError(this.labelModel, resources.GetString("labelModel.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelModel, resources.GetString("labelModel.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelModel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelModel.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelModel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelModel.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelModel, ((int)(resources.GetObject("labelModel.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelModel, ((int)(resources.GetObject("labelModel.IconPadding1"))));
            this.labelModel.Name = "labelModel";
            this.toolTip1.SetToolTip(this.labelModel, resources.GetString("labelModel.ToolTip"));
            // 
            // labelLogicSchemeFileName
            // 
            resources.ApplyResources(this.labelLogicSchemeFileName, "labelLogicSchemeFileName");
            this.errorProvider1.SetError(this.labelLogicSchemeFileName, resources.GetString("labelLogicSchemeFileName.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelLogicSchemeFileName, resources.GetString("labelLogicSchemeFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelLogicSchemeFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelLogicSchemeFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelLogicSchemeFileName, ((int)(resources.GetObject("labelLogicSchemeFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelLogicSchemeFileName, ((int)(resources.GetObject("labelLogicSchemeFileName.IconPadding1"))));
            this.labelLogicSchemeFileName.Name = "labelLogicSchemeFileName";
            this.toolTip1.SetToolTip(this.labelLogicSchemeFileName, resources.GetString("labelLogicSchemeFileName.ToolTip"));
            // 
            // textBoxSlowLogicSchemeFileName
            // 
            resources.ApplyResources(this.textBoxSlowLogicSchemeFileName, "textBoxSlowLogicSchemeFileName");
            this.ErrorProviderProjectFiles.SetError(this.textBoxSlowLogicSchemeFileName, resources.GetString("textBoxSlowLogicSchemeFileName.Error"));
            this.errorProvider1.SetError(this.textBoxSlowLogicSchemeFileName, resources.GetString("textBoxSlowLogicSchemeFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.textBoxSlowLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxSlowLogicSchemeFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxSlowLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxSlowLogicSchemeFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.textBoxSlowLogicSchemeFileName, ((int)(resources.GetObject("textBoxSlowLogicSchemeFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxSlowLogicSchemeFileName, ((int)(resources.GetObject("textBoxSlowLogicSchemeFileName.IconPadding1"))));
            this.textBoxSlowLogicSchemeFileName.Name = "textBoxSlowLogicSchemeFileName";
            this.textBoxSlowLogicSchemeFileName.ReadOnly = true;
            this.toolTip1.SetToolTip(this.textBoxSlowLogicSchemeFileName, resources.GetString("textBoxSlowLogicSchemeFileName.ToolTip"));
            // 
            // labelSlowLogicSchemeFileName
            // 
            resources.ApplyResources(this.labelSlowLogicSchemeFileName, "labelSlowLogicSchemeFileName");
            this.errorProvider1.SetError(this.labelSlowLogicSchemeFileName, resources.GetString("labelSlowLogicSchemeFileName.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelSlowLogicSchemeFileName, resources.GetString("labelSlowLogicSchemeFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelSlowLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelSlowLogicSchemeFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelSlowLogicSchemeFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelSlowLogicSchemeFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelSlowLogicSchemeFileName, ((int)(resources.GetObject("labelSlowLogicSchemeFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelSlowLogicSchemeFileName, ((int)(resources.GetObject("labelSlowLogicSchemeFileName.IconPadding1"))));
            this.labelSlowLogicSchemeFileName.Name = "labelSlowLogicSchemeFileName";
            this.toolTip1.SetToolTip(this.labelSlowLogicSchemeFileName, resources.GetString("labelSlowLogicSchemeFileName.ToolTip"));
            // 
            // textBoxElectricityMeteringFileName
            // 
            resources.ApplyResources(this.textBoxElectricityMeteringFileName, "textBoxElectricityMeteringFileName");
            this.ErrorProviderProjectFiles.SetError(this.textBoxElectricityMeteringFileName, resources.GetString("textBoxElectricityMeteringFileName.Error"));
            this.errorProvider1.SetError(this.textBoxElectricityMeteringFileName, resources.GetString("textBoxElectricityMeteringFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.textBoxElectricityMeteringFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxElectricityMeteringFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxElectricityMeteringFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxElectricityMeteringFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.textBoxElectricityMeteringFileName, ((int)(resources.GetObject("textBoxElectricityMeteringFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxElectricityMeteringFileName, ((int)(resources.GetObject("textBoxElectricityMeteringFileName.IconPadding1"))));
            this.textBoxElectricityMeteringFileName.Name = "textBoxElectricityMeteringFileName";
            this.toolTip1.SetToolTip(this.textBoxElectricityMeteringFileName, resources.GetString("textBoxElectricityMeteringFileName.ToolTip"));
            this.textBoxElectricityMeteringFileName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxElectricityMeteringFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxKeyDown);
            this.textBoxElectricityMeteringFileName.Validated += new System.EventHandler(this.TextBoxValidated);
            // 
            // labelElectricityMeteringFileName
            // 
            resources.ApplyResources(this.labelElectricityMeteringFileName, "labelElectricityMeteringFileName");
            this.errorProvider1.SetError(this.labelElectricityMeteringFileName, resources.GetString("labelElectricityMeteringFileName.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelElectricityMeteringFileName, resources.GetString("labelElectricityMeteringFileName.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelElectricityMeteringFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelElectricityMeteringFileName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelElectricityMeteringFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelElectricityMeteringFileName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelElectricityMeteringFileName, ((int)(resources.GetObject("labelElectricityMeteringFileName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelElectricityMeteringFileName, ((int)(resources.GetObject("labelElectricityMeteringFileName.IconPadding1"))));
            this.labelElectricityMeteringFileName.Name = "labelElectricityMeteringFileName";
            this.toolTip1.SetToolTip(this.labelElectricityMeteringFileName, resources.GetString("labelElectricityMeteringFileName.ToolTip"));
            // 
            // clientTabPage
            // 
            resources.ApplyResources(this.clientTabPage, "clientTabPage");
            this.clientTabPage.Controls.Add(this.splitter4);
            this.clientTabPage.Controls.Add(this.groupBox3);
            this.clientTabPage.Controls.Add(this.splitter3);
            this.clientTabPage.Controls.Add(this.groupBox6);
            this.clientTabPage.Controls.Add(this.panel5);
            this.clientTabPage.Controls.Add(this.splitter2);
            this.clientTabPage.Controls.Add(this.groupBox5);
            this.clientTabPage.Controls.Add(this.panel4);
            this.clientTabPage.Controls.Add(this.splitter1);
            this.clientTabPage.Controls.Add(this.groupBox2);
            this.clientTabPage.Controls.Add(this.groupBox4);
            this.clientTabPage.Controls.Add(this.panel6);
            this.clientTabPage.Controls.Add(this.groupBox1);
            this.errorProvider1.SetError(this.clientTabPage, resources.GetString("clientTabPage.Error"));
            this.ErrorProviderProjectFiles.SetError(this.clientTabPage, resources.GetString("clientTabPage.Error1"));
            this.errorProvider1.SetIconAlignment(this.clientTabPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("clientTabPage.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.clientTabPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("clientTabPage.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.clientTabPage, ((int)(resources.GetObject("clientTabPage.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.clientTabPage, ((int)(resources.GetObject("clientTabPage.IconPadding1"))));
            this.clientTabPage.Name = "clientTabPage";
            this.toolTip1.SetToolTip(this.clientTabPage, resources.GetString("clientTabPage.ToolTip"));
            this.clientTabPage.UseVisualStyleBackColor = true;
            // 
            // splitter4
            // 
            resources.ApplyResources(this.splitter4, "splitter4");
            this.errorProvider1.SetError(this.splitter4, resources.GetString("splitter4.Error"));
            this.ErrorProviderProjectFiles.SetError(this.splitter4, resources.GetString("splitter4.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.splitter4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter4.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.splitter4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter4.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.splitter4, ((int)(resources.GetObject("splitter4.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.splitter4, ((int)(resources.GetObject("splitter4.IconPadding1"))));
            this.splitter4.Name = "splitter4";
            this.splitter4.TabStop = false;
            this.toolTip1.SetToolTip(this.splitter4, resources.GetString("splitter4.ToolTip"));
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.dtGrdVwProtectSubObjects);
            this.ErrorProviderProjectFiles.SetError(this.groupBox3, resources.GetString("groupBox3.Error"));
            this.errorProvider1.SetError(this.groupBox3, resources.GetString("groupBox3.Error1"));
            this.errorProvider1.SetIconAlignment(this.groupBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox3.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.groupBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox3.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.groupBox3, ((int)(resources.GetObject("groupBox3.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.groupBox3, ((int)(resources.GetObject("groupBox3.IconPadding1"))));
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox3, resources.GetString("groupBox3.ToolTip"));
            // 
            // dtGrdVwProtectSubObjects
            // 
            resources.ApplyResources(this.dtGrdVwProtectSubObjects, "dtGrdVwProtectSubObjects");
            this.dtGrdVwProtectSubObjects.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwProtectSubObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectSubObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.ErrorProviderProjectFiles.SetError(this.dtGrdVwProtectSubObjects, resources.GetString("dtGrdVwProtectSubObjects.Error"));
            this.errorProvider1.SetError(this.dtGrdVwProtectSubObjects, resources.GetString("dtGrdVwProtectSubObjects.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.dtGrdVwProtectSubObjects, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dtGrdVwProtectSubObjects.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.dtGrdVwProtectSubObjects, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dtGrdVwProtectSubObjects.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.dtGrdVwProtectSubObjects, ((int)(resources.GetObject("dtGrdVwProtectSubObjects.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.dtGrdVwProtectSubObjects, ((int)(resources.GetObject("dtGrdVwProtectSubObjects.IconPadding1"))));
            this.dtGrdVwProtectSubObjects.Name = "dtGrdVwProtectSubObjects";
            this.toolTip1.SetToolTip(this.dtGrdVwProtectSubObjects, resources.GetString("dtGrdVwProtectSubObjects.ToolTip"));
            this.dtGrdVwProtectSubObjects.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectSubObjects_CellEndEdit);
            this.dtGrdVwProtectSubObjects.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dtGrdVwProtectSubObjects_UserAddedRow);
            this.dtGrdVwProtectSubObjects.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dtGrdVwProtectSubObjects_UserDeletedRow);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // splitter3
            // 
            resources.ApplyResources(this.splitter3, "splitter3");
            this.errorProvider1.SetError(this.splitter3, resources.GetString("splitter3.Error"));
            this.ErrorProviderProjectFiles.SetError(this.splitter3, resources.GetString("splitter3.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.splitter3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter3.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.splitter3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter3.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.splitter3, ((int)(resources.GetObject("splitter3.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.splitter3, ((int)(resources.GetObject("splitter3.IconPadding1"))));
            this.splitter3.Name = "splitter3";
            this.splitter3.TabStop = false;
            this.toolTip1.SetToolTip(this.splitter3, resources.GetString("splitter3.ToolTip"));
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.panel3);
            this.groupBox6.Controls.Add(this.dtGrdManufacterInfo);
            this.ErrorProviderProjectFiles.SetError(this.groupBox6, resources.GetString("groupBox6.Error"));
            this.errorProvider1.SetError(this.groupBox6, resources.GetString("groupBox6.Error1"));
            this.errorProvider1.SetIconAlignment(this.groupBox6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox6.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.groupBox6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox6.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.groupBox6, ((int)(resources.GetObject("groupBox6.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.groupBox6, ((int)(resources.GetObject("groupBox6.IconPadding1"))));
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox6, resources.GetString("groupBox6.ToolTip"));
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.btnDefault);
            this.errorProvider1.SetError(this.panel3, resources.GetString("panel3.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panel3, resources.GetString("panel3.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panel3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel3.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.panel3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel3.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panel3, ((int)(resources.GetObject("panel3.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panel3, ((int)(resources.GetObject("panel3.IconPadding1"))));
            this.panel3.Name = "panel3";
            this.toolTip1.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.ErrorProviderProjectFiles.SetError(this.btnDefault, resources.GetString("btnDefault.Error"));
            this.errorProvider1.SetError(this.btnDefault, resources.GetString("btnDefault.Error1"));
            this.errorProvider1.SetIconAlignment(this.btnDefault, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnDefault.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.btnDefault, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnDefault.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.btnDefault, ((int)(resources.GetObject("btnDefault.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.btnDefault, ((int)(resources.GetObject("btnDefault.IconPadding1"))));
            this.btnDefault.Name = "btnDefault";
            this.toolTip1.SetToolTip(this.btnDefault, resources.GetString("btnDefault.ToolTip"));
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.button1_Click);
            // 
            // dtGrdManufacterInfo
            // 
            resources.ApplyResources(this.dtGrdManufacterInfo, "dtGrdManufacterInfo");
            this.dtGrdManufacterInfo.AllowUserToAddRows = false;
            this.dtGrdManufacterInfo.AllowUserToDeleteRows = false;
            this.dtGrdManufacterInfo.AllowUserToResizeColumns = false;
            this.dtGrdManufacterInfo.AllowUserToResizeRows = false;
            this.dtGrdManufacterInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dtGrdManufacterInfo.ColumnHeadersVisible = false;
            this.dtGrdManufacterInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnValue});
            this.ErrorProviderProjectFiles.SetError(this.dtGrdManufacterInfo, resources.GetString("dtGrdManufacterInfo.Error"));
            this.errorProvider1.SetError(this.dtGrdManufacterInfo, resources.GetString("dtGrdManufacterInfo.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.dtGrdManufacterInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dtGrdManufacterInfo.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.dtGrdManufacterInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dtGrdManufacterInfo.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.dtGrdManufacterInfo, ((int)(resources.GetObject("dtGrdManufacterInfo.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.dtGrdManufacterInfo, ((int)(resources.GetObject("dtGrdManufacterInfo.IconPadding1"))));
            this.dtGrdManufacterInfo.Name = "dtGrdManufacterInfo";
            this.dtGrdManufacterInfo.RowHeadersVisible = false;
            this.toolTip1.SetToolTip(this.dtGrdManufacterInfo, resources.GetString("dtGrdManufacterInfo.ToolTip"));
            this.dtGrdManufacterInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdManufacterInfo_CellEndEdit);
            this.dtGrdManufacterInfo.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdManufacterInfo_CellParsing);
            // 
            // ColumnValue
            // 
            resources.ApplyResources(this.ColumnValue, "ColumnValue");
            this.ColumnValue.Name = "ColumnValue";
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.errorProvider1.SetError(this.panel5, resources.GetString("panel5.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panel5, resources.GetString("panel5.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panel5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel5.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.panel5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel5.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panel5, ((int)(resources.GetObject("panel5.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panel5, ((int)(resources.GetObject("panel5.IconPadding1"))));
            this.panel5.Name = "panel5";
            this.toolTip1.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.errorProvider1.SetError(this.splitter2, resources.GetString("splitter2.Error"));
            this.ErrorProviderProjectFiles.SetError(this.splitter2, resources.GetString("splitter2.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.splitter2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter2.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.splitter2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter2.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.splitter2, ((int)(resources.GetObject("splitter2.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.splitter2, ((int)(resources.GetObject("splitter2.IconPadding1"))));
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            this.toolTip1.SetToolTip(this.splitter2, resources.GetString("splitter2.ToolTip"));
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.dtGrdAdditionalInfo);
            this.groupBox5.Controls.Add(this.toolStrip1);
            this.ErrorProviderProjectFiles.SetError(this.groupBox5, resources.GetString("groupBox5.Error"));
            this.errorProvider1.SetError(this.groupBox5, resources.GetString("groupBox5.Error1"));
            this.errorProvider1.SetIconAlignment(this.groupBox5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox5.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.groupBox5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox5.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.groupBox5, ((int)(resources.GetObject("groupBox5.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.groupBox5, ((int)(resources.GetObject("groupBox5.IconPadding1"))));
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox5, resources.GetString("groupBox5.ToolTip"));
            // 
            // dtGrdAdditionalInfo
            // 
            resources.ApplyResources(this.dtGrdAdditionalInfo, "dtGrdAdditionalInfo");
            this.dtGrdAdditionalInfo.AllowUserToAddRows = false;
            this.dtGrdAdditionalInfo.AllowUserToDeleteRows = false;
            this.dtGrdAdditionalInfo.AllowUserToResizeRows = false;
            this.dtGrdAdditionalInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdAdditionalInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNumber,
            this.clmnParameter,
            this.clmnValue,
            this.clmnAttribyteValue});
            this.ErrorProviderProjectFiles.SetError(this.dtGrdAdditionalInfo, resources.GetString("dtGrdAdditionalInfo.Error"));
            this.errorProvider1.SetError(this.dtGrdAdditionalInfo, resources.GetString("dtGrdAdditionalInfo.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.dtGrdAdditionalInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dtGrdAdditionalInfo.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.dtGrdAdditionalInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dtGrdAdditionalInfo.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.dtGrdAdditionalInfo, ((int)(resources.GetObject("dtGrdAdditionalInfo.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.dtGrdAdditionalInfo, ((int)(resources.GetObject("dtGrdAdditionalInfo.IconPadding1"))));
            this.dtGrdAdditionalInfo.Name = "dtGrdAdditionalInfo";
            this.toolTip1.SetToolTip(this.dtGrdAdditionalInfo, resources.GetString("dtGrdAdditionalInfo.ToolTip"));
            this.dtGrdAdditionalInfo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdAdditionalInfo_CellClick);
            this.dtGrdAdditionalInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdAdditionalInfo_CellEndEdit);
            this.dtGrdAdditionalInfo.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdAdditionalInfo_CellParsing);
            // 
            // clmnNumber
            // 
            resources.ApplyResources(this.clmnNumber, "clmnNumber");
            this.clmnNumber.Name = "clmnNumber";
            // 
            // clmnParameter
            // 
            resources.ApplyResources(this.clmnParameter, "clmnParameter");
            this.clmnParameter.Name = "clmnParameter";
            // 
            // clmnValue
            // 
            resources.ApplyResources(this.clmnValue, "clmnValue");
            this.clmnValue.Name = "clmnValue";
            // 
            // clmnAttribyteValue
            // 
            resources.ApplyResources(this.clmnAttribyteValue, "clmnAttribyteValue");
            this.clmnAttribyteValue.Items.AddRange(new object[] {
            "None",
            "ConfigRev",
            "HwRev"});
            this.clmnAttribyteValue.Name = "clmnAttribyteValue";
            this.clmnAttribyteValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnAttribyteValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.errorProvider1.SetError(this.toolStrip1, resources.GetString("toolStrip1.Error"));
            this.ErrorProviderProjectFiles.SetError(this.toolStrip1, resources.GetString("toolStrip1.Error1"));
            this.errorProvider1.SetIconAlignment(this.toolStrip1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("toolStrip1.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.toolStrip1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("toolStrip1.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.toolStrip1, ((int)(resources.GetObject("toolStrip1.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.toolStrip1, ((int)(resources.GetObject("toolStrip1.IconPadding1"))));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton4});
            this.toolStrip1.Name = "toolStrip1";
            this.toolTip1.SetToolTip(this.toolStrip1, resources.GetString("toolStrip1.ToolTip"));
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.actionList.SetAction(this.toolStripButton1, this.actAddDopInfo);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.actionList.SetAction(this.toolStripButton2, this.actRemoveDopInfo);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButton3
            // 
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.actionList.SetAction(this.toolStripButton3, this.actionMoveUpUserData);
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.actionList.SetAction(this.toolStripButton4, this.actionMoveDownUserData);
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.errorProvider1.SetError(this.panel4, resources.GetString("panel4.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panel4, resources.GetString("panel4.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panel4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel4.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.panel4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel4.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panel4, ((int)(resources.GetObject("panel4.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panel4, ((int)(resources.GetObject("panel4.IconPadding1"))));
            this.panel4.Name = "panel4";
            this.toolTip1.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.errorProvider1.SetError(this.splitter1, resources.GetString("splitter1.Error"));
            this.ErrorProviderProjectFiles.SetError(this.splitter1, resources.GetString("splitter1.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.splitter1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter1.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.splitter1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitter1.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.splitter1, ((int)(resources.GetObject("splitter1.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.splitter1, ((int)(resources.GetObject("splitter1.IconPadding1"))));
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            this.toolTip1.SetToolTip(this.splitter1, resources.GetString("splitter1.ToolTip"));
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.protectObjectDatagridView);
            this.ErrorProviderProjectFiles.SetError(this.groupBox2, resources.GetString("groupBox2.Error"));
            this.errorProvider1.SetError(this.groupBox2, resources.GetString("groupBox2.Error1"));
            this.errorProvider1.SetIconAlignment(this.groupBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox2.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.groupBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox2.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.groupBox2, ((int)(resources.GetObject("groupBox2.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.groupBox2, ((int)(resources.GetObject("groupBox2.IconPadding1"))));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox2, resources.GetString("groupBox2.ToolTip"));
            // 
            // protectObjectDatagridView
            // 
            resources.ApplyResources(this.protectObjectDatagridView, "protectObjectDatagridView");
            this.protectObjectDatagridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.protectObjectDatagridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.protectObjectNameColumn});
            this.ErrorProviderProjectFiles.SetError(this.protectObjectDatagridView, resources.GetString("protectObjectDatagridView.Error"));
            this.errorProvider1.SetError(this.protectObjectDatagridView, resources.GetString("protectObjectDatagridView.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.protectObjectDatagridView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("protectObjectDatagridView.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.protectObjectDatagridView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("protectObjectDatagridView.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.protectObjectDatagridView, ((int)(resources.GetObject("protectObjectDatagridView.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.protectObjectDatagridView, ((int)(resources.GetObject("protectObjectDatagridView.IconPadding1"))));
            this.protectObjectDatagridView.Name = "protectObjectDatagridView";
            this.toolTip1.SetToolTip(this.protectObjectDatagridView, resources.GetString("protectObjectDatagridView.ToolTip"));
            this.protectObjectDatagridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.protectObjectDatagridView_CellEndEdit);
            this.protectObjectDatagridView.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.protectObjectDatagridView_UserAddedRow);
            this.protectObjectDatagridView.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.protectObjectDatagridView_UserDeletedRow);
            // 
            // protectObjectNameColumn
            // 
            this.protectObjectNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.protectObjectNameColumn, "protectObjectNameColumn");
            this.protectObjectNameColumn.Name = "protectObjectNameColumn";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.tableLayoutPanel4);
            this.ErrorProviderProjectFiles.SetError(this.groupBox4, resources.GetString("groupBox4.Error"));
            this.errorProvider1.SetError(this.groupBox4, resources.GetString("groupBox4.Error1"));
            this.errorProvider1.SetIconAlignment(this.groupBox4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox4.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.groupBox4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox4.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.groupBox4, ((int)(resources.GetObject("groupBox4.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.groupBox4, ((int)(resources.GetObject("groupBox4.IconPadding1"))));
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox4, resources.GetString("groupBox4.ToolTip"));
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.panel1, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.labelDateFactoryTerm, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.labelDateRelease, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.panel2, 1, 5);
            this.errorProvider1.SetError(this.tableLayoutPanel4, resources.GetString("tableLayoutPanel4.Error"));
            this.ErrorProviderProjectFiles.SetError(this.tableLayoutPanel4, resources.GetString("tableLayoutPanel4.Error1"));
            this.errorProvider1.SetIconAlignment(this.tableLayoutPanel4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel4.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.tableLayoutPanel4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel4.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.tableLayoutPanel4, ((int)(resources.GetObject("tableLayoutPanel4.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.tableLayoutPanel4, ((int)(resources.GetObject("tableLayoutPanel4.IconPadding1"))));
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.toolTip1.SetToolTip(this.tableLayoutPanel4, resources.GetString("tableLayoutPanel4.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.buttonDateFactoryTerm);
            this.panel1.Controls.Add(this.textBoxDateFactoryTerm);
            this.errorProvider1.SetError(this.panel1, resources.GetString("panel1.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panel1, resources.GetString("panel1.Error1"));
            this.errorProvider1.SetIconAlignment(this.panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel1.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel1.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panel1, ((int)(resources.GetObject("panel1.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panel1, ((int)(resources.GetObject("panel1.IconPadding1"))));
            this.panel1.Name = "panel1";
            this.toolTip1.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // buttonDateFactoryTerm
            // 
            resources.ApplyResources(this.buttonDateFactoryTerm, "buttonDateFactoryTerm");
            this.buttonDateFactoryTerm.BackColor = System.Drawing.Color.Transparent;
            this.ErrorProviderProjectFiles.SetError(this.buttonDateFactoryTerm, resources.GetString("buttonDateFactoryTerm.Error"));
            this.errorProvider1.SetError(this.buttonDateFactoryTerm, resources.GetString("buttonDateFactoryTerm.Error1"));
            this.errorProvider1.SetIconAlignment(this.buttonDateFactoryTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonDateFactoryTerm.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.buttonDateFactoryTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonDateFactoryTerm.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.buttonDateFactoryTerm, ((int)(resources.GetObject("buttonDateFactoryTerm.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.buttonDateFactoryTerm, ((int)(resources.GetObject("buttonDateFactoryTerm.IconPadding1"))));
            this.buttonDateFactoryTerm.Name = "buttonDateFactoryTerm";
            this.toolTip1.SetToolTip(this.buttonDateFactoryTerm, resources.GetString("buttonDateFactoryTerm.ToolTip"));
            this.buttonDateFactoryTerm.UseVisualStyleBackColor = false;
            this.buttonDateFactoryTerm.Click += new System.EventHandler(this.buttonDateFactoryTerm_Click);
            // 
            // textBoxDateFactoryTerm
            // 
            resources.ApplyResources(this.textBoxDateFactoryTerm, "textBoxDateFactoryTerm");
            this.textBoxDateFactoryTerm.BackColor = System.Drawing.SystemColors.Control;
            this.errorProvider1.SetError(this.textBoxDateFactoryTerm, resources.GetString("textBoxDateFactoryTerm.Error"));
            this.ErrorProviderProjectFiles.SetError(this.textBoxDateFactoryTerm, resources.GetString("textBoxDateFactoryTerm.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxDateFactoryTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxDateFactoryTerm.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.textBoxDateFactoryTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxDateFactoryTerm.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxDateFactoryTerm, ((int)(resources.GetObject("textBoxDateFactoryTerm.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBoxDateFactoryTerm, ((int)(resources.GetObject("textBoxDateFactoryTerm.IconPadding1"))));
            this.textBoxDateFactoryTerm.Name = "textBoxDateFactoryTerm";
            this.textBoxDateFactoryTerm.ReadOnly = true;
            this.toolTip1.SetToolTip(this.textBoxDateFactoryTerm, resources.GetString("textBoxDateFactoryTerm.ToolTip"));
            // 
            // labelDateFactoryTerm
            // 
            resources.ApplyResources(this.labelDateFactoryTerm, "labelDateFactoryTerm");
            this.errorProvider1.SetError(this.labelDateFactoryTerm, resources.GetString("labelDateFactoryTerm.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelDateFactoryTerm, resources.GetString("labelDateFactoryTerm.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelDateFactoryTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelDateFactoryTerm.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelDateFactoryTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelDateFactoryTerm.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelDateFactoryTerm, ((int)(resources.GetObject("labelDateFactoryTerm.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelDateFactoryTerm, ((int)(resources.GetObject("labelDateFactoryTerm.IconPadding1"))));
            this.labelDateFactoryTerm.Name = "labelDateFactoryTerm";
            this.toolTip1.SetToolTip(this.labelDateFactoryTerm, resources.GetString("labelDateFactoryTerm.ToolTip"));
            // 
            // labelDateRelease
            // 
            resources.ApplyResources(this.labelDateRelease, "labelDateRelease");
            this.errorProvider1.SetError(this.labelDateRelease, resources.GetString("labelDateRelease.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelDateRelease, resources.GetString("labelDateRelease.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelDateRelease, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelDateRelease.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelDateRelease, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelDateRelease.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelDateRelease, ((int)(resources.GetObject("labelDateRelease.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelDateRelease, ((int)(resources.GetObject("labelDateRelease.IconPadding1"))));
            this.labelDateRelease.Name = "labelDateRelease";
            this.toolTip1.SetToolTip(this.labelDateRelease, resources.GetString("labelDateRelease.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.buttonDateRelease);
            this.panel2.Controls.Add(this.textBoxDateRelease);
            this.errorProvider1.SetError(this.panel2, resources.GetString("panel2.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panel2, resources.GetString("panel2.Error1"));
            this.errorProvider1.SetIconAlignment(this.panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel2.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel2.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panel2, ((int)(resources.GetObject("panel2.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panel2, ((int)(resources.GetObject("panel2.IconPadding1"))));
            this.panel2.Name = "panel2";
            this.toolTip1.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // buttonDateRelease
            // 
            resources.ApplyResources(this.buttonDateRelease, "buttonDateRelease");
            this.ErrorProviderProjectFiles.SetError(this.buttonDateRelease, resources.GetString("buttonDateRelease.Error"));
            this.errorProvider1.SetError(this.buttonDateRelease, resources.GetString("buttonDateRelease.Error1"));
            this.errorProvider1.SetIconAlignment(this.buttonDateRelease, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonDateRelease.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.buttonDateRelease, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonDateRelease.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.buttonDateRelease, ((int)(resources.GetObject("buttonDateRelease.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.buttonDateRelease, ((int)(resources.GetObject("buttonDateRelease.IconPadding1"))));
            this.buttonDateRelease.Name = "buttonDateRelease";
            this.toolTip1.SetToolTip(this.buttonDateRelease, resources.GetString("buttonDateRelease.ToolTip"));
            this.buttonDateRelease.UseVisualStyleBackColor = true;
            this.buttonDateRelease.Click += new System.EventHandler(this.buttonDateRelease_Click);
            // 
            // textBoxDateRelease
            // 
            resources.ApplyResources(this.textBoxDateRelease, "textBoxDateRelease");
            this.errorProvider1.SetError(this.textBoxDateRelease, resources.GetString("textBoxDateRelease.Error"));
            this.ErrorProviderProjectFiles.SetError(this.textBoxDateRelease, resources.GetString("textBoxDateRelease.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxDateRelease, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxDateRelease.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.textBoxDateRelease, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxDateRelease.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxDateRelease, ((int)(resources.GetObject("textBoxDateRelease.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBoxDateRelease, ((int)(resources.GetObject("textBoxDateRelease.IconPadding1"))));
            this.textBoxDateRelease.Name = "textBoxDateRelease";
            this.textBoxDateRelease.ReadOnly = true;
            this.toolTip1.SetToolTip(this.textBoxDateRelease, resources.GetString("textBoxDateRelease.ToolTip"));
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.errorProvider1.SetError(this.panel6, resources.GetString("panel6.Error"));
            this.ErrorProviderProjectFiles.SetError(this.panel6, resources.GetString("panel6.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.panel6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel6.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.panel6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel6.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.panel6, ((int)(resources.GetObject("panel6.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.panel6, ((int)(resources.GetObject("panel6.IconPadding1"))));
            this.panel6.Name = "panel6";
            this.toolTip1.SetToolTip(this.panel6, resources.GetString("panel6.ToolTip"));
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.ErrorProviderProjectFiles.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this.errorProvider1.SetError(this.groupBox1, resources.GetString("groupBox1.Error1"));
            this.errorProvider1.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding1"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.errorProvider1.SetError(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.Error"));
            this.ErrorProviderProjectFiles.SetError(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.Error1"));
            this.errorProvider1.SetIconAlignment(this.tableLayoutPanel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel1.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.tableLayoutPanel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel1.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.tableLayoutPanel1, ((int)(resources.GetObject("tableLayoutPanel1.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.tableLayoutPanel1, ((int)(resources.GetObject("tableLayoutPanel1.IconPadding1"))));
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.toolTip1.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "Client.bmp");
            this.imageList1.Images.SetKeyName(1, "Project.bmp");
            this.imageList1.Images.SetKeyName(2, "Version.bmp");
            this.imageList1.Images.SetKeyName(3, "Galka.bmp");
            // 
            // lbProtVc
            // 
            resources.ApplyResources(this.lbProtVc, "lbProtVc");
            this.errorProvider1.SetError(this.lbProtVc, resources.GetString("lbProtVc.Error"));
            this.ErrorProviderProjectFiles.SetError(this.lbProtVc, resources.GetString("lbProtVc.Error1"));
            this.errorProvider1.SetIconAlignment(this.lbProtVc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lbProtVc.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.lbProtVc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lbProtVc.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.lbProtVc, ((int)(resources.GetObject("lbProtVc.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.lbProtVc, ((int)(resources.GetObject("lbProtVc.IconPadding1"))));
            this.lbProtVc.Name = "lbProtVc";
            this.toolTip1.SetToolTip(this.lbProtVc, resources.GetString("lbProtVc.ToolTip"));
            // 
            // txtBxDeliveryName
            // 
            resources.ApplyResources(this.txtBxDeliveryName, "txtBxDeliveryName");
            this.errorProvider1.SetError(this.txtBxDeliveryName, resources.GetString("txtBxDeliveryName.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBxDeliveryName, resources.GetString("txtBxDeliveryName.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxDeliveryName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxDeliveryName.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxDeliveryName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxDeliveryName.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxDeliveryName, ((int)(resources.GetObject("txtBxDeliveryName.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxDeliveryName, ((int)(resources.GetObject("txtBxDeliveryName.IconPadding1"))));
            this.txtBxDeliveryName.Name = "txtBxDeliveryName";
            this.toolTip1.SetToolTip(this.txtBxDeliveryName, resources.GetString("txtBxDeliveryName.ToolTip"));
            this.txtBxDeliveryName.MouseLeave += new System.EventHandler(this.txtBoxTerEnSystem_MouseLeave);
            this.txtBxDeliveryName.MouseHover += new System.EventHandler(this.txtBxDeliveryName_MouseHover);
            this.txtBxDeliveryName.Validated += new System.EventHandler(this.txtBxDeliveryName_Validated);
            // 
            // labelNameDelivery
            // 
            resources.ApplyResources(this.labelNameDelivery, "labelNameDelivery");
            this.errorProvider1.SetError(this.labelNameDelivery, resources.GetString("labelNameDelivery.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelNameDelivery, resources.GetString("labelNameDelivery.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelNameDelivery, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelNameDelivery.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelNameDelivery, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelNameDelivery.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelNameDelivery, ((int)(resources.GetObject("labelNameDelivery.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelNameDelivery, ((int)(resources.GetObject("labelNameDelivery.IconPadding1"))));
            this.labelNameDelivery.Name = "labelNameDelivery";
            this.toolTip1.SetToolTip(this.labelNameDelivery, resources.GetString("labelNameDelivery.ToolTip"));
            // 
            // txtBxProtectObject
            // 
            resources.ApplyResources(this.txtBxProtectObject, "txtBxProtectObject");
            this.errorProvider1.SetError(this.txtBxProtectObject, resources.GetString("txtBxProtectObject.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBxProtectObject, resources.GetString("txtBxProtectObject.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxProtectObject, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxProtectObject.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxProtectObject, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxProtectObject.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxProtectObject, ((int)(resources.GetObject("txtBxProtectObject.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxProtectObject, ((int)(resources.GetObject("txtBxProtectObject.IconPadding1"))));
            this.txtBxProtectObject.Name = "txtBxProtectObject";
            this.toolTip1.SetToolTip(this.txtBxProtectObject, resources.GetString("txtBxProtectObject.ToolTip"));
            this.txtBxProtectObject.Validated += new System.EventHandler(this.txtBxProtectObject_Validated);
            this.txtBxProtectObject.MouseHover += new System.EventHandler(this.txtBxProtectObject_MouseHover);
            this.txtBxProtectObject.MouseLeave += new System.EventHandler(this.txtBoxTerEnSystem_MouseLeave);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.errorProvider1.SetError(this.label11, resources.GetString("label11.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label11, resources.GetString("label11.Error1"));
            this.errorProvider1.SetIconAlignment(this.label11, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label11.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label11, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label11.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label11, ((int)(resources.GetObject("label11.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label11, ((int)(resources.GetObject("label11.IconPadding1"))));
            this.label11.Name = "label11";
            this.toolTip1.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // txtBxCabinetName
            // 
            resources.ApplyResources(this.txtBxCabinetName, "txtBxCabinetName");
            this.errorProvider1.SetError(this.txtBxCabinetName, resources.GetString("txtBxCabinetName.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBxCabinetName, resources.GetString("txtBxCabinetName.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxCabinetName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCabinetName.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxCabinetName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCabinetName.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxCabinetName, ((int)(resources.GetObject("txtBxCabinetName.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxCabinetName, ((int)(resources.GetObject("txtBxCabinetName.IconPadding1"))));
            this.txtBxCabinetName.Name = "txtBxCabinetName";
            this.toolTip1.SetToolTip(this.txtBxCabinetName, resources.GetString("txtBxCabinetName.ToolTip"));
            this.txtBxCabinetName.Validated += new System.EventHandler(this.txtBxCabinetName_Validated);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.errorProvider1.SetError(this.label12, resources.GetString("label12.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label12, resources.GetString("label12.Error1"));
            this.errorProvider1.SetIconAlignment(this.label12, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label12.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label12, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label12.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label12, ((int)(resources.GetObject("label12.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label12, ((int)(resources.GetObject("label12.IconPadding1"))));
            this.label12.Name = "label12";
            this.toolTip1.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // lblHwConf
            // 
            resources.ApplyResources(this.lblHwConf, "lblHwConf");
            this.errorProvider1.SetError(this.lblHwConf, resources.GetString("lblHwConf.Error"));
            this.ErrorProviderProjectFiles.SetError(this.lblHwConf, resources.GetString("lblHwConf.Error1"));
            this.errorProvider1.SetIconAlignment(this.lblHwConf, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblHwConf.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.lblHwConf, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblHwConf.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.lblHwConf, ((int)(resources.GetObject("lblHwConf.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.lblHwConf, ((int)(resources.GetObject("lblHwConf.IconPadding1"))));
            this.lblHwConf.Name = "lblHwConf";
            this.toolTip1.SetToolTip(this.lblHwConf, resources.GetString("lblHwConf.ToolTip"));
            // 
            // textBoxHwRev
            // 
            resources.ApplyResources(this.textBoxHwRev, "textBoxHwRev");
            this.errorProvider1.SetError(this.textBoxHwRev, resources.GetString("textBoxHwRev.Error"));
            this.ErrorProviderProjectFiles.SetError(this.textBoxHwRev, resources.GetString("textBoxHwRev.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxHwRev, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxHwRev.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.textBoxHwRev, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxHwRev.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxHwRev, ((int)(resources.GetObject("textBoxHwRev.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBoxHwRev, ((int)(resources.GetObject("textBoxHwRev.IconPadding1"))));
            this.textBoxHwRev.Name = "textBoxHwRev";
            this.toolTip1.SetToolTip(this.textBoxHwRev, resources.GetString("textBoxHwRev.ToolTip"));
            this.textBoxHwRev.Validated += new System.EventHandler(this.textBoxHwRev_Validated);
            // 
            // txtBxConfVers
            // 
            resources.ApplyResources(this.txtBxConfVers, "txtBxConfVers");
            this.errorProvider1.SetError(this.txtBxConfVers, resources.GetString("txtBxConfVers.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBxConfVers, resources.GetString("txtBxConfVers.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxConfVers, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxConfVers.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxConfVers, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxConfVers.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxConfVers, ((int)(resources.GetObject("txtBxConfVers.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxConfVers, ((int)(resources.GetObject("txtBxConfVers.IconPadding1"))));
            this.txtBxConfVers.Name = "txtBxConfVers";
            this.toolTip1.SetToolTip(this.txtBxConfVers, resources.GetString("txtBxConfVers.ToolTip"));
            this.txtBxConfVers.Validated += new System.EventHandler(this.txtBxConfVers_Validated);
            // 
            // lblCfgVer
            // 
            resources.ApplyResources(this.lblCfgVer, "lblCfgVer");
            this.errorProvider1.SetError(this.lblCfgVer, resources.GetString("lblCfgVer.Error"));
            this.ErrorProviderProjectFiles.SetError(this.lblCfgVer, resources.GetString("lblCfgVer.Error1"));
            this.errorProvider1.SetIconAlignment(this.lblCfgVer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblCfgVer.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.lblCfgVer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblCfgVer.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.lblCfgVer, ((int)(resources.GetObject("lblCfgVer.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.lblCfgVer, ((int)(resources.GetObject("lblCfgVer.IconPadding1"))));
            this.lblCfgVer.Name = "lblCfgVer";
            this.toolTip1.SetToolTip(this.lblCfgVer, resources.GetString("lblCfgVer.ToolTip"));
            // 
            // txtBX_FSdescrEN
            // 
            resources.ApplyResources(this.txtBX_FSdescrEN, "txtBX_FSdescrEN");
            this.errorProvider1.SetError(this.txtBX_FSdescrEN, resources.GetString("txtBX_FSdescrEN.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBX_FSdescrEN, resources.GetString("txtBX_FSdescrEN.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBX_FSdescrEN, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBX_FSdescrEN.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBX_FSdescrEN, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBX_FSdescrEN.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBX_FSdescrEN, ((int)(resources.GetObject("txtBX_FSdescrEN.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBX_FSdescrEN, ((int)(resources.GetObject("txtBX_FSdescrEN.IconPadding1"))));
            this.txtBX_FSdescrEN.Name = "txtBX_FSdescrEN";
            this.toolTip1.SetToolTip(this.txtBX_FSdescrEN, resources.GetString("txtBX_FSdescrEN.ToolTip"));
            this.txtBX_FSdescrEN.Validated += new System.EventHandler(this.txtBX_FSdescrEN_Validated);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.errorProvider1.SetError(this.label17, resources.GetString("label17.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label17, resources.GetString("label17.Error1"));
            this.errorProvider1.SetIconAlignment(this.label17, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label17.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label17, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label17.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label17, ((int)(resources.GetObject("label17.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label17, ((int)(resources.GetObject("label17.IconPadding1"))));
            this.label17.Name = "label17";
            this.toolTip1.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // txtBX_FSdescrRU
            // 
            resources.ApplyResources(this.txtBX_FSdescrRU, "txtBX_FSdescrRU");
            this.errorProvider1.SetError(this.txtBX_FSdescrRU, resources.GetString("txtBX_FSdescrRU.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBX_FSdescrRU, resources.GetString("txtBX_FSdescrRU.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBX_FSdescrRU, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBX_FSdescrRU.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBX_FSdescrRU, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBX_FSdescrRU.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBX_FSdescrRU, ((int)(resources.GetObject("txtBX_FSdescrRU.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBX_FSdescrRU, ((int)(resources.GetObject("txtBX_FSdescrRU.IconPadding1"))));
            this.txtBX_FSdescrRU.Name = "txtBX_FSdescrRU";
            this.toolTip1.SetToolTip(this.txtBX_FSdescrRU, resources.GetString("txtBX_FSdescrRU.ToolTip"));
            this.txtBX_FSdescrRU.Validated += new System.EventHandler(this.txtBX_FSdescrRU_Validated);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.errorProvider1.SetError(this.label16, resources.GetString("label16.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label16, resources.GetString("label16.Error1"));
            this.errorProvider1.SetIconAlignment(this.label16, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label16.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label16, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label16.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label16, ((int)(resources.GetObject("label16.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label16, ((int)(resources.GetObject("label16.IconPadding1"))));
            this.label16.Name = "label16";
            this.toolTip1.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // txtBxFuncSchVers
            // 
            resources.ApplyResources(this.txtBxFuncSchVers, "txtBxFuncSchVers");
            this.errorProvider1.SetError(this.txtBxFuncSchVers, resources.GetString("txtBxFuncSchVers.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBxFuncSchVers, resources.GetString("txtBxFuncSchVers.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxFuncSchVers, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxFuncSchVers.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxFuncSchVers, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxFuncSchVers.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxFuncSchVers, ((int)(resources.GetObject("txtBxFuncSchVers.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxFuncSchVers, ((int)(resources.GetObject("txtBxFuncSchVers.IconPadding1"))));
            this.txtBxFuncSchVers.Name = "txtBxFuncSchVers";
            this.toolTip1.SetToolTip(this.txtBxFuncSchVers, resources.GetString("txtBxFuncSchVers.ToolTip"));
            this.txtBxFuncSchVers.Validated += new System.EventHandler(this.txtBxFuncSchVers_Validated);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.errorProvider1.SetError(this.label8, resources.GetString("label8.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label8, resources.GetString("label8.Error1"));
            this.errorProvider1.SetIconAlignment(this.label8, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label8.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label8, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label8.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label8, ((int)(resources.GetObject("label8.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label8, ((int)(resources.GetObject("label8.IconPadding1"))));
            this.label8.Name = "label8";
            this.toolTip1.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // lblTermFactoryNum
            // 
            resources.ApplyResources(this.lblTermFactoryNum, "lblTermFactoryNum");
            this.errorProvider1.SetError(this.lblTermFactoryNum, resources.GetString("lblTermFactoryNum.Error"));
            this.ErrorProviderProjectFiles.SetError(this.lblTermFactoryNum, resources.GetString("lblTermFactoryNum.Error1"));
            this.errorProvider1.SetIconAlignment(this.lblTermFactoryNum, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblTermFactoryNum.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.lblTermFactoryNum, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblTermFactoryNum.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.lblTermFactoryNum, ((int)(resources.GetObject("lblTermFactoryNum.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.lblTermFactoryNum, ((int)(resources.GetObject("lblTermFactoryNum.IconPadding1"))));
            this.lblTermFactoryNum.Name = "lblTermFactoryNum";
            this.toolTip1.SetToolTip(this.lblTermFactoryNum, resources.GetString("lblTermFactoryNum.ToolTip"));
            // 
            // txtBxUniqCabinetNumber
            // 
            resources.ApplyResources(this.txtBxUniqCabinetNumber, "txtBxUniqCabinetNumber");
            this.errorProvider1.SetError(this.txtBxUniqCabinetNumber, resources.GetString("txtBxUniqCabinetNumber.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBxUniqCabinetNumber, resources.GetString("txtBxUniqCabinetNumber.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxUniqCabinetNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxUniqCabinetNumber.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxUniqCabinetNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxUniqCabinetNumber.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxUniqCabinetNumber, ((int)(resources.GetObject("txtBxUniqCabinetNumber.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxUniqCabinetNumber, ((int)(resources.GetObject("txtBxUniqCabinetNumber.IconPadding1"))));
            this.txtBxUniqCabinetNumber.Name = "txtBxUniqCabinetNumber";
            this.toolTip1.SetToolTip(this.txtBxUniqCabinetNumber, resources.GetString("txtBxUniqCabinetNumber.ToolTip"));
            this.txtBxUniqCabinetNumber.Validated += new System.EventHandler(this.txtBxUniqCabinetNumber_Validated);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.errorProvider1.SetError(this.label13, resources.GetString("label13.Error"));
            this.ErrorProviderProjectFiles.SetError(this.label13, resources.GetString("label13.Error1"));
            this.errorProvider1.SetIconAlignment(this.label13, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label13.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.label13, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label13.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label13, ((int)(resources.GetObject("label13.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.label13, ((int)(resources.GetObject("label13.IconPadding1"))));
            this.label13.Name = "label13";
            this.toolTip1.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // cmbBxHalfSet
            // 
            resources.ApplyResources(this.cmbBxHalfSet, "cmbBxHalfSet");
            this.cmbBxHalfSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.cmbBxHalfSet, resources.GetString("cmbBxHalfSet.Error"));
            this.ErrorProviderProjectFiles.SetError(this.cmbBxHalfSet, resources.GetString("cmbBxHalfSet.Error1"));
            this.cmbBxHalfSet.FormattingEnabled = true;
            this.ErrorProviderProjectFiles.SetIconAlignment(this.cmbBxHalfSet, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbBxHalfSet.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.cmbBxHalfSet, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbBxHalfSet.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.cmbBxHalfSet, ((int)(resources.GetObject("cmbBxHalfSet.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.cmbBxHalfSet, ((int)(resources.GetObject("cmbBxHalfSet.IconPadding1"))));
            this.cmbBxHalfSet.Items.AddRange(new object[] {
            resources.GetString("cmbBxHalfSet.Items"),
            resources.GetString("cmbBxHalfSet.Items1"),
            resources.GetString("cmbBxHalfSet.Items2"),
            resources.GetString("cmbBxHalfSet.Items3"),
            resources.GetString("cmbBxHalfSet.Items4")});
            this.cmbBxHalfSet.Name = "cmbBxHalfSet";
            this.toolTip1.SetToolTip(this.cmbBxHalfSet, resources.GetString("cmbBxHalfSet.ToolTip"));
            this.cmbBxHalfSet.SelectionChangeCommitted += new System.EventHandler(this.cmbBxHalfSet_SelectionChangeCommitted);
            // 
            // lblTermNum
            // 
            resources.ApplyResources(this.lblTermNum, "lblTermNum");
            this.errorProvider1.SetError(this.lblTermNum, resources.GetString("lblTermNum.Error"));
            this.ErrorProviderProjectFiles.SetError(this.lblTermNum, resources.GetString("lblTermNum.Error1"));
            this.errorProvider1.SetIconAlignment(this.lblTermNum, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblTermNum.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.lblTermNum, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblTermNum.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.lblTermNum, ((int)(resources.GetObject("lblTermNum.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.lblTermNum, ((int)(resources.GetObject("lblTermNum.IconPadding1"))));
            this.lblTermNum.Name = "lblTermNum";
            this.toolTip1.SetToolTip(this.lblTermNum, resources.GetString("lblTermNum.ToolTip"));
            // 
            // txtBxCabinetNumber
            // 
            resources.ApplyResources(this.txtBxCabinetNumber, "txtBxCabinetNumber");
            this.errorProvider1.SetError(this.txtBxCabinetNumber, resources.GetString("txtBxCabinetNumber.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBxCabinetNumber, resources.GetString("txtBxCabinetNumber.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBxCabinetNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCabinetNumber.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBxCabinetNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxCabinetNumber.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBxCabinetNumber, ((int)(resources.GetObject("txtBxCabinetNumber.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBxCabinetNumber, ((int)(resources.GetObject("txtBxCabinetNumber.IconPadding1"))));
            this.txtBxCabinetNumber.Name = "txtBxCabinetNumber";
            this.toolTip1.SetToolTip(this.txtBxCabinetNumber, resources.GetString("txtBxCabinetNumber.ToolTip"));
            this.txtBxCabinetNumber.Validated += new System.EventHandler(this.txtBxCabinetNumber_Validated);
            // 
            // labelTerminalName
            // 
            resources.ApplyResources(this.labelTerminalName, "labelTerminalName");
            this.errorProvider1.SetError(this.labelTerminalName, resources.GetString("labelTerminalName.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelTerminalName, resources.GetString("labelTerminalName.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelTerminalName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelTerminalName.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelTerminalName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelTerminalName.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelTerminalName, ((int)(resources.GetObject("labelTerminalName.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelTerminalName, ((int)(resources.GetObject("labelTerminalName.IconPadding1"))));
            this.labelTerminalName.Name = "labelTerminalName";
            this.toolTip1.SetToolTip(this.labelTerminalName, resources.GetString("labelTerminalName.ToolTip"));
            // 
            // textBoxTerminalName
            // 
            resources.ApplyResources(this.textBoxTerminalName, "textBoxTerminalName");
            this.errorProvider1.SetError(this.textBoxTerminalName, resources.GetString("textBoxTerminalName.Error"));
            this.ErrorProviderProjectFiles.SetError(this.textBoxTerminalName, resources.GetString("textBoxTerminalName.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.textBoxTerminalName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxTerminalName.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.textBoxTerminalName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxTerminalName.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.textBoxTerminalName, ((int)(resources.GetObject("textBoxTerminalName.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBoxTerminalName, ((int)(resources.GetObject("textBoxTerminalName.IconPadding1"))));
            this.textBoxTerminalName.Name = "textBoxTerminalName";
            this.toolTip1.SetToolTip(this.textBoxTerminalName, resources.GetString("textBoxTerminalName.ToolTip"));
            this.textBoxTerminalName.Validated += new System.EventHandler(this.textBoxTerminalName_Validated);
            // 
            // cmbBxProtVc
            // 
            resources.ApplyResources(this.cmbBxProtVc, "cmbBxProtVc");
            this.cmbBxProtVc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.cmbBxProtVc, resources.GetString("cmbBxProtVc.Error"));
            this.ErrorProviderProjectFiles.SetError(this.cmbBxProtVc, resources.GetString("cmbBxProtVc.Error1"));
            this.cmbBxProtVc.FormattingEnabled = true;
            this.ErrorProviderProjectFiles.SetIconAlignment(this.cmbBxProtVc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbBxProtVc.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.cmbBxProtVc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbBxProtVc.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.cmbBxProtVc, ((int)(resources.GetObject("cmbBxProtVc.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.cmbBxProtVc, ((int)(resources.GetObject("cmbBxProtVc.IconPadding1"))));
            this.cmbBxProtVc.Name = "cmbBxProtVc";
            this.toolTip1.SetToolTip(this.cmbBxProtVc, resources.GetString("cmbBxProtVc.ToolTip"));
            this.cmbBxProtVc.SelectionChangeCommitted += new System.EventHandler(this.cmbBxProtVc_SelectionChangeCommitted);
            // 
            // txtBoxTerEnSystem
            // 
            resources.ApplyResources(this.txtBoxTerEnSystem, "txtBoxTerEnSystem");
            this.errorProvider1.SetError(this.txtBoxTerEnSystem, resources.GetString("txtBoxTerEnSystem.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBoxTerEnSystem, resources.GetString("txtBoxTerEnSystem.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBoxTerEnSystem, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBoxTerEnSystem.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBoxTerEnSystem, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBoxTerEnSystem.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBoxTerEnSystem, ((int)(resources.GetObject("txtBoxTerEnSystem.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBoxTerEnSystem, ((int)(resources.GetObject("txtBoxTerEnSystem.IconPadding1"))));
            this.txtBoxTerEnSystem.Name = "txtBoxTerEnSystem";
            this.toolTip1.SetToolTip(this.txtBoxTerEnSystem, resources.GetString("txtBoxTerEnSystem.ToolTip"));
            this.txtBoxTerEnSystem.MouseLeave += new System.EventHandler(this.txtBoxTerEnSystem_MouseLeave);
            this.txtBoxTerEnSystem.MouseHover += new System.EventHandler(this.txtBoxTerEnSystem_MouseHover);
            this.txtBoxTerEnSystem.Validated += new System.EventHandler(this.txtBoxTerEnSystem_Validated);
            // 
            // labelTerEnSystem
            // 
            resources.ApplyResources(this.labelTerEnSystem, "labelTerEnSystem");
            this.errorProvider1.SetError(this.labelTerEnSystem, resources.GetString("labelTerEnSystem.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelTerEnSystem, resources.GetString("labelTerEnSystem.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelTerEnSystem, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelTerEnSystem.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelTerEnSystem, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelTerEnSystem.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelTerEnSystem, ((int)(resources.GetObject("labelTerEnSystem.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelTerEnSystem, ((int)(resources.GetObject("labelTerEnSystem.IconPadding1"))));
            this.labelTerEnSystem.Name = "labelTerEnSystem";
            this.toolTip1.SetToolTip(this.labelTerEnSystem, resources.GetString("labelTerEnSystem.ToolTip"));
            // 
            // txtBoxSubElEnIndustry
            // 
            resources.ApplyResources(this.txtBoxSubElEnIndustry, "txtBoxSubElEnIndustry");
            this.errorProvider1.SetError(this.txtBoxSubElEnIndustry, resources.GetString("txtBoxSubElEnIndustry.Error"));
            this.ErrorProviderProjectFiles.SetError(this.txtBoxSubElEnIndustry, resources.GetString("txtBoxSubElEnIndustry.Error1"));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.txtBoxSubElEnIndustry, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBoxSubElEnIndustry.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.txtBoxSubElEnIndustry, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBoxSubElEnIndustry.IconAlignment1"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.txtBoxSubElEnIndustry, ((int)(resources.GetObject("txtBoxSubElEnIndustry.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.txtBoxSubElEnIndustry, ((int)(resources.GetObject("txtBoxSubElEnIndustry.IconPadding1"))));
            this.txtBoxSubElEnIndustry.Name = "txtBoxSubElEnIndustry";
            this.toolTip1.SetToolTip(this.txtBoxSubElEnIndustry, resources.GetString("txtBoxSubElEnIndustry.ToolTip"));
            this.txtBoxSubElEnIndustry.MouseLeave += new System.EventHandler(this.txtBoxTerEnSystem_MouseLeave);
            this.txtBoxSubElEnIndustry.MouseHover += new System.EventHandler(this.txtBoxSubElEnIndustry_MouseHover);
            this.txtBoxSubElEnIndustry.Validated += new System.EventHandler(this.txtBoxSubElEnIndustry_Validated);
            // 
            // labelSubElEnIndustry
            // 
            resources.ApplyResources(this.labelSubElEnIndustry, "labelSubElEnIndustry");
            this.errorProvider1.SetError(this.labelSubElEnIndustry, resources.GetString("labelSubElEnIndustry.Error"));
            this.ErrorProviderProjectFiles.SetError(this.labelSubElEnIndustry, resources.GetString("labelSubElEnIndustry.Error1"));
            this.errorProvider1.SetIconAlignment(this.labelSubElEnIndustry, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelSubElEnIndustry.IconAlignment"))));
            this.ErrorProviderProjectFiles.SetIconAlignment(this.labelSubElEnIndustry, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelSubElEnIndustry.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.labelSubElEnIndustry, ((int)(resources.GetObject("labelSubElEnIndustry.IconPadding"))));
            this.ErrorProviderProjectFiles.SetIconPadding(this.labelSubElEnIndustry, ((int)(resources.GetObject("labelSubElEnIndustry.IconPadding1"))));
            this.labelSubElEnIndustry.Name = "labelSubElEnIndustry";
            this.toolTip1.SetToolTip(this.labelSubElEnIndustry, resources.GetString("labelSubElEnIndustry.ToolTip"));
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // actionMoveUpUserData
            // 
            this.actionMoveUpUserData.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.actionMoveUpUserData, "actionMoveUpUserData");
            this.actionMoveUpUserData.Execute += new System.EventHandler(this.actionMoveUpUserData_Execute);
            this.actionMoveUpUserData.Update += new System.EventHandler(this.actionMoveUpUserData_Update);
            // 
            // actionMoveDownUserData
            // 
            this.actionMoveDownUserData.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.actionMoveDownUserData, "actionMoveDownUserData");
            this.actionMoveDownUserData.Execute += new System.EventHandler(this.actionMoveDownUserData_Execute);
            // 
            // actionList
            // 
            this.actionList.Actions.AddRange(new Crad.Windows.Forms.Actions.Action[] {
            this.actAddDopInfo,
            this.actRemoveDopInfo,
            this.actionMoveUpUserData,
            this.actionMoveDownUserData});
            this.actionList.ContainerControl = this;
            // 
            // actAddDopInfo
            // 
            this.actAddDopInfo.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddDopInfo, "actAddDopInfo");
            this.actAddDopInfo.Execute += new System.EventHandler(this.actAddDopInfo_Execute);
            this.actAddDopInfo.Update += new System.EventHandler(this.actAddDopInfo_Update);
            // 
            // actRemoveDopInfo
            // 
            this.actRemoveDopInfo.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveDopInfo, "actRemoveDopInfo");
            this.actRemoveDopInfo.Execute += new System.EventHandler(this.actRemoveDopInfo_Execute);
            this.actRemoveDopInfo.Update += new System.EventHandler(this.actRemoveDopInfo_Update);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.ReshowDelay = 10;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ErrorProviderProjectFiles
            // 
            this.ErrorProviderProjectFiles.ContainerControl = this;
            resources.ApplyResources(this.ErrorProviderProjectFiles, "ErrorProviderProjectFiles");
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn1.Frozen = true;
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
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // dataGridViewTextBoxColumn7
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            // 
            // dataGridViewComboBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Items.AddRange(new object[] {
            "None",
            "ConfigRev",
            "HwRev"});
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            // 
            // CzgConfigSettingsView2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "CzgConfigSettingsView2";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.tabControl1.ResumeLayout(false);
            this.versionTabPage.ResumeLayout(false);
            this.versionTabPage.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.projectFilesTabPage.ResumeLayout(false);
            this.panelBackground.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.clientTabPage.ResumeLayout(false);
            this.clientTabPage.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectSubObjects)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdManufacterInfo)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdAdditionalInfo)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.protectObjectDatagridView)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProviderProjectFiles)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
