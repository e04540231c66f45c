/*
 * Validates and pastes signal labels in two grids, one for the inputs and one for the outputs of a
 * logic element's properties dialog. A derived form passes the column indices to the constructor
 * and then assigns its grids through the two setters. Each setter hooks cell validation and Ctrl+V
 * handling, and binds the mode column when there is one. Single edits go through ValidOutputLabel
 * or ValidInputLabel. A paste splits the clipboard into lines, checks the whole batch with the
 * matching ValidatingPaste method and then writes it into consecutive rows.
 * CheckDifferenceOfInputAndOutputLabels turns row deletion on or off so that at least one input
 * label stays different from an output label.
 */
using Melrevio.Common;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public class BaseElementLabelsPropertiesForm : Form
    {
        #region fields

        /// <summary>
        /// Флаг, установленный в TRUE, если ресурсы освобождены
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Логгер
        /// </summary>
        private Logger _log = LogManager.GetLogger("Melrevio.CZGGenerator");

        /// <summary>
        /// Index of the label column, shared by both grids; each validation reads this same index
        /// in the inputs and in the outputs grid.
        /// </summary>
        protected int _labelColumnIndex = 0;
        /// <summary>
        /// A value of -1 means there is no mode column, and the grid setters then skip binding the
        /// combo box.
        /// </summary>
        protected int _modeColumnIndex = -1;
        /// <summary>
        /// DataGridView для выходных данных
        /// </summary>
        private DataGridView _dtGrdVwOutputs;
        private DataGridView _dtGrdVwInputs;
        /// <summary>
        /// Removing each handler before adding it means that assigning the same grid again never
        /// subscribes it twice. When a mode column is set, that column must be a
        /// DataGridViewComboBoxColumn, or the casts below throw. The value is read when the setter
        /// runs, so the constructor must have set the indices before the grid is assigned.
        /// </summary>
        protected DataGridView DataGridViewOutputs {
            set {
                _dtGrdVwOutputs = value;
                _dtGrdVwOutputs.CellValidating -= dataGridViewOutputs_CellValidating;
                _dtGrdVwOutputs.CellValidating += dataGridViewOutputs_CellValidating;
                _dtGrdVwOutputs.KeyDown -= dataGridViewOutputs_KeyDown;
                _dtGrdVwOutputs.KeyDown += dataGridViewOutputs_KeyDown;
                if (_modeColumnIndex != -1)
                {
                    ((DataGridViewComboBoxColumn)_dtGrdVwOutputs.Columns[_modeColumnIndex]).DisplayMember = "Name";
                    ((DataGridViewComboBoxColumn)_dtGrdVwOutputs.Columns[_modeColumnIndex]).ValueMember = "Value";
                    ((DataGridViewComboBoxColumn)_dtGrdVwOutputs.Columns[_modeColumnIndex]).DataSource =
                    new[]
                    {
                        new
                        {
                            // DisplayMember shows the localized name, and ValueMember stores the
                            // ConnectLineMode value in the cell, so the cell holds either Inverse
                            // or Direct.
                            Name = Resources.ConnnectLineModeInvers,
                            Value = ConnectLineMode.Inverse
                        },
                        new
                        {
                            Name = Resources.ConnnectLineModeDirect,
                            Value = ConnectLineMode.Direct
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Does the same as the outputs setter for the inputs grid; its KeyDown handler is virtual,
        /// so a derived form can replace the paste behaviour.
        /// </summary>
        protected DataGridView DataGridViewInputs {
            set {
                _dtGrdVwInputs = value;
                _dtGrdVwInputs.CellValidating -= dataGridViewInputs_CellValidating;
                _dtGrdVwInputs.CellValidating += dataGridViewInputs_CellValidating;
                _dtGrdVwInputs.KeyDown -= dataGridViewInputs_KeyDown;
                _dtGrdVwInputs.KeyDown += dataGridViewInputs_KeyDown;
                if (_modeColumnIndex != -1)
                {
                    ((DataGridViewComboBoxColumn)_dtGrdVwInputs.Columns[_modeColumnIndex]).DisplayMember = "Name";
                    ((DataGridViewComboBoxColumn)_dtGrdVwInputs.Columns[_modeColumnIndex]).ValueMember = "Value";
                    ((DataGridViewComboBoxColumn)_dtGrdVwInputs.Columns[_modeColumnIndex]).DataSource =
                    new[]
                    {
                        new
                        {
                            Name = Resources.ConnnectLineModeInvers,
                            Value = ConnectLineMode.Inverse
                        },
                        new
                        {
                            Name = Resources.ConnnectLineModeDirect,
                            Value = ConnectLineMode.Direct
                        }
                    };
                }
            }
        }
        /// <summary>
        /// Объект элемента
        /// </summary>
        private LogicalElement _logicalElement;
        /// <summary>
        /// Virtual accessor for the element; the validation methods read the _logicalElement field
        /// directly, not this property.
        /// </summary>
        protected virtual LogicalElement logicalElement {
            get { return _logicalElement; }
            set { _logicalElement = value; }
        }
        #endregion


        #region constructor/destructor

        /// <summary>
        /// Sets the indices that the grid setters and every validation use; these must be in place
        /// before DataGridViewInputs or DataGridViewOutputs is assigned.
        /// </summary>
        public BaseElementLabelsPropertiesForm(int labelColIndex, int modeColIndex = -1)
        {
            _labelColumnIndex = labelColIndex;
            _modeColumnIndex = modeColIndex;
        }
        /// <summary>
        /// Leaves the defaults in place: labels in column 0 and no mode column.
        /// </summary>
        public BaseElementLabelsPropertiesForm()
        {
            
        }
        #endregion

        //Special for outputs
        private void dataGridViewOutputs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only non-blank text in the label column is checked, so clearing a label is accepted
            // without any check.
            if (e.ColumnIndex == _labelColumnIndex &&
                e.FormattedValue != null &&
                !string.IsNullOrEmpty(e.FormattedValue.ToString().Trim()))
            {
                // The trimmed stored value lets ValidOutputLabel see an unchanged label as equal
                // to the new one and skip the duplicate checks.
                string oldValueInGrid = _dtGrdVwOutputs[e.ColumnIndex, e.RowIndex].Value == null
                    ? ""
                    : _dtGrdVwOutputs[e.ColumnIndex, e.RowIndex].Value.ToString().Trim();
                string newValue = e.FormattedValue.ToString().Trim();
                // The row's Tag gives the connector for the terminal-table check; if the tag is
                // not a BlockConnector, null is passed and that check is skipped.
                var outputLabelCheck = ValidOutputLabel(newValue, oldValueInGrid,
                    _dtGrdVwOutputs.Rows[e.RowIndex].Tag as BlockConnector);
                if (outputLabelCheck != null)
                {
                    Common.ShowError(outputLabelCheck);
                    // Cancelling keeps the cell in edit mode, so the user must correct the text or
                    // abandon the edit.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// An override that does not call the base method stops Ctrl+V pasting in the inputs grid.
        /// </summary>
        protected virtual void dataGridViewInputs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)// paste
            {
                PasteData(_dtGrdVwInputs);
            }
        }

        private void dataGridViewOutputs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)// paste
            {
                PasteData(_dtGrdVwOutputs);
            }
        }

        /// <summary>
        /// Does nothing when there is no grid or no selection, or when the first selected cell's
        /// column is read-only or not a text column. Pasting starts at the lowest selected row, in
        /// the column of the first selected cell. For example, with rows 3 and 5 selected and the
        /// clipboard holding three lines, rows 3, 4 and 5 receive those lines.
        /// </summary>
        private void PasteData(DataGridView dataGridView)
        {
            if (!((dataGridView == null) ||
                   (dataGridView.SelectedCells.Count == 0) ||
                    dataGridView.Columns[dataGridView.SelectedCells[0].ColumnIndex].ReadOnly))
            {
                if (dataGridView.Columns[dataGridView.SelectedCells[0].ColumnIndex] is DataGridViewTextBoxColumn)
                {
                    int rowIndex = dataGridView.SelectedCells.OfType<DataGridViewTextBoxCell>().Select(a => a.RowIndex).Min();
                    int colIndex = dataGridView.SelectedCells[0].ColumnIndex;
                    string pastedText = string.Empty;
                    try
                    {
                        // If reading the clipboard throws, the error is logged and pastedText
                        // stays empty, so the return below ends the paste.
                        pastedText = Clipboard.GetText();
                    }
                    catch
                    {
                        _log.Error(string.Format(Melrevio.Common.Properties.Resources.ClipboardError,
                                                  " BaseElementLabelsPropertiesForm",
                                                  " PasteData"));
                    }
                    // if last row empty
                    if (pastedText.Length >= Environment.NewLine.Length &&
                        pastedText.LastIndexOf(Environment.NewLine, StringComparison.Ordinal) ==
                        (pastedText.Length - Environment.NewLine.Length))
                        pastedText = pastedText.Remove(pastedText.Length - Environment.NewLine.Length);
                    // Copying from a grid usually adds a trailing newline, which was stripped
                    // above. For example, "a", newline, "b", newline becomes two lines, not three,
                    // so no empty last line overwrites a row.
                    if (string.IsNullOrWhiteSpace(pastedText)) return;
                    // Lines that reach past the last row are dropped, and a read-only target cell
                    // is skipped but still uses up its line.
                    List<string> lines = pastedText.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();
                    // validating
                    if (colIndex == _labelColumnIndex)
                    {
                        // In the label column the whole batch is checked before anything is
                        // written, so a single bad line cancels the entire paste. Pastes into
                        // other columns are not checked.
                        if ((dataGridView == _dtGrdVwOutputs &&
                            !ValidatingPasteOutputLabels(lines, rowIndex) ||
                            (dataGridView == _dtGrdVwInputs &&
                            !ValidatingPasteInputLabels(lines, rowIndex)))) return;
                    }
                    // paste
                    for (int l = 0; rowIndex + l < dataGridView.Rows.Count && l < lines.Count; l++)
                        if (!dataGridView.Rows[rowIndex + l].Cells[colIndex].ReadOnly)
                            dataGridView.Rows[rowIndex + l].Cells[colIndex].Value = lines[l].Trim();
                }
            }
        }

        /// <summary>
        /// Returns null for a valid label, or else an error message. The if/else-if checks are, in
        /// order: the label already exists in the outputs grid or in the scheme; the scheme editor
        /// rejects it as an output label; it equals every input label. After those, a duplicate
        /// terminal-table address can overwrite the message. Nothing is checked when the outputs
        /// grid is not set, the label column is out of range or newValue is blank, and newValue
        /// must not be null.
        /// </summary>
        protected string ValidOutputLabel(string newValue, string oldValueInGrid, BlockConnector connector = null)
        {
            string message = null;
            if (_dtGrdVwOutputs != null && _dtGrdVwOutputs.ColumnCount > _labelColumnIndex &&
                !string.IsNullOrEmpty(newValue.Trim()))
            {
                // Поиск данного Имени в выходных сигналах
                if (oldValueInGrid != newValue &&
                    (_dtGrdVwOutputs.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[_labelColumnIndex].Value == null
                        ? string.Empty
                        : row.Cells[_labelColumnIndex].Value.ToString().Trim()).Any(val => val.Trim() == newValue) ||
                    (_logicalElement != null && _logicalElement.LgcSchemeEditor != null && _logicalElement.LgcSchemeEditor.LabelAlreadyExistInScheme(newValue, _logicalElement))))
                {
                    // Includes the label in the message so the user can see which name clashes.
                    message = string.Format(Resources.LabelAlreadyExistInScheme, newValue);
                }
                else if (oldValueInGrid != newValue &&
                         (_dtGrdVwOutputs.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[_labelColumnIndex].Value == null
                                      ? string.Empty
                                      : row.Cells[_labelColumnIndex].Value.ToString().Trim()).Any(val => val.Trim() == newValue)
                          || _logicalElement != null && _logicalElement.LgcSchemeEditor != null && 
                                   !_logicalElement.LgcSchemeEditor.OutputLabelCanUseInScheme(_logicalElement.IsFlex, newValue, oldValueInGrid)))
                {
                    message = Resources.BaseElementLabelsPropertiesForm_CellValidating_Msg;
                }
                // Поиск Имени в входных сигналах
                else if (_dtGrdVwInputs != null && _labelColumnIndex < _dtGrdVwInputs.ColumnCount &&
                    _dtGrdVwInputs.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow) > 0
                    && _dtGrdVwInputs.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow)
                            .Select(row => row.Cells[_labelColumnIndex].Value == null
                                ? string.Empty
                                : row.Cells[_labelColumnIndex].Value.ToString().Trim()).All(val => val.Trim() == newValue))
                {
                    // Fires only when every non-new input row holds newValue. With inputs "A","A",
                    // output "A" is rejected; with inputs "A","B" it is accepted. An inputs grid
                    // with only the new row fails the Count check, so it raises no error.
                    message = Resources.BaseElementLabelsPropertiesForm_Label_of_least_one_input_must_be_different_from_output_label;
                }
                // Takes the first child connector whose CzgTag is an ICzgImos; a null connector
                // gives null here, which skips the next check.
                var relatedConnector = connector?.GetChildConnectors()
                    .FirstOrDefault(con => con.CzgTag is ICzgImos);

                // Compares the FSAddress of the parent's other inputs with newValue; the
                // comparison with true turns a null result anywhere in the chain into false.
                if (relatedConnector?.Parent?.Inputs.Any(inp =>
                    inp != relatedConnector
                    && (inp.CzgTag as ICzgImos)?.FSAddress == newValue) == true)
                {
                    message = Resources.BaseElementLabelsPropertiesForm_DuplicateSignalTerminalTable;
                }
            }
            return message;
        }

        /// <summary>
        /// Rejects the batch when two non-empty pasted lines are the same; this grouping compares
        /// the exact text, before any trimming.
        /// </summary>
        protected bool ValidatingPasteOutputLabels(List<string> insertStrings, int startIndex)
        {
            // cheking uniqueness in range
            if (insertStrings.Where(s => !string.IsNullOrEmpty(s))
                           .GroupBy(x => x)
                           .Any(g => g.Count() > 1))
            {
                Common.ShowError(Resources.BaseElementLabelsPropertiesForm_LabelUnique);
                return false;
            }

            // The loop bound matches the paste loop, so only lines that will land on a row are
            // checked. For example, a start row of 2 in 5 rows with 4 lines checks 3 lines.
            for (int i = 0; i < insertStrings.Count() && i < _dtGrdVwOutputs.Rows.Count-startIndex;i++)
            {
                string newValue = insertStrings[i].Trim();
                // Each line is checked against the grid as it is now, so it is compared with the
                // current labels of the other rows, not with the other pasted lines.
                string oldValueInGrid = _dtGrdVwOutputs.Rows.Count > startIndex+i && _dtGrdVwOutputs[_labelColumnIndex, startIndex + i].Value != null ? _dtGrdVwOutputs[_labelColumnIndex, startIndex + i].Value.ToString().Trim() : string.Empty;
                // cheking uniqueness, etc.
                var outputLabelCheck = ValidOutputLabel(newValue, oldValueInGrid, null);
                // A null connector was passed, so the terminal-table address check does not apply
                // to pasted output labels.
                if (outputLabelCheck!=null)
                {
                    // The first failing line stops the check, and its message is shown inside the
                    // paste-cancelled text.
                    Common.ShowError(string.Format(Resources.BaseElementLabelsPropertiesForm_PasteCanceled,outputLabelCheck));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Also checks the column and row bounds before reading the cell, because the row index may
        /// point beyond the rows.
        /// </summary>
        private void dataGridViewInputs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == _labelColumnIndex &&
                 e.FormattedValue != null &&
                 !string.IsNullOrEmpty(e.FormattedValue.ToString().Trim()) &&
                 e.ColumnIndex < _dtGrdVwInputs.ColumnCount && e.RowIndex < _dtGrdVwInputs.RowCount)
            {
                string oldValueInGrid = _dtGrdVwInputs[e.ColumnIndex, e.RowIndex].Value == null
                    ? ""
                    : _dtGrdVwInputs[e.ColumnIndex, e.RowIndex].Value.ToString().Trim();
                string newValue = e.FormattedValue.ToString().Trim();
                // The row's connector supplies the signal type that ValidInputLabel compares with
                // the other inputs.
                BlockConnector changeableСonnector = _dtGrdVwInputs.Rows.Count > e.RowIndex ?
                    _dtGrdVwInputs.Rows[e.RowIndex].Tag as BlockConnector : null;
                string validateVaue = ValidInputLabel(newValue, oldValueInGrid, changeableСonnector);
                if (validateVaue != null)
                {
                    Common.ShowError(validateVaue);
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Проверка входного сигнала на существовование, повторение и полная совместимость
        /// </summary>
        /// <param name="newValue">Новое значение метки сигнала</param>
        /// <param name="oldValueInGrid">Старое значение метки сигнала</param>
        /// <param name="changeableСonnector">Изменяемый коннектор</param>
        /// <returns>Сообщение об ошибке либо null</returns>
        private string ValidInputLabel(string newValue, string oldValueInGrid, BlockConnector changeableСonnector)
        {
            // Only the first matching else-if sets the message, so at most one error comes back. A
            // label equal to its old value skips every check.
            string message = null;
            if (_dtGrdVwInputs != null && _dtGrdVwInputs.ColumnCount > _labelColumnIndex && oldValueInGrid!=newValue)
            {
                // A row without a connector is treated as a bool signal for the type comparison
                // below.
                SchemeSignalType currentConnectorType = changeableСonnector?.SignalType ?? SchemeSignalType.@bool;
                // Check correct label for InputElement
                if (_logicalElement != null && _logicalElement.LgcSchemeEditor != null &&
                    (!_logicalElement.LgcSchemeEditor.InputLabelCanUseInScheme(_logicalElement.IsFlex, newValue, oldValueInGrid)))
                {
                    message = Resources.BaseElementLabelsPropertiesForm_CellValidating_Msg;
                }
                // Проверка уникальности в Инпутах
                else if (_dtGrdVwInputs.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow) > 1
                    && _dtGrdVwInputs.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow)
                    .Select(row => row.Cells[_labelColumnIndex].Value == null ? string.Empty : row.Cells[_labelColumnIndex].Value.ToString().Trim())
                    .Count(val => val.Trim() == newValue) >= _dtGrdVwInputs.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow) - 1
                    && _dtGrdVwOutputs != null && _labelColumnIndex < _dtGrdVwInputs.ColumnCount
                    && _dtGrdVwOutputs.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow)
                            .Select(row => row.Cells[_labelColumnIndex].Value == null
                                      ? string.Empty
                                      : row.Cells[_labelColumnIndex].Value.ToString().Trim()).Any(val => val.Trim() == newValue))
                {
                    // Fires when there is more than one input, at least all but one of them
                    // already hold newValue, and newValue is an output label. For example, with
                    // inputs "X","X","Y" and output "X", changing "Y" to "X" gives 2 ≥ 3−1, which
                    // would leave no input different from the output.
                    message = Resources.BaseElementLabelsPropertiesForm_Label_of_least_one_input_must_be_different_from_output_label;
                }
                // Поиск данного Имени во входных сигналах другого типа
                else if (oldValueInGrid != newValue &&
                         _dtGrdVwInputs.Rows.Cast<DataGridViewRow>().Where(row => (row.Tag as BlockConnector)?.SignalType != currentConnectorType)
                            .Select(row => row.Cells[_labelColumnIndex].Value == null
                                      ? string.Empty
                                      : row.Cells[_labelColumnIndex].Value.ToString().Trim()).Any(val => val.Trim() == newValue))
                {
                    // A row whose Tag is not a BlockConnector has a null signal type, which never
                    // equals currentConnectorType, so its label counts as a different type.
                    message = string.Format(Resources.IncorrectElementWithTheSameNameAndDifferentSignalTypes, newValue);
                }
            }
            return message;
        }
        /// <summary>
        /// Unlike the outputs check, repeated lines in the pasted batch are not rejected. Each line
        /// is checked with the connector of the row it will land on.
        /// </summary>
        protected bool ValidatingPasteInputLabels(List<string> insertStrings, int startIndex)
        {
            for (int i = 0; i < insertStrings.Count() && i < _dtGrdVwInputs.Rows.Count - startIndex; i++)
            {
                string newValue = insertStrings[i].Trim();

                string oldValueInGrid = _dtGrdVwInputs.Rows.Count > startIndex + i && _dtGrdVwInputs[_labelColumnIndex, startIndex + i].Value != null ? _dtGrdVwInputs[_labelColumnIndex, startIndex + i].Value.ToString().Trim() : string.Empty;
                BlockConnector changeableСonnector = _dtGrdVwInputs.Rows.Count > startIndex + i ?
                    _dtGrdVwInputs.Rows[startIndex + i].Tag as BlockConnector : null;
                var inputLabelCheck = ValidInputLabel(newValue, oldValueInGrid, changeableСonnector);
                // cheking uniqueness, etc.
                if (inputLabelCheck != null)
                {
                    Common.ShowError(string.Format(Resources.BaseElementLabelsPropertiesForm_PasteCanceled, inputLabelCheck));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs only for the Delete key when a row is selected and the grid has more than one
        /// non-new row. For each distinct non-empty output label, it asks whether every unselected
        /// remaining row equals that label. With inputs "A","B" and output "A", selecting "B"
        /// leaves only "A", so deletion is blocked. If every row is selected, All on an empty set
        /// is true, so any output label blocks it.
        /// </summary>
        protected void CheckDifferenceOfInputAndOutputLabels(DataGridView grid, Keys keyCode)
        {
            if (keyCode == Keys.Delete && grid!=null && grid.SelectedRows.Count > 0
                && grid.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow) > 1
                && _labelColumnIndex < grid.ColumnCount && _dtGrdVwOutputs!=null && _labelColumnIndex < _dtGrdVwOutputs.ColumnCount)
            {
                List<IGrouping<string, string>> uniqueOutputValues =
                    _dtGrdVwOutputs.Rows.Cast<DataGridViewRow>()
                        .Where(row => !row.IsNewRow && row.Cells[_labelColumnIndex].Value != null &&
                                      !string.IsNullOrEmpty(
                                          row.Cells[_labelColumnIndex].Value.ToString()))
                        .Select(row => row.Cells[_labelColumnIndex].Value.ToString().Trim())
                        .GroupBy(val => val).ToList();

                bool isAllLabelsDeleted =
                    uniqueOutputValues.Any(
                        uniqueOutput =>
                            grid.Rows.Cast<DataGridViewRow>()
                                .Where(row => !row.IsNewRow && !row.Selected)
                                .Select(
                                    row =>
                                        row.Cells[_labelColumnIndex].Value == null
                                            ? string.Empty
                                            : row.Cells[_labelColumnIndex].Value.ToString().Trim())
                                .All(val => val.Equals(uniqueOutput.Key)));
                if (isAllLabelsDeleted)
                {
                    Common.ShowError(string.Format(Resources.BaseElementLabelsPropertiesForm_PasteCanceled,
                        Resources.BaseElementLabelsPropertiesForm_Label_of_least_one_input_must_be_different_from_output_label));
                    // Deletion stays disabled until the next Delete key press runs this check
                    // again and allows it.
                    grid.AllowUserToDeleteRows = false;
                }
                else
                {
                    grid.AllowUserToDeleteRows = true;
                }
            }
        }
        #region очистка ресурсов
        /// <summary>
        /// Очистка неуправляемых ресурсов
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes a repeated Dispose skip clearing the references again, while the base
            // Dispose still runs every time.
            if (!_disposed)
            {
                _log = null;
                _logicalElement = null;
                _disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Sets the default client size and the form name between SuspendLayout and ResumeLayout,
        /// with no layout pass afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "BaseElementLabelsPropertiesForm";
            this.ResumeLayout(false);
        }
    }
}
