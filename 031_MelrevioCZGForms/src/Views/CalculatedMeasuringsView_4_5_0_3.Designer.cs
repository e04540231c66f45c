namespace Melrevio.CZGForms.Views
{
    partial class CalculatedMeasuringsView_4_5_0_3
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculatedMeasuringsView_4_5_0_3));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.gbCM = new System.Windows.Forms.GroupBox();
            this.dtGrdVwCalculatedMeasurings = new Melrevio.CZGForms.Controls.CustomDataGrid();
            this.clmnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMeasuringName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnIsNominal = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnMeasuringUnit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnBtnEdIzm = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmnMeasuringFormula = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnFormula = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmnMeasuringFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnBtnFormat = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmnSmoothCoeff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDeadBand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDbAbsolute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnIsVisible = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnFPResult = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnOscillography = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnEnableInFree = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnRangeLimitsEnable = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnRangeLimits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRangeLimitsBtn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.contextMenuCalculatedMeasurings = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrMenuItemSetAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrMenuItemClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrMenuItemSetAllSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrMenuItemClearAllSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.gbParams = new System.Windows.Forms.GroupBox();
            this.dtGrdViewParams = new System.Windows.Forms.DataGridView();
            this.clmnParamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Значение = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actPasteCalcMeas = new Crad.Windows.Forms.Actions.Action();
            this.actAddCalculatedMeasuring = new Crad.Windows.Forms.Actions.Action();
            this.actRemoveCalculatedMeasurings = new Crad.Windows.Forms.Actions.Action();
            this.actMoveMeasuringsUp = new Crad.Windows.Forms.Actions.Action();
            this.actMoveMeasuringDown = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.udCalcMeasuringInterval = new System.Windows.Forms.NumericUpDown();
            this.buttonHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.gbCM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwCalculatedMeasurings)).BeginInit();
            this.contextMenuCalculatedMeasurings.SuspendLayout();
            this.gbParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewParams)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udCalcMeasuringInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.gbCM);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.gbParams);
            // 
            // gbCM
            // 
            this.gbCM.Controls.Add(this.dtGrdVwCalculatedMeasurings);
            resources.ApplyResources(this.gbCM, "gbCM");
            this.gbCM.Name = "gbCM";
            this.gbCM.TabStop = false;
            // 
            // dtGrdVwCalculatedMeasurings
            // 
            this.dtGrdVwCalculatedMeasurings.AllowUserToAddRows = false;
            this.dtGrdVwCalculatedMeasurings.AllowUserToDeleteRows = false;
            this.dtGrdVwCalculatedMeasurings.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwCalculatedMeasurings.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdVwCalculatedMeasurings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwCalculatedMeasurings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNumber,
            this.clmnMeasuringName,
            this.clmnIsNominal,
            this.clmnMeasuringUnit,
            this.clmnBtnEdIzm,
            this.clmnMeasuringFormula,
            this.clmnFormula,
            this.clmnMeasuringFormat,
            this.clmnBtnFormat,
            this.clmnSmoothCoeff,
            this.clmnMaxValue,
            this.clmnDeadBand,
            this.clmnDbAbsolute,
            this.clmnIsVisible,
            this.clmnFPResult,
            this.clmnOscillography,
            this.clmnEnableInFree,
            this.clmnRangeLimitsEnable,
            this.clmnRangeLimits,
            this.clmnRangeLimitsBtn});
            this.dtGrdVwCalculatedMeasurings.ContextMenuStrip = this.contextMenuCalculatedMeasurings;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwCalculatedMeasurings.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dtGrdVwCalculatedMeasurings, "dtGrdVwCalculatedMeasurings");
            this.dtGrdVwCalculatedMeasurings.Name = "dtGrdVwCalculatedMeasurings";
            this.dtGrdVwCalculatedMeasurings.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwCalculatedMeasurings_CellClick);
            this.dtGrdVwCalculatedMeasurings.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwCalculatedMeasurings_CellFormatting);
            this.dtGrdVwCalculatedMeasurings.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtGrdVwCalculatedMeasurings_CellMouseDown);
            this.dtGrdVwCalculatedMeasurings.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwCalculatedMeasurings_CellParsing);
            this.dtGrdVwCalculatedMeasurings.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwCalculatedMeasurings_CellValidating);
            this.dtGrdVwCalculatedMeasurings.CurrentCellChanged += new System.EventHandler(this.dtGrdVwCalculatedMeasurings_CurrentCellChanged);
            this.dtGrdVwCalculatedMeasurings.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwCalculatedMeasurings_DataError);
            this.dtGrdVwCalculatedMeasurings.SelectionChanged += new System.EventHandler(this.dtGrdVwCalculatedMeasurings_SelectionChanged);
            this.dtGrdVwCalculatedMeasurings.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dtGrdVwCalculatedMeasurings_KeyUp);
            // 
            // clmnNumber
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.clmnNumber.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.clmnNumber, "clmnNumber");
            this.clmnNumber.Name = "clmnNumber";
            this.clmnNumber.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMeasuringName
            // 
            resources.ApplyResources(this.clmnMeasuringName, "clmnMeasuringName");
            this.clmnMeasuringName.MaxInputLength = 32183;
            this.clmnMeasuringName.Name = "clmnMeasuringName";
            // 
            // clmnIsNominal
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnIsNominal.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.clmnIsNominal, "clmnIsNominal");
            this.clmnIsNominal.Name = "clmnIsNominal";
            this.clmnIsNominal.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnMeasuringUnit
            // 
            this.clmnMeasuringUnit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.clmnMeasuringUnit, "clmnMeasuringUnit");
            this.clmnMeasuringUnit.Name = "clmnMeasuringUnit";
            this.clmnMeasuringUnit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnBtnEdIzm
            // 
            resources.ApplyResources(this.clmnBtnEdIzm, "clmnBtnEdIzm");
            this.clmnBtnEdIzm.Name = "clmnBtnEdIzm";
            this.clmnBtnEdIzm.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmnBtnEdIzm.Text = "   ";
            // 
            // clmnMeasuringFormula
            // 
            resources.ApplyResources(this.clmnMeasuringFormula, "clmnMeasuringFormula");
            this.clmnMeasuringFormula.Name = "clmnMeasuringFormula";
            // 
            // clmnFormula
            // 
            resources.ApplyResources(this.clmnFormula, "clmnFormula");
            this.clmnFormula.Name = "clmnFormula";
            this.clmnFormula.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmnFormula.Text = "   ";
            // 
            // clmnMeasuringFormat
            // 
            resources.ApplyResources(this.clmnMeasuringFormat, "clmnMeasuringFormat");
            this.clmnMeasuringFormat.Name = "clmnMeasuringFormat";
            // 
            // clmnBtnFormat
            // 
            resources.ApplyResources(this.clmnBtnFormat, "clmnBtnFormat");
            this.clmnBtnFormat.Name = "clmnBtnFormat";
            this.clmnBtnFormat.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmnBtnFormat.Text = "   ";
            // 
            // clmnSmoothCoeff
            // 
            dataGridViewCellStyle5.Format = "N4";
            this.clmnSmoothCoeff.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.clmnSmoothCoeff, "clmnSmoothCoeff");
            this.clmnSmoothCoeff.Name = "clmnSmoothCoeff";
            // 
            // clmnMaxValue
            // 
            resources.ApplyResources(this.clmnMaxValue, "clmnMaxValue");
            this.clmnMaxValue.Name = "clmnMaxValue";
            // 
            // clmnDeadBand
            // 
            resources.ApplyResources(this.clmnDeadBand, "clmnDeadBand");
            this.clmnDeadBand.Name = "clmnDeadBand";
            // 
            // clmnDbAbsolute
            // 
            resources.ApplyResources(this.clmnDbAbsolute, "clmnDbAbsolute");
            this.clmnDbAbsolute.Name = "clmnDbAbsolute";
            this.clmnDbAbsolute.ReadOnly = true;
            // 
            // clmnIsVisible
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnIsVisible.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.clmnIsVisible, "clmnIsVisible");
            this.clmnIsVisible.Name = "clmnIsVisible";
            this.clmnIsVisible.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnFPResult
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnFPResult.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.clmnFPResult, "clmnFPResult");
            this.clmnFPResult.Name = "clmnFPResult";
            this.clmnFPResult.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnFPResult.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmnOscillography
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnOscillography.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.clmnOscillography, "clmnOscillography");
            this.clmnOscillography.Name = "clmnOscillography";
            // 
            // clmnEnableInFree
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnEnableInFree.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.clmnEnableInFree, "clmnEnableInFree");
            this.clmnEnableInFree.Name = "clmnEnableInFree";
            // 
            // clmnRangeLimitsEnable
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnRangeLimitsEnable.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.clmnRangeLimitsEnable, "clmnRangeLimitsEnable");
            this.clmnRangeLimitsEnable.Name = "clmnRangeLimitsEnable";
            // 
            // clmnRangeLimits
            // 
            resources.ApplyResources(this.clmnRangeLimits, "clmnRangeLimits");
            this.clmnRangeLimits.Name = "clmnRangeLimits";
            this.clmnRangeLimits.ReadOnly = true;
            // 
            // clmnRangeLimitsBtn
            // 
            resources.ApplyResources(this.clmnRangeLimitsBtn, "clmnRangeLimitsBtn");
            this.clmnRangeLimitsBtn.Name = "clmnRangeLimitsBtn";
            this.clmnRangeLimitsBtn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnRangeLimitsBtn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // contextMenuCalculatedMeasurings
            // 
            this.contextMenuCalculatedMeasurings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrMenuItemCopy,
            this.tlStrMenuItemPaste,
            this.tlStrMenuItemSetAll,
            this.tlStrMenuItemClearAll,
            this.tlStrMenuItemSetAllSelect,
            this.tlStrMenuItemClearAllSelect});
            this.contextMenuCalculatedMeasurings.Name = "contextMenuCalculatedMeasurings";
            resources.ApplyResources(this.contextMenuCalculatedMeasurings, "contextMenuCalculatedMeasurings");
            this.contextMenuCalculatedMeasurings.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuCalculatedMeasurings_Opening);
            // 
            // tlStrMenuItemCopy
            // 
            this.tlStrMenuItemCopy.Name = "tlStrMenuItemCopy";
            resources.ApplyResources(this.tlStrMenuItemCopy, "tlStrMenuItemCopy");
            this.tlStrMenuItemCopy.Click += new System.EventHandler(this.tlStrMenuItemCopy_Click);
            // 
            // tlStrMenuItemPaste
            // 
            this.actionList1.SetAction(this.tlStrMenuItemPaste, this.actPasteCalcMeas);
            this.tlStrMenuItemPaste.Name = "tlStrMenuItemPaste";
            resources.ApplyResources(this.tlStrMenuItemPaste, "tlStrMenuItemPaste");
            // 
            // tlStrMenuItemSetAll
            // 
            this.tlStrMenuItemSetAll.Name = "tlStrMenuItemSetAll";
            resources.ApplyResources(this.tlStrMenuItemSetAll, "tlStrMenuItemSetAll");
            this.tlStrMenuItemSetAll.Click += new System.EventHandler(this.tlStrMenuItemSetAll_Click);
            // 
            // tlStrMenuItemClearAll
            // 
            this.tlStrMenuItemClearAll.Name = "tlStrMenuItemClearAll";
            resources.ApplyResources(this.tlStrMenuItemClearAll, "tlStrMenuItemClearAll");
            this.tlStrMenuItemClearAll.Click += new System.EventHandler(this.tlStrMenuItemClearAll_Click);
            // 
            // tlStrMenuItemSetAllSelect
            // 
            this.tlStrMenuItemSetAllSelect.Name = "tlStrMenuItemSetAllSelect";
            resources.ApplyResources(this.tlStrMenuItemSetAllSelect, "tlStrMenuItemSetAllSelect");
            this.tlStrMenuItemSetAllSelect.Click += new System.EventHandler(this.tlStrMenuItemSetAllSelect_Click);
            // 
            // tlStrMenuItemClearAllSelect
            // 
            this.tlStrMenuItemClearAllSelect.Name = "tlStrMenuItemClearAllSelect";
            resources.ApplyResources(this.tlStrMenuItemClearAllSelect, "tlStrMenuItemClearAllSelect");
            this.tlStrMenuItemClearAllSelect.Click += new System.EventHandler(this.tlStrMenuItemClearAllSelect_Click);
            // 
            // gbParams
            // 
            this.gbParams.Controls.Add(this.dtGrdViewParams);
            resources.ApplyResources(this.gbParams, "gbParams");
            this.gbParams.Name = "gbParams";
            this.gbParams.TabStop = false;
            // 
            // dtGrdViewParams
            // 
            this.dtGrdViewParams.AllowUserToAddRows = false;
            this.dtGrdViewParams.AllowUserToDeleteRows = false;
            this.dtGrdViewParams.AllowUserToResizeRows = false;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdViewParams.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.dtGrdViewParams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdViewParams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnParamName,
            this.Значение});
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdViewParams.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.dtGrdViewParams, "dtGrdViewParams");
            this.dtGrdViewParams.Name = "dtGrdViewParams";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdViewParams.RowHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dtGrdViewParams.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdViewParams_CellEndEdit);
            this.dtGrdViewParams.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdViewParams_CellParsing);
            this.dtGrdViewParams.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdViewParams_CellValidating);
            // 
            // clmnParamName
            // 
            resources.ApplyResources(this.clmnParamName, "clmnParamName");
            this.clmnParamName.Name = "clmnParamName";
            this.clmnParamName.ReadOnly = true;
            this.clmnParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Значение
            // 
            resources.ApplyResources(this.Значение, "Значение");
            this.Значение.Name = "Значение";
            this.Значение.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton4});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.actionList1.SetAction(this.toolStripButton1, this.actAddCalculatedMeasuring);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.actionList1.SetAction(this.toolStripButton2, this.actRemoveCalculatedMeasurings);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButton3
            // 
            this.actionList1.SetAction(this.toolStripButton3, this.actMoveMeasuringsUp);
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.actionList1.SetAction(this.toolStripButton4, this.actMoveMeasuringDown);
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actAddCalculatedMeasuring);
            this.actionList1.Actions.Add(this.actRemoveCalculatedMeasurings);
            this.actionList1.Actions.Add(this.actMoveMeasuringsUp);
            this.actionList1.Actions.Add(this.actMoveMeasuringDown);
            this.actionList1.Actions.Add(this.actPasteCalcMeas);
            this.actionList1.ContainerControl = this;
            // 
            // actPasteCalcMeas
            // 
            resources.ApplyResources(this.actPasteCalcMeas, "actPasteCalcMeas");
            this.actPasteCalcMeas.Execute += new System.EventHandler(this.actPasteCalcMeas_Execute);
            // 
            // actAddCalculatedMeasuring
            // 
            this.actAddCalculatedMeasuring.Image = ((System.Drawing.Image)(resources.GetObject("actAddCalculatedMeasuring.Image")));
            resources.ApplyResources(this.actAddCalculatedMeasuring, "actAddCalculatedMeasuring");
            this.actAddCalculatedMeasuring.Execute += new System.EventHandler(this.actAddCalculatedMeasuring_Execute);
            // 
            // actRemoveCalculatedMeasurings
            // 
            this.actRemoveCalculatedMeasurings.Image = ((System.Drawing.Image)(resources.GetObject("actRemoveCalculatedMeasurings.Image")));
            resources.ApplyResources(this.actRemoveCalculatedMeasurings, "actRemoveCalculatedMeasurings");
            this.actRemoveCalculatedMeasurings.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.action_BeforeExecute);
            this.actRemoveCalculatedMeasurings.Execute += new System.EventHandler(this.actRemoveCalculatedMeasurings_Execute);
            this.actRemoveCalculatedMeasurings.Update += new System.EventHandler(this.actRemoveCalculatedMeasurings_Update);
            // 
            // actMoveMeasuringsUp
            // 
            this.actMoveMeasuringsUp.Image = ((System.Drawing.Image)(resources.GetObject("actMoveMeasuringsUp.Image")));
            resources.ApplyResources(this.actMoveMeasuringsUp, "actMoveMeasuringsUp");
            this.actMoveMeasuringsUp.Execute += new System.EventHandler(this.actMoveMeasuringsUp_Execute);
            this.actMoveMeasuringsUp.Update += new System.EventHandler(this.actMoveMeasuringsUp_Update);
            // 
            // actMoveMeasuringDown
            // 
            this.actMoveMeasuringDown.Image = ((System.Drawing.Image)(resources.GetObject("actMoveMeasuringDown.Image")));
            resources.ApplyResources(this.actMoveMeasuringDown, "actMoveMeasuringDown");
            this.actMoveMeasuringDown.Execute += new System.EventHandler(this.actMoveMeasuringDown_Execute);
            this.actMoveMeasuringDown.Update += new System.EventHandler(this.actMoveMeasuringDown_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.udCalcMeasuringInterval);
            this.panel1.Controls.Add(this.buttonHelp);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // udCalcMeasuringInterval
            // 
            this.udCalcMeasuringInterval.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            resources.ApplyResources(this.udCalcMeasuringInterval, "udCalcMeasuringInterval");
            this.udCalcMeasuringInterval.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.udCalcMeasuringInterval.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.udCalcMeasuringInterval.Name = "udCalcMeasuringInterval";
            this.udCalcMeasuringInterval.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.udCalcMeasuringInterval.ValueChanged += new System.EventHandler(this.udCalcMeasuringInterval_ValueChanged);
            this.udCalcMeasuringInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.udCalcMeasuringInterval_KeyPress);
            this.udCalcMeasuringInterval.Validating += new System.ComponentModel.CancelEventHandler(this.udCalcMeasuringInterval_Validating);
            this.udCalcMeasuringInterval.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // CalculatedMeasuringsView_4_5_0_3
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Name = "CalculatedMeasuringsView_4_5_0_3";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.gbCM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwCalculatedMeasurings)).EndInit();
            this.contextMenuCalculatedMeasurings.ResumeLayout(false);
            this.gbParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewParams)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udCalcMeasuringInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private enum selectOption
        {
            Select = 0,
            All = 1
        }
        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private Melrevio.CZGForms.Controls.CustomDataGrid dtGrdVwCalculatedMeasurings;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actAddCalculatedMeasuring;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Crad.Windows.Forms.Actions.Action actRemoveCalculatedMeasurings;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private Crad.Windows.Forms.Actions.Action actMoveMeasuringsUp;
        private Crad.Windows.Forms.Actions.Action actMoveMeasuringDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ContextMenuStrip contextMenuCalculatedMeasurings;
        private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemCopy;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown udCalcMeasuringInterval;
        private System.Windows.Forms.GroupBox gbParams;
        private System.Windows.Forms.DataGridView dtGrdViewParams;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.GroupBox gbCM;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnParamName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Значение;
        private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemSetAll;
        private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemClearAll;
        private Crad.Windows.Forms.Actions.Action actPasteCalcMeas;
        private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemSetAllSelect;
        private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemClearAllSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasuringName;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnIsNominal;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnMeasuringUnit;
        private System.Windows.Forms.DataGridViewButtonColumn clmnBtnEdIzm;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasuringFormula;
        private System.Windows.Forms.DataGridViewButtonColumn clmnFormula;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasuringFormat;
        private System.Windows.Forms.DataGridViewButtonColumn clmnBtnFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnSmoothCoeff;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnMaxValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnDeadBand;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnDbAbsolute;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnIsVisible;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnFPResult;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnOscillography;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnEnableInFree;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnRangeLimitsEnable;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnRangeLimits;
        private System.Windows.Forms.DataGridViewButtonColumn clmnRangeLimitsBtn;
    }
}
