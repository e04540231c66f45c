/*
 * Shows a switch's phases in a grid: the first column holds phase names, and each further column
 * holds one operation degree. CellValidating accepts only text that parses as a non-negative
 * number in the current culture and keeps the cell in edit mode otherwise. CellEndEdit turns a
 * changed value into a named CzgCommand that calls SetOperationDegreeValue. Executing that command
 * re-reads the whole switch into the grid through UpdateView.
 */
namespace Melrevio.CZGForms.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    using Melrevio.Common;
    using Melrevio.CZGLib.CZG.Switch;
    using Melrevio.CzgServices.TransactionService;

    using Melrevio.CZGForms.Properties;

    /// <summary>
    /// Редактор ступеней срабатывания фаз переключателя: строка на фазу, столбец на ступень
    /// (CZGSwitchPhase.OperationDegreesCount). Изменение значения выполняется командой журнала команд.
    /// </summary>
    public class SwitchOperationDegreeEditor : UserControl
    {
        private readonly DataGridView dataGridView1;
        private CZGSwitch _switch;

        public SwitchOperationDegreeEditor()
        {
            dataGridView1 = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            // The name column is read-only and has an empty header.
            dataGridView1.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true, HeaderText = string.Empty });
            // The number of degree columns is fixed when the control is built. Grid column degree
            // + 1 holds degree index degree.
            for (int i = 0; i < CZGSwitchPhase.OperationDegreesCount; i++)
                dataGridView1.Columns.Add(new DataGridViewTextBoxColumn
                {
                    HeaderText = Resources.SwitchOperationDegreeEditor_SwitchOperationDegreeEditor_Ступень_ + (i + 1),
                    SortMode = DataGridViewColumnSortMode.NotSortable
                });
            dataGridView1.CellValidating += dataGridView1_CellValidating;
            dataGridView1.CellEndEdit += dataGridView1_CellEndEdit;
            Controls.Add(dataGridView1);
        }

        /// <summary>
        /// Журнал команд, через который выполняются изменения (без журнала - напрямую, без отмены).
        /// </summary>
        public CzgCommandManager CzgCommandsManager { get; set; }

        public CZGSwitch Switch
        {
            get { return _switch; }
            set
            {
                _switch = value;
                UpdateView();
            }
        }

        public void UpdateView()
        {
            if (_switch == null)
            {
                // With no switch the grid is emptied.
                dataGridView1.RowCount = 0;
                return;
            }
            // One row per phase. The row index is passed to GetPhase as the phase index, in
            // UpdateView and in CellEndEdit alike.
            dataGridView1.RowCount = _switch.PhaseCount;
            for (int row = 0; row < _switch.PhaseCount; row++)
            {
                CZGSwitchPhase phase = _switch.GetPhase(row);
                dataGridView1[0, row].Value = phase.Name;
                for (int degree = 0; degree < CZGSwitchPhase.OperationDegreesCount; degree++)
                    dataGridView1[degree + 1, row].Value = phase.GetOperationDegreeValue(degree);
            }
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The name column is not validated, and nothing is validated while no switch is set.
            if (e.ColumnIndex < 1 || _switch == null) return;
            double value;
            // NumberStyles.Float accepts a sign, a decimal separator and an exponent. The parsed
            // value is used only for checking, because the cell still stores what the grid
            // commits.
            if (!double.TryParse(Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                MessageBox.Show(Resources.SwitchOperationDegreeEditor_dataGridView1_CellValidating_Неверно_введено_значение_ступени_срабатывания_фазы__Введите_число_,
                    Resources.SwitchOperationDegreeEditor_dataGridView1_CellValidating_Редактор_ступеней_срабатывания, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps the cell in edit mode until the text is corrected or the edit
                // is cancelled.
                e.Cancel = true;
            }
            else if (value < 0)
            {
                // Negative values are rejected; zero is accepted.
                MessageBox.Show(Resources.SwitchOperationDegreeEditor_dataGridView1_CellValidating_RangeError,
                    Resources.SwitchOperationDegreeEditor_dataGridView1_CellValidating_Редактор_ступеней_срабатывания, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 1 || e.RowIndex < 0 || _switch == null) return;
            CZGSwitchPhase phase = _switch.GetPhase(e.RowIndex);
            int degree = e.ColumnIndex - 1;
            // The stored cell value is converted with the same culture used for parsing in
            // CellValidating.
            double value = Convert.ToDouble(dataGridView1[e.ColumnIndex, e.RowIndex].Value, CultureInfo.CurrentCulture);
            // An unchanged value creates no command, so opening and leaving a cell adds nothing to
            // the command journal. The comparison is exact double equality.
            if (value.Equals(phase.GetOperationDegreeValue(degree))) return;
            var command = new CzgCommand(string.Format(CultureInfo.CurrentCulture,
                Resources.SwitchOperationDegreeEditor_ChangeSwitchPhaseOperationDegree_Изменение_значения__0__й_ступени_срабатывания_фазы__1__переключателя__2_,
                degree + 1, phase.Name, _switch.Name))
            {
                Action = () => phase.SetOperationDegreeValue(degree, value)
            };
            // After execution the grid is refilled from the switch, so the cell shows the stored
            // value rather than the typed text.
            command.AfterExecute += (s, args) => UpdateView();
            if (CzgCommandsManager != null) CzgCommandsManager.Execute(command);
            else command.Execute();
        }
    }
}
