/*
 * Provides DataGridView column and cell types that can draw merged regions, plus a button cell
 * that shows as disabled. A merged text or combo cell owns the top-left corner of its span. A
 * covered cell finds its owner by scanning up and to the left, fills only its own background and
 * asks the owner to repaint. The owner paints itself over the enlarged rectangle. Span settings
 * live only in the cells, so each column installs its own cell template and each Clone copies the
 * extra fields the grid needs when it makes cells from the template.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Текстовая колонка, ячейки которой умеют объединяться (RowSpan/ColumnSpan) и рисовать жирную нижнюю линию.
    /// </summary>
    public class DataGridViewTextBoxColumnEx : DataGridViewTextBoxColumn
    {
        public DataGridViewTextBoxColumnEx()
        {
            // The grid clones this template for each new cell, so its settings become the defaults
            // for the column.
            CellTemplate = new DataGridViewTextBoxCellEx();
        }
    }

    /// <summary>
    /// Текстовая ячейка с объединением: ячейка-владелец рисует своё значение на всю область
    /// RowSpan x ColumnSpan, накрытые ею ячейки рисуют только фон.
    /// </summary>
    public class DataGridViewTextBoxCellEx : DataGridViewTextBoxCell
    {
        private int _rowSpan = 1;
        private int _columnSpan = 1;

        public int RowSpan
        {
            get => _rowSpan;
            // Values below 1 are raised to 1, so 0 or -2 mean no span. The whole grid is
            // invalidated because a span change affects neighbouring cells.
            set { _rowSpan = Math.Max(1, value); DataGridView?.Invalidate(); }
        }

        public int ColumnSpan
        {
            get => _columnSpan;
            set { _columnSpan = Math.Max(1, value); DataGridView?.Invalidate(); }
        }

        /// <summary>
        /// Рисовать жирную линию по нижней границе (ячейки или объединённой области).
        /// </summary>
        public bool BottomBoldLine { get; set; }

        /// <summary>
        /// Толщина жирной линии.
        /// </summary>
        public int WidthBoldLine { get; set; } = 2;

        public DataGridViewTextBoxCellDisplayStyle DisplayStyle { get; set; }

        /// <summary>
        /// Текст ячейки (или объединённой области) пишется снизу вверх.
        /// </summary>
        public bool IsVerticalTextOrientation { get; set; }

        public override object Clone()
        {
            // base.Clone creates an instance of this cell type but copies only the base state, so
            // the added fields are copied here by hand.
            var clone = (DataGridViewTextBoxCellEx)base.Clone();
            clone._rowSpan = _rowSpan;
            clone._columnSpan = _columnSpan;
            clone.BottomBoldLine = BottomBoldLine;
            clone.WidthBoldLine = WidthBoldLine;
            clone.DisplayStyle = DisplayStyle;
            clone.IsVerticalTextOrientation = IsVerticalTextOrientation;
            return clone;
        }

        /// <summary>
        /// Ячейка, объединение которой накрывает данную (или null).
        /// </summary>
        private DataGridViewTextBoxCellEx FindSpanOwner()
        {
            var grid = DataGridView;
            if (grid == null || RowIndex < 0 || ColumnIndex < 0)
                return null;
            // Checks every cell above and to the left, nearest row first and rightmost column
            // first. A cell is covered when an owner's span reaches both its row and its column.
            // Example: an owner at row 2, column 1 with RowSpan 3 and ColumnSpan 2 covers rows 2-4
            // and columns 1-2, so the cell at row 4, column 2 returns it. One paint can check up
            // to (RowIndex+1)×(ColumnIndex+1) cells.
            for (int r = RowIndex; r >= 0; r--)
                for (int c = ColumnIndex; c >= 0; c--)
                {
                    if (r == RowIndex && c == ColumnIndex)
                        continue;
                    if (grid[c, r] is DataGridViewTextBoxCellEx owner && r + owner.RowSpan > RowIndex && c + owner.ColumnSpan > ColumnIndex)
                        return owner;
                }
            return null;
        }

        private Rectangle GetSpanBounds(Rectangle cellBounds)
        {
            var grid = DataGridView;
            int width = cellBounds.Width, height = cellBounds.Height;
            // Adds the widths of the following visible columns and the heights of the following
            // visible rows, stopping at the grid's edge. Example: a 100-wide cell with ColumnSpan
            // 3, where the next two columns are one visible 80-wide column and one hidden column,
            // gives a width of 180.
            for (int c = ColumnIndex + 1; c < Math.Min(grid.ColumnCount, ColumnIndex + ColumnSpan); c++)
                if (grid.Columns[c].Visible) width += grid.Columns[c].Width;
            for (int r = RowIndex + 1; r < Math.Min(grid.RowCount, RowIndex + RowSpan); r++)
                if (grid.Rows[r].Visible) height += grid.Rows[r].Height;
            return new Rectangle(cellBounds.X, cellBounds.Y, width, height);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            var owner = FindSpanOwner();
            if (owner != null)
            {
                // A covered cell: the owner draws the text; here only the background is filled, so
                // the lines between the merged cells disappear.
                using (var brush = new SolidBrush(owner.InheritedStyle.BackColor))
                    graphics.FillRectangle(brush, cellBounds);
                // Invalidating the owner makes it paint again, so its span drawing lands on top of
                // the background just filled.
                owner.DataGridView.InvalidateCell(owner);
                return;
            }

            // Vertical text is drawn below by DrawVerticalText instead of the base cell.
            var parts = IsVerticalTextOrientation ? paintParts & ~DataGridViewPaintParts.ContentForeground : paintParts;
            if (RowSpan > 1 || ColumnSpan > 1)
            {
                var spanBounds = GetSpanBounds(cellBounds);
                // Save and Restore wrap the clip change so that cells painted later are not
                // limited to this span. The base gets the span as both clip and cell bounds, so it
                // draws border, background and text across the merged area.
                var state = graphics.Save();
                graphics.SetClip(spanBounds);
                base.Paint(graphics, spanBounds, spanBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, parts);
                graphics.Restore(state);
                // From here on, cellBounds means the span, so the vertical text and the bold line
                // use the merged area.
                cellBounds = spanBounds;
            }
            else
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, parts);

            // Drawn only when the caller asked for foreground, because foreground was removed from
            // parts above.
            if (IsVerticalTextOrientation && (paintParts & DataGridViewPaintParts.ContentForeground) != 0)
                DrawVerticalText(graphics, cellBounds, formattedValue as string,
                    (cellState & DataGridViewElementStates.Selected) != 0 ? cellStyle.SelectionForeColor : cellStyle.ForeColor, cellStyle.Font);

            if (BottomBoldLine)
                using (var pen = new Pen(DataGridView?.GridColor ?? Color.Black, WidthBoldLine))
                    graphics.DrawLine(pen, cellBounds.Left, cellBounds.Bottom - (WidthBoldLine + 1) / 2, cellBounds.Right, cellBounds.Bottom - (WidthBoldLine + 1) / 2);
        }

        private static void DrawVerticalText(Graphics graphics, Rectangle bounds, string text, Color color, Font font)
        {
            if (string.IsNullOrEmpty(text))
                return;
            var state = graphics.Save();
            // Moves the origin to the centre and rotates by -90 degrees, so text runs from bottom
            // to top. The layout rectangle swaps width and height and is centred on the new
            // origin.
            graphics.TranslateTransform(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
            graphics.RotateTransform(-90);
            using (var brush = new SolidBrush(color))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                graphics.DrawString(text, font, brush, new RectangleF(-bounds.Height / 2f, -bounds.Width / 2f, bounds.Height, bounds.Width), format);
            graphics.Restore(state);
        }
    }

    /// <summary>
    /// Колонка выпадающих списков, у каждой ячейки которой может быть свой источник данных.
    /// </summary>
    public class DataGridViewComboBoxColumnEx : DataGridViewComboBoxColumn
    {
        public DataGridViewComboBoxColumnEx()
        {
            CellTemplate = new DataGridViewComboBoxCellEx();
        }
    }

    /// <summary>
    /// Ячейка выпадающего списка; значение, которого нет в её списке, показывается пустым вместо ошибки DataError.
    /// </summary>
    public class DataGridViewComboBoxCellEx : DataGridViewComboBoxCell
    {
        private int _rowSpan = 1;

        /// <summary>
        /// Число строк, на которые ячейка растягивается вниз; накрытые ячейки рисуют только фон.
        /// </summary>
        public int RowSpan
        {
            get => _rowSpan;
            set { _rowSpan = Math.Max(1, value); DataGridView?.Invalidate(); }
        }

        public override object Clone()
        {
            var clone = (DataGridViewComboBoxCellEx)base.Clone();
            clone._rowSpan = _rowSpan;
            return clone;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            var grid = DataGridView;
            // Combo cells span rows only, so the scan goes up the same column; the first cell
            // whose span reaches this row is the owner.
            if (grid != null && RowIndex >= 0 && ColumnIndex >= 0)
                for (int r = RowIndex - 1; r >= 0; r--)
                    if (grid[ColumnIndex, r] is DataGridViewComboBoxCellEx owner && r + owner.RowSpan > RowIndex)
                    {
                        // A covered cell: the owner draws the combo over the whole span.
                        using (var brush = new SolidBrush(owner.InheritedStyle.BackColor))
                            graphics.FillRectangle(brush, cellBounds);
                        grid.InvalidateCell(owner);
                        return;
                    }

            if (grid != null && RowSpan > 1)
            {
                int height = cellBounds.Height;
                // The height is the same sum as in the text cell: following visible rows, up to
                // RowSpan-1 of them, limited by the grid's last row.
                for (int r = RowIndex + 1; r < Math.Min(grid.RowCount, RowIndex + RowSpan); r++)
                    if (grid.Rows[r].Visible) height += grid.Rows[r].Height;
                var spanBounds = new Rectangle(cellBounds.X, cellBounds.Y, cellBounds.Width, height);
                var state = graphics.Save();
                graphics.SetClip(spanBounds);
                base.Paint(graphics, spanBounds, spanBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                graphics.Restore(state);
            }
            else
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            try
            {
                // Only ArgumentException is turned into empty text; any other exception still
                // reaches the caller.
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Колонка кнопок, кнопка которых рисуется недоступной, пока ячейка ReadOnly.
    /// </summary>
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            CellTemplate = new DataGridViewDisableButtonCell();
        }
    }

    /// <summary>
    /// Button cell whose ReadOnly state decides both how it looks and whether base click handling
    /// runs.
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Cells that are not read-only paint as a normal button.
            if (!ReadOnly)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // The base paints only the border and background. A disabled-style button is then
            // drawn inset 2 pixels on each side with the formatted text.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ContentBackground));
            var buttonArea = Rectangle.Inflate(cellBounds, -2, -2);
            ButtonRenderer.DrawButton(graphics, buttonArea, Convert.ToString(formattedValue), cellStyle.Font, false, PushButtonState.Disabled);
        }

        protected override void OnClick(DataGridViewCellEventArgs e)
        {
            // A read-only cell skips the base click handling entirely.
            if (!ReadOnly)
                base.OnClick(e);
        }
    }
}
