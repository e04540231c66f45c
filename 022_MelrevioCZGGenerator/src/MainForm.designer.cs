using System;
using System.Windows.Forms;
using Melrevio.CZGGenerator.Properties;
using System.Drawing;
using Melrevio.CzgServices.CZGImport;
namespace Melrevio.CZGGenerator
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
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
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStripReports = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonTxtReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonXlsReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripFile = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitBtnUndo = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSplitBtnRedo = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageLocalize = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSendBug = new System.Windows.Forms.ToolStripButton();
            this.toolStripSettingDisplayMode = new System.Windows.Forms.ToolStripSplitButton();
            this.SettingsMode_SecondValues = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMode_PrimaryValues = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonDebugInfo = new System.Windows.Forms.ToolStripDropDownButton();
            this.connectorsInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAdressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showMaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showBufferTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonSyncIec61850 = new System.Windows.Forms.ToolStripButton();
            this.toolStripFlexLogic = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFlexLogicEnable = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHardLogicEnable = new System.Windows.Forms.ToolStripButton();
            this.toolStripLogic = new System.Windows.Forms.ToolStrip();
            this.toolStripCzgConfig = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnDiagnosticEditor = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnCallIzmEditor = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnImosEditor = new System.Windows.Forms.ToolStripButton();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCreateProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpMnuItmCloseCurrentDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpMnuItmSaveConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpMnuItmSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrpMnuItmImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpMnuItmImportDataFromShkafInputTable = new System.Windows.Forms.ToolStripMenuItem();
            this.импортДанныхПротоколаIEC61850ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportXmlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrpMnuItmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportXmlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpMnuItmRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLibraryForm = new System.Windows.Forms.ToolStripMenuItem();
            this.окноПроектаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miProjectTreeNoSort = new System.Windows.Forms.ToolStripMenuItem();
            this.miProjectTreeSortByFuncGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.miHideShowProjectTree = new System.Windows.Forms.ToolStripMenuItem();
            this.окноВыводаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.библиотекаЛогикиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ошибкиВКонфигурацииToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSpecSymbolTable = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemUnusedOutputs = new System.Windows.Forms.ToolStripMenuItem();
            this.логикаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuOnOffGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ShowElementsInShemeFL = new System.Windows.Forms.ToolStripMenuItem();
            this.правкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuOnOffBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuEnterLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCzgConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.проверитьЦелостностьКонфигурацииToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemService = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemReports = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmModBusData = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpMnuItmGenerateTestProtocol = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsTxtReportFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsExcelReportFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsXmlReportFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmOPCDataReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmOPCExcelReport_v6_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmOPCXmlReport_v6_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmMek60870_5_103XmlReport_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem104 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItmMek60870_5_104XmlReport_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIec104ReportInXml = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem6185081 = new System.Windows.Forms.ToolStripMenuItem();
            this.settingSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemConfigsLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actionNewProject = new Crad.Windows.Forms.Actions.Action();
            this.actSaveCZGDocument = new Crad.Windows.Forms.Actions.Action();
            this.actSendBug = new Crad.Windows.Forms.Actions.Action();
            this.actionSyncIec61850Model = new Crad.Windows.Forms.Actions.Action();
            this.actEnableFlexLogic = new Crad.Windows.Forms.Actions.Action();
            this.actEnableHardLogic = new Crad.Windows.Forms.Actions.Action();
            this.actExecuteCzgConfigDiagnosticBitsEditor = new Crad.Windows.Forms.Actions.Action();
            this.actExecuteCzgConfigCallIzmEditor = new Crad.Windows.Forms.Actions.Action();
            this.actExecuteCzgConfigImosListEditor = new Crad.Windows.Forms.Actions.Action();
            this.actImportDataFromShkafInputTable = new Crad.Windows.Forms.Actions.Action();
            this.actImportData61850 = new Crad.Windows.Forms.Actions.Action();
            this.actNoSortTree = new Crad.Windows.Forms.Actions.Action();
            this.actSortTreeByFuncGroup = new Crad.Windows.Forms.Actions.Action();
            this.actOnOffGrid = new Crad.Windows.Forms.Actions.Action();
            this.actHideElements = new Crad.Windows.Forms.Actions.Action();
            this.actDocumentUndo = new Crad.Windows.Forms.Actions.Action();
            this.actDocumentRedo = new Crad.Windows.Forms.Actions.Action();
            this.actOnOffbackup = new Crad.Windows.Forms.Actions.Action();
            this.actEnterLog = new Crad.Windows.Forms.Actions.Action();
            this.actGenerateTestProtocols = new Crad.Windows.Forms.Actions.Action();
            this.actGenerateProtocol103DataExcelReport = new Crad.Windows.Forms.Actions.Action();
            this.actImportLogic = new Crad.Windows.Forms.Actions.Action();
            this.AutoSaveTimer = new System.Windows.Forms.Timer(this.components);
            this._cabinetInputsTableImportService = new Melrevio.CzgServices.CZGImport.CzgCabinetInputsTableImportService();
            this.tmrLicenseUpdater = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStripReports.SuspendLayout();
            this.toolStripFile.SuspendLayout();
            this.toolStripFlexLogic.SuspendLayout();
            this.toolStripCzgConfig.SuspendLayout();
            this.menuStripMain.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dockPanel);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripReports);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripFile);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripFlexLogic);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripLogic);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripCzgConfig);
            // 
            // dockPanel
            // 
            this.dockPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.dockPanel.DefaultFloatWindowSize = new System.Drawing.Size(600, 400);
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Name = "dockPanel";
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
            this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            this.dockPanel.ActiveDocumentChanged += new System.EventHandler(this.dockPanel_ActiveDocumentChanged);
            // 
            // toolStripReports
            // 
            resources.ApplyResources(this.toolStripReports, "toolStripReports");
            this.toolStripReports.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonTxtReport,
            this.toolStripButtonXlsReport});
            this.toolStripReports.Location = global::Melrevio.CZGGenerator.Properties.Settings.Default.MainForm_toolStripReports_Location;
            this.toolStripReports.Name = "toolStripReports";
            // 
            // toolStripButtonTxtReport
            // 
            this.toolStripButtonTxtReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTxtReport.Image = global::Melrevio.CZGGenerator.Properties.Resources.SettingsReportImage;
            resources.ApplyResources(this.toolStripButtonTxtReport, "toolStripButtonTxtReport");
            this.toolStripButtonTxtReport.Name = "toolStripButtonTxtReport";
            this.toolStripButtonTxtReport.Click += new System.EventHandler(this.toolStripButtonTxtReport_Click);
            // 
            // toolStripButtonXlsReport
            // 
            this.toolStripButtonXlsReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonXlsReport.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            resources.ApplyResources(this.toolStripButtonXlsReport, "toolStripButtonXlsReport");
            this.toolStripButtonXlsReport.Name = "toolStripButtonXlsReport";
            this.toolStripButtonXlsReport.Click += new System.EventHandler(this.toolStripButtonXlsReport_Click);
            // 
            // toolStripFile
            // 
            resources.ApplyResources(this.toolStripFile, "toolStripFile");
            this.toolStripFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.tlStrpBtnOpen,
            this.toolStripButton2,
            this.toolStripSeparator6,
            this.toolStripSplitBtnUndo,
            this.toolStripSplitBtnRedo,
            this.toolStripSeparator7,
            this.toolStripSplitButton1,
            this.LanguageLocalize,
            this.toolStripButtonSendBug,
            this.toolStripSettingDisplayMode,
            this.toolStripDropDownButtonDebugInfo,
            this.toolStripButtonSyncIec61850});
            this.toolStripFile.Location = global::Melrevio.CZGGenerator.Properties.Settings.Default.MainForm_toolStripFile_Location;
            this.toolStripFile.Name = "toolStripFile";
            this.actionList1.SetAction(this.toolStripButton3, this.actionNewProject);
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGGenerator.Properties.Resources.Create;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // tlStrpBtnOpen
            // 
            this.tlStrpBtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnOpen.Image = global::Melrevio.CZGGenerator.Properties.Resources.Open;
            resources.ApplyResources(this.tlStrpBtnOpen, "tlStrpBtnOpen");
            this.tlStrpBtnOpen.Name = "tlStrpBtnOpen";
            this.tlStrpBtnOpen.ButtonClick += new System.EventHandler(this.tlStrpBtnOpen_ButtonClick);
            // 
            // toolStripButton2
            // 
            this.actionList1.SetAction(this.toolStripButton2, this.actSaveCZGDocument);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGGenerator.Properties.Resources.Save;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripSplitBtnUndo
            // 
            this.toolStripSplitBtnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitBtnUndo.Image = global::Melrevio.CZGGenerator.Properties.Resources.Undo;
            resources.ApplyResources(this.toolStripSplitBtnUndo, "toolStripSplitBtnUndo");
            this.toolStripSplitBtnUndo.Name = "toolStripSplitBtnUndo";
            this.toolStripSplitBtnUndo.ButtonClick += new System.EventHandler(this.toolStripSplitBtnUndo_ButtonClick);
            this.toolStripSplitBtnUndo.DropDownOpening += new System.EventHandler(this.toolStripSplitBtnUndo_DropDownOpening);
            // 
            // toolStripSplitBtnRedo
            // 
            this.toolStripSplitBtnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitBtnRedo.Image = global::Melrevio.CZGGenerator.Properties.Resources.Redo;
            resources.ApplyResources(this.toolStripSplitBtnRedo, "toolStripSplitBtnRedo");
            this.toolStripSplitBtnRedo.Name = "toolStripSplitBtnRedo";
            this.toolStripSplitBtnRedo.ButtonClick += new System.EventHandler(this.toolStripSplitBtnRedo_ButtonClick);
            this.toolStripSplitBtnRedo.DropDownOpening += new System.EventHandler(this.toolStripSplitBtnRedo_DropDownOpening);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem14,
            this.toolStripMenuItem15});
            this.toolStripSplitButton1.Image = global::Melrevio.CZGGenerator.Properties.Resources.timer;
            resources.ApplyResources(this.toolStripSplitButton1, "toolStripSplitButton1");
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            this.toolStripMenuItem10.Click += new System.EventHandler(this.toolStripMenuItem10_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Tag = "60000";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.toolStripMenuTime_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            this.toolStripMenuItem12.Tag = "180000";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuTime_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            this.toolStripMenuItem13.Tag = "300000";
            this.toolStripMenuItem13.Click += new System.EventHandler(this.toolStripMenuTime_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            resources.ApplyResources(this.toolStripMenuItem14, "toolStripMenuItem14");
            this.toolStripMenuItem14.Tag = "600000";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuTime_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            resources.ApplyResources(this.toolStripMenuItem15, "toolStripMenuItem15");
            this.toolStripMenuItem15.Tag = "1800000";
            this.toolStripMenuItem15.Click += new System.EventHandler(this.toolStripMenuTime_Click);
            // 
            // LanguageLocalize
            // 
            this.LanguageLocalize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.LanguageLocalize, "LanguageLocalize");
            this.LanguageLocalize.Name = "LanguageLocalize";
            this.LanguageLocalize.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButtonSendBug
            // 
            this.actionList1.SetAction(this.toolStripButtonSendBug, this.actSendBug);
            this.toolStripButtonSendBug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSendBug.Image = global::Melrevio.CZGGenerator.Properties.Resources.send;
            resources.ApplyResources(this.toolStripButtonSendBug, "toolStripButtonSendBug");
            this.toolStripButtonSendBug.Name = "toolStripButtonSendBug";
            // 
            // toolStripSettingDisplayMode
            // 
            this.toolStripSettingDisplayMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSettingDisplayMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SettingsMode_SecondValues,
            this.SettingsMode_PrimaryValues});
            this.toolStripSettingDisplayMode.Image = global::Melrevio.CZGGenerator.Properties.Resources.SecondValues;
            resources.ApplyResources(this.toolStripSettingDisplayMode, "toolStripSettingDisplayMode");
            this.toolStripSettingDisplayMode.Name = "toolStripSettingDisplayMode";
            this.toolStripSettingDisplayMode.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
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
            // toolStripDropDownButtonDebugInfo
            // 
            this.toolStripDropDownButtonDebugInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonDebugInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectorsInfoToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButtonDebugInfo, "toolStripDropDownButtonDebugInfo");
            this.toolStripDropDownButtonDebugInfo.Name = "toolStripDropDownButtonDebugInfo";
            // 
            // connectorsInfoToolStripMenuItem
            // 
            this.connectorsInfoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showAdressToolStripMenuItem,
            this.showMaskToolStripMenuItem,
            this.showBufferTypeToolStripMenuItem});
            this.connectorsInfoToolStripMenuItem.Name = "connectorsInfoToolStripMenuItem";
            resources.ApplyResources(this.connectorsInfoToolStripMenuItem, "connectorsInfoToolStripMenuItem");
            this.connectorsInfoToolStripMenuItem.DropDownOpening += new System.EventHandler(this.connectorsInfoToolStripMenuItem_DropDownOpening);
            // 
            // showAdressToolStripMenuItem
            // 
            this.showAdressToolStripMenuItem.CheckOnClick = true;
            this.showAdressToolStripMenuItem.Name = "showAdressToolStripMenuItem";
            resources.ApplyResources(this.showAdressToolStripMenuItem, "showAdressToolStripMenuItem");
            this.showAdressToolStripMenuItem.Click += new System.EventHandler(this.showAdressToolStripMenuItem_Click);
            // 
            // showMaskToolStripMenuItem
            // 
            this.showMaskToolStripMenuItem.CheckOnClick = true;
            this.showMaskToolStripMenuItem.Name = "showMaskToolStripMenuItem";
            resources.ApplyResources(this.showMaskToolStripMenuItem, "showMaskToolStripMenuItem");
            this.showMaskToolStripMenuItem.Click += new System.EventHandler(this.showMaskToolStripMenuItem_Click);
            // 
            // showBufferTypeToolStripMenuItem
            // 
            this.showBufferTypeToolStripMenuItem.CheckOnClick = true;
            this.showBufferTypeToolStripMenuItem.Name = "showBufferTypeToolStripMenuItem";
            resources.ApplyResources(this.showBufferTypeToolStripMenuItem, "showBufferTypeToolStripMenuItem");
            this.showBufferTypeToolStripMenuItem.Click += new System.EventHandler(this.showBufferTypeToolStripMenuItem_Click);
            // 
            // toolStripButtonSyncIec61850
            // 
            this.actionList1.SetAction(this.toolStripButtonSyncIec61850, this.actionSyncIec61850Model);
            this.toolStripButtonSyncIec61850.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSyncIec61850.Image = global::Melrevio.CZGGenerator.Properties.Resources.Sync61850;
            resources.ApplyResources(this.toolStripButtonSyncIec61850, "toolStripButtonSyncIec61850");
            this.toolStripButtonSyncIec61850.Name = "toolStripButtonSyncIec61850";
            // 
            // toolStripFlexLogic
            // 
            this.toolStripFlexLogic.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.toolStripFlexLogic, "toolStripFlexLogic");
            this.toolStripFlexLogic.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripFlexLogic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFlexLogicEnable,
            this.toolStripButtonHardLogicEnable});
            this.toolStripFlexLogic.Location = global::Melrevio.CZGGenerator.Properties.Settings.Default.MainForm_toolStripFlexLogic_Location;
            this.toolStripFlexLogic.Name = "toolStripFlexLogic";
            // 
            // toolStripButtonFlexLogicEnable
            // 
            this.actionList1.SetAction(this.toolStripButtonFlexLogicEnable, this.actEnableFlexLogic);
            this.toolStripButtonFlexLogicEnable.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.toolStripButtonFlexLogicEnable, "toolStripButtonFlexLogicEnable");
            this.toolStripButtonFlexLogicEnable.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonFlexLogicEnable.MergeIndex = 0;
            this.toolStripButtonFlexLogicEnable.Name = "toolStripButtonFlexLogicEnable";
            // 
            // toolStripButtonHardLogicEnable
            // 
            this.actionList1.SetAction(this.toolStripButtonHardLogicEnable, this.actEnableHardLogic);
            resources.ApplyResources(this.toolStripButtonHardLogicEnable, "toolStripButtonHardLogicEnable");
            this.toolStripButtonHardLogicEnable.Name = "toolStripButtonHardLogicEnable";
            // 
            // toolStripLogic
            // 
            resources.ApplyResources(this.toolStripLogic, "toolStripLogic");
            this.toolStripLogic.Location = global::Melrevio.CZGGenerator.Properties.Settings.Default.MainForm_toolStripLogic_Location;
            this.toolStripLogic.Name = "toolStripLogic";
            // 
            // toolStripCzgConfig
            // 
            resources.ApplyResources(this.toolStripCzgConfig, "toolStripCzgConfig");
            this.toolStripCzgConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnDiagnosticEditor,
            this.toolStripBtnCallIzmEditor,
            this.toolStripBtnImosEditor});
            this.toolStripCzgConfig.Location = global::Melrevio.CZGGenerator.Properties.Settings.Default.MainForm_toolStripCzgConfig_Location;
            this.toolStripCzgConfig.Name = "toolStripCzgConfig";
            // 
            // toolStripBtnDiagnosticEditor
            // 
            this.actionList1.SetAction(this.toolStripBtnDiagnosticEditor, this.actExecuteCzgConfigDiagnosticBitsEditor);
            this.toolStripBtnDiagnosticEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDiagnosticEditor.Image = global::Melrevio.CZGGenerator.Properties.Resources.DiagnosticToBlock;
            resources.ApplyResources(this.toolStripBtnDiagnosticEditor, "toolStripBtnDiagnosticEditor");
            this.toolStripBtnDiagnosticEditor.Name = "toolStripBtnDiagnosticEditor";
            // 
            // toolStripBtnCallIzmEditor
            // 
            this.actionList1.SetAction(this.toolStripBtnCallIzmEditor, this.actExecuteCzgConfigCallIzmEditor);
            this.toolStripBtnCallIzmEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnCallIzmEditor.Image = global::Melrevio.CZGGenerator.Properties.Resources.ShIzmZa;
            resources.ApplyResources(this.toolStripBtnCallIzmEditor, "toolStripBtnCallIzmEditor");
            this.toolStripBtnCallIzmEditor.Name = "toolStripBtnCallIzmEditor";
            // 
            // toolStripBtnImosEditor
            // 
            this.actionList1.SetAction(this.toolStripBtnImosEditor, this.actExecuteCzgConfigImosListEditor);
            this.toolStripBtnImosEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnImosEditor.Image = global::Melrevio.CZGGenerator.Properties.Resources.IMOSInputEditor;
            resources.ApplyResources(this.toolStripBtnImosEditor, "toolStripBtnImosEditor");
            this.toolStripBtnImosEditor.Name = "toolStripBtnImosEditor";
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemView,
            this.правкаToolStripMenuItem,
            this.toolStripMenuItemCzgConfig,
            this.toolStripMenuItemService,
            this.toolStripMenuItemHelp});
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.Name = "menuStripMain";
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCreateProject,
            this.toolStripMenuItemOpenProject,
            this.toolStripSeparator3,
            this.tlStrpMnuItmCloseCurrentDocument,
            this.toolStripSeparator2,
            this.tlStrpMnuItmSaveConfig,
            this.tlStrpMnuItmSaveAs,
            this.toolStripSeparator5,
            this.toolStrpMnuItmImport,
            this.toolStrpMnuItmExport,
            this.toolStripSeparator1,
            this.tlStrpMnuItmRecentFiles,
            this.toolStripSeparator4,
            this.toolStripMenuItemExit});
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            resources.ApplyResources(this.toolStripMenuItemFile, "toolStripMenuItemFile");
            this.toolStripMenuItemFile.Click += new System.EventHandler(this.toolStripMenuItemFile_Click);
            // 
            // toolStripMenuItemCreateProject
            // 
            this.actionList1.SetAction(this.toolStripMenuItemCreateProject, this.actionNewProject);
            this.toolStripMenuItemCreateProject.Image = global::Melrevio.CZGGenerator.Properties.Resources.Create;
            resources.ApplyResources(this.toolStripMenuItemCreateProject, "toolStripMenuItemCreateProject");
            this.toolStripMenuItemCreateProject.Name = "toolStripMenuItemCreateProject";
            // 
            // toolStripMenuItemOpenProject
            // 
            this.toolStripMenuItemOpenProject.Image = global::Melrevio.CZGGenerator.Properties.Resources.Open;
            resources.ApplyResources(this.toolStripMenuItemOpenProject, "toolStripMenuItemOpenProject");
            this.toolStripMenuItemOpenProject.Name = "toolStripMenuItemOpenProject";
            this.toolStripMenuItemOpenProject.Click += new System.EventHandler(this.tlStrpBtnOpen_ButtonClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tlStrpMnuItmCloseCurrentDocument
            // 
            this.tlStrpMnuItmCloseCurrentDocument.Name = "tlStrpMnuItmCloseCurrentDocument";
            resources.ApplyResources(this.tlStrpMnuItmCloseCurrentDocument, "tlStrpMnuItmCloseCurrentDocument");
            this.tlStrpMnuItmCloseCurrentDocument.Click += new System.EventHandler(this.tlStrpMnuItmCloseCurrentDocument_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tlStrpMnuItmSaveConfig
            // 
            this.actionList1.SetAction(this.tlStrpMnuItmSaveConfig, this.actSaveCZGDocument);
            this.tlStrpMnuItmSaveConfig.Image = global::Melrevio.CZGGenerator.Properties.Resources.Save;
            resources.ApplyResources(this.tlStrpMnuItmSaveConfig, "tlStrpMnuItmSaveConfig");
            this.tlStrpMnuItmSaveConfig.Name = "tlStrpMnuItmSaveConfig";
            // 
            // tlStrpMnuItmSaveAs
            // 
            this.tlStrpMnuItmSaveAs.Image = global::Melrevio.CZGGenerator.Properties.Resources.save_as;
            this.tlStrpMnuItmSaveAs.Name = "tlStrpMnuItmSaveAs";
            resources.ApplyResources(this.tlStrpMnuItmSaveAs, "tlStrpMnuItmSaveAs");
            this.tlStrpMnuItmSaveAs.Click += new System.EventHandler(this.tlStrpMnuItmSaveAs_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStrpMnuItmImport
            // 
            this.toolStrpMnuItmImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpMnuItmImportDataFromShkafInputTable,
            this.импортДанныхПротоколаIEC61850ToolStripMenuItem,
            this.ImportXmlMenuItem});
            this.toolStrpMnuItmImport.Image = global::Melrevio.CZGGenerator.Properties.Resources.file_import;
            this.toolStrpMnuItmImport.Name = "toolStrpMnuItmImport";
            resources.ApplyResources(this.toolStrpMnuItmImport, "toolStrpMnuItmImport");
            // 
            // tlStrpMnuItmImportDataFromShkafInputTable
            // 
            this.actionList1.SetAction(this.tlStrpMnuItmImportDataFromShkafInputTable, this.actImportDataFromShkafInputTable);
            this.tlStrpMnuItmImportDataFromShkafInputTable.Name = "tlStrpMnuItmImportDataFromShkafInputTable";
            resources.ApplyResources(this.tlStrpMnuItmImportDataFromShkafInputTable, "tlStrpMnuItmImportDataFromShkafInputTable");
            // 
            // импортДанныхПротоколаIEC61850ToolStripMenuItem
            // 
            this.actionList1.SetAction(this.импортДанныхПротоколаIEC61850ToolStripMenuItem, this.actImportData61850);
            this.импортДанныхПротоколаIEC61850ToolStripMenuItem.Name = "импортДанныхПротоколаIEC61850ToolStripMenuItem";
            resources.ApplyResources(this.импортДанныхПротоколаIEC61850ToolStripMenuItem, "импортДанныхПротоколаIEC61850ToolStripMenuItem");
            // 
            // ImportXmlMenuItem
            // 
            this.ImportXmlMenuItem.Name = "ImportXmlMenuItem";
            resources.ApplyResources(this.ImportXmlMenuItem, "ImportXmlMenuItem");
            this.ImportXmlMenuItem.Click += new System.EventHandler(this.ImportXmlMenuItem_Click);
            // 
            // toolStrpMnuItmExport
            // 
            this.toolStrpMnuItmExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportXmlMenuItem});
            this.toolStrpMnuItmExport.Image = global::Melrevio.CZGGenerator.Properties.Resources.document_export;
            this.toolStrpMnuItmExport.Name = "toolStrpMnuItmExport";
            resources.ApplyResources(this.toolStrpMnuItmExport, "toolStrpMnuItmExport");
            // 
            // ExportXmlMenuItem
            // 
            this.ExportXmlMenuItem.Name = "ExportXmlMenuItem";
            resources.ApplyResources(this.ExportXmlMenuItem, "ExportXmlMenuItem");
            this.ExportXmlMenuItem.Click += new System.EventHandler(this.ExportXmlMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tlStrpMnuItmRecentFiles
            // 
            this.tlStrpMnuItmRecentFiles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.tlStrpMnuItmRecentFiles.Name = "tlStrpMnuItmRecentFiles";
            resources.ApplyResources(this.tlStrpMnuItmRecentFiles, "tlStrpMnuItmRecentFiles");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            resources.ApplyResources(this.toolStripMenuItemExit, "toolStripMenuItemExit");
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // toolStripMenuItemView
            // 
            this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemLibraryForm,
            this.окноПроектаToolStripMenuItem,
            this.окноВыводаToolStripMenuItem,
            this.toolStripMenuItem16,
            this.библиотекаЛогикиToolStripMenuItem,
            this.ошибкиВКонфигурацииToolStripMenuItem,
            this.toolStripMenuItemSpecSymbolTable,
            this.ToolStripMenuItemUnusedOutputs,
            this.логикаToolStripMenuItem});
            this.toolStripMenuItemView.Name = "toolStripMenuItemView";
            resources.ApplyResources(this.toolStripMenuItemView, "toolStripMenuItemView");
            // 
            // ToolStripMenuItemLibraryForm
            // 
            resources.ApplyResources(this.ToolStripMenuItemLibraryForm, "ToolStripMenuItemLibraryForm");
            this.ToolStripMenuItemLibraryForm.Image = global::Melrevio.CZGGenerator.Properties.Resources.Tools;
            this.ToolStripMenuItemLibraryForm.Name = "ToolStripMenuItemLibraryForm";
            this.ToolStripMenuItemLibraryForm.Click += new System.EventHandler(this.окноБиблиотекиToolStripMenuItem_Click);
            // 
            // окноПроектаToolStripMenuItem
            // 
            this.окноПроектаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miProjectTreeNoSort,
            this.miProjectTreeSortByFuncGroup,
            this.miHideShowProjectTree});
            this.окноПроектаToolStripMenuItem.Name = "окноПроектаToolStripMenuItem";
            resources.ApplyResources(this.окноПроектаToolStripMenuItem, "окноПроектаToolStripMenuItem");
            this.окноПроектаToolStripMenuItem.DropDownOpening += new System.EventHandler(this.окноПроектаToolStripMenuItem_DropDownOpening);
            // 
            // miProjectTreeNoSort
            // 
            this.actionList1.SetAction(this.miProjectTreeNoSort, this.actNoSortTree);
            this.miProjectTreeNoSort.Name = "miProjectTreeNoSort";
            resources.ApplyResources(this.miProjectTreeNoSort, "miProjectTreeNoSort");
            // 
            // miProjectTreeSortByFuncGroup
            // 
            this.actionList1.SetAction(this.miProjectTreeSortByFuncGroup, this.actSortTreeByFuncGroup);
            this.miProjectTreeSortByFuncGroup.Name = "miProjectTreeSortByFuncGroup";
            resources.ApplyResources(this.miProjectTreeSortByFuncGroup, "miProjectTreeSortByFuncGroup");
            this.miProjectTreeSortByFuncGroup.CheckedChanged += new System.EventHandler(this.miProjectTreeSortByFuncGroup_CheckedChanged);
            // 
            // miHideShowProjectTree
            // 
            this.miHideShowProjectTree.Checked = true;
            this.miHideShowProjectTree.CheckOnClick = true;
            this.miHideShowProjectTree.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miHideShowProjectTree.Name = "miHideShowProjectTree";
            resources.ApplyResources(this.miHideShowProjectTree, "miHideShowProjectTree");
            this.miHideShowProjectTree.CheckedChanged += new System.EventHandler(this.miHideShowProjectTree_CheckedChanged);
            // 
            // окноВыводаToolStripMenuItem
            // 
            this.окноВыводаToolStripMenuItem.Name = "окноВыводаToolStripMenuItem";
            resources.ApplyResources(this.окноВыводаToolStripMenuItem, "окноВыводаToolStripMenuItem");
            this.окноВыводаToolStripMenuItem.Click += new System.EventHandler(this.окноВыводаToolStripMenuItem_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            resources.ApplyResources(this.toolStripMenuItem16, "toolStripMenuItem16");
            this.toolStripMenuItem16.Click += new System.EventHandler(this.toolStripMenuItem16_Click);
            // 
            // библиотекаЛогикиToolStripMenuItem
            // 
            this.библиотекаЛогикиToolStripMenuItem.Name = "библиотекаЛогикиToolStripMenuItem";
            resources.ApplyResources(this.библиотекаЛогикиToolStripMenuItem, "библиотекаЛогикиToolStripMenuItem");
            this.библиотекаЛогикиToolStripMenuItem.Click += new System.EventHandler(this.библиотекаЛогикиToolStripMenuItem_Click);
            // 
            // ошибкиВКонфигурацииToolStripMenuItem
            // 
            this.ошибкиВКонфигурацииToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.ErrorList;
            resources.ApplyResources(this.ошибкиВКонфигурацииToolStripMenuItem, "ошибкиВКонфигурацииToolStripMenuItem");
            this.ошибкиВКонфигурацииToolStripMenuItem.Name = "ошибкиВКонфигурацииToolStripMenuItem";
            this.ошибкиВКонфигурацииToolStripMenuItem.Click += new System.EventHandler(this.ошибкиВКонфигурацииToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSpecSymbolTable
            // 
            this.toolStripMenuItemSpecSymbolTable.Name = "toolStripMenuItemSpecSymbolTable";
            resources.ApplyResources(this.toolStripMenuItemSpecSymbolTable, "toolStripMenuItemSpecSymbolTable");
            this.toolStripMenuItemSpecSymbolTable.Click += new System.EventHandler(this.toolStripMenuItemSpecSymbolTable_Click);
            // 
            // ToolStripMenuItemUnusedOutputs
            // 
            this.ToolStripMenuItemUnusedOutputs.Name = "ToolStripMenuItemUnusedOutputs";
            resources.ApplyResources(this.ToolStripMenuItemUnusedOutputs, "ToolStripMenuItemUnusedOutputs");
            this.ToolStripMenuItemUnusedOutputs.Click += new System.EventHandler(this.ToolStripMenuItemUnusedOutputs_Click);
            // 
            // логикаToolStripMenuItem
            // 
            this.логикаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuOnOffGrid,
            this.tsmi_ShowElementsInShemeFL});
            this.логикаToolStripMenuItem.Name = "логикаToolStripMenuItem";
            resources.ApplyResources(this.логикаToolStripMenuItem, "логикаToolStripMenuItem");
            // 
            // tsMenuOnOffGrid
            // 
            this.actionList1.SetAction(this.tsMenuOnOffGrid, this.actOnOffGrid);
            this.tsMenuOnOffGrid.CheckOnClick = true;
            this.tsMenuOnOffGrid.Name = "tsMenuOnOffGrid";
            resources.ApplyResources(this.tsMenuOnOffGrid, "tsMenuOnOffGrid");
            // 
            // tsmi_ShowElementsInShemeFL
            // 
            this.actionList1.SetAction(this.tsmi_ShowElementsInShemeFL, this.actHideElements);
            this.tsmi_ShowElementsInShemeFL.Name = "tsmi_ShowElementsInShemeFL";
            resources.ApplyResources(this.tsmi_ShowElementsInShemeFL, "tsmi_ShowElementsInShemeFL");
            // 
            // правкаToolStripMenuItem
            // 
            this.правкаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.tsMenuOnOffBackup,
            this.tsMenuEnterLog});
            this.правкаToolStripMenuItem.Name = "правкаToolStripMenuItem";
            resources.ApplyResources(this.правкаToolStripMenuItem, "правкаToolStripMenuItem");
            // 
            // toolStripMenuItem6
            // 
            this.actionList1.SetAction(this.toolStripMenuItem6, this.actDocumentUndo);
            this.toolStripMenuItem6.Image = global::Melrevio.CZGGenerator.Properties.Resources.Undo;
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            // 
            // toolStripMenuItem7
            // 
            this.actionList1.SetAction(this.toolStripMenuItem7, this.actDocumentRedo);
            this.toolStripMenuItem7.Image = global::Melrevio.CZGGenerator.Properties.Resources.Redo;
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            // 
            // tsMenuOnOffBackup
            // 
            this.actionList1.SetAction(this.tsMenuOnOffBackup, this.actOnOffbackup);
            this.tsMenuOnOffBackup.CheckOnClick = true;
            this.tsMenuOnOffBackup.Image = global::Melrevio.CZGGenerator.Properties.Resources.close;
            this.tsMenuOnOffBackup.Name = "tsMenuOnOffBackup";
            resources.ApplyResources(this.tsMenuOnOffBackup, "tsMenuOnOffBackup");
            // 
            // tsMenuEnterLog
            // 
            this.actionList1.SetAction(this.tsMenuEnterLog, this.actEnterLog);
            this.tsMenuEnterLog.CheckOnClick = true;
            this.tsMenuEnterLog.Image = global::Melrevio.CZGGenerator.Properties.Resources.Settings;
            this.tsMenuEnterLog.Name = "tsMenuEnterLog";
            resources.ApplyResources(this.tsMenuEnterLog, "tsMenuEnterLog");
            // 
            // toolStripMenuItemCzgConfig
            // 
            this.toolStripMenuItemCzgConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem1,
            this.проверитьЦелостностьКонфигурацииToolStripMenuItem});
            this.toolStripMenuItemCzgConfig.Name = "toolStripMenuItemCzgConfig";
            resources.ApplyResources(this.toolStripMenuItemCzgConfig, "toolStripMenuItemCzgConfig");
            // 
            // toolStripMenuItem4
            // 
            this.actionList1.SetAction(this.toolStripMenuItem4, this.actExecuteCzgConfigDiagnosticBitsEditor);
            this.toolStripMenuItem4.Image = global::Melrevio.CZGGenerator.Properties.Resources.DiagnosticToBlock;
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // toolStripMenuItem5
            // 
            this.actionList1.SetAction(this.toolStripMenuItem5, this.actExecuteCzgConfigCallIzmEditor);
            this.toolStripMenuItem5.Image = global::Melrevio.CZGGenerator.Properties.Resources.ShIzmZa;
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            // 
            // toolStripMenuItem1
            // 
            this.actionList1.SetAction(this.toolStripMenuItem1, this.actExecuteCzgConfigImosListEditor);
            this.toolStripMenuItem1.Image = global::Melrevio.CZGGenerator.Properties.Resources.IMOSInputEditor;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // проверитьЦелостностьКонфигурацииToolStripMenuItem
            // 
            this.проверитьЦелостностьКонфигурацииToolStripMenuItem.Name = "проверитьЦелостностьКонфигурацииToolStripMenuItem";
            resources.ApplyResources(this.проверитьЦелостностьКонфигурацииToolStripMenuItem, "проверитьЦелостностьКонфигурацииToolStripMenuItem");
            this.проверитьЦелостностьКонфигурацииToolStripMenuItem.Click += new System.EventHandler(this.проверитьЦелостностьКонфигурацииToolStripMenuItem_Click);
            // 
            // toolStripMenuItemService
            // 
            this.toolStripMenuItemService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemReports,
            this.toolStripMenuItemOptions,
            this.ToolStripMenuItemConfigsLibrary});
            this.toolStripMenuItemService.Name = "toolStripMenuItemService";
            resources.ApplyResources(this.toolStripMenuItemService, "toolStripMenuItemService");
            // 
            // mnuItemReports
            // 
            this.mnuItemReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItmModBusData,
            this.tlStrpMnuItmGenerateTestProtocol,
            this.SettingsReportToolStripMenuItem,
            this.mnuItmOPCDataReportToolStripMenuItem,
            this.toolStripMenuItem9,
            this.mnuItem104,
            this.tsmiIec104ReportInXml,
            this.mnuItem6185081,
            this.settingSheetToolStripMenuItem});
            this.mnuItemReports.Name = "mnuItemReports";
            resources.ApplyResources(this.mnuItemReports, "mnuItemReports");
            this.mnuItemReports.DropDownOpening += new System.EventHandler(this.mnuItemReports_DropDownOpening);
            // 
            // mnuItmModBusData
            // 
            this.mnuItmModBusData.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            resources.ApplyResources(this.mnuItmModBusData, "mnuItmModBusData");
            this.mnuItmModBusData.Name = "mnuItmModBusData";
            this.mnuItmModBusData.Click += new System.EventHandler(this.mnuItmModBusData_Click);
            // 
            // tlStrpMnuItmGenerateTestProtocol
            // 
            this.actionList1.SetAction(this.tlStrpMnuItmGenerateTestProtocol, this.actGenerateTestProtocols);
            this.tlStrpMnuItmGenerateTestProtocol.Name = "tlStrpMnuItmGenerateTestProtocol";
            resources.ApplyResources(this.tlStrpMnuItmGenerateTestProtocol, "tlStrpMnuItmGenerateTestProtocol");
            // 
            // SettingsReportToolStripMenuItem
            // 
            this.SettingsReportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SettingsTxtReportFileToolStripMenuItem,
            this.SettingsExcelReportFileToolStripMenuItem,
            this.SettingsXmlReportFileToolStripMenuItem});
            this.SettingsReportToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.Project;
            resources.ApplyResources(this.SettingsReportToolStripMenuItem, "SettingsReportToolStripMenuItem");
            this.SettingsReportToolStripMenuItem.Name = "SettingsReportToolStripMenuItem";
            // 
            // SettingsTxtReportFileToolStripMenuItem
            // 
            this.SettingsTxtReportFileToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.SettingsReportImage;
            resources.ApplyResources(this.SettingsTxtReportFileToolStripMenuItem, "SettingsTxtReportFileToolStripMenuItem");
            this.SettingsTxtReportFileToolStripMenuItem.Name = "SettingsTxtReportFileToolStripMenuItem";
            this.SettingsTxtReportFileToolStripMenuItem.Click += new System.EventHandler(this.TxtReportToolStripMenuItem_Click);
            // 
            // SettingsExcelReportFileToolStripMenuItem
            // 
            this.SettingsExcelReportFileToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            resources.ApplyResources(this.SettingsExcelReportFileToolStripMenuItem, "SettingsExcelReportFileToolStripMenuItem");
            this.SettingsExcelReportFileToolStripMenuItem.Name = "SettingsExcelReportFileToolStripMenuItem";
            this.SettingsExcelReportFileToolStripMenuItem.Click += new System.EventHandler(this.XlsReportToolStripMenuItem_Click);
            // 
            // SettingsXmlReportFileToolStripMenuItem
            // 
            this.SettingsXmlReportFileToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.XMl;
            resources.ApplyResources(this.SettingsXmlReportFileToolStripMenuItem, "SettingsXmlReportFileToolStripMenuItem");
            this.SettingsXmlReportFileToolStripMenuItem.Name = "SettingsXmlReportFileToolStripMenuItem";
            this.SettingsXmlReportFileToolStripMenuItem.Click += new System.EventHandler(this.SettingsXmlReportFileToolStripMenuItem_Click);
            // 
            // mnuItmOPCDataReportToolStripMenuItem
            // 
            this.mnuItmOPCDataReportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItmOPCExcelReport_v6_ToolStripMenuItem,
            this.mnuItmOPCXmlReport_v6_ToolStripMenuItem});
            this.mnuItmOPCDataReportToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.Project;
            resources.ApplyResources(this.mnuItmOPCDataReportToolStripMenuItem, "mnuItmOPCDataReportToolStripMenuItem");
            this.mnuItmOPCDataReportToolStripMenuItem.Name = "mnuItmOPCDataReportToolStripMenuItem";
            // 
            // mnuItmOPCExcelReport_v6_ToolStripMenuItem
            // 
            this.mnuItmOPCExcelReport_v6_ToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            resources.ApplyResources(this.mnuItmOPCExcelReport_v6_ToolStripMenuItem, "mnuItmOPCExcelReport_v6_ToolStripMenuItem");
            this.mnuItmOPCExcelReport_v6_ToolStripMenuItem.Name = "mnuItmOPCExcelReport_v6_ToolStripMenuItem";
            this.mnuItmOPCExcelReport_v6_ToolStripMenuItem.Click += new System.EventHandler(this.mnuItmOPCDataReport_v6_Click);
            // 
            // mnuItmOPCXmlReport_v6_ToolStripMenuItem
            // 
            this.mnuItmOPCXmlReport_v6_ToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.XMl;
            resources.ApplyResources(this.mnuItmOPCXmlReport_v6_ToolStripMenuItem, "mnuItmOPCXmlReport_v6_ToolStripMenuItem");
            this.mnuItmOPCXmlReport_v6_ToolStripMenuItem.Name = "mnuItmOPCXmlReport_v6_ToolStripMenuItem";
            this.mnuItmOPCXmlReport_v6_ToolStripMenuItem.Click += new System.EventHandler(this.mnuItmOPCXmlReport_v6_ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem,
            this.mnuItmMek60870_5_103XmlReport_ToolStripMenuItem});
            this.toolStripMenuItem9.Image = Melrevio.CZGGenerator.Properties.Resources.Project;
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            // 
            // mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem
            // 
            this.actionList1.SetAction(this.mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem, this.actGenerateProtocol103DataExcelReport);
            this.mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            resources.ApplyResources(this.mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem, "mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem");
            this.mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem.Name = "mnuItmMek60870_5_103ExcelReport_ToolStripMenuItem";
            // 
            // mnuItmMek60870_5_103XmlReport_ToolStripMenuItem
            // 
            this.mnuItmMek60870_5_103XmlReport_ToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.XMl;
            resources.ApplyResources(this.mnuItmMek60870_5_103XmlReport_ToolStripMenuItem, "mnuItmMek60870_5_103XmlReport_ToolStripMenuItem");
            this.mnuItmMek60870_5_103XmlReport_ToolStripMenuItem.Name = "mnuItmMek60870_5_103XmlReport_ToolStripMenuItem";
            this.mnuItmMek60870_5_103XmlReport_ToolStripMenuItem.Click += new System.EventHandler(this.mnuItmMek60870_5_103XmlReport_ToolStripMenuItem_Click);
            // 
            // mnuItem104
            // 
            this.mnuItem104.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem,
            this.mnuItmMek60870_5_104XmlReport_ToolStripMenuItem});
            this.mnuItem104.Image = global::Melrevio.CZGGenerator.Properties.Resources.Project;
            resources.ApplyResources(this.mnuItem104, "mnuItem104");
            this.mnuItem104.Name = "mnuItem104";
            // 
            // mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem
            // 
            this.mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            resources.ApplyResources(this.mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem, "mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem");
            this.mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem.Name = "mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem";
            this.mnuItmMek60870_5_104ExcelReport_ToolStripMenuItem.Click += new System.EventHandler(this.mnuItem104_Click);
            // 
            // mnuItmMek60870_5_104XmlReport_ToolStripMenuItem
            // 
            this.mnuItmMek60870_5_104XmlReport_ToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.XMl;
            resources.ApplyResources(this.mnuItmMek60870_5_104XmlReport_ToolStripMenuItem, "mnuItmMek60870_5_104XmlReport_ToolStripMenuItem");
            this.mnuItmMek60870_5_104XmlReport_ToolStripMenuItem.Name = "mnuItmMek60870_5_104XmlReport_ToolStripMenuItem";
            this.mnuItmMek60870_5_104XmlReport_ToolStripMenuItem.Click += new System.EventHandler(this.mnuItmMek60870_5_104XmlReport_ToolStripMenuItem_Click);
            // 
            // tsmiIec104ReportInXml
            // 
            this.tsmiIec104ReportInXml.Image = global::Melrevio.CZGGenerator.Properties.Resources.XMl;
            resources.ApplyResources(this.tsmiIec104ReportInXml, "tsmiIec104ReportInXml");
            this.tsmiIec104ReportInXml.Name = "tsmiIec104ReportInXml";
            this.tsmiIec104ReportInXml.Click += new System.EventHandler(this.tsmiIec104ReportInXml_Click);
            // 
            // mnuItem6185081
            // 
            this.mnuItem6185081.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            resources.ApplyResources(this.mnuItem6185081, "mnuItem6185081");
            this.mnuItem6185081.Name = "mnuItem6185081";
            this.mnuItem6185081.Click += new System.EventHandler(this.данныеПоПротоколу6185081ToolStripMenuItem_Click);
            // 
            // settingSheetToolStripMenuItem
            // 
            this.settingSheetToolStripMenuItem.Image = global::Melrevio.CZGGenerator.Properties.Resources.page_word;
            this.settingSheetToolStripMenuItem.Name = "settingSheetToolStripMenuItem";
            resources.ApplyResources(this.settingSheetToolStripMenuItem, "settingSheetToolStripMenuItem");
            this.settingSheetToolStripMenuItem.Click += new System.EventHandler(this.settingSheetToolStripMenuItem_Click);
            // 
            // toolStripMenuItemOptions
            // 
            this.toolStripMenuItemOptions.Name = "toolStripMenuItemOptions";
            resources.ApplyResources(this.toolStripMenuItemOptions, "toolStripMenuItemOptions");
            this.toolStripMenuItemOptions.Click += new System.EventHandler(this.toolStripMenuItemOptions_Click);
            // 
            // ToolStripMenuItemConfigsLibrary
            // 
            this.ToolStripMenuItemConfigsLibrary.Name = "ToolStripMenuItemConfigsLibrary";
            resources.ApplyResources(this.ToolStripMenuItemConfigsLibrary, "ToolStripMenuItemConfigsLibrary");
            this.ToolStripMenuItemConfigsLibrary.Click += new System.EventHandler(this.ToolStripMenuItemConfigsLibrary_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.оПрограммеToolStripMenuItem});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            resources.ApplyResources(this.toolStripMenuItemHelp, "toolStripMenuItemHelp");
            // 
            // оПрограммеToolStripMenuItem
            // 
            this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            resources.ApplyResources(this.оПрограммеToolStripMenuItem, "оПрограммеToolStripMenuItem");
            this.оПрограммеToolStripMenuItem.Click += new System.EventHandler(this.оПрограммеToolStripMenuItem_Click);
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel});
            resources.ApplyResources(this.statusStripMain, "statusStripMain");
            this.statusStripMain.Name = "statusStripMain";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Project.bmp");
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "czg";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // actionList1
            // 
            this.actionList1.Actions.AddRange(new Crad.Windows.Forms.Actions.Action[] {
            this.actImportDataFromShkafInputTable,
            this.actExecuteCzgConfigDiagnosticBitsEditor,
            this.actExecuteCzgConfigCallIzmEditor,
            this.actExecuteCzgConfigImosListEditor,
            this.actGenerateTestProtocols,
            this.actDocumentUndo,
            this.actDocumentRedo,
            this.actSaveCZGDocument,
            this.actGenerateProtocol103DataExcelReport,
            this.actionNewProject,
            this.actSendBug,
            this.actImportLogic,
            this.actEnableFlexLogic,
            this.actImportData61850,
            this.actEnableHardLogic,
            this.actOnOffbackup,
            this.actEnterLog,
            this.actOnOffGrid,
            this.actSortTreeByFuncGroup,
            this.actNoSortTree,
            this.actionSyncIec61850Model,
            this.actHideElements});
            this.actionList1.ContainerControl = this;
            // 
            // actionNewProject
            // 
            this.actionNewProject.Image = global::Melrevio.CZGGenerator.Properties.Resources.Create;
            resources.ApplyResources(this.actionNewProject, "actionNewProject");
            this.actionNewProject.Execute += new System.EventHandler(this.actionNewProject_Execute);
            // 
            // actSaveCZGDocument
            // 
            this.actSaveCZGDocument.Image = global::Melrevio.CZGGenerator.Properties.Resources.Save;
            resources.ApplyResources(this.actSaveCZGDocument, "actSaveCZGDocument");
            this.actSaveCZGDocument.Execute += new System.EventHandler(this.actSaveCZGDocument_Execute);
            this.actSaveCZGDocument.Update += new System.EventHandler(this.actSaveCZGDocument_Update);
            // 
            // actSendBug
            // 
            this.actSendBug.Image = global::Melrevio.CZGGenerator.Properties.Resources.send;
            resources.ApplyResources(this.actSendBug, "actSendBug");
            this.actSendBug.Execute += new System.EventHandler(this.actSendBug_Execute);
            // 
            // actionSyncIec61850Model
            // 
            this.actionSyncIec61850Model.Execute += new System.EventHandler(this.actionSyncIec61850Model_Execute);
            this.actionSyncIec61850Model.Update += new System.EventHandler(this.actionSyncIec61850Model_Update);
            // 
            // actEnableFlexLogic
            // 
            resources.ApplyResources(this.actEnableFlexLogic, "actEnableFlexLogic");
            this.actEnableFlexLogic.Execute += new System.EventHandler(this.actEnableFlexLogic_Execute);
            this.actEnableFlexLogic.Update += new System.EventHandler(this.actEnableFlexLogic_Update);
            // 
            // actEnableHardLogic
            // 
            this.actEnableHardLogic.Execute += new System.EventHandler(this.actEnableHardLogic_Execute);
            // 
            // actExecuteCzgConfigDiagnosticBitsEditor
            // 
            this.actExecuteCzgConfigDiagnosticBitsEditor.Image = global::Melrevio.CZGGenerator.Properties.Resources.DiagnosticToBlock;
            resources.ApplyResources(this.actExecuteCzgConfigDiagnosticBitsEditor, "actExecuteCzgConfigDiagnosticBitsEditor");
            this.actExecuteCzgConfigDiagnosticBitsEditor.Execute += new System.EventHandler(this.actExecuteCzgConfigDiagnosticBitsEditor_Execute);
            this.actExecuteCzgConfigDiagnosticBitsEditor.Update += new System.EventHandler(this.actExecuteCzgConfigDiagnosticBitsEditor_Update);
            // 
            // actExecuteCzgConfigCallIzmEditor
            // 
            this.actExecuteCzgConfigCallIzmEditor.Image = global::Melrevio.CZGGenerator.Properties.Resources.ShIzmZa;
            resources.ApplyResources(this.actExecuteCzgConfigCallIzmEditor, "actExecuteCzgConfigCallIzmEditor");
            this.actExecuteCzgConfigCallIzmEditor.Execute += new System.EventHandler(this.actExecuteCzgConfigCallIzmEditor_Execute);
            this.actExecuteCzgConfigCallIzmEditor.Update += new System.EventHandler(this.actExecuteCzgConfigCallIzmEditor_Update);
            // 
            // actExecuteCzgConfigImosListEditor
            // 
            this.actExecuteCzgConfigImosListEditor.Image = global::Melrevio.CZGGenerator.Properties.Resources.IMOSInputEditor;
            resources.ApplyResources(this.actExecuteCzgConfigImosListEditor, "actExecuteCzgConfigImosListEditor");
            this.actExecuteCzgConfigImosListEditor.Execute += new System.EventHandler(this.actExecuteCzgConfigImosListEditor_Execute);
            this.actExecuteCzgConfigImosListEditor.Update += new System.EventHandler(this.actExecuteCzgConfigImosListEditor_Update);
            // 
            // actImportDataFromShkafInputTable
            // 
            resources.ApplyResources(this.actImportDataFromShkafInputTable, "actImportDataFromShkafInputTable");
            this.actImportDataFromShkafInputTable.Execute += new System.EventHandler(this.actImportDataFromShkafInputTable_Execute);
            this.actImportDataFromShkafInputTable.Update += new System.EventHandler(this.actImportDataFromShkafInputTable_Update);
            // 
            // actImportData61850
            // 
            resources.ApplyResources(this.actImportData61850, "actImportData61850");
            this.actImportData61850.Execute += new System.EventHandler(this.actImportData61850_Execute);
            // 
            // actNoSortTree
            // 
            resources.ApplyResources(this.actNoSortTree, "actNoSortTree");
            this.actNoSortTree.Execute += new System.EventHandler(this.actNoSortTree_Execute);
            // 
            // actSortTreeByFuncGroup
            // 
            resources.ApplyResources(this.actSortTreeByFuncGroup, "actSortTreeByFuncGroup");
            this.actSortTreeByFuncGroup.Execute += new System.EventHandler(this.actNoSortTree_Execute);
            // 
            // actOnOffGrid
            // 
            this.actOnOffGrid.CheckOnClick = true;
            resources.ApplyResources(this.actOnOffGrid, "actOnOffGrid");
            this.actOnOffGrid.Execute += new System.EventHandler(this.actOnOffGrid_Execute);
            this.actOnOffGrid.Update += new System.EventHandler(this.actOnOffGrid_Update);
            // 
            // actHideElements
            // 
            resources.ApplyResources(this.actHideElements, "actHideElements");
            this.actHideElements.Execute += new System.EventHandler(this.actHideElements_Execute);
            this.actHideElements.Update += new System.EventHandler(this.actHideElements_Update);
            // 
            // actDocumentUndo
            // 
            this.actDocumentUndo.Image = global::Melrevio.CZGGenerator.Properties.Resources.Undo;
            resources.ApplyResources(this.actDocumentUndo, "actDocumentUndo");
            this.actDocumentUndo.Execute += new System.EventHandler(this.actDocumentUndo_Execute);
            this.actDocumentUndo.Update += new System.EventHandler(this.actDocumentUndo_Update);
            // 
            // actDocumentRedo
            // 
            this.actDocumentRedo.Image = global::Melrevio.CZGGenerator.Properties.Resources.Redo;
            resources.ApplyResources(this.actDocumentRedo, "actDocumentRedo");
            this.actDocumentRedo.Execute += new System.EventHandler(this.actDocumentRedo_Execute);
            this.actDocumentRedo.Update += new System.EventHandler(this.actDocumentRedo_Update);
            // 
            // actOnOffbackup
            // 
            this.actOnOffbackup.Image = global::Melrevio.CZGGenerator.Properties.Resources.close;
            resources.ApplyResources(this.actOnOffbackup, "actOnOffbackup");
            this.actOnOffbackup.Execute += new System.EventHandler(this.actOnOffbackup_Execute);
            this.actOnOffbackup.Update += new System.EventHandler(this.actOnOffbackup_Update);
            // 
            // actEnterLog
            // 
            this.actEnterLog.Image = global::Melrevio.CZGGenerator.Properties.Resources.Settings;
            resources.ApplyResources(this.actEnterLog, "actEnterLog");
            this.actEnterLog.Execute += new System.EventHandler(this.actEnterLog_Execute);
            this.actEnterLog.Update += new System.EventHandler(this.actEnterLog_Update);
            // 
            // actGenerateTestProtocols
            // 
            resources.ApplyResources(this.actGenerateTestProtocols, "actGenerateTestProtocols");
            this.actGenerateTestProtocols.Execute += new System.EventHandler(this.actGenerateTestProtocols_Execute);
            // 
            // actGenerateProtocol103DataExcelReport
            // 
            this.actGenerateProtocol103DataExcelReport.Image = global::Melrevio.CZGGenerator.Properties.Resources.Excel;
            this.actGenerateProtocol103DataExcelReport.Execute += new System.EventHandler(this.actGenerateProtocol103DataExcelReport_Execute);
            this.actGenerateProtocol103DataExcelReport.Update += new System.EventHandler(this.actGenerateProtocol103DataExcelReport_Update);
            // 
            // actImportLogic
            // 
            resources.ApplyResources(this.actImportLogic, "actImportLogic");
            this.actImportLogic.Execute += new System.EventHandler(this.actImportLogic_Execute);
            this.actImportLogic.Update += new System.EventHandler(this.actImportLogic_Update);
            // 
            // AutoSaveTimer
            // 
            this.AutoSaveTimer.Interval = 20000;
            this.AutoSaveTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // _cabinetInputsTableImportService
            // 
            this._cabinetInputsTableImportService.ExecuteStarted += new System.EventHandler(this.ShkafInputsTableImportService_StartExecute);
            this._cabinetInputsTableImportService.ExecuteCompleted += new System.EventHandler<Melrevio.CzgServices.CZGImport.ShkafInputsTableImportCompletedEventArgs>(this.shkafInputsTableImportService_ExecuteCompleted);
            this._cabinetInputsTableImportService.ExecuteProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ShkafInputsTableImportService_ExecuteProgressChanged);
            // 
            // tmrLicenseUpdater
            // 
            this.tmrLicenseUpdater.Enabled = true;
            this.tmrLicenseUpdater.Interval = 300000;
            this.tmrLicenseUpdater.Tick += new System.EventHandler(this.tmrLicenseUpdater_Tick);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.menuStripMain);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "MainForm";
            this.TransparencyKey = System.Drawing.Color.White;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStripReports.ResumeLayout(false);
            this.toolStripReports.PerformLayout();
            this.toolStripFile.ResumeLayout(false);
            this.toolStripFile.PerformLayout();
            this.toolStripFlexLogic.ResumeLayout(false);
            this.toolStripFlexLogic.PerformLayout();
            this.toolStripCzgConfig.ResumeLayout(false);
            this.toolStripCzgConfig.PerformLayout();
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
