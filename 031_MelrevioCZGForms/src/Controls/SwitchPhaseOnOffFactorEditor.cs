/*
 * A grid editor for one switch, with one row per phase: a read-only name column, then two or four
 * columns that each choose an input from the config's matrix inputs for the phase's first switch
 * condition. Setting CzgSwitch calls UpdateView, which picks the column count from the config
 * versions and fills each signal cell through UpdateImosCell. UpdateImosCell also refreshes
 * imosList, which is shared with the Ctrl+Space search popup. An edit ends in
 * ChangeSwitchPhaseCondition, which maps column c to parameter c-1 and passes it to
 * ChangeSwitchPhaseConditionParameter. That method wraps the assignment in a CzgCommand, runs it
 * through the undo log when one is set, and then redraws the grid.
 */
using AssistantEditor = Melrevio.CZGForms.Controls.AssistantEditor;
namespace Melrevio.CZGForms.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using Melrevio.Common;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Matrix;
    using Melrevio.CZGLib.CZG.Registrator;
    using Melrevio.CZGLib.CZG.Switch;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZGConceptModel.Matrix;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CzgServices.TransactionService;

    using Melrevio.CZGForms.Properties;

    /// <summary>
    /// Редактор параметров, определяющих факт подключения / отключения фаз, переключателя
    /// </summary>
    public class SwitchPhaseOnOffFactorEditor : UserControl
    {
        /// <summary>
        /// <see cref="List`ICzgImos"/>
        /// </summary>
        List<ICzgImos> imosList;

        /// <summary>
        /// Выключатель, переключатель, обходной выключатель для CzgSwitch.CzgBypassSwitch
        /// </summary>
        private CZGSwitch m_CzgSwitch;

        /// <summary>
        /// <see cref="m_CzgSwitch"/>
        /// </summary>
        public CZGSwitch CzgSwitch
        {
            get { return m_CzgSwitch; }
            set
            {
                m_CzgSwitch = value;
                // Every assignment rebuilds the grid, including one that assigns the same switch
                // again.
                UpdateView();
            }
        }

        /// <summary>
        /// <see cref="dataGridView1.ReadOnly"/>
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.dataGridView1.ReadOnly;
            }
            set
            {
                // In read-only mode column and row resizing are also turned off and the cells are
                // greyed. CurrentCell is cleared so that no cell stays highlighted.
                this.dataGridView1.ReadOnly = value;

                this.dataGridView1.AllowUserToResizeColumns = !value;
                this.dataGridView1.AllowUserToResizeRows = !value;
                if (value)
                {
                    this.dataGridView1.DefaultCellStyle.BackColor = SystemColors.Control;
                    this.dataGridView1.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                    this.dataGridView1.CurrentCell = null;
                }
                else
                {
                    this.dataGridView1.DefaultCellStyle.BackColor = SystemColors.Window;
                    this.dataGridView1.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                }
            }
        }

        /// <summary>
        /// Журнал команд для отмены/повторения
        /// </summary>
        public CzgCommandManager CzgCommandsLog { get; set; }

        public CzgConfigBase CzgConfig
        {
            get
            {
                // The config is two Owner steps up from the switch. It is null when there is no
                // switch or the switch has no owner, and UpdateView then empties the grid.
                if (CzgSwitch != null && CzgSwitch.Owner != null)
                {
                    return CzgSwitch.Owner.Owner;
                }
                return null;
            }
        }

        /// <summary>
        /// Перечень параметров условия включения/отключения фазы переключателя
        /// </summary>
        private string[] Condition0ParamNames = DefaultCondition0ParamNames;

        /// <summary>
        /// The undo-log names of the four signal columns, used in every layout but the two-column one.
        /// </summary>
        private static string[] DefaultCondition0ParamNames => new string[]
            {
                Melrevio.CZGForms.Properties.Resources.SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_Отключения, 
                Melrevio.CZGForms.Properties.Resources.SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_Включения,
                Melrevio.CZGForms.Properties.Resources.SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_команды_отключения,
                Melrevio.CZGForms.Properties.Resources.SwitchPhaseOnOffFactorEditor_Condition0ParamNames_IMOS_команды_включения,
            };

        private System.Windows.Forms.DataGridView dataGridView1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private AssistantEditor findImos;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn OffImosColumn;
        private DataGridViewTextBoxColumn OnImosColumn;
        private DataGridViewComboBoxColumn clmnCommandOffImos;
        private DataGridViewComboBoxColumn clmnOnCommandImos;

        private static class ColumnIndexes
        {
            /// <summary>
            /// Only the name column and the first two signal columns have fixed positions; the two
            /// command columns are found through their Index at run time.
            /// </summary>
            public const int SwitchPhaseName = 0;
            public const int OffImos = 1;
            public const int OnImos = 2;
        }

        /// <summary>
        /// контейнер
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// .ctor
        /// </summary>
        public SwitchPhaseOnOffFactorEditor()
        {
            this.InitializeComponent();
        }

        private static string GetImosTitle(ICzgImos imos)
        {
            // The one-based index with a colon, left-aligned in five characters, then a space and
            // the name: Index 2 with name "In" gives "3:    In".
            return string.Format(
                CultureInfo.CurrentCulture,
                "{0,-5} {1}",
                (imos.Index + 1).ToString(CultureInfo.CurrentCulture) + ":",
                imos.Name);
        }

        /// <summary>
        /// Обновление представлений
        /// </summary>
        public void UpdateView()
        {
            if (CzgSwitch == null || CzgConfig == null)
            {
                dataGridView1.RowCount = 0;
                return;
            }

            var columnByCondition = CzgConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.5.1"
                && (CzgConfig.CzgVersion < (CZGVersion)"4.5.0.9"
                || CzgConfig.CzgVersion == (CZGVersion)"5.0.0.0"
                || CzgConfig.CzgVersion == (CZGVersion)"5.0.0.1")
                ? 4
                : 2;
            clmnCommandOffImos.Visible = clmnOnCommandImos.Visible = columnByCondition == 4;
            // There is one row per phase. Each row fills column 0 with the phase name and columns
            // 1 to columnByCondition with input lists.
            dataGridView1.RowCount = CzgSwitch.PhaseCount;
           
            for (int row = 0; row < CzgSwitch.PhaseCount; row++)
            {
                var czgSwitchPhase = CzgSwitch.GetPhase(row);
                if (row > dataGridView1.Rows.Count - 1)
                    return;
                dataGridView1[ColumnIndexes.SwitchPhaseName, row].Value = czgSwitchPhase.Name;

                for (int condition = 0; condition < columnByCondition; condition++)
                {
                    int signalType = 1 + condition;
                    // Condition n is drawn in column n+1, so the loop stops when the row has no
                    // such column.
                    if (signalType > dataGridView1.Rows[row].Cells.Count - 1)
                        return;
                    UpdateImosCell(condition, row);
                }

            }
            if (columnByCondition == 2)
            {
                OffImosColumn.HeaderText = Melrevio.CZGForms.Properties.Resources.StartSignalStatusOff;
                OnImosColumn.HeaderText = Melrevio.CZGForms.Properties.Resources.StartSignalStatusOn;
                Column1.HeaderText = Melrevio.CZGForms.Properties.Resources.SwitchResourceControl_UpdateView_фаза_;
                // In the two-column layout the undo-log names follow the start-signal headers.
                // ChangeSwitchPhaseCondition indexes this array by column-1, so it must have an
                // entry for every visible signal column.
                Condition0ParamNames = new string[]
                {
                    Melrevio.CZGForms.Properties.Resources.StartSignalStatusOff, 
                    Melrevio.CZGForms.Properties.Resources.StartSignalStatusOn
                };
            }
            else
            {
                Condition0ParamNames = DefaultCondition0ParamNames;
            }
        }

        /// <summary>
        /// выполняет команду czgCommand, записывая её в журнал команд (<see cref="CzgCommandsLog"/>)
        /// </summary>
        /// <param name="czgCommand"></param>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            // When a log is set, the change goes through it and can be undone; otherwise it runs
            // once, with no record.
            if (CzgCommandsLog != null)
                CzgCommandsLog.Execute(czgCommand);
            else 
                czgCommand.Execute();
        }

        /// <summary>
        /// Изменение условия для фазы переключателя
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        private void ChangeSwitchPhaseCondition(int column, int row)
        {
            int paramIndex = column - 1;
            var phase = CzgSwitch.GetPhase(row);
            // The cell is cast directly, so this depends on UpdateImosCell having already replaced
            // the cell with a combo-list cell. The placeholder entry carries a null object, so
            // choosing it writes null into the parameter.
            var cell = (DataGridViewComboBoxObjectListCell)dataGridView1[column, row];
            var imos = (ICzgImos)cell.SelectedObject;
            // Only condition 0 is edited, and the parameter index equals the column minus one, the
            // same index UpdateImosCell reads for that column.
            ChangeSwitchPhaseConditionParameter(phase, 0, paramIndex, Condition0ParamNames[paramIndex], imos);
        }
        
        /// <summary>
        /// Изменение параметра переключателя
        /// </summary>
        /// <param name="switchPhase"></param>
        /// <param name="conditionIndex"></param>
        /// <param name="paramIndex"></param>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        private void ChangeSwitchPhaseConditionParameter(CZGSwitchPhase switchPhase, int conditionIndex, int paramIndex, string paramName, object paramValue)
        {
            if (switchPhase == null)
                return;
            var switchCondition = switchPhase.SwitchConditions[conditionIndex];
            try
            {
                // This is a reference comparison. Choosing the input already stored creates no
                // command, so nothing is added to the undo log.
                if (paramValue == switchCondition.Parameters[paramIndex])
                    return;
            }
            catch (Exception)
            {
                // An index outside the parameter list, or any other failure here, shows an error
                // and changes nothing.
                Common.ShowError(CZGForms.Properties.Resources.ChangeParameterError);
                return;
            }

            string commandExplanation = String.Format(CultureInfo.CurrentCulture,
                                                   CZGForms.Properties.Resources.SwitchPhaseOnOffFactorEditor_ChangeSwitchPhaseConditionParameter_Изменение__0__фазы__1__переключателя__2_,
                                                   paramName, switchPhase.Name, CzgSwitch.Name);
            // The lambda captures the condition, the index and the new value, so the log can run
            // the same assignment again later.
            var chngParamValCmd = new CzgCommand(commandExplanation) { Action = () => switchCondition.Parameters[paramIndex] = paramValue };
            ExecuteCommand(chngParamValCmd);
            UpdateView();
        }

        /// <summary>
        /// Обработчик события - завершено редактирование ячейки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            // Only the signal columns are handled; the name column is read-only and is skipped.
            if (e.ColumnIndex == ColumnIndexes.OffImos || e.ColumnIndex == ColumnIndexes.OnImos
                || e.ColumnIndex == clmnCommandOffImos.Index || e.ColumnIndex == clmnOnCommandImos.Index)
                ChangeSwitchPhaseCondition(e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Обновляет раскрывающийся список имос сигнала фазы
        /// </summary>
        /// <param name="signalType">тип сигнала</param>
        /// <param name="phase">фаза</param>
        private void UpdateImosCell(int signalType, int phase)
        {
            // The list is rebuilt on each call and stays in the field, where the popup handlers
            // read it.
            this.imosList = CzgSwitch.Owner.Owner.GetMatrixInputs().ToList();

            // список имос
            var cell = this.dataGridView1[signalType + 1, phase] as DataGridViewComboBoxObjectListCell;
            int cellIndex = signalType + 1;
            if (cell == null)
            {
                // Cells that are not combo-list cells, such as those of the text-box Off and On
                // columns, are disposed and replaced by a combo-list cell.
                this.dataGridView1[cellIndex, phase].Dispose();
                cell = new DataGridViewComboBoxObjectListCell();
                this.dataGridView1[cellIndex, phase] = cell;
                // если явно не указать что ячейка без значения, то будет выбрана первая в списке
                cell.SelectedObject = null;
                // показывать ли значение выделеннойячейки
                cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            }
                

            cell.ClearItems();
            cell.AddItem(CZGForms.Properties.Resources.SwitchPhaseOnOffFactorEditor_UpdateView__нет_, null);
            var z = CzgSwitch.GetPhase(phase);
            var condition = z.SwitchConditions[0].Parameters;
            foreach (var item in this.imosList)
            {
                // если регистрация не разрешена, но значения отличаются
                ICZGRegistratorEvent regEvent = (
                    item as Melrevio.CZGLib.CZG2.Matrix.CzgImos2
                    )?.RegistratorEvent;
                // When the switch is on, an input whose registrator event forbids registration is
                // left out, unless it is already the value of this signal. A second exception
                // keeps the input held by parameter 0 when the config version is 5.0.0 or later
                // and its registrator purpose is ParamsSwitched.
                if(CzgSwitch.On && regEvent != null && !regEvent.RegistrationAllowed
                    && item != condition[signalType])
                {
                    if (!
                        (item == condition[0] && CzgConfig.CzgVersion >= (CZGVersion)"5.0.0"
                        && (item as CzgImos2).RegistratorPurpose == RegistratorPurpose.ParamsSwitched)
                        )
                        continue;
                }
                cell.AddItem(GetImosTitle(item), item);
            }
            // A stored value that is not among the current inputs shows as no selection rather
            // than as a stale entry.
            cell.SelectedObject = this.imosList.Contains<object>(condition[signalType]) ? condition[signalType] : null;
        }

        /// <summary>
        /// Обработчик события - перед началом редактирования ячейки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            int phase = e.RowIndex;
            // The column minus one is the signal index, so column 1 rebuilds parameter 0.
            int signalType = e.ColumnIndex - 1;
            if (e.ColumnIndex == ColumnIndexes.OffImos || e.ColumnIndex == ColumnIndexes.OnImos
                || e.ColumnIndex == clmnCommandOffImos.Index || e.ColumnIndex == clmnOnCommandImos.Index)
                UpdateImosCell(signalType, phase);
        }

        private void findImos_BeforePopupWindowShow(object sender, Melrevio.CZGForms.Controls.AssistantEditor.AssistantEventArgs e)
        {
            // The popup gets every entry of imosList as a title and object pair, without the
            // registration filter that UpdateImosCell applies.
            var items = this.imosList.Select(x => new KeyValuePair<string, object>(GetImosTitle(x), x)).ToList();
            findImos.PopupItems.Clear();
            findImos.PopupItems.AddRange(items);
        }

        private void findImos_AfterPopupWindowShow(object sender, Melrevio.CZGForms.Controls.AssistantEditor.AssistantEventArgs e)
        {
            // Looks up the first input whose Name equals the text of the popup tag.
            int index = this.imosList.FindIndex(imos => imos.Name == e.Tag.ToString());
            dataGridView1.CurrentCell.Value = GetImosTitle(this.imosList[index]);
            
            // Writes that input's title into the current cell, then commits the cell's selection
            // through the same path as the end of a cell edit.
            ChangeSwitchPhaseCondition(dataGridView1.CurrentCell.ColumnIndex, dataGridView1.CurrentCell.RowIndex);
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (dataGridView1.CurrentCell == null)
                return;
            var cell = dataGridView1.CurrentCell;
            int column = cell.ColumnIndex;
            int row = cell.RowIndex;
            if (e.Control && e.KeyCode == Keys.Space)
            {
                // Ctrl+Space acts only on a real row and never on the phase-name column.
                if (row < 0 || column < 1)
                    return;

                var g = this.CreateGraphics();
                // The popup is as wide as the longest input title in the control's font, but at
                // least 100 pixels, plus 20. An empty list measures 0, which gives 120.
                var width = (int)Math.Max(
                    this.imosList.Select(item => g.MeasureString(GetImosTitle(item), this.Font).Width).DefaultIfEmpty(0f).Max(),
                    100);
                // The Graphics object is disposed as soon as measuring is done, because it is not
                // used again.
                g.Dispose();
                Rectangle r = dataGridView1.GetCellDisplayRectangle(column, row, true);
                // The editor is placed 10 pixels left of the cell's top corner, and the popup is
                // 400 pixels high.
                findImos.Location = new Point(r.X - 10, r.Y);
                findImos.ShowPopupWindow(width + 20, 400);
            }
        }

        /// <summary>
        /// Используемые ресурсы
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Releases the container the designer creates for this control's components, then
                // runs the base disposal.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchPhaseOnOffFactorEditor));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OffImosColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OnImosColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnCommandOffImos = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnOnCommandImos = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.findImos = new AssistantEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.OffImosColumn,
            this.OnImosColumn,
            this.clmnCommandOffImos,
            this.clmnOnCommandImos});
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // Column1
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // OffImosColumn
            // 
            resources.ApplyResources(this.OffImosColumn, "OffImosColumn");
            this.OffImosColumn.Name = "OffImosColumn";
            this.OffImosColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // OnImosColumn
            // 
            resources.ApplyResources(this.OnImosColumn, "OnImosColumn");
            this.OnImosColumn.Name = "OnImosColumn";
            this.OnImosColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnCommandOffImos
            // 
            resources.ApplyResources(this.clmnCommandOffImos, "clmnCommandOffImos");
            this.clmnCommandOffImos.Name = "clmnCommandOffImos";
            // 
            // clmnOnCommandImos
            // 
            resources.ApplyResources(this.clmnOnCommandImos, "clmnOnCommandImos");
            this.clmnOnCommandImos.Name = "clmnOnCommandImos";
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // findImos
            // 
            this.findImos.AllowDrop = true;
            resources.ApplyResources(this.findImos, "findImos");
            this.findImos.Name = "findImos";
            this.findImos.BeforePopupWindowShow += new System.EventHandler<Melrevio.CZGForms.Controls.AssistantEditor.AssistantEventArgs>(this.findImos_BeforePopupWindowShow);
            this.findImos.AfterPopupWindowShow += new System.EventHandler<Melrevio.CZGForms.Controls.AssistantEditor.AssistantEventArgs>(this.findImos_AfterPopupWindowShow);
            // 
            // SwitchPhaseOnOffFactorEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.findImos);
            this.Controls.Add(this.dataGridView1);
            this.Name = "SwitchPhaseOnOffFactorEditor";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
