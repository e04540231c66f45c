namespace Melrevio.ARM
{
    partial class OptionsForm
    {
        /// <summary>
        /// Контейнер компонентов формы
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождение используемых ресурсов
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы должны быть освобождены</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonMoveSelected = new System.Windows.Forms.Button();
            this.buttonMoveAll = new System.Windows.Forms.Button();
            this.groupBoxFindedServers = new System.Windows.Forms.GroupBox();
            this.listBoxFound = new System.Windows.Forms.ListBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBoxUsingServers = new System.Windows.Forms.GroupBox();
            this.listBoxUsing = new System.Windows.Forms.ListBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel6 = new System.Windows.Forms.Panel();
            this.comboBoxStyle = new System.Windows.Forms.ComboBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.comboBoxTextRelation = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonApplay = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageCommon = new System.Windows.Forms.TabPage();
            this.checkBoxCRCEnabled = new System.Windows.Forms.CheckBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.comboBoxLanguages = new System.Windows.Forms.ComboBox();
            this.numericUpDownMeasurePeriod = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownServersListenPeriod = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownConfigUpdatesPeriod = new System.Windows.Forms.NumericUpDown();
            this.checkBoxLogEnabled = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.labelConfigUpdatePeriod = new System.Windows.Forms.Label();
            this.labelMeasuresPeriod = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageConnect = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBoxLocalWork = new System.Windows.Forms.CheckBox();
            this.toolStripConnect = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMod = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditScanerPorts = new System.Windows.Forms.ToolStripButton();
            this.tabPagePathes = new System.Windows.Forms.TabPage();
            this.comboBoxToolStripMode = new System.Windows.Forms.ComboBox();
            this.comboBoxMenu = new System.Windows.Forms.ComboBox();
            this.comboBoxProfile = new System.Windows.Forms.ComboBox();
            this.groupBoxToolButtonStyles = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxProfilesDir = new System.Windows.Forms.TextBox();
            this.textBoxLicenseFile = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxDBPath = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxLogicEditorPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxRecViewerPath = new System.Windows.Forms.TextBox();
            this.labelLogicEditorPath = new System.Windows.Forms.Label();
            this.labelRecViewerPath = new System.Windows.Forms.Label();
            this.timerScaner = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBoxFindedServers.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBoxUsingServers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMeasurePeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServersListenPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownConfigUpdatesPeriod)).BeginInit();
            this.tabPageConnect.SuspendLayout();
            this.panel3.SuspendLayout();
            this.toolStripConnect.SuspendLayout();
            this.tabPagePathes.SuspendLayout();
            this.groupBoxToolButtonStyles.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel4);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel5);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.buttonMoveSelected);
            this.panel4.Controls.Add(this.buttonMoveAll);
            this.panel4.Controls.Add(this.groupBoxFindedServers);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // buttonMoveSelected
            // 
            resources.ApplyResources(this.buttonMoveSelected, "buttonMoveSelected");
            this.buttonMoveSelected.Name = "buttonMoveSelected";
            this.buttonMoveSelected.UseVisualStyleBackColor = true;
            this.buttonMoveSelected.Click += new System.EventHandler(this.buttonMoveSelected_Click);
            // 
            // buttonMoveAll
            // 
            resources.ApplyResources(this.buttonMoveAll, "buttonMoveAll");
            this.buttonMoveAll.Name = "buttonMoveAll";
            this.buttonMoveAll.UseVisualStyleBackColor = true;
            this.buttonMoveAll.Click += new System.EventHandler(this.buttonMoveAll_Click);
            // 
            // groupBoxFindedServers
            // 
            resources.ApplyResources(this.groupBoxFindedServers, "groupBoxFindedServers");
            this.groupBoxFindedServers.Controls.Add(this.listBoxFound);
            this.groupBoxFindedServers.Name = "groupBoxFindedServers";
            this.groupBoxFindedServers.TabStop = false;
            // 
            // listBoxFound
            // 
            this.listBoxFound.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.listBoxFound, "listBoxFound");
            this.listBoxFound.FormattingEnabled = true;
            this.listBoxFound.Name = "listBoxFound";
            this.listBoxFound.DragOver += new System.Windows.Forms.DragEventHandler(this.listBoxFinded_DragOver);
            this.listBoxFound.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxFinded_MouseDown);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.groupBoxUsingServers);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // groupBoxUsingServers
            // 
            this.groupBoxUsingServers.Controls.Add(this.listBoxUsing);
            resources.ApplyResources(this.groupBoxUsingServers, "groupBoxUsingServers");
            this.groupBoxUsingServers.Name = "groupBoxUsingServers";
            this.groupBoxUsingServers.TabStop = false;
            // 
            // listBoxUsing
            // 
            this.listBoxUsing.AllowDrop = true;
            resources.ApplyResources(this.listBoxUsing, "listBoxUsing");
            this.listBoxUsing.FormattingEnabled = true;
            this.listBoxUsing.Name = "listBoxUsing";
            this.listBoxUsing.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxUsing.SelectedIndexChanged += new System.EventHandler(this.listBoxUsing_SelectedIndexChanged);
            this.listBoxUsing.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBoxUsing_DragDrop);
            this.listBoxUsing.DragEnter += new System.Windows.Forms.DragEventHandler(this.listBoxUsing_DragEnter);
            this.listBoxUsing.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxUsing_KeyDown);
            this.listBoxUsing.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.toolStripButtonMod_Click);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel6);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel7);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.comboBoxStyle);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // comboBoxStyle
            // 
            resources.ApplyResources(this.comboBoxStyle, "comboBoxStyle");
            this.comboBoxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStyle.FormattingEnabled = true;
            this.comboBoxStyle.Items.AddRange(new object[] {
            resources.GetString("comboBoxStyle.Items"),
            resources.GetString("comboBoxStyle.Items1"),
            resources.GetString("comboBoxStyle.Items2"),
            resources.GetString("comboBoxStyle.Items3")});
            this.comboBoxStyle.Name = "comboBoxStyle";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.comboBoxTextRelation);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // comboBoxTextRelation
            // 
            resources.ApplyResources(this.comboBoxTextRelation, "comboBoxTextRelation");
            this.comboBoxTextRelation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTextRelation.FormattingEnabled = true;
            this.comboBoxTextRelation.Items.AddRange(new object[] {
            resources.GetString("comboBoxTextRelation.Items"),
            resources.GetString("comboBoxTextRelation.Items1"),
            resources.GetString("comboBoxTextRelation.Items2"),
            resources.GetString("comboBoxTextRelation.Items3")});
            this.comboBoxTextRelation.Name = "comboBoxTextRelation";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonApplay);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonApplay
            // 
            resources.ApplyResources(this.buttonApplay, "buttonApplay");
            this.buttonApplay.Name = "buttonApplay";
            this.buttonApplay.UseVisualStyleBackColor = true;
            this.buttonApplay.Click += new System.EventHandler(this.buttonApplay_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageCommon);
            this.tabControl.Controls.Add(this.tabPageConnect);
            this.tabControl.Controls.Add(this.tabPagePathes);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageCommon
            // 
            this.tabPageCommon.Controls.Add(this.checkBoxCRCEnabled);
            this.tabPageCommon.Controls.Add(this.buttonReset);
            this.tabPageCommon.Controls.Add(this.comboBoxLanguages);
            this.tabPageCommon.Controls.Add(this.numericUpDownMeasurePeriod);
            this.tabPageCommon.Controls.Add(this.numericUpDownServersListenPeriod);
            this.tabPageCommon.Controls.Add(this.numericUpDownConfigUpdatesPeriod);
            this.tabPageCommon.Controls.Add(this.checkBoxLogEnabled);
            this.tabPageCommon.Controls.Add(this.label9);
            this.tabPageCommon.Controls.Add(this.labelConfigUpdatePeriod);
            this.tabPageCommon.Controls.Add(this.labelMeasuresPeriod);
            this.tabPageCommon.Controls.Add(this.label1);
            resources.ApplyResources(this.tabPageCommon, "tabPageCommon");
            this.tabPageCommon.Name = "tabPageCommon";
            this.tabPageCommon.UseVisualStyleBackColor = true;
            // 
            // checkBoxCRCEnabled
            // 
            resources.ApplyResources(this.checkBoxCRCEnabled, "checkBoxCRCEnabled");
            this.checkBoxCRCEnabled.Name = "checkBoxCRCEnabled";
            this.checkBoxCRCEnabled.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // comboBoxLanguages
            // 
            resources.ApplyResources(this.comboBoxLanguages, "comboBoxLanguages");
            this.comboBoxLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguages.FormattingEnabled = true;
            this.comboBoxLanguages.Items.AddRange(new object[] {
            resources.GetString("comboBoxLanguages.Items"),
            resources.GetString("comboBoxLanguages.Items1"),
            resources.GetString("comboBoxLanguages.Items2")});
            this.comboBoxLanguages.Name = "comboBoxLanguages";
            // 
            // numericUpDownMeasurePeriod
            // 
            resources.ApplyResources(this.numericUpDownMeasurePeriod, "numericUpDownMeasurePeriod");
            this.numericUpDownMeasurePeriod.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numericUpDownMeasurePeriod.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numericUpDownMeasurePeriod.Name = "numericUpDownMeasurePeriod";
            this.numericUpDownMeasurePeriod.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.numericUpDownMeasurePeriod.GotFocus += new System.EventHandler(global::Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // numericUpDownServersListenPeriod
            // 
            resources.ApplyResources(this.numericUpDownServersListenPeriod, "numericUpDownServersListenPeriod");
            this.numericUpDownServersListenPeriod.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numericUpDownServersListenPeriod.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownServersListenPeriod.Name = "numericUpDownServersListenPeriod";
            this.numericUpDownServersListenPeriod.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownServersListenPeriod.GotFocus += new System.EventHandler(global::Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // numericUpDownConfigUpdatesPeriod
            // 
            resources.ApplyResources(this.numericUpDownConfigUpdatesPeriod, "numericUpDownConfigUpdatesPeriod");
            this.numericUpDownConfigUpdatesPeriod.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numericUpDownConfigUpdatesPeriod.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownConfigUpdatesPeriod.Name = "numericUpDownConfigUpdatesPeriod";
            this.numericUpDownConfigUpdatesPeriod.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numericUpDownConfigUpdatesPeriod.GotFocus += new System.EventHandler(global::Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // checkBoxLogEnabled
            // 
            resources.ApplyResources(this.checkBoxLogEnabled, "checkBoxLogEnabled");
            this.checkBoxLogEnabled.Name = "checkBoxLogEnabled";
            this.checkBoxLogEnabled.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // labelConfigUpdatePeriod
            // 
            resources.ApplyResources(this.labelConfigUpdatePeriod, "labelConfigUpdatePeriod");
            this.labelConfigUpdatePeriod.Name = "labelConfigUpdatePeriod";
            // 
            // labelMeasuresPeriod
            // 
            resources.ApplyResources(this.labelMeasuresPeriod, "labelMeasuresPeriod");
            this.labelMeasuresPeriod.Name = "labelMeasuresPeriod";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabPageConnect
            // 
            this.tabPageConnect.Controls.Add(this.splitContainer1);
            this.tabPageConnect.Controls.Add(this.panel3);
            this.tabPageConnect.Controls.Add(this.toolStripConnect);
            resources.ApplyResources(this.tabPageConnect, "tabPageConnect");
            this.tabPageConnect.Name = "tabPageConnect";
            this.tabPageConnect.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBoxLocalWork);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // checkBoxLocalWork
            // 
            resources.ApplyResources(this.checkBoxLocalWork, "checkBoxLocalWork");
            this.checkBoxLocalWork.Name = "checkBoxLocalWork";
            this.checkBoxLocalWork.UseVisualStyleBackColor = true;
            this.checkBoxLocalWork.Click += new System.EventHandler(this.checkBoxLocalWork_Click);
            // 
            // toolStripConnect
            // 
            this.toolStripConnect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRefresh,
            this.toolStripButtonRemove,
            this.toolStripButtonMod,
            this.toolStripButtonAddNew,
            this.toolStripButtonEditScanerPorts});
            resources.ApplyResources(this.toolStripConnect, "toolStripConnect");
            this.toolStripConnect.Name = "toolStripConnect";
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = global::Melrevio.ARM.Properties.Resources.NewRefreshImage;
            resources.ApplyResources(this.toolStripButtonRefresh, "toolStripButtonRefresh");
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonRemove, "toolStripButtonRemove");
            this.toolStripButtonRemove.Image = global::Melrevio.ARM.Properties.Resources.DelServersImage;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripButtonMod
            // 
            this.toolStripButtonMod.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonMod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonMod, "toolStripButtonMod");
            this.toolStripButtonMod.Image = global::Melrevio.ARM.Properties.Resources.ServersImage;
            this.toolStripButtonMod.Name = "toolStripButtonMod";
            this.toolStripButtonMod.Click += new System.EventHandler(this.toolStripButtonMod_Click);
            // 
            // toolStripButtonAddNew
            // 
            this.toolStripButtonAddNew.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonAddNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNew.Image = global::Melrevio.ARM.Properties.Resources.AddServersImage;
            resources.ApplyResources(this.toolStripButtonAddNew, "toolStripButtonAddNew");
            this.toolStripButtonAddNew.Name = "toolStripButtonAddNew";
            this.toolStripButtonAddNew.Click += new System.EventHandler(this.toolStripButtonAddNew_Click);
            // 
            // toolStripButtonEditScanerPorts
            // 
            this.toolStripButtonEditScanerPorts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEditScanerPorts.Image = global::Melrevio.ARM.Properties.Resources.EditScanerOptionImage;
            resources.ApplyResources(this.toolStripButtonEditScanerPorts, "toolStripButtonEditScanerPorts");
            this.toolStripButtonEditScanerPorts.Name = "toolStripButtonEditScanerPorts";
            this.toolStripButtonEditScanerPorts.Click += new System.EventHandler(this.toolStripButtonEditScanerPorts_Click);
            // 
            // tabPagePathes
            // 
            this.tabPagePathes.Controls.Add(this.comboBoxToolStripMode);
            this.tabPagePathes.Controls.Add(this.comboBoxMenu);
            this.tabPagePathes.Controls.Add(this.comboBoxProfile);
            this.tabPagePathes.Controls.Add(this.groupBoxToolButtonStyles);
            this.tabPagePathes.Controls.Add(this.button3);
            this.tabPagePathes.Controls.Add(this.button4);
            this.tabPagePathes.Controls.Add(this.button5);
            this.tabPagePathes.Controls.Add(this.button2);
            this.tabPagePathes.Controls.Add(this.button1);
            this.tabPagePathes.Controls.Add(this.textBoxProfilesDir);
            this.tabPagePathes.Controls.Add(this.textBoxLicenseFile);
            this.tabPagePathes.Controls.Add(this.label8);
            this.tabPagePathes.Controls.Add(this.textBoxDBPath);
            this.tabPagePathes.Controls.Add(this.label6);
            this.tabPagePathes.Controls.Add(this.textBoxLogicEditorPath);
            this.tabPagePathes.Controls.Add(this.label3);
            this.tabPagePathes.Controls.Add(this.label2);
            this.tabPagePathes.Controls.Add(this.label4);
            this.tabPagePathes.Controls.Add(this.label5);
            this.tabPagePathes.Controls.Add(this.textBoxRecViewerPath);
            this.tabPagePathes.Controls.Add(this.labelLogicEditorPath);
            this.tabPagePathes.Controls.Add(this.labelRecViewerPath);
            resources.ApplyResources(this.tabPagePathes, "tabPagePathes");
            this.tabPagePathes.Name = "tabPagePathes";
            this.tabPagePathes.UseVisualStyleBackColor = true;
            // 
            // comboBoxToolStripMode
            // 
            resources.ApplyResources(this.comboBoxToolStripMode, "comboBoxToolStripMode");
            this.comboBoxToolStripMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxToolStripMode.FormattingEnabled = true;
            this.comboBoxToolStripMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxToolStripMode.Items"),
            resources.GetString("comboBoxToolStripMode.Items1")});
            this.comboBoxToolStripMode.Name = "comboBoxToolStripMode";
            // 
            // comboBoxMenu
            // 
            resources.ApplyResources(this.comboBoxMenu, "comboBoxMenu");
            this.comboBoxMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMenu.FormattingEnabled = true;
            this.comboBoxMenu.Name = "comboBoxMenu";
            // 
            // comboBoxProfile
            // 
            resources.ApplyResources(this.comboBoxProfile, "comboBoxProfile");
            this.comboBoxProfile.FormattingEnabled = true;
            this.comboBoxProfile.Name = "comboBoxProfile";
            // 
            // groupBoxToolButtonStyles
            // 
            resources.ApplyResources(this.groupBoxToolButtonStyles, "groupBoxToolButtonStyles");
            this.groupBoxToolButtonStyles.Controls.Add(this.splitContainer2);
            this.groupBoxToolButtonStyles.Name = "groupBoxToolButtonStyles";
            this.groupBoxToolButtonStyles.TabStop = false;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBoxProfilesDir
            // 
            resources.ApplyResources(this.textBoxProfilesDir, "textBoxProfilesDir");
            this.textBoxProfilesDir.Name = "textBoxProfilesDir";
            // 
            // textBoxLicenseFile
            // 
            resources.ApplyResources(this.textBoxLicenseFile, "textBoxLicenseFile");
            this.textBoxLicenseFile.Name = "textBoxLicenseFile";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // textBoxDBPath
            // 
            resources.ApplyResources(this.textBoxDBPath, "textBoxDBPath");
            this.textBoxDBPath.Name = "textBoxDBPath";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBoxLogicEditorPath
            // 
            resources.ApplyResources(this.textBoxLogicEditorPath, "textBoxLogicEditorPath");
            this.textBoxLogicEditorPath.Name = "textBoxLogicEditorPath";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxRecViewerPath
            // 
            resources.ApplyResources(this.textBoxRecViewerPath, "textBoxRecViewerPath");
            this.textBoxRecViewerPath.Name = "textBoxRecViewerPath";
            // 
            // labelLogicEditorPath
            // 
            resources.ApplyResources(this.labelLogicEditorPath, "labelLogicEditorPath");
            this.labelLogicEditorPath.Name = "labelLogicEditorPath";
            // 
            // labelRecViewerPath
            // 
            resources.ApplyResources(this.labelRecViewerPath, "labelRecViewerPath");
            this.labelRecViewerPath.Name = "labelRecViewerPath";
            // 
            // timerScaner
            // 
            this.timerScaner.Tick += new System.EventHandler(this.timerScaner_Tick);
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsForm_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBoxFindedServers.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.groupBoxUsingServers.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageCommon.ResumeLayout(false);
            this.tabPageCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMeasurePeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServersListenPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownConfigUpdatesPeriod)).EndInit();
            this.tabPageConnect.ResumeLayout(false);
            this.tabPageConnect.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.toolStripConnect.ResumeLayout(false);
            this.toolStripConnect.PerformLayout();
            this.tabPagePathes.ResumeLayout(false);
            this.tabPagePathes.PerformLayout();
            this.groupBoxToolButtonStyles.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageCommon;
        private System.Windows.Forms.ComboBox comboBoxLanguages;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPageConnect;
        private System.Windows.Forms.GroupBox groupBoxUsingServers;
        private System.Windows.Forms.GroupBox groupBoxFindedServers;
        private System.Windows.Forms.ToolStrip toolStripConnect;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNew;
        private System.Windows.Forms.ToolStripButton toolStripButtonMod;
        private System.Windows.Forms.ListBox listBoxUsing;
        private System.Windows.Forms.ListBox listBoxFound;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditScanerPorts;
        private System.Windows.Forms.Button buttonMoveSelected;
        private System.Windows.Forms.Button buttonMoveAll;
        private System.Windows.Forms.Timer timerScaner;
        private System.Windows.Forms.NumericUpDown numericUpDownMeasurePeriod;
        private System.Windows.Forms.Label labelMeasuresPeriod;
        private System.Windows.Forms.NumericUpDown numericUpDownConfigUpdatesPeriod;
        private System.Windows.Forms.Label labelConfigUpdatePeriod;
        private System.Windows.Forms.TabPage tabPagePathes;
        private System.Windows.Forms.Label labelLogicEditorPath;
        private System.Windows.Forms.Label labelRecViewerPath;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBoxLogicEditorPath;
        private System.Windows.Forms.TextBox textBoxRecViewerPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.GroupBox groupBoxToolButtonStyles;
        private System.Windows.Forms.ComboBox comboBoxTextRelation;
        private System.Windows.Forms.ComboBox comboBoxStyle;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox textBoxProfilesDir;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ComboBox comboBoxProfile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox textBoxLicenseFile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TextBox textBoxDBPath;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxMenu;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBoxLogEnabled;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox checkBoxLocalWork;
        private System.Windows.Forms.ComboBox comboBoxToolStripMode;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numericUpDownServersListenPeriod;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonApplay;
        private System.Windows.Forms.CheckBox checkBoxCRCEnabled;
    }
}
