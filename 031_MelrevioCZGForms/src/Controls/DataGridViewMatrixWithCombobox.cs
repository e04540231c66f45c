/*
 * Extends the matrix grid so that some columns can be drop-down lists. Grid row 0 holds the column
 * captions, drawn rotated, and matrix data starts at grid row 1 and grid column 2. Every combo
 * column added is recorded in _comboBoxColumnIndexes. Width adjustment and cell painting consult
 * that list, so combo columns keep their own width and default rendering. Other cells are painted
 * by this control or by the inherited content-painting callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;

namespace Melrevio.CZGForms.Controls
{
    public class DataGridViewMatrixWithCombobox : DataGridViewMatrix
    {
        /// <summary>
        /// Every combo column gets this same name, so lookups by name in SetComboBoxValue resolve
        /// to the column the grid finds under it.
        /// </summary>
        private string dgvComboBoxColumn_Name = "dgvComboBoxColumn";
        private IList<int> _comboBoxColumnIndexes = new List<int>();

        public DataGridViewMatrixWithCombobox()
        {
            // Removing the handler before adding it keeps a single subscription. The empty handler
            // means the grid never shows its default DataError dialog, for example for a combo
            // value missing from Items.
            DataGridView.DataError -= new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            DataGridView.DataError += new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            DataGridView.CellValueChanged += new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
        }

        public DataGridViewComboBoxColumn AddComboBoxColumn(string columnHeader)
        {
            DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
            combo.Name = dgvComboBoxColumn_Name;
            combo.ReadOnly = false;            
            int index = DataGridView.Columns.Add(combo);
            _comboBoxColumnIndexes.Add(index);
            // Row 0 acts as the header row, so the caption goes into a regular cell styled like
            // the column header.
            DataGridView[index, 0].Value = columnHeader;
            DataGridView[index, 0].Style = DataGridView.Columns[index].HeaderCell.InheritedStyle;
            MatrixColumnsCount++;
            OnMatrixCoulumnsCountChanged();
            return combo;
        }

        public void SetComboBoxValue(byte value, int rowIndex)
        {
            // Shifts from a matrix row to a grid row past the caption row. For example, matrix row
            // 0 writes grid row 1, and a rowIndex of MatrixRowsCount - 1 reaches the last row the
            // check below allows.
            rowIndex++;
            if (value >= 0 && rowIndex >= 0)
            {
                if (rowIndex <= MatrixRowsCount)
                {
                    DataGridView.Rows[rowIndex].Cells[dgvComboBoxColumn_Name].Value = value;
                }
            }
        }

        [Category("Matrix")]
        public event EventHandler<DataGridViewCellEventArgs> MatrixCellValueChanged;
        /// <summary>
        /// Raises the event with this control as sender and copies of the grid's own column and row
        /// indexes, which are not shifted to matrix coordinates.
        /// </summary>
        protected virtual void OnMatrixCellValueChanged(object sender, DataGridViewCellEventArgs args)
        {
            if (MatrixCellValueChanged != null)
                MatrixCellValueChanged(this, new DataGridViewCellEventArgs(args.ColumnIndex, args.RowIndex));
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            OnMatrixCellValueChanged(sender, e);
        }

        private void dataGridView_DataError(object sender, EventArgs e)
        { }

        protected override void AdjustDataColumnsWidths()
        {
            // Requires the caption row and the two leading columns plus all matrix columns before
            // indexing them.
            if (DataGridView.Rows.Count - 1 >= 0 && DataGridView.Columns.Count >= (MatrixColumnsCount + 2))
            {
                using (Graphics gr = CreateGraphics())
                {
                    // Starts from a DPI-scaled minimum of 12 so short captions still give a usable
                    // width.
                    int maxTextHeight = DpiScale.GetScaledSize(12);
                    for (int i = 0; i < MatrixColumnsCount; i++)
                    {
                        DataGridViewCell cell = DataGridView[2 + i, 0];
                        Font font = cell.InheritedStyle.Font;
                        // Captions are drawn rotated, so the measured text height becomes the
                        // column width.
                        int stringHeight = DataGridViewCell.MeasureTextHeight(gr, (string)cell.FormattedValue, font,
                            50, 
                            TextFormatFlags.Default);
                        if (stringHeight > maxTextHeight)
                            maxTextHeight = stringHeight;
                    }
                    // Example: if the tallest caption measures 14, this gives 19, and with a
                    // divider width of 1 each non-combo column becomes 19 wide.
                    maxTextHeight += 5;
                    for (int i = 0; i < MatrixColumnsCount; i++)
                    {
                        if (_comboBoxColumnIndexes.Contains(2 + i))
                        {
                            continue;
                        }
                        else
                            DataGridView.Columns[2 + i].Width = (maxTextHeight + DataGridView.Columns[2 + i].DividerWidth - 1);                            
                    }
                }
            }
        }

        protected override void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Graphics gr = e.Graphics;

            Rectangle r = e.CellBounds; 

            // Any non-combo cell paint commits a pending edit, as the Russian comment notes.
            if (!_comboBoxColumnIndexes.Contains(e.ColumnIndex))
                DataGridView.EndEdit(); // для корректной работы с комбо бокс колонкой

            // Caption cells of data columns, including combo columns, are drawn rotated by -90
            // degrees.
            if (e.RowIndex == 0 && e.ColumnIndex >= 2)
            {
                Matrix oldMatrix = gr.Transform; // Сохраняем старую матрицу преобразований
                try
                {
                    DataGridViewPainter.DrawCell(gr, e.CellBounds, e.CellStyle.BackColor, DataGridView.GridColor, true);
                    // Создаём матрицу преобразований, которая сначала перемещает начало координат в левый нижний угол
                    // ячейки(напомню, что выполнение трансформаций происходит в обратном порядке)
                    gr.TranslateTransform(r.X, r.Bottom);
                    // Затем производим поворот координатных осей на -90 градусов
                    gr.RotateTransform(-90);
                    // Текст в соответствии с настроенными преобразованиями системы координат будет выводиться
                    // снизу вверх
                    String text = (string)DataGridView[e.ColumnIndex, e.RowIndex].FormattedValue;
                    if (string.IsNullOrEmpty(text))
                        text = (string)DataGridView[e.ColumnIndex, e.RowIndex].Value;
                    // After rotation the target rectangle swaps width and height, so the text runs
                    // along the cell's height.
                    DataGridViewPainter.DrawStringInCell(text, gr, new Rectangle(0, 0, r.Height, r.Width),
                        e.CellStyle.Font, e.CellStyle.ForeColor, 3);
                    e.Handled = true;
                }
                finally
                {
                    // Restoring the transform in finally keeps later cells from being drawn
                    // rotated, even if drawing throws.
                    gr.Transform = oldMatrix;
                }
            }
            else if (e.ColumnIndex == 0 && e.RowIndex >= 1)
            {
                // Обычная отрисовка
                DataGridViewPainter.DrawCell(gr, e.CellBounds, e.CellStyle.BackColor, DataGridView.GridColor, true);
                DataGridViewPainter.DrawStringInCell((String)DataGridView[e.ColumnIndex, e.RowIndex].FormattedValue, gr, r,
                                e.CellStyle.Font, e.CellStyle.ForeColor, 3);
                e.Handled = true;
            }
            else if (e.ColumnIndex >= 2 && (e.RowIndex >= 1) && !_comboBoxColumnIndexes.Contains(e.ColumnIndex))
            {
                DataGridViewPainter.DrawCell(e.Graphics, e.CellBounds, e.CellStyle.BackColor, DataGridView.GridColor, true);
                // Passes matrix coordinates, shifted by the two leading columns and the caption
                // row, to the inherited painting hook.
                OnMatrixCellContentPainting(e.ColumnIndex - 2, e.RowIndex - 1, e.Graphics, e.CellBounds, e.CellStyle);
                // Marks the focused data cell with a dotted rectangle, since default painting is
                // suppressed.
                bool IsCurrentCell = ((DataGridView.CurrentCellAddress.X == e.ColumnIndex && DataGridView.CurrentCellAddress.Y == e.RowIndex));
                if (IsCurrentCell)
                {
                    using (Pen pen = new Pen(Color.Black, 1))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        gr.DrawRectangle(pen, r.Left, r.Top, r.Width - 2, r.Height - 2);
                    }
                }
                e.Handled = true;
            }
            else if (_comboBoxColumnIndexes.Contains(e.ColumnIndex))
            {
                // Handled stays false here, so after the hook runs the grid still paints the combo
                // cell itself.
                OnMatrixCellContentPainting(e.ColumnIndex - 2, e.RowIndex - 1, e.Graphics, e.CellBounds, e.CellStyle);
            }
        }
    }
}
