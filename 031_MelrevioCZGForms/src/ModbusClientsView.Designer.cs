namespace Melrevio.CZGForms
{
    using System.Windows.Forms;
    using Melrevio.Common.AntiFlickerControls;
    using Melrevio.UUtils;

    partial class ModbusClientsView
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModbusClientsView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBoxTerminalsView = new System.Windows.Forms.GroupBox();
            this.treeViewModbusClients = new TreeViewNF();
            this.contextMenuStripTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAddServer = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRemoveServer = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAddDataSet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRemoveDataSet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAddRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.функция2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.функция3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.функция4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.функция5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.функция6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.функция15ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.функция16ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRemoveRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.panelRequestSettings = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxNumFormat = new System.Windows.Forms.ComboBox();
            this.buttonRemoveData = new System.Windows.Forms.Button();
            this.buttonAddData = new System.Windows.Forms.Button();
            this.dtGrdVwDataProperties = new System.Windows.Forms.DataGridView();
            this.ColumnParamNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnElementType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnDataName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSourceMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDataParam1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDataParam2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSource = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.сlmnSourceAdress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnRecivier = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnRecivierAdress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelDataSetSettings = new System.Windows.Forms.Panel();
            this.textBoxDataSetName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericRequestsOnError = new System.Windows.Forms.NumericUpDown();
            this.labelRequestsOnError = new System.Windows.Forms.Label();
            this.numericRetryPeriod = new System.Windows.Forms.NumericUpDown();
            this.labelRetryPeriod = new System.Windows.Forms.Label();
            this.panelModBusClientSettings = new System.Windows.Forms.Panel();
            this.cbNumericEndian = new System.Windows.Forms.ComboBox();
            this.textBoxServerName = new System.Windows.Forms.TextBox();
            this.labelEndian = new System.Windows.Forms.Label();
            this.numericErrorsBeforeDisc = new System.Windows.Forms.NumericUpDown();
            this.labelErrorsBeforeDisc = new System.Windows.Forms.Label();
            this.numericReconnectTime = new System.Windows.Forms.NumericUpDown();
            this.labelReconnectTime = new System.Windows.Forms.Label();
            this.numericResponseTime = new System.Windows.Forms.NumericUpDown();
            this.labelResponseTime = new System.Windows.Forms.Label();
            this.numericTerminalAdress = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.labelTerminalAdress = new System.Windows.Forms.Label();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxTerminalsView.SuspendLayout();
            this.contextMenuStripTree.SuspendLayout();
            this.groupBoxSettings.SuspendLayout();
            this.panelRequestSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwDataProperties)).BeginInit();
            this.panelDataSetSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRequestsOnError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRetryPeriod)).BeginInit();
            this.panelModBusClientSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericErrorsBeforeDisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericReconnectTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericResponseTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTerminalAdress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTerminalsView
            // 
            this.groupBoxTerminalsView.Controls.Add(this.treeViewModbusClients);
            resources.ApplyResources(this.groupBoxTerminalsView, "groupBoxTerminalsView");
            this.groupBoxTerminalsView.Name = "groupBoxTerminalsView";
            this.groupBoxTerminalsView.TabStop = false;
            // 
            // treeViewModbusClients
            // 
            this.treeViewModbusClients.ContextMenuStrip = this.contextMenuStripTree;
            resources.ApplyResources(this.treeViewModbusClients, "treeViewModbusClients");
            this.treeViewModbusClients.HideSelection = false;
            this.treeViewModbusClients.LabelEdit = true;
            this.treeViewModbusClients.Name = "treeViewModbusClients";
            this.treeViewModbusClients.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewModbusClients_BeforeLabelEdit);
            this.treeViewModbusClients.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewModbusClients_AfterLabelEdit);
            this.treeViewModbusClients.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewModbusClients_BeforeSelect);
            this.treeViewModbusClients.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewModbusClients_AfterSelect);
            this.treeViewModbusClients.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewModbusClients_NodeMouseClick);
            // 
            // contextMenuStripTree
            // 
            this.contextMenuStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAddServer,
            this.ToolStripMenuItemRemoveServer,
            this.ToolStripMenuItemAddDataSet,
            this.ToolStripMenuItemRemoveDataSet,
            this.ToolStripMenuItemAddRequest,
            this.ToolStripMenuItemRemoveRequest});
            this.contextMenuStripTree.Name = "contextMenuStripTree";
            resources.ApplyResources(this.contextMenuStripTree, "contextMenuStripTree");
            // 
            // ToolStripMenuItemAddServer
            // 
            this.ToolStripMenuItemAddServer.Name = "ToolStripMenuItemAddServer";
            resources.ApplyResources(this.ToolStripMenuItemAddServer, "ToolStripMenuItemAddServer");
            this.ToolStripMenuItemAddServer.Click += new System.EventHandler(this.ToolStripMenuItemAddServer_Click);
            // 
            // ToolStripMenuItemRemoveServer
            // 
            this.ToolStripMenuItemRemoveServer.Name = "ToolStripMenuItemRemoveServer";
            resources.ApplyResources(this.ToolStripMenuItemRemoveServer, "ToolStripMenuItemRemoveServer");
            this.ToolStripMenuItemRemoveServer.Click += new System.EventHandler(this.ToolStripMenuItemRemoveServer_Click);
            // 
            // ToolStripMenuItemAddDataSet
            // 
            this.ToolStripMenuItemAddDataSet.Name = "ToolStripMenuItemAddDataSet";
            resources.ApplyResources(this.ToolStripMenuItemAddDataSet, "ToolStripMenuItemAddDataSet");
            this.ToolStripMenuItemAddDataSet.Click += new System.EventHandler(this.ToolStripMenuItemAddDataSet_Click);
            // 
            // ToolStripMenuItemRemoveDataSet
            // 
            this.ToolStripMenuItemRemoveDataSet.Name = "ToolStripMenuItemRemoveDataSet";
            resources.ApplyResources(this.ToolStripMenuItemRemoveDataSet, "ToolStripMenuItemRemoveDataSet");
            this.ToolStripMenuItemRemoveDataSet.Click += new System.EventHandler(this.ToolStripMenuItemRemoveDataSet_Click);
            // 
            // ToolStripMenuItemAddRequest
            // 
            this.ToolStripMenuItemAddRequest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.функция2ToolStripMenuItem,
            this.функция3ToolStripMenuItem,
            this.функция4ToolStripMenuItem,
            this.функция5ToolStripMenuItem,
            this.функция6ToolStripMenuItem,
            this.функция15ToolStripMenuItem,
            this.функция16ToolStripMenuItem});
            this.ToolStripMenuItemAddRequest.Name = "ToolStripMenuItemAddRequest";
            resources.ApplyResources(this.ToolStripMenuItemAddRequest, "ToolStripMenuItemAddRequest");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Tag = "1";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // функция2ToolStripMenuItem
            // 
            this.функция2ToolStripMenuItem.Name = "функция2ToolStripMenuItem";
            resources.ApplyResources(this.функция2ToolStripMenuItem, "функция2ToolStripMenuItem");
            this.функция2ToolStripMenuItem.Tag = "2";
            this.функция2ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // функция3ToolStripMenuItem
            // 
            this.функция3ToolStripMenuItem.Name = "функция3ToolStripMenuItem";
            resources.ApplyResources(this.функция3ToolStripMenuItem, "функция3ToolStripMenuItem");
            this.функция3ToolStripMenuItem.Tag = "3";
            this.функция3ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // функция4ToolStripMenuItem
            // 
            this.функция4ToolStripMenuItem.Name = "функция4ToolStripMenuItem";
            resources.ApplyResources(this.функция4ToolStripMenuItem, "функция4ToolStripMenuItem");
            this.функция4ToolStripMenuItem.Tag = "4";
            this.функция4ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // функция5ToolStripMenuItem
            // 
            this.функция5ToolStripMenuItem.Name = "функция5ToolStripMenuItem";
            resources.ApplyResources(this.функция5ToolStripMenuItem, "функция5ToolStripMenuItem");
            this.функция5ToolStripMenuItem.Tag = "5";
            this.функция5ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // функция6ToolStripMenuItem
            // 
            this.функция6ToolStripMenuItem.Name = "функция6ToolStripMenuItem";
            resources.ApplyResources(this.функция6ToolStripMenuItem, "функция6ToolStripMenuItem");
            this.функция6ToolStripMenuItem.Tag = "6";
            this.функция6ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // функция15ToolStripMenuItem
            // 
            this.функция15ToolStripMenuItem.Name = "функция15ToolStripMenuItem";
            resources.ApplyResources(this.функция15ToolStripMenuItem, "функция15ToolStripMenuItem");
            this.функция15ToolStripMenuItem.Tag = "15";
            this.функция15ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // функция16ToolStripMenuItem
            // 
            this.функция16ToolStripMenuItem.Name = "функция16ToolStripMenuItem";
            resources.ApplyResources(this.функция16ToolStripMenuItem, "функция16ToolStripMenuItem");
            this.функция16ToolStripMenuItem.Tag = "16";
            this.функция16ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemAddRequest_Click);
            // 
            // ToolStripMenuItemRemoveRequest
            // 
            this.ToolStripMenuItemRemoveRequest.Name = "ToolStripMenuItemRemoveRequest";
            resources.ApplyResources(this.ToolStripMenuItemRemoveRequest, "ToolStripMenuItemRemoveRequest");
            this.ToolStripMenuItemRemoveRequest.Click += new System.EventHandler(this.ToolStripMenuItemRemoveRequest_Click);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.panelRequestSettings);
            this.groupBoxSettings.Controls.Add(this.panelDataSetSettings);
            this.groupBoxSettings.Controls.Add(this.panelModBusClientSettings);
            resources.ApplyResources(this.groupBoxSettings, "groupBoxSettings");
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.TabStop = false;
            // 
            // panelRequestSettings
            // 
            this.panelRequestSettings.Controls.Add(this.label4);
            this.panelRequestSettings.Controls.Add(this.label3);
            this.panelRequestSettings.Controls.Add(this.comboBoxNumFormat);
            this.panelRequestSettings.Controls.Add(this.buttonRemoveData);
            this.panelRequestSettings.Controls.Add(this.buttonAddData);
            this.panelRequestSettings.Controls.Add(this.dtGrdVwDataProperties);
            resources.ApplyResources(this.panelRequestSettings, "panelRequestSettings");
            this.panelRequestSettings.Name = "panelRequestSettings";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxNumFormat
            // 
            this.comboBoxNumFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNumFormat.FormattingEnabled = true;
            this.comboBoxNumFormat.Items.AddRange(new object[] {
            resources.GetString("comboBoxNumFormat.Items"),
            resources.GetString("comboBoxNumFormat.Items1")});
            resources.ApplyResources(this.comboBoxNumFormat, "comboBoxNumFormat");
            this.comboBoxNumFormat.Name = "comboBoxNumFormat";
            this.comboBoxNumFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxNumFormat_SelectedIndexChanged);
            // 
            // buttonRemoveData
            // 
            resources.ApplyResources(this.buttonRemoveData, "buttonRemoveData");
            this.buttonRemoveData.Name = "buttonRemoveData";
            this.buttonRemoveData.UseVisualStyleBackColor = true;
            this.buttonRemoveData.Click += new System.EventHandler(this.buttonRemoveData_Click);
            // 
            // buttonAddData
            // 
            resources.ApplyResources(this.buttonAddData, "buttonAddData");
            this.buttonAddData.Name = "buttonAddData";
            this.buttonAddData.UseVisualStyleBackColor = true;
            this.buttonAddData.Click += new System.EventHandler(this.buttonAddData_Click);
            // 
            // dtGrdVwDataProperties
            // 
            this.dtGrdVwDataProperties.AllowUserToAddRows = false;
            this.dtGrdVwDataProperties.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dtGrdVwDataProperties, "dtGrdVwDataProperties");
            this.dtGrdVwDataProperties.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwDataProperties.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdVwDataProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwDataProperties.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnParamNum,
            this.clmnElementType,
            this.clmnDataName,
            this.clmnSourceMask,
            this.clmnDataParam1,
            this.clmnDataParam2,
            this.clmnSource,
            this.сlmnSourceAdress,
            this.clmnRecivier,
            this.clmnRecivierAdress});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwDataProperties.DefaultCellStyle = dataGridViewCellStyle2;
            this.dtGrdVwDataProperties.Name = "dtGrdVwDataProperties";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdVwDataProperties.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dtGrdVwDataProperties.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwDataProperties_CellValidating);
            this.dtGrdVwDataProperties.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwDataProperties_CellValueChanged);
            this.dtGrdVwDataProperties.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwDataProperties_CellFormatting);
            // 
            // ColumnParamNum
            // 
            this.ColumnParamNum.FillWeight = 101.5228F;
            resources.ApplyResources(this.ColumnParamNum, "ColumnParamNum");
            this.ColumnParamNum.Name = "ColumnParamNum";
            this.ColumnParamNum.ReadOnly = true;
            // 
            // clmnElementType
            // 
            this.clmnElementType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.clmnElementType.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnElementType, "clmnElementType");
            this.clmnElementType.Name = "clmnElementType";
            // 
            // clmnDataName
            // 
            this.clmnDataName.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnDataName, "clmnDataName");
            this.clmnDataName.Name = "clmnDataName";
            // 
            // clmnDataParam1
            // 
            this.clmnDataParam1.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnDataParam1, "clmnDataParam1");
            this.clmnDataParam1.Name = "clmnDataParam1";
            // 
            // clmnDataParam2
            // 
            this.clmnDataParam2.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnDataParam2, "clmnDataParam2");
            this.clmnDataParam2.Name = "clmnDataParam2";
            // 
            // clmnSource
            // 
            this.clmnSource.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.clmnSource.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnSource, "clmnSource");
            this.clmnSource.Name = "clmnSource";
            // 
            // сlmnSourceAdress
            // 
            dataGridViewCellStyle4.NullValue = null;
            this.сlmnSourceAdress.DefaultCellStyle = dataGridViewCellStyle4;
            this.сlmnSourceAdress.FillWeight = 99.8308F;
            resources.ApplyResources(this.сlmnSourceAdress, "сlmnSourceAdress");
            this.сlmnSourceAdress.Name = "сlmnSourceAdress";
            // 
            // clmnSourceMask
            // 
            dataGridViewCellStyle5.NullValue = null;
            this.clmnSourceMask.DefaultCellStyle = dataGridViewCellStyle5;
            this.clmnSourceMask.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnSourceMask, "clmnSourceMask");
            this.clmnSourceMask.Name = "clmnSourceMask";
            // 
            // clmnRecivier
            // 
            this.clmnRecivier.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.clmnRecivier.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnRecivier, "clmnRecivier");
            this.clmnRecivier.Name = "clmnRecivier";
            // 
            // clmnRecivierAdress
            // 
            this.clmnRecivierAdress.FillWeight = 99.8308F;
            resources.ApplyResources(this.clmnRecivierAdress, "clmnRecivierAdress");
            this.clmnRecivierAdress.Name = "clmnRecivierAdress";
            // 
            // panelDataSetSettings
            // 
            this.panelDataSetSettings.Controls.Add(this.textBoxDataSetName);
            this.panelDataSetSettings.Controls.Add(this.label2);
            this.panelDataSetSettings.Controls.Add(this.numericRequestsOnError);
            this.panelDataSetSettings.Controls.Add(this.labelRequestsOnError);
            this.panelDataSetSettings.Controls.Add(this.numericRetryPeriod);
            this.panelDataSetSettings.Controls.Add(this.labelRetryPeriod);
            resources.ApplyResources(this.panelDataSetSettings, "panelDataSetSettings");
            this.panelDataSetSettings.Name = "panelDataSetSettings";
            // 
            // textBoxDataSetName
            // 
            resources.ApplyResources(this.textBoxDataSetName, "textBoxDataSetName");
            this.textBoxDataSetName.Name = "textBoxDataSetName";
            this.textBoxDataSetName.TextChanged += new System.EventHandler(this.textBoxDataSetName_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // numericRequestsOnError
            // 
            resources.ApplyResources(this.numericRequestsOnError, "numericRequestsOnError");
            this.numericRequestsOnError.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericRequestsOnError.Name = "numericRequestsOnError";
            this.numericRequestsOnError.Validated += new System.EventHandler(this.numericRequestsOnError_Validated);
            this.numericRequestsOnError.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // labelRequestsOnError
            // 
            resources.ApplyResources(this.labelRequestsOnError, "labelRequestsOnError");
            this.labelRequestsOnError.Name = "labelRequestsOnError";
            // 
            // numericRetryPeriod
            // 
            resources.ApplyResources(this.numericRetryPeriod, "numericRetryPeriod");
            this.numericRetryPeriod.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericRetryPeriod.Name = "numericRetryPeriod";
            this.numericRetryPeriod.Validated += new System.EventHandler(this.numericRetryPeriod_Validated);
            this.numericRetryPeriod.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // labelRetryPeriod
            // 
            resources.ApplyResources(this.labelRetryPeriod, "labelRetryPeriod");
            this.labelRetryPeriod.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.labelRetryPeriod.Name = "labelRetryPeriod";
            // 
            // panelModBusClientSettings
            // 
            this.panelModBusClientSettings.Controls.Add(this.cbNumericEndian);
            this.panelModBusClientSettings.Controls.Add(this.textBoxServerName);
            this.panelModBusClientSettings.Controls.Add(this.labelEndian);
            this.panelModBusClientSettings.Controls.Add(this.numericErrorsBeforeDisc);
            this.panelModBusClientSettings.Controls.Add(this.labelErrorsBeforeDisc);
            this.panelModBusClientSettings.Controls.Add(this.numericReconnectTime);
            this.panelModBusClientSettings.Controls.Add(this.labelReconnectTime);
            this.panelModBusClientSettings.Controls.Add(this.numericResponseTime);
            this.panelModBusClientSettings.Controls.Add(this.labelResponseTime);
            this.panelModBusClientSettings.Controls.Add(this.numericTerminalAdress);
            this.panelModBusClientSettings.Controls.Add(this.label1);
            this.panelModBusClientSettings.Controls.Add(this.labelTerminalAdress);
            resources.ApplyResources(this.panelModBusClientSettings, "panelModBusClientSettings");
            this.panelModBusClientSettings.Name = "panelModBusClientSettings";
            // 
            // cbNumericEndian
            // 
            this.cbNumericEndian.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNumericEndian.FormattingEnabled = true;
            resources.ApplyResources(this.cbNumericEndian, "cbNumericEndian");
            this.cbNumericEndian.Name = "cbNumericEndian";
            this.cbNumericEndian.SelectedValueChanged += new System.EventHandler(this.cbNumericEndian_SelectedValueChanged);
            // 
            // textBoxServerName
            // 
            resources.ApplyResources(this.textBoxServerName, "textBoxServerName");
            this.textBoxServerName.Name = "textBoxServerName";
            this.textBoxServerName.TextChanged += new System.EventHandler(this.textBoxServerName_TextChanged);
            // 
            // labelEndian
            // 
            resources.ApplyResources(this.labelEndian, "labelEndian");
            this.labelEndian.Name = "labelEndian";
            // 
            // numericErrorsBeforeDisc
            // 
            resources.ApplyResources(this.numericErrorsBeforeDisc, "numericErrorsBeforeDisc");
            this.numericErrorsBeforeDisc.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericErrorsBeforeDisc.Name = "numericErrorsBeforeDisc";
            this.numericErrorsBeforeDisc.Validated += new System.EventHandler(this.numericErrorsBeforeDisc_Validated);
            this.numericErrorsBeforeDisc.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // labelErrorsBeforeDisc
            // 
            resources.ApplyResources(this.labelErrorsBeforeDisc, "labelErrorsBeforeDisc");
            this.labelErrorsBeforeDisc.Name = "labelErrorsBeforeDisc";
            // 
            // numericReconnectTime
            // 
            resources.ApplyResources(this.numericReconnectTime, "numericReconnectTime");
            this.numericReconnectTime.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericReconnectTime.Name = "numericReconnectTime";
            this.numericReconnectTime.Validated += new System.EventHandler(this.numericReconnectTime_Validated);
            this.numericReconnectTime.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // labelReconnectTime
            // 
            resources.ApplyResources(this.labelReconnectTime, "labelReconnectTime");
            this.labelReconnectTime.Name = "labelReconnectTime";
            // 
            // numericResponseTime
            // 
            resources.ApplyResources(this.numericResponseTime, "numericResponseTime");
            this.numericResponseTime.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericResponseTime.Name = "numericResponseTime";
            this.numericResponseTime.Validated += new System.EventHandler(this.numericResponseTime_Validated);
            this.numericResponseTime.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // labelResponseTime
            // 
            resources.ApplyResources(this.labelResponseTime, "labelResponseTime");
            this.labelResponseTime.Name = "labelResponseTime";
            // 
            // numericTerminalAdress
            // 
            resources.ApplyResources(this.numericTerminalAdress, "numericTerminalAdress");
            this.numericTerminalAdress.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericTerminalAdress.Name = "numericTerminalAdress";
            this.numericTerminalAdress.Validated += new System.EventHandler(this.numericTerminalAdress_Validated);
            this.numericTerminalAdress.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelTerminalAdress
            // 
            resources.ApplyResources(this.labelTerminalAdress, "labelTerminalAdress");
            this.labelTerminalAdress.Name = "labelTerminalAdress";
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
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
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle6.Format = "X";
            dataGridViewCellStyle6.NullValue = null;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewCellStyle7.Format = "X";
            dataGridViewCellStyle7.NullValue = null;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxTerminalsView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxSettings);
            // 
            // ModbusClientsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ModbusClientsView";
            this.groupBoxTerminalsView.ResumeLayout(false);
            this.contextMenuStripTree.ResumeLayout(false);
            this.groupBoxSettings.ResumeLayout(false);
            this.panelRequestSettings.ResumeLayout(false);
            this.panelRequestSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwDataProperties)).EndInit();
            this.panelDataSetSettings.ResumeLayout(false);
            this.panelDataSetSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRequestsOnError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRetryPeriod)).EndInit();
            this.panelModBusClientSettings.ResumeLayout(false);
            this.panelModBusClientSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericErrorsBeforeDisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericReconnectTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericResponseTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTerminalAdress)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        #endregion

        #region Свойства

        private GroupBox groupBoxTerminalsView;
        private TreeViewNF treeViewModbusClients;
        private GroupBox groupBoxSettings;
        private Panel panelModBusClientSettings;
        private Label labelTerminalAdress;
        private NumericUpDown numericTerminalAdress;
        private NumericUpDown numericResponseTime;
        private Label labelResponseTime;
        private NumericUpDown numericReconnectTime;
        private Label labelReconnectTime;
        private Label labelEndian;
        private NumericUpDown numericErrorsBeforeDisc;
        private Label labelErrorsBeforeDisc;
        private Panel panelDataSetSettings;
        private NumericUpDown numericRequestsOnError;
        private Label labelRequestsOnError;
        private NumericUpDown numericRetryPeriod;
        private Panel panelRequestSettings;
        private ContextMenuStrip contextMenuStripTree;
        private ToolStripMenuItem ToolStripMenuItemAddServer;
        private ToolStripMenuItem ToolStripMenuItemRemoveServer;
        private ToolStripMenuItem ToolStripMenuItemAddDataSet;
        private ToolStripMenuItem ToolStripMenuItemRemoveDataSet;
        private ToolStripMenuItem ToolStripMenuItemAddRequest;
        private ToolStripMenuItem ToolStripMenuItemRemoveRequest;
        private DataGridView dtGrdVwDataProperties;
        private Button buttonAddData;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem функция2ToolStripMenuItem;
        private ToolStripMenuItem функция3ToolStripMenuItem;
        private ToolStripMenuItem функция4ToolStripMenuItem;
        private ToolStripMenuItem функция5ToolStripMenuItem;
        private ToolStripMenuItem функция6ToolStripMenuItem;
        private ToolStripMenuItem функция16ToolStripMenuItem;
        private Button buttonRemoveData;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private Label labelRetryPeriod; 
        private TextBox textBoxServerName; 
        private Label label1; 
        private TextBox textBoxDataSetName; 
        private Label label2; 
        private Label label3; 
        private Label label4; 
        private ComboBox comboBoxNumFormat; 
        private DataGridViewTextBoxColumn ColumnParamNum;
        private DataGridViewComboBoxColumn clmnElementType;
        private DataGridViewTextBoxColumn clmnDataName;
        private DataGridViewTextBoxColumn clmnDataParam1;
        private DataGridViewTextBoxColumn clmnDataParam2;
        private DataGridViewComboBoxColumn clmnSource;
        private DataGridViewTextBoxColumn сlmnSourceAdress;
        private DataGridViewTextBoxColumn clmnSourceMask;
        private DataGridViewComboBoxColumn clmnRecivier;
        private DataGridViewTextBoxColumn clmnRecivierAdress;
        private ComboBox cbNumericEndian;
        private SplitContainer splitContainer1;
        private ToolStripMenuItem функция15ToolStripMenuItem;
        #endregion
    }
}
