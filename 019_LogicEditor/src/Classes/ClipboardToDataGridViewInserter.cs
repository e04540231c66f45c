/*
 * Pastes clipboard text laid out as newline-separated rows of tab-separated fields into a
 * DataGridView, starting at the current cell. Rows fill downward from the current row, and fields
 * fill to the right from the chosen column, skipping hidden columns. Cells that are read-only, or
 * that already show the same text, keep their value. A current cell must be set before the call.
 */
using System;
using System.Windows.Forms;

namespace LogicEditor.Classes
{
    internal static class ClipboardToDataGridViewInserter
    {
        /// <summary>
        /// Insert cells from clip board
        /// </summary>
        internal static void InsertCellsFromClipBoard(DataGridView dataGrid, int targetColumnIndex = -1, bool onlyOneColumn = false)
        {
            string clipboardText = Clipboard.GetText().TrimEnd('\r', '\n');

            int currentRow = dataGrid.CurrentCell.RowIndex;

            int rowsAvailable = dataGrid.RowCount - currentRow;

            // The split limit stops splitting after the rows that fit. For example, RowCount 10
            // and current row 7 give 3 rows available and at most 4 parts, and the loop below
            // never reads the fourth part, which holds the rest of the text.
            string[] rowsText = clipboardText.Split(new[] { '\n' }, rowsAvailable + 1);

            // Only a positive targetColumnIndex is used, so both the default -1 and 0 fall back to
            // the current cell's column.
            int currentColumnIndex = targetColumnIndex > 0 ? targetColumnIndex : dataGrid.CurrentCell.ColumnIndex;

            for (int i = 0; i < Math.Min(rowsText.Length, rowsAvailable); i++)
            {
                string[] tabsText = rowsText[i].Trim('\n', '\r').Split('\t');
                int currentColumnMoveIndex = 0;
                // With onlyOneColumn set, only the first field of each row is written.
                int tabCount = onlyOneColumn ? 1 : tabsText.Length;

                for (int j = 0; j < tabCount; j++)
                {
                    var currentTargetColumnIndex = currentColumnIndex + j;
                    if (!(currentTargetColumnIndex + currentColumnMoveIndex < dataGrid.ColumnCount))
                    {
                        break;
                    }
                    DataGridViewCell target = dataGrid[currentTargetColumnIndex + currentColumnMoveIndex, currentRow];

                    // Hidden columns push this field and every later field in the row one column
                    // further right, because currentColumnMoveIndex is kept for the whole row.
                    // When the last column is reached the loop stops, even if that column is
                    // hidden.
                    while (!target.Visible)
                    {
                        if (currentTargetColumnIndex + currentColumnMoveIndex + 1 >= dataGrid.ColumnCount)
                        {
                            break;
                        }

                        currentColumnMoveIndex++;
                        target = dataGrid[currentTargetColumnIndex + currentColumnMoveIndex, currentRow];
                    }

                    if (target.ReadOnly || ((target.Value != null) && target.Value.ToString() == tabsText[j]) )
                    {
                        continue;
                    }

                    // Convert.ChangeType turns the text into the cell's ValueType, and it throws
                    // if the text cannot be converted.
                    target.Value = Convert.ChangeType(tabsText[j], target.ValueType);
                    dataGrid[target.ColumnIndex, target.RowIndex].Value = target.Value;
                }
                currentRow++;
            }
        }
    }
}
