using Melrevio.CZGForms.Controls;

namespace Melrevio.CZGForms
{
    partial class AnalogInputsForm
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>

        #region Component Designer generated code

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalogInputsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainerChains = new System.Windows.Forms.SplitContainer();
            this.lstVwChains = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cntxtMnuStrpChainList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrpCntxtMnuItmAddRealChain = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpCntxtMnuItmAddCalculatedChain = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpCntxtMnuItmAddDecimationChain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpCntxtMnuItmDeleteChain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cntxtMnuItmAddRealVectorsFromChains = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tlStrpMnuItmAddRealChain = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDeleteChain = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnUpChain = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDownChain = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnChainFrequencyGroups = new System.Windows.Forms.ToolStripButton();
            this.grpBxDecimationChain = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbBxDecimationStep = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbBxDecimationChain = new System.Windows.Forms.ComboBox();
            this.grpBxChainCalculate = new System.Windows.Forms.GroupBox();
            this.lblChainFunctionDescription = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtGrdChainFunctionOperands = new System.Windows.Forms.DataGridView();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbBxChainFunction = new System.Windows.Forms.ComboBox();
            this.grpBxRealChainAnalogInputs = new System.Windows.Forms.GroupBox();
            this.dtGrdVwAnalogInputs = new System.Windows.Forms.DataGridView();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.grpBxRealChainSignalSource = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbBxRoughADCChannel = new System.Windows.Forms.ComboBox();
            this.cmbBxPrecisionADCChannel = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbBxADCBlock = new System.Windows.Forms.ComboBox();
            this.lblSensorInput = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbBxSensorInput = new System.Windows.Forms.ComboBox();
            this.cmbBxSensor = new System.Windows.Forms.ComboBox();
            this.grpBxChainParameters = new System.Windows.Forms.GroupBox();
            this.propVwChainGeneralParameters = new Melrevio.CZGForms.Controls.PropertiesView();
            this.splitContainerVectors = new System.Windows.Forms.SplitContainer();
            this.lstVwVectors = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.cntxtMnuStrpVectorList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrpCntxtMnuItmAddRealVector = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpCntxtMnuItmAddCalculatedVector = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpCntxtMnuItmAddAvarageVector = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpCntxtMnuItmAddVirtualVector = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cntxtMnuItmDeleteVector = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.tlStrpBtnRemoveProtect = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnUpVector = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDownVector = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnVectorNominalGroups = new System.Windows.Forms.ToolStripButton();
            this.grpBxSourceVector = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbBxSourceVector = new System.Windows.Forms.ComboBox();
            this.grpBxVectorCalculate = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.dtGrdVectorFunctionOperands = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbBxVectorFunction = new System.Windows.Forms.ComboBox();
            this.grpBxRealVectorSourceChain = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbBxRealVectorHarmonicNumber = new System.Windows.Forms.ComboBox();
            this.cmbBxRealVectorSourceChain = new System.Windows.Forms.ComboBox();
            this.grpBxSamples = new System.Windows.Forms.GroupBox();
            this.chkBxVectorSamplesDiffProtectUsing = new System.Windows.Forms.CheckBox();
            this.rdBtnVectorSamplesManualSetting = new System.Windows.Forms.RadioButton();
            this.rdBtnVectorSamplesAutoSetting = new System.Windows.Forms.RadioButton();
            this.lblVectorSamplesCount = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.chkLstBxSamples = new System.Windows.Forms.CheckedListBox();
            this.grpBxVectorParameters = new System.Windows.Forms.GroupBox();
            this.dataGrdVwVectorParameters = new System.Windows.Forms.DataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerChains)).BeginInit();
            this.splitContainerChains.Panel1.SuspendLayout();
            this.splitContainerChains.Panel2.SuspendLayout();
            this.splitContainerChains.SuspendLayout();
            this.cntxtMnuStrpChainList.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.grpBxDecimationChain.SuspendLayout();
            this.grpBxChainCalculate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdChainFunctionOperands)).BeginInit();
            this.grpBxRealChainAnalogInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwAnalogInputs)).BeginInit();
            this.grpBxRealChainSignalSource.SuspendLayout();
            this.grpBxChainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerVectors)).BeginInit();
            this.splitContainerVectors.Panel1.SuspendLayout();
            this.splitContainerVectors.Panel2.SuspendLayout();
            this.splitContainerVectors.SuspendLayout();
            this.cntxtMnuStrpVectorList.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.grpBxSourceVector.SuspendLayout();
            this.grpBxVectorCalculate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVectorFunctionOperands)).BeginInit();
            this.grpBxRealVectorSourceChain.SuspendLayout();
            this.grpBxSamples.SuspendLayout();
            this.grpBxVectorParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwVectorParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerChains
            // 
            resources.ApplyResources(this.splitContainerChains, "splitContainerChains");
            this.splitContainerChains.Name = "splitContainerChains";
            // 
            // splitContainerChains.Panel1
            // 
            this.splitContainerChains.Panel1.Controls.Add(this.lstVwChains);
            this.splitContainerChains.Panel1.Controls.Add(this.toolStrip3);
            // 
            // splitContainerChains.Panel2
            // 
            resources.ApplyResources(this.splitContainerChains.Panel2, "splitContainerChains.Panel2");
            this.splitContainerChains.Panel2.Controls.Add(this.grpBxDecimationChain);
            this.splitContainerChains.Panel2.Controls.Add(this.grpBxChainCalculate);
            this.splitContainerChains.Panel2.Controls.Add(this.grpBxRealChainAnalogInputs);
            this.splitContainerChains.Panel2.Controls.Add(this.grpBxRealChainSignalSource);
            this.splitContainerChains.Panel2.Controls.Add(this.grpBxChainParameters);
            // 
            // lstVwChains
            // 
            this.lstVwChains.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstVwChains.ContextMenuStrip = this.cntxtMnuStrpChainList;
            resources.ApplyResources(this.lstVwChains, "lstVwChains");
            this.lstVwChains.FullRowSelect = true;
            this.lstVwChains.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstVwChains.HideSelection = false;
            this.lstVwChains.Name = "lstVwChains";
            this.lstVwChains.SmallImageList = this.imageList1;
            this.lstVwChains.UseCompatibleStateImageBehavior = false;
            this.lstVwChains.View = System.Windows.Forms.View.Details;
            this.lstVwChains.SelectedIndexChanged += new System.EventHandler(this.lstVwChains_SelectedIndexChanged);
            this.lstVwChains.Resize += new System.EventHandler(this.lstVwChains_Resize);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // cntxtMnuStrpChainList
            // 
            this.cntxtMnuStrpChainList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpCntxtMnuItmAddRealChain,
            this.tlStrpCntxtMnuItmAddCalculatedChain,
            this.tlStrpCntxtMnuItmAddDecimationChain,
            this.toolStripSeparator1,
            this.tlStrpCntxtMnuItmDeleteChain,
            this.toolStripSeparator3,
            this.cntxtMnuItmAddRealVectorsFromChains});
            this.cntxtMnuStrpChainList.Name = "cntxtMnuStrpChainList";
            resources.ApplyResources(this.cntxtMnuStrpChainList, "cntxtMnuStrpChainList");
            // 
            // tlStrpCntxtMnuItmAddRealChain
            // 
            this.tlStrpCntxtMnuItmAddRealChain.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Real;
            resources.ApplyResources(this.tlStrpCntxtMnuItmAddRealChain, "tlStrpCntxtMnuItmAddRealChain");
            this.tlStrpCntxtMnuItmAddRealChain.Name = "tlStrpCntxtMnuItmAddRealChain";
            this.tlStrpCntxtMnuItmAddRealChain.Click += new System.EventHandler(this.tlStrpMnuItmAddRealChain_Click);
            // 
            // tlStrpCntxtMnuItmAddCalculatedChain
            // 
            this.tlStrpCntxtMnuItmAddCalculatedChain.Image = global::Melrevio.CZGForms.Properties.Resources.CalcChain;
            resources.ApplyResources(this.tlStrpCntxtMnuItmAddCalculatedChain, "tlStrpCntxtMnuItmAddCalculatedChain");
            this.tlStrpCntxtMnuItmAddCalculatedChain.Name = "tlStrpCntxtMnuItmAddCalculatedChain";
            // 
            // tlStrpCntxtMnuItmAddDecimationChain
            // 
            this.tlStrpCntxtMnuItmAddDecimationChain.Image = global::Melrevio.CZGForms.Properties.Resources.DecimationChain;
            resources.ApplyResources(this.tlStrpCntxtMnuItmAddDecimationChain, "tlStrpCntxtMnuItmAddDecimationChain");
            this.tlStrpCntxtMnuItmAddDecimationChain.Name = "tlStrpCntxtMnuItmAddDecimationChain";
            this.tlStrpCntxtMnuItmAddDecimationChain.Click += new System.EventHandler(this.tlStrpMnuItmAddDecimationChain_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tlStrpCntxtMnuItmDeleteChain
            // 
            this.tlStrpCntxtMnuItmDeleteChain.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.tlStrpCntxtMnuItmDeleteChain, "tlStrpCntxtMnuItmDeleteChain");
            this.tlStrpCntxtMnuItmDeleteChain.Name = "tlStrpCntxtMnuItmDeleteChain";
            this.tlStrpCntxtMnuItmDeleteChain.Click += new System.EventHandler(this.tlStrpBtnDeleteChain_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // cntxtMnuItmAddRealVectorsFromChains
            // 
            this.cntxtMnuItmAddRealVectorsFromChains.Name = "cntxtMnuItmAddRealVectorsFromChains";
            resources.ApplyResources(this.cntxtMnuItmAddRealVectorsFromChains, "cntxtMnuItmAddRealVectorsFromChains");
            this.cntxtMnuItmAddRealVectorsFromChains.Click += new System.EventHandler(this.tlStrpMnuItmAddRealVectors_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "EllipsisButton.bmp");
            this.imageList1.Images.SetKeyName(6, "ActiveEllipsisButton.bmp");
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpMnuItmAddRealChain,
            this.tlStrpBtnDeleteChain,
            this.tlStrpBtnUpChain,
            this.tlStrpBtnDownChain,
            this.tlStrpBtnChainFrequencyGroups});
            resources.ApplyResources(this.toolStrip3, "toolStrip3");
            this.toolStrip3.Name = "toolStrip3";
            // 
            // tlStrpMnuItmAddRealChain
            // 
            this.tlStrpMnuItmAddRealChain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpMnuItmAddRealChain.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Real;
            resources.ApplyResources(this.tlStrpMnuItmAddRealChain, "tlStrpMnuItmAddRealChain");
            this.tlStrpMnuItmAddRealChain.Name = "tlStrpMnuItmAddRealChain";
            this.tlStrpMnuItmAddRealChain.Click += new System.EventHandler(this.tlStrpMnuItmAddRealChain_Click);
            // 
            // tlStrpBtnDeleteChain
            // 
            this.tlStrpBtnDeleteChain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tlStrpBtnDeleteChain, "tlStrpBtnDeleteChain");
            this.tlStrpBtnDeleteChain.Name = "tlStrpBtnDeleteChain";
            this.tlStrpBtnDeleteChain.Click += new System.EventHandler(this.tlStrpBtnDeleteChain_Click);
            // 
            // tlStrpBtnUpChain
            // 
            this.tlStrpBtnUpChain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnUpChain.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.tlStrpBtnUpChain, "tlStrpBtnUpChain");
            this.tlStrpBtnUpChain.Name = "tlStrpBtnUpChain";
            this.tlStrpBtnUpChain.Click += new System.EventHandler(this.tlStrpBtnUpChain_Click);
            // 
            // tlStrpBtnDownChain
            // 
            this.tlStrpBtnDownChain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnDownChain.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.tlStrpBtnDownChain, "tlStrpBtnDownChain");
            this.tlStrpBtnDownChain.Name = "tlStrpBtnDownChain";
            this.tlStrpBtnDownChain.Click += new System.EventHandler(this.tlStrpBtnDownChain_Click);
            // 
            // tlStrpBtnChainFrequencyGroups
            // 
            this.tlStrpBtnChainFrequencyGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnChainFrequencyGroups.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Group;
            resources.ApplyResources(this.tlStrpBtnChainFrequencyGroups, "tlStrpBtnChainFrequencyGroups");
            this.tlStrpBtnChainFrequencyGroups.Name = "tlStrpBtnChainFrequencyGroups";
            this.tlStrpBtnChainFrequencyGroups.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // grpBxDecimationChain
            // 
            this.grpBxDecimationChain.Controls.Add(this.label5);
            this.grpBxDecimationChain.Controls.Add(this.cmbBxDecimationStep);
            this.grpBxDecimationChain.Controls.Add(this.label4);
            this.grpBxDecimationChain.Controls.Add(this.cmbBxDecimationChain);
            resources.ApplyResources(this.grpBxDecimationChain, "grpBxDecimationChain");
            this.grpBxDecimationChain.Name = "grpBxDecimationChain";
            this.grpBxDecimationChain.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbBxDecimationStep
            // 
            this.cmbBxDecimationStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxDecimationStep.FormattingEnabled = true;
            this.cmbBxDecimationStep.Items.AddRange(new object[] {
            resources.GetString("cmbBxDecimationStep.Items"),
            resources.GetString("cmbBxDecimationStep.Items1"),
            resources.GetString("cmbBxDecimationStep.Items2"),
            resources.GetString("cmbBxDecimationStep.Items3"),
            resources.GetString("cmbBxDecimationStep.Items4"),
            resources.GetString("cmbBxDecimationStep.Items5"),
            resources.GetString("cmbBxDecimationStep.Items6"),
            resources.GetString("cmbBxDecimationStep.Items7"),
            resources.GetString("cmbBxDecimationStep.Items8"),
            resources.GetString("cmbBxDecimationStep.Items9"),
            resources.GetString("cmbBxDecimationStep.Items10"),
            resources.GetString("cmbBxDecimationStep.Items11"),
            resources.GetString("cmbBxDecimationStep.Items12"),
            resources.GetString("cmbBxDecimationStep.Items13"),
            resources.GetString("cmbBxDecimationStep.Items14"),
            resources.GetString("cmbBxDecimationStep.Items15"),
            resources.GetString("cmbBxDecimationStep.Items16"),
            resources.GetString("cmbBxDecimationStep.Items17"),
            resources.GetString("cmbBxDecimationStep.Items18"),
            resources.GetString("cmbBxDecimationStep.Items19"),
            resources.GetString("cmbBxDecimationStep.Items20"),
            resources.GetString("cmbBxDecimationStep.Items21"),
            resources.GetString("cmbBxDecimationStep.Items22"),
            resources.GetString("cmbBxDecimationStep.Items23"),
            resources.GetString("cmbBxDecimationStep.Items24")});
            resources.ApplyResources(this.cmbBxDecimationStep, "cmbBxDecimationStep");
            this.cmbBxDecimationStep.Name = "cmbBxDecimationStep";
            this.cmbBxDecimationStep.SelectionChangeCommitted += new System.EventHandler(this.cmbBxDecimationStep_SelectionChangeCommitted);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cmbBxDecimationChain
            // 
            this.cmbBxDecimationChain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxDecimationChain.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxDecimationChain, "cmbBxDecimationChain");
            this.cmbBxDecimationChain.Name = "cmbBxDecimationChain";
            this.cmbBxDecimationChain.SelectionChangeCommitted += new System.EventHandler(this.cmbBxDecimationChain_SelectionChangeCommitted);
            // 
            // grpBxChainCalculate
            // 
            this.grpBxChainCalculate.Controls.Add(this.lblChainFunctionDescription);
            this.grpBxChainCalculate.Controls.Add(this.label2);
            this.grpBxChainCalculate.Controls.Add(this.dtGrdChainFunctionOperands);
            this.grpBxChainCalculate.Controls.Add(this.label1);
            this.grpBxChainCalculate.Controls.Add(this.cmbBxChainFunction);
            resources.ApplyResources(this.grpBxChainCalculate, "grpBxChainCalculate");
            this.grpBxChainCalculate.Name = "grpBxChainCalculate";
            this.grpBxChainCalculate.TabStop = false;
            // 
            // lblChainFunctionDescription
            // 
            resources.ApplyResources(this.lblChainFunctionDescription, "lblChainFunctionDescription");
            this.lblChainFunctionDescription.Name = "lblChainFunctionDescription";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dtGrdChainFunctionOperands
            // 
            this.dtGrdChainFunctionOperands.AllowUserToAddRows = false;
            this.dtGrdChainFunctionOperands.AllowUserToDeleteRows = false;
            this.dtGrdChainFunctionOperands.AllowUserToOrderColumns = true;
            this.dtGrdChainFunctionOperands.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dtGrdChainFunctionOperands, "dtGrdChainFunctionOperands");
            this.dtGrdChainFunctionOperands.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdChainFunctionOperands.ColumnHeadersVisible = false;
            this.dtGrdChainFunctionOperands.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column7,
            this.Column8});
            this.dtGrdChainFunctionOperands.MultiSelect = false;
            this.dtGrdChainFunctionOperands.Name = "dtGrdChainFunctionOperands";
            this.dtGrdChainFunctionOperands.RowHeadersVisible = false;
            this.dtGrdChainFunctionOperands.RowTemplate.Height = 20;
            this.dtGrdChainFunctionOperands.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdChainFunctionOperands_CellEndEdit);
            this.dtGrdChainFunctionOperands.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdChainFunctionOperands_CellParsing);
            this.dtGrdChainFunctionOperands.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdChainFunctionOperands_CellValidating);
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.Column7.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column7.Frozen = true;
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column8
            // 
            this.Column8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Column8.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column8, "Column8");
            this.Column8.Name = "Column8";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbBxChainFunction
            // 
            this.cmbBxChainFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxChainFunction.FormattingEnabled = true;
            this.cmbBxChainFunction.Items.AddRange(new object[] {
            resources.GetString("cmbBxChainFunction.Items"),
            resources.GetString("cmbBxChainFunction.Items1"),
            resources.GetString("cmbBxChainFunction.Items2"),
            resources.GetString("cmbBxChainFunction.Items3"),
            resources.GetString("cmbBxChainFunction.Items4"),
            resources.GetString("cmbBxChainFunction.Items5"),
            resources.GetString("cmbBxChainFunction.Items6")});
            resources.ApplyResources(this.cmbBxChainFunction, "cmbBxChainFunction");
            this.cmbBxChainFunction.Name = "cmbBxChainFunction";
            this.cmbBxChainFunction.SelectionChangeCommitted += new System.EventHandler(this.cmbBxChainFunction_SelectionChangeCommitted);
            // 
            // grpBxRealChainAnalogInputs
            // 
            this.grpBxRealChainAnalogInputs.Controls.Add(this.dtGrdVwAnalogInputs);
            resources.ApplyResources(this.grpBxRealChainAnalogInputs, "grpBxRealChainAnalogInputs");
            this.grpBxRealChainAnalogInputs.Name = "grpBxRealChainAnalogInputs";
            this.grpBxRealChainAnalogInputs.TabStop = false;
            // 
            // dtGrdVwAnalogInputs
            // 
            this.dtGrdVwAnalogInputs.AllowUserToAddRows = false;
            this.dtGrdVwAnalogInputs.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwAnalogInputs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dtGrdVwAnalogInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwAnalogInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column9,
            this.Column10});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwAnalogInputs.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dtGrdVwAnalogInputs, "dtGrdVwAnalogInputs");
            this.dtGrdVwAnalogInputs.Name = "dtGrdVwAnalogInputs";
            this.dtGrdVwAnalogInputs.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwAnalogInputs_CellEndEdit);
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.Column9.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.Column9, "Column9");
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column10
            // 
            this.Column10.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column10, "Column10");
            this.Column10.Name = "Column10";
            // 
            // grpBxRealChainSignalSource
            // 
            this.grpBxRealChainSignalSource.Controls.Add(this.label11);
            this.grpBxRealChainSignalSource.Controls.Add(this.label10);
            this.grpBxRealChainSignalSource.Controls.Add(this.cmbBxRoughADCChannel);
            this.grpBxRealChainSignalSource.Controls.Add(this.cmbBxPrecisionADCChannel);
            this.grpBxRealChainSignalSource.Controls.Add(this.label9);
            this.grpBxRealChainSignalSource.Controls.Add(this.cmbBxADCBlock);
            this.grpBxRealChainSignalSource.Controls.Add(this.lblSensorInput);
            this.grpBxRealChainSignalSource.Controls.Add(this.label3);
            this.grpBxRealChainSignalSource.Controls.Add(this.cmbBxSensorInput);
            this.grpBxRealChainSignalSource.Controls.Add(this.cmbBxSensor);
            resources.ApplyResources(this.grpBxRealChainSignalSource, "grpBxRealChainSignalSource");
            this.grpBxRealChainSignalSource.Name = "grpBxRealChainSignalSource";
            this.grpBxRealChainSignalSource.TabStop = false;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cmbBxRoughADCChannel
            // 
            this.cmbBxRoughADCChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxRoughADCChannel.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxRoughADCChannel, "cmbBxRoughADCChannel");
            this.cmbBxRoughADCChannel.Name = "cmbBxRoughADCChannel";
            this.cmbBxRoughADCChannel.SelectionChangeCommitted += new System.EventHandler(this.cmbBxRoughADCChannel_SelectionChangeCommitted);
            // 
            // cmbBxPrecisionADCChannel
            // 
            this.cmbBxPrecisionADCChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxPrecisionADCChannel.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxPrecisionADCChannel, "cmbBxPrecisionADCChannel");
            this.cmbBxPrecisionADCChannel.Name = "cmbBxPrecisionADCChannel";
            this.cmbBxPrecisionADCChannel.SelectionChangeCommitted += new System.EventHandler(this.cmbBxPrecisionADCChannel_SelectionChangeCommitted);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cmbBxADCBlock
            // 
            this.cmbBxADCBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxADCBlock.FormattingEnabled = true;
            this.cmbBxADCBlock.Items.AddRange(new object[] {
            resources.GetString("cmbBxADCBlock.Items"),
            resources.GetString("cmbBxADCBlock.Items1")});
            resources.ApplyResources(this.cmbBxADCBlock, "cmbBxADCBlock");
            this.cmbBxADCBlock.Name = "cmbBxADCBlock";
            this.cmbBxADCBlock.SelectionChangeCommitted += new System.EventHandler(this.cmbBxADCBlock_SelectionChangeCommitted);
            // 
            // lblSensorInput
            // 
            resources.ApplyResources(this.lblSensorInput, "lblSensorInput");
            this.lblSensorInput.Name = "lblSensorInput";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbBxSensorInput
            // 
            this.cmbBxSensorInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSensorInput.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxSensorInput, "cmbBxSensorInput");
            this.cmbBxSensorInput.Name = "cmbBxSensorInput";
            this.cmbBxSensorInput.SelectionChangeCommitted += new System.EventHandler(this.cmbBxSensorInput_SelectionChangeCommitted);
            this.cmbBxSensorInput.VisibleChanged += new System.EventHandler(this.cmbBxSensorInput_VisibleChanged);
            // 
            // cmbBxSensor
            // 
            this.cmbBxSensor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbBxSensor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbBxSensor.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxSensor, "cmbBxSensor");
            this.cmbBxSensor.Name = "cmbBxSensor";
            this.cmbBxSensor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbBxSensor_KeyDown);
            this.cmbBxSensor.Validating += new System.ComponentModel.CancelEventHandler(this.cmbBxSensor_Validating);
            // 
            // grpBxChainParameters
            // 
            this.grpBxChainParameters.Controls.Add(this.propVwChainGeneralParameters);
            resources.ApplyResources(this.grpBxChainParameters, "grpBxChainParameters");
            this.grpBxChainParameters.Name = "grpBxChainParameters";
            this.grpBxChainParameters.TabStop = false;
            // 
            // propVwChainGeneralParameters
            // 
            this.propVwChainGeneralParameters.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.propVwChainGeneralParameters, "propVwChainGeneralParameters");
            this.propVwChainGeneralParameters.Name = "propVwChainGeneralParameters";
            this.propVwChainGeneralParameters.PropertyValueColumnWidth = 150;
            this.propVwChainGeneralParameters.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.propVwChainGeneralParameters.SelectedObject = null;
            this.propVwChainGeneralParameters.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.propVwChainGeneralParameters.PropertyValueCellParsing += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellParsingEventArgs>(this.propVwChainGeneralParameters_PropertyValueCellParsing);
            // 
            // splitContainerVectors
            // 
            resources.ApplyResources(this.splitContainerVectors, "splitContainerVectors");
            this.splitContainerVectors.Name = "splitContainerVectors";
            // 
            // splitContainerVectors.Panel1
            // 
            this.splitContainerVectors.Panel1.Controls.Add(this.lstVwVectors);
            this.splitContainerVectors.Panel1.Controls.Add(this.toolStrip4);
            // 
            // splitContainerVectors.Panel2
            // 
            resources.ApplyResources(this.splitContainerVectors.Panel2, "splitContainerVectors.Panel2");
            this.splitContainerVectors.Panel2.Controls.Add(this.grpBxSourceVector);
            this.splitContainerVectors.Panel2.Controls.Add(this.grpBxVectorCalculate);
            this.splitContainerVectors.Panel2.Controls.Add(this.grpBxRealVectorSourceChain);
            this.splitContainerVectors.Panel2.Controls.Add(this.grpBxSamples);
            this.splitContainerVectors.Panel2.Controls.Add(this.grpBxVectorParameters);
            // 
            // lstVwVectors
            // 
            this.lstVwVectors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lstVwVectors.ContextMenuStrip = this.cntxtMnuStrpVectorList;
            resources.ApplyResources(this.lstVwVectors, "lstVwVectors");
            this.lstVwVectors.FullRowSelect = true;
            this.lstVwVectors.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstVwVectors.HideSelection = false;
            this.lstVwVectors.Name = "lstVwVectors";
            this.lstVwVectors.SmallImageList = this.imageList1;
            this.lstVwVectors.UseCompatibleStateImageBehavior = false;
            this.lstVwVectors.View = System.Windows.Forms.View.Details;
            this.lstVwVectors.SelectedIndexChanged += new System.EventHandler(this.lstVwVectors_SelectedIndexChanged);
            this.lstVwVectors.Resize += new System.EventHandler(this.lstVwVectors_Resize);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // cntxtMnuStrpVectorList
            // 
            this.cntxtMnuStrpVectorList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpCntxtMnuItmAddRealVector,
            this.tlStrpCntxtMnuItmAddCalculatedVector,
            this.tlStrpCntxtMnuItmAddAvarageVector,
            this.tlStrpCntxtMnuItmAddVirtualVector,
            this.toolStripSeparator2,
            this.cntxtMnuItmDeleteVector});
            this.cntxtMnuStrpVectorList.Name = "cntxtMnuStrpVectorList";
            resources.ApplyResources(this.cntxtMnuStrpVectorList, "cntxtMnuStrpVectorList");
            // 
            // tlStrpCntxtMnuItmAddRealVector
            // 
            this.tlStrpCntxtMnuItmAddRealVector.Name = "tlStrpCntxtMnuItmAddRealVector";
            resources.ApplyResources(this.tlStrpCntxtMnuItmAddRealVector, "tlStrpCntxtMnuItmAddRealVector");
            this.tlStrpCntxtMnuItmAddRealVector.Click += new System.EventHandler(this.tlStrpMnuItmAddRealVectors_Click);
            // 
            // tlStrpCntxtMnuItmAddCalculatedVector
            // 
            this.tlStrpCntxtMnuItmAddCalculatedVector.Name = "tlStrpCntxtMnuItmAddCalculatedVector";
            resources.ApplyResources(this.tlStrpCntxtMnuItmAddCalculatedVector, "tlStrpCntxtMnuItmAddCalculatedVector");
            // 
            // tlStrpCntxtMnuItmAddAvarageVector
            // 
            this.tlStrpCntxtMnuItmAddAvarageVector.Name = "tlStrpCntxtMnuItmAddAvarageVector";
            resources.ApplyResources(this.tlStrpCntxtMnuItmAddAvarageVector, "tlStrpCntxtMnuItmAddAvarageVector");
            this.tlStrpCntxtMnuItmAddAvarageVector.Click += new System.EventHandler(this.tlStrpMnuItmAddAvarageVector_Click);
            // 
            // tlStrpCntxtMnuItmAddVirtualVector
            // 
            this.tlStrpCntxtMnuItmAddVirtualVector.Name = "tlStrpCntxtMnuItmAddVirtualVector";
            resources.ApplyResources(this.tlStrpCntxtMnuItmAddVirtualVector, "tlStrpCntxtMnuItmAddVirtualVector");
            this.tlStrpCntxtMnuItmAddVirtualVector.Click += new System.EventHandler(this.tlStrpMnuItmAddVirtualVector_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // cntxtMnuItmDeleteVector
            // 
            this.cntxtMnuItmDeleteVector.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.cntxtMnuItmDeleteVector, "cntxtMnuItmDeleteVector");
            this.cntxtMnuItmDeleteVector.Name = "cntxtMnuItmDeleteVector";
            this.cntxtMnuItmDeleteVector.Click += new System.EventHandler(this.tlStrpBtnRemoveVector_Click);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpBtnRemoveProtect,
            this.tlStrpBtnUpVector,
            this.tlStrpBtnDownVector,
            this.tlStrpBtnVectorNominalGroups});
            resources.ApplyResources(this.toolStrip4, "toolStrip4");
            this.toolStrip4.Name = "toolStrip4";
            // 
            // tlStrpBtnRemoveProtect
            // 
            this.tlStrpBtnRemoveProtect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tlStrpBtnRemoveProtect, "tlStrpBtnRemoveProtect");
            this.tlStrpBtnRemoveProtect.Name = "tlStrpBtnRemoveProtect";
            this.tlStrpBtnRemoveProtect.Click += new System.EventHandler(this.tlStrpBtnRemoveVector_Click);
            // 
            // tlStrpBtnUpVector
            // 
            this.tlStrpBtnUpVector.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnUpVector.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.tlStrpBtnUpVector, "tlStrpBtnUpVector");
            this.tlStrpBtnUpVector.Name = "tlStrpBtnUpVector";
            this.tlStrpBtnUpVector.Click += new System.EventHandler(this.tlStrpBtnUpVector_Click);
            // 
            // tlStrpBtnDownVector
            // 
            this.tlStrpBtnDownVector.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnDownVector.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.tlStrpBtnDownVector, "tlStrpBtnDownVector");
            this.tlStrpBtnDownVector.Name = "tlStrpBtnDownVector";
            this.tlStrpBtnDownVector.Click += new System.EventHandler(this.tlStrpBtnDownVector_Click);
            // 
            // tlStrpBtnVectorNominalGroups
            // 
            this.tlStrpBtnVectorNominalGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnVectorNominalGroups.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Group;
            resources.ApplyResources(this.tlStrpBtnVectorNominalGroups, "tlStrpBtnVectorNominalGroups");
            this.tlStrpBtnVectorNominalGroups.Name = "tlStrpBtnVectorNominalGroups";
            this.tlStrpBtnVectorNominalGroups.Click += new System.EventHandler(this.ellpsCellNominalGroup_EllipsisClick);
            // 
            // grpBxSourceVector
            // 
            this.grpBxSourceVector.Controls.Add(this.label14);
            this.grpBxSourceVector.Controls.Add(this.cmbBxSourceVector);
            resources.ApplyResources(this.grpBxSourceVector, "grpBxSourceVector");
            this.grpBxSourceVector.Name = "grpBxSourceVector";
            this.grpBxSourceVector.TabStop = false;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // cmbBxSourceVector
            // 
            this.cmbBxSourceVector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbBxSourceVector, "cmbBxSourceVector");
            this.cmbBxSourceVector.FormattingEnabled = true;
            this.cmbBxSourceVector.Name = "cmbBxSourceVector";
            // 
            // grpBxVectorCalculate
            // 
            this.grpBxVectorCalculate.Controls.Add(this.label8);
            this.grpBxVectorCalculate.Controls.Add(this.dtGrdVectorFunctionOperands);
            this.grpBxVectorCalculate.Controls.Add(this.label7);
            this.grpBxVectorCalculate.Controls.Add(this.cmbBxVectorFunction);
            resources.ApplyResources(this.grpBxVectorCalculate, "grpBxVectorCalculate");
            this.grpBxVectorCalculate.Name = "grpBxVectorCalculate";
            this.grpBxVectorCalculate.TabStop = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // dtGrdVectorFunctionOperands
            // 
            this.dtGrdVectorFunctionOperands.AllowUserToAddRows = false;
            this.dtGrdVectorFunctionOperands.AllowUserToDeleteRows = false;
            this.dtGrdVectorFunctionOperands.AllowUserToOrderColumns = true;
            this.dtGrdVectorFunctionOperands.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dtGrdVectorFunctionOperands, "dtGrdVectorFunctionOperands");
            this.dtGrdVectorFunctionOperands.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVectorFunctionOperands.ColumnHeadersVisible = false;
            this.dtGrdVectorFunctionOperands.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewComboBoxColumn1});
            this.dtGrdVectorFunctionOperands.MultiSelect = false;
            this.dtGrdVectorFunctionOperands.Name = "dtGrdVectorFunctionOperands";
            this.dtGrdVectorFunctionOperands.RowHeadersVisible = false;
            this.dtGrdVectorFunctionOperands.RowTemplate.Height = 20;
            this.dtGrdVectorFunctionOperands.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVectorFunctionOperands_CellEndEdit);
            this.dtGrdVectorFunctionOperands.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVectorFunctionOperands_CellParsing);
            this.dtGrdVectorFunctionOperands.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVectorFunctionOperands_CellValidating);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.NullValue = null;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cmbBxVectorFunction
            // 
            this.cmbBxVectorFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxVectorFunction.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxVectorFunction, "cmbBxVectorFunction");
            this.cmbBxVectorFunction.Name = "cmbBxVectorFunction";
            this.cmbBxVectorFunction.SelectionChangeCommitted += new System.EventHandler(this.cmbBxVectorFunction_SelectionChangeCommitted);
            // 
            // grpBxRealVectorSourceChain
            // 
            this.grpBxRealVectorSourceChain.Controls.Add(this.label13);
            this.grpBxRealVectorSourceChain.Controls.Add(this.label12);
            this.grpBxRealVectorSourceChain.Controls.Add(this.cmbBxRealVectorHarmonicNumber);
            this.grpBxRealVectorSourceChain.Controls.Add(this.cmbBxRealVectorSourceChain);
            resources.ApplyResources(this.grpBxRealVectorSourceChain, "grpBxRealVectorSourceChain");
            this.grpBxRealVectorSourceChain.Name = "grpBxRealVectorSourceChain";
            this.grpBxRealVectorSourceChain.TabStop = false;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cmbBxRealVectorHarmonicNumber
            // 
            this.cmbBxRealVectorHarmonicNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxRealVectorHarmonicNumber.FormattingEnabled = true;
            this.cmbBxRealVectorHarmonicNumber.Items.AddRange(new object[] {
            resources.GetString("cmbBxRealVectorHarmonicNumber.Items"),
            resources.GetString("cmbBxRealVectorHarmonicNumber.Items1"),
            resources.GetString("cmbBxRealVectorHarmonicNumber.Items2"),
            resources.GetString("cmbBxRealVectorHarmonicNumber.Items3"),
            resources.GetString("cmbBxRealVectorHarmonicNumber.Items4"),
            resources.GetString("cmbBxRealVectorHarmonicNumber.Items5"),
            resources.GetString("cmbBxRealVectorHarmonicNumber.Items6")});
            resources.ApplyResources(this.cmbBxRealVectorHarmonicNumber, "cmbBxRealVectorHarmonicNumber");
            this.cmbBxRealVectorHarmonicNumber.Name = "cmbBxRealVectorHarmonicNumber";
            this.cmbBxRealVectorHarmonicNumber.SelectedIndexChanged += new System.EventHandler(this.cmbBxRealVectorHarmonicNumber_SelectedIndexChanged);
            // 
            // cmbBxRealVectorSourceChain
            // 
            this.cmbBxRealVectorSourceChain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbBxRealVectorSourceChain, "cmbBxRealVectorSourceChain");
            this.cmbBxRealVectorSourceChain.FormattingEnabled = true;
            this.cmbBxRealVectorSourceChain.Name = "cmbBxRealVectorSourceChain";
            // 
            // grpBxSamples
            // 
            this.grpBxSamples.Controls.Add(this.chkBxVectorSamplesDiffProtectUsing);
            this.grpBxSamples.Controls.Add(this.rdBtnVectorSamplesManualSetting);
            this.grpBxSamples.Controls.Add(this.rdBtnVectorSamplesAutoSetting);
            this.grpBxSamples.Controls.Add(this.lblVectorSamplesCount);
            this.grpBxSamples.Controls.Add(this.label15);
            this.grpBxSamples.Controls.Add(this.label6);
            this.grpBxSamples.Controls.Add(this.chkLstBxSamples);
            resources.ApplyResources(this.grpBxSamples, "grpBxSamples");
            this.grpBxSamples.Name = "grpBxSamples";
            this.grpBxSamples.TabStop = false;
            // 
            // chkBxVectorSamplesDiffProtectUsing
            // 
            resources.ApplyResources(this.chkBxVectorSamplesDiffProtectUsing, "chkBxVectorSamplesDiffProtectUsing");
            this.chkBxVectorSamplesDiffProtectUsing.Name = "chkBxVectorSamplesDiffProtectUsing";
            this.chkBxVectorSamplesDiffProtectUsing.UseVisualStyleBackColor = true;
            this.chkBxVectorSamplesDiffProtectUsing.Click += new System.EventHandler(this.rdBtnVectorSamplesAutoSetting_Click);
            // 
            // rdBtnVectorSamplesManualSetting
            // 
            resources.ApplyResources(this.rdBtnVectorSamplesManualSetting, "rdBtnVectorSamplesManualSetting");
            this.rdBtnVectorSamplesManualSetting.Name = "rdBtnVectorSamplesManualSetting";
            this.rdBtnVectorSamplesManualSetting.TabStop = true;
            this.rdBtnVectorSamplesManualSetting.UseVisualStyleBackColor = true;
            this.rdBtnVectorSamplesManualSetting.CheckedChanged += new System.EventHandler(this.rdBtnVectorSamplesManualSetting_CheckedChanged);
            this.rdBtnVectorSamplesManualSetting.Click += new System.EventHandler(this.rdBtnVectorSamplesAutoSetting_Click);
            // 
            // rdBtnVectorSamplesAutoSetting
            // 
            resources.ApplyResources(this.rdBtnVectorSamplesAutoSetting, "rdBtnVectorSamplesAutoSetting");
            this.rdBtnVectorSamplesAutoSetting.Name = "rdBtnVectorSamplesAutoSetting";
            this.rdBtnVectorSamplesAutoSetting.TabStop = true;
            this.rdBtnVectorSamplesAutoSetting.UseVisualStyleBackColor = true;
            this.rdBtnVectorSamplesAutoSetting.CheckedChanged += new System.EventHandler(this.rdBtnVectorSamplesAutoSetting_CheckedChanged);
            this.rdBtnVectorSamplesAutoSetting.Click += new System.EventHandler(this.rdBtnVectorSamplesAutoSetting_Click);
            // 
            // lblVectorSamplesCount
            // 
            resources.ApplyResources(this.lblVectorSamplesCount, "lblVectorSamplesCount");
            this.lblVectorSamplesCount.Name = "lblVectorSamplesCount";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // chkLstBxSamples
            // 
            this.chkLstBxSamples.CheckOnClick = true;
            resources.ApplyResources(this.chkLstBxSamples, "chkLstBxSamples");
            this.chkLstBxSamples.FormattingEnabled = true;
            this.chkLstBxSamples.Items.AddRange(new object[] {
            resources.GetString("chkLstBxSamples.Items"),
            resources.GetString("chkLstBxSamples.Items1"),
            resources.GetString("chkLstBxSamples.Items2"),
            resources.GetString("chkLstBxSamples.Items3"),
            resources.GetString("chkLstBxSamples.Items4"),
            resources.GetString("chkLstBxSamples.Items5"),
            resources.GetString("chkLstBxSamples.Items6"),
            resources.GetString("chkLstBxSamples.Items7"),
            resources.GetString("chkLstBxSamples.Items8"),
            resources.GetString("chkLstBxSamples.Items9"),
            resources.GetString("chkLstBxSamples.Items10"),
            resources.GetString("chkLstBxSamples.Items11"),
            resources.GetString("chkLstBxSamples.Items12"),
            resources.GetString("chkLstBxSamples.Items13"),
            resources.GetString("chkLstBxSamples.Items14"),
            resources.GetString("chkLstBxSamples.Items15"),
            resources.GetString("chkLstBxSamples.Items16"),
            resources.GetString("chkLstBxSamples.Items17"),
            resources.GetString("chkLstBxSamples.Items18"),
            resources.GetString("chkLstBxSamples.Items19"),
            resources.GetString("chkLstBxSamples.Items20"),
            resources.GetString("chkLstBxSamples.Items21"),
            resources.GetString("chkLstBxSamples.Items22"),
            resources.GetString("chkLstBxSamples.Items23")});
            this.chkLstBxSamples.MultiColumn = true;
            this.chkLstBxSamples.Name = "chkLstBxSamples";
            this.chkLstBxSamples.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkLstBxSamples_ItemCheck);
            // 
            // grpBxVectorParameters
            // 
            this.grpBxVectorParameters.Controls.Add(this.dataGrdVwVectorParameters);
            resources.ApplyResources(this.grpBxVectorParameters, "grpBxVectorParameters");
            this.grpBxVectorParameters.Name = "grpBxVectorParameters";
            this.grpBxVectorParameters.TabStop = false;
            // 
            // dataGrdVwVectorParameters
            // 
            this.dataGrdVwVectorParameters.AllowUserToAddRows = false;
            this.dataGrdVwVectorParameters.AllowUserToDeleteRows = false;
            this.dataGrdVwVectorParameters.AllowUserToResizeRows = false;
            this.dataGrdVwVectorParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrdVwVectorParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column4});
            resources.ApplyResources(this.dataGrdVwVectorParameters, "dataGrdVwVectorParameters");
            this.dataGrdVwVectorParameters.MultiSelect = false;
            this.dataGrdVwVectorParameters.Name = "dataGrdVwVectorParameters";
            this.dataGrdVwVectorParameters.RowHeadersVisible = false;
            this.dataGrdVwVectorParameters.RowTemplate.Height = 20;
            this.dataGrdVwVectorParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrdVwVectorParameters_CellEndEdit);
            this.dataGrdVwVectorParameters.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGrdVwVectorParameters_CellParsing);
            this.dataGrdVwVectorParameters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGrdVwVectorParameters_CellValidating);
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Column3.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.splitContainerChains);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.panel1.Name = "panel1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.splitContainerVectors);
            this.panel2.Controls.Add(this.toolStrip2);
            this.panel2.Name = "panel2";
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2});
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // toolStripLabel2
            // 
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            this.toolStripLabel2.Name = "toolStripLabel2";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn2.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle9.NullValue = null;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTextBoxColumn3.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle10.NullValue = null;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewTextBoxColumn4.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column6.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle13.NullValue = null;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle13;
            this.Column5.Frozen = true;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AnalogInputsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "AnalogInputsForm";
            this.splitContainerChains.Panel1.ResumeLayout(false);
            this.splitContainerChains.Panel1.PerformLayout();
            this.splitContainerChains.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerChains)).EndInit();
            this.splitContainerChains.ResumeLayout(false);
            this.cntxtMnuStrpChainList.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.grpBxDecimationChain.ResumeLayout(false);
            this.grpBxDecimationChain.PerformLayout();
            this.grpBxChainCalculate.ResumeLayout(false);
            this.grpBxChainCalculate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdChainFunctionOperands)).EndInit();
            this.grpBxRealChainAnalogInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwAnalogInputs)).EndInit();
            this.grpBxRealChainSignalSource.ResumeLayout(false);
            this.grpBxRealChainSignalSource.PerformLayout();
            this.grpBxChainParameters.ResumeLayout(false);
            this.splitContainerVectors.Panel1.ResumeLayout(false);
            this.splitContainerVectors.Panel1.PerformLayout();
            this.splitContainerVectors.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerVectors)).EndInit();
            this.splitContainerVectors.ResumeLayout(false);
            this.cntxtMnuStrpVectorList.ResumeLayout(false);
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.grpBxSourceVector.ResumeLayout(false);
            this.grpBxSourceVector.PerformLayout();
            this.grpBxVectorCalculate.ResumeLayout(false);
            this.grpBxVectorCalculate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVectorFunctionOperands)).EndInit();
            this.grpBxRealVectorSourceChain.ResumeLayout(false);
            this.grpBxRealVectorSourceChain.PerformLayout();
            this.grpBxSamples.ResumeLayout(false);
            this.grpBxSamples.PerformLayout();
            this.grpBxVectorParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwVectorParameters)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
