namespace LogicEditor
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCreateScheme = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSaveLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveLibraryAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemKind = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLibraryView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTileHoriz = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTileVert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemArrangeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMinimizeAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAppHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStripLibraryElement = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemElementProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripLibrary = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCreateGroupElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddCommon = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddProtect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddRO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddRecChain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddMatrixInputs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddUserElement = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListLibrary = new System.Windows.Forms.ImageList(this.components);
            this.splitterLibraryMDI = new System.Windows.Forms.Splitter();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarMain = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNewScheme = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpenFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonOpens = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCascade = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTileHoriz = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTileVert = new System.Windows.Forms.ToolStripButton();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actSaveLogicScheme = new Crad.Windows.Forms.Actions.Action();
            this.actPrintPageSetup = new Crad.Windows.Forms.Actions.Action();
            this.actPrintPreview = new Crad.Windows.Forms.Actions.Action();
            this.actPrintDocument = new Crad.Windows.Forms.Actions.Action();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.pnlLogicLibrary = new System.Windows.Forms.Panel();
            this.tlStrpLogicLibraryHeader = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonCloseLibraryPanel = new System.Windows.Forms.ToolStripButton();
            this.logicLibraryControl = new LogicEditor.LogicLibraryControl();
            this.menuStripMain.SuspendLayout();
            this.contextMenuStripLibraryElement.SuspendLayout();
            this.contextMenuStripLibrary.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.pnlLogicLibrary.SuspendLayout();
            this.tlStrpLogicLibraryHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemKind,
            this.toolStripMenuItemService,
            this.toolStripMenuItemWindows,
            this.toolStripMenuItemHelp});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.MdiWindowListItem = this.toolStripMenuItemWindows;
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(737, 24);
            this.menuStripMain.TabIndex = 4;
            this.menuStripMain.Text = "menuStrip1";
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCreateScheme,
            this.toolStripMenuItemOpen,
            this.toolStripSeparator2,
            this.toolStripMenuItem4,
            this.toolStripSeparator4,
            this.toolStripMenuItemSaveLibrary,
            this.toolStripMenuItemSaveLibraryAs,
            this.toolStripSeparator1,
            this.toolStripMenuItem1,
            this.toolStripMenuItem3,
            this.toolStripMenuItem2,
            this.toolStripSeparator3,
            this.toolStripMenuItemExit});
            this.toolStripMenuItemFile.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemFile.MergeIndex = 0;
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            this.toolStripMenuItemFile.Size = new System.Drawing.Size(45, 20);
            this.toolStripMenuItemFile.Text = "&Файл";
            // 
            // toolStripMenuItemCreateScheme
            // 
            this.toolStripMenuItemCreateScheme.Image = global::LogicEditor.Properties.Resources.ImgNewScheme;
            this.toolStripMenuItemCreateScheme.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemCreateScheme.Name = "toolStripMenuItemCreateScheme";
            this.toolStripMenuItemCreateScheme.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.toolStripMenuItemCreateScheme.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItemCreateScheme.Text = "&Создать";
            this.toolStripMenuItemCreateScheme.Click += new System.EventHandler(this.toolStripMenuItemCreate_Click);
            // 
            // toolStripMenuItemOpen
            // 
            this.toolStripMenuItemOpen.Image = global::LogicEditor.Properties.Resources.ImgGroup;
            this.toolStripMenuItemOpen.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
            this.toolStripMenuItemOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.toolStripMenuItemOpen.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItemOpen.Text = "&Открыть...";
            this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(227, 6);
            // 
            // toolStripMenuItem4
            // 
            this.actionList1.SetAction(this.toolStripMenuItem4, this.actSaveLogicScheme);
            this.toolStripMenuItem4.Image = global::LogicEditor.Properties.Resources.ImgSave;
            this.toolStripMenuItem4.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.ShortcutKeyDisplayString = "Ctrl+S";
            this.toolStripMenuItem4.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.toolStripMenuItem4.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItem4.Text = "Сохранить схему";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(227, 6);
            // 
            // toolStripMenuItemSaveLibrary
            // 
            this.toolStripMenuItemSaveLibrary.Image = global::LogicEditor.Properties.Resources.ImgSaveLib;
            this.toolStripMenuItemSaveLibrary.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemSaveLibrary.Name = "toolStripMenuItemSaveLibrary";
            this.toolStripMenuItemSaveLibrary.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S)));
            this.toolStripMenuItemSaveLibrary.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItemSaveLibrary.Text = "&Сохранить библиотеку";
            this.toolStripMenuItemSaveLibrary.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
            // 
            // toolStripMenuItemSaveLibraryAs
            // 
            this.toolStripMenuItemSaveLibraryAs.Name = "toolStripMenuItemSaveLibraryAs";
            this.toolStripMenuItemSaveLibraryAs.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItemSaveLibraryAs.Text = "Сохранить библиотеку как...";
            this.toolStripMenuItemSaveLibraryAs.Click += new System.EventHandler(this.toolStripMenuItemSaveLibraryAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(227, 6);
            // 
            // toolStripMenuItem1
            // 
            this.actionList1.SetAction(this.toolStripMenuItem1, this.actPrintPageSetup);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItem1.Text = "Параметры страниц...";
            // 
            // toolStripMenuItem3
            // 
            this.actionList1.SetAction(this.toolStripMenuItem3, this.actPrintPreview);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItem3.Text = "Предварительный просмотр...";
            // 
            // toolStripMenuItem2
            // 
            this.actionList1.SetAction(this.toolStripMenuItem2, this.actPrintDocument);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItem2.Text = "Печать...";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(227, 6);
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            this.toolStripMenuItemExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.toolStripMenuItemExit.Size = new System.Drawing.Size(230, 22);
            this.toolStripMenuItemExit.Text = "&Выход";
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // toolStripMenuItemKind
            // 
            this.toolStripMenuItemKind.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLibraryView});
            this.toolStripMenuItemKind.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemKind.MergeIndex = 2;
            this.toolStripMenuItemKind.Name = "toolStripMenuItemKind";
            this.toolStripMenuItemKind.Size = new System.Drawing.Size(38, 20);
            this.toolStripMenuItemKind.Text = "Вид";
            // 
            // toolStripMenuItemLibraryView
            // 
            this.toolStripMenuItemLibraryView.Checked = true;
            this.toolStripMenuItemLibraryView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemLibraryView.Name = "toolStripMenuItemLibraryView";
            this.toolStripMenuItemLibraryView.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D1)));
            this.toolStripMenuItemLibraryView.Size = new System.Drawing.Size(224, 22);
            this.toolStripMenuItemLibraryView.Text = "Библиотека элементов";
            this.toolStripMenuItemLibraryView.Click += new System.EventHandler(this.toolStripMenuItemLibraryView_Click);
            // 
            // toolStripMenuItemService
            // 
            this.toolStripMenuItemService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOptions});
            this.toolStripMenuItemService.MergeIndex = 11;
            this.toolStripMenuItemService.Name = "toolStripMenuItemService";
            this.toolStripMenuItemService.Size = new System.Drawing.Size(55, 20);
            this.toolStripMenuItemService.Text = "Сервис";
            // 
            // toolStripMenuItemOptions
            // 
            this.toolStripMenuItemOptions.Name = "toolStripMenuItemOptions";
            this.toolStripMenuItemOptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.O)));
            this.toolStripMenuItemOptions.Size = new System.Drawing.Size(164, 22);
            this.toolStripMenuItemOptions.Text = "Настройки";
            this.toolStripMenuItemOptions.Click += new System.EventHandler(this.toolStripMenuItemOptions_Click);
            // 
            // toolStripMenuItemWindows
            // 
            this.toolStripMenuItemWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCascade,
            this.toolStripMenuItemTileHoriz,
            this.toolStripMenuItemTileVert,
            this.toolStripMenuItemArrangeIcons,
            this.toolStripMenuItemMinimizeAll});
            this.toolStripMenuItemWindows.MergeIndex = 12;
            this.toolStripMenuItemWindows.Name = "toolStripMenuItemWindows";
            this.toolStripMenuItemWindows.Size = new System.Drawing.Size(45, 20);
            this.toolStripMenuItemWindows.Text = "Окна";
            // 
            // toolStripMenuItemCascade
            // 
            this.toolStripMenuItemCascade.Image = global::LogicEditor.Properties.Resources.ImgCascade;
            this.toolStripMenuItemCascade.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemCascade.Name = "toolStripMenuItemCascade";
            this.toolStripMenuItemCascade.Size = new System.Drawing.Size(224, 22);
            this.toolStripMenuItemCascade.Text = "Каскадом";
            this.toolStripMenuItemCascade.Click += new System.EventHandler(this.toolStripMenuItemCascade_Click);
            // 
            // toolStripMenuItemTileHoriz
            // 
            this.toolStripMenuItemTileHoriz.Image = global::LogicEditor.Properties.Resources.ImgTileHoriz;
            this.toolStripMenuItemTileHoriz.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemTileHoriz.Name = "toolStripMenuItemTileHoriz";
            this.toolStripMenuItemTileHoriz.Size = new System.Drawing.Size(224, 22);
            this.toolStripMenuItemTileHoriz.Text = "Упорядочить по горизонтали";
            this.toolStripMenuItemTileHoriz.Click += new System.EventHandler(this.toolStripMenuItemTileHoriz_Click);
            // 
            // toolStripMenuItemTileVert
            // 
            this.toolStripMenuItemTileVert.Image = global::LogicEditor.Properties.Resources.ImgTileVertical;
            this.toolStripMenuItemTileVert.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemTileVert.Name = "toolStripMenuItemTileVert";
            this.toolStripMenuItemTileVert.Size = new System.Drawing.Size(224, 22);
            this.toolStripMenuItemTileVert.Text = "Упорядочить по вертикали";
            this.toolStripMenuItemTileVert.Click += new System.EventHandler(this.toolStripMenuItemTileVert_Click);
            // 
            // toolStripMenuItemArrangeIcons
            // 
            this.toolStripMenuItemArrangeIcons.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemArrangeIcons.Name = "toolStripMenuItemArrangeIcons";
            this.toolStripMenuItemArrangeIcons.Size = new System.Drawing.Size(224, 22);
            this.toolStripMenuItemArrangeIcons.Text = "Упорядочить иконки";
            this.toolStripMenuItemArrangeIcons.Click += new System.EventHandler(this.toolStripMenuItemArrangeIcons_Click);
            // 
            // toolStripMenuItemMinimizeAll
            // 
            this.toolStripMenuItemMinimizeAll.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuItemMinimizeAll.Name = "toolStripMenuItemMinimizeAll";
            this.toolStripMenuItemMinimizeAll.Size = new System.Drawing.Size(224, 22);
            this.toolStripMenuItemMinimizeAll.Text = "Свернуть все";
            this.toolStripMenuItemMinimizeAll.Click += new System.EventHandler(this.toolStripMenuItemMinimizeAll_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemHelpAbout,
            this.toolStripMenuItemAppHelp});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            this.toolStripMenuItemHelp.Size = new System.Drawing.Size(59, 20);
            this.toolStripMenuItemHelp.Text = "Помощь";
            // 
            // toolStripMenuItemHelpAbout
            // 
            this.toolStripMenuItemHelpAbout.Name = "toolStripMenuItemHelpAbout";
            this.toolStripMenuItemHelpAbout.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemHelpAbout.Text = "О программе...";
            this.toolStripMenuItemHelpAbout.Click += new System.EventHandler(this.toolStripMenuItemHelpAbout_Click);
            // 
            // toolStripMenuItemAppHelp
            // 
            this.toolStripMenuItemAppHelp.Name = "toolStripMenuItemAppHelp";
            this.toolStripMenuItemAppHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.toolStripMenuItemAppHelp.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemAppHelp.Text = "Помощь";
            this.toolStripMenuItemAppHelp.ToolTipText = "Помощь по программе";
            this.toolStripMenuItemAppHelp.Click += new System.EventHandler(this.toolStripMenuItemAppHelp_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Файл библиотеки (*.xml)|*.xml";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Файлы схемы (*.xml)|*.xml|Файлы схемы старого формата (*.lsf)|*.lsf|Архивированна" +
    "я конфигурация(*.arh)|*.arh|Все файлы|*.*";
            // 
            // contextMenuStripLibraryElement
            // 
            this.contextMenuStripLibraryElement.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemElementProperties});
            this.contextMenuStripLibraryElement.Name = "contextMenuStripLibraryElement";
            this.contextMenuStripLibraryElement.Size = new System.Drawing.Size(123, 26);
            // 
            // toolStripMenuItemElementProperties
            // 
            this.toolStripMenuItemElementProperties.Name = "toolStripMenuItemElementProperties";
            this.toolStripMenuItemElementProperties.Size = new System.Drawing.Size(122, 22);
            this.toolStripMenuItemElementProperties.Text = "Свойства";
            this.toolStripMenuItemElementProperties.Click += new System.EventHandler(this.toolStripMenuItemElementProperties_Click);
            // 
            // contextMenuStripLibrary
            // 
            this.contextMenuStripLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddGroup,
            this.toolStripMenuItemDelGroup,
            this.toolStripMenuItemAddElement,
            this.toolStripMenuItemDelElement,
            this.toolStripMenuItemCreateGroupElement});
            this.contextMenuStripLibrary.Name = "contextMenuStripLibrary";
            this.contextMenuStripLibrary.Size = new System.Drawing.Size(217, 114);
            this.contextMenuStripLibrary.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLibrary_Opening);
            // 
            // toolStripMenuItemAddGroup
            // 
            this.toolStripMenuItemAddGroup.Name = "toolStripMenuItemAddGroup";
            this.toolStripMenuItemAddGroup.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuItemAddGroup.Text = "Добавить группу";
            this.toolStripMenuItemAddGroup.Click += new System.EventHandler(this.toolStripMenuItemAddGroup_Click);
            // 
            // toolStripMenuItemDelGroup
            // 
            this.toolStripMenuItemDelGroup.Name = "toolStripMenuItemDelGroup";
            this.toolStripMenuItemDelGroup.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuItemDelGroup.Text = "Удалить группу";
            this.toolStripMenuItemDelGroup.Click += new System.EventHandler(this.toolStripMenuItemDelGroup_Click);
            // 
            // toolStripMenuItemAddElement
            // 
            this.toolStripMenuItemAddElement.Enabled = false;
            this.toolStripMenuItemAddElement.Name = "toolStripMenuItemAddElement";
            this.toolStripMenuItemAddElement.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuItemAddElement.Text = "Добавить элемент в группу";
            this.toolStripMenuItemAddElement.Visible = false;
            // 
            // toolStripMenuItemDelElement
            // 
            this.toolStripMenuItemDelElement.Name = "toolStripMenuItemDelElement";
            this.toolStripMenuItemDelElement.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuItemDelElement.Text = "Удалить элемент из группы";
            this.toolStripMenuItemDelElement.Click += new System.EventHandler(this.toolStripMenuItemDelGroup_Click);
            // 
            // toolStripMenuItemCreateGroupElement
            // 
            this.toolStripMenuItemCreateGroupElement.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddCommon,
            this.toolStripMenuItemAddProtect,
            this.toolStripMenuItemAddRO,
            this.toolStripMenuItemAddRecChain,
            this.toolStripMenuItemAddMatrixInputs,
            this.toolStripMenuItemAddUserElement});
            this.toolStripMenuItemCreateGroupElement.Enabled = false;
            this.toolStripMenuItemCreateGroupElement.Name = "toolStripMenuItemCreateGroupElement";
            this.toolStripMenuItemCreateGroupElement.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuItemCreateGroupElement.Text = "Создать элемент группы";
            this.toolStripMenuItemCreateGroupElement.Visible = false;
            // 
            // toolStripMenuItemAddCommon
            // 
            this.toolStripMenuItemAddCommon.Name = "toolStripMenuItemAddCommon";
            this.toolStripMenuItemAddCommon.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemAddCommon.Text = "Общий";
            // 
            // toolStripMenuItemAddProtect
            // 
            this.toolStripMenuItemAddProtect.Name = "toolStripMenuItemAddProtect";
            this.toolStripMenuItemAddProtect.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemAddProtect.Text = "Защита";
            // 
            // toolStripMenuItemAddRO
            // 
            this.toolStripMenuItemAddRO.Name = "toolStripMenuItemAddRO";
            this.toolStripMenuItemAddRO.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemAddRO.Text = "Реагирующий орган";
            // 
            // toolStripMenuItemAddRecChain
            // 
            this.toolStripMenuItemAddRecChain.Name = "toolStripMenuItemAddRecChain";
            this.toolStripMenuItemAddRecChain.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemAddRecChain.Text = "Приемная цепь";
            // 
            // toolStripMenuItemAddMatrixInputs
            // 
            this.toolStripMenuItemAddMatrixInputs.Name = "toolStripMenuItemAddMatrixInputs";
            this.toolStripMenuItemAddMatrixInputs.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemAddMatrixInputs.Text = "Выходы матрицы";
            // 
            // toolStripMenuItemAddUserElement
            // 
            this.toolStripMenuItemAddUserElement.Name = "toolStripMenuItemAddUserElement";
            this.toolStripMenuItemAddUserElement.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemAddUserElement.Text = "Пользовательский";
            // 
            // imageListLibrary
            // 
            this.imageListLibrary.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLibrary.ImageStream")));
            this.imageListLibrary.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLibrary.Images.SetKeyName(0, "ImgGroup.bmp");
            this.imageListLibrary.Images.SetKeyName(1, "ImgElement.bmp");
            // 
            // splitterLibraryMDI
            // 
            this.splitterLibraryMDI.BackColor = System.Drawing.SystemColors.Desktop;
            this.splitterLibraryMDI.Location = new System.Drawing.Point(241, 49);
            this.splitterLibraryMDI.Name = "splitterLibraryMDI";
            this.splitterLibraryMDI.Size = new System.Drawing.Size(3, 491);
            this.splitterLibraryMDI.TabIndex = 7;
            this.splitterLibraryMDI.TabStop = false;
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelStatusText,
            this.toolStripProgressBarMain});
            this.statusStripMain.Location = new System.Drawing.Point(0, 540);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(737, 22);
            this.statusStripMain.TabIndex = 9;
            this.statusStripMain.Text = "statusStrip1";
            // 
            // toolStripStatusLabelStatusText
            // 
            this.toolStripStatusLabelStatusText.Name = "toolStripStatusLabelStatusText";
            this.toolStripStatusLabelStatusText.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBarMain
            // 
            this.toolStripProgressBarMain.Name = "toolStripProgressBarMain";
            this.toolStripProgressBarMain.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBarMain.Visible = false;
            // 
            // toolStripMain
            // 
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNewScheme,
            this.toolStripButtonOpenFile,
            this.toolStripDropDownButtonOpens,
            this.toolStripButton1,
            this.toolStripSeparator6,
            this.toolStripButtonCascade,
            this.toolStripButtonTileHoriz,
            this.toolStripButtonTileVert});
            this.toolStripMain.Location = new System.Drawing.Point(0, 24);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(737, 25);
            this.toolStripMain.TabIndex = 11;
            // 
            // toolStripButtonNewScheme
            // 
            this.toolStripButtonNewScheme.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewScheme.Image = global::LogicEditor.Properties.Resources.ImgNewScheme;
            this.toolStripButtonNewScheme.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonNewScheme.Name = "toolStripButtonNewScheme";
            this.toolStripButtonNewScheme.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewScheme.Text = "Создать новую схему";
            this.toolStripButtonNewScheme.Click += new System.EventHandler(this.toolStripMenuItemCreate_Click);
            // 
            // toolStripButtonOpenFile
            // 
            this.toolStripButtonOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpenFile.Image = global::LogicEditor.Properties.Resources.ImgGroup;
            this.toolStripButtonOpenFile.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonOpenFile.Name = "toolStripButtonOpenFile";
            this.toolStripButtonOpenFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOpenFile.Text = "Открыть схему";
            this.toolStripButtonOpenFile.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // toolStripDropDownButtonOpens
            // 
            this.toolStripDropDownButtonOpens.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonOpens.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripDropDownButtonOpens.Name = "toolStripDropDownButtonOpens";
            this.toolStripDropDownButtonOpens.Size = new System.Drawing.Size(13, 22);
            this.toolStripDropDownButtonOpens.Text = "Открыть схему";
            // 
            // toolStripButton1
            // 
            this.actionList1.SetAction(this.toolStripButton1, this.actSaveLogicScheme);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::LogicEditor.Properties.Resources.ImgSave;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Сохранить схему";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeIndex = 16;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCascade
            // 
            this.toolStripButtonCascade.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCascade.Image = global::LogicEditor.Properties.Resources.ImgCascade;
            this.toolStripButtonCascade.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonCascade.MergeIndex = 17;
            this.toolStripButtonCascade.Name = "toolStripButtonCascade";
            this.toolStripButtonCascade.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCascade.Text = "Окна каскадом";
            this.toolStripButtonCascade.Click += new System.EventHandler(this.toolStripMenuItemCascade_Click);
            // 
            // toolStripButtonTileHoriz
            // 
            this.toolStripButtonTileHoriz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTileHoriz.Image = global::LogicEditor.Properties.Resources.ImgTileHoriz;
            this.toolStripButtonTileHoriz.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonTileHoriz.MergeIndex = 18;
            this.toolStripButtonTileHoriz.Name = "toolStripButtonTileHoriz";
            this.toolStripButtonTileHoriz.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTileHoriz.Text = "Упорядочить по горизонтали";
            this.toolStripButtonTileHoriz.Click += new System.EventHandler(this.toolStripMenuItemTileHoriz_Click);
            // 
            // toolStripButtonTileVert
            // 
            this.toolStripButtonTileVert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTileVert.Image = global::LogicEditor.Properties.Resources.ImgTileVertical;
            this.toolStripButtonTileVert.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonTileVert.MergeIndex = 19;
            this.toolStripButtonTileVert.Name = "toolStripButtonTileVert";
            this.toolStripButtonTileVert.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTileVert.Text = "Упорядочить по вертикали";
            this.toolStripButtonTileVert.Click += new System.EventHandler(this.toolStripMenuItemTileVert_Click);
            // 
            // actionList1
            // 
            this.actionList1.Actions.AddRange(new Crad.Windows.Forms.Actions.Action[] {
            this.actPrintPageSetup,
            this.actPrintPreview,
            this.actPrintDocument,
            this.actSaveLogicScheme});
            this.actionList1.ContainerControl = this;
            // 
            // actSaveLogicScheme
            // 
            this.actSaveLogicScheme.Image = global::LogicEditor.Properties.Resources.ImgSave;
            this.actSaveLogicScheme.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.actSaveLogicScheme.Text = "Сохранить схему";
            this.actSaveLogicScheme.Execute += new System.EventHandler(this.actSaveLogicScheme_Execute);
            this.actSaveLogicScheme.Update += new System.EventHandler(this.actSaveLogicScheme_Update);
            // 
            // actPrintPageSetup
            // 
            this.actPrintPageSetup.Text = "Параметры страниц...";
            this.actPrintPageSetup.Execute += new System.EventHandler(this.actPrintPageSetup_Execute);
            this.actPrintPageSetup.Update += new System.EventHandler(this.actPrintPageSetup_Update);
            // 
            // actPrintPreview
            // 
            this.actPrintPreview.Text = "Предварительный просмотр...";
            this.actPrintPreview.Execute += new System.EventHandler(this.actPrintPreview_Execute);
            this.actPrintPreview.Update += new System.EventHandler(this.actPrintPreview_Update);
            // 
            // actPrintDocument
            // 
            this.actPrintDocument.Text = "Печать...";
            this.actPrintDocument.Execute += new System.EventHandler(this.actPrintDocument_Execute);
            this.actPrintDocument.Update += new System.EventHandler(this.actPrintDocument_Update);
            // 
            // printDialog1
            // 
            this.printDialog1.AllowSelection = true;
            this.printDialog1.AllowSomePages = true;
            this.printDialog1.UseEXDialog = true;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // printDocument1
            // 
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // pnlLogicLibrary
            // 
            this.pnlLogicLibrary.Controls.Add(this.logicLibraryControl);
            this.pnlLogicLibrary.Controls.Add(this.tlStrpLogicLibraryHeader);
            this.pnlLogicLibrary.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLogicLibrary.Location = new System.Drawing.Point(0, 49);
            this.pnlLogicLibrary.Name = "pnlLogicLibrary";
            this.pnlLogicLibrary.Size = new System.Drawing.Size(241, 491);
            this.pnlLogicLibrary.TabIndex = 15;
            this.pnlLogicLibrary.VisibleChanged += new System.EventHandler(this.pnlLogicLibrary_VisibleChanged);
            this.pnlLogicLibrary.Enter += new System.EventHandler(this.pnlLogicLibrary_Enter);
            this.pnlLogicLibrary.Leave += new System.EventHandler(this.pnlLogicLibrary_Leave);
            // 
            // tlStrpLogicLibraryHeader
            // 
            this.tlStrpLogicLibraryHeader.AutoSize = false;
            this.tlStrpLogicLibraryHeader.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.tlStrpLogicLibraryHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlStrpLogicLibraryHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButtonCloseLibraryPanel});
            this.tlStrpLogicLibraryHeader.Location = new System.Drawing.Point(0, 0);
            this.tlStrpLogicLibraryHeader.Name = "tlStrpLogicLibraryHeader";
            this.tlStrpLogicLibraryHeader.Size = new System.Drawing.Size(241, 20);
            this.tlStrpLogicLibraryHeader.TabIndex = 14;
            this.tlStrpLogicLibraryHeader.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(123, 17);
            this.toolStripLabel1.Text = "Библиотека элементов";
            // 
            // toolStripButtonCloseLibraryPanel
            // 
            this.toolStripButtonCloseLibraryPanel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonCloseLibraryPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCloseLibraryPanel.Image = global::LogicEditor.Properties.Resources.ToolStripCloseImage;
            this.toolStripButtonCloseLibraryPanel.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonCloseLibraryPanel.Name = "toolStripButtonCloseLibraryPanel";
            this.toolStripButtonCloseLibraryPanel.Size = new System.Drawing.Size(23, 17);
            this.toolStripButtonCloseLibraryPanel.Text = "Закрыть панель библиотеки";
            this.toolStripButtonCloseLibraryPanel.Click += new System.EventHandler(this.toolStripButtonCloseLibraryPanel_Click);
            // 
            // logicLibraryControl
            // 
            this.logicLibraryControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logicLibraryControl.Location = new System.Drawing.Point(0, 20);
            this.logicLibraryControl.Name = "logicLibraryControl";
            this.logicLibraryControl.ReadOnly = false;
            this.logicLibraryControl.SelectedLibraryPrimitive = null;
            this.logicLibraryControl.SelectedNode = null;
            this.logicLibraryControl.ShowOnlyCommonElements = false;
            this.logicLibraryControl.Size = new System.Drawing.Size(241, 471);
            this.logicLibraryControl.TabIndex = 13;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(737, 562);
            this.Controls.Add(this.splitterLibraryMDI);
            this.Controls.Add(this.pnlLogicLibrary);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.menuStripMain);
            this.Controls.Add(this.statusStripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Редактор логики";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.contextMenuStripLibraryElement.ResumeLayout(false);
            this.contextMenuStripLibrary.ResumeLayout(false);
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.pnlLogicLibrary.ResumeLayout(false);
            this.tlStrpLogicLibraryHeader.ResumeLayout(false);
            this.tlStrpLogicLibraryHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveLibrary;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Splitter splitterLibraryMDI;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLibrary;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddGroup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelGroup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddElement;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCreateGroupElement;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddCommon;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddProtect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddRO;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddRecChain;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddMatrixInputs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddUserElement;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelElement;
        private System.Windows.Forms.ImageList imageListLibrary;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCreateScheme;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemService;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOptions;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLibraryElement;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemElementProperties;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveLibraryAs;        
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWindows;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCascade;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTileVert;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTileHoriz;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemArrangeIcons;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMinimizeAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemKind;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLibraryView;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStatusText;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarMain;
        private System.Windows.Forms.ToolStripButton toolStripButtonNewScheme;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpenFile;
        private System.Windows.Forms.ToolStripButton toolStripButtonCascade;
        private System.Windows.Forms.ToolStripButton toolStripButtonTileHoriz;
        private System.Windows.Forms.ToolStripButton toolStripButtonTileVert;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonOpens;
        public System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAppHelp;
        public LogicLibraryControl logicLibraryControl;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actPrintPageSetup;
        private Crad.Windows.Forms.Actions.Action actPrintPreview;
        private Crad.Windows.Forms.Actions.Action actPrintDocument;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.Panel pnlLogicLibrary;
        private System.Windows.Forms.ToolStrip tlStrpLogicLibraryHeader;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton toolStripButtonCloseLibraryPanel;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private Crad.Windows.Forms.Actions.Action actSaveLogicScheme;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
