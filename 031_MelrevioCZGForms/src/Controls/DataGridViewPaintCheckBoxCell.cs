using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Ячейка-чекбокс, отображающая значение в виде круга.
    /// Нажатие мыши по кругу или клавиша пробела инвертируют значение ячейки.
    /// </summary>
    public sealed class DataGridViewPaintCheckBoxCell : DataGridViewCell
    {
        /// <summary>
        /// Diameter in pixels; the circle is centred in the cell.
        /// </summary>
        private const int CircleDiameter = 8;

        #region Constructors

        public DataGridViewPaintCheckBoxCell()
        {
            // Starts as false so Paint and InvertValue always see a bool for new cells.
            Value = false;
            ValueType = typeof(bool);
        }

        #endregion

        #region Отрисовка
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
            int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts);

            // Выделение ячейки, в соответствии со стилем
            Color paintColor = DataGridView?.CurrentCell == this ? cellStyle.SelectionBackColor : cellStyle.BackColor;
            // Restored after the circle is drawn so anti-aliasing does not leak into later
            // painting.
            SmoothingMode oldMode = graphics.SmoothingMode;

            using (SolidBrush b = new SolidBrush(paintColor))
            {
                // The last row and column of pixels are left for the grid line.
                graphics.FillRectangle(b, cellBounds.X, cellBounds.Y, cellBounds.Width - 1, cellBounds.Height - 1);
            }

            // Расчёт переменных для отрисовки
            int paintX = cellBounds.X + cellBounds.Width / 2;
            int paintY = cellBounds.Y + cellBounds.Height / 2;

            // Рисуем чекбокс кругом(точка)
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // A null or non-bool value draws only the empty outline.
            if ((value is bool) && (bool)value)
                graphics.FillEllipse(Brushes.LimeGreen, paintX - CircleDiameter / 2, paintY - CircleDiameter / 2, CircleDiameter, CircleDiameter);
            graphics.DrawEllipse(Pens.Black, paintX - CircleDiameter / 2, paintY - CircleDiameter / 2, CircleDiameter, CircleDiameter);

            graphics.SmoothingMode = oldMode;

            if (DataGridView != null)
            {
                using (Pen p = new Pen(DataGridView.GridColor))
                {
                    // Drawn one pixel up and left, over the shared edge, because PaintBorder draws
                    // nothing.
                    graphics.DrawRectangle(p, cellBounds.X - 1, cellBounds.Y - 1, cellBounds.Width, cellBounds.Height);
                }
            }
        }
        #endregion

        #region Без видимых границ
        /// <summary>
        /// Borders are suppressed; the grid line is drawn in Paint instead.
        /// </summary>
        protected override void PaintBorder(Graphics graphics, Rectangle clipBounds, 
            Rectangle bounds, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle)
        { }
        #endregion

        #region Инвертирование значения для чекбоксов

        /// <summary>
        /// Обработка нажатия клавиш
        /// </summary>
        /// <param name="e"></param>
        /// <param name="rowIndex"></param>
        protected override void OnKeyPress(KeyPressEventArgs e, int rowIndex)
        {
            // Обработка нажатия пробела
            if (e.KeyChar == ' ')
                InvertValue(rowIndex);
            else
                // Другие клавиши отменяем
                e.KeyChar = '\0';

            // Every key is marked handled, so the grid processes none of them.
            e.Handled = true;

            Repaint();
        }

        private void Repaint()
        {
            // Перерисовка таблицы
            if (DataGridView != null) DataGridView.Invalidate();
        }

        /// <summary>
        /// Инвертирует значение ячейки
        /// </summary>
        /// <param name="rowIndex"></param>
        private void InvertValue(int rowIndex)
        {
            // Toggling needs a grid, a current cell, a column in range, and neither the column nor
            // the cell read-only.
            if (
                DataGridView != null && 
                DataGridView.CurrentCell != null &&
                DataGridView.Columns.Count > ColumnIndex && 
                !DataGridView.Columns[ColumnIndex].ReadOnly
                &&
                !ReadOnly
            )
            {
                // A stored value that is not a bool counts as false.
                bool CurrentValue = (GetValue(rowIndex) as bool?) ?? false;
                SetValue(rowIndex, !CurrentValue);
            }
        }

        /// <summary>
        /// Обработка нажатия мыши на чекбокса и инвертирование значения
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Example: in a 40x20 cell, a click at X 25 gives |20 - 25| = 5, under 12, so
            // it counts as a hit.
            if (DataGridView == null || DataGridView.CurrentCell == null) return;
            // Нажали ли по изображению ?
            Size cellSize = GetSize(e.RowIndex);
            if (Math.Abs(cellSize.Width / 2.0 - e.X) < 12.0
                && Math.Abs(cellSize.Height / 2.0 - e.Y) < 12.0)
                // Инвертируем данное значение
                InvertValue(e.RowIndex);
        }

        #endregion

        /// <summary>
        /// Избегаем редактирования ячейки - этот чекбокс не является полноценным чекбоксом.
        /// Значение меняется только нажатием мыши по кругу и клавишей пробела,
        /// поэтому OnMouseDown и OnKeyPress переопределены
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The editing control is detached as soon as it is set up, so no editor is ever shown.
            DetachEditingControl();
        }
    }
}
