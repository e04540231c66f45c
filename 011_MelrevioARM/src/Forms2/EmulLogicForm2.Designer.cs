namespace Melrevio.ARM.Forms2
{
    partial class EmulLogicForm2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmulLogicForm2));
            this.panel7 = new System.Windows.Forms.Panel();
            this.groupBoxSwRes = new System.Windows.Forms.GroupBox();
            this.checkedListBoxSwRes = new System.Windows.Forms.CheckedListBox();
            this.splitter14 = new System.Windows.Forms.Splitter();
            this.gbSettingGroups = new System.Windows.Forms.GroupBox();
            this.checkedListBoxSettingGroup = new System.Windows.Forms.CheckedListBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.gbSSFStates = new System.Windows.Forms.GroupBox();
            this.checkedListBoxSSFStates = new System.Windows.Forms.CheckedListBox();
            this.splitter13 = new System.Windows.Forms.Splitter();
            this.gbDspStates = new System.Windows.Forms.GroupBox();
            this.checkedListBoxDspStates = new System.Windows.Forms.CheckedListBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.gbSmvInputs = new System.Windows.Forms.GroupBox();
            this.checkedListBoxSmvInputs = new System.Windows.Forms.CheckedListBox();
            this.splitter10 = new System.Windows.Forms.Splitter();
            this.groupBoxPermissionsMatrix = new System.Windows.Forms.GroupBox();
            this.checkedListBoxPermissionsMatrix = new System.Windows.Forms.CheckedListBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBoxKeyboard = new System.Windows.Forms.GroupBox();
            this.checkedListBoxKeyboard = new System.Windows.Forms.CheckedListBox();
            this.splitter8 = new System.Windows.Forms.Splitter();
            this.groupBoxSwitches = new System.Windows.Forms.GroupBox();
            this.checkedListBoxSwitches = new System.Windows.Forms.CheckedListBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBoxService = new System.Windows.Forms.GroupBox();
            this.checkedListBoxService = new System.Windows.Forms.CheckedListBox();
            this.splitter6 = new System.Windows.Forms.Splitter();
            this.groupBoxUserBuffer = new System.Windows.Forms.GroupBox();
            this.checkedListBoxVXN = new System.Windows.Forms.CheckedListBox();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.groupBoxVirtualInputReady = new System.Windows.Forms.GroupBox();
            this.checkedListBoxVirtualInputReady = new System.Windows.Forms.CheckedListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxInOutProtect = new System.Windows.Forms.GroupBox();
            this.checkedListBoxInOutProt = new System.Windows.Forms.CheckedListBox();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.groupBoxProtects = new System.Windows.Forms.GroupBox();
            this.checkedListBoxProtects = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxOutRecCirc = new System.Windows.Forms.GroupBox();
            this.checkedListBoxOutRecCirc = new System.Windows.Forms.CheckedListBox();
            this.splitter11 = new System.Windows.Forms.Splitter();
            this.groupBoxInRecCirc = new System.Windows.Forms.GroupBox();
            this.checkedListBoxInRecCirc = new System.Windows.Forms.CheckedListBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonEmulFlag = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDiscardEmul = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actEmulation = new Crad.Windows.Forms.Actions.Action();
            this.actResetEmulation = new Crad.Windows.Forms.Actions.Action();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.splitter7 = new System.Windows.Forms.Splitter();
            this.splitter9 = new System.Windows.Forms.Splitter();
            this.splitter12 = new System.Windows.Forms.Splitter();
            this.splitter15 = new System.Windows.Forms.Splitter();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7.SuspendLayout();
            this.groupBoxSwRes.SuspendLayout();
            this.gbSettingGroups.SuspendLayout();
            this.panel6.SuspendLayout();
            this.gbSSFStates.SuspendLayout();
            this.gbDspStates.SuspendLayout();
            this.panel5.SuspendLayout();
            this.gbSmvInputs.SuspendLayout();
            this.groupBoxPermissionsMatrix.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBoxKeyboard.SuspendLayout();
            this.groupBoxSwitches.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxService.SuspendLayout();
            this.groupBoxUserBuffer.SuspendLayout();
            this.groupBoxVirtualInputReady.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxInOutProtect.SuspendLayout();
            this.groupBoxProtects.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxOutRecCirc.SuspendLayout();
            this.groupBoxInRecCirc.SuspendLayout();
            this.panel9.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.groupBoxSwRes);
            this.panel7.Controls.Add(this.splitter14);
            this.panel7.Controls.Add(this.gbSettingGroups);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // groupBoxSwRes
            // 
            this.groupBoxSwRes.Controls.Add(this.checkedListBoxSwRes);
            resources.ApplyResources(this.groupBoxSwRes, "groupBoxSwRes");
            this.groupBoxSwRes.Name = "groupBoxSwRes";
            this.groupBoxSwRes.TabStop = false;
            // 
            // checkedListBoxSwRes
            // 
            this.checkedListBoxSwRes.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxSwRes, "checkedListBoxSwRes");
            this.checkedListBoxSwRes.FormattingEnabled = true;
            this.checkedListBoxSwRes.Name = "checkedListBoxSwRes";
            this.checkedListBoxSwRes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSwRes_ItemCheck);
            // 
            // splitter14
            // 
            resources.ApplyResources(this.splitter14, "splitter14");
            this.splitter14.Name = "splitter14";
            this.splitter14.TabStop = false;
            // 
            // gbSettingGroups
            // 
            this.gbSettingGroups.Controls.Add(this.checkedListBoxSettingGroup);
            resources.ApplyResources(this.gbSettingGroups, "gbSettingGroups");
            this.gbSettingGroups.Name = "gbSettingGroups";
            this.gbSettingGroups.TabStop = false;
            // 
            // checkedListBoxSettingGroup
            // 
            this.checkedListBoxSettingGroup.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxSettingGroup, "checkedListBoxSettingGroup");
            this.checkedListBoxSettingGroup.FormattingEnabled = true;
            this.checkedListBoxSettingGroup.Name = "checkedListBoxSettingGroup";
            this.checkedListBoxSettingGroup.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSettingGroup_ItemCheck);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.gbSSFStates);
            this.panel6.Controls.Add(this.splitter13);
            this.panel6.Controls.Add(this.gbDspStates);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // gbSSFStates
            // 
            this.gbSSFStates.Controls.Add(this.checkedListBoxSSFStates);
            resources.ApplyResources(this.gbSSFStates, "gbSSFStates");
            this.gbSSFStates.Name = "gbSSFStates";
            this.gbSSFStates.TabStop = false;
            // 
            // checkedListBoxSSFStates
            // 
            this.checkedListBoxSSFStates.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxSSFStates, "checkedListBoxSSFStates");
            this.checkedListBoxSSFStates.FormattingEnabled = true;
            this.checkedListBoxSSFStates.Name = "checkedListBoxSSFStates";
            this.checkedListBoxSSFStates.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSSFStates_ItemCheck);
            // 
            // splitter13
            // 
            resources.ApplyResources(this.splitter13, "splitter13");
            this.splitter13.Name = "splitter13";
            this.splitter13.TabStop = false;
            // 
            // gbDspStates
            // 
            this.gbDspStates.Controls.Add(this.checkedListBoxDspStates);
            resources.ApplyResources(this.gbDspStates, "gbDspStates");
            this.gbDspStates.Name = "gbDspStates";
            this.gbDspStates.TabStop = false;
            // 
            // checkedListBoxDspStates
            // 
            this.checkedListBoxDspStates.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxDspStates, "checkedListBoxDspStates");
            this.checkedListBoxDspStates.FormattingEnabled = true;
            this.checkedListBoxDspStates.Name = "checkedListBoxDspStates";
            this.checkedListBoxDspStates.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxDspStates_ItemCheck);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.gbSmvInputs);
            this.panel5.Controls.Add(this.splitter10);
            this.panel5.Controls.Add(this.groupBoxPermissionsMatrix);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // gbSmvInputs
            // 
            this.gbSmvInputs.Controls.Add(this.checkedListBoxSmvInputs);
            resources.ApplyResources(this.gbSmvInputs, "gbSmvInputs");
            this.gbSmvInputs.Name = "gbSmvInputs";
            this.gbSmvInputs.TabStop = false;
            // 
            // checkedListBoxSmvInputs
            // 
            this.checkedListBoxSmvInputs.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxSmvInputs, "checkedListBoxSmvInputs");
            this.checkedListBoxSmvInputs.FormattingEnabled = true;
            this.checkedListBoxSmvInputs.Name = "checkedListBoxSmvInputs";
            this.checkedListBoxSmvInputs.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSmvInputs_ItemCheck);
            // 
            // splitter10
            // 
            resources.ApplyResources(this.splitter10, "splitter10");
            this.splitter10.Name = "splitter10";
            this.splitter10.TabStop = false;
            // 
            // groupBoxPermissionsMatrix
            // 
            this.groupBoxPermissionsMatrix.Controls.Add(this.checkedListBoxPermissionsMatrix);
            resources.ApplyResources(this.groupBoxPermissionsMatrix, "groupBoxPermissionsMatrix");
            this.groupBoxPermissionsMatrix.Name = "groupBoxPermissionsMatrix";
            this.groupBoxPermissionsMatrix.TabStop = false;
            // 
            // checkedListBoxPermissionsMatrix
            // 
            this.checkedListBoxPermissionsMatrix.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxPermissionsMatrix, "checkedListBoxPermissionsMatrix");
            this.checkedListBoxPermissionsMatrix.FormattingEnabled = true;
            this.checkedListBoxPermissionsMatrix.Name = "checkedListBoxPermissionsMatrix";
            this.checkedListBoxPermissionsMatrix.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxPermissionsMatrix_ItemCheck);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.groupBoxKeyboard);
            this.panel4.Controls.Add(this.splitter8);
            this.panel4.Controls.Add(this.groupBoxSwitches);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // groupBoxKeyboard
            // 
            this.groupBoxKeyboard.Controls.Add(this.checkedListBoxKeyboard);
            resources.ApplyResources(this.groupBoxKeyboard, "groupBoxKeyboard");
            this.groupBoxKeyboard.Name = "groupBoxKeyboard";
            this.groupBoxKeyboard.TabStop = false;
            // 
            // checkedListBoxKeyboard
            // 
            this.checkedListBoxKeyboard.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxKeyboard, "checkedListBoxKeyboard");
            this.checkedListBoxKeyboard.FormattingEnabled = true;
            this.checkedListBoxKeyboard.Name = "checkedListBoxKeyboard";
            this.checkedListBoxKeyboard.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxKeyboard_ItemCheck);
            // 
            // splitter8
            // 
            resources.ApplyResources(this.splitter8, "splitter8");
            this.splitter8.Name = "splitter8";
            this.splitter8.TabStop = false;
            // 
            // groupBoxSwitches
            // 
            this.groupBoxSwitches.Controls.Add(this.checkedListBoxSwitches);
            resources.ApplyResources(this.groupBoxSwitches, "groupBoxSwitches");
            this.groupBoxSwitches.Name = "groupBoxSwitches";
            this.groupBoxSwitches.TabStop = false;
            // 
            // checkedListBoxSwitches
            // 
            this.checkedListBoxSwitches.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxSwitches, "checkedListBoxSwitches");
            this.checkedListBoxSwitches.FormattingEnabled = true;
            this.checkedListBoxSwitches.Name = "checkedListBoxSwitches";
            this.checkedListBoxSwitches.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSwitches_ItemCheck);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBoxService);
            this.panel3.Controls.Add(this.splitter6);
            this.panel3.Controls.Add(this.groupBoxUserBuffer);
            this.panel3.Controls.Add(this.splitter5);
            this.panel3.Controls.Add(this.groupBoxVirtualInputReady);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // groupBoxService
            // 
            this.groupBoxService.Controls.Add(this.checkedListBoxService);
            resources.ApplyResources(this.groupBoxService, "groupBoxService");
            this.groupBoxService.Name = "groupBoxService";
            this.groupBoxService.TabStop = false;
            // 
            // checkedListBoxService
            // 
            this.checkedListBoxService.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxService, "checkedListBoxService");
            this.checkedListBoxService.FormattingEnabled = true;
            this.checkedListBoxService.Name = "checkedListBoxService";
            this.checkedListBoxService.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxService_ItemCheck);
            // 
            // splitter6
            // 
            resources.ApplyResources(this.splitter6, "splitter6");
            this.splitter6.Name = "splitter6";
            this.splitter6.TabStop = false;
            // 
            // groupBoxUserBuffer
            // 
            this.groupBoxUserBuffer.Controls.Add(this.checkedListBoxVXN);
            resources.ApplyResources(this.groupBoxUserBuffer, "groupBoxUserBuffer");
            this.groupBoxUserBuffer.Name = "groupBoxUserBuffer";
            this.groupBoxUserBuffer.TabStop = false;
            // 
            // checkedListBoxVXN
            // 
            this.checkedListBoxVXN.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxVXN, "checkedListBoxVXN");
            this.checkedListBoxVXN.FormattingEnabled = true;
            this.checkedListBoxVXN.Name = "checkedListBoxVXN";
            this.checkedListBoxVXN.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxVXNBuffer_ItemCheck);
            // 
            // splitter5
            // 
            resources.ApplyResources(this.splitter5, "splitter5");
            this.splitter5.Name = "splitter5";
            this.splitter5.TabStop = false;
            // 
            // groupBoxVirtualInputReady
            // 
            this.groupBoxVirtualInputReady.Controls.Add(this.checkedListBoxVirtualInputReady);
            resources.ApplyResources(this.groupBoxVirtualInputReady, "groupBoxVirtualInputReady");
            this.groupBoxVirtualInputReady.Name = "groupBoxVirtualInputReady";
            this.groupBoxVirtualInputReady.TabStop = false;
            // 
            // checkedListBoxVirtualInputReady
            // 
            this.checkedListBoxVirtualInputReady.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxVirtualInputReady, "checkedListBoxVirtualInputReady");
            this.checkedListBoxVirtualInputReady.FormattingEnabled = true;
            this.checkedListBoxVirtualInputReady.Name = "checkedListBoxVirtualInputReady";
            this.checkedListBoxVirtualInputReady.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxVirtualInputReady_ItemCheck);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBoxInOutProtect);
            this.panel2.Controls.Add(this.splitter3);
            this.panel2.Controls.Add(this.groupBoxProtects);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBoxInOutProtect
            // 
            this.groupBoxInOutProtect.Controls.Add(this.checkedListBoxInOutProt);
            resources.ApplyResources(this.groupBoxInOutProtect, "groupBoxInOutProtect");
            this.groupBoxInOutProtect.Name = "groupBoxInOutProtect";
            this.groupBoxInOutProtect.TabStop = false;
            // 
            // checkedListBoxInOutProt
            // 
            this.checkedListBoxInOutProt.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxInOutProt, "checkedListBoxInOutProt");
            this.checkedListBoxInOutProt.FormattingEnabled = true;
            this.checkedListBoxInOutProt.Name = "checkedListBoxInOutProt";
            this.checkedListBoxInOutProt.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox_ItemCheck);
            // 
            // splitter3
            // 
            resources.ApplyResources(this.splitter3, "splitter3");
            this.splitter3.Name = "splitter3";
            this.splitter3.TabStop = false;
            // 
            // groupBoxProtects
            // 
            this.groupBoxProtects.Controls.Add(this.checkedListBoxProtects);
            resources.ApplyResources(this.groupBoxProtects, "groupBoxProtects");
            this.groupBoxProtects.Name = "groupBoxProtects";
            this.groupBoxProtects.TabStop = false;
            // 
            // checkedListBoxProtects
            // 
            this.checkedListBoxProtects.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxProtects, "checkedListBoxProtects");
            this.checkedListBoxProtects.FormattingEnabled = true;
            this.checkedListBoxProtects.Name = "checkedListBoxProtects";
            this.checkedListBoxProtects.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxProtects_ItemCheck);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBoxOutRecCirc);
            this.panel1.Controls.Add(this.splitter11);
            this.panel1.Controls.Add(this.groupBoxInRecCirc);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBoxOutRecCirc
            // 
            this.groupBoxOutRecCirc.Controls.Add(this.checkedListBoxOutRecCirc);
            resources.ApplyResources(this.groupBoxOutRecCirc, "groupBoxOutRecCirc");
            this.groupBoxOutRecCirc.Name = "groupBoxOutRecCirc";
            this.groupBoxOutRecCirc.TabStop = false;
            // 
            // checkedListBoxOutRecCirc
            // 
            this.checkedListBoxOutRecCirc.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxOutRecCirc, "checkedListBoxOutRecCirc");
            this.checkedListBoxOutRecCirc.FormattingEnabled = true;
            this.checkedListBoxOutRecCirc.Name = "checkedListBoxOutRecCirc";
            this.checkedListBoxOutRecCirc.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxOutRecCirc_ItemCheck);
            // 
            // splitter11
            // 
            resources.ApplyResources(this.splitter11, "splitter11");
            this.splitter11.Name = "splitter11";
            this.splitter11.TabStop = false;
            // 
            // groupBoxInRecCirc
            // 
            this.groupBoxInRecCirc.Controls.Add(this.checkedListBoxInRecCirc);
            resources.ApplyResources(this.groupBoxInRecCirc, "groupBoxInRecCirc");
            this.groupBoxInRecCirc.Name = "groupBoxInRecCirc";
            this.groupBoxInRecCirc.TabStop = false;
            // 
            // checkedListBoxInRecCirc
            // 
            this.checkedListBoxInRecCirc.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxInRecCirc, "checkedListBoxInRecCirc");
            this.checkedListBoxInRecCirc.FormattingEnabled = true;
            this.checkedListBoxInRecCirc.Name = "checkedListBoxInRecCirc";
            this.checkedListBoxInRecCirc.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxInRecCirc_ItemCheck);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.toolStrip);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonEmulFlag,
            this.toolStripButtonReset,
            this.toolStripSeparator1,
            this.toolStripButtonDiscardEmul});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonEmulFlag
            // 
            this.actionList1.SetAction(this.toolStripButtonEmulFlag, this.actEmulation);
            this.toolStripButtonEmulFlag.CheckOnClick = true;
            this.toolStripButtonEmulFlag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEmulFlag.Image = global::Melrevio.ARM.Properties.Resources.EmulRunImage;
            resources.ApplyResources(this.toolStripButtonEmulFlag, "toolStripButtonEmulFlag");
            this.toolStripButtonEmulFlag.Name = "toolStripButtonEmulFlag";
            // 
            // toolStripButtonReset
            // 
            this.actionList1.SetAction(this.toolStripButtonReset, this.actResetEmulation);
            this.toolStripButtonReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReset.Image = global::Melrevio.ARM.Properties.Resources.ResetImage;
            resources.ApplyResources(this.toolStripButtonReset, "toolStripButtonReset");
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonDiscardEmul
            // 
            this.toolStripButtonDiscardEmul.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDiscardEmul.Image = global::Melrevio.ARM.Properties.Resources.DiscardEmul;
            resources.ApplyResources(this.toolStripButtonDiscardEmul, "toolStripButtonDiscardEmul");
            this.toolStripButtonDiscardEmul.Name = "toolStripButtonDiscardEmul";
            this.toolStripButtonDiscardEmul.Click += new System.EventHandler(this.toolStripButtonDiscardEmul_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            // 
            // toolStripProgressBar
            // 
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actEmulation);
            this.actionList1.Actions.Add(this.actResetEmulation);
            this.actionList1.ContainerControl = this;
            // 
            // actEmulation
            // 
            this.actEmulation.Image = global::Melrevio.ARM.Properties.Resources.EmulRunImage;
            this.actEmulation.Execute += new System.EventHandler(this.actEmulation_Execute);
            this.actEmulation.Update += new System.EventHandler(this.actEmulation_Update);
            // 
            // actResetEmulation
            // 
            this.actResetEmulation.Image = global::Melrevio.ARM.Properties.Resources.ResetImage;
            this.actResetEmulation.Execute += new System.EventHandler(this.actResetEmulation_Execute);
            this.actResetEmulation.Update += new System.EventHandler(this.actResetEmulation_Update);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            this.splitter1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            this.splitter1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseUp);
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            this.splitter2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            this.splitter2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseUp);
            // 
            // splitter4
            // 
            resources.ApplyResources(this.splitter4, "splitter4");
            this.splitter4.Name = "splitter4";
            this.splitter4.TabStop = false;
            this.splitter4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            this.splitter4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseUp);
            // 
            // splitter7
            // 
            resources.ApplyResources(this.splitter7, "splitter7");
            this.splitter7.Name = "splitter7";
            this.splitter7.TabStop = false;
            this.splitter7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            this.splitter7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseUp);
            // 
            // splitter9
            // 
            resources.ApplyResources(this.splitter9, "splitter9");
            this.splitter9.Name = "splitter9";
            this.splitter9.TabStop = false;
            this.splitter9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            this.splitter9.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseUp);
            // 
            // splitter12
            // 
            resources.ApplyResources(this.splitter12, "splitter12");
            this.splitter12.Name = "splitter12";
            this.splitter12.TabStop = false;
            this.splitter12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            this.splitter12.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseUp);
            // 
            // splitter15
            // 
            resources.ApplyResources(this.splitter15, "splitter15");
            this.splitter15.Name = "splitter15";
            this.splitter15.TabStop = false;
            this.splitter15.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            this.splitter15.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseUp);
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.splitter15);
            this.panel8.Controls.Add(this.panel7);
            this.panel8.Controls.Add(this.splitter12);
            this.panel8.Controls.Add(this.panel6);
            this.panel8.Controls.Add(this.splitter9);
            this.panel8.Controls.Add(this.panel5);
            this.panel8.Controls.Add(this.splitter7);
            this.panel8.Controls.Add(this.panel4);
            this.panel8.Controls.Add(this.splitter4);
            this.panel8.Controls.Add(this.panel3);
            this.panel8.Controls.Add(this.splitter2);
            this.panel8.Controls.Add(this.panel2);
            this.panel8.Controls.Add(this.splitter1);
            this.panel8.Controls.Add(this.panel1);
            this.panel8.Name = "panel8";
            // 
            // EmulLogicForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.statusStrip);
            this.Name = "EmulLogicForm2";
            this.TabText = global::Melrevio.ARM.Properties.Resources.EmulLogicForm2_InitializeComponent_Эмуляция_логики;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EmulLogicForm_FormClosing);
            this.Enter += new System.EventHandler(this.EmulLogicForm_Enter);
            this.Leave += new System.EventHandler(this.EmulLogicForm_Leave);
            this.panel7.ResumeLayout(false);
            this.groupBoxSwRes.ResumeLayout(false);
            this.gbSettingGroups.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.gbSSFStates.ResumeLayout(false);
            this.gbDspStates.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.gbSmvInputs.ResumeLayout(false);
            this.groupBoxPermissionsMatrix.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBoxKeyboard.ResumeLayout(false);
            this.groupBoxSwitches.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBoxService.ResumeLayout(false);
            this.groupBoxUserBuffer.ResumeLayout(false);
            this.groupBoxVirtualInputReady.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBoxInOutProtect.ResumeLayout(false);
            this.groupBoxProtects.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBoxOutRecCirc.ResumeLayout(false);
            this.groupBoxInRecCirc.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonEmulFlag;
        private System.Windows.Forms.ToolStripButton toolStripButtonReset;
        private System.Windows.Forms.CheckedListBox checkedListBoxInOutProt;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.CheckedListBox checkedListBoxOutRecCirc;
        private System.Windows.Forms.CheckedListBox checkedListBoxInRecCirc;
        private System.Windows.Forms.CheckedListBox checkedListBoxProtects;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonDiscardEmul;
        private System.Windows.Forms.GroupBox groupBoxOutRecCirc;
        private System.Windows.Forms.GroupBox groupBoxInRecCirc;
        private System.Windows.Forms.GroupBox groupBoxInOutProtect;
        private System.Windows.Forms.GroupBox groupBoxProtects;
        private System.Windows.Forms.GroupBox groupBoxService;
        private System.Windows.Forms.CheckedListBox checkedListBoxService;
        private System.Windows.Forms.GroupBox groupBoxKeyboard;
        private System.Windows.Forms.CheckedListBox checkedListBoxKeyboard;
        private System.Windows.Forms.GroupBox groupBoxSwitches;
        private System.Windows.Forms.CheckedListBox checkedListBoxSwitches;
        private System.Windows.Forms.GroupBox groupBoxPermissionsMatrix;
        private System.Windows.Forms.CheckedListBox checkedListBoxPermissionsMatrix;
        private System.Windows.Forms.GroupBox gbSmvInputs;
        private System.Windows.Forms.CheckedListBox checkedListBoxSmvInputs;
        private System.Windows.Forms.GroupBox gbDspStates;
        private System.Windows.Forms.CheckedListBox checkedListBoxDspStates;
        private System.Windows.Forms.GroupBox gbSSFStates;
        private System.Windows.Forms.CheckedListBox checkedListBoxSSFStates;
        private System.Windows.Forms.GroupBox gbSettingGroups;
        private System.Windows.Forms.CheckedListBox checkedListBoxSettingGroup;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Splitter splitter8;
        private System.Windows.Forms.Splitter splitter11;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.GroupBox groupBoxVirtualInputReady;
        private System.Windows.Forms.CheckedListBox checkedListBoxVirtualInputReady;
        private System.Windows.Forms.Splitter splitter5;
        private System.Windows.Forms.Splitter splitter10;
        private System.Windows.Forms.Splitter splitter13;
        private System.Windows.Forms.Splitter splitter14;
        private System.Windows.Forms.GroupBox groupBoxSwRes;
        private System.Windows.Forms.CheckedListBox checkedListBoxSwRes;
        private System.Windows.Forms.Splitter splitter6;
        private System.Windows.Forms.GroupBox groupBoxUserBuffer;
        private System.Windows.Forms.CheckedListBox checkedListBoxVXN;
        private System.Windows.Forms.Panel panel9;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actEmulation;
        private Crad.Windows.Forms.Actions.Action actResetEmulation;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Splitter splitter15;
        private System.Windows.Forms.Splitter splitter12;
        private System.Windows.Forms.Splitter splitter9;
        private System.Windows.Forms.Splitter splitter7;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter1;
    }
}
