/*
 * Edits the analog inputs of a cabinet configuration in a grid with one row per input.
 * OnUpdatingView fills the rows from the configuration's CzgAnalogInputsList and keeps each input
 * in its row Tag. Edits to connector-number cells are validated first. CellValueChanged then turns
 * each accepted change into a named command that sets the matching property on that input. The
 * change handler is detached while the view refills cells and while a paste runs, so writes made
 * by code create no commands of their own; for a paste the handler is given to the helper instead.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Клеммники аналоговых входов шкафа: строка на аналоговый вход (CzgAnalogInputsList конфигурации),
    /// столбцы - имя, фаза (показывается видом второго поколения), разъёмы датчика и БИ с номерами
    /// входа/выхода, клеммы входа и выхода. Каждое изменение ячейки - команда журнала; Ctrl+V вставляет
    /// значения из буфера обмена одной командой.
    /// </summary>
    public class AnalogInputTerminalsView : CzgDocumentViewBase
    {
        /// <summary>
        /// Member order must match Headers and the values array in OnUpdatingView, because column
        /// indexes are cast straight to Column and used to index values.
        /// </summary>
        private enum Column
        {
            Name, PhaseName, SensorSlotName, SensorSlotInputConnectorNumber, SensorSlotOutputConnectorNumber,
            SGSlotName, SGSlotInputConnectorNumber, SGSlotOutputConnectorNumber, InputTerminalName, OutputTerminalName
        }

        private static readonly string[] Headers =
        {
            "Аналоговый вход", "Фаза", "Разъём датчика", "Вход разъёма датчика", "Выход разъёма датчика",
            "Разъём БИ", "Вход разъёма БИ", "Выход разъёма БИ", "Клемма входа", "Клемма выхода"
        };

        private readonly DataGridView dataGridView;

        public AnalogInputTerminalsView()
        {
            dataGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            foreach (string header in Headers)
                dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, SortMode = DataGridViewColumnSortMode.NotSortable });
            // The phase column starts hidden; ShowAnalogInputPhaseColumn is the only code here
            // that reveals it.
            dataGridView.Columns[(int)Column.PhaseName].Visible = false;
            dataGridView.CellValidating += dataGridView_CellValidating;
            dataGridView.CellValueChanged += dataGridView_CellValueChanged;
            dataGridView.KeyDown += dataGridView_KeyDown;
            Controls.Add(dataGridView);
            ViewName = Text = TabText = "Клеммники аналоговых входов";
        }

        /// <summary>
        /// Null when CZGConfig is null or GetComponent returns null; the view then shows zero rows.
        /// </summary>
        private CzgAnalogInputsList AnalogInputs => CZGConfig?.GetComponent<CzgAnalogInputsList>();

        /// <summary>
        /// Показ столбца фазы аналогового входа.
        /// </summary>
        protected void ShowAnalogInputPhaseColumn()
        {
            dataGridView.Columns[(int)Column.PhaseName].Visible = true;
        }

        /// <summary>
        /// Выполнение действия одной командой журнала команд с именем commandName.
        /// </summary>
        public void ExecuteCommandWrap(string commandName, Action action)
        {
            ExecuteCommand(commandName, action);
        }

        protected override void OnUpdatingView()
        {
            // Detached so that filling cells here does not create commands that write the same
            // values back into the inputs being read; attached again at the end.
            dataGridView.CellValueChanged -= dataGridView_CellValueChanged;
            var inputs = AnalogInputs?.ToList();
            // Setting RowCount first adds or drops rows to match the list, and a missing list
            // empties the grid.
            dataGridView.RowCount = inputs?.Count ?? 0;
            for (int row = 0; inputs != null && row < inputs.Count; row++)
            {
                CzgAnalogInput input = inputs[row];
                // This order must follow the Column enum, since values[col] is written to column
                // col.
                object[] values =
                {
                    input.Name, input.PhaseName, input.SensorSlotName, input.SensorSlotInputConnectorNumber,
                    input.SensorSlotOutputConnectorNumber, input.SGSlotName, input.SGSlotInputConnectorNumber,
                    input.SGSlotOutputConnectorNumber, input.InputTerminalName, input.OutputTerminalName
                };
                for (int col = 0; col < values.Length; col++)
                    dataGridView[col, row].Value = values[col];
                // The Tag ties the row to its input; the change handler ignores any row without
                // one.
                dataGridView.Rows[row].Tag = input;
            }
            dataGridView.CellValueChanged += dataGridView_CellValueChanged;
        }

        /// <summary>
        /// The four connector-number columns, the only ones that are validated and converted to
        /// numbers.
        /// </summary>
        private static bool IsNumberColumn(int column) =>
            column == (int)Column.SensorSlotInputConnectorNumber || column == (int)Column.SensorSlotOutputConnectorNumber ||
            column == (int)Column.SGSlotInputConnectorNumber || column == (int)Column.SGSlotOutputConnectorNumber;

        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!IsNumberColumn(e.ColumnIndex)) return;
            uint number;
            // Parsing as uint rejects negatives, fractions and empty text; for example "-3" or ""
            // shows the error box and is not accepted.
            if (!uint.TryParse(Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture), out number))
            {
                MessageBox.Show(Resources.AnalogInputTerminalsView_dataGridView_CellValidating_Значение_имеет_неверный_формат__Введите_целое_неотрицательное_число_,
                    Resources.AnalogInputTerminalsView_dataGridView_CellValidating_Редактирование_клеммников, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps the cell in edit mode with the rejected text until the user
                // corrects it or cancels the edit.
                e.Cancel = true;
            }
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Events for the header row (RowIndex -1) and rows not tied to an input are ignored.
            if (e.RowIndex < 0 || !(dataGridView.Rows[e.RowIndex].Tag is CzgAnalogInput input)) return;
            object value = dataGridView[e.ColumnIndex, e.RowIndex].Value;
            // Text and number are worked out before the command runs, so the action applies the
            // values present at the moment of the change.
            string text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            // Only number columns are converted; an accepted "12" becomes 12. Other columns get 0,
            // which the switch never reads for them.
            int number = IsNumberColumn(e.ColumnIndex) ? Convert.ToInt32(value, CultureInfo.CurrentCulture) : 0;
            // The command name comes from a per-column format filled with the input's Name as it
            // is now; when the Name column is edited, this is still the old name, because the
            // action has not run yet.
            string name = string.Format(CultureInfo.CurrentCulture, CommandNameFormat((Column)e.ColumnIndex), input.Name);
            ExecuteCommand(name, () =>
            {
                // The switch maps the edited column back to the property it sets, string columns
                // taking text and number columns taking number.
                switch ((Column)e.ColumnIndex)
                {
                    case Column.Name: input.Name = text; break;
                    case Column.PhaseName: input.PhaseName = text; break;
                    case Column.SensorSlotName: input.SensorSlotName = text; break;
                    case Column.SensorSlotInputConnectorNumber: input.SensorSlotInputConnectorNumber = number; break;
                    case Column.SensorSlotOutputConnectorNumber: input.SensorSlotOutputConnectorNumber = number; break;
                    case Column.SGSlotName: input.SGSlotName = text; break;
                    case Column.SGSlotInputConnectorNumber: input.SGSlotInputConnectorNumber = number; break;
                    case Column.SGSlotOutputConnectorNumber: input.SGSlotOutputConnectorNumber = number; break;
                    case Column.InputTerminalName: input.InputTerminalName = text; break;
                    case Column.OutputTerminalName: input.OutputTerminalName = text; break;
                }
            });
        }

        /// <summary>
        /// Any column not listed, which includes OutputTerminalName, falls through to the last
        /// format.
        /// </summary>
        private static string CommandNameFormat(Column column)
        {
            switch (column)
            {
                case Column.Name: return Resources.AnalogInputTerminalsView_ChangeAnalogInputName_Изменение_имени_аналогового_входа__0_;
                case Column.PhaseName: return Resources.AnalogInputTerminalsView_ChangeAnalogInputPhaseName_Изменение_имени_фазы_аналогового_входа_шкафа__0_;
                case Column.SensorSlotName: return Resources.AnalogInputTerminalsView_ChangeAnalogInputSensorSlotName_Изменение_имени_разъёма_датчика_аналогового_выхода__0_;
                case Column.SensorSlotInputConnectorNumber: return Resources.AnalogInputTerminalsView_ChangeAnalogInputSensorSlotInputConnectorNumber_Изменение_номера_входа_разъёма_датчика_аналогового_входа__0_;
                case Column.SensorSlotOutputConnectorNumber: return Resources.AnalogInputTerminalsView_ChangeAnalogInputSensorSlotOutputConnectorNumber_Изменение_номера_выхода_разъёма_датчика_аналогового_входа__0_;
                case Column.SGSlotName: return Resources.AnalogInputTerminalsView_ChangeAnalogInputSgSlotName_Изменение_имени_разъёма_БИ_аналогового_входа__0_;
                case Column.SGSlotInputConnectorNumber: return Resources.AnalogInputTerminalsView_ChangeAnalogInputSgSlotInputConnectorNumber_Изменение_номера_входа_разъёма_БИ_аналогового_входа__0_;
                case Column.SGSlotOutputConnectorNumber: return Resources.AnalogInputTerminalsView_ChangeAnalogInputSgSlotOutputConnectorNumber_Изменение_номера_выхода_разъёма_БИ_аналогового_входа__0_;
                case Column.InputTerminalName: return Resources.AnalogInputTerminalsView_ChangeAnalogInputInputTerminalJumperName_Изменение_имени_разъёма_входа_на_клеммнике_аналогового_входа__0_;
                default: return Resources.AnalogInputTerminalsView_ChangeAnalogInputOutputTerminalJumperName_Изменение_имени_разъёма_выхода_на_клеммнике_аналогового_входа__0_;
            }
        }

        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V && dataGridView.CurrentCell != null)
            {
                // The helper calls the handler itself for each changed cell.
                dataGridView.CellValueChanged -= dataGridView_CellValueChanged;
                // The helper receives the handler so that pasted cells still become commands; the
                // handler is attached again afterwards so that ordinary edits are recorded once
                // more.
                ClipboardToDataGridViewInserter.InsertCellsFromClipBoard(dataGridView, this, dataGridView_CellValueChanged);
                dataGridView.CellValueChanged += dataGridView_CellValueChanged;
                // Marked handled so the grid does no further processing of this key.
                e.Handled = true;
            }
        }
    }
}
