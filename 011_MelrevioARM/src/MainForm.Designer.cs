namespace Melrevio.ARM
{
    public sealed partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Melrevio.ARM.MainForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.dockPanelMain = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.splitterRightPanel = new System.Windows.Forms.Splitter();
            this.panelRight = new System.Windows.Forms.Panel();
            this.treeViewTermStates = new Melrevio.Common.AntiFlickerControls.TreeViewNF();
            this.toolStripRightPanel = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCloseRightPanel = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelPanelState = new System.Windows.Forms.ToolStripLabel();
            this.splitterLeftPanel = new System.Windows.Forms.Splitter();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.treeViewTerminalMenu = new Melrevio.Common.AntiFlickerControls.TreeViewNF();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemFileToSend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSortByTermID = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemByObject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemByCaption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEnableOscillLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.tsStripMenuDeleteTerminal = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSetTerminalName = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolStripCountTerm = new System.Windows.Forms.ToolStrip();
            this.tsLabelTerminalsCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLeftPanel = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCloseLeftPanel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExpandTree = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCollapseTree = new System.Windows.Forms.ToolStripButton();
            this.splitterBottomPanel = new System.Windows.Forms.Splitter();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.listBoxEventLog = new System.Windows.Forms.ListBox();
            this.toolStripBottomPanel = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCloseBottomPanel = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelPanelLog = new System.Windows.Forms.ToolStripLabel();
            this.toolStripMainAddon = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonUserChange = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUserAdminCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMenuEditor = new System.Windows.Forms.ToolStripButton();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSettingsReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrntScr = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReportsCompare = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonForms = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefreshSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWriteSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRegSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrintSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSendBug = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGetLogs = new System.Windows.Forms.ToolStripButton();
            this.terminalFilesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ResetSignalisation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHandStartOscill = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonConvertComtrade = new System.Windows.Forms.ToolStripButton();
            this.tsButtonFilesToSend = new System.Windows.Forms.ToolStripButton();
            this.toolStripSettingDisplayMode = new System.Windows.Forms.ToolStripSplitButton();
            this.SettingsMode_SecondValues = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMode_PrimaryValues = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripActiveSettingGroup = new System.Windows.Forms.ToolStripLabel();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReportsCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCreateConf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemMakeOfflineArchiv = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOpenOfflineArchiv = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAdminCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUserChange = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemScreenShot = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemADCParamMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMnemoLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGetLogs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLoadOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteToTerm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemResetSignalisation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHandStartOscill = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTestMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMainFilesToSend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExportIcd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemExportModbusXml = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importFromXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReports = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSettingsReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemIEC61850Report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemModbusReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSettingsReportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemASUReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem103Report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem104Report = new System.Windows.Forms.ToolStripMenuItem();
            this.settingSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemWriteFirmWare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadFirmWare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemToTranslate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadLogic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteLogic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrintSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemUserControl = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLeftPanelView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRightPanelView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBottomPanelView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTermStatesPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSpecSymbolTable = new System.Windows.Forms.ToolStripMenuItem();
            this.terminalFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelpContent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelConnectStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelAutoTestMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelDateTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.timerDoubleClicked = new System.Windows.Forms.Timer(this.components);
            this.timerDateTime = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStripNavigate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.timerConnectServers = new System.Windows.Forms.Timer(this.components);
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actWriteSettings = new Crad.Windows.Forms.Actions.Action();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.toolStripRightPanel.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.toolStripCountTerm.SuspendLayout();
            this.toolStripLeftPanel.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.toolStripBottomPanel.SuspendLayout();
            this.toolStripMainAddon.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.menuStripMain.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.dockPanelMain);
            this.toolStripContainer.ContentPanel.Controls.Add(this.splitterRightPanel);
            this.toolStripContainer.ContentPanel.Controls.Add(this.panelRight);
            this.toolStripContainer.ContentPanel.Controls.Add(this.splitterLeftPanel);
            this.toolStripContainer.ContentPanel.Controls.Add(this.panelLeft);
            this.toolStripContainer.ContentPanel.Controls.Add(this.splitterBottomPanel);
            this.toolStripContainer.ContentPanel.Controls.Add(this.panelBottom);
            resources.ApplyResources(this.toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
            resources.ApplyResources(this.toolStripContainer, "toolStripContainer");
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripMainAddon);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip);
            // 
            // dockPanelMain
            // 
            resources.ApplyResources(this.dockPanelMain, "dockPanelMain");
            this.dockPanelMain.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanelMain.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanelMain.Name = "dockPanelMain";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanelMain.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            this.dockPanelMain.ActiveDocumentChanged += new System.EventHandler(this.dockPanelMain_ActiveDocumentChanged);
            // 
            // splitterRightPanel
            // 
            this.splitterRightPanel.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.splitterRightPanel, "splitterRightPanel");
            this.splitterRightPanel.Name = "splitterRightPanel";
            this.splitterRightPanel.TabStop = false;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.treeViewTermStates);
            this.panelRight.Controls.Add(this.toolStripRightPanel);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            // 
            // treeViewTermStates
            // 
            resources.ApplyResources(this.treeViewTermStates, "treeViewTermStates");
            this.treeViewTermStates.Name = "treeViewTermStates";
            // 
            // toolStripRightPanel
            // 
            this.toolStripRightPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCloseRightPanel,
            this.toolStripLabelPanelState});
            resources.ApplyResources(this.toolStripRightPanel, "toolStripRightPanel");
            this.toolStripRightPanel.Name = "toolStripRightPanel";
            // 
            // toolStripButtonCloseRightPanel
            // 
            this.toolStripButtonCloseRightPanel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonCloseRightPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCloseRightPanel.Image = global::Melrevio.ARM.Properties.Resources.ToolStripCloseImage;
            resources.ApplyResources(this.toolStripButtonCloseRightPanel, "toolStripButtonCloseRightPanel");
            this.toolStripButtonCloseRightPanel.Name = "toolStripButtonCloseRightPanel";
            this.toolStripButtonCloseRightPanel.Click += new System.EventHandler(this.toolStripButtonCloseRightPanel_Click);
            // 
            // toolStripLabelPanelState
            // 
            resources.ApplyResources(this.toolStripLabelPanelState, "toolStripLabelPanelState");
            this.toolStripLabelPanelState.Name = "toolStripLabelPanelState";
            // 
            // splitterLeftPanel
            // 
            this.splitterLeftPanel.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.splitterLeftPanel, "splitterLeftPanel");
            this.splitterLeftPanel.Name = "splitterLeftPanel";
            this.splitterLeftPanel.TabStop = false;
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.treeViewTerminalMenu);
            this.panelLeft.Controls.Add(this.toolStripCountTerm);
            this.panelLeft.Controls.Add(this.toolStripLeftPanel);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Resize += new System.EventHandler(this.panelLeft_Resize);
            // 
            // treeViewTerminalMenu
            // 
            this.treeViewTerminalMenu.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.treeViewTerminalMenu, "treeViewTerminalMenu");
            this.treeViewTerminalMenu.HideSelection = false;
            this.treeViewTerminalMenu.ImageList = this.imageList;
            this.treeViewTerminalMenu.Name = "treeViewTerminalMenu";
            this.treeViewTerminalMenu.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewTerminalMenu.Nodes")))});
            this.treeViewTerminalMenu.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewTerminalMenu_BeforeCollapse);
            this.treeViewTerminalMenu.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewTerminalMenu_BeforeExpand);
            this.treeViewTerminalMenu.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewTerminalMenu_ClearPreviousSelection);
            this.treeViewTerminalMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTerminalMenu_AfterSelect);
            this.treeViewTerminalMenu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewTerminalMenu_NodeMouseClick);
            this.treeViewTerminalMenu.DoubleClick += new System.EventHandler(this.treeViewTerminalMenu_DoubleClick);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFileToSend,
            this.toolStripMenuItemSort,
            this.toolStripMenuItemEnableOscillLoad,
            this.tsStripMenuDeleteTerminal,
            this.ToolStripMenuItemSetTerminalName});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemFileToSend
            // 
            this.toolStripMenuItemFileToSend.Name = "toolStripMenuItemFileToSend";
            resources.ApplyResources(this.toolStripMenuItemFileToSend, "toolStripMenuItemFileToSend");
            this.toolStripMenuItemFileToSend.Click += new System.EventHandler(this.toolStripMenuItemFileToSend_Click);
            // 
            // toolStripMenuItemSort
            // 
            this.toolStripMenuItemSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSortByTermID,
            this.toolStripMenuItemByObject,
            this.toolStripMenuItemByCaption});
            this.toolStripMenuItemSort.Name = "toolStripMenuItemSort";
            resources.ApplyResources(this.toolStripMenuItemSort, "toolStripMenuItemSort");
            // 
            // toolStripMenuItemSortByTermID
            // 
            this.toolStripMenuItemSortByTermID.Name = "toolStripMenuItemSortByTermID";
            resources.ApplyResources(this.toolStripMenuItemSortByTermID, "toolStripMenuItemSortByTermID");
            this.toolStripMenuItemSortByTermID.Click += new System.EventHandler(this.toolStripMenuItemSortByTermID_Click);
            // 
            // toolStripMenuItemByObject
            // 
            this.toolStripMenuItemByObject.Name = "toolStripMenuItemByObject";
            resources.ApplyResources(this.toolStripMenuItemByObject, "toolStripMenuItemByObject");
            this.toolStripMenuItemByObject.Click += new System.EventHandler(this.toolStripMenuItemByObject_Click);
            // 
            // toolStripMenuItemByCaption
            // 
            this.toolStripMenuItemByCaption.Name = "toolStripMenuItemByCaption";
            resources.ApplyResources(this.toolStripMenuItemByCaption, "toolStripMenuItemByCaption");
            this.toolStripMenuItemByCaption.Click += new System.EventHandler(this.toolStripMenuItemByCaption_Click);
            // 
            // toolStripMenuItemEnableOscillLoad
            // 
            this.toolStripMenuItemEnableOscillLoad.CheckOnClick = true;
            resources.ApplyResources(this.toolStripMenuItemEnableOscillLoad, "toolStripMenuItemEnableOscillLoad");
            this.toolStripMenuItemEnableOscillLoad.Name = "toolStripMenuItemEnableOscillLoad";
            this.toolStripMenuItemEnableOscillLoad.Click += new System.EventHandler(this.toolStripMenuItemEnableOscillLoad_Click);
            // 
            // tsStripMenuDeleteTerminal
            // 
            this.tsStripMenuDeleteTerminal.Name = "tsStripMenuDeleteTerminal";
            resources.ApplyResources(this.tsStripMenuDeleteTerminal, "tsStripMenuDeleteTerminal");
            this.tsStripMenuDeleteTerminal.Click += new System.EventHandler(this.tsStripMenuDeleteTerminal_Click);
            // 
            // ToolStripMenuItemSetTerminalName
            // 
            this.ToolStripMenuItemSetTerminalName.Name = "ToolStripMenuItemSetTerminalName";
            resources.ApplyResources(this.ToolStripMenuItemSetTerminalName, "ToolStripMenuItemSetTerminalName");
            this.ToolStripMenuItemSetTerminalName.Click += new System.EventHandler(this.ToolStripMenuItemSetTerminalName_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList.Images.SetKeyName(0, "NewFolderImage.bmp");
            this.imageList.Images.SetKeyName(1, "NewTerminalImage.bmp");
            this.imageList.Images.SetKeyName(2, "GraphsImage.bmp");
            this.imageList.Images.SetKeyName(3, "MatrixEditImage.bmp");
            this.imageList.Images.SetKeyName(4, "MeasuresImage.bmp");
            this.imageList.Images.SetKeyName(5, "UstavkiImage.bmp");
            this.imageList.Images.SetKeyName(6, "HodImage.bmp");
            this.imageList.Images.SetKeyName(7, "VectImage.bmp");
            this.imageList.Images.SetKeyName(8, "DiscreteSignalsImage.bmp");
            this.imageList.Images.SetKeyName(9, "AnaloguesImage.bmp");
            this.imageList.Images.SetKeyName(10, "OscillImage.bmp");
            this.imageList.Images.SetKeyName(11, "ProtectsImage.bmp");
            this.imageList.Images.SetKeyName(12, "EmulationImage.bmp");
            this.imageList.Images.SetKeyName(13, "RegistratorImage.bmp");
            this.imageList.Images.SetKeyName(14, "Oscillogr16x16Image.bmp");
            this.imageList.Images.SetKeyName(15, "ExplorerImage.bmp");
            this.imageList.Images.SetKeyName(16, "ACPCoefImage.bmp");
            this.imageList.Images.SetKeyName(17, "VectNominalsImage.bmp");
            this.imageList.Images.SetKeyName(18, "RegEditImage.bmp");
            this.imageList.Images.SetKeyName(19, "GraphsImage.bmp");
            this.imageList.Images.SetKeyName(20, "MenuImage.bmp");
            this.imageList.Images.SetKeyName(21, "SystemFormsImage.bmp");
            this.imageList.Images.SetKeyName(22, "goose-icon.png");
            imageList.Images.SetKeyName(23, "Version.bmp");
            imageList.Images.SetKeyName(24, "61850.png");
            imageList.Images.SetKeyName(25, "Control Panel.png");
            imageList.Images.SetKeyName(26, "upaskBlock.bmp");
            imageList.Images.SetKeyName(27, "on.png");
            // 
            // toolStripCountTerm
            // 
            resources.ApplyResources(this.toolStripCountTerm, "toolStripCountTerm");
            this.toolStripCountTerm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLabelTerminalsCount});
            this.toolStripCountTerm.Name = "toolStripCountTerm";
            // 
            // tsLabelTerminalsCount
            // 
            this.tsLabelTerminalsCount.Name = "tsLabelTerminalsCount";
            resources.ApplyResources(this.tsLabelTerminalsCount, "tsLabelTerminalsCount");
            // 
            // toolStripLeftPanel
            // 
            this.toolStripLeftPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCloseLeftPanel,
            this.toolStripButtonExpandTree,
            this.toolStripButtonCollapseTree});
            resources.ApplyResources(this.toolStripLeftPanel, "toolStripLeftPanel");
            this.toolStripLeftPanel.Name = "toolStripLeftPanel";
            // 
            // toolStripButtonCloseLeftPanel
            // 
            this.toolStripButtonCloseLeftPanel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonCloseLeftPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCloseLeftPanel.Image = global::Melrevio.ARM.Properties.Resources.ToolStripCloseImage;
            resources.ApplyResources(this.toolStripButtonCloseLeftPanel, "toolStripButtonCloseLeftPanel");
            this.toolStripButtonCloseLeftPanel.Name = "toolStripButtonCloseLeftPanel";
            this.toolStripButtonCloseLeftPanel.Click += new System.EventHandler(this.toolStripButtonCloseLeftPanel_Click);
            // 
            // toolStripButtonExpandTree
            // 
            this.toolStripButtonExpandTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExpandTree.Image = global::Melrevio.ARM.Properties.Resources.ExpandImage;
            resources.ApplyResources(this.toolStripButtonExpandTree, "toolStripButtonExpandTree");
            this.toolStripButtonExpandTree.Name = "toolStripButtonExpandTree";
            this.toolStripButtonExpandTree.Click += new System.EventHandler(this.toolStripButtonExpandTree_Click);
            // 
            // toolStripButtonCollapseTree
            // 
            this.toolStripButtonCollapseTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCollapseTree.Image = global::Melrevio.ARM.Properties.Resources.CollapseImage;
            resources.ApplyResources(this.toolStripButtonCollapseTree, "toolStripButtonCollapseTree");
            this.toolStripButtonCollapseTree.Name = "toolStripButtonCollapseTree";
            this.toolStripButtonCollapseTree.Click += new System.EventHandler(this.toolStripButtonCollapseTree_Click);
            // 
            // splitterBottomPanel
            // 
            this.splitterBottomPanel.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.splitterBottomPanel, "splitterBottomPanel");
            this.splitterBottomPanel.Name = "splitterBottomPanel";
            this.splitterBottomPanel.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.listBoxEventLog);
            this.panelBottom.Controls.Add(this.toolStripBottomPanel);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // listBoxEventLog
            // 
            resources.ApplyResources(this.listBoxEventLog, "listBoxEventLog");
            this.listBoxEventLog.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxEventLog.FormattingEnabled = true;
            this.listBoxEventLog.Name = "listBoxEventLog";
            this.listBoxEventLog.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxEventLog_DrawItem);
            // 
            // toolStripBottomPanel
            // 
            this.toolStripBottomPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCloseBottomPanel,
            this.toolStripLabelPanelLog});
            resources.ApplyResources(this.toolStripBottomPanel, "toolStripBottomPanel");
            this.toolStripBottomPanel.Name = "toolStripBottomPanel";
            // 
            // toolStripButtonCloseBottomPanel
            // 
            this.toolStripButtonCloseBottomPanel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonCloseBottomPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCloseBottomPanel.Image = global::Melrevio.ARM.Properties.Resources.ToolStripCloseImage;
            resources.ApplyResources(this.toolStripButtonCloseBottomPanel, "toolStripButtonCloseBottomPanel");
            this.toolStripButtonCloseBottomPanel.Name = "toolStripButtonCloseBottomPanel";
            this.toolStripButtonCloseBottomPanel.Click += new System.EventHandler(this.toolStripButtonCloseBottomPanel_Click);
            // 
            // toolStripLabelPanelLog
            // 
            resources.ApplyResources(this.toolStripLabelPanelLog, "toolStripLabelPanelLog");
            this.toolStripLabelPanelLog.Name = "toolStripLabelPanelLog";
            // 
            // toolStripMainAddon
            // 
            resources.ApplyResources(this.toolStripMainAddon, "toolStripMainAddon");
            this.toolStripMainAddon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUserChange,
            this.toolStripButtonUserAdminCenter,
            this.toolStripButtonMenuEditor});
            this.toolStripMainAddon.Name = "toolStripMainAddon";
            // 
            // toolStripButtonUserChange
            // 
            this.toolStripButtonUserChange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserChange.Image = global::Melrevio.ARM.Properties.Resources.UserChangeImageNew;
            resources.ApplyResources(this.toolStripButtonUserChange, "toolStripButtonUserChange");
            this.toolStripButtonUserChange.Name = "toolStripButtonUserChange";
            this.toolStripButtonUserChange.Click += new System.EventHandler(this.toolStripButtonUserChange_Click);
            // 
            // toolStripButtonUserAdminCenter
            // 
            this.toolStripButtonUserAdminCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonUserAdminCenter, "toolStripButtonUserAdminCenter");
            this.toolStripButtonUserAdminCenter.Image = global::Melrevio.ARM.Properties.Resources.UserAdminCenterImage;
            this.toolStripButtonUserAdminCenter.Name = "toolStripButtonUserAdminCenter";
            this.toolStripButtonUserAdminCenter.Click += new System.EventHandler(this.toolStripButtonUserAdminCenter_Click);
            // 
            // toolStripButtonMenuEditor
            // 
            this.toolStripButtonMenuEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonMenuEditor, "toolStripButtonMenuEditor");
            this.toolStripButtonMenuEditor.Image = global::Melrevio.ARM.Properties.Resources.MenuEditorImage;
            this.toolStripButtonMenuEditor.Name = "toolStripButtonMenuEditor";
            this.toolStripButtonMenuEditor.Click += new System.EventHandler(this.toolStripButtonMenuEditor_Click);
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSettingsReport,
            this.toolStripButtonPrntScr,
            this.toolStripButtonReportsCompare,
            this.toolStripDropDownButtonForms,
            this.toolStripSeparator4,
            this.toolStripButtonRefreshSettings,
            this.toolStripButtonWriteSettings,
            this.toolStripButtonRegSave,
            this.toolStripButtonFilter,
            this.toolStripButtonPrintSettings,
            this.toolStripSeparator2,
            this.toolStripButtonSendBug,
            this.toolStripButtonGetLogs,
            this.terminalFilesToolStripButton,
            ResetSignalisation,
            this.toolStripButtonHandStartOscill,
            this.toolStripButtonConvertComtrade,
            this.tsButtonFilesToSend,
            this.toolStripSettingDisplayMode,
            this.toolStripActiveSettingGroup});
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonSettingsReport
            // 
            this.toolStripButtonSettingsReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonSettingsReport, "toolStripButtonSettingsReport");
            this.toolStripButtonSettingsReport.Image = global::Melrevio.ARM.Properties.Resources.SettingsReportImage;
            this.toolStripButtonSettingsReport.Name = "toolStripButtonSettingsReport";
            this.toolStripButtonSettingsReport.Click += new System.EventHandler(this.toolStripButtonSettingsReport_Click);
            // 
            // toolStripButtonPrntScr
            // 
            this.toolStripButtonPrntScr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPrntScr, "toolStripButtonPrntScr");
            this.toolStripButtonPrntScr.Image = global::Melrevio.ARM.Properties.Resources.PrntScrImage;
            this.toolStripButtonPrntScr.Name = "toolStripButtonPrntScr";
            this.toolStripButtonPrntScr.Click += new System.EventHandler(this.toolStripButtonPrntScrn_Click);
            // 
            // toolStripButtonReportsCompare
            // 
            this.toolStripButtonReportsCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReportsCompare.Image = global::Melrevio.ARM.Properties.Resources.CompareFormImage;
            resources.ApplyResources(this.toolStripButtonReportsCompare, "toolStripButtonReportsCompare");
            this.toolStripButtonReportsCompare.Name = "toolStripButtonReportsCompare";
            this.toolStripButtonReportsCompare.Click += new System.EventHandler(this.toolStripButtonReportsCompare_Click);
            // 
            // toolStripDropDownButtonForms
            // 
            this.toolStripDropDownButtonForms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripDropDownButtonForms, "toolStripDropDownButtonForms");
            this.toolStripDropDownButtonForms.Image = global::Melrevio.ARM.Properties.Resources.FormNavigatorImage;
            this.toolStripDropDownButtonForms.Name = "toolStripDropDownButtonForms";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripButtonRefreshSettings
            // 
            this.toolStripButtonRefreshSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonRefreshSettings, "toolStripButtonRefreshSettings");
            this.toolStripButtonRefreshSettings.Image = global::Melrevio.ARM.Properties.Resources.RefreshSettingsImage;
            this.toolStripButtonRefreshSettings.Name = "toolStripButtonRefreshSettings";
            this.toolStripButtonRefreshSettings.Click += new System.EventHandler(this.toolStripButtonRefreshSettings_Click);
            // 
            // toolStripButtonWriteSettings
            // 
            this.actionList1.SetAction(this.toolStripButtonWriteSettings, this.actWriteSettings);
            this.toolStripButtonWriteSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonWriteSettings, "toolStripButtonWriteSettings");
            this.toolStripButtonWriteSettings.Image = global::Melrevio.ARM.Properties.Resources.SaveSettingsImage;
            this.toolStripButtonWriteSettings.Name = "toolStripButtonWriteSettings";
            this.toolStripButtonWriteSettings.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            // 
            // toolStripButtonRegSave
            // 
            this.toolStripButtonRegSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonRegSave, "toolStripButtonRegSave");
            this.toolStripButtonRegSave.Image = global::Melrevio.ARM.Properties.Resources.RegsSaveImage;
            this.toolStripButtonRegSave.Name = "toolStripButtonRegSave";
            this.toolStripButtonRegSave.Click += new System.EventHandler(this.toolStripButtonRegSave_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Image = global::Melrevio.ARM.Properties.Resources.Filter;
            resources.ApplyResources(this.toolStripButtonFilter, "toolStripButtonFilter");
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Click += new System.EventHandler(this.toolStripButtonFilter_Click);
            // 
            // toolStripButtonPrintSettings
            // 
            this.toolStripButtonPrintSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPrintSettings, "toolStripButtonPrintSettings");
            this.toolStripButtonPrintSettings.Image = global::Melrevio.ARM.Properties.Resources.Printer;
            this.toolStripButtonPrintSettings.Name = "toolStripButtonPrintSettings";
            this.toolStripButtonPrintSettings.Click += new System.EventHandler(this.toolStripMenuItemPrintSettings_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonSendBug
            // 
            this.toolStripButtonSendBug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSendBug.Image = global::Melrevio.ARM.Properties.Resources.send;
            resources.ApplyResources(this.toolStripButtonSendBug, "toolStripButtonSendBug");
            this.toolStripButtonSendBug.Name = "toolStripButtonSendBug";
            this.toolStripButtonSendBug.Click += new System.EventHandler(this.actSendBug_Execute);
            // 
            // toolStripButtonGetLogs
            // 
            this.toolStripButtonGetLogs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonGetLogs, "toolStripButtonGetLogs");
            this.toolStripButtonGetLogs.Image = global::Melrevio.ARM.Properties.Resources.GetLogImage;
            this.toolStripButtonGetLogs.Name = "toolStripButtonGetLogs";
            this.toolStripButtonGetLogs.Click += new System.EventHandler(this.toolStripMenuItemGetLogs_Click);
            // 
            // terminalFilesToolStripButton
            // 
            this.terminalFilesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.terminalFilesToolStripButton, "terminalFilesToolStripButton");
            this.terminalFilesToolStripButton.Image = global::Melrevio.ARM.Properties.Resources.LocusParamsIcon;
            this.terminalFilesToolStripButton.Name = "terminalFilesToolStripButton";
            this.terminalFilesToolStripButton.Click += new System.EventHandler(this.terminalFilesViewOpeningToolStripMenuItem_Click);
            // 
            // ResetSignalisation
            // 
            this.ResetSignalisation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ResetSignalisation, "ResetSignalisation");
            this.ResetSignalisation.Image = global::Melrevio.ARM.Properties.Resources.Sign;
            this.ResetSignalisation.Name = "ResetSignalisation";
            this.ResetSignalisation.Click += new System.EventHandler(this.ResetSignalisation_Click);
            // 
            // toolStripButtonHandStartOscill
            // 
            this.toolStripButtonHandStartOscill.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonHandStartOscill, "toolStripButtonHandStartOscill");
            this.toolStripButtonHandStartOscill.Image = global::Melrevio.ARM.Properties.Resources.StartOscillImage;
            this.toolStripButtonHandStartOscill.Name = "toolStripButtonHandStartOscill";
            this.toolStripButtonHandStartOscill.Click += new System.EventHandler(this.toolStripButtonHandStartOscill_Click);
            // 
            // toolStripButtonConvertComtrade
            // 
            this.toolStripButtonConvertComtrade.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonConvertComtrade.Image = global::Melrevio.ARM.Properties.Resources.ConvertImage;
            resources.ApplyResources(this.toolStripButtonConvertComtrade, "toolStripButtonConvertComtrade");
            this.toolStripButtonConvertComtrade.Name = "toolStripButtonConvertComtrade";
            this.toolStripButtonConvertComtrade.Click += new System.EventHandler(this.toolStripButtonConvertComtrade_Click);
            // 
            // tsButtonFilesToSend
            // 
            this.tsButtonFilesToSend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButtonFilesToSend, "tsButtonFilesToSend");
            this.tsButtonFilesToSend.Image = global::Melrevio.ARM.Properties.Resources.files_to_send;
            this.tsButtonFilesToSend.Name = "tsButtonFilesToSend";
            this.tsButtonFilesToSend.Click += new System.EventHandler(this.toolStripMenuItemFileToSend_Click);
            // 
            // toolStripSettingDisplayMode
            // 
            this.toolStripSettingDisplayMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSettingDisplayMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SettingsMode_SecondValues,
            this.SettingsMode_PrimaryValues});
            resources.ApplyResources(this.toolStripSettingDisplayMode, "toolStripSettingDisplayMode");
            this.toolStripSettingDisplayMode.Image = global::Melrevio.ARM.Properties.Resources.SecondValues;
            this.toolStripSettingDisplayMode.Name = "toolStripSettingDisplayMode";
            this.toolStripSettingDisplayMode.ButtonClick += new System.EventHandler(this.toolStripSettingDisplayMode_ButtonClick);
            // 
            // SettingsMode_SecondValues
            // 
            this.SettingsMode_SecondValues.Checked = true;
            this.SettingsMode_SecondValues.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsMode_SecondValues.Name = "SettingsMode_SecondValues";
            resources.ApplyResources(this.SettingsMode_SecondValues, "SettingsMode_SecondValues");
            this.SettingsMode_SecondValues.Tag = "0";
            this.SettingsMode_SecondValues.Click += new System.EventHandler(this.SettingsMode_Values_Click);
            // 
            // SettingsMode_PrimaryValues
            // 
            this.SettingsMode_PrimaryValues.Name = "SettingsMode_PrimaryValues";
            resources.ApplyResources(this.SettingsMode_PrimaryValues, "SettingsMode_PrimaryValues");
            this.SettingsMode_PrimaryValues.Tag = "1";
            this.SettingsMode_PrimaryValues.Click += new System.EventHandler(this.SettingsMode_Values_Click);
            // 
            // toolStripActiveSettingGroup
            // 
            this.toolStripActiveSettingGroup.Name = "toolStripActiveSettingGroup";
            resources.ApplyResources(this.toolStripActiveSettingGroup, "toolStripActiveSettingGroup");
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemService,
            this.toolStripMenuItemDevice,
            this.toolStripMenuItemView,
            this.toolStripMenuItemHelp});
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.Name = "menuStripMain";
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemReportsCompare,
            this.toolStripMenuItemCreateConf,
            this.toolStripMenuItemWriteProgram,
            this.toolStripSeparator1,
            this.ToolStripMenuItemMakeOfflineArchiv,
            this.ToolStripMenuItemOpenOfflineArchiv,
            this.toolStripSeparator7,
            this.toolStripMenuItemExit});
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            resources.ApplyResources(this.toolStripMenuItemFile, "toolStripMenuItemFile");
            // 
            // toolStripMenuItemReportsCompare
            // 
            this.toolStripMenuItemReportsCompare.Image = global::Melrevio.ARM.Properties.Resources.CompareReportsImage;
            resources.ApplyResources(this.toolStripMenuItemReportsCompare, "toolStripMenuItemReportsCompare");
            this.toolStripMenuItemReportsCompare.Name = "toolStripMenuItemReportsCompare";
            this.toolStripMenuItemReportsCompare.Click += new System.EventHandler(this.toolStripButtonReportsCompare_Click);
            // 
            // toolStripMenuItemCreateConf
            // 
            resources.ApplyResources(this.toolStripMenuItemCreateConf, "toolStripMenuItemCreateConf");
            this.toolStripMenuItemCreateConf.Name = "toolStripMenuItemCreateConf";
            this.toolStripMenuItemCreateConf.Click += new System.EventHandler(this.toolStripMenuItemCreateConf_Click);
            // 
            // toolStripMenuItemWriteProgram
            // 
            resources.ApplyResources(this.toolStripMenuItemWriteProgram, "toolStripMenuItemWriteProgram");
            this.toolStripMenuItemWriteProgram.Name = "toolStripMenuItemWriteProgram";
            this.toolStripMenuItemWriteProgram.Click += new System.EventHandler(this.toolStripMenuItemWriteProgram_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ToolStripMenuItemMakeOfflineArchiv
            // 
            resources.ApplyResources(this.ToolStripMenuItemMakeOfflineArchiv, "ToolStripMenuItemMakeOfflineArchiv");
            this.ToolStripMenuItemMakeOfflineArchiv.Name = "ToolStripMenuItemMakeOfflineArchiv";
            this.ToolStripMenuItemMakeOfflineArchiv.Click += new System.EventHandler(this.ToolStripMenuItemMakeOfflineArchiv_Click);
            // 
            // ToolStripMenuItemOpenOfflineArchiv
            // 
            resources.ApplyResources(this.ToolStripMenuItemOpenOfflineArchiv, "ToolStripMenuItemOpenOfflineArchiv");
            this.ToolStripMenuItemOpenOfflineArchiv.Name = "ToolStripMenuItemOpenOfflineArchiv";
            this.ToolStripMenuItemOpenOfflineArchiv.Click += new System.EventHandler(this.ToolStripMenuItemOpenOfflineArchiv_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            resources.ApplyResources(this.toolStripMenuItemExit, "toolStripMenuItemExit");
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // toolStripMenuItemService
            // 
            this.toolStripMenuItemService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMenuEditor,
            this.toolStripMenuItemAdminCenter,
            this.toolStripMenuItemUserChange,
            this.toolStripMenuItemScreenShot,
            this.toolStripMenuItemOptions,
            this.toolStripMenuItemFont,
            this.toolStripMenuItemADCParamMode,
            this.toolStripMenuItemMnemoLabels,
            this.toolStripMenuItemGetLogs,
            this.toolStripMenuItemSaveOptions,
            this.toolStripMenuItemLoadOptions});
            this.toolStripMenuItemService.Name = "toolStripMenuItemService";
            resources.ApplyResources(this.toolStripMenuItemService, "toolStripMenuItemService");
            // 
            // toolStripMenuItemMenuEditor
            // 
            resources.ApplyResources(this.toolStripMenuItemMenuEditor, "toolStripMenuItemMenuEditor");
            this.toolStripMenuItemMenuEditor.Image = global::Melrevio.ARM.Properties.Resources.MenuEditorImage;
            this.toolStripMenuItemMenuEditor.Name = "toolStripMenuItemMenuEditor";
            this.toolStripMenuItemMenuEditor.Click += new System.EventHandler(this.toolStripMenuItemMenuEditor_Click);
            // 
            // toolStripMenuItemAdminCenter
            // 
            resources.ApplyResources(this.toolStripMenuItemAdminCenter, "toolStripMenuItemAdminCenter");
            this.toolStripMenuItemAdminCenter.Image = global::Melrevio.ARM.Properties.Resources.UserAdminCenterImage;
            this.toolStripMenuItemAdminCenter.Name = "toolStripMenuItemAdminCenter";
            this.toolStripMenuItemAdminCenter.Click += new System.EventHandler(this.toolStripMenuItemAdminCenter_Click);
            // 
            // toolStripMenuItemUserChange
            // 
            this.toolStripMenuItemUserChange.Image = global::Melrevio.ARM.Properties.Resources.UserChangeImageNew;
            resources.ApplyResources(this.toolStripMenuItemUserChange, "toolStripMenuItemUserChange");
            this.toolStripMenuItemUserChange.Name = "toolStripMenuItemUserChange";
            this.toolStripMenuItemUserChange.Click += new System.EventHandler(this.toolStripMenuItemUserChange_Click);
            // 
            // toolStripMenuItemScreenShot
            // 
            resources.ApplyResources(this.toolStripMenuItemScreenShot, "toolStripMenuItemScreenShot");
            this.toolStripMenuItemScreenShot.Image = global::Melrevio.ARM.Properties.Resources.PrntScrImage;
            this.toolStripMenuItemScreenShot.Name = "toolStripMenuItemScreenShot";
            this.toolStripMenuItemScreenShot.Click += new System.EventHandler(this.toolStripButtonPrntScrn_Click);
            // 
            // toolStripMenuItemOptions
            // 
            this.toolStripMenuItemOptions.Image = global::Melrevio.ARM.Properties.Resources.OptionsImage;
            resources.ApplyResources(this.toolStripMenuItemOptions, "toolStripMenuItemOptions");
            this.toolStripMenuItemOptions.Name = "toolStripMenuItemOptions";
            this.toolStripMenuItemOptions.Click += new System.EventHandler(this.toolStripMenuItemOptions_Click);
            // 
            // toolStripMenuItemFont
            // 
            this.toolStripMenuItemFont.Image = global::Melrevio.ARM.Properties.Resources.ChangeFontImage;
            resources.ApplyResources(this.toolStripMenuItemFont, "toolStripMenuItemFont");
            this.toolStripMenuItemFont.Name = "toolStripMenuItemFont";
            this.toolStripMenuItemFont.Click += new System.EventHandler(this.toolStripMenuItemFont_Click);
            // 
            // toolStripMenuItemADCParamMode
            // 
            resources.ApplyResources(this.toolStripMenuItemADCParamMode, "toolStripMenuItemADCParamMode");
            this.toolStripMenuItemADCParamMode.Name = "toolStripMenuItemADCParamMode";
            this.toolStripMenuItemADCParamMode.Click += new System.EventHandler(this.toolStripMenuItemADCParamMode_Click);
            // 
            // toolStripMenuItemMnemoLabels
            // 
            resources.ApplyResources(this.toolStripMenuItemMnemoLabels, "toolStripMenuItemMnemoLabels");
            this.toolStripMenuItemMnemoLabels.Name = "toolStripMenuItemMnemoLabels";
            this.toolStripMenuItemMnemoLabels.Click += new System.EventHandler(this.toolStripMenuItemMnemoLabels_Click);
            // 
            // toolStripMenuItemGetLogs
            // 
            resources.ApplyResources(this.toolStripMenuItemGetLogs, "toolStripMenuItemGetLogs");
            this.toolStripMenuItemGetLogs.Image = global::Melrevio.ARM.Properties.Resources.GetLogImage;
            this.toolStripMenuItemGetLogs.Name = "toolStripMenuItemGetLogs";
            this.toolStripMenuItemGetLogs.Click += new System.EventHandler(this.toolStripMenuItemGetLogs_Click);
            // 
            // toolStripMenuItemSaveOptions
            // 
            this.toolStripMenuItemSaveOptions.Name = "toolStripMenuItemSaveOptions";
            resources.ApplyResources(this.toolStripMenuItemSaveOptions, "toolStripMenuItemSaveOptions");
            this.toolStripMenuItemSaveOptions.Click += new System.EventHandler(this.toolStripMenuItemSaveOptions_Click);
            // 
            // toolStripMenuItemLoadOptions
            // 
            this.toolStripMenuItemLoadOptions.Name = "toolStripMenuItemLoadOptions";
            resources.ApplyResources(this.toolStripMenuItemLoadOptions, "toolStripMenuItemLoadOptions");
            this.toolStripMenuItemLoadOptions.Click += new System.EventHandler(this.toolStripMenuItemLoadOptions_Click);
            // 
            // toolStripMenuItemDevice
            // 
            this.toolStripMenuItemDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemWriteToTerm,
            this.toolStripMenuItemResetSignalisation,
            this.toolStripMenuItemHandStartOscill,
            this.toolStripMenuItemWriteSettings,
            this.toolStripMenuItemTestMode,
            this.toolStripMenuItemMainFilesToSend,
            this.toolStripMenuItemSaveFirmware,
            this.toolStripMenuItemSaveConfig,
            this.toolStripMenuItemExportIcd,
            this.MenuItemExportModbusXml,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.toolStripMenuItemReports,
            this.toolStripMenuItemDocuments,
            this.toolStripSeparator3,
            this.toolStripMenuItemWriteFirmWare,
            this.toolStripMenuItemReadFirmWare,
            this.toolStripMenuItemWriteConfig,
            this.toolStripMenuItemReadConfig,
            this.toolStripSeparator5,
            this.toolStripMenuItemToTranslate,
            this.toolStripMenuItemOpenExplorer,
            this.toolStripMenuItemReadLogic,
            this.toolStripMenuItemWriteLogic,
            this.toolStripMenuItemWriteSet,
            this.toolStripMenuItemPrintSettings,
            this.toolStripSeparator6,
            this.toolStripMenuItemUserControl});
            this.toolStripMenuItemDevice.Name = "toolStripMenuItemDevice";
            resources.ApplyResources(this.toolStripMenuItemDevice, "toolStripMenuItemDevice");
            // 
            // toolStripMenuItemWriteToTerm
            // 
            this.toolStripMenuItemWriteToTerm.Name = "toolStripMenuItemWriteToTerm";
            resources.ApplyResources(this.toolStripMenuItemWriteToTerm, "toolStripMenuItemWriteToTerm");
            this.toolStripMenuItemWriteToTerm.Click += new System.EventHandler(this.toolStripMenuItemWriteToTerm_Click);
            // 
            // toolStripMenuItemResetSignalisation
            // 
            resources.ApplyResources(this.toolStripMenuItemResetSignalisation, "toolStripMenuItemResetSignalisation");
            this.toolStripMenuItemResetSignalisation.Image = global::Melrevio.ARM.Properties.Resources.Sign;
            this.toolStripMenuItemResetSignalisation.Name = "toolStripMenuItemResetSignalisation";
            this.toolStripMenuItemResetSignalisation.Click += new System.EventHandler(this.ResetSignalisation_Click);
            // 
            // toolStripMenuItemHandStartOscill
            // 
            resources.ApplyResources(this.toolStripMenuItemHandStartOscill, "toolStripMenuItemHandStartOscill");
            this.toolStripMenuItemHandStartOscill.Image = global::Melrevio.ARM.Properties.Resources.StartOscillImage;
            this.toolStripMenuItemHandStartOscill.Name = "toolStripMenuItemHandStartOscill";
            this.toolStripMenuItemHandStartOscill.Click += new System.EventHandler(this.toolStripButtonHandStartOscill_Click);
            // 
            // toolStripMenuItemWriteSettings
            // 
            this.actionList1.SetAction(this.toolStripMenuItemWriteSettings, this.actWriteSettings);
            resources.ApplyResources(this.toolStripMenuItemWriteSettings, "toolStripMenuItemWriteSettings");
            this.toolStripMenuItemWriteSettings.Image = global::Melrevio.ARM.Properties.Resources.SaveSettingsImage;
            this.toolStripMenuItemWriteSettings.Name = "toolStripMenuItemWriteSettings";
            // 
            // toolStripMenuItemTestMode
            // 
            this.toolStripMenuItemTestMode.Name = "toolStripMenuItemTestMode";
            resources.ApplyResources(this.toolStripMenuItemTestMode, "toolStripMenuItemTestMode");
            this.toolStripMenuItemTestMode.Click += new System.EventHandler(this.toolStripMenuItemTestMode_Click);
            // 
            // toolStripMenuItemMainFilesToSend
            // 
            resources.ApplyResources(this.toolStripMenuItemMainFilesToSend, "toolStripMenuItemMainFilesToSend");
            this.toolStripMenuItemMainFilesToSend.Image = global::Melrevio.ARM.Properties.Resources.files_to_send;
            this.toolStripMenuItemMainFilesToSend.Name = "toolStripMenuItemMainFilesToSend";
            this.toolStripMenuItemMainFilesToSend.Click += new System.EventHandler(this.toolStripMenuItemFileToSend_Click);
            // 
            // toolStripMenuItemSaveFirmware
            // 
            this.toolStripMenuItemSaveFirmware.Name = "toolStripMenuItemSaveFirmware";
            resources.ApplyResources(this.toolStripMenuItemSaveFirmware, "toolStripMenuItemSaveFirmware");
            this.toolStripMenuItemSaveFirmware.Click += new System.EventHandler(this.toolStripMenuItemSaveFirmware_Click);
            // 
            // toolStripMenuItemSaveConfig
            // 
            this.toolStripMenuItemSaveConfig.Name = "toolStripMenuItemSaveConfig";
            resources.ApplyResources(this.toolStripMenuItemSaveConfig, "toolStripMenuItemSaveConfig");
            this.toolStripMenuItemSaveConfig.Click += new System.EventHandler(this.toolStripMenuItemSaveConfig_Click);
            // 
            // toolStripMenuItemExportIcd
            // 
            this.toolStripMenuItemExportIcd.Name = "toolStripMenuItemExportIcd";
            resources.ApplyResources(this.toolStripMenuItemExportIcd, "toolStripMenuItemExportIcd");
            this.toolStripMenuItemExportIcd.Click += new System.EventHandler(this.toolStripMenuItemExportIcd_Click);
            // 
            // MenuItemExportModbusXml
            // 
            this.MenuItemExportModbusXml.Name = "MenuItemExportModbusXml";
            resources.ApplyResources(this.MenuItemExportModbusXml, "MenuItemExportModbusXml");
            this.MenuItemExportModbusXml.Click += new System.EventHandler(this.MenuItemExportModbusXml_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{
            this.exportSettingsToolStripMenuItem,
            this.exportToXmlToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            // 
            // exportSettingsToolStripMenuItem
            // 
            this.exportSettingsToolStripMenuItem.Name = "exportSettingsToolStripMenuItem";
            resources.ApplyResources(this.exportSettingsToolStripMenuItem, "exportSettingsToolStripMenuItem");
            this.exportSettingsToolStripMenuItem.Click += new System.EventHandler(exportSettingsToolStripMenuItem_Click);
            // 
            // exportToXmlToolStripMenuItem
            // 
            this.exportToXmlToolStripMenuItem.Name = "exportToXmlToolStripMenuItem";
            resources.ApplyResources(this.exportToXmlToolStripMenuItem, "exportToXmlToolStripMenuItem");
            this.exportToXmlToolStripMenuItem.Click += new System.EventHandler(exportToXmlToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importSettingsToolStripMenuItem,
            this.importFromXmlToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            resources.ApplyResources(this.importToolStripMenuItem, "importToolStripMenuItem");
            // 
            // importSettingsToolStripMenuItem
            // 
            this.importSettingsToolStripMenuItem.Name = "importSettingsToolStripMenuItem";
            resources.ApplyResources(this.importSettingsToolStripMenuItem, "importSettingsToolStripMenuItem");
            this.importSettingsToolStripMenuItem.Click += new System.EventHandler(importSettingsToolStripMenuItem_Click);
            // 
            // importFromXmlToolStripMenuItem
            // 
            this.importFromXmlToolStripMenuItem.Name = "importFromXmlToolStripMenuItem";
            resources.ApplyResources(this.importFromXmlToolStripMenuItem, "importFromXmlToolStripMenuItem");
            this.importFromXmlToolStripMenuItem.Click += new System.EventHandler(importFromXmlToolStripMenuItem_Click);
            // 
            // toolStripMenuItemReports
            // 
            this.toolStripMenuItemReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSettingsReport,
            this.toolStripMenuItemIEC61850Report,
            this.toolStripMenuItemModbusReport,
            this.toolStripMenuItemSettingsReportExcel,
            this.toolStripMenuItemASUReport,
            this.toolStripMenuItem103Report,
            this.toolStripMenuItem104Report,
            this.settingSheetToolStripMenuItem});
            this.toolStripMenuItemReports.Name = "toolStripMenuItemReports";
            resources.ApplyResources(this.toolStripMenuItemReports, "toolStripMenuItemReports");
            // 
            // toolStripMenuItemSettingsReport
            // 
            resources.ApplyResources(this.toolStripMenuItemSettingsReport, "toolStripMenuItemSettingsReport");
            this.toolStripMenuItemSettingsReport.Image = global::Melrevio.ARM.Properties.Resources.SettingsReportImage;
            this.toolStripMenuItemSettingsReport.Name = "toolStripMenuItemSettingsReport";
            this.toolStripMenuItemSettingsReport.Click += new System.EventHandler(this.toolStripButtonSettingsReport_Click);
            // 
            // toolStripMenuItemIEC61850Report
            // 
            this.toolStripMenuItemIEC61850Report.Name = "toolStripMenuItemIEC61850Report";
            resources.ApplyResources(this.toolStripMenuItemIEC61850Report, "toolStripMenuItemIEC61850Report");
            this.toolStripMenuItemIEC61850Report.Click += new System.EventHandler(this.toolStripMenuItemGenerate61850_Click);
            // 
            // toolStripMenuItemModbusReport
            // 
            resources.ApplyResources(this.toolStripMenuItemModbusReport, "toolStripMenuItemModbusReport");
            this.toolStripMenuItemModbusReport.Image = global::Melrevio.ARM.Properties.Resources.Excel;
            this.toolStripMenuItemModbusReport.Name = "toolStripMenuItemModbusReport";
            this.toolStripMenuItemModbusReport.Click += new System.EventHandler(this.toolStripMenuItemModbusReport_Click);
            // 
            // toolStripMenuItemSettingsReportExcel
            // 
            resources.ApplyResources(this.toolStripMenuItemSettingsReportExcel, "toolStripMenuItemSettingsReportExcel");
            this.toolStripMenuItemSettingsReportExcel.Image = global::Melrevio.ARM.Properties.Resources.Excel;
            this.toolStripMenuItemSettingsReportExcel.Name = "toolStripMenuItemSettingsReportExcel";
            this.toolStripMenuItemSettingsReportExcel.Click += new System.EventHandler(this.toolStripMenuItemSettingsReportExcel_Click);
            // 
            // toolStripMenuItemASUReport
            // 
            resources.ApplyResources(this.toolStripMenuItemASUReport, "toolStripMenuItemASUReport");
            this.toolStripMenuItemASUReport.Image = global::Melrevio.ARM.Properties.Resources.Excel;
            this.toolStripMenuItemASUReport.Name = "toolStripMenuItemASUReport";
            this.toolStripMenuItemASUReport.Click += new System.EventHandler(this.toolStripMenuItemASUReport_Click);
            // 
            // toolStripMenuItem103Report
            // 
            resources.ApplyResources(this.toolStripMenuItem103Report, "toolStripMenuItem103Report");
            this.toolStripMenuItem103Report.Image = global::Melrevio.ARM.Properties.Resources.Excel;
            this.toolStripMenuItem103Report.Name = "toolStripMenuItem103Report";
            this.toolStripMenuItem103Report.Click += new System.EventHandler(this.toolStripMenuItem103Report_Click);
            // 
            // toolStripMenuItem104Report
            // 
            resources.ApplyResources(this.toolStripMenuItem104Report, "toolStripMenuItem104Report");
            this.toolStripMenuItem104Report.Image = global::Melrevio.ARM.Properties.Resources.Excel;
            this.toolStripMenuItem104Report.Name = "toolStripMenuItem104Report";
            this.toolStripMenuItem104Report.Click += new System.EventHandler(this.toolStripMenuItem104Report_Click);
            // 
            // settingSheetToolStripMenuItem
            // 
            resources.ApplyResources(this.settingSheetToolStripMenuItem, "settingSheetToolStripMenuItem");
            this.settingSheetToolStripMenuItem.Image = global::Melrevio.ARM.Properties.Resources.page_word;
            this.settingSheetToolStripMenuItem.Name = "settingSheetToolStripMenuItem";
            this.settingSheetToolStripMenuItem.Click += new System.EventHandler(this.settingSheetToolStripMenuItem_Click);
            // 
            // toolStripMenuItemDocuments
            // 
            this.toolStripMenuItemDocuments.Name = "toolStripMenuItemDocuments";
            resources.ApplyResources(this.toolStripMenuItemDocuments, "toolStripMenuItemDocuments");
            this.toolStripMenuItemDocuments.Click += new System.EventHandler(this.toolStripMenuItemDocuments_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItemWriteFirmWare
            // 
            this.toolStripMenuItemWriteFirmWare.Name = "toolStripMenuItemWriteFirmWare";
            resources.ApplyResources(this.toolStripMenuItemWriteFirmWare, "toolStripMenuItemWriteFirmWare");
            this.toolStripMenuItemWriteFirmWare.Tag = "2";
            this.toolStripMenuItemWriteFirmWare.Click += new System.EventHandler(this.toolStripMenuItemWriteFirmWare_Click);
            // 
            // toolStripMenuItemReadFirmWare
            // 
            this.toolStripMenuItemReadFirmWare.Name = "toolStripMenuItemReadFirmWare";
            resources.ApplyResources(this.toolStripMenuItemReadFirmWare, "toolStripMenuItemReadFirmWare");
            this.toolStripMenuItemReadFirmWare.Tag = "2";
            this.toolStripMenuItemReadFirmWare.Click += new System.EventHandler(this.toolStripMenuItemReadFirmWare_Click);
            // 
            // toolStripMenuItemWriteConfig
            // 
            this.toolStripMenuItemWriteConfig.Name = "toolStripMenuItemWriteConfig";
            resources.ApplyResources(this.toolStripMenuItemWriteConfig, "toolStripMenuItemWriteConfig");
            this.toolStripMenuItemWriteConfig.Tag = "1";
            this.toolStripMenuItemWriteConfig.Click += new System.EventHandler(this.toolStripMenuItemWriteFirmWare_Click);
            // 
            // toolStripMenuItemReadConfig
            // 
            this.toolStripMenuItemReadConfig.Name = "toolStripMenuItemReadConfig";
            resources.ApplyResources(this.toolStripMenuItemReadConfig, "toolStripMenuItemReadConfig");
            this.toolStripMenuItemReadConfig.Tag = "1";
            this.toolStripMenuItemReadConfig.Click += new System.EventHandler(this.toolStripMenuItemReadFirmWare_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripMenuItemToTranslate
            // 
            this.toolStripMenuItemToTranslate.Name = "toolStripMenuItemToTranslate";
            resources.ApplyResources(this.toolStripMenuItemToTranslate, "toolStripMenuItemToTranslate");
            this.toolStripMenuItemToTranslate.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItemOpenExplorer
            // 
            this.toolStripMenuItemOpenExplorer.Name = "toolStripMenuItemOpenExplorer";
            resources.ApplyResources(this.toolStripMenuItemOpenExplorer, "toolStripMenuItemOpenExplorer");
            this.toolStripMenuItemOpenExplorer.Click += new System.EventHandler(this.toolStripMenuItemOpenExplorer_Click);
            // 
            // toolStripMenuItemReadLogic
            // 
            this.toolStripMenuItemReadLogic.Name = "toolStripMenuItemReadLogic";
            resources.ApplyResources(this.toolStripMenuItemReadLogic, "toolStripMenuItemReadLogic");
            this.toolStripMenuItemReadLogic.Click += new System.EventHandler(this.toolStripMenuItemReadLogic_Click);
            // 
            // toolStripMenuItemWriteLogic
            // 
            this.toolStripMenuItemWriteLogic.Name = "toolStripMenuItemWriteLogic";
            resources.ApplyResources(this.toolStripMenuItemWriteLogic, "toolStripMenuItemWriteLogic");
            this.toolStripMenuItemWriteLogic.Click += new System.EventHandler(this.toolStripMenuItemWriteLogic_Click);
            // 
            // toolStripMenuItemWriteSet
            // 
            this.toolStripMenuItemWriteSet.Name = "toolStripMenuItemWriteSet";
            resources.ApplyResources(this.toolStripMenuItemWriteSet, "toolStripMenuItemWriteSet");
            this.toolStripMenuItemWriteSet.Click += new System.EventHandler(this.toolStripMenuItemWriteSet_Click);
            // 
            // toolStripMenuItemPrintSettings
            // 
            resources.ApplyResources(this.toolStripMenuItemPrintSettings, "toolStripMenuItemPrintSettings");
            this.toolStripMenuItemPrintSettings.Image = global::Melrevio.ARM.Properties.Resources.Printer;
            this.toolStripMenuItemPrintSettings.Name = "toolStripMenuItemPrintSettings";
            this.toolStripMenuItemPrintSettings.Click += new System.EventHandler(this.toolStripMenuItemPrintSettings_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripMenuItemUserControl
            // 
            this.toolStripMenuItemUserControl.Name = "toolStripMenuItemUserControl";
            resources.ApplyResources(this.toolStripMenuItemUserControl, "toolStripMenuItemUserControl");
            this.toolStripMenuItemUserControl.Click += new System.EventHandler(this.toolStripMenuItemUserControl_Click);
            // 
            // toolStripMenuItemView
            // 
            this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLeftPanelView,
            this.toolStripMenuItemRightPanelView,
            this.toolStripMenuItemBottomPanelView,
            this.toolStripMenuItemTermStatesPanel,
            this.toolStripMenuItemSpecSymbolTable,
            this.terminalFilesToolStripMenuItem});
            this.toolStripMenuItemView.Name = "toolStripMenuItemView";
            resources.ApplyResources(this.toolStripMenuItemView, "toolStripMenuItemView");
            // 
            // toolStripMenuItemLeftPanelView
            // 
            this.toolStripMenuItemLeftPanelView.Checked = true;
            this.toolStripMenuItemLeftPanelView.CheckOnClick = true;
            this.toolStripMenuItemLeftPanelView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemLeftPanelView.Name = "toolStripMenuItemLeftPanelView";
            resources.ApplyResources(this.toolStripMenuItemLeftPanelView, "toolStripMenuItemLeftPanelView");
            this.toolStripMenuItemLeftPanelView.Click += new System.EventHandler(this.toolStripMenuItemLeftPanelView_Click);
            // 
            // toolStripMenuItemRightPanelView
            // 
            this.toolStripMenuItemRightPanelView.Checked = true;
            this.toolStripMenuItemRightPanelView.CheckOnClick = true;
            this.toolStripMenuItemRightPanelView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemRightPanelView.Name = "toolStripMenuItemRightPanelView";
            resources.ApplyResources(this.toolStripMenuItemRightPanelView, "toolStripMenuItemRightPanelView");
            this.toolStripMenuItemRightPanelView.Click += new System.EventHandler(this.toolStripMenuItemRightPanelView_Click);
            // 
            // toolStripMenuItemBottomPanelView
            // 
            this.toolStripMenuItemBottomPanelView.Checked = true;
            this.toolStripMenuItemBottomPanelView.CheckOnClick = true;
            this.toolStripMenuItemBottomPanelView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemBottomPanelView.Name = "toolStripMenuItemBottomPanelView";
            resources.ApplyResources(this.toolStripMenuItemBottomPanelView, "toolStripMenuItemBottomPanelView");
            this.toolStripMenuItemBottomPanelView.Click += new System.EventHandler(this.toolStripMenuItemBottomPanelView_Click);
            // 
            // toolStripMenuItemTermStatesPanel
            // 
            this.toolStripMenuItemTermStatesPanel.Checked = true;
            this.toolStripMenuItemTermStatesPanel.CheckOnClick = true;
            this.toolStripMenuItemTermStatesPanel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemTermStatesPanel.Name = "toolStripMenuItemTermStatesPanel";
            resources.ApplyResources(this.toolStripMenuItemTermStatesPanel, "toolStripMenuItemTermStatesPanel");
            this.toolStripMenuItemTermStatesPanel.CheckedChanged += new System.EventHandler(this.toolStripMenuItemTermStatesPanel_Click);
            // 
            // toolStripMenuItemSpecSymbolTable
            // 
            this.toolStripMenuItemSpecSymbolTable.Name = "toolStripMenuItemSpecSymbolTable";
            resources.ApplyResources(this.toolStripMenuItemSpecSymbolTable, "toolStripMenuItemSpecSymbolTable");
            this.toolStripMenuItemSpecSymbolTable.Click += new System.EventHandler(this.toolStripMenuItemSpecSymbolTable_Click);
            // 
            // terminalFilesToolStripMenuItem
            // 
            this.terminalFilesToolStripMenuItem.Image = global::Melrevio.ARM.Properties.Resources.LocusParamsIcon;
            this.terminalFilesToolStripMenuItem.Name = "terminalFilesToolStripMenuItem";
            resources.ApplyResources(this.terminalFilesToolStripMenuItem, "terminalFilesToolStripMenuItem");
            this.terminalFilesToolStripMenuItem.Click += new System.EventHandler(this.terminalFilesViewOpeningToolStripMenuItem_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemHelpContent,
            this.toolStripMenuItemAbout});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            resources.ApplyResources(this.toolStripMenuItemHelp, "toolStripMenuItemHelp");
            // 
            // toolStripMenuItemHelpContent
            // 
            this.toolStripMenuItemHelpContent.Name = "toolStripMenuItemHelpContent";
            resources.ApplyResources(this.toolStripMenuItemHelpContent, "toolStripMenuItemHelpContent");
            this.toolStripMenuItemHelpContent.Click += new System.EventHandler(this.toolStripMenuItemHelpContent_Click);
            // 
            // toolStripMenuItemAbout
            // 
            this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
            resources.ApplyResources(this.toolStripMenuItemAbout, "toolStripMenuItemAbout");
            this.toolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelConnectStatus,
            this.toolStripProgressBar,
            this.toolStripStatusLabelAutoTestMode,
            this.toolStripStatusLabelInfo,
            this.toolStripStatusLabelDateTime});
            resources.ApplyResources(this.statusStripMain, "statusStripMain");
            this.statusStripMain.Name = "statusStripMain";
            // 
            // toolStripStatusLabelConnectStatus
            // 
            this.toolStripStatusLabelConnectStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStatusLabelConnectStatus.Image = global::Melrevio.ARM.Properties.Resources.ServerOffImage;
            resources.ApplyResources(this.toolStripStatusLabelConnectStatus, "toolStripStatusLabelConnectStatus");
            this.toolStripStatusLabelConnectStatus.Name = "toolStripStatusLabelConnectStatus";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Step = 1;
            // 
            // toolStripStatusLabelAutoTestMode
            // 
            this.toolStripStatusLabelAutoTestMode.Image = global::Melrevio.ARM.Properties.Resources.spellcheck;
            this.toolStripStatusLabelAutoTestMode.Name = "toolStripStatusLabelAutoTestMode";
            resources.ApplyResources(this.toolStripStatusLabelAutoTestMode, "toolStripStatusLabelAutoTestMode");
            // 
            // toolStripStatusLabelInfo
            // 
            resources.ApplyResources(this.toolStripStatusLabelInfo, "toolStripStatusLabelInfo");
            this.toolStripStatusLabelInfo.Name = "toolStripStatusLabelInfo";
            // 
            // toolStripStatusLabelDateTime
            // 
            this.toolStripStatusLabelDateTime.Name = "toolStripStatusLabelDateTime";
            resources.ApplyResources(this.toolStripStatusLabelDateTime, "toolStripStatusLabelDateTime");
            this.toolStripStatusLabelDateTime.Spring = true;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "txt";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // timerDoubleClicked
            // 
            this.timerDoubleClicked.Interval = 500;
            this.timerDoubleClicked.Tick += new System.EventHandler(this.timerDoubleClicked_Tick);
            // 
            // timerDateTime
            // 
            this.timerDateTime.Enabled = true;
            this.timerDateTime.Interval = 1000;
            this.timerDateTime.Tick += new System.EventHandler(this.timerDateTime_Tick);
            // 
            // contextMenuStripNavigate
            // 
            this.contextMenuStripNavigate.Name = "contextMenuStripNavigate";
            resources.ApplyResources(this.contextMenuStripNavigate, "contextMenuStripNavigate");
            // 
            // fontDialog
            // 
            this.fontDialog.Color = System.Drawing.SystemColors.ControlText;
            // 
            // timerConnectServers
            // 
            this.timerConnectServers.Interval = 10000;
            this.timerConnectServers.Tick += new System.EventHandler(this.timerConnectServers_Tick);
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            this.printDialog.UseEXDialog = true;
            // 
            // printDocument
            // 
            this.printDocument.DocumentName = "Уставки терминала";
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actWriteSettings);
            this.actionList1.ContainerControl = this;
            // 
            // actWriteSettings
            // 
            this.actWriteSettings.Enabled = false;
            this.actWriteSettings.Image = global::Melrevio.ARM.Properties.Resources.SaveSettingsImage;
            resources.ApplyResources(this.actWriteSettings, "actWriteSettings");
            this.actWriteSettings.Execute += new System.EventHandler(this.actWriteSettings_Execute);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = Melrevio.ARM.MainForm.RootTagName;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panelRight.PerformLayout();
            this.toolStripRightPanel.ResumeLayout(false);
            this.toolStripRightPanel.PerformLayout();
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStripCountTerm.ResumeLayout(false);
            this.toolStripCountTerm.PerformLayout();
            this.toolStripLeftPanel.ResumeLayout(false);
            this.toolStripLeftPanel.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.toolStripBottomPanel.ResumeLayout(false);
            this.toolStripBottomPanel.PerformLayout();
            this.toolStripMainAddon.ResumeLayout(false);
            this.toolStripMainAddon.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanelMain;
        private System.Windows.Forms.Splitter splitterRightPanel;
        private System.Windows.Forms.Panel panelRight;
        private Melrevio.Common.AntiFlickerControls.TreeViewNF treeViewTermStates;
        private System.Windows.Forms.ToolStrip toolStripRightPanel;
        private System.Windows.Forms.ToolStripButton toolStripButtonCloseRightPanel;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPanelState;
        private System.Windows.Forms.Splitter splitterLeftPanel;
        private System.Windows.Forms.Panel panelLeft;
        private Melrevio.Common.AntiFlickerControls.TreeViewNF treeViewTerminalMenu;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileToSend;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSort;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSortByTermID;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemByObject;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemByCaption;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEnableOscillLoad;
        private System.Windows.Forms.ToolStripMenuItem tsStripMenuDeleteTerminal;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSetTerminalName;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStrip toolStripCountTerm;
        private System.Windows.Forms.ToolStripLabel tsLabelTerminalsCount;
        private System.Windows.Forms.ToolStrip toolStripLeftPanel;
        private System.Windows.Forms.ToolStripButton toolStripButtonCloseLeftPanel;
        private System.Windows.Forms.ToolStripButton toolStripButtonExpandTree;
        private System.Windows.Forms.ToolStripButton toolStripButtonCollapseTree;
        private System.Windows.Forms.Splitter splitterBottomPanel;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.ListBox listBoxEventLog;
        private System.Windows.Forms.ToolStrip toolStripBottomPanel;
        private System.Windows.Forms.ToolStripButton toolStripButtonCloseBottomPanel;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPanelLog;
        private System.Windows.Forms.ToolStrip toolStripMainAddon;
        private System.Windows.Forms.ToolStripButton toolStripButtonUserChange;
        private System.Windows.Forms.ToolStripButton toolStripButtonUserAdminCenter;
        private System.Windows.Forms.ToolStripButton toolStripButtonMenuEditor;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonSettingsReport;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrntScr;
        private System.Windows.Forms.ToolStripButton toolStripButtonReportsCompare;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonForms;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefreshSettings;
        private System.Windows.Forms.ToolStripButton toolStripButtonWriteSettings;
        private System.Windows.Forms.ToolStripButton toolStripButtonRegSave;
        private System.Windows.Forms.ToolStripButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrintSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonSendBug;
        private System.Windows.Forms.ToolStripButton toolStripButtonGetLogs;
        private System.Windows.Forms.ToolStripButton terminalFilesToolStripButton;
        private System.Windows.Forms.ToolStripButton ResetSignalisation;
        private System.Windows.Forms.ToolStripButton toolStripButtonHandStartOscill;
        private System.Windows.Forms.ToolStripButton toolStripButtonConvertComtrade;
        private System.Windows.Forms.ToolStripButton tsButtonFilesToSend;
        private System.Windows.Forms.ToolStripSplitButton toolStripSettingDisplayMode;
        private System.Windows.Forms.ToolStripMenuItem SettingsMode_SecondValues;
        private System.Windows.Forms.ToolStripMenuItem SettingsMode_PrimaryValues;
        private System.Windows.Forms.ToolStripLabel toolStripActiveSettingGroup;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReportsCompare;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCreateConf;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteProgram;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMakeOfflineArchiv;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpenOfflineArchiv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemService;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMenuEditor;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAdminCenter;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUserChange;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScreenShot;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOptions;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFont;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemADCParamMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMnemoLabels;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemGetLogs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveOptions;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLoadOptions;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDevice;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteToTerm;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResetSignalisation;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHandStartOscill;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteSettings;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTestMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMainFilesToSend;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveFirmware;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveConfig;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExportIcd;
        private System.Windows.Forms.ToolStripMenuItem MenuItemExportModbusXml;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importFromXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReports;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSettingsReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemIEC61850Report;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemModbusReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSettingsReportExcel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemASUReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem103Report;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem104Report;
        private System.Windows.Forms.ToolStripMenuItem settingSheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDocuments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteFirmWare;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadFirmWare;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteConfig;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadConfig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemToTranslate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpenExplorer;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadLogic;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteLogic;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteSet;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPrintSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUserControl;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLeftPanelView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRightPanelView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBottomPanelView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTermStatesPanel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSpecSymbolTable;
        private System.Windows.Forms.ToolStripMenuItem terminalFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelpContent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAbout;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnectStatus;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAutoTestMode;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDateTime;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Timer timerDoubleClicked;
        private System.Windows.Forms.Timer timerDateTime;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNavigate;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.Timer timerConnectServers;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Drawing.Printing.PrintDocument printDocument;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actWriteSettings;
    }
}
