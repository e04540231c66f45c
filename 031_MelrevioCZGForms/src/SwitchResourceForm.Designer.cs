namespace Melrevio.CZGForms
{
    partial class SwitchResourceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchResourceForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.trVwSwitches = new System.Windows.Forms.TreeView();
            this.cntxtMnuSwitchList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cntxtMnuItmChangeName = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnuItmAddSwitch = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnuItmAddSwitch1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnuItmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnuItmChangeSavedVectors = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnuItmCountSwitchResource = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStripAddRemove = new System.Windows.Forms.ToolStrip();
            this.AddSwitchThree = new System.Windows.Forms.ToolStripButton();
            this.AddSwitchSingle = new System.Windows.Forms.ToolStripButton();
            this.SwitchRemove = new System.Windows.Forms.ToolStripButton();
            this.pnlSwitchProperties = new System.Windows.Forms.Panel();
            this.collapsPnlSignalsDelays = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBxDT4 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBxDT3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBxDT2 = new System.Windows.Forms.TextBox();
            this.txtBxDT1 = new System.Windows.Forms.TextBox();
            this.splitterSwitchPhasesOperationDegrees = new System.Windows.Forms.Splitter();
            this.collapsPnlSwitchOperationDegrees = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.switchOperationDegreeEditor = new Melrevio.CZGForms.Controls.SwitchOperationDegreeEditor();
            this.splitterOnFactor = new System.Windows.Forms.Splitter();
            this.collapsablePanelOnFactor = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.switchPhaseOnFactorEditor = new Melrevio.CZGForms.Controls.SwitchPhaseOnOffFactorEditor();
            this.splitterSwitchOnTable = new System.Windows.Forms.Splitter();
            this.collapsPnlSwitchOnTable = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.switchResCntrlOn = new Melrevio.CZGForms.SwitchResourceControl();
            this.splitterSwitchOffTable = new System.Windows.Forms.Splitter();
            this.collapsPnlSwitchOffTable = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.switchResCntrlOff = new Melrevio.CZGForms.SwitchResourceControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkBxResourceCalculatingShowing = new System.Windows.Forms.CheckBox();
            this.chkBxResourceCount = new System.Windows.Forms.CheckBox();
            this.lblCurrentSwitchName = new System.Windows.Forms.Label();
            this.actions = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actNameChange = new Crad.Windows.Forms.Actions.Action();
            this.actAddSwitchThree = new Crad.Windows.Forms.Actions.Action();
            this.actAddSwitchSingle = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.actCountSwitchResource = new Crad.Windows.Forms.Actions.Action();
            this.actSwitchRemove = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cntxtMnuSwitchList.SuspendLayout();
            this.toolStripAddRemove.SuspendLayout();
            this.pnlSwitchProperties.SuspendLayout();
            this.collapsPnlSignalsDelays.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.collapsPnlSwitchOperationDegrees.SuspendLayout();
            this.collapsablePanelOnFactor.SuspendLayout();
            this.collapsPnlSwitchOnTable.SuspendLayout();
            this.collapsPnlSwitchOffTable.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actions)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.trVwSwitches);
            this.splitContainer1.Panel1.Controls.Add(this.toolStripAddRemove);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.pnlSwitchProperties);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            // 
            // trVwSwitches
            // 
            this.trVwSwitches.ContextMenuStrip = this.cntxtMnuSwitchList;
            resources.ApplyResources(this.trVwSwitches, "trVwSwitches");
            this.trVwSwitches.ImageList = this.imageList1;
            this.trVwSwitches.Name = "trVwSwitches";
            this.trVwSwitches.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trVwSwitches_AfterLabelEdit);
            this.trVwSwitches.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trVwSwitches_AfterSelect);
            this.trVwSwitches.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trVwSwitches_MouseDown);
            // 
            // cntxtMnuSwitchList
            // 
            this.cntxtMnuSwitchList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntxtMnuItmChangeName,
            this.cntxtMnuItmAddSwitch,
            this.cntxtMnuItmAddSwitch1,
            this.cntxtMnuItmDelete,
            this.cntxtMnuItmChangeSavedVectors,
            this.cntxtMnuItmCountSwitchResource});
            this.cntxtMnuSwitchList.Name = "cntxtMnuSwitchList";
            resources.ApplyResources(this.cntxtMnuSwitchList, "cntxtMnuSwitchList");
            this.cntxtMnuSwitchList.Opening += new System.ComponentModel.CancelEventHandler(this.cntxtMnuSwitchList_Opening);
            // 
            // cntxtMnuItmChangeName
            // 
            this.actions.SetAction(this.cntxtMnuItmChangeName, this.actNameChange);
            this.cntxtMnuItmChangeName.Name = "cntxtMnuItmChangeName";
            resources.ApplyResources(this.cntxtMnuItmChangeName, "cntxtMnuItmChangeName");
            // 
            // cntxtMnuItmAddSwitch
            // 
            this.actions.SetAction(this.cntxtMnuItmAddSwitch, this.actAddSwitchThree);
            this.cntxtMnuItmAddSwitch.Image = global::Melrevio.CZGForms.Properties.Resources.Switch_add_3x;
            resources.ApplyResources(this.cntxtMnuItmAddSwitch, "cntxtMnuItmAddSwitch");
            this.cntxtMnuItmAddSwitch.Name = "cntxtMnuItmAddSwitch";
            // 
            // cntxtMnuItmAddSwitch1
            // 
            this.actions.SetAction(this.cntxtMnuItmAddSwitch1, this.actAddSwitchSingle);
            this.cntxtMnuItmAddSwitch1.Image = global::Melrevio.CZGForms.Properties.Resources.Switch_add;
            resources.ApplyResources(this.cntxtMnuItmAddSwitch1, "cntxtMnuItmAddSwitch1");
            this.cntxtMnuItmAddSwitch1.Name = "cntxtMnuItmAddSwitch1";
            // 
            // cntxtMnuItmDelete
            // 
            this.actions.SetAction(this.cntxtMnuItmDelete, this.actRemove);
            this.cntxtMnuItmDelete.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.cntxtMnuItmDelete, "cntxtMnuItmDelete");
            this.cntxtMnuItmDelete.Name = "cntxtMnuItmDelete";
            // 
            // cntxtMnuItmChangeSavedVectors
            // 
            this.cntxtMnuItmChangeSavedVectors.Image = global::Melrevio.CZGForms.Properties.Resources.VectorList;
            resources.ApplyResources(this.cntxtMnuItmChangeSavedVectors, "cntxtMnuItmChangeSavedVectors");
            this.cntxtMnuItmChangeSavedVectors.Name = "cntxtMnuItmChangeSavedVectors";
            this.cntxtMnuItmChangeSavedVectors.Click += new System.EventHandler(this.cntxtMnuItmChangeSavedVectors_Click);
            // 
            // cntxtMnuItmCountSwitchResource
            // 
            this.actions.SetAction(this.cntxtMnuItmCountSwitchResource, this.actCountSwitchResource);
            this.cntxtMnuItmCountSwitchResource.Name = "cntxtMnuItmCountSwitchResource";
            resources.ApplyResources(this.cntxtMnuItmCountSwitchResource, "cntxtMnuItmCountSwitchResource");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Delete.bmp");
            this.imageList1.Images.SetKeyName(1, "Empty.bmp");
            this.imageList1.Images.SetKeyName(2, "phase.bmp");
            this.imageList1.Images.SetKeyName(3, "SwitchCountOff.bmp");
            this.imageList1.Images.SetKeyName(4, "SwitchCountOn.bmp");
            this.imageList1.Images.SetKeyName(5, "VectorList.bmp");
            this.imageList1.Images.SetKeyName(6, "RealVector.bmp");
            // 
            // toolStripAddRemove
            // 
            this.toolStripAddRemove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSwitchThree,
            this.AddSwitchSingle,
            this.SwitchRemove});
            resources.ApplyResources(this.toolStripAddRemove, "toolStripAddRemove");
            this.toolStripAddRemove.Name = "toolStripAddRemove";
            // 
            // AddSwitchThree
            // 
            this.actions.SetAction(this.AddSwitchThree, this.actAddSwitchThree);
            this.AddSwitchThree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddSwitchThree.Image = global::Melrevio.CZGForms.Properties.Resources.Switch_add_3x;
            resources.ApplyResources(this.AddSwitchThree, "AddSwitchThree");
            this.AddSwitchThree.Name = "AddSwitchThree";
            // 
            // AddSwitchSingle
            // 
            this.actions.SetAction(this.AddSwitchSingle, this.actAddSwitchSingle);
            this.AddSwitchSingle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddSwitchSingle.Image = global::Melrevio.CZGForms.Properties.Resources.Switch_add;
            resources.ApplyResources(this.AddSwitchSingle, "AddSwitchSingle");
            this.AddSwitchSingle.Name = "AddSwitchSingle";
            // 
            // SwitchRemove
            // 
            this.actions.SetAction(this.SwitchRemove, this.actSwitchRemove);
            this.SwitchRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SwitchRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.SwitchRemove, "SwitchRemove");
            this.SwitchRemove.Name = "SwitchRemove";
            // 
            // pnlSwitchProperties
            // 
            resources.ApplyResources(this.pnlSwitchProperties, "pnlSwitchProperties");
            this.pnlSwitchProperties.Controls.Add(this.collapsPnlSignalsDelays);
            this.pnlSwitchProperties.Controls.Add(this.splitterSwitchPhasesOperationDegrees);
            this.pnlSwitchProperties.Controls.Add(this.collapsPnlSwitchOperationDegrees);
            this.pnlSwitchProperties.Controls.Add(this.splitterOnFactor);
            this.pnlSwitchProperties.Controls.Add(this.collapsablePanelOnFactor);
            this.pnlSwitchProperties.Controls.Add(this.splitterSwitchOnTable);
            this.pnlSwitchProperties.Controls.Add(this.collapsPnlSwitchOnTable);
            this.pnlSwitchProperties.Controls.Add(this.splitterSwitchOffTable);
            this.pnlSwitchProperties.Controls.Add(this.collapsPnlSwitchOffTable);
            this.pnlSwitchProperties.Name = "pnlSwitchProperties";
            // 
            // collapsPnlSignalsDelays
            // 
            this.collapsPnlSignalsDelays.BackColor = System.Drawing.SystemColors.Control;
            this.collapsPnlSignalsDelays.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsPnlSignalsDelays.CollapsableHeight = 128;
            this.collapsPnlSignalsDelays.Collapsed = true;
            this.collapsPnlSignalsDelays.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.collapsPnlSignalsDelays, "collapsPnlSignalsDelays");
            this.collapsPnlSignalsDelays.Name = "collapsPnlSignalsDelays";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtBxDT4, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtBxDT3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtBxDT2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtBxDT1, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtBxDT4
            // 
            resources.ApplyResources(this.txtBxDT4, "txtBxDT4");
            this.txtBxDT4.Name = "txtBxDT4";
            this.txtBxDT4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBxDT4_KeyDown);
            this.txtBxDT4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBxDTx_KeyPress);
            this.txtBxDT4.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxDTx_Validating);
            this.txtBxDT4.Validated += new System.EventHandler(this.txtBxDT4_Validated);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtBxDT3
            // 
            resources.ApplyResources(this.txtBxDT3, "txtBxDT3");
            this.txtBxDT3.Name = "txtBxDT3";
            this.txtBxDT3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBxDT3_KeyDown);
            this.txtBxDT3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBxDTx_KeyPress);
            this.txtBxDT3.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxDTx_Validating);
            this.txtBxDT3.Validated += new System.EventHandler(this.txtBxDT3_Validated);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtBxDT2
            // 
            resources.ApplyResources(this.txtBxDT2, "txtBxDT2");
            this.txtBxDT2.Name = "txtBxDT2";
            this.txtBxDT2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBxDT2_KeyDown);
            this.txtBxDT2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBxDTx_KeyPress);
            this.txtBxDT2.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxDTx_Validating);
            this.txtBxDT2.Validated += new System.EventHandler(this.txtBxDT2_Validated);
            // 
            // txtBxDT1
            // 
            resources.ApplyResources(this.txtBxDT1, "txtBxDT1");
            this.txtBxDT1.Name = "txtBxDT1";
            this.txtBxDT1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBxDT1_KeyDown);
            this.txtBxDT1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBxDTx_KeyPress);
            this.txtBxDT1.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxDTx_Validating);
            this.txtBxDT1.Validated += new System.EventHandler(this.txtBxDT1_Validated);
            // 
            // splitterSwitchPhasesOperationDegrees
            // 
            resources.ApplyResources(this.splitterSwitchPhasesOperationDegrees, "splitterSwitchPhasesOperationDegrees");
            this.splitterSwitchPhasesOperationDegrees.Name = "splitterSwitchPhasesOperationDegrees";
            this.splitterSwitchPhasesOperationDegrees.TabStop = false;
            // 
            // collapsPnlSwitchOperationDegrees
            // 
            this.collapsPnlSwitchOperationDegrees.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsPnlSwitchOperationDegrees.CollapsableHeight = 149;
            this.collapsPnlSwitchOperationDegrees.Collapsed = true;
            this.collapsPnlSwitchOperationDegrees.Controls.Add(this.switchOperationDegreeEditor);
            resources.ApplyResources(this.collapsPnlSwitchOperationDegrees, "collapsPnlSwitchOperationDegrees");
            this.collapsPnlSwitchOperationDegrees.Name = "collapsPnlSwitchOperationDegrees";
            this.collapsPnlSwitchOperationDegrees.AfterCollapsed += new System.EventHandler(this.collapsPnlSwitchOperationDegrees_AfterCollapsed);
            this.collapsPnlSwitchOperationDegrees.AfterExpended += new System.EventHandler(this.collapsPnlSwitchOperationDegrees_AfterExpended);
            // 
            // switchOperationDegreeEditor
            // 
            resources.ApplyResources(this.switchOperationDegreeEditor, "switchOperationDegreeEditor");
            this.switchOperationDegreeEditor.CzgCommandsManager = null;
            this.switchOperationDegreeEditor.Name = "switchOperationDegreeEditor";
            this.switchOperationDegreeEditor.Switch = null;
            // 
            // splitterOnFactor
            // 
            resources.ApplyResources(this.splitterOnFactor, "splitterOnFactor");
            this.splitterOnFactor.Name = "splitterOnFactor";
            this.splitterOnFactor.TabStop = false;
            // 
            // collapsablePanelOnFactor
            // 
            this.collapsablePanelOnFactor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsablePanelOnFactor.CollapsableHeight = 130;
            this.collapsablePanelOnFactor.Collapsed = true;
            this.collapsablePanelOnFactor.Controls.Add(this.switchPhaseOnFactorEditor);
            resources.ApplyResources(this.collapsablePanelOnFactor, "collapsablePanelOnFactor");
            this.collapsablePanelOnFactor.Name = "collapsablePanelOnFactor";
            this.collapsablePanelOnFactor.AfterCollapsed += new System.EventHandler(this.collapsablePanel1_AfterCollapsed);
            this.collapsablePanelOnFactor.AfterExpended += new System.EventHandler(this.collapsablePanel1_AfterExpended);
            // 
            // switchPhaseOnFactorEditor
            // 
            resources.ApplyResources(this.switchPhaseOnFactorEditor, "switchPhaseOnFactorEditor");
            this.switchPhaseOnFactorEditor.CzgCommandsLog = null;
            this.switchPhaseOnFactorEditor.CzgSwitch = null;
            this.switchPhaseOnFactorEditor.Name = "switchPhaseOnFactorEditor";
            this.switchPhaseOnFactorEditor.ReadOnly = false;
            // 
            // splitterSwitchOnTable
            // 
            resources.ApplyResources(this.splitterSwitchOnTable, "splitterSwitchOnTable");
            this.splitterSwitchOnTable.Name = "splitterSwitchOnTable";
            this.splitterSwitchOnTable.TabStop = false;
            // 
            // collapsPnlSwitchOnTable
            // 
            this.collapsPnlSwitchOnTable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsPnlSwitchOnTable.CollapsableHeight = 170;
            this.collapsPnlSwitchOnTable.Collapsed = true;
            this.collapsPnlSwitchOnTable.Controls.Add(this.switchResCntrlOn);
            resources.ApplyResources(this.collapsPnlSwitchOnTable, "collapsPnlSwitchOnTable");
            this.collapsPnlSwitchOnTable.Name = "collapsPnlSwitchOnTable";
            this.collapsPnlSwitchOnTable.AfterCollapsed += new System.EventHandler(this.collapsPnlSwitchOnTable_AfterCollapsed);
            this.collapsPnlSwitchOnTable.AfterExpended += new System.EventHandler(this.collapsPnlSwitchOnTable_AfterExpended);
            // 
            // switchResCntrlOn
            // 
            this.switchResCntrlOn.AllowUserToAddRemovePoints = true;
            resources.ApplyResources(this.switchResCntrlOn, "switchResCntrlOn");
            this.switchResCntrlOn.CzgCommandsManager = null;
            this.switchResCntrlOn.CzgSwitch = null;
            this.switchResCntrlOn.Name = "switchResCntrlOn";
            this.switchResCntrlOn.SwitchCellValidatingAction = null;
            this.switchResCntrlOn.SwitchTableType = Melrevio.CZGLib.CZG.Switch.SwitchTableInfoType.On;
            // 
            // splitterSwitchOffTable
            // 
            resources.ApplyResources(this.splitterSwitchOffTable, "splitterSwitchOffTable");
            this.splitterSwitchOffTable.Name = "splitterSwitchOffTable";
            this.splitterSwitchOffTable.TabStop = false;
            // 
            // collapsPnlSwitchOffTable
            // 
            this.collapsPnlSwitchOffTable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsPnlSwitchOffTable.CollapsableHeight = 170;
            this.collapsPnlSwitchOffTable.Collapsed = true;
            this.collapsPnlSwitchOffTable.Controls.Add(this.switchResCntrlOff);
            resources.ApplyResources(this.collapsPnlSwitchOffTable, "collapsPnlSwitchOffTable");
            this.collapsPnlSwitchOffTable.Name = "collapsPnlSwitchOffTable";
            this.collapsPnlSwitchOffTable.AfterCollapsed += new System.EventHandler(this.collapsPnlSwitchOffTable_AfterCollapsed);
            this.collapsPnlSwitchOffTable.AfterExpended += new System.EventHandler(this.collapsPnlSwitchOffTable_AfterExpended);
            // 
            // switchResCntrlOff
            // 
            this.switchResCntrlOff.AllowUserToAddRemovePoints = true;
            resources.ApplyResources(this.switchResCntrlOff, "switchResCntrlOff");
            this.switchResCntrlOff.CzgCommandsManager = null;
            this.switchResCntrlOff.CzgSwitch = null;
            this.switchResCntrlOff.Name = "switchResCntrlOff";
            this.switchResCntrlOff.SwitchCellValidatingAction = null;
            this.switchResCntrlOff.SwitchTableType = Melrevio.CZGLib.CZG.Switch.SwitchTableInfoType.Off;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkBxResourceCalculatingShowing);
            this.panel1.Controls.Add(this.chkBxResourceCount);
            this.panel1.Controls.Add(this.lblCurrentSwitchName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // chkBxResourceCalculatingShowing
            // 
            resources.ApplyResources(this.chkBxResourceCalculatingShowing, "chkBxResourceCalculatingShowing");
            this.chkBxResourceCalculatingShowing.Name = "chkBxResourceCalculatingShowing";
            this.chkBxResourceCalculatingShowing.UseVisualStyleBackColor = true;
            this.chkBxResourceCalculatingShowing.Click += new System.EventHandler(this.chkBxResourceCalculatingShowing_Click);
            // 
            // chkBxResourceCount
            // 
            resources.ApplyResources(this.chkBxResourceCount, "chkBxResourceCount");
            this.chkBxResourceCount.Name = "chkBxResourceCount";
            this.chkBxResourceCount.UseVisualStyleBackColor = true;
            this.chkBxResourceCount.Click += new System.EventHandler(this.chkBxResourceCount_Click);
            // 
            // lblCurrentSwitchName
            // 
            resources.ApplyResources(this.lblCurrentSwitchName, "lblCurrentSwitchName");
            this.lblCurrentSwitchName.Name = "lblCurrentSwitchName";
            // 
            // actions
            // 
            this.actions.Actions.Add(this.actAddSwitchSingle);
            this.actions.Actions.Add(this.actAddSwitchThree);
            this.actions.Actions.Add(this.actSwitchRemove);
            this.actions.Actions.Add(this.actNameChange);
            this.actions.Actions.Add(this.actCountSwitchResource);
            this.actions.Actions.Add(this.actRemove);
            this.actions.ContainerControl = this;
            // 
            // actNameChange
            // 
            this.actNameChange.Execute += new System.EventHandler(this.actNameChange_Execute);
            // 
            // actAddSwitchThree
            // 
            this.actAddSwitchThree.Execute += new System.EventHandler(this.actAddSwitchThree_Execute);
            // 
            // actAddSwitchSingle
            // 
            this.actAddSwitchSingle.Execute += new System.EventHandler(this.actAddSwitchSingle_Execute);
            // 
            // actRemove
            // 
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            // 
            // actCountSwitchResource
            // 
            this.actCountSwitchResource.Execute += new System.EventHandler(this.actCountSwitchResource_Execute);
            // 
            // actSwitchRemove
            // 
            this.actSwitchRemove.Execute += new System.EventHandler(this.actSwitchRemove_Execute);
            this.actSwitchRemove.Update += new System.EventHandler(this.actSwitchRemove_Update);
            // 
            // SwitchResourceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SwitchResourceForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FontChanged += new System.EventHandler(this.SwitchResourceForm_FontChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.cntxtMnuSwitchList.ResumeLayout(false);
            this.toolStripAddRemove.ResumeLayout(false);
            this.toolStripAddRemove.PerformLayout();
            this.pnlSwitchProperties.ResumeLayout(false);
            this.collapsPnlSignalsDelays.ResumeLayout(false);
            this.collapsPnlSignalsDelays.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.collapsPnlSwitchOperationDegrees.ResumeLayout(false);
            this.collapsablePanelOnFactor.ResumeLayout(false);
            this.collapsPnlSwitchOnTable.ResumeLayout(false);
            this.collapsPnlSwitchOffTable.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView trVwSwitches;
        private System.Windows.Forms.Splitter splitterSwitchOnTable;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlSwitchOnTable;
        private System.Windows.Forms.Splitter splitterSwitchOffTable;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlSwitchOffTable;
        private SwitchResourceControl switchResCntrlOn;
        private System.Windows.Forms.ToolStrip toolStripAddRemove;
        private System.Windows.Forms.Splitter splitterOnFactor;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanelOnFactor;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblCurrentSwitchName;
        private System.Windows.Forms.ContextMenuStrip cntxtMnuSwitchList;
        private System.Windows.Forms.ToolStripMenuItem cntxtMnuItmAddSwitch;
        private System.Windows.Forms.ToolStripMenuItem cntxtMnuItmChangeSavedVectors;
        private System.Windows.Forms.ToolStripMenuItem cntxtMnuItmDelete;
        private System.Windows.Forms.ToolStripMenuItem cntxtMnuItmChangeName;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem cntxtMnuItmCountSwitchResource;
        private System.Windows.Forms.CheckBox chkBxResourceCount;
        private SwitchResourceControl switchResCntrlOff;
        protected Melrevio.CZGForms.Controls.SwitchPhaseOnOffFactorEditor switchPhaseOnFactorEditor;
        private System.Windows.Forms.Splitter splitterSwitchPhasesOperationDegrees;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlSwitchOperationDegrees;
        private Melrevio.CZGForms.Controls.SwitchOperationDegreeEditor switchOperationDegreeEditor;
        private System.Windows.Forms.Panel pnlSwitchProperties;
        private System.Windows.Forms.CheckBox chkBxResourceCalculatingShowing;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlSignalsDelays;
        private System.Windows.Forms.TextBox txtBxDT4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtBxDT3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBxDT2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBxDT1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem cntxtMnuItmAddSwitch1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Crad.Windows.Forms.Actions.ActionList actions;
        private Crad.Windows.Forms.Actions.Action actAddSwitchSingle;
        private Crad.Windows.Forms.Actions.Action actAddSwitchThree;
        private Crad.Windows.Forms.Actions.Action actSwitchRemove;
        private System.Windows.Forms.ToolStripButton AddSwitchThree;
        private System.Windows.Forms.ToolStripButton AddSwitchSingle;
        private System.Windows.Forms.ToolStripButton SwitchRemove;
        private Crad.Windows.Forms.Actions.Action actNameChange;
        private Crad.Windows.Forms.Actions.Action actCountSwitchResource;
        private Crad.Windows.Forms.Actions.Action actRemove;
    }
}
