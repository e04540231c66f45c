/*
 * Runs a dialog that edits one functional block element. The header shows the block's name, type
 * and protection group, and two grids list its inputs and outputs as rows of number, name and
 * label. Assigning the element through the overridden logicalElement property fills the controls.
 * The OK handler writes the name, and every grid row, back to the input or output at the same
 * index. Both grids share one context menu: its Opening handler records which grid it opened over,
 * so the paste item can fill that grid's selected column from clipboard lines.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    /// <summary>
    /// Rows can't be added, deleted or sorted, and only the label column is editable, so each grid
    /// row index stays equal to the index of its element in Inputs or Outputs.
    /// </summary>
    public class FunctionalBlockPropertiesForm :
          #region Класс BaseElementLabelsPropertiesForm
        BaseElementLabelsPropertiesForm
        #endregion
    {
        public FunctionalBlockPropertiesForm(FunctionalBlockElement element)
        {
            InitializeComponent();





            #region Инициализация таблицы выходов
            DataGridViewOutputs = dataGridViewOutputs;
            #endregion

            #region Инициализация таблицы входов
            DataGridViewInputs = dataGridViewInputs;
            #endregion

            #region 29.12.14 Синхронизация индексов столбцов для входов выходов(правило: вычитать единицу!)
            // In both grids column 2 is the label column (number, name, label). buttonOk_Click
            // also reads Cells[2] directly, so the two must change together.
            _labelColumnIndex = 2;
            #endregion

            #region Запомнили логический элемент
            // This assignment goes through the overridden setter, which calls Initialize. It has
            // to come after InitializeComponent, because Initialize fills the grids created there.
            logicalElement = element;
            #endregion
        }

        #region Инициализация формы по логическому элементу
        private void Initialize()
        {
            var logic = logicalElement as FunctionalBlockElement;

            if (logic == null) return;


            #region Название функции
            tbName.Text = logic.Name;
            #endregion

            #region Тип функционального блока
            tbType.Text = logic.FBType;
            #endregion

            #region Группа защит
            // A block with no protection group shows an empty field instead of throwing.
            tbProtectGroup.Text = logic.FunctionalBlock.ProtectGroup != null ? logic.FunctionalBlock.ProtectGroup.Name : string.Empty;
            #endregion

            #region Показ входов
            // The displayed numbers start at 1. Rows are added in list order, which lets
            // buttonOk_Click map row.Index straight back to Inputs.
            var index = 1;
            foreach (var input in logic.Inputs)
            {
                dataGridViewInputs.Rows.Add(index++, input.InOutName, input.Label);
            }
            #endregion

            #region Показ выходов
            index = 1;
            foreach (var output in logic.Outputs)
            {
                dataGridViewOutputs.Rows.Add(index++, output.InOutName, output.Label);
            }
            #endregion

            #region Устновка автоподбора высоты строки
            dataGridViewInputs.AutoSizeRowsMode = dataGridViewOutputs.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            #endregion
        }
        #endregion

        #region Обработчик кнопки OK
        private void buttonOk_Click(object sender, EventArgs e)
        {
            var logic = logicalElement as FunctionalBlockElement;

            if (logic != null)
            {
                #region 1. Записываем название блока
                logic.Name = tbName.Text;
                #endregion

                #region 2. Записываем входы
                foreach (DataGridViewRow row in dataGridViewInputs.Rows)
                {
                    // Cell 2 (label) goes in as the first argument and cell 1 (name) as the third.
                    // An empty cell whose Value is null becomes an empty string.
                    logic.Inputs[row.Index].UpdateProperties(
                         row.Cells[2].Value != null ? row.Cells[2].Value.ToString() : string.Empty,
                         0,
                         row.Cells[1].Value != null ? row.Cells[1].Value.ToString() : string.Empty,
                         0,
                         null,
                         true);
                }
                #endregion

                #region 3. Записываем выходы
                foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                {
                    logic.Outputs[row.Index].UpdateProperties(
                         row.Cells[2].Value != null ? row.Cells[2].Value.ToString() : string.Empty,
                         0,
                         row.Cells[1].Value != null ? row.Cells[1].Value.ToString() : string.Empty,
                         0,
                         null,
                         true);
                }
                #endregion
            }

            // Set even when the element is not a FunctionalBlockElement, so OK still closes the
            // modal dialog with an OK result.
            DialogResult = DialogResult.OK;
        }
        #endregion


        #region Обработчик события открытия в контексном меню таблицы параметров функционального блока
        private void contextMenuStripPaste_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var toolStrip = sender as ContextMenuStrip;
            // Both grids use the same menu, so SourceControl is the only way to tell which grid
            // the paste targets.
            if (toolStrip != null) dataGridViewPaste = toolStrip.SourceControl as DataGridView;
        } 
        #endregion

        #region Обработчик пункта контекстного меню "Вставить из буфера"
        private void ToolStripMenuPastingFromExcel_Click(object sender, System.EventArgs e)
        {
            // dataGridViewPaste stays null until the menu has opened at least once.
            if (dataGridViewPaste == null || dataGridViewPaste.SelectedCells.Count == 0) return;

            // The topmost selected row is the anchor, and rows fill downward from it in
            // that one column.
            var curRow = dataGridViewPaste.SelectedCells.Cast<DataGridViewCell>().Min(c => c.RowIndex); //номер текущей ячейки в таблице параметров функциионального блока

            // The column comes from the first selected cell only. With cells selected in several
            // columns, just that one column is filled.
            var curCol = dataGridViewPaste.SelectedCells[0].ColumnIndex;

            var clipboardText = Clipboard.GetText();

            if (string.IsNullOrWhiteSpace(clipboardText)) return;


            // Spreadsheet copies end with a newline. Without this step, "a\r\nb\r\n" would split
            // into three items, and the empty third one would overwrite the next row.
            if (clipboardText.EndsWith(Environment.NewLine, StringComparison.Ordinal))
                clipboardText = clipboardText.Remove(clipboardText.Length - Environment.NewLine.Length);

            var clipArray = clipboardText.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();

            // The loop stops at whichever ends first, the grid or the clipboard lines. For
            // example, anchor row 5 in a 7-row grid with 4 lines writes rows 5 and 6 only.
            // Read-only number and name cells are skipped, so pasting there changes nothing.
            for (var i = 0; curRow + i < dataGridViewPaste.Rows.Count && i < clipArray.Count; i++)
                if (dataGridViewPaste.Rows[curRow + i].Cells[curCol].ReadOnly == false)
                    dataGridViewPaste.Rows[curRow + i].Cells[curCol].Value = clipArray[i].Trim();
        }
        #endregion


        #region Инициализация компонентов
        /// <summary>
        /// Both grids get the shared paste menu. Their number and name columns are read-only and
        /// unsortable, and adding or deleting rows is disabled. Cancel returns DialogResult.Cancel,
        /// and Enter triggers the OK handler through AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionalBlockPropertiesForm));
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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            contextMenuStripPaste = new ContextMenuStrip(components);
            ToolStripMenuPastingFromExcel = new ToolStripMenuItem();
            buttonOk = new Button();
            buttonCancel = new Button();
            panelUst = new Panel();
            groupBox3 = new GroupBox();
            dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            splitterInputOutput = new Splitter();
            panelInputOutput = new Panel();
            groupBox1 = new GroupBox();
            dataGridViewInputs = new DataGridView();
            ColumnNumber = new DataGridViewTextBoxColumn();
            ColumnName = new DataGridViewTextBoxColumn();
            ColumnLabel = new DataGridViewTextBoxColumn();
            groupBox2 = new GroupBox();
            dataGridViewOutputs = new DataGridView();
            ColumnNumberOut = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            ColumnLabelOut = new DataGridViewTextBoxColumn();
            panelHeader = new Panel();
            label2 = new Label();
            label1 = new Label();
            label3 = new Label();
            tbProtectGroup = new TextBox();
            tbType = new TextBox();
            tbName = new TextBox();
            panel1 = new Panel();
            contextMenuStripPaste.SuspendLayout();
            panelUst.SuspendLayout();
            groupBox3.SuspendLayout();
            panelInputOutput.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewInputs)).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewOutputs)).BeginInit();
            panelHeader.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // contextMenuStripPaste
            // 
            contextMenuStripPaste.Items.AddRange(new ToolStripItem[] { ToolStripMenuPastingFromExcel });
            contextMenuStripPaste.Name = "contextMenuStripPaste";
            resources.ApplyResources(contextMenuStripPaste, "contextMenuStripPaste");
            contextMenuStripPaste.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStripPaste_Opening);
            // 
            // ToolStripMenuPastingFromExcel
            // 
            ToolStripMenuPastingFromExcel.Name = "ToolStripMenuPastingFromExcel";
            resources.ApplyResources(ToolStripMenuPastingFromExcel, "ToolStripMenuPastingFromExcel");
            ToolStripMenuPastingFromExcel.Click += new EventHandler(ToolStripMenuPastingFromExcel_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(buttonOk, "buttonOk");
            buttonOk.Name = "buttonOk";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += new System.EventHandler(buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panelUst
            // 
            panelUst.Controls.Add(groupBox3);
            resources.ApplyResources(panelUst, "panelUst");
            panelUst.Name = "panelUst";
            // 
            // groupBox3
            // 
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Controls.Add(dockPanel);
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            // 
            // dockPanel
            // 
            resources.ApplyResources(dockPanel, "dockPanel");
            dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            dockPanel.Name = "dockPanel";
            dockPanelGradient1.EndColor = SystemColors.ControlLight;
            dockPanelGradient1.StartColor = SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = SystemColors.Control;
            tabGradient1.StartColor = SystemColors.Control;
            tabGradient1.TextColor = SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = SystemColors.ControlLightLight;
            tabGradient2.StartColor = SystemColors.ControlLightLight;
            tabGradient2.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = SystemColors.Control;
            dockPanelGradient2.StartColor = SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = SystemColors.ControlLight;
            tabGradient3.StartColor = SystemColors.ControlLight;
            tabGradient3.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new Font("Segoe UI", 9F);
            tabGradient4.EndColor = SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = SystemColors.Control;
            tabGradient5.StartColor = SystemColors.Control;
            tabGradient5.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = SystemColors.ControlLight;
            dockPanelGradient3.StartColor = SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            // 
            // splitterInputOutput
            // 
            resources.ApplyResources(splitterInputOutput, "splitterInputOutput");
            splitterInputOutput.Name = "splitterInputOutput";
            splitterInputOutput.TabStop = false;
            // 
            // panelInputOutput
            // 
            panelInputOutput.Controls.Add(groupBox1);
            panelInputOutput.Controls.Add(groupBox2);
            resources.ApplyResources(panelInputOutput, "panelInputOutput");
            panelInputOutput.Name = "panelInputOutput";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(dataGridViewInputs);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // dataGridViewInputs
            // 
            dataGridViewInputs.AllowUserToAddRows = false;
            dataGridViewInputs.AllowUserToDeleteRows = false;
            dataGridViewInputs.Columns.AddRange(new DataGridViewColumn[] { ColumnNumber, ColumnName, ColumnLabel });
            dataGridViewInputs.ContextMenuStrip = contextMenuStripPaste;
            resources.ApplyResources(dataGridViewInputs, "dataGridViewInputs");
            dataGridViewInputs.Name = "dataGridViewInputs";
            dataGridViewCellStyle1.BackColor = SystemColors.ControlLight;
            ColumnNumber.DefaultCellStyle = dataGridViewCellStyle1;
            ColumnNumber.Frozen = true;
            resources.ApplyResources(ColumnNumber, "ColumnNumber");
            ColumnNumber.Name = "ColumnNumber";
            ColumnNumber.ReadOnly = true;
            ColumnNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewCellStyle2.BackColor = SystemColors.ControlLight;
            ColumnName.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(ColumnName, "ColumnName");
            ColumnName.Name = "ColumnName";
            ColumnName.ReadOnly = true;
            ColumnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            resources.ApplyResources(ColumnLabel, "ColumnLabel");
            ColumnLabel.Name = "ColumnLabel";
            ColumnLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(dataGridViewOutputs);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // dataGridViewOutputs
            // 
            dataGridViewOutputs.AllowUserToAddRows = false;
            dataGridViewOutputs.AllowUserToDeleteRows = false;
            dataGridViewOutputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewOutputs.Columns.AddRange(new DataGridViewColumn[] { ColumnNumberOut, dataGridViewTextBoxColumn1, ColumnLabelOut });
            dataGridViewOutputs.ContextMenuStrip = contextMenuStripPaste;
            resources.ApplyResources(dataGridViewOutputs, "dataGridViewOutputs");
            dataGridViewOutputs.Name = "dataGridViewOutputs";
            dataGridViewCellStyle3.BackColor = SystemColors.ControlLight;
            ColumnNumberOut.DefaultCellStyle = dataGridViewCellStyle3;
            ColumnNumberOut.Frozen = true;
            resources.ApplyResources(ColumnNumberOut, "ColumnNumberOut");
            ColumnNumberOut.Name = "ColumnNumberOut";
            ColumnNumberOut.ReadOnly = true;
            ColumnNumberOut.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewCellStyle4.BackColor = SystemColors.ControlLight;
            dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            resources.ApplyResources(ColumnLabelOut, "ColumnLabelOut");
            ColumnLabelOut.Name = "ColumnLabelOut";
            ColumnLabelOut.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panelHeader
            // 
            panelHeader.Controls.Add(label2);
            panelHeader.Controls.Add(label1);
            panelHeader.Controls.Add(label3);
            panelHeader.Controls.Add(tbProtectGroup);
            panelHeader.Controls.Add(tbType);
            panelHeader.Controls.Add(tbName);
            resources.ApplyResources(panelHeader, "panelHeader");
            panelHeader.Name = "panelHeader";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // tbProtectGroup
            // 
            resources.ApplyResources(tbProtectGroup, "tbProtectGroup");
            tbProtectGroup.Name = "tbProtectGroup";
            tbProtectGroup.ReadOnly = true;
            // 
            // tbType
            // 
            resources.ApplyResources(tbType, "tbType");
            tbType.Name = "tbType";
            tbType.ReadOnly = true;
            // 
            // tbName
            // 
            resources.ApplyResources(tbName, "tbName");
            tbName.Name = "tbName";
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonOk);
            panel1.Controls.Add(buttonCancel);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // FunctionalBlockPropertiesForm
            // 
            AcceptButton = buttonOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(panelUst);
            Controls.Add(splitterInputOutput);
            Controls.Add(panelInputOutput);
            Controls.Add(panelHeader);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FunctionalBlockPropertiesForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            contextMenuStripPaste.ResumeLayout(false);
            panelUst.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            panelInputOutput.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dataGridViewInputs)).EndInit();
            groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dataGridViewOutputs)).EndInit();
            panelHeader.ResumeLayout(false);
            panelHeader.PerformLayout();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Переопределение свойства LogicalElement
        /// <summary>
        /// Sealed, so the call made from the constructor cannot reach a further override. Values
        /// that aren't FunctionalBlockElement are stored without touching the controls.
        /// </summary>
        protected sealed override LogicalElement logicalElement
        {
            get { return base.logicalElement; }
            set
            {
                base.logicalElement = value;
                if (value is FunctionalBlockElement) Initialize();
            }
        }
        #endregion

        #region Переменные компоненты
        /// <summary>
        /// Holds the grid under the last opened context menu; it is the paste target.
        /// </summary>
        private DataGridView dataGridViewPaste;
        private Label label1;
        private Label label2;
        private TextBox tbType;
        private TextBox tbName;
        private Label label3;
        private TextBox tbProtectGroup;
        private Panel panel1;
        private Button buttonOk;
        private Button buttonCancel;
        private GroupBox groupBox1;
        private DataGridView dataGridViewInputs;
        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private GroupBox groupBox3;
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStripPaste;
        private ToolStripMenuItem ToolStripMenuPastingFromExcel;
        private Panel panelHeader;
        private Panel panelInputOutput;
        private GroupBox groupBox2;
        private DataGridView dataGridViewOutputs;
        private DataGridViewTextBoxColumn ColumnNumberOut;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn ColumnLabelOut;
        private Panel panelUst;
        private DataGridViewTextBoxColumn ColumnNumber;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnLabel;
        private Splitter splitterInputOutput; 
        #endregion
    }
}
