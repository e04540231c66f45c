#pragma warning disable 1591

namespace Melrevio.CZGForms
{
    public partial class SwitchControlForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchControlForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dtGrdVwSwitchControl = new System.Windows.Forms.DataGridView();
            this.tabControlParams = new System.Windows.Forms.TabControl();
            this.tabPageParam = new System.Windows.Forms.TabPage();
            this.dataGridViewParams = new System.Windows.Forms.DataGridView();
            this.clmnParam = new Controls.DataGridViewTextBoxColumnEx();
            this.clmnAdds = new Controls.DataGridViewTextBoxColumnEx();
            this.clmnStateSourceType = new Controls.DataGridViewComboBoxColumnEx();
            this.clmnValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.findImos = new Controls.AssistantEditor();
            this.tabPageResource = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelParams = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSwitchProperties = new System.Windows.Forms.Panel();
            this.collapsPnlSignalsDelays = new Controls.CollapsablePanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBxDT2 = new System.Windows.Forms.TextBox();
            this.txtBxDT1 = new System.Windows.Forms.TextBox();
            this.collapsPnlSwitchOperationDegrees = new Controls.CollapsablePanel();
            this.switchOperationDegreeEditor = new Controls.SwitchOperationDegreeEditor();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.collapsablePanelSignalImosState = new Controls.CollapsablePanel();
            this.lbSynchStartSignals = new System.Windows.Forms.Label();
            this.cmbStartResCalc = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.switchPhaseOnFactorEditor = new Controls.SwitchPhaseOnOffFactorEditor();
            this.splitterSwitchOnTable = new System.Windows.Forms.Splitter();
            this.collapsPnlSwitchOnTable = new Controls.CollapsablePanel();
            this.switchResCntrlOn = new Melrevio.CZGForms.SwitchResourceControl();
            this.splitterSwitchOffTable = new System.Windows.Forms.Splitter();
            this.collapsPnlSwitchOffTable = new Controls.CollapsablePanel();
            this.switchResCntrlOff = new Melrevio.CZGForms.SwitchResourceControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxSwitchVectors = new System.Windows.Forms.ComboBox();
            this.labelSwitchVectors = new System.Windows.Forms.Label();
            this.toolStripSwitchControl = new System.Windows.Forms.ToolStrip();
            this.tsBtnAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveSwitchControl = new System.Windows.Forms.ToolStripButton();
            this.tscbLocalControl = new System.Windows.Forms.ToolStripComboBox();
            this.tsLabelLocalControl = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actionAddSwitchControl = new Crad.Windows.Forms.Actions.Action();
            this.actionRemoveSwitchControl = new Crad.Windows.Forms.Actions.Action();
            this.actionMoveUpSwitchControl = new Crad.Windows.Forms.Actions.Action();
            this.actionMoveDownSwitchControl = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn5 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn6 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn7 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn8 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn9 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn10 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn11 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn12 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.ColumnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSwitchName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnSubType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnPrefixLN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnClassLN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInstanceLN1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInstanceLN2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInstanceLN3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInstanceLN4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLN = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnInterface = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnProtocol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnCommunicationInterface = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnProgramProtokol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnControlModel = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnSwitch = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnSwitchType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwSwitchControl)).BeginInit();
            this.tabControlParams.SuspendLayout();
            this.tabPageParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParams)).BeginInit();
            this.tabPageResource.SuspendLayout();
            this.tableLayoutPanelParams.SuspendLayout();
            this.pnlSwitchProperties.SuspendLayout();
            this.collapsPnlSignalsDelays.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.collapsPnlSwitchOperationDegrees.SuspendLayout();
            this.collapsablePanelSignalImosState.SuspendLayout();
            this.collapsPnlSwitchOnTable.SuspendLayout();
            this.collapsPnlSwitchOffTable.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStripSwitchControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dtGrdVwSwitchControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControlParams);
            // 
            // dtGrdVwSwitchControl
            // 
            this.dtGrdVwSwitchControl.AllowUserToAddRows = false;
            this.dtGrdVwSwitchControl.AllowUserToDeleteRows = false;
            this.dtGrdVwSwitchControl.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dtGrdVwSwitchControl.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dtGrdVwSwitchControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwSwitchControl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle16;
            this.dtGrdVwSwitchControl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwSwitchControl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnNo,
            this.clmnSwitchName,
            this.clmnType,
            this.clmnSubType,
            this.columnPrefixLN,
            this.columnClassLN,
            this.columnInstanceLN1,
            this.columnInstanceLN2,
            this.columnInstanceLN3,
            this.columnInstanceLN4,
            this.columnLN,
            this.clmnInterface,
            this.clmnProtocol,
            this.clmnCommunicationInterface,
            this.clmnProgramProtokol,
            this.clmnControlModel,
            this.clmnSwitch,
            this.clmnSwitchType});
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwSwitchControl.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.dtGrdVwSwitchControl, "dtGrdVwSwitchControl");
            this.dtGrdVwSwitchControl.MultiSelect = false;
            this.dtGrdVwSwitchControl.Name = "dtGrdVwSwitchControl";
            this.dtGrdVwSwitchControl.DataSourceChanged += new System.EventHandler(this.dtGrdVwSwitchControl_DataSourceChanged);
            this.dtGrdVwSwitchControl.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwSwitchControl_CellClick);
            this.dtGrdVwSwitchControl.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwSwitchControl_CellFormatting);
            this.dtGrdVwSwitchControl.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwSwitchControl_CellValidating);
            this.dtGrdVwSwitchControl.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwSwitchControl_DataError);
            this.dtGrdVwSwitchControl.SelectionChanged += new System.EventHandler(this.dtGrdVwSwitchControl_SelectionChanged);
            // 
            // tabControlParams
            // 
            this.tabControlParams.Controls.Add(this.tabPageParam);
            this.tabControlParams.Controls.Add(this.tabPageResource);
            resources.ApplyResources(this.tabControlParams, "tabControlParams");
            this.tabControlParams.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlParams.Name = "tabControlParams";
            this.tabControlParams.SelectedIndex = 0;
            this.tabControlParams.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlParams_DrawItem);
            this.tabControlParams.SelectedIndexChanged += new System.EventHandler(this.tabControlParams_SelectedIndexChanged);
            // 
            // tabPageParam
            // 
            this.tabPageParam.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageParam.Controls.Add(this.dataGridViewParams);
            this.tabPageParam.Controls.Add(this.findImos);
            resources.ApplyResources(this.tabPageParam, "tabPageParam");
            this.tabPageParam.Name = "tabPageParam";
            // 
            // dataGridViewParams
            // 
            this.dataGridViewParams.AllowUserToAddRows = false;
            this.dataGridViewParams.AllowUserToDeleteRows = false;
            this.dataGridViewParams.AllowUserToResizeRows = false;
            this.dataGridViewParams.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewParams.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewParams.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dataGridViewParams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewParams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnParam,
            this.clmnAdds,
            this.clmnStateSourceType,
            this.clmnValue});
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewParams.DefaultCellStyle = dataGridViewCellStyle19;
            resources.ApplyResources(this.dataGridViewParams, "dataGridViewParams");
            this.dataGridViewParams.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewParams.EnableHeadersVisualStyles = false;
            this.dataGridViewParams.MultiSelect = false;
            this.dataGridViewParams.Name = "dataGridViewParams";
            this.dataGridViewParams.RowHeadersVisible = false;
            this.dataGridViewParams.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewParams.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewParamsCellFormatting);
            this.dataGridViewParams.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewParams_DataError);
            this.dataGridViewParams.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewParams_EditingControlShowing);
            // 
            // clmnParam
            // 
            this.clmnParam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnParam.DataPropertyName = "Header";
            dataGridViewCellStyle20.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle20.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.clmnParam.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(this.clmnParam, "clmnParam");
            this.clmnParam.Name = "clmnParam";
            this.clmnParam.ReadOnly = true;
            this.clmnParam.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnAdds
            // 
            this.clmnAdds.DataPropertyName = "Name";
            dataGridViewCellStyle21.BackColor = System.Drawing.SystemColors.Control;
            this.clmnAdds.DefaultCellStyle = dataGridViewCellStyle21;
            resources.ApplyResources(this.clmnAdds, "clmnAdds");
            this.clmnAdds.Name = "clmnAdds";
            this.clmnAdds.ReadOnly = true;
            this.clmnAdds.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnAdds.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmnStateSourceType
            // 
            this.clmnStateSourceType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnStateSourceType.DataPropertyName = "SwitchSource";
            resources.ApplyResources(this.clmnStateSourceType, "clmnStateSourceType");
            this.clmnStateSourceType.Name = "clmnStateSourceType";
            this.clmnStateSourceType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnValue
            // 
            this.clmnValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmnValue.DataPropertyName = "Value";
            this.clmnValue.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnValue, "clmnValue");
            this.clmnValue.Name = "clmnValue";
            this.clmnValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // findImos
            // 
            this.findImos.AllowDrop = true;
            resources.ApplyResources(this.findImos, "findImos");
            this.findImos.Name = "findImos";
            this.findImos.BeforePopupWindowShow += new System.EventHandler<Controls.AssistantEditor.AssistantEventArgs>(this.findImos_BeforePopupWindowShow);
            this.findImos.AfterPopupWindowShow += new System.EventHandler<Controls.AssistantEditor.AssistantEventArgs>(this.findImos_AfterPopupWindowShow);
            // 
            // tabPageResource
            // 
            this.tabPageResource.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageResource.Controls.Add(this.tableLayoutPanelParams);
            resources.ApplyResources(this.tabPageResource, "tabPageResource");
            this.tabPageResource.Name = "tabPageResource";
            // 
            // tableLayoutPanelParams
            // 
            resources.ApplyResources(this.tableLayoutPanelParams, "tableLayoutPanelParams");
            this.tableLayoutPanelParams.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelParams.Controls.Add(this.pnlSwitchProperties, 0, 1);
            this.tableLayoutPanelParams.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanelParams.Name = "tableLayoutPanelParams";
            // 
            // pnlSwitchProperties
            // 
            resources.ApplyResources(this.pnlSwitchProperties, "pnlSwitchProperties");
            this.pnlSwitchProperties.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSwitchProperties.Controls.Add(this.collapsPnlSignalsDelays);
            this.pnlSwitchProperties.Controls.Add(this.collapsPnlSwitchOperationDegrees);
            this.pnlSwitchProperties.Controls.Add(this.splitter1);
            this.pnlSwitchProperties.Controls.Add(this.collapsablePanelSignalImosState);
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
            this.collapsPnlSignalsDelays.CollapsableHeight = 80;
            this.collapsPnlSignalsDelays.Collapsed = false;
            this.collapsPnlSignalsDelays.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.collapsPnlSignalsDelays, "collapsPnlSignalsDelays");
            this.collapsPnlSignalsDelays.Name = "collapsPnlSignalsDelays";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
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
            // txtBxDT2
            // 
            resources.ApplyResources(this.txtBxDT2, "txtBxDT2");
            this.txtBxDT2.Name = "txtBxDT2";
            this.txtBxDT2.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxDTx_Validating);
            this.txtBxDT2.Validated += new System.EventHandler(this.txtBxDT2_Validated);
            // 
            // txtBxDT1
            // 
            resources.ApplyResources(this.txtBxDT1, "txtBxDT1");
            this.txtBxDT1.Name = "txtBxDT1";
            this.txtBxDT1.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxDTx_Validating);
            this.txtBxDT1.Validated += new System.EventHandler(this.txtBxDT1_Validated);
            // 
            // collapsPnlSwitchOperationDegrees
            // 
            this.collapsPnlSwitchOperationDegrees.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsPnlSwitchOperationDegrees.CollapsableHeight = 163;
            this.collapsPnlSwitchOperationDegrees.Collapsed = false;
            this.collapsPnlSwitchOperationDegrees.Controls.Add(this.switchOperationDegreeEditor);
            resources.ApplyResources(this.collapsPnlSwitchOperationDegrees, "collapsPnlSwitchOperationDegrees");
            this.collapsPnlSwitchOperationDegrees.Name = "collapsPnlSwitchOperationDegrees";
            // 
            // switchOperationDegreeEditor
            // 
            this.switchOperationDegreeEditor.CzgCommandsManager = null;
            resources.ApplyResources(this.switchOperationDegreeEditor, "switchOperationDegreeEditor");
            this.switchOperationDegreeEditor.Name = "switchOperationDegreeEditor";
            this.switchOperationDegreeEditor.Switch = null;
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // collapsablePanelSignalImosState
            // 
            this.collapsablePanelSignalImosState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsablePanelSignalImosState.CollapsableHeight = 170;
            this.collapsablePanelSignalImosState.Collapsed = false;
            this.collapsablePanelSignalImosState.Controls.Add(this.lbSynchStartSignals);
            this.collapsablePanelSignalImosState.Controls.Add(this.cmbStartResCalc);
            this.collapsablePanelSignalImosState.Controls.Add(this.label3);
            this.collapsablePanelSignalImosState.Controls.Add(this.switchPhaseOnFactorEditor);
            this.collapsablePanelSignalImosState.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.collapsablePanelSignalImosState, "collapsablePanelSignalImosState");
            this.collapsablePanelSignalImosState.Name = "collapsablePanelSignalImosState";
            // 
            // lbSynchStartSignals
            // 
            resources.ApplyResources(this.lbSynchStartSignals, "lbSynchStartSignals");
            this.lbSynchStartSignals.Name = "lbSynchStartSignals";
            // 
            // cmbStartResCalc
            // 
            this.cmbStartResCalc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartResCalc.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStartResCalc, "cmbStartResCalc");
            this.cmbStartResCalc.Name = "cmbStartResCalc";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // switchPhaseOnFactorEditor
            // 
            this.switchPhaseOnFactorEditor.Cursor = System.Windows.Forms.Cursors.Default;
            this.switchPhaseOnFactorEditor.CzgCommandsLog = null;
            this.switchPhaseOnFactorEditor.CzgSwitch = null;
            resources.ApplyResources(this.switchPhaseOnFactorEditor, "switchPhaseOnFactorEditor");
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
            this.collapsPnlSwitchOnTable.CollapsableHeight = 190;
            this.collapsPnlSwitchOnTable.Collapsed = false;
            this.collapsPnlSwitchOnTable.Controls.Add(this.switchResCntrlOn);
            resources.ApplyResources(this.collapsPnlSwitchOnTable, "collapsPnlSwitchOnTable");
            this.collapsPnlSwitchOnTable.Name = "collapsPnlSwitchOnTable";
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
            this.collapsPnlSwitchOffTable.CollapsableHeight = 190;
            this.collapsPnlSwitchOffTable.Collapsed = false;
            this.collapsPnlSwitchOffTable.Controls.Add(this.switchResCntrlOff);
            resources.ApplyResources(this.collapsPnlSwitchOffTable, "collapsPnlSwitchOffTable");
            this.collapsPnlSwitchOffTable.Name = "collapsPnlSwitchOffTable";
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
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.comboBoxSwitchVectors);
            this.panel1.Controls.Add(this.labelSwitchVectors);
            this.panel1.Name = "panel1";
            // 
            // comboBoxSwitchVectors
            // 
            this.comboBoxSwitchVectors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSwitchVectors.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSwitchVectors, "comboBoxSwitchVectors");
            this.comboBoxSwitchVectors.Name = "comboBoxSwitchVectors";
            this.comboBoxSwitchVectors.SelectedIndexChanged += new System.EventHandler(this.comboBoxSwitchVectors_SelectedIndexChanged);
            // 
            // labelSwitchVectors
            // 
            resources.ApplyResources(this.labelSwitchVectors, "labelSwitchVectors");
            this.labelSwitchVectors.Name = "labelSwitchVectors";
            // 
            // toolStripSwitchControl
            // 
            this.toolStripSwitchControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnAdd,
            this.toolStripButtonRemoveSwitchControl,
            this.tscbLocalControl,
            this.tsLabelLocalControl,
            this.toolStripButton1,
            this.toolStripButton2});
            resources.ApplyResources(this.toolStripSwitchControl, "toolStripSwitchControl");
            this.toolStripSwitchControl.Name = "toolStripSwitchControl";
            // 
            // tsBtnAdd
            // 
            this.actionList.SetAction(this.tsBtnAdd, this.actionAddSwitchControl);
            this.tsBtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsBtnAdd, "tsBtnAdd");
            this.tsBtnAdd.Name = "tsBtnAdd";
            // 
            // toolStripButtonRemoveSwitchControl
            // 
            this.actionList.SetAction(this.toolStripButtonRemoveSwitchControl, this.actionRemoveSwitchControl);
            this.toolStripButtonRemoveSwitchControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemoveSwitchControl.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripButtonRemoveSwitchControl, "toolStripButtonRemoveSwitchControl");
            this.toolStripButtonRemoveSwitchControl.Name = "toolStripButtonRemoveSwitchControl";
            // 
            // tscbLocalControl
            // 
            this.tscbLocalControl.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tscbLocalControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbLocalControl.Name = "tscbLocalControl";
            resources.ApplyResources(this.tscbLocalControl, "tscbLocalControl");
            this.tscbLocalControl.SelectedIndexChanged += new System.EventHandler(this.tscbLocalControl_SelectedIndexChanged);
            // 
            // tsLabelLocalControl
            // 
            this.tsLabelLocalControl.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsLabelLocalControl.Name = "tsLabelLocalControl";
            resources.ApplyResources(this.tsLabelLocalControl, "tsLabelLocalControl");
            // 
            // toolStripButton1
            // 
            this.actionList.SetAction(this.toolStripButton1, this.actionMoveUpSwitchControl);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.actionList.SetAction(this.toolStripButton2, this.actionMoveDownSwitchControl);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // actionList
            // 
            this.actionList.Actions.Add(this.actionAddSwitchControl);
            this.actionList.Actions.Add(this.actionRemoveSwitchControl);
            this.actionList.Actions.Add(this.actionMoveUpSwitchControl);
            this.actionList.Actions.Add(this.actionMoveDownSwitchControl);
            this.actionList.ContainerControl = this;
            // 
            // actionAddSwitchControl
            // 
            this.actionAddSwitchControl.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.actionAddSwitchControl.Execute += new System.EventHandler(this.actionAddSwitchControl_Execute);
            // 
            // actionRemoveSwitchControl
            // 
            this.actionRemoveSwitchControl.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.actionRemoveSwitchControl.Execute += new System.EventHandler(this.actionRemoveSwitchControl_Execute);
            // 
            // actionMoveUpSwitchControl
            // 
            this.actionMoveUpSwitchControl.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.actionMoveUpSwitchControl.Execute += new System.EventHandler(this.actionMoveUpSwitchControl_Execute);
            this.actionMoveUpSwitchControl.Update += new System.EventHandler(this.actionMoveUpSwitchControl_Update);
            // 
            // actionMoveDownSwitchControl
            // 
            this.actionMoveDownSwitchControl.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.actionMoveDownSwitchControl.Execute += new System.EventHandler(this.actionMoveDownSwitchControl_Execute);
            this.actionMoveDownSwitchControl.Update += new System.EventHandler(this.actionMoveDownSwitchControl_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            dataGridViewCellStyle22.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle22.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle22;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "Value";
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn1.DividerWidth = 2;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumn2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumn3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn3.DividerWidth = 2;
            resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            this.dataGridViewComboBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewComboBoxColumn4
            // 
            this.dataGridViewComboBoxColumn4.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn4, "dataGridViewComboBoxColumn4");
            this.dataGridViewComboBoxColumn4.Name = "dataGridViewComboBoxColumn4";
            this.dataGridViewComboBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewComboBoxColumn5
            // 
            this.dataGridViewComboBoxColumn5.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn5.DividerWidth = 2;
            resources.ApplyResources(this.dataGridViewComboBoxColumn5, "dataGridViewComboBoxColumn5");
            this.dataGridViewComboBoxColumn5.Name = "dataGridViewComboBoxColumn5";
            this.dataGridViewComboBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewComboBoxColumn6
            // 
            this.dataGridViewComboBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumn6.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn6, "dataGridViewComboBoxColumn6");
            this.dataGridViewComboBoxColumn6.Name = "dataGridViewComboBoxColumn6";
            this.dataGridViewComboBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn7
            // 
            this.dataGridViewComboBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumn7.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn7.DividerWidth = 2;
            resources.ApplyResources(this.dataGridViewComboBoxColumn7, "dataGridViewComboBoxColumn7");
            this.dataGridViewComboBoxColumn7.Name = "dataGridViewComboBoxColumn7";
            // 
            // dataGridViewComboBoxColumn8
            // 
            this.dataGridViewComboBoxColumn8.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn8, "dataGridViewComboBoxColumn8");
            this.dataGridViewComboBoxColumn8.Name = "dataGridViewComboBoxColumn8";
            // 
            // dataGridViewComboBoxColumn9
            // 
            this.dataGridViewComboBoxColumn9.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn9, "dataGridViewComboBoxColumn9");
            this.dataGridViewComboBoxColumn9.Name = "dataGridViewComboBoxColumn9";
            // 
            // dataGridViewComboBoxColumn10
            // 
            this.dataGridViewComboBoxColumn10.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn10, "dataGridViewComboBoxColumn10");
            this.dataGridViewComboBoxColumn10.Name = "dataGridViewComboBoxColumn10";
            // 
            // dataGridViewComboBoxColumn11
            // 
            this.dataGridViewComboBoxColumn11.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn11, "dataGridViewComboBoxColumn11");
            this.dataGridViewComboBoxColumn11.Name = "dataGridViewComboBoxColumn11";
            // 
            // dataGridViewComboBoxColumn12
            // 
            this.dataGridViewComboBoxColumn12.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn12, "dataGridViewComboBoxColumn12");
            this.dataGridViewComboBoxColumn12.Name = "dataGridViewComboBoxColumn12";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // ColumnNo
            // 
            this.ColumnNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnNo.Frozen = true;
            resources.ApplyResources(this.ColumnNo, "ColumnNo");
            this.ColumnNo.Name = "ColumnNo";
            this.ColumnNo.ReadOnly = true;
            this.ColumnNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnSwitchName
            // 
            this.clmnSwitchName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnSwitchName.Frozen = true;
            resources.ApplyResources(this.clmnSwitchName, "clmnSwitchName");
            this.clmnSwitchName.Name = "clmnSwitchName";
            this.clmnSwitchName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnType
            // 
            this.clmnType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnType, "clmnType");
            this.clmnType.Name = "clmnType";
            this.clmnType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnSubType
            // 
            this.clmnSubType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnSubType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnSubType, "clmnSubType");
            this.clmnSubType.Name = "clmnSubType";
            this.clmnSubType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // columnPrefixLN
            // 
            resources.ApplyResources(this.columnPrefixLN, "columnPrefixLN");
            this.columnPrefixLN.Name = "columnPrefixLN";
            this.columnPrefixLN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnClassLN
            // 
            resources.ApplyResources(this.columnClassLN, "columnClassLN");
            this.columnClassLN.Name = "columnClassLN";
            this.columnClassLN.ReadOnly = true;
            this.columnClassLN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnInstanceLN1
            // 
            resources.ApplyResources(this.columnInstanceLN1, "columnInstanceLN1");
            this.columnInstanceLN1.Name = "columnInstanceLN1";
            this.columnInstanceLN1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnInstanceLN1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnInstanceLN2
            // 
            resources.ApplyResources(this.columnInstanceLN2, "columnInstanceLN2");
            this.columnInstanceLN2.Name = "columnInstanceLN2";
            this.columnInstanceLN2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnInstanceLN2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnInstanceLN3
            // 
            resources.ApplyResources(this.columnInstanceLN3, "columnInstanceLN3");
            this.columnInstanceLN3.Name = "columnInstanceLN3";
            this.columnInstanceLN3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnInstanceLN3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnInstanceLN4
            // 
            resources.ApplyResources(this.columnInstanceLN4, "columnInstanceLN4");
            this.columnInstanceLN4.Name = "columnInstanceLN4";
            this.columnInstanceLN4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnInstanceLN4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnLN
            // 
            resources.ApplyResources(this.columnLN, "columnLN");
            this.columnLN.Name = "columnLN";
            this.columnLN.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnInterface
            // 
            this.clmnInterface.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnInterface, "clmnInterface");
            this.clmnInterface.Name = "clmnInterface";
            this.clmnInterface.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnProtocol
            // 
            this.clmnProtocol.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnProtocol, "clmnProtocol");
            this.clmnProtocol.Name = "clmnProtocol";
            this.clmnProtocol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnCommunicationInterface
            // 
            this.clmnCommunicationInterface.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnCommunicationInterface.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnCommunicationInterface, "clmnCommunicationInterface");
            this.clmnCommunicationInterface.Name = "clmnCommunicationInterface";
            // 
            // clmnProgramProtokol
            // 
            this.clmnProgramProtokol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnProgramProtokol.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnProgramProtokol, "clmnProgramProtokol");
            this.clmnProgramProtokol.Name = "clmnProgramProtokol";
            this.clmnProgramProtokol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnControlModel
            // 
            this.clmnControlModel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnControlModel.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnControlModel, "clmnControlModel");
            this.clmnControlModel.Name = "clmnControlModel";
            // 
            // clmnSwitch
            // 
            this.clmnSwitch.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnSwitch.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.clmnSwitch.DividerWidth = 1;
            resources.ApplyResources(this.clmnSwitch, "clmnSwitch");
            this.clmnSwitch.Name = "clmnSwitch";
            // 
            // clmnSwitchType
            // 
            this.clmnSwitchType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnSwitchType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.clmnSwitchType, "clmnSwitchType");
            this.clmnSwitchType.Name = "clmnSwitchType";
            // 
            // SwitchControlForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStripSwitchControl);
            this.Controls.Add(this.textBox1);
            this.Name = "SwitchControlForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwSwitchControl)).EndInit();
            this.tabControlParams.ResumeLayout(false);
            this.tabPageParam.ResumeLayout(false);
            this.tabPageParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParams)).EndInit();
            this.tabPageResource.ResumeLayout(false);
            this.tabPageResource.PerformLayout();
            this.tableLayoutPanelParams.ResumeLayout(false);
            this.tableLayoutPanelParams.PerformLayout();
            this.pnlSwitchProperties.ResumeLayout(false);
            this.collapsPnlSignalsDelays.ResumeLayout(false);
            this.collapsPnlSignalsDelays.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.collapsPnlSwitchOperationDegrees.ResumeLayout(false);
            this.collapsablePanelSignalImosState.ResumeLayout(false);
            this.collapsablePanelSignalImosState.PerformLayout();
            this.collapsPnlSwitchOnTable.ResumeLayout(false);
            this.collapsPnlSwitchOffTable.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripSwitchControl.ResumeLayout(false);
            this.toolStripSwitchControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
#pragma warning restore 1591
