namespace Melrevio.CZGForms.Views {
	public partial class ChainsView2 : CzgDocumentView2, IChainsView2, IView {
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChainsView2));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.lstVwChains = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.createCalculatedChainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.tlStrpMnuItmCreateLinearChain = new System.Windows.Forms.ToolStripMenuItem();
			this.tlStrpMnuItmToNominal = new System.Windows.Forms.ToolStripMenuItem();
			this.tlStrpMnuItmAddPhases = new System.Windows.Forms.ToolStripMenuItem();
			this.calculateChainsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUCF = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCreateVirtualChain = new System.Windows.Forms.ToolStripMenuItem();
			this.tlStrpMnuItmAddEnableChainsImosSignal = new System.Windows.Forms.ToolStripMenuItem();
			this.cntxMnuItmCreateVirtualChain = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbAddChain = new System.Windows.Forms.ToolStripSplitButton();
			this.miCreateRealSignal = new System.Windows.Forms.ToolStripMenuItem();
			this.miCreateCalcSignal = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.miAddSignals = new System.Windows.Forms.ToolStripMenuItem();
			this.miSubtractSignals = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.miCreateVirtualSignal = new System.Windows.Forms.ToolStripMenuItem();
			this.tlStrpBtnRemoveChain = new System.Windows.Forms.ToolStripButton();
			this.tsBtnUp = new System.Windows.Forms.ToolStripButton();
			this.tsBtnDown = new System.Windows.Forms.ToolStripButton();
			this.tsFreqGroup = new System.Windows.Forms.ToolStripButton();
			this.tsBtnAnalogSignalGroups = new System.Windows.Forms.ToolStripButton();
			this.tsbCreateTelemetryChain = new System.Windows.Forms.ToolStripButton();
			this.vectorGroupCorrectorButton = new System.Windows.Forms.ToolStripButton();
			this.pnlChainParameters = new System.Windows.Forms.Panel();
			this.gbASU = new System.Windows.Forms.GroupBox();
			this.panel9 = new System.Windows.Forms.Panel();
			this.propViewRangeLimits = new Melrevio.CZGForms.Controls.PropertiesView();
			this.panel8 = new System.Windows.Forms.Panel();
			this.checkBoxUseRange = new System.Windows.Forms.CheckBox();
			this.btnEditLimitsRange = new System.Windows.Forms.Button();
			this.propViewAsuParams = new Melrevio.CZGForms.Controls.PropertiesView();
			this.panel7 = new System.Windows.Forms.Panel();
			this.gbOscill = new System.Windows.Forms.GroupBox();
			this.propViewOscill = new Melrevio.CZGForms.Controls.PropertiesView();
			this.gbTelemetrySignal = new System.Windows.Forms.GroupBox();
			this.panel15 = new System.Windows.Forms.Panel();
			this.panel13 = new System.Windows.Forms.Panel();
			this.cbVirtualAnalog = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panel14 = new System.Windows.Forms.Panel();
			this.cbVirtualAnalogInput = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.grpBxCreatingVector = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.chkBxCreatingVector = new System.Windows.Forms.CheckBox();
			this.lblHarmonicForCreatingVector = new System.Windows.Forms.Label();
			this.cmbBxHarmonicForCreatingVector = new System.Windows.Forms.ComboBox();
			this.lblSampleForCreatingVector = new System.Windows.Forms.Label();
			this.cmbBxSampleForCreatingVector = new System.Windows.Forms.ComboBox();
			this.grpBxVirtualChainSourceChain = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label5 = new System.Windows.Forms.Label();
			this.txtBxVirtualSrcChain = new System.Windows.Forms.TextBox();
			this.grpBxCalcChainFunction = new System.Windows.Forms.GroupBox();
			this.panel12 = new System.Windows.Forms.Panel();
			this.panel11 = new System.Windows.Forms.Panel();
			this.dtGrdVwChainFunctionParameters = new System.Windows.Forms.DataGridView();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label4 = new System.Windows.Forms.Label();
			this.panel10 = new System.Windows.Forms.Panel();
			this.chainFunctionDescriptionLabel = new System.Windows.Forms.Label();
			this.txtBxChainFunction = new System.Windows.Forms.RichTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.grpBxRealChainAnalogInputs = new System.Windows.Forms.GroupBox();
			this.dtGrdVwAnalogInputs = new System.Windows.Forms.DataGridView();
			this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column10 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.grpBxRealChainSignal = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.comboBoxSensorOutputDiapason = new System.Windows.Forms.ComboBox();
			this.chkBxReverseCurrent = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.panel16 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.cmbBxSensorOutputs = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.cbASDU = new System.Windows.Forms.ComboBox();
			this.labelSV = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cmbBxSensors = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.grpBxGeneralParameters = new System.Windows.Forms.GroupBox();
			this.propViewChainGeneralParameters = new Melrevio.CZGForms.Controls.PropertiesView();
			this.vectorGroupCorrectorControl = new Melrevio.CZGForms.Controls.VectorGroupCorrectorControl();
			this.actCreateLinearChainGroup1 = new Crad.Windows.Forms.Actions.Action();
			this.actCreateLinearChainGroup11 = new Crad.Windows.Forms.Actions.Action();
			this.actCreateToNominalChain = new Crad.Windows.Forms.Actions.Action();
			this.actMultiplyChainByNumber = new Crad.Windows.Forms.Actions.Action();
			this.actEnableChainFromIMOS = new Crad.Windows.Forms.Actions.Action();
			this.actCreateUCF = new Crad.Windows.Forms.Actions.Action();
			this.actRemoveChainPhases = new Crad.Windows.Forms.Actions.Action();
			this.actAddRealChian = new Crad.Windows.Forms.Actions.Action();
			this.actMoveChainsUp = new Crad.Windows.Forms.Actions.Action();
			this.actMoveChainsDown = new Crad.Windows.Forms.Actions.Action();
			this.actEditFrequencyGroups = new Crad.Windows.Forms.Actions.Action();
			this.bindingSrcSensorOutputs = new System.Windows.Forms.BindingSource(this.components);
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
			this.actCreateCalcSignal = new Crad.Windows.Forms.Actions.Action();
			this.actAddSignals = new Crad.Windows.Forms.Actions.Action();
			this.actSubtractSignals = new Crad.Windows.Forms.Actions.Action();
			this.actionCreateVirtualCalcChain = new Crad.Windows.Forms.Actions.Action();
			this.actAddEnableChainsFromImos = new Crad.Windows.Forms.Actions.Action();
			this.actCreateVirtualSignal = new Crad.Windows.Forms.Actions.Action();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.pnlChainParameters.SuspendLayout();
			this.gbASU.SuspendLayout();
			this.panel9.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel7.SuspendLayout();
			this.gbOscill.SuspendLayout();
			this.gbTelemetrySignal.SuspendLayout();
			this.panel15.SuspendLayout();
			this.panel13.SuspendLayout();
			this.panel14.SuspendLayout();
			this.grpBxCreatingVector.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.grpBxVirtualChainSourceChain.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.grpBxCalcChainFunction.SuspendLayout();
			this.panel12.SuspendLayout();
			this.panel11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtGrdVwChainFunctionParameters)).BeginInit();
			this.panel10.SuspendLayout();
			this.grpBxRealChainAnalogInputs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtGrdVwAnalogInputs)).BeginInit();
			this.grpBxRealChainSignal.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel16.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.grpBxGeneralParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSrcSensorOutputs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.lstVwChains);
			this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.pnlChainParameters);
			this.splitContainer1.Panel2.Controls.Add(this.vectorGroupCorrectorControl);
			// 
			// lstVwChains
			// 
			resources.ApplyResources(this.lstVwChains, "lstVwChains");
			this.lstVwChains.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.lstVwChains.ContextMenuStrip = this.contextMenuStrip1;
			this.lstVwChains.FullRowSelect = true;
			this.lstVwChains.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstVwChains.HideSelection = false;
			this.lstVwChains.Name = "lstVwChains";
			this.lstVwChains.OwnerDraw = true;
			this.lstVwChains.UseCompatibleStateImageBehavior = false;
			this.lstVwChains.View = System.Windows.Forms.View.Details;
			this.lstVwChains.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstVwChains_DrawItem);
			this.lstVwChains.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lstVwChains_DrawSubItem);
			this.lstVwChains.SelectedIndexChanged += new System.EventHandler(this.lstVwChains_SelectedIndexChanged);
			this.lstVwChains.SizeChanged += new System.EventHandler(this.lstVwChains_SizeChanged);
			this.lstVwChains.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstVwChains_KeyDown);
			this.lstVwChains.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstVwChains_MouseClick);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createCalculatedChainToolStripMenuItem,
            this.cntxMnuItmCreateVirtualChain,
            this.toolStripMenuItem1});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// createCalculatedChainToolStripMenuItem
			// 
			this.actionList1.SetAction(this.createCalculatedChainToolStripMenuItem, this.actCreateCalcSignal);
			this.createCalculatedChainToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.tlStrpMnuItmCreateLinearChain,
            this.tlStrpMnuItmToNominal,
            this.tlStrpMnuItmAddPhases,
            this.calculateChainsToolStripMenuItem,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItemUCF,
            this.toolStripMenuItemCreateVirtualChain,
            this.tlStrpMnuItmAddEnableChainsImosSignal});
            this.createCalculatedChainToolStripMenuItem.Image = global::Melrevio.CZGForms.Properties.Resources.CalcChain;
            resources.ApplyResources(this.createCalculatedChainToolStripMenuItem, "createCalculatedChainToolStripMenuItem");
            this.createCalculatedChainToolStripMenuItem.Name = "createCalculatedChainToolStripMenuItem";
            // 
            // toolStripMenuItem5
            // 
            this.actionList1.SetAction(this.toolStripMenuItem5, this.actCreateLinearChainGroup1);
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // tlStrpMnuItmCreateLinearChain
            // 
            this.actionList1.SetAction(this.tlStrpMnuItmCreateLinearChain, this.actCreateLinearChainGroup11);
            this.tlStrpMnuItmCreateLinearChain.Name = "tlStrpMnuItmCreateLinearChain";
            resources.ApplyResources(this.tlStrpMnuItmCreateLinearChain, "tlStrpMnuItmCreateLinearChain");
            // 
            // tlStrpMnuItmToNominal
            // 
            this.actionList1.SetAction(this.tlStrpMnuItmToNominal, this.actCreateToNominalChain);
            this.tlStrpMnuItmToNominal.Name = "tlStrpMnuItmToNominal";
            resources.ApplyResources(this.tlStrpMnuItmToNominal, "tlStrpMnuItmToNominal");
            // 
            // tlStrpMnuItmAddPhases
            // 
            this.actionList1.SetAction(this.tlStrpMnuItmAddPhases, this.actAddSignals);
            this.tlStrpMnuItmAddPhases.Name = "tlStrpMnuItmAddPhases";
            resources.ApplyResources(this.tlStrpMnuItmAddPhases, "tlStrpMnuItmAddPhases");
            // 
            // calculateChainsToolStripMenuItem
            // 
            this.actionList1.SetAction(this.calculateChainsToolStripMenuItem, this.actSubtractSignals);
            this.calculateChainsToolStripMenuItem.Name = "calculateChainsToolStripMenuItem";
            resources.ApplyResources(this.calculateChainsToolStripMenuItem, "calculateChainsToolStripMenuItem");
            // 
            // toolStripMenuItem2
            // 
            this.actionList1.SetAction(this.toolStripMenuItem2, this.actMultiplyChainByNumber);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // toolStripMenuItem3
            // 
            this.actionList1.SetAction(this.toolStripMenuItem3, this.actEnableChainFromIMOS);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItemUCF
            // 
            this.actionList1.SetAction(this.toolStripMenuItemUCF, this.actCreateUCF);
            this.toolStripMenuItemUCF.Name = "toolStripMenuItemUCF";
            resources.ApplyResources(this.toolStripMenuItemUCF, "toolStripMenuItemUCF");
            // 
            // toolStripMenuItemCreateVirtualChain
            // 
            this.actionList1.SetAction(this.toolStripMenuItemCreateVirtualChain, this.actionCreateVirtualCalcChain);
            this.toolStripMenuItemCreateVirtualChain.Name = "toolStripMenuItemCreateVirtualChain";
            resources.ApplyResources(this.toolStripMenuItemCreateVirtualChain, "toolStripMenuItemCreateVirtualChain");
            // 
            // tlStrpMnuItmAddEnableChainsImosSignal
            // 
            this.actionList1.SetAction(this.tlStrpMnuItmAddEnableChainsImosSignal, this.actAddEnableChainsFromImos);
            this.tlStrpMnuItmAddEnableChainsImosSignal.Name = "tlStrpMnuItmAddEnableChainsImosSignal";
            resources.ApplyResources(this.tlStrpMnuItmAddEnableChainsImosSignal, "tlStrpMnuItmAddEnableChainsImosSignal");
            // 
            // cntxMnuItmCreateVirtualChain
            // 
            this.actionList1.SetAction(this.cntxMnuItmCreateVirtualChain, this.actCreateVirtualSignal);
            this.cntxMnuItmCreateVirtualChain.Name = "cntxMnuItmCreateVirtualChain";
            resources.ApplyResources(this.cntxMnuItmCreateVirtualChain, "cntxMnuItmCreateVirtualChain");
            // 
            // toolStripMenuItem1
            // 
            this.actionList1.SetAction(this.toolStripMenuItem1, this.actRemoveChainPhases);
            this.toolStripMenuItem1.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddChain,
            this.tlStrpBtnRemoveChain,
            this.tsBtnUp,
            this.tsBtnDown,
            this.tsFreqGroup,
            this.tsBtnAnalogSignalGroups,
            this.tsbCreateTelemetryChain,
            this.vectorGroupCorrectorButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbAddChain
            // 
            this.tsbAddChain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddChain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCreateRealSignal,
            this.miCreateCalcSignal,
            this.miCreateVirtualSignal});
            this.tsbAddChain.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsbAddChain, "tsbAddChain");
            this.tsbAddChain.Name = "tsbAddChain";
            this.tsbAddChain.ButtonClick += new System.EventHandler(this.tsbAddChain_ButtonClick);
            // 
            // miCreateRealSignal
            // 
            this.actionList1.SetAction(this.miCreateRealSignal, this.actAddRealChian);
            this.miCreateRealSignal.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Real;
            resources.ApplyResources(this.miCreateRealSignal, "miCreateRealSignal");
            this.miCreateRealSignal.Name = "miCreateRealSignal";
            // 
            // miCreateCalcSignal
            // 
            this.actionList1.SetAction(this.miCreateCalcSignal, this.actCreateCalcSignal);
            this.miCreateCalcSignal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.miAddSignals,
            this.miSubtractSignals,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12});
            this.miCreateCalcSignal.Image = global::Melrevio.CZGForms.Properties.Resources.CalcChain;
            resources.ApplyResources(this.miCreateCalcSignal, "miCreateCalcSignal");
            this.miCreateCalcSignal.Name = "miCreateCalcSignal";
            // 
            // toolStripMenuItem4
            // 
            this.actionList1.SetAction(this.toolStripMenuItem4, this.actCreateLinearChainGroup1);
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // toolStripMenuItem6
            // 
            this.actionList1.SetAction(this.toolStripMenuItem6, this.actCreateLinearChainGroup11);
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // toolStripMenuItem7
            // 
            this.actionList1.SetAction(this.toolStripMenuItem7, this.actCreateToNominalChain);
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // miAddSignals
            // 
            this.actionList1.SetAction(this.miAddSignals, this.actAddSignals);
            this.miAddSignals.Name = "miAddSignals";
            resources.ApplyResources(this.miAddSignals, "miAddSignals");
            // 
            // miSubtractSignals
            // 
            this.actionList1.SetAction(this.miSubtractSignals, this.actSubtractSignals);
            this.miSubtractSignals.Name = "miSubtractSignals";
            resources.ApplyResources(this.miSubtractSignals, "miSubtractSignals");
            // 
            // toolStripMenuItem8
            // 
            this.actionList1.SetAction(this.toolStripMenuItem8, this.actMultiplyChainByNumber);
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // toolStripMenuItem9
            // 
            this.actionList1.SetAction(this.toolStripMenuItem9, this.actEnableChainFromIMOS);
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // toolStripMenuItem10
            // 
            this.actionList1.SetAction(this.toolStripMenuItem10, this.actCreateUCF);
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // toolStripMenuItem11
            // 
            this.actionList1.SetAction(this.toolStripMenuItem11, this.actionCreateVirtualCalcChain);
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            // 
            // toolStripMenuItem12
            // 
            this.actionList1.SetAction(this.toolStripMenuItem12, this.actAddEnableChainsFromImos);
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            // 
            // miCreateVirtualSignal
            // 
            this.actionList1.SetAction(this.miCreateVirtualSignal, this.actCreateVirtualSignal);
            this.miCreateVirtualSignal.Name = "miCreateVirtualSignal";
            resources.ApplyResources(this.miCreateVirtualSignal, "miCreateVirtualSignal");
            // 
            // tlStrpBtnRemoveChain
            // 
            this.actionList1.SetAction(this.tlStrpBtnRemoveChain, this.actRemoveChainPhases);
            this.tlStrpBtnRemoveChain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnRemoveChain.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.tlStrpBtnRemoveChain, "tlStrpBtnRemoveChain");
            this.tlStrpBtnRemoveChain.Name = "tlStrpBtnRemoveChain";
            // 
            // tsBtnUp
            // 
            this.actionList1.SetAction(this.tsBtnUp, this.actMoveChainsUp);
            this.tsBtnUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.tsBtnUp, "tsBtnUp");
            this.tsBtnUp.Name = "tsBtnUp";
            // 
            // tsBtnDown
            // 
            this.actionList1.SetAction(this.tsBtnDown, this.actMoveChainsDown);
            this.tsBtnDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.tsBtnDown, "tsBtnDown");
            this.tsBtnDown.Name = "tsBtnDown";
            // 
            // tsFreqGroup
            // 
            this.actionList1.SetAction(this.tsFreqGroup, this.actEditFrequencyGroups);
            this.tsFreqGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFreqGroup.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Group;
            resources.ApplyResources(this.tsFreqGroup, "tsFreqGroup");
            this.tsFreqGroup.Name = "tsFreqGroup";
            // 
            // tsBtnAnalogSignalGroups
            // 
            this.tsBtnAnalogSignalGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnAnalogSignalGroups.Image = global::Melrevio.CZGForms.Properties.Resources.shape_group;
            resources.ApplyResources(this.tsBtnAnalogSignalGroups, "tsBtnAnalogSignalGroups");
            this.tsBtnAnalogSignalGroups.Name = "tsBtnAnalogSignalGroups";
            this.tsBtnAnalogSignalGroups.Click += new System.EventHandler(this.toolStripButtonAnalogSignalGroups_Click);
            // 
            // tsbCreateTelemetryChain
            // 
            this.tsbCreateTelemetryChain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCreateTelemetryChain.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Telemetry;
            resources.ApplyResources(this.tsbCreateTelemetryChain, "tsbCreateTelemetryChain");
            this.tsbCreateTelemetryChain.Name = "tsbCreateTelemetryChain";
            this.tsbCreateTelemetryChain.Click += new System.EventHandler(this.tsbCreateTelemetryChain_Click);
            // 
            // vectorGroupCorrectorButton
            // 
            this.vectorGroupCorrectorButton.CheckOnClick = true;
            this.vectorGroupCorrectorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vectorGroupCorrectorButton.Image = global::Melrevio.CZGForms.Properties.Resources.clock_16;
            resources.ApplyResources(this.vectorGroupCorrectorButton, "vectorGroupCorrectorButton");
            this.vectorGroupCorrectorButton.Name = "vectorGroupCorrectorButton";
            this.vectorGroupCorrectorButton.Click += new System.EventHandler(this.vectorGroupCorrectorButton_Click);
            // 
            // pnlChainParameters
            // 
            resources.ApplyResources(this.pnlChainParameters, "pnlChainParameters");
            this.pnlChainParameters.Controls.Add(this.gbASU);
            this.pnlChainParameters.Controls.Add(this.panel7);
            this.pnlChainParameters.Name = "pnlChainParameters";
            // 
            // gbASU
            // 
            this.gbASU.Controls.Add(this.panel9);
            resources.ApplyResources(this.gbASU, "gbASU");
            this.gbASU.Name = "gbASU";
            this.gbASU.TabStop = false;
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Controls.Add(this.propViewRangeLimits);
            this.panel9.Controls.Add(this.panel8);
            this.panel9.Controls.Add(this.propViewAsuParams);
            this.panel9.Name = "panel9";
            // 
            // propViewRangeLimits
            // 
            this.propViewRangeLimits.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.propViewRangeLimits, "propViewRangeLimits");
            this.propViewRangeLimits.Name = "propViewRangeLimits";
            this.propViewRangeLimits.PropertyValueColumnWidth = 124;
            this.propViewRangeLimits.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.propViewRangeLimits.SelectedObject = null;
            this.propViewRangeLimits.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.propViewRangeLimits.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
            this.propViewRangeLimits.PropertyValueCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellFormattingEventArgs>(this.propViewRangeLimits_PropertyValueCellFormatting);
            this.propViewRangeLimits.PropertyValueCellParsing += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellParsingEventArgs>(this.propViewRangeLimits_PropertyValueCellParsing);
            this.propViewRangeLimits.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.propViewRangeLimits_PropertyValueCellValidating);
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.checkBoxUseRange);
            this.panel8.Controls.Add(this.btnEditLimitsRange);
            this.panel8.Name = "panel8";
            // 
            // checkBoxUseRange
            // 
            resources.ApplyResources(this.checkBoxUseRange, "checkBoxUseRange");
            this.checkBoxUseRange.Name = "checkBoxUseRange";
            this.checkBoxUseRange.UseVisualStyleBackColor = true;
            this.checkBoxUseRange.CheckedChanged += new System.EventHandler(this.checkBoxUseRange_CheckedChanged);
            // 
            // btnEditLimitsRange
            // 
            resources.ApplyResources(this.btnEditLimitsRange, "btnEditLimitsRange");
            this.btnEditLimitsRange.Name = "btnEditLimitsRange";
            this.btnEditLimitsRange.UseVisualStyleBackColor = true;
            this.btnEditLimitsRange.Click += new System.EventHandler(this.btnEditLimitsRange_Click);
            // 
            // propViewAsuParams
            // 
            resources.ApplyResources(this.propViewAsuParams, "propViewAsuParams");
            this.propViewAsuParams.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.propViewAsuParams.Name = "propViewAsuParams";
            this.propViewAsuParams.PropertyValueColumnWidth = 124;
            this.propViewAsuParams.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.propViewAsuParams.SelectedObject = null;
            this.propViewAsuParams.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.propViewAsuParams.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
            this.propViewAsuParams.PropertyValueCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellFormattingEventArgs>(this.propViewChainGeneralParameters_PropertyValueCellFormatting);
            this.propViewAsuParams.PropertyValueCellParsing += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellParsingEventArgs>(this.propViewChainGeneralParameters_PropertyValueCellParsing);
            this.propViewAsuParams.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.propViewChainGeneralParameters_PropertyValueCellValidating);
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Controls.Add(this.gbOscill);
            this.panel7.Controls.Add(this.gbTelemetrySignal);
            this.panel7.Controls.Add(this.grpBxCreatingVector);
            this.panel7.Controls.Add(this.grpBxVirtualChainSourceChain);
            this.panel7.Controls.Add(this.grpBxCalcChainFunction);
            this.panel7.Controls.Add(this.grpBxRealChainAnalogInputs);
            this.panel7.Controls.Add(this.grpBxRealChainSignal);
            this.panel7.Controls.Add(this.grpBxGeneralParameters);
            this.panel7.Name = "panel7";
            // 
            // gbOscill
            // 
            this.gbOscill.Controls.Add(this.propViewOscill);
            resources.ApplyResources(this.gbOscill, "gbOscill");
            this.gbOscill.Name = "gbOscill";
            this.gbOscill.TabStop = false;
            // 
            // propViewOscill
            // 
            this.propViewOscill.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.propViewOscill, "propViewOscill");
            this.propViewOscill.Name = "propViewOscill";
            this.propViewOscill.PropertyValueColumnWidth = 124;
            this.propViewOscill.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.propViewOscill.SelectedObject = null;
            this.propViewOscill.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.propViewOscill.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
            this.propViewOscill.PropertyValueCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellFormattingEventArgs>(this.propViewOscill_PropertyValueCellFormatting);
            this.propViewOscill.PropertyValueCellParsing += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellParsingEventArgs>(this.propViewOscill_PropertyValueCellParsing);
            this.propViewOscill.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.propViewOscill_PropertyValueCellValidating);
            // 
            // gbTelemetrySignal
            // 
            this.gbTelemetrySignal.Controls.Add(this.panel15);
            resources.ApplyResources(this.gbTelemetrySignal, "gbTelemetrySignal");
            this.gbTelemetrySignal.Name = "gbTelemetrySignal";
            this.gbTelemetrySignal.TabStop = false;
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.panel13);
            this.panel15.Controls.Add(this.panel14);
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.Name = "panel15";
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.cbVirtualAnalog);
            this.panel13.Controls.Add(this.label6);
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Name = "panel13";
            // 
            // cbVirtualAnalog
            // 
            resources.ApplyResources(this.cbVirtualAnalog, "cbVirtualAnalog");
            this.cbVirtualAnalog.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVirtualAnalog.FormattingEnabled = true;
            this.cbVirtualAnalog.Name = "cbVirtualAnalog";
            this.cbVirtualAnalog.SelectionChangeCommitted += new System.EventHandler(this.cbVirtualAnalog_SelectionChangeCommitted);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.cbVirtualAnalogInput);
            this.panel14.Controls.Add(this.label8);
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.Name = "panel14";
            // 
            // cbVirtualAnalogInput
            // 
            resources.ApplyResources(this.cbVirtualAnalogInput, "cbVirtualAnalogInput");
            this.cbVirtualAnalogInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVirtualAnalogInput.FormattingEnabled = true;
            this.cbVirtualAnalogInput.Name = "cbVirtualAnalogInput";
            this.cbVirtualAnalogInput.SelectionChangeCommitted += new System.EventHandler(this.cbVirtualAnalogInput_SelectionChangeCommitted);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // grpBxCreatingVector
            // 
            resources.ApplyResources(this.grpBxCreatingVector, "grpBxCreatingVector");
            this.grpBxCreatingVector.Controls.Add(this.tableLayoutPanel1);
            this.grpBxCreatingVector.Name = "grpBxCreatingVector";
            this.grpBxCreatingVector.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.chkBxCreatingVector, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblHarmonicForCreatingVector, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbBxHarmonicForCreatingVector, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSampleForCreatingVector, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbBxSampleForCreatingVector, 3, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // chkBxCreatingVector
            // 
            resources.ApplyResources(this.chkBxCreatingVector, "chkBxCreatingVector");
            this.tableLayoutPanel1.SetColumnSpan(this.chkBxCreatingVector, 4);
            this.chkBxCreatingVector.Name = "chkBxCreatingVector";
            this.chkBxCreatingVector.UseVisualStyleBackColor = true;
            // 
            // lblHarmonicForCreatingVector
            // 
            resources.ApplyResources(this.lblHarmonicForCreatingVector, "lblHarmonicForCreatingVector");
            this.lblHarmonicForCreatingVector.Name = "lblHarmonicForCreatingVector";
            // 
            // cmbBxHarmonicForCreatingVector
            // 
            this.cmbBxHarmonicForCreatingVector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxHarmonicForCreatingVector.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxHarmonicForCreatingVector, "cmbBxHarmonicForCreatingVector");
            this.cmbBxHarmonicForCreatingVector.Name = "cmbBxHarmonicForCreatingVector";
            this.cmbBxHarmonicForCreatingVector.SelectionChangeCommitted += new System.EventHandler(this.cmbBxHarmonicForCreatingVector_SelectionChangeCommitted);
            // 
            // lblSampleForCreatingVector
            // 
            resources.ApplyResources(this.lblSampleForCreatingVector, "lblSampleForCreatingVector");
            this.lblSampleForCreatingVector.Name = "lblSampleForCreatingVector";
            // 
            // cmbBxSampleForCreatingVector
            // 
            this.cmbBxSampleForCreatingVector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSampleForCreatingVector.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxSampleForCreatingVector, "cmbBxSampleForCreatingVector");
            this.cmbBxSampleForCreatingVector.Name = "cmbBxSampleForCreatingVector";
            this.cmbBxSampleForCreatingVector.SelectionChangeCommitted += new System.EventHandler(this.cmbBxSampleForCreatingVector_SelectionChangeCommitted);
            // 
            // grpBxVirtualChainSourceChain
            // 
            resources.ApplyResources(this.grpBxVirtualChainSourceChain, "grpBxVirtualChainSourceChain");
            this.grpBxVirtualChainSourceChain.Controls.Add(this.tableLayoutPanel2);
            this.grpBxVirtualChainSourceChain.Name = "grpBxVirtualChainSourceChain";
            this.grpBxVirtualChainSourceChain.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtBxVirtualSrcChain, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtBxVirtualSrcChain
            // 
            resources.ApplyResources(this.txtBxVirtualSrcChain, "txtBxVirtualSrcChain");
            this.txtBxVirtualSrcChain.Name = "txtBxVirtualSrcChain";
            this.txtBxVirtualSrcChain.ReadOnly = true;
            // 
            // grpBxCalcChainFunction
            // 
            this.grpBxCalcChainFunction.Controls.Add(this.panel12);
            resources.ApplyResources(this.grpBxCalcChainFunction, "grpBxCalcChainFunction");
            this.grpBxCalcChainFunction.Name = "grpBxCalcChainFunction";
            this.grpBxCalcChainFunction.TabStop = false;
            // 
            // panel12
            // 
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Controls.Add(this.panel11);
            this.panel12.Controls.Add(this.panel10);
            this.panel12.Name = "panel12";
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.dtGrdVwChainFunctionParameters);
            this.panel11.Controls.Add(this.label4);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // dtGrdVwChainFunctionParameters
            // 
            this.dtGrdVwChainFunctionParameters.AllowUserToAddRows = false;
            this.dtGrdVwChainFunctionParameters.AllowUserToDeleteRows = false;
            this.dtGrdVwChainFunctionParameters.AllowUserToResizeRows = false;
            this.dtGrdVwChainFunctionParameters.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwChainFunctionParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwChainFunctionParameters.ColumnHeadersVisible = false;
            this.dtGrdVwChainFunctionParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column4});
            resources.ApplyResources(this.dtGrdVwChainFunctionParameters, "dtGrdVwChainFunctionParameters");
            this.dtGrdVwChainFunctionParameters.Name = "dtGrdVwChainFunctionParameters";
            this.dtGrdVwChainFunctionParameters.RowHeadersVisible = false;
            this.dtGrdVwChainFunctionParameters.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwChainFunctionParameters_CellContentClick);
            this.dtGrdVwChainFunctionParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwChainFunctionParameters_CellEndEdit);
            this.dtGrdVwChainFunctionParameters.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwChainFunctionParameters_CellParsing);
            this.dtGrdVwChainFunctionParameters.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwChainFunctionParameters_DataError);
            this.dtGrdVwChainFunctionParameters.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dtGrdVwChainFunctionParameters_EditingControlShowing);
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column3.Frozen = true;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.chainFunctionDescriptionLabel);
            this.panel10.Controls.Add(this.txtBxChainFunction);
            this.panel10.Controls.Add(this.label3);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // chainFunctionDescriptionLabel
            // 
            resources.ApplyResources(this.chainFunctionDescriptionLabel, "chainFunctionDescriptionLabel");
            this.chainFunctionDescriptionLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.chainFunctionDescriptionLabel.Name = "chainFunctionDescriptionLabel";
            // 
            // txtBxChainFunction
            // 
            resources.ApplyResources(this.txtBxChainFunction, "txtBxChainFunction");
            this.txtBxChainFunction.Name = "txtBxChainFunction";
            this.txtBxChainFunction.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            this.dtGrdVwAnalogInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwAnalogInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column9,
            this.Column10});
            resources.ApplyResources(this.dtGrdVwAnalogInputs, "dtGrdVwAnalogInputs");
            this.dtGrdVwAnalogInputs.Name = "dtGrdVwAnalogInputs";
            this.dtGrdVwAnalogInputs.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwAnalogInputs_CellEndEdit);
            this.dtGrdVwAnalogInputs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwAnalogInputs_DataError);
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.Column9.DefaultCellStyle = dataGridViewCellStyle2;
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
            // grpBxRealChainSignal
            // 
            this.grpBxRealChainSignal.Controls.Add(this.panel1);
            resources.ApplyResources(this.grpBxRealChainSignal, "grpBxRealChainSignal");
            this.grpBxRealChainSignal.Name = "grpBxRealChainSignal";
            this.grpBxRealChainSignal.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel16);
            this.panel1.Name = "panel1";
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Controls.Add(this.label7);
            this.panel5.Name = "panel5";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.comboBoxSensorOutputDiapason);
            this.panel6.Controls.Add(this.chkBxReverseCurrent);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // comboBoxSensorOutputDiapason
            // 
            this.comboBoxSensorOutputDiapason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSensorOutputDiapason.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSensorOutputDiapason, "comboBoxSensorOutputDiapason");
            this.comboBoxSensorOutputDiapason.Name = "comboBoxSensorOutputDiapason";
            this.comboBoxSensorOutputDiapason.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSensorOutputDiapason_SelectionChangeCommitted);
            // 
            // chkBxReverseCurrent
            // 
            resources.ApplyResources(this.chkBxReverseCurrent, "chkBxReverseCurrent");
            this.chkBxReverseCurrent.Name = "chkBxReverseCurrent";
            this.chkBxReverseCurrent.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.panel3);
            this.panel16.Controls.Add(this.panel4);
            this.panel16.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel16, "panel16");
            this.panel16.Name = "panel16";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmbBxSensorOutputs);
            this.panel3.Controls.Add(this.label2);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // cmbBxSensorOutputs
            // 
            resources.ApplyResources(this.cmbBxSensorOutputs, "cmbBxSensorOutputs");
            this.cmbBxSensorOutputs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSensorOutputs.FormattingEnabled = true;
            this.cmbBxSensorOutputs.Name = "cmbBxSensorOutputs";
            this.cmbBxSensorOutputs.SelectionChangeCommitted += new System.EventHandler(this.cmbBxSensorOutputs_SelectionChangeCommitted);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cbASDU);
            this.panel4.Controls.Add(this.labelSV);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // cbASDU
            // 
            resources.ApplyResources(this.cbASDU, "cbASDU");
            this.cbASDU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbASDU.FormattingEnabled = true;
            this.cbASDU.Name = "cbASDU";
            this.cbASDU.SelectionChangeCommitted += new System.EventHandler(this.cbASDU_SelectionChangeCommitted);
            // 
            // labelSV
            // 
            resources.ApplyResources(this.labelSV, "labelSV");
            this.labelSV.Name = "labelSV";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmbBxSensors);
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // cmbBxSensors
            // 
            resources.ApplyResources(this.cmbBxSensors, "cmbBxSensors");
            this.cmbBxSensors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSensors.FormattingEnabled = true;
            this.cmbBxSensors.Name = "cmbBxSensors";
            this.cmbBxSensors.SelectionChangeCommitted += new System.EventHandler(this.cmbBxSensors_SelectionChangeCommitted);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // grpBxGeneralParameters
            // 
            resources.ApplyResources(this.grpBxGeneralParameters, "grpBxGeneralParameters");
            this.grpBxGeneralParameters.Controls.Add(this.propViewChainGeneralParameters);
            this.grpBxGeneralParameters.Name = "grpBxGeneralParameters";
            this.grpBxGeneralParameters.TabStop = false;
            // 
            // propViewChainGeneralParameters
            // 
            resources.ApplyResources(this.propViewChainGeneralParameters, "propViewChainGeneralParameters");
            this.propViewChainGeneralParameters.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.propViewChainGeneralParameters.Name = "propViewChainGeneralParameters";
            this.propViewChainGeneralParameters.PropertyValueColumnWidth = 124;
            this.propViewChainGeneralParameters.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.propViewChainGeneralParameters.SelectedObject = null;
            this.propViewChainGeneralParameters.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.propViewChainGeneralParameters.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
            this.propViewChainGeneralParameters.PropertyValueCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellFormattingEventArgs>(this.propViewChainGeneralParameters_PropertyValueCellFormatting);
            this.propViewChainGeneralParameters.PropertyValueCellParsing += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellParsingEventArgs>(this.propViewChainGeneralParameters_PropertyValueCellParsing);
            this.propViewChainGeneralParameters.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.propViewChainGeneralParameters_PropertyValueCellValidating);
            this.propViewChainGeneralParameters.PropertyValueUpdating += new System.EventHandler<System.Windows.Forms.DataGridViewCellEventArgs>(this.propViewChainGeneralParameters_PropertyValueUpdating);
            // 
            // vectorGroupCorrectorControl
            // 
            this.vectorGroupCorrectorControl.ChainsViewModel = null;
            this.vectorGroupCorrectorControl.Config = null;
            this.vectorGroupCorrectorControl.CzgCommandManager = null;
            resources.ApplyResources(this.vectorGroupCorrectorControl, "vectorGroupCorrectorControl");
            this.vectorGroupCorrectorControl.Name = "vectorGroupCorrectorControl";
            // 
            // actCreateLinearChainGroup1
            // 
            resources.ApplyResources(this.actCreateLinearChainGroup1, "actCreateLinearChainGroup1");
            this.actCreateLinearChainGroup1.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actCreateLinearChainGroup1.Execute += new System.EventHandler(this.actCreateLinearChainGroup1_Execute);
            this.actCreateLinearChainGroup1.Update += new System.EventHandler(this.actCreateLinearChain_Update);
            // 
            // actCreateLinearChainGroup11
            // 
            resources.ApplyResources(this.actCreateLinearChainGroup11, "actCreateLinearChainGroup11");
            this.actCreateLinearChainGroup11.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actCreateLinearChainGroup11.Execute += new System.EventHandler(this.actCreateLinearChain_Execute);
            this.actCreateLinearChainGroup11.Update += new System.EventHandler(this.actCreateLinearChain_Update);
            // 
            // actCreateToNominalChain
            // 
            resources.ApplyResources(this.actCreateToNominalChain, "actCreateToNominalChain");
            this.actCreateToNominalChain.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actCreateToNominalChain.Execute += new System.EventHandler(this.actCreateToNominalChain_Execute);
            this.actCreateToNominalChain.Update += new System.EventHandler(this.actCreateToNominalChain_Update);
            // 
            // actMultiplyChainByNumber
            // 
            resources.ApplyResources(this.actMultiplyChainByNumber, "actMultiplyChainByNumber");
            this.actMultiplyChainByNumber.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actMultiplyChainByNumber.Execute += new System.EventHandler(this.actMultiplyChainByNumber_Execute);
            this.actMultiplyChainByNumber.Update += new System.EventHandler(this.actMultiplyChainByNumber_Update);
            // 
            // actEnableChainFromIMOS
            // 
            resources.ApplyResources(this.actEnableChainFromIMOS, "actEnableChainFromIMOS");
            this.actEnableChainFromIMOS.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actEnableChainFromIMOS.Execute += new System.EventHandler(this.actEnableChainFromIMOS_Execute);
            this.actEnableChainFromIMOS.Update += new System.EventHandler(this.actEnableChainFromIMOS_Update);
            // 
            // actCreateUCF
            // 
            resources.ApplyResources(this.actCreateUCF, "actCreateUCF");
            this.actCreateUCF.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actCreateUCF.Execute += new System.EventHandler(this.actCreateUCF_Execute);
            this.actCreateUCF.Update += new System.EventHandler(this.actCreateUCF_Update);
            // 
            // actRemoveChainPhases
            // 
            this.actRemoveChainPhases.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveChainPhases, "actRemoveChainPhases");
            this.actRemoveChainPhases.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actRemoveChainPhases.Execute += new System.EventHandler(this.actRemoveChainPhases_Execute);
            this.actRemoveChainPhases.Update += new System.EventHandler(this.actRemoveChainPhases_Update);
            // 
            // actAddRealChian
            // 
            resources.ApplyResources(this.actAddRealChian, "actAddRealChian");
            this.actAddRealChian.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actAddRealChian.Execute += new System.EventHandler(this.actAddRealChian_Execute);
            this.actAddRealChian.Update += new System.EventHandler(this.actAddRealChian_Update);
            // 
            // actMoveChainsUp
            // 
            this.actMoveChainsUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.actMoveChainsUp, "actMoveChainsUp");
            this.actMoveChainsUp.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actMoveChainsUp.Execute += new System.EventHandler(this.actMoveChainsUp_Execute);
            this.actMoveChainsUp.Update += new System.EventHandler(this.actMoveChainsUp_Update);
            // 
            // actMoveChainsDown
            // 
            this.actMoveChainsDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.actMoveChainsDown, "actMoveChainsDown");
            this.actMoveChainsDown.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actMoveChainsDown.Execute += new System.EventHandler(this.actMoveChainsDown_Execute);
            this.actMoveChainsDown.Update += new System.EventHandler(this.actMoveChainsDown_Update);
            // 
            // actEditFrequencyGroups
            // 
            this.actEditFrequencyGroups.Image = global::Melrevio.CZGForms.Properties.Resources.Chain_Group;
            resources.ApplyResources(this.actEditFrequencyGroups, "actEditFrequencyGroups");
            this.actEditFrequencyGroups.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actEditFrequencyGroups.Execute += new System.EventHandler(this.actEditFrequencyGroups_Execute);
            this.actEditFrequencyGroups.Update += new System.EventHandler(this.actEditFrequencyGroups_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actAddRealChian);
            this.actionList1.Actions.Add(this.actRemoveChainPhases);
            this.actionList1.Actions.Add(this.actCreateLinearChainGroup11);
            this.actionList1.Actions.Add(this.actCreateToNominalChain);
            this.actionList1.Actions.Add(this.actMoveChainsUp);
            this.actionList1.Actions.Add(this.actMoveChainsDown);
            this.actionList1.Actions.Add(this.actEditFrequencyGroups);
            this.actionList1.Actions.Add(this.actMultiplyChainByNumber);
            this.actionList1.Actions.Add(this.actEnableChainFromIMOS);
            this.actionList1.Actions.Add(this.actCreateLinearChainGroup1);
            this.actionList1.Actions.Add(this.actCreateUCF);
            this.actionList1.Actions.Add(this.actionCreateVirtualCalcChain);
            this.actionList1.Actions.Add(this.actAddSignals);
            this.actionList1.Actions.Add(this.actSubtractSignals);
            this.actionList1.Actions.Add(this.actCreateVirtualSignal);
            this.actionList1.Actions.Add(this.actCreateCalcSignal);
            this.actionList1.Actions.Add(this.actAddEnableChainsFromImos);
            this.actionList1.ContainerControl = this;
            // 
            // actCreateCalcSignal
            // 
            resources.ApplyResources(this.actCreateCalcSignal, "actCreateCalcSignal");
            this.actCreateCalcSignal.Update += new System.EventHandler(this.actCreateCalcSignal_Update);
            // 
            // actAddSignals
            // 
            resources.ApplyResources(this.actAddSignals, "actAddSignals");
            this.actAddSignals.Execute += new System.EventHandler(this.actAddSignals_Execute);
            // 
            // actSubtractSignals
            // 
            resources.ApplyResources(this.actSubtractSignals, "actSubtractSignals");
            this.actSubtractSignals.Execute += new System.EventHandler(this.actSubtractSignals_Execute);
            this.actSubtractSignals.Update += new System.EventHandler(this.actSubtractSignals_Update);
            // 
            // actionCreateVirtualCalcChain
            // 
            resources.ApplyResources(this.actionCreateVirtualCalcChain, "actionCreateVirtualCalcChain");
            this.actionCreateVirtualCalcChain.Execute += new System.EventHandler(this.actionCreateVirtualCalcChain_Execute);
            // 
            // actAddEnableChainsFromImos
            // 
            resources.ApplyResources(this.actAddEnableChainsFromImos, "actAddEnableChainsFromImos");
            this.actAddEnableChainsFromImos.Execute += new System.EventHandler(this.actAddEnableChainsFromImos_Execute);
            this.actAddEnableChainsFromImos.Update += new System.EventHandler(this.actAddEnableChainsFromImos_Update);
            // 
            // actCreateVirtualSignal
            // 
            resources.ApplyResources(this.actCreateVirtualSignal, "actCreateVirtualSignal");
            this.actCreateVirtualSignal.Execute += new System.EventHandler(this.actCreateVirtualSignal_Execute);
            this.actCreateVirtualSignal.Update += new System.EventHandler(this.actCreateVirtualSignal_Update);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ChainsView2";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlChainParameters.ResumeLayout(false);
            this.pnlChainParameters.PerformLayout();
            this.gbASU.ResumeLayout(false);
            this.gbASU.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.gbOscill.ResumeLayout(false);
            this.gbTelemetrySignal.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.grpBxCreatingVector.ResumeLayout(false);
            this.grpBxCreatingVector.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.grpBxVirtualChainSourceChain.ResumeLayout(false);
            this.grpBxVirtualChainSourceChain.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.grpBxCalcChainFunction.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwChainFunctionParameters)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.grpBxRealChainAnalogInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwAnalogInputs)).EndInit();
            this.grpBxRealChainSignal.ResumeLayout(false);
            this.grpBxRealChainSignal.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.grpBxGeneralParameters.ResumeLayout(false);
            this.grpBxGeneralParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSrcSensorOutputs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

	}
}
