/*
 * Shows a MatrixOcsItem as an editable grid of bits. Grid row 0 holds the column names, grid
 * column 0 holds the row names, and grid cell (r+1, c+1) holds the bit at matrix row r, column c.
 * Setting Matrix rebuilds the grid through UpdateView, and isUpdating stops that rebuild from
 * being recorded as edits. Clicking a bit inverts it, CellValueChanged wraps the change in a
 * CzgCommand run by CommandManager, and name edits must first pass the uniqueness check in
 * CellValidating. CellPainting draws the ticks and the rotated column names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Controls
{
    public partial class OcsMatrixControl : UserControl
    {
        /// <summary>
        /// менеджер команд для отмены\повтора действий
        /// </summary>
        public CzgCommandManager CommandManager { get; set; }
        /// <summary>
        /// флаг для того, чтобы пользователь не мог изменять значения
        /// </summary>
        public bool EnableToEdit { get; set; }

        /// <summary>
        /// Tick image that MarkCell draws on set bits; the constructor makes its magenta pixels
        /// transparent.
        /// </summary>
        private Bitmap _bmpGalka;

        private MatrixOcsItem _matrix;
        /// <summary>
        /// Assigning a matrix, or null, rebuilds the grid at once through UpdateView.
        /// </summary>
        public MatrixOcsItem Matrix
        {
            get { return _matrix; }
            set
            {
                _matrix = value;
                UpdateView();
            }
        }
        private bool isUpdating = false;//Определяет что грид обновляется и не вызывает делегаты

        public OcsMatrixControl()
        {
            InitializeComponent();
            _bmpGalka = Properties.Resources.Galka;
            _bmpGalka.MakeTransparent(Color.Magenta);
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dgvBits, true);
            dgvBits.AutoGenerateColumns = false;
        }

        /// <summary>
        /// пометить ячейку
        /// </summary>
        /// <param name="g"></param>
        /// <param name="cellRect"></param>
        protected void MarkCell(Graphics g, Rectangle cellRect)
        {
            // Centres the bitmap in the cell using integer division: a 23x22 cell and a 13x13
            // image give offsets of 5 and 4 pixels.
            var rect = new Rectangle(cellRect.Left + (cellRect.Width - _bmpGalka.Width) / 2,
                cellRect.Top + (cellRect.Height - _bmpGalka.Height) / 2,
                _bmpGalka.Width, _bmpGalka.Height);
            g.DrawImage(_bmpGalka, rect);
        }

        public void UpdateView()
        {
            if (_matrix == null)
            {
                dgvBits.RowCount = dgvBits.ColumnCount = 0;
                return;
            }
            isUpdating = true;
            // For a 3-row, 5-column matrix the grid becomes 4 rows by 6 columns.
            dgvBits.RowCount = _matrix.RowCnt + 1; //учитываем ячейку для имен столбцов.
            dgvBits.ColumnCount = _matrix.ColumnCnt + 1; //учитываем ячейку для имен строк.

            dgvBits.Rows[0].Cells[0].ReadOnly = true; //эта ячейка должна быть пуста.
            dgvBits.Rows[0].Frozen = dgvBits.Columns[0].Frozen = true; //делаем заголовки строк и столбцов фиксированными.
            dgvBits.Columns[0].Resizable = dgvBits.Rows[0].Resizable = DataGridViewTriState.False; //делаем заголовки строк и столбцов фиксированными.

            //Заполняем галочки
            for (int i = 0; i < _matrix.ColumnCnt; i++)
            {
                for (int j = 0; j < _matrix.RowCnt; j++)
                {
                    // Each bit cell is replaced by a fresh check-box cell holding GetBit(row,
                    // column); the outer loop runs over columns, the inner over rows, and GetBit
                    // takes the row first.
                    var cell = dgvBits.Rows[j + 1].Cells[i + 1];
                    if (cell != null)
                        cell.Dispose();
                    cell = new DataGridViewCheckBoxCellNoCache
                        {
                            Value = _matrix.GetBit(j, i)
                        };
                    dgvBits.Rows[j + 1].Cells[i + 1] = cell;
                }
            }

            //Имена строк
            _matrix.Rows.ToList().ForEach(r =>
                {
                    // Each row name goes to column 0 at the index stored on its row item, shifted
                    // down past the header row.
                    dgvBits.Rows[r.Index + 1].Cells[0].Value = r.Name;
                });

            int rowNameColumnHeight;
            // Column names are drawn rotated, so the header row is as tall as the widest measured
            // name; Max needs at least one column name, since it throws on an empty sequence.
            using (var g = CreateGraphics())
                rowNameColumnHeight = (int)_matrix.ColumnNames.Select(x => g.MeasureString(x.Name, dgvBits.Font).Width).Max();
            dgvBits.Rows[0].Height = rowNameColumnHeight;
            //Имена столбцов
            _matrix.ColumnNames.ToList().ForEach(c =>
                {
                    var cell = dgvBits.Rows[0].Cells[c.Index + 1];
                    cell.Value = c.Name;
                    // Every bit column gets the same width from the font size: an 8.25-point font
                    // gives 8 + 15 = 23 pixels.
                    dgvBits.Columns[c.Index + 1].Width = (int)dgvBits.Font.Size + 15;
                });

            // Read-only state is set here from EnableToEdit, so changing that flag later needs
            // another UpdateView; CellClick and CellValueChanged read the flag each time they run.
            for (int i = 0; i < dgvBits.ColumnCount; i++)
                dgvBits.Columns[i].ReadOnly = !EnableToEdit;
            isUpdating = false;
        }

        /// <summary>
        /// Список изменений
        /// </summary>
        private void dgvBits_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (isUpdating) return;//ячейки в таблице обновляются - делегат не нужен
            if (!EnableToEdit) return; //Пользовать ничего делать не может может

            // Column 0 below the header holds row names, row 0 right of the corner holds column
            // names, and every other cell inside the grid is a bit; grid index minus one gives the
            // matrix index.
            if (e.ColumnIndex == 0 && e.RowIndex > 0)
            {
                string rowName;
                // A name cell whose value is not a string, such as a cleared cell holding null,
                // produces no command.
                if ((rowName = dgvBits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string) != null)
                {
                    // The name is captured before the command runs, and CommandManager is called
                    // without a null check, so it must be set whenever EnableToEdit is true.
                    CommandManager.Execute(new CzgCommand(Properties.Resources.OcsParameterChanging, () =>
                        {
                            _matrix.Rows[e.RowIndex - 1].Name = rowName;
                            // The parameters-changed notification is raised only when the matrix
                            // has an owner that itself has an owner.
                            _matrix.Owner?.Owner?.OperationalControlSettings.OnParametersChanged();
                        }));
                }
            }
            else if (e.ColumnIndex > 0 && e.RowIndex == 0)
            {
                string colName;
                if ((colName = dgvBits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string) != null)
                {
                    CommandManager.Execute(new CzgCommand(Properties.Resources.OcsParameterChanging, () =>
                        {
                            _matrix.ColumnNames[e.ColumnIndex - 1].Name = colName;
                            _matrix.Owner?.Owner?.OperationalControlSettings.OnParametersChanged();
                        }));
                }
            }
            else if (e.ColumnIndex > 0 && e.RowIndex > 0 && e.ColumnIndex < dgvBits.ColumnCount && e.RowIndex < dgvBits.RowCount)
            {
                // The new value is captured when the event fires, not read from the grid when the
                // command runs.
                // A cell whose value is not a bool (for example null) is stored as false.
                bool newBit = dgvBits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value is bool && (bool)dgvBits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                CommandManager.Execute(new CzgCommand(Properties.Resources.OcsParameterChanging, () =>
                    {
                        // Bit changes only call SetBit and, unlike name changes, raise no
                        // parameters-changed notification here.
                        _matrix.SetBit(e.RowIndex - 1, e.ColumnIndex - 1, newBit);
                    }));
            }
        }
        /// <summary>
        /// Перерисовка ячейки(Обведение и закраска)
        /// </summary>
        private void dgvBits_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null) return;

            // Only cells inside the grid are painted by hand; negative indexes and button cells
            // keep the default painting.
            if (e.ColumnIndex < dgv.ColumnCount && e.RowIndex < dgv.RowCount && e.RowIndex >= 0 && e.ColumnIndex >= 0
                && (dgv[e.ColumnIndex, e.RowIndex] as DataGridViewButtonCell) == null)
            {
                // These colours start from the cell's effective style, so the GreenYellow that the
                // mouse handlers set on header cells shows as their background.
                Color cellFontColor = e.CellStyle.ForeColor;
                Color cellBackColor = e.CellStyle.BackColor;
                Color gridColor = dgv.GridColor;
                DataGridViewCell currentCell = dgv.CurrentCell;
                Graphics g = e.Graphics;
                Rectangle cellRegion = e.CellBounds;
                DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
                // The transform is saved because column names are drawn rotated; restoring it at
                // the end keeps the rotation from carrying over to the next cell.
                var graphixMatrix = g.Transform; //объект матрица
                //если текущая строка
                if (e.ColumnIndex != 0 && ((currentCell != null && e.RowIndex == currentCell.RowIndex &&
                                            e.ColumnIndex == currentCell.ColumnIndex) || cell == currentCell))
                {
                    cellFontColor = SystemColors.Control;
                    cellBackColor = SystemColors.Highlight;
                }

                if (e.ColumnIndex >= 0 && e.RowIndex >= 0) //закрашиваем стандартно
                {
                    DataGridViewPainter.DrawCell(g, cellRegion, cellBackColor, gridColor,
                                                               DataGridViewPainter.BorderFlags.All);
                }
                if (e.ColumnIndex > 0 && e.RowIndex == 0) //если столбец разделителей
                {
                    // Moving the origin to the bottom-left corner and turning -90 degrees makes
                    // the text run upward, so the target rectangle swaps width and height, and the
                    // text passes through CutTextByWidth with the cell height as the limit.
                    g.TranslateTransform(cellRegion.Left, cellRegion.Bottom); //переносим точку отсчета на нижний левый угол
                    g.RotateTransform(-90);
                    DataGridViewPainter.DrawStringInCell(
                        Common.Common.CutTextByWidth((cell?.Value ?? String.Empty).ToString(), g, e.CellStyle.Font, cellRegion.Height),
                        g, new Rectangle(0, 0, cellRegion.Height, cellRegion.Width), e.CellStyle.Font, cellFontColor, 3);
                    e.Handled = true;
                }
                else if (e.ColumnIndex > 0 && e.RowIndex > 0) //если ячейка
                {
                    // One pixel is taken off the right and bottom so the fill or tick stops short
                    // of those edges.
                    var rect = new Rectangle(cellRegion.X, cellRegion.Y, cellRegion.Width - 1, cellRegion.Height - 1);
                    // A true bit draws the tick; false, null or any non-bool value fills the cell
                    // with its own style background.
                    if (cell?.Value is bool && (bool)cell?.Value)
                    {
                        MarkCell(g, rect);
                    }
                    else
                    {
                        using (var brush = new SolidBrush(cell.Style.BackColor))
                            g.FillRectangle(brush, rect);
                    }
                    e.Handled = true;
                }
                else
                {
                    // The top-left corner and the row names in column 0 fall through to the grid's
                    // default painting.
                    e.Handled = false;
                }

                g.Transform = graphixMatrix;
            }
        }
        /// <summary>
        /// событие клика по ячейке
        /// </summary>
        private void dgvBits_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // Clicks toggle bits only when editing is allowed and only in bit cells; header and
            // name cells keep normal editing.
            if (dgv != null && e.ColumnIndex >= 0 && e.RowIndex >= 0 && EnableToEdit)
            {
                DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
                if (e.ColumnIndex > 0 && e.RowIndex > 0)
                {
                    // Setting the value raises CellValueChanged, which records the toggle as a
                    // command; the cell is then made current so it paints highlighted.
                    InvertCellValue(cell);
                    dgv.CurrentCell = cell;
                    dgv.InvalidateCell(cell.ColumnIndex, cell.RowIndex);
                }
            }
        }
        /// <summary>
        /// функция инверсии значения ячейки
        /// </summary>
        /// <param name="cell"></param>
        private void InvertCellValue(DataGridViewCell cell)
        {
            if (cell == null) return;
            // True becomes false and false becomes true, while a null or non-bool value becomes
            // false.
            bool newValue = cell.Value is bool && !(bool)cell.Value;
            cell.Value = newValue;
        }
        /// <summary>
        /// Контроль на изменение Имени параметра
        /// </summary>
        private void dgvBits_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            List<string> coll;
            if (e.ColumnIndex == clmnName.Index && e.RowIndex > 0) //если столбец разделителей
            {
                coll = dgvBits.Rows.OfType<DataGridViewRow>().Select(r => r.Cells[clmnName.Index].Value as string).ToList();
            }
            else if (e.RowIndex == 0 && e.ColumnIndex > 0) //если колонка разделителей
            {
                coll = dgvBits.Rows[0].Cells.OfType<DataGridViewCell>().Select(c => c.Value as string).ToList();
            }
            else
                return;

            // Entry 0 is the empty corner, so comparison starts at 1 and skips the edited cell's
            // own index; with row names A and B, renaming row 2 to A matches entry 1, shows the
            // error and cancels the edit.
            for (int i = 1; i < coll.Count; i++)
            {
                if (i == e.ColumnIndex || i == e.RowIndex)
                    continue;
                // The comparison is ordinal and case-sensitive, so names that differ only in case
                // are accepted.
                if (e.FormattedValue as string == coll[i])
                {
                    Common.Common.ShowError(Melrevio.CZGForms.Properties.Resources.NameMustBeUnique);
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// событие - курсор зашел в ячейку
        /// </summary>
        private void dgvBits_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null && e.RowIndex >= 1 && e.ColumnIndex >= 1 //граница разделительной строки и столбца не подсвечивается
                && e.RowIndex < dgv.RowCount && e.ColumnIndex < dgv.ColumnCount)
            {
                // Tints the column-name cell above and the row-name cell to the left of the
                // hovered bit; hovering row 0 or column 0 does nothing.
                dgv[e.ColumnIndex, 0].Style.BackColor = dgv[0, e.RowIndex].Style.BackColor = Color.GreenYellow;
            }
        }
        /// <summary>
        /// событие - курсор вышел из ячейки
        /// </summary>
        private void dgvBits_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null && e.RowIndex >= 1 && e.ColumnIndex >= 1 //граница разделительной строки и столбца не подсвечивается
                && e.RowIndex < dgv.RowCount && e.ColumnIndex < dgv.ColumnCount)
            {
                dgv[e.ColumnIndex, 0].Style.BackColor = dgv[0, e.RowIndex].Style.BackColor = SystemColors.Window;
            }
        }
    }
}
