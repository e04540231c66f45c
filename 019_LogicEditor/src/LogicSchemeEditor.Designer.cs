using System.Drawing.Printing;
using System.Windows.Forms;

using Crad.Windows.Forms.Actions;
using WeifenLuo.WinFormsUI.Docking;

namespace LogicEditor
{
    partial class LogicSchemeEditor
    {
        #region Vars

        protected string _path;
        private MenuStrip menuStripElementEditor;
        private ToolStripMenuItem toolStripMenuItemScheme;
        private System.Windows.Forms.SaveFileDialog saveFileDialogSaveElement;
        private System.Windows.Forms.OpenFileDialog openFileDialogOpenElement;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItemLoad;
        private ToolStripMenuItem toolStripMenuItemSaveSchemeAs;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem toolStripMenuItemCreateLogic8;
        private ToolStripMenuItem toolStripMenuItemEdit;
        private ToolStripMenuItem toolStripMenuItemUndo;
        private ToolStripMenuItem toolStripMenuItemRedo;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem toolStripMenuItemCopyToBuffer;
        private ToolStripMenuItem toolStripMenuItemCut;
        private ToolStripMenuItem toolStripMenuItemPasteFromBuffer;
        private ToolStripMenuItem toolStripMenuItemDeleteElement;
        private ToolStripMenuItem tlStrpMnuItmFindLogicElement;
        private ToolStripMenuItem toolStripMenuItemKind;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemEmulationMode;
        private ToolStripMenuItem toolStripMenuItemPanelConnectors;
        private ToolStripMenuItem toolStripMenuItemService;
        private ToolStripMenuItem toolStripMenuItemClear;
        private ToolStripMenuItem toolStripMenuItemProtectProperties;
        private ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actCopySelectedElements;
        private Crad.Windows.Forms.Actions.Action actCutSelectedElements;
        private Crad.Windows.Forms.Actions.Action actPasteElementsFromBuffer;
        private Crad.Windows.Forms.Actions.Action actDeleteSelectedElements;
        private ToolStripMenuItem toolStripMenuItemBlockSVAutoConnnect;
        private FontDialog fontDialog;
        private ToolStripMenuItem toolStripMenuItemFontDialog;
        private ColorDialog colorDialog;
        private System.Windows.Forms.Panel panelNotConnectedConnectors;
        private System.Windows.Forms.Panel panelConnectorsData;
        private System.Windows.Forms.DataGridView dataGridViewNotUseConnectors;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnNotUse;
        private System.Windows.Forms.DataGridViewLinkColumn Column1;
        private ToolStripMenuItem toolStripMenuItemCompileAs;
        private ToolStripMenuItem toolStripMenuItemCompile;
        internal System.Windows.Forms.ToolStrip toolStripElementEditor;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopyElement;
        private System.Windows.Forms.ToolStripButton toolStripButtonCutElement;
        private System.Windows.Forms.ToolStripButton toolStripButtonPasteElement;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteElement;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonEmulateScheme;
        private System.Windows.Forms.ToolStripButton toolStripButtonCompileScheme;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefreshScheme;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tlStrpCmbBxSchemeScale;
        private System.Windows.Forms.ToolStripLabel tsLabelSearchBy;
        private System.Windows.Forms.ToolStripComboBox tSCboxSearchBy;
        private System.Windows.Forms.ToolStripButton tsbFullParity;
        private System.Windows.Forms.ToolStripButton tsBtnFindPrev;
        private System.Windows.Forms.ToolStripTextBox tstTBSearch;
        private System.Windows.Forms.ToolStripButton tstBtnSearch;
        private System.Windows.Forms.ToolStripButton tsBtnFindNext;
        private System.Windows.Forms.ToolStripLabel tsLabelPeriod;
        private System.Windows.Forms.ToolStripLabel tsLabelAccuracy;
        private System.Windows.Forms.ToolStripComboBox tsCBAccuracy;
        private ToolStrip toolStripNotConnectedConnectors;
        private ToolStripLabel toolStripLabelConnectors;
        private ToolStripButton toolStripButtonCloseNotconnPanel;
        private ToolStripButton toolStripButtonCheckAll;
        private Panel pnScheme;
        private LogicSchemeCanvas panelCanvas;
        private System.Windows.Forms.Splitter splitterScheme_Conn;
        private System.Windows.Forms.StatusStrip statusStripScheme;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelScheme;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelText;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarScheme;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerEmulation;
        private ToolStripMenuItem toolStripMenuItemShowHideLine;
        private Crad.Windows.Forms.Actions.Action createUserElementFromSelectionAction;
        private ToolStripMenuItem toolStripMenuItemCreateUserElement;
        private Crad.Windows.Forms.Actions.Action addElementUserElementSelectionAction;
        private ToolStripMenuItem toolStripMenuAddElementToUserElement;
        private ToolStripSeparator toolStripSeparatorBeforeSubSystem;
        private ToolStripMenuItem toolStripMenuItemAddSusbsystem;
        private ToolStripMenuItem toolStripMenuItemPackToProtect;
        private ToolStripMenuItem toolStripMenuItemPackToComplexElem;
        private ToolStripMenuItem toolStripMenuItemOpenSubsystem;
        private ToolStripMenuItem tlSrpMnuItmChangeProtect;
        private ToolStripSeparator toolStripSeparatorBeforeLibrary;
        private ToolStripMenuItem toolStripMenuItemAddToLibrary;
        private ToolStripMenuItem toolStripMenuItemAddToUserLibrary;
        private ToolStripSeparator toolStripSeparatorBeforeXAlign;
        private ToolStripMenuItem toolStripMenuItemAlignLeft;
        private ToolStripMenuItem toolStripMenuItemAlignCenter;
        private ToolStripMenuItem toolStripMenuItemAlignRight;
        private ToolStripSeparator toolStripSeparatorBeforeYAlign;
        private ToolStripMenuItem toolStripMenuItemAlignTop;
        private ToolStripMenuItem toolStripMenuItemAlignMiddle;
        private ToolStripMenuItem toolStripMenuItemAlignBottom;
        private ToolStripMenuItem toolStripMenuItemEditSettings;
        private ToolStripMenuItem toolStripMenuItemSetProtection;
        private ToolStripMenuItem toolStripMenuItemResetProtection;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemIncreaseWidth;
        private ToolStripMenuItem toolStripMenuItemDecreaseWidth;
        private ToolStripMenuItem toolStripMenuItemIncreaseHeight;
        private ToolStripMenuItem toolStripMenuItemDecreaseHeight;
        private ToolStripMenuItem toolStripMenuItemPasteSpecialElement;
        private ToolStripMenuItem toolStripMenuItemRefresh;
        private ToolStripMenuItem toolStripMenuAddLogicElementInput;
        private ToolStripMenuItem toolStripMenuDeleteLogicElementInput;
        private ToolStripMenuItem toolStripMenuItemCanvas;
        private ToolStripMenuItem toolStripMenuItemPrintSettings;
        private ToolStripMenuItem ToolStripMenuItemPrint;
        private PrintDialog printDialog2;
        private PrintDocument printDocument2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ToolStripMenuItem toolStripMenuItemReplaceElement;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItemDeleteContext;
        private ToolStripButton tsbNumeringWhenCopy;
        private ToolStripMenuItem toolStripMenuItemRenameFrame;
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicSchemeEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStripElementEditor = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemScheme = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveSchemeAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCreateLogic8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCanvas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemIncreaseWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDecreaseWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemIncreaseHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDecreaseHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCopyToBuffer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPasteFromBuffer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpMnuItmFindLogicElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemKind = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPanelConnectors = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemEmulationMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCompile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCompileAs = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialogSaveElement = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogOpenElement = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStripBasePrimitive = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemProtectProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBlockSVAutoConnnect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFontDialog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopyElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCutToBuffer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPasteElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPasteSpecialElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteContext = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShowHideLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorBeforeSubSystem = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAddSusbsystem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPackToProtect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPackToComplexElem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenSubsystem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlSrpMnuItmChangeProtect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorBeforeLibrary = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAddToLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReplaceElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorBeforeXAlign = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignRight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorBeforeYAlign = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAlignTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignMiddle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuAddLogicElementInput = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDeleteLogicElementInput = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrintSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCreateUserElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuAddElementToUserElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddToUserLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEditSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetProtection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemResetProtection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRenameFrame = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.panelNotConnectedConnectors = new System.Windows.Forms.Panel();
            this.panelConnectorsData = new System.Windows.Forms.Panel();
            this.dataGridViewNotUseConnectors = new System.Windows.Forms.DataGridView();
            this.ColumnNotUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.contextMenuStripNotUseConnectors = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripNotConnectedConnectors = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCloseNotconnPanel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCheckAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelConnectors = new System.Windows.Forms.ToolStripLabel();
            this.toolStripElementEditor = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCopyElement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCutElement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPasteElement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteElement = new System.Windows.Forms.ToolStripButton();
            this.tsbNumeringWhenCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEmulateScheme = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCompileScheme = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefreshScheme = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tlStrpCmbBxSchemeScale = new System.Windows.Forms.ToolStripComboBox();
            this.tsLabelSearchBy = new System.Windows.Forms.ToolStripLabel();
            this.tSCboxSearchBy = new System.Windows.Forms.ToolStripComboBox();
            this.tsbFullParity = new System.Windows.Forms.ToolStripButton();
            this.tsBtnFindPrev = new System.Windows.Forms.ToolStripButton();
            this.tstTBSearch = new System.Windows.Forms.ToolStripTextBox();
            this.tstBtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsBtnFindNext = new System.Windows.Forms.ToolStripButton();
            this.tsLabelPeriod = new System.Windows.Forms.ToolStripLabel();
            this.tsLabelAccuracy = new System.Windows.Forms.ToolStripLabel();
            this.tsCBAccuracy = new System.Windows.Forms.ToolStripComboBox();
            this.splitterScheme_Conn = new System.Windows.Forms.Splitter();
            this.statusStripScheme = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelScheme = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarScheme = new System.Windows.Forms.ToolStripProgressBar();
            this.timerEmulation = new System.Windows.Forms.Timer(this.components);
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actCopySelectedElements = new Crad.Windows.Forms.Actions.Action();
            this.actCutSelectedElements = new Crad.Windows.Forms.Actions.Action();
            this.actPasteElementsFromBuffer = new Crad.Windows.Forms.Actions.Action();
            this.actDeleteSelectedElements = new Crad.Windows.Forms.Actions.Action();
            this.createUserElementFromSelectionAction = new Crad.Windows.Forms.Actions.Action();
            this.addElementUserElementSelectionAction = new Crad.Windows.Forms.Actions.Action();
            this.printDialog2 = new System.Windows.Forms.PrintDialog();
            this.printDocument2 = new System.Drawing.Printing.PrintDocument();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnScheme = new ScrolledPanel();
            this.panelCanvas = new LogicSchemeCanvas();
            this.menuStripElementEditor.SuspendLayout();
            this.contextMenuStripBasePrimitive.SuspendLayout();
            this.panelNotConnectedConnectors.SuspendLayout();
            this.panelConnectorsData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNotUseConnectors)).BeginInit();
            this.contextMenuStripNotUseConnectors.SuspendLayout();
            this.toolStripNotConnectedConnectors.SuspendLayout();
            this.toolStripElementEditor.SuspendLayout();
            this.statusStripScheme.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.pnScheme.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripElementEditor
            // 
            this.menuStripElementEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemScheme,
            this.toolStripMenuItemCanvas,
            this.toolStripMenuItemEdit,
            this.toolStripMenuItemKind,
            this.toolStripMenuItemService});
            this.menuStripElementEditor.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.menuStripElementEditor, "menuStripElementEditor");
            this.menuStripElementEditor.Name = "menuStripElementEditor";
            // 
            // toolStripMenuItemScheme
            // 
            this.toolStripMenuItemScheme.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.toolStripMenuItemLoad,
            this.toolStripMenuItemSaveSchemeAs,
            this.toolStripSeparator7,
            this.toolStripMenuItemCreateLogic8});
            this.toolStripMenuItemScheme.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.toolStripMenuItemScheme.Name = "toolStripMenuItemScheme";
            resources.ApplyResources(this.toolStripMenuItemScheme, "toolStripMenuItemScheme");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator2.MergeIndex = 2;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItemLoad
            // 
            this.toolStripMenuItemLoad.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemLoad.MergeIndex = 3;
            this.toolStripMenuItemLoad.Name = "toolStripMenuItemLoad";
            resources.ApplyResources(this.toolStripMenuItemLoad, "toolStripMenuItemLoad");
            this.toolStripMenuItemLoad.Click += new System.EventHandler(this.toolStripMenuItemLoad_Click);
            // 
            // toolStripMenuItemSaveSchemeAs
            // 
            this.toolStripMenuItemSaveSchemeAs.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemSaveSchemeAs.MergeIndex = 5;
            this.toolStripMenuItemSaveSchemeAs.Name = "toolStripMenuItemSaveSchemeAs";
            resources.ApplyResources(this.toolStripMenuItemSaveSchemeAs, "toolStripMenuItemSaveSchemeAs");
            this.toolStripMenuItemSaveSchemeAs.Click += new System.EventHandler(this.toolStripMenuItemSaveElement_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator7.MergeIndex = 6;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripMenuItemCreateLogic8
            // 
            this.toolStripMenuItemCreateLogic8.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemCreateLogic8.MergeIndex = 8;
            this.toolStripMenuItemCreateLogic8.Name = "toolStripMenuItemCreateLogic8";
            resources.ApplyResources(this.toolStripMenuItemCreateLogic8, "toolStripMenuItemCreateLogic8");
            this.toolStripMenuItemCreateLogic8.Click += new System.EventHandler(this.toolStripMenuItemCreateLogic8_Click);
            // 
            // toolStripMenuItemCanvas
            // 
            this.toolStripMenuItemCanvas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemIncreaseWidth,
            this.toolStripMenuItemDecreaseWidth,
            this.toolStripMenuItemIncreaseHeight,
            this.toolStripMenuItemDecreaseHeight});
            this.toolStripMenuItemCanvas.Name = "toolStripMenuItemCanvas";
            resources.ApplyResources(this.toolStripMenuItemCanvas, "toolStripMenuItemCanvas");
            // 
            // toolStripMenuItemIncreaseWidth
            // 
            this.toolStripMenuItemIncreaseWidth.Name = "toolStripMenuItemIncreaseWidth";
            resources.ApplyResources(this.toolStripMenuItemIncreaseWidth, "toolStripMenuItemIncreaseWidth");
            // 
            // toolStripMenuItemDecreaseWidth
            // 
            this.toolStripMenuItemDecreaseWidth.Name = "toolStripMenuItemDecreaseWidth";
            resources.ApplyResources(this.toolStripMenuItemDecreaseWidth, "toolStripMenuItemDecreaseWidth");
            // 
            // toolStripMenuItemIncreaseHeight
            // 
            this.toolStripMenuItemIncreaseHeight.Name = "toolStripMenuItemIncreaseHeight";
            resources.ApplyResources(this.toolStripMenuItemIncreaseHeight, "toolStripMenuItemIncreaseHeight");
            // 
            // toolStripMenuItemDecreaseHeight
            // 
            this.toolStripMenuItemDecreaseHeight.Name = "toolStripMenuItemDecreaseHeight";
            resources.ApplyResources(this.toolStripMenuItemDecreaseHeight, "toolStripMenuItemDecreaseHeight");
            // 
            // toolStripMenuItemEdit
            // 
            this.toolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUndo,
            this.toolStripMenuItemRedo,
            this.toolStripSeparator6,
            this.toolStripMenuItemCopyToBuffer,
            this.toolStripMenuItemCut,
            this.toolStripMenuItemPasteFromBuffer,
            this.toolStripMenuItemDeleteElement,
            this.toolStripMenuItemClear,
            this.tlStrpMnuItmFindLogicElement});
            this.toolStripMenuItemEdit.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemEdit.MergeIndex = 1;
            this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
            resources.ApplyResources(this.toolStripMenuItemEdit, "toolStripMenuItemEdit");
            // 
            // toolStripMenuItemUndo
            // 
            resources.ApplyResources(this.toolStripMenuItemUndo, "toolStripMenuItemUndo");
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.toolStripMenuItemUndo_Click);
            // 
            // toolStripMenuItemRedo
            // 
            resources.ApplyResources(this.toolStripMenuItemRedo, "toolStripMenuItemRedo");
            this.toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            this.toolStripMenuItemRedo.Click += new System.EventHandler(this.toolStripMenuItemRedo_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripMenuItemCopyToBuffer
            // 
            this.actionList1.SetAction(this.toolStripMenuItemCopyToBuffer, this.actCopySelectedElements);
            this.toolStripMenuItemCopyToBuffer.Image = global::LogicEditor.Properties.Resources.ImgCopy;
            resources.ApplyResources(this.toolStripMenuItemCopyToBuffer, "toolStripMenuItemCopyToBuffer");
            this.toolStripMenuItemCopyToBuffer.Name = "toolStripMenuItemCopyToBuffer";
            // 
            // toolStripMenuItemCut
            // 
            this.actionList1.SetAction(this.toolStripMenuItemCut, this.actCutSelectedElements);
            this.toolStripMenuItemCut.Image = global::LogicEditor.Properties.Resources.ImgCut;
            resources.ApplyResources(this.toolStripMenuItemCut, "toolStripMenuItemCut");
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            // 
            // toolStripMenuItemPasteFromBuffer
            // 
            this.actionList1.SetAction(this.toolStripMenuItemPasteFromBuffer, this.actPasteElementsFromBuffer);
            this.toolStripMenuItemPasteFromBuffer.Image = global::LogicEditor.Properties.Resources.ImgPaste;
            resources.ApplyResources(this.toolStripMenuItemPasteFromBuffer, "toolStripMenuItemPasteFromBuffer");
            this.toolStripMenuItemPasteFromBuffer.Name = "toolStripMenuItemPasteFromBuffer";
            // 
            // toolStripMenuItemDeleteElement
            // 
            this.actionList1.SetAction(this.toolStripMenuItemDeleteElement, this.actDeleteSelectedElements);
            this.toolStripMenuItemDeleteElement.Image = global::LogicEditor.Properties.Resources.ImgDelete;
            resources.ApplyResources(this.toolStripMenuItemDeleteElement, "toolStripMenuItemDeleteElement");
            this.toolStripMenuItemDeleteElement.Name = "toolStripMenuItemDeleteElement";
            // 
            // toolStripMenuItemClear
            // 
            resources.ApplyResources(this.toolStripMenuItemClear, "toolStripMenuItemClear");
            this.toolStripMenuItemClear.Name = "toolStripMenuItemClear";
            this.toolStripMenuItemClear.Click += new System.EventHandler(this.toolStripMenuItemClear_Click);
            // 
            // tlStrpMnuItmFindLogicElement
            // 
            this.tlStrpMnuItmFindLogicElement.Name = "tlStrpMnuItmFindLogicElement";
            resources.ApplyResources(this.tlStrpMnuItmFindLogicElement, "tlStrpMnuItmFindLogicElement");
            this.tlStrpMnuItmFindLogicElement.Click += new System.EventHandler(this.ToolStripItemFindElementClick);
            // 
            // toolStripMenuItemKind
            // 
            this.toolStripMenuItemKind.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPanelConnectors});
            this.toolStripMenuItemKind.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.toolStripMenuItemKind.Name = "toolStripMenuItemKind";
            resources.ApplyResources(this.toolStripMenuItemKind, "toolStripMenuItemKind");
            // 
            // toolStripMenuItemPanelConnectors
            // 
            this.toolStripMenuItemPanelConnectors.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemPanelConnectors.MergeIndex = 2;
            this.toolStripMenuItemPanelConnectors.Name = "toolStripMenuItemPanelConnectors";
            resources.ApplyResources(this.toolStripMenuItemPanelConnectors, "toolStripMenuItemPanelConnectors");
            this.toolStripMenuItemPanelConnectors.Click += new System.EventHandler(this.toolStripMenuItemPanelConnectors_Click);
            // 
            // toolStripMenuItemService
            // 
            this.toolStripMenuItemService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.toolStripMenuItemEmulationMode,
            this.toolStripMenuItemCompile,
            this.toolStripMenuItemCompileAs});
            this.toolStripMenuItemService.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.toolStripMenuItemService.Name = "toolStripMenuItemService";
            resources.ApplyResources(this.toolStripMenuItemService, "toolStripMenuItemService");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator1.MergeIndex = 2;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemEmulationMode
            // 
            this.toolStripMenuItemEmulationMode.CheckOnClick = true;
            resources.ApplyResources(this.toolStripMenuItemEmulationMode, "toolStripMenuItemEmulationMode");
            this.toolStripMenuItemEmulationMode.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemEmulationMode.MergeIndex = 3;
            this.toolStripMenuItemEmulationMode.Name = "toolStripMenuItemEmulationMode";
            this.toolStripMenuItemEmulationMode.Click += new System.EventHandler(this.toolStripMenuItemEmulationMode_Click);
            // 
            // toolStripMenuItemCompile
            // 
            resources.ApplyResources(this.toolStripMenuItemCompile, "toolStripMenuItemCompile");
            this.toolStripMenuItemCompile.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemCompile.MergeIndex = 4;
            this.toolStripMenuItemCompile.Name = "toolStripMenuItemCompile";
            this.toolStripMenuItemCompile.Click += new System.EventHandler(this.toolStripMenuItemCompile_Click);
            // 
            // toolStripMenuItemCompileAs
            // 
            this.toolStripMenuItemCompileAs.Name = "toolStripMenuItemCompileAs";
            resources.ApplyResources(this.toolStripMenuItemCompileAs, "toolStripMenuItemCompileAs");
            this.toolStripMenuItemCompileAs.Click += new System.EventHandler(this.toolStripMenuItemCompileAs_Click);
            // 
            // saveFileDialogSaveElement
            // 
            resources.ApplyResources(this.saveFileDialogSaveElement, "saveFileDialogSaveElement");
            // 
            // openFileDialogOpenElement
            // 
            this.openFileDialogOpenElement.FileName = "example";
            resources.ApplyResources(this.openFileDialogOpenElement, "openFileDialogOpenElement");
            this.openFileDialogOpenElement.FilterIndex = 3;
            // 
            // contextMenuStripBasePrimitive
            // 
            this.contextMenuStripBasePrimitive.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProtectProperties,
            this.toolStripMenuItemBlockSVAutoConnnect,
            this.toolStripMenuItemFontDialog,
            this.toolStripMenuItemCopyElement,
            this.toolStripMenuItemCutToBuffer,
            this.toolStripMenuItemPasteElement,
            this.toolStripMenuItemPasteSpecialElement,
            this.toolStripMenuItemDeleteContext,
            this.toolStripMenuItemShowHideLine,
            this.toolStripSeparatorBeforeSubSystem,
            this.toolStripMenuItemAddSusbsystem,
            this.toolStripMenuItemPackToProtect,
            this.toolStripMenuItemPackToComplexElem,
            this.toolStripMenuItemOpenSubsystem,
            this.tlSrpMnuItmChangeProtect,
            this.toolStripSeparatorBeforeLibrary,
            this.toolStripMenuItemAddToLibrary,
            this.toolStripMenuItemReplaceElement,
            this.toolStripSeparatorBeforeXAlign,
            this.toolStripMenuItemAlignLeft,
            this.toolStripMenuItemAlignCenter,
            this.toolStripMenuItemAlignRight,
            this.toolStripSeparatorBeforeYAlign,
            this.toolStripMenuItemAlignTop,
            this.toolStripMenuItemAlignMiddle,
            this.toolStripMenuItemAlignBottom,
            this.toolStripSeparator3,
            this.toolStripMenuAddLogicElementInput,
            this.toolStripMenuDeleteLogicElementInput,
            this.toolStripMenuItemPrintSettings,
            this.ToolStripMenuItemPrint,
            this.toolStripSeparator4,
            this.toolStripMenuItemCreateUserElement,
            this.toolStripMenuAddElementToUserElement,
            this.toolStripMenuItemAddToUserLibrary,
            this.toolStripMenuItemEditSettings,
            this.toolStripMenuItemSetProtection,
            this.toolStripMenuItemResetProtection,
            this.toolStripMenuItemRenameFrame});
            this.contextMenuStripBasePrimitive.Name = "contextMenuStripBasePrimitive";
            resources.ApplyResources(this.contextMenuStripBasePrimitive, "contextMenuStripBasePrimitive");
            this.contextMenuStripBasePrimitive.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripBasePrimitive_Opening);
            // 
            // toolStripMenuItemProtectProperties
            // 
            this.toolStripMenuItemProtectProperties.Name = "toolStripMenuItemProtectProperties";
            resources.ApplyResources(this.toolStripMenuItemProtectProperties, "toolStripMenuItemProtectProperties");
            this.toolStripMenuItemProtectProperties.Click += new System.EventHandler(this.toolStripMenuItemLogicSchemeElementProperties_Click);
            // 
            // toolStripMenuItemBlockSVAutoConnnect
            // 
            this.toolStripMenuItemBlockSVAutoConnnect.Name = "toolStripMenuItemBlockSVAutoConnnect";
            resources.ApplyResources(this.toolStripMenuItemBlockSVAutoConnnect, "toolStripMenuItemBlockSVAutoConnnect");
            this.toolStripMenuItemBlockSVAutoConnnect.Click += new System.EventHandler(this.toolStripMenuItemBlockSVAutoConnnect_Click);
            // 
            // toolStripMenuItemFontDialog
            // 
            this.toolStripMenuItemFontDialog.Name = "toolStripMenuItemFontDialog";
            resources.ApplyResources(this.toolStripMenuItemFontDialog, "toolStripMenuItemFontDialog");
            this.toolStripMenuItemFontDialog.Click += new System.EventHandler(this.toolStripMenuItemFontDialog_Click);
            // 
            // toolStripMenuItemCopyElement
            // 
            this.actionList1.SetAction(this.toolStripMenuItemCopyElement, this.actCopySelectedElements);
            this.toolStripMenuItemCopyElement.Image = global::LogicEditor.Properties.Resources.ImgCopy;
            this.toolStripMenuItemCopyElement.Name = "toolStripMenuItemCopyElement";
            resources.ApplyResources(this.toolStripMenuItemCopyElement, "toolStripMenuItemCopyElement");
            // 
            // toolStripMenuItemCutToBuffer
            // 
            this.actionList1.SetAction(this.toolStripMenuItemCutToBuffer, this.actCutSelectedElements);
            this.toolStripMenuItemCutToBuffer.Image = global::LogicEditor.Properties.Resources.ImgCut;
            this.toolStripMenuItemCutToBuffer.Name = "toolStripMenuItemCutToBuffer";
            resources.ApplyResources(this.toolStripMenuItemCutToBuffer, "toolStripMenuItemCutToBuffer");
            // 
            // toolStripMenuItemPasteElement
            // 
            this.actionList1.SetAction(this.toolStripMenuItemPasteElement, this.actPasteElementsFromBuffer);
            this.toolStripMenuItemPasteElement.Image = global::LogicEditor.Properties.Resources.ImgPaste;
            this.toolStripMenuItemPasteElement.Name = "toolStripMenuItemPasteElement";
            resources.ApplyResources(this.toolStripMenuItemPasteElement, "toolStripMenuItemPasteElement");
            // 
            // toolStripMenuItemPasteSpecialElement
            // 
            this.toolStripMenuItemPasteSpecialElement.Image = global::LogicEditor.Properties.Resources.ImgPaste;
            this.toolStripMenuItemPasteSpecialElement.Name = "toolStripMenuItemPasteSpecialElement";
            resources.ApplyResources(this.toolStripMenuItemPasteSpecialElement, "toolStripMenuItemPasteSpecialElement");
            this.toolStripMenuItemPasteSpecialElement.Click += new System.EventHandler(this.toolStripMenuItemPasteSpecialElement_Click);
            // 
            // toolStripMenuItemDeleteContext
            // 
            this.actionList1.SetAction(this.toolStripMenuItemDeleteContext, this.actDeleteSelectedElements);
            this.toolStripMenuItemDeleteContext.Image = global::LogicEditor.Properties.Resources.ImgDelete;
            resources.ApplyResources(this.toolStripMenuItemDeleteContext, "toolStripMenuItemDeleteContext");
            this.toolStripMenuItemDeleteContext.Name = "toolStripMenuItemDeleteContext";
            // 
            // toolStripMenuItemShowHideLine
            // 
            this.toolStripMenuItemShowHideLine.Name = "toolStripMenuItemShowHideLine";
            resources.ApplyResources(this.toolStripMenuItemShowHideLine, "toolStripMenuItemShowHideLine");
            this.toolStripMenuItemShowHideLine.Click += new System.EventHandler(this.toolStripMenuItemShowHideLine_Click);
            // 
            // toolStripSeparatorBeforeSubSystem
            // 
            this.toolStripSeparatorBeforeSubSystem.Name = "toolStripSeparatorBeforeSubSystem";
            resources.ApplyResources(this.toolStripSeparatorBeforeSubSystem, "toolStripSeparatorBeforeSubSystem");
            // 
            // toolStripMenuItemAddSusbsystem
            // 
            this.toolStripMenuItemAddSusbsystem.Name = "toolStripMenuItemAddSusbsystem";
            resources.ApplyResources(this.toolStripMenuItemAddSusbsystem, "toolStripMenuItemAddSusbsystem");
            this.toolStripMenuItemAddSusbsystem.Click += new System.EventHandler(this.toolStripMenuItemOpenSubsystem_Click);
            // 
            // toolStripMenuItemPackToProtect
            // 
            this.toolStripMenuItemPackToProtect.Name = "toolStripMenuItemPackToProtect";
            resources.ApplyResources(this.toolStripMenuItemPackToProtect, "toolStripMenuItemPackToProtect");
            this.toolStripMenuItemPackToProtect.Click += new System.EventHandler(this.toolStripMenuItemPackToProtect_Click);
            // 
            // toolStripMenuItemPackToComplexElem
            // 
            this.toolStripMenuItemPackToComplexElem.Name = "toolStripMenuItemPackToComplexElem";
            resources.ApplyResources(this.toolStripMenuItemPackToComplexElem, "toolStripMenuItemPackToComplexElem");
            // 
            // toolStripMenuItemOpenSubsystem
            // 
            this.toolStripMenuItemOpenSubsystem.Name = "toolStripMenuItemOpenSubsystem";
            resources.ApplyResources(this.toolStripMenuItemOpenSubsystem, "toolStripMenuItemOpenSubsystem");
            this.toolStripMenuItemOpenSubsystem.Click += new System.EventHandler(this.toolStripMenuItemOpenSubsystem_Click);
            // 
            // tlSrpMnuItmChangeProtect
            // 
            this.tlSrpMnuItmChangeProtect.Name = "tlSrpMnuItmChangeProtect";
            resources.ApplyResources(this.tlSrpMnuItmChangeProtect, "tlSrpMnuItmChangeProtect");
            // 
            // toolStripSeparatorBeforeLibrary
            // 
            this.toolStripSeparatorBeforeLibrary.Name = "toolStripSeparatorBeforeLibrary";
            resources.ApplyResources(this.toolStripSeparatorBeforeLibrary, "toolStripSeparatorBeforeLibrary");
            // 
            // toolStripMenuItemAddToLibrary
            // 
            this.toolStripMenuItemAddToLibrary.Name = "toolStripMenuItemAddToLibrary";
            resources.ApplyResources(this.toolStripMenuItemAddToLibrary, "toolStripMenuItemAddToLibrary");
            this.toolStripMenuItemAddToLibrary.Click += new System.EventHandler(this.toolStripMenuItemAddToLibrary_Click);
            // 
            // toolStripMenuItemReplaceElement
            // 
            this.toolStripMenuItemReplaceElement.Name = "toolStripMenuItemReplaceElement";
            resources.ApplyResources(this.toolStripMenuItemReplaceElement, "toolStripMenuItemReplaceElement");
            this.toolStripMenuItemReplaceElement.Click += new System.EventHandler(this.toolStripMenuItemReplaceElement_Click);
            // 
            // toolStripSeparatorBeforeXAlign
            // 
            this.toolStripSeparatorBeforeXAlign.Name = "toolStripSeparatorBeforeXAlign";
            resources.ApplyResources(this.toolStripSeparatorBeforeXAlign, "toolStripSeparatorBeforeXAlign");
            // 
            // toolStripMenuItemAlignLeft
            // 
            this.toolStripMenuItemAlignLeft.Name = "toolStripMenuItemAlignLeft";
            resources.ApplyResources(this.toolStripMenuItemAlignLeft, "toolStripMenuItemAlignLeft");
            this.toolStripMenuItemAlignLeft.Click += new System.EventHandler(this.toolStripMenuItemAlignLeft_Click);
            // 
            // toolStripMenuItemAlignCenter
            // 
            this.toolStripMenuItemAlignCenter.Name = "toolStripMenuItemAlignCenter";
            resources.ApplyResources(this.toolStripMenuItemAlignCenter, "toolStripMenuItemAlignCenter");
            this.toolStripMenuItemAlignCenter.Click += new System.EventHandler(this.toolStripMenuItemAlignCenter_Click);
            // 
            // toolStripMenuItemAlignRight
            // 
            this.toolStripMenuItemAlignRight.Name = "toolStripMenuItemAlignRight";
            resources.ApplyResources(this.toolStripMenuItemAlignRight, "toolStripMenuItemAlignRight");
            this.toolStripMenuItemAlignRight.Click += new System.EventHandler(this.toolStripMenuItemAlignRight_Click);
            // 
            // toolStripSeparatorBeforeYAlign
            // 
            this.toolStripSeparatorBeforeYAlign.Name = "toolStripSeparatorBeforeYAlign";
            resources.ApplyResources(this.toolStripSeparatorBeforeYAlign, "toolStripSeparatorBeforeYAlign");
            // 
            // toolStripMenuItemAlignTop
            // 
            this.toolStripMenuItemAlignTop.Name = "toolStripMenuItemAlignTop";
            resources.ApplyResources(this.toolStripMenuItemAlignTop, "toolStripMenuItemAlignTop");
            this.toolStripMenuItemAlignTop.Click += new System.EventHandler(this.toolStripMenuItemAlignTop_Click);
            // 
            // toolStripMenuItemAlignMiddle
            // 
            this.toolStripMenuItemAlignMiddle.Name = "toolStripMenuItemAlignMiddle";
            resources.ApplyResources(this.toolStripMenuItemAlignMiddle, "toolStripMenuItemAlignMiddle");
            this.toolStripMenuItemAlignMiddle.Click += new System.EventHandler(this.toolStripMenuItemAlignMiddle_Click);
            // 
            // toolStripMenuItemAlignBottom
            // 
            this.toolStripMenuItemAlignBottom.Name = "toolStripMenuItemAlignBottom";
            resources.ApplyResources(this.toolStripMenuItemAlignBottom, "toolStripMenuItemAlignBottom");
            this.toolStripMenuItemAlignBottom.Click += new System.EventHandler(this.toolStripMenuItemAlignBottom_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuAddLogicElementInput
            // 
            this.toolStripMenuAddLogicElementInput.Name = "toolStripMenuAddLogicElementInput";
            resources.ApplyResources(this.toolStripMenuAddLogicElementInput, "toolStripMenuAddLogicElementInput");
            this.toolStripMenuAddLogicElementInput.Click += new System.EventHandler(this.toolStripMenuAddLogicElementInput_Click);
            // 
            // toolStripMenuDeleteLogicElementInput
            // 
            this.toolStripMenuDeleteLogicElementInput.Name = "toolStripMenuDeleteLogicElementInput";
            resources.ApplyResources(this.toolStripMenuDeleteLogicElementInput, "toolStripMenuDeleteLogicElementInput");
            // 
            // toolStripMenuItemPrintSettings
            // 
            this.toolStripMenuItemPrintSettings.Name = "toolStripMenuItemPrintSettings";
            resources.ApplyResources(this.toolStripMenuItemPrintSettings, "toolStripMenuItemPrintSettings");
            this.toolStripMenuItemPrintSettings.Click += new System.EventHandler(this.toolStripMenuItemPrintSettings_Click);
            // 
            // ToolStripMenuItemPrint
            // 
            this.ToolStripMenuItemPrint.Name = "ToolStripMenuItemPrint";
            resources.ApplyResources(this.ToolStripMenuItemPrint, "ToolStripMenuItemPrint");
            this.ToolStripMenuItemPrint.Click += new System.EventHandler(this.ToolStripMenuItemPrint_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripMenuItemCreateUserElement
            // 
            this.actionList1.SetAction(this.toolStripMenuItemCreateUserElement, this.createUserElementFromSelectionAction);
            this.toolStripMenuItemCreateUserElement.Name = "toolStripMenuItemCreateUserElement";
            resources.ApplyResources(this.toolStripMenuItemCreateUserElement, "toolStripMenuItemCreateUserElement");
            // 
            // toolStripMenuAddElementToUserElement
            // 
            this.actionList1.SetAction(this.toolStripMenuAddElementToUserElement, this.addElementUserElementSelectionAction);
            this.toolStripMenuAddElementToUserElement.Name = "toolStripMenuAddElementToUserElement";
            resources.ApplyResources(this.toolStripMenuAddElementToUserElement, "toolStripMenuAddElementToUserElement");
            // 
            // toolStripMenuItemAddToUserLibrary
            // 
            this.toolStripMenuItemAddToUserLibrary.Name = "toolStripMenuItemAddToUserLibrary";
            resources.ApplyResources(this.toolStripMenuItemAddToUserLibrary, "toolStripMenuItemAddToUserLibrary");
            this.toolStripMenuItemAddToUserLibrary.Click += new System.EventHandler(this.toolStripMenuItemAddToUserLibrary_Click);
            // 
            // toolStripMenuItemEditSettings
            // 
            this.toolStripMenuItemEditSettings.Name = "toolStripMenuItemEditSettings";
            resources.ApplyResources(this.toolStripMenuItemEditSettings, "toolStripMenuItemEditSettings");
            this.toolStripMenuItemEditSettings.Click += new System.EventHandler(this.toolStripMenuItemEditSettings_Click);
            // 
            // toolStripMenuItemSetProtection
            // 
            this.toolStripMenuItemSetProtection.Name = "toolStripMenuItemSetProtection";
            resources.ApplyResources(this.toolStripMenuItemSetProtection, "toolStripMenuItemSetProtection");
            this.toolStripMenuItemSetProtection.Click += new System.EventHandler(this.toolStripMenuItemSetProtection_Click);
            // 
            // toolStripMenuItemResetProtection
            // 
            this.toolStripMenuItemResetProtection.Name = "toolStripMenuItemResetProtection";
            resources.ApplyResources(this.toolStripMenuItemResetProtection, "toolStripMenuItemResetProtection");
            this.toolStripMenuItemResetProtection.Click += new System.EventHandler(this.toolStripMenuItemResetProtection_Click);
            // 
            // toolStripMenuItemRenameFrame
            // 
            this.toolStripMenuItemRenameFrame.Name = "toolStripMenuItemRenameFrame";
            resources.ApplyResources(this.toolStripMenuItemRenameFrame, "toolStripMenuItemRenameFrame");
            this.toolStripMenuItemRenameFrame.Click += new System.EventHandler(this.toolStripMenuItemRenameFrame_Click);
            // 
            // fontDialog
            // 
            this.fontDialog.Color = System.Drawing.SystemColors.ControlText;
            // 
            // panelNotConnectedConnectors
            // 
            this.panelNotConnectedConnectors.Controls.Add(this.panelConnectorsData);
            this.panelNotConnectedConnectors.Controls.Add(this.toolStripNotConnectedConnectors);
            resources.ApplyResources(this.panelNotConnectedConnectors, "panelNotConnectedConnectors");
            this.panelNotConnectedConnectors.Name = "panelNotConnectedConnectors";
            // 
            // panelConnectorsData
            // 
            this.panelConnectorsData.BackColor = System.Drawing.SystemColors.Control;
            this.panelConnectorsData.Controls.Add(this.dataGridViewNotUseConnectors);
            resources.ApplyResources(this.panelConnectorsData, "panelConnectorsData");
            this.panelConnectorsData.Name = "panelConnectorsData";
            // 
            // dataGridViewNotUseConnectors
            // 
            this.dataGridViewNotUseConnectors.AllowUserToAddRows = false;
            this.dataGridViewNotUseConnectors.AllowUserToDeleteRows = false;
            this.dataGridViewNotUseConnectors.AllowUserToResizeRows = false;
            this.dataGridViewNotUseConnectors.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewNotUseConnectors.ColumnHeadersVisible = false;
            this.dataGridViewNotUseConnectors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnNotUse,
            this.Column1});
            this.dataGridViewNotUseConnectors.ContextMenuStrip = this.contextMenuStripNotUseConnectors;
            resources.ApplyResources(this.dataGridViewNotUseConnectors, "dataGridViewNotUseConnectors");
            this.dataGridViewNotUseConnectors.Name = "dataGridViewNotUseConnectors";
            this.dataGridViewNotUseConnectors.RowHeadersVisible = false;
            this.dataGridViewNotUseConnectors.TabStop = false;
            this.dataGridViewNotUseConnectors.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNotUseConnectors_CellContentClick);
            this.dataGridViewNotUseConnectors.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNotUseConnectors_CellValueChanged);
            // 
            // ColumnNotUse
            // 
            this.ColumnNotUse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.FormatProvider = new System.Globalization.CultureInfo("ru-RU");
            dataGridViewCellStyle1.NullValue = null;
            this.ColumnNotUse.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.ColumnNotUse, LogicEditor.LogicSchemeEditor.NotUseConnectorBoolColumn);
            this.ColumnNotUse.Name = LogicEditor.LogicSchemeEditor.NotUseConnectorBoolColumn;
            this.ColumnNotUse.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnNotUse.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            // 
            // contextMenuStripNotUseConnectors
            // 
            this.contextMenuStripNotUseConnectors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRefresh});
            this.contextMenuStripNotUseConnectors.Name = "contextMenuStripNotUseConnectors";
            resources.ApplyResources(this.contextMenuStripNotUseConnectors, "contextMenuStripNotUseConnectors");
            // 
            // toolStripMenuItemRefresh
            // 
            this.toolStripMenuItemRefresh.Name = "toolStripMenuItemRefresh";
            resources.ApplyResources(this.toolStripMenuItemRefresh, "toolStripMenuItemRefresh");
            this.toolStripMenuItemRefresh.Click += new System.EventHandler(this.toolStripMenuItemRefresh_Click);
            // 
            // toolStripNotConnectedConnectors
            // 
            this.toolStripNotConnectedConnectors.AllowMerge = false;
            resources.ApplyResources(this.toolStripNotConnectedConnectors, "toolStripNotConnectedConnectors");
            this.toolStripNotConnectedConnectors.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripNotConnectedConnectors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCloseNotconnPanel,
            this.toolStripButtonCheckAll,
            this.toolStripLabelConnectors});
            this.toolStripNotConnectedConnectors.Name = "toolStripNotConnectedConnectors";
            // 
            // toolStripButtonCloseNotconnPanel
            // 
            this.toolStripButtonCloseNotconnPanel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonCloseNotconnPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCloseNotconnPanel.Image = global::LogicEditor.Properties.Resources.ToolStripCloseImage;
            resources.ApplyResources(this.toolStripButtonCloseNotconnPanel, "toolStripButtonCloseNotconnPanel");
            this.toolStripButtonCloseNotconnPanel.Name = "toolStripButtonCloseNotconnPanel";
            this.toolStripButtonCloseNotconnPanel.Click += new System.EventHandler(this.toolStripMenuItemPanelConnectors_Click);
            // 
            // toolStripButtonCheckAll
            // 
            this.toolStripButtonCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCheckAll.Image = global::LogicEditor.Properties.Resources.ImgUnCheck;
            resources.ApplyResources(this.toolStripButtonCheckAll, "toolStripButtonCheckAll");
            this.toolStripButtonCheckAll.Name = "toolStripButtonCheckAll";
            this.toolStripButtonCheckAll.Click += new System.EventHandler(this.toolStripButtonCheckAll_Click);
            // 
            // toolStripLabelConnectors
            // 
            resources.ApplyResources(this.toolStripLabelConnectors, "toolStripLabelConnectors");
            this.toolStripLabelConnectors.Name = "toolStripLabelConnectors";
            // 
            // toolStripElementEditor
            // 
            this.toolStripElementEditor.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripElementEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCopyElement,
            this.toolStripButtonCutElement,
            this.toolStripButtonPasteElement,
            this.toolStripButtonDeleteElement,
            this.tsbNumeringWhenCopy,
            this.toolStripSeparator5,
            this.toolStripButtonEmulateScheme,
            this.toolStripButtonCompileScheme,
            this.toolStripButtonRefreshScheme,
            this.toolStripSeparator8,
            this.toolStripLabel1,
            this.tlStrpCmbBxSchemeScale,
            this.tsLabelSearchBy,
            this.tSCboxSearchBy,
            this.tsbFullParity,
            this.tsBtnFindPrev,
            this.tstTBSearch,
            this.tstBtnSearch,
            this.tsBtnFindNext,
            this.tsLabelPeriod,
            this.tsLabelAccuracy,
            this.tsCBAccuracy});
            resources.ApplyResources(this.toolStripElementEditor, "toolStripElementEditor");
            this.toolStripElementEditor.Name = "toolStripElementEditor";
            // 
            // toolStripButtonCopyElement
            // 
            this.toolStripButtonCopyElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.actionList1.SetAction(this.toolStripButtonCopyElement, this.actCopySelectedElements);
            this.toolStripButtonCopyElement.Image = global::LogicEditor.Properties.Resources.ImgCopy;
            resources.ApplyResources(this.toolStripButtonCopyElement, "toolStripButtonCopyElement");
            this.toolStripButtonCopyElement.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonCopyElement.MergeIndex = 5;
            this.toolStripButtonCopyElement.Name = "toolStripButtonCopyElement";
            // 
            // toolStripButtonCutElement
            // 
            this.toolStripButtonCutElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.actionList1.SetAction(this.toolStripButtonCutElement, this.actCutSelectedElements);
            this.toolStripButtonCutElement.Image = global::LogicEditor.Properties.Resources.ImgCut;
            resources.ApplyResources(this.toolStripButtonCutElement, "toolStripButtonCutElement");
            this.toolStripButtonCutElement.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonCutElement.MergeIndex = 6;
            this.toolStripButtonCutElement.Name = "toolStripButtonCutElement";
            // 
            // toolStripButtonPasteElement
            // 
            this.toolStripButtonPasteElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.actionList1.SetAction(this.toolStripButtonPasteElement, this.actPasteElementsFromBuffer);
            this.toolStripButtonPasteElement.Image = global::LogicEditor.Properties.Resources.ImgPaste;
            resources.ApplyResources(this.toolStripButtonPasteElement, "toolStripButtonPasteElement");
            this.toolStripButtonPasteElement.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonPasteElement.MergeIndex = 7;
            this.toolStripButtonPasteElement.Name = "toolStripButtonPasteElement";
            // 
            // toolStripButtonDeleteElement
            // 
            this.toolStripButtonDeleteElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.actionList1.SetAction(this.toolStripButtonDeleteElement, this.actDeleteSelectedElements);
            this.toolStripButtonDeleteElement.Image = global::LogicEditor.Properties.Resources.ImgDelete;
            resources.ApplyResources(this.toolStripButtonDeleteElement, "toolStripButtonDeleteElement");
            this.toolStripButtonDeleteElement.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonDeleteElement.MergeIndex = 8;
            this.toolStripButtonDeleteElement.Name = "toolStripButtonDeleteElement";
            // 
            // tsbNumeringWhenCopy
            // 
            this.tsbNumeringWhenCopy.Checked = true;
            this.tsbNumeringWhenCopy.CheckOnClick = true;
            this.tsbNumeringWhenCopy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbNumeringWhenCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbNumeringWhenCopy, "tsbNumeringWhenCopy");
            this.tsbNumeringWhenCopy.Name = "tsbNumeringWhenCopy";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator5.MergeIndex = LogicEditor.LogicSchemeEditor.BoundsUsedByLogicSchemeElementsMargin;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripButtonEmulateScheme
            // 
            this.toolStripButtonEmulateScheme.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEmulateScheme.Image = global::LogicEditor.Properties.Resources.ImgSimulate;
            resources.ApplyResources(this.toolStripButtonEmulateScheme, "toolStripButtonEmulateScheme");
            this.toolStripButtonEmulateScheme.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonEmulateScheme.MergeIndex = 16;
            this.toolStripButtonEmulateScheme.Name = "toolStripButtonEmulateScheme";
            this.toolStripButtonEmulateScheme.Click += new System.EventHandler(this.toolStripMenuItemEmulationMode_Click);
            // 
            // toolStripButtonCompileScheme
            // 
            this.toolStripButtonCompileScheme.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCompileScheme.Image = global::LogicEditor.Properties.Resources.ImgCompile;
            resources.ApplyResources(this.toolStripButtonCompileScheme, "toolStripButtonCompileScheme");
            this.toolStripButtonCompileScheme.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonCompileScheme.MergeIndex = 17;
            this.toolStripButtonCompileScheme.Name = "toolStripButtonCompileScheme";
            this.toolStripButtonCompileScheme.Click += new System.EventHandler(this.toolStripMenuItemCompile_Click);
            // 
            // toolStripButtonRefreshScheme
            // 
            this.toolStripButtonRefreshScheme.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefreshScheme.Image = global::LogicEditor.Properties.Resources.ImgRefresh;
            resources.ApplyResources(this.toolStripButtonRefreshScheme, "toolStripButtonRefreshScheme");
            this.toolStripButtonRefreshScheme.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonRefreshScheme.MergeIndex = 18;
            this.toolStripButtonRefreshScheme.Name = "toolStripButtonRefreshScheme";
            this.toolStripButtonRefreshScheme.Click += new System.EventHandler(this.toolStripButtonRefreshScheme_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // tlStrpCmbBxSchemeScale
            // 
            resources.ApplyResources(this.tlStrpCmbBxSchemeScale, "tlStrpCmbBxSchemeScale");
            this.tlStrpCmbBxSchemeScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tlStrpCmbBxSchemeScale.Items.AddRange(new object[] {
            resources.GetString("tlStrpCmbBxSchemeScale.Items"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items1"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items2"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items3"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items4"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items5"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items6"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items7"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items8"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items9"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items10"),
            resources.GetString("tlStrpCmbBxSchemeScale.Items11")});
            this.tlStrpCmbBxSchemeScale.Name = "tlStrpCmbBxSchemeScale";
            this.tlStrpCmbBxSchemeScale.DropDown += new System.EventHandler(this.tlStrpCmbBxSchemeScale_DropDown);
            this.tlStrpCmbBxSchemeScale.SelectedIndexChanged += new System.EventHandler(this.tlStrpCmbBxSchemeScale_SelectedIndexChanged);
            // 
            // tsLabelSearchBy
            // 
            this.tsLabelSearchBy.Name = "tsLabelSearchBy";
            resources.ApplyResources(this.tsLabelSearchBy, "tsLabelSearchBy");
            // 
            // tSCboxSearchBy
            // 
            this.tSCboxSearchBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tSCboxSearchBy.Name = "tSCboxSearchBy";
            resources.ApplyResources(this.tSCboxSearchBy, "tSCboxSearchBy");
            this.tSCboxSearchBy.SelectedIndexChanged += new System.EventHandler(this.tSCboxSearchBy_SelectedIndexChanged);
            // 
            // tsbFullParity
            // 
            this.tsbFullParity.CheckOnClick = true;
            this.tsbFullParity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFullParity.Image = global::LogicEditor.Properties.Resources.match1;
            this.tsbFullParity.Name = "tsbFullParity";
            resources.ApplyResources(this.tsbFullParity, "tsbFullParity");
            // 
            // tsBtnFindPrev
            // 
            this.tsBtnFindPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnFindPrev.Image = global::LogicEditor.Properties.Resources.backward;
            resources.ApplyResources(this.tsBtnFindPrev, "tsBtnFindPrev");
            this.tsBtnFindPrev.Name = "tsBtnFindPrev";
            this.tsBtnFindPrev.Click += new System.EventHandler(this.tsBtnFindPrev_Click);
            // 
            // tstTBSearch
            // 
            resources.ApplyResources(this.tstTBSearch, "tstTBSearch");
            this.tstTBSearch.Name = "tstTBSearch";
            this.tstTBSearch.Enter += new System.EventHandler(this.toolStripTextBox1_Enter);
            this.tstTBSearch.Leave += new System.EventHandler(this.tstTBSearch_Leave);
            this.tstTBSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBox1_KeyDown);
            // 
            // tstBtnSearch
            // 
            this.tstBtnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tstBtnSearch.Image = global::LogicEditor.Properties.Resources.Img_Search;
            resources.ApplyResources(this.tstBtnSearch, "tstBtnSearch");
            this.tstBtnSearch.Name = "tstBtnSearch";
            this.tstBtnSearch.Click += new System.EventHandler(this.tstBtnSearch_Click);
            // 
            // tsBtnFindNext
            // 
            this.tsBtnFindNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnFindNext.Image = global::LogicEditor.Properties.Resources.forward;
            resources.ApplyResources(this.tsBtnFindNext, "tsBtnFindNext");
            this.tsBtnFindNext.Name = "tsBtnFindNext";
            this.tsBtnFindNext.Click += new System.EventHandler(this.tsBtnFindNext_Click);
            // 
            // tsLabelPeriod
            // 
            this.tsLabelPeriod.Name = "tsLabelPeriod";
            resources.ApplyResources(this.tsLabelPeriod, "tsLabelPeriod");
            // 
            // tsLabelAccuracy
            // 
            this.tsLabelAccuracy.Name = "tsLabelAccuracy";
            resources.ApplyResources(this.tsLabelAccuracy, "tsLabelAccuracy");
            // 
            // tsCBAccuracy
            // 
            this.tsCBAccuracy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsCBAccuracy.Items.AddRange(new object[] {
            resources.GetString("tsCBAccuracy.Items"),
            resources.GetString("tsCBAccuracy.Items1"),
            resources.GetString("tsCBAccuracy.Items2"),
            resources.GetString("tsCBAccuracy.Items3"),
            resources.GetString("tsCBAccuracy.Items4"),
            resources.GetString("tsCBAccuracy.Items5"),
            resources.GetString("tsCBAccuracy.Items6"),
            resources.GetString("tsCBAccuracy.Items7")});
            this.tsCBAccuracy.Name = "tsCBAccuracy";
            resources.ApplyResources(this.tsCBAccuracy, "tsCBAccuracy");
            this.tsCBAccuracy.DropDownClosed += new System.EventHandler(this.tsCBAccuracy_DropDownClosed);
            // 
            // splitterScheme_Conn
            // 
            this.splitterScheme_Conn.BackColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.splitterScheme_Conn, "splitterScheme_Conn");
            this.splitterScheme_Conn.Name = "splitterScheme_Conn";
            this.splitterScheme_Conn.TabStop = false;
            // 
            // statusStripScheme
            // 
            this.statusStripScheme.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelScheme,
            this.toolStripStatusLabelText,
            this.toolStripProgressBarScheme});
            resources.ApplyResources(this.statusStripScheme, "statusStripScheme");
            this.statusStripScheme.Name = "statusStripScheme";
            // 
            // toolStripStatusLabelScheme
            // 
            this.toolStripStatusLabelScheme.Name = "toolStripStatusLabelScheme";
            resources.ApplyResources(this.toolStripStatusLabelScheme, "toolStripStatusLabelScheme");
            // 
            // toolStripStatusLabelText
            // 
            this.toolStripStatusLabelText.Name = "toolStripStatusLabelText";
            resources.ApplyResources(this.toolStripStatusLabelText, "toolStripStatusLabelText");
            // 
            // toolStripProgressBarScheme
            // 
            this.toolStripProgressBarScheme.Maximum = 50;
            this.toolStripProgressBarScheme.Name = "toolStripProgressBarScheme";
            resources.ApplyResources(this.toolStripProgressBarScheme, "toolStripProgressBarScheme");
            // 
            // timerEmulation
            // 
            this.timerEmulation.Interval = 1000;
            this.timerEmulation.Tick += new System.EventHandler(this.timerEmulation_Tick);
            // 
            // actionList1
            // 
            this.actionList1.Actions.AddRange(new Crad.Windows.Forms.Actions.Action[] {
            this.actDeleteSelectedElements,
            this.actCutSelectedElements,
            this.actPasteElementsFromBuffer,
            this.actCopySelectedElements,
            this.createUserElementFromSelectionAction,
            this.addElementUserElementSelectionAction});
            this.actionList1.ContainerControl = this;
            // 
            // actCopySelectedElements
            // 
            this.actCopySelectedElements.Image = global::LogicEditor.Properties.Resources.ImgCopy;
            resources.ApplyResources(this.actCopySelectedElements, "actCopySelectedElements");
            this.actCopySelectedElements.Execute += new System.EventHandler(this.actCopySelectedElements_Execute);
            this.actCopySelectedElements.Update += new System.EventHandler(this.actCopySelectedElements_Update);
            // 
            // actCutSelectedElements
            // 
            this.actCutSelectedElements.Image = global::LogicEditor.Properties.Resources.ImgCut;
            resources.ApplyResources(this.actCutSelectedElements, "actCutSelectedElements");
            this.actCutSelectedElements.Execute += new System.EventHandler(this.actCutSelectedElements_Execute);
            this.actCutSelectedElements.Update += new System.EventHandler(this.actCutSelectedElements_Update);
            // 
            // actPasteElementsFromBuffer
            // 
            this.actPasteElementsFromBuffer.Image = global::LogicEditor.Properties.Resources.ImgPaste;
            resources.ApplyResources(this.actPasteElementsFromBuffer, "actPasteElementsFromBuffer");
            this.actPasteElementsFromBuffer.Execute += new System.EventHandler(this.actPasteElementsFromBuffer_Execute);
            this.actPasteElementsFromBuffer.Update += new System.EventHandler(this.actPasteElementsFromBuffer_Update);
            // 
            // actDeleteSelectedElements
            // 
            this.actDeleteSelectedElements.Image = global::LogicEditor.Properties.Resources.ImgDelete;
            resources.ApplyResources(this.actDeleteSelectedElements, "actDeleteSelectedElements");
            this.actDeleteSelectedElements.Execute += new System.EventHandler(this.actDeleteSelectedElements_Execute);
            this.actDeleteSelectedElements.Update += new System.EventHandler(this.actDeleteSelectedElements_Update);
            // 
            // createUserElementFromSelectionAction
            // 
            resources.ApplyResources(this.createUserElementFromSelectionAction, "createUserElementFromSelectionAction");
            this.createUserElementFromSelectionAction.Execute += new System.EventHandler(this.createUserElementFromSelectionAction_Execute);
            this.createUserElementFromSelectionAction.Update += new System.EventHandler(this.createUserElementFromSelectionAction_Update);
            // 
            // addElementUserElementSelectionAction
            // 
            resources.ApplyResources(this.addElementUserElementSelectionAction, "addElementUserElementSelectionAction");
            this.addElementUserElementSelectionAction.Execute += new System.EventHandler(this.addElementUserElementSelectionAction_Execute);
            this.addElementUserElementSelectionAction.Update += new System.EventHandler(this.addElementUserElementSelectionAction_Update);
            // 
            // printDialog2
            // 
            this.printDialog2.UseEXDialog = true;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.FormatProvider = new System.Globalization.CultureInfo("ru-RU");
            dataGridViewCellStyle2.NullValue = null;
            this.dataGridViewCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // pnScheme
            // 
            resources.ApplyResources(this.pnScheme, "pnScheme");
            this.pnScheme.Controls.Add(this.panelCanvas);
            this.pnScheme.Name = "pnScheme";
            this.pnScheme.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseWheel);
            this.pnScheme.Resize += new System.EventHandler(this.pnScheme_Resize);
            // 
            // panelCanvas
            // 
            this.panelCanvas.AllowDrop = true;
            this.panelCanvas.BackColor = System.Drawing.Color.White;
            this.panelCanvas.ContextMenuStrip = this.contextMenuStripBasePrimitive;
            resources.ApplyResources(this.panelCanvas, "panelCanvas");
            this.panelCanvas.Name = "panelCanvas";
            this.panelCanvas.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelCanvas_DragDrop);
            this.panelCanvas.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelCanvas_DragEnter);
            this.panelCanvas.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCanvas_Paint);
            this.panelCanvas.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panelCanvas_MouseDoubleClick);
            this.panelCanvas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelCanvas_MouseDown);
            this.panelCanvas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelCanvas_MouseMove);
            this.panelCanvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelCanvas_MouseUp);
            this.panelCanvas.Move += new System.EventHandler(this.panelCanvas_Move);
            this.panelCanvas.Resize += new System.EventHandler(this.panelCanvas_Resize);
            // 
            // LogicSchemeEditor
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.Controls.Add(this.toolStripElementEditor);
            this.Controls.Add(this.splitterScheme_Conn);
            this.Controls.Add(this.pnScheme);
            this.Controls.Add(this.panelNotConnectedConnectors);
            this.Controls.Add(this.statusStripScheme);
            this.Controls.Add(this.menuStripElementEditor);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStripElementEditor;
            this.Name = "LogicSchemeEditor";
            this.TopMost = true;
            this.DockStateChanged += new System.EventHandler(this.LogicSchemeEditor_DockStateChanged);
            this.Deactivate += new System.EventHandler(this.ElementEditor_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ElementEditor_FormClosing);
            this.Shown += new System.EventHandler(this.ElementEditor_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LogicSchemeEditor_KeyDown);
            this.Resize += new System.EventHandler(this.LogicSchemeEditor_Resize);
            this.menuStripElementEditor.ResumeLayout(false);
            this.menuStripElementEditor.PerformLayout();
            this.contextMenuStripBasePrimitive.ResumeLayout(false);
            this.panelNotConnectedConnectors.ResumeLayout(false);
            this.panelNotConnectedConnectors.PerformLayout();
            this.panelConnectorsData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNotUseConnectors)).EndInit();
            this.contextMenuStripNotUseConnectors.ResumeLayout(false);
            this.toolStripNotConnectedConnectors.ResumeLayout(false);
            this.toolStripNotConnectedConnectors.PerformLayout();
            this.toolStripElementEditor.ResumeLayout(false);
            this.toolStripElementEditor.PerformLayout();
            this.statusStripScheme.ResumeLayout(false);
            this.statusStripScheme.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.pnScheme.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
