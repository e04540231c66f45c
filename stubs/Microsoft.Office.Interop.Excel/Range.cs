// Stand-in for the Excel interop Range: a rectangle of a ClosedXML worksheet (cells, whole rows or
// whole columns) that moves with rows and columns inserted or deleted before it, as an Excel range does.
// Values, formulas, formats, merging, inserting, deleting and copying go to ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Each Range wraps a ClosedXML range, so its bounds follow rows and columns inserted or
    /// deleted before it, and RangeKind decides whether Count, the single-index indexer and
    /// enumeration step by cells, by rows or by columns. Reads take the first cell, while writes
    /// reach every cell through SetCell, which turns a text starting with "=" into a formula.
    /// Alignment, fonts, merging, inserting, deleting and copying are handed to ClosedXML calls on
    /// the same rectangle.
    /// </summary>
    internal enum RangeKind { Cells, Rows, Columns }

    public class Range : IEnumerable
    {
        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn, RangeKind kind = RangeKind.Cells)
        {
            Worksheet = sheet;
            // ClosedXML moves its range as rows and columns are inserted or deleted before it, so
            // this range keeps naming the same cells, as an Excel range does
            cells = sheet.Xl.Range(row, column, lastRow, lastColumn);
            Kind = kind;
        }

        private readonly IXLRange cells;
        public Worksheet Worksheet { get; }
        public Application Application => Worksheet.Application;
        /// <summary>First row and column, 1-based.</summary>
        public int Row => cells.RangeAddress.FirstAddress.RowNumber;
        public int Column => cells.RangeAddress.FirstAddress.ColumnNumber;
        internal int LastRow => cells.RangeAddress.LastAddress.RowNumber;
        internal int LastColumn => cells.RangeAddress.LastAddress.ColumnNumber;
        internal RangeKind Kind { get; }
        internal IXLRange Xl => cells;
        private int RowCount => LastRow - Row + 1;
        private int ColumnCount => LastColumn - Column + 1;
        private bool WholeRows => Column == 1 && LastColumn == XLHelper.MaxColumnNumber;
        private bool WholeColumns => Row == 1 && LastRow == XLHelper.MaxRowNumber;
        private IXLCell FirstCell => Worksheet.Xl.Cell(Row, Column);

        /// <summary>Rows of a Rows range, columns of a Columns range, else cells.</summary>
        public int Count => Kind == RangeKind.Rows ? RowCount : Kind == RangeKind.Columns ? ColumnCount : RowCount * ColumnCount;

        /// <summary>The cell at row, column counted from this range's first cell (may lie outside it);
        /// in a Rows/Columns range one index picks a row/column.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (ColumnIndex == null || ColumnIndex is System.Reflection.Missing)
                {
                    if (RowIndex is string) return Worksheet.Resolve(Kind == RangeKind.Columns && !((string)RowIndex).Contains(":") ? RowIndex + ":" + RowIndex : RowIndex);
                    int index = Convert.ToInt32(RowIndex);
                    if (Kind == RangeKind.Rows) return new Range(Worksheet, Row + index - 1, Column, Row + index - 1, LastColumn, RangeKind.Rows);
                    if (Kind == RangeKind.Columns) return new Range(Worksheet, Row, Column + index - 1, LastRow, Column + index - 1, RangeKind.Columns);
                    int r = Row + (index - 1) / ColumnCount, c = Column + (index - 1) % ColumnCount;
                    return new Range(Worksheet, r, c, r, c);
                }
                int row = Row + Convert.ToInt32(RowIndex) - 1, column = Column + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Worksheet, row, column, row, column);
            }
            // cells[row, column] = value writes the value of that cell, as Excel does
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        public Range Cells => new Range(Worksheet, Row, Column, LastRow, LastColumn);
        public Range Rows => new Range(Worksheet, Row, Column, LastRow, LastColumn, RangeKind.Rows);
        public Range Columns => new Range(Worksheet, Row, Column, LastRow, LastColumn, RangeKind.Columns);
        public Range EntireRow => new Range(Worksheet, Row, 1, LastRow, XLHelper.MaxColumnNumber, RangeKind.Rows);
        public Range EntireColumn => new Range(Worksheet, 1, Column, XLHelper.MaxRowNumber, LastColumn, RangeKind.Columns);

        /// <summary>The merged area holding the first cell, or the first cell when it isn't merged.</summary>
        public Range MergeArea
        {
            get
            {
                var merged = FirstCell.MergedRange();
                if (merged == null) return new Range(Worksheet, Row, Column, Row, Column);
                return new Range(Worksheet, merged.RangeAddress.FirstAddress.RowNumber, merged.RangeAddress.FirstAddress.ColumnNumber,
                    merged.RangeAddress.LastAddress.RowNumber, merged.RangeAddress.LastAddress.ColumnNumber);
            }
        }


        /// <summary>Value of one cell (null, double, string, bool); of several an object[,] from 1.</summary>
        public dynamic Value2
        {
            get
            {
                if (RowCount == 1 && ColumnCount == 1) return ToObject(FirstCell.Value);
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { RowCount, ColumnCount }, new[] { 1, 1 });
                for (int r = 0; r < RowCount; r++)
                    for (int c = 0; c < ColumnCount; c++)
                        values[r + 1, c + 1] = ToObject(Worksheet.Xl.Cell(Row + r, Column + c).Value);
                return values;
            }
            set
            {
                var values = value as object[,];
                for (int r = 0; r < RowCount; r++)
                    for (int c = 0; c < ColumnCount; c++)
                        SetCell(Worksheet.Xl.Cell(Row + r, Column + c),
                            values == null ? (object)value : values[values.GetLowerBound(0) + r, values.GetLowerBound(1) + c], false);
            }
        }

        /// <summary>
        /// Value returns the same as Value2 here, so a date cell gives an OLE Automation serial
        /// number, unlike Excel, whose Value returns a DateTime for a date cell.
        /// </summary>
        public dynamic Value { get { return Value2; } set { Value2 = value; } }

        /// <summary>The first cell's value as displayed (formatted).</summary>
        public dynamic Text => FirstCell.GetFormattedString();

        /// <summary>The formula (A1 style, with "=") or the value of the first cell; set: a text starting with "=" is a formula.</summary>
        public dynamic Formula
        {
            get { return FirstCell.HasFormula ? "=" + FirstCell.FormulaA1 : Convert.ToString(ToObject(FirstCell.Value)); }
            set { foreach (var cell in Xl.Cells(false)) SetCell(cell, value, false); }
        }

        /// <summary>
        /// This gives the same text as Formula, unlike Excel, whose FormulaLocal uses the user's
        /// language for function names and separators.
        /// </summary>
        public dynamic FormulaLocal { get { return Formula; } set { Formula = value; } }

        public dynamic FormulaR1C1
        {
            get { return FirstCell.HasFormula ? "=" + FirstCell.FormulaR1C1 : Convert.ToString(ToObject(FirstCell.Value)); }
            set { foreach (var cell in Xl.Cells(false)) SetCell(cell, value, true); }
        }

        /// <summary>
        /// This gives the same text as FormulaR1C1, unlike Excel, which writes it in the user's
        /// language.
        /// </summary>
        public dynamic FormulaR1C1Local { get { return FormulaR1C1; } set { FormulaR1C1 = value; } }

        public dynamic NumberFormat
        {
            get { return FirstCell.Style.NumberFormat.Format; }
            set { Xl.Style.NumberFormat.Format = Convert.ToString(value); }
        }

        public dynamic HorizontalAlignment
        {
            get { return (int)ToExcel(FirstCell.Style.Alignment.Horizontal); }
            set { Xl.Style.Alignment.Horizontal = ToHorizontal(Convert.ToInt32(value)); }
        }

        public dynamic VerticalAlignment
        {
            get { return (int)ToExcel(FirstCell.Style.Alignment.Vertical); }
            set { Xl.Style.Alignment.Vertical = ToVertical(Convert.ToInt32(value)); }
        }

        public dynamic WrapText { get { return FirstCell.Style.Alignment.WrapText; } set { Xl.Style.Alignment.WrapText = Convert.ToBoolean(value); } }

        /// <summary>Text rotation in degrees (-90..90).</summary>
        public dynamic Orientation
        {
            get { return FirstCell.Style.Alignment.TextRotation; }
            set { Xl.Style.Alignment.TextRotation = Convert.ToInt32(value); }
        }

        public dynamic ColumnWidth
        {
            // This reads only the first column's width, unlike Excel, which returns null when the
            // columns of the range differ in width.
            get { return Worksheet.Xl.Column(Column).Width; }
            set { for (int c = Column; c <= Math.Min(LastColumn, XLHelper.MaxColumnNumber); c++) Worksheet.Xl.Column(c).Width = Convert.ToDouble(value); }
        }

        public dynamic RowHeight
        {
            // This reads only the first row's height, unlike Excel, which returns null when the
            // rows of the range differ in height.
            get { return Worksheet.Xl.Row(Row).Height; }
            set { for (int r = Row; r <= LastRow; r++) Worksheet.Xl.Row(r).Height = Convert.ToDouble(value); }
        }

        /// <summary>Distance in points from the sheet's top edge to this range (sum of the row heights above).</summary>
        public dynamic Top => Enumerable.Range(1, Row - 1).Sum(r => Worksheet.Xl.Row(r).Height);

        /// <summary>Distance in points from the sheet's left edge (column widths in characters, 7 px each plus 5 px padding, at 0.75 pt/px).</summary>
        public dynamic Left => Enumerable.Range(1, Column - 1).Sum(c => (Worksheet.Xl.Column(c).Width * 7 + 5) * 0.75);

        public dynamic Hidden
        {
            get { return Kind == RangeKind.Columns ? Worksheet.Xl.Column(Column).IsHidden : Worksheet.Xl.Row(Row).IsHidden; }
            set
            {
                bool hide = Convert.ToBoolean(value);
                if (WholeColumns || Kind == RangeKind.Columns)
                    foreach (var column in Worksheet.Xl.Columns(Column, LastColumn)) { if (hide) column.Hide(); else column.Unhide(); }
                else
                    foreach (var row in Worksheet.Xl.Rows(Row, LastRow)) { if (hide) row.Hide(); else row.Unhide(); }
            }
        }

        public Font Font => new Font(this);
        public Interior Interior => new Interior(this);
        public Borders Borders => new Borders(this);
        public Comment Comment => FirstCell.HasComment ? new Comment(FirstCell) : null;

        /// <summary>Fits column widths (for columns) or row heights (else) to the contents.</summary>
        public dynamic AutoFit()
        {
            if (Kind == RangeKind.Columns || WholeColumns) Worksheet.Xl.Columns(Column, LastColumn).AdjustToContents();
            else Worksheet.Xl.Rows(Row, LastRow).AdjustToContents();
            return true;
        }

        public dynamic Merge(object Across = null)
        {
            if (Across is bool && (bool)Across)
                for (int r = Row; r <= LastRow; r++) Worksheet.Xl.Range(r, Column, r, LastColumn).Merge();
            else Xl.Merge();
            return null;
        }

        public dynamic UnMerge()
        {
            Xl.Unmerge();
            return null;
        }

        /// <summary>Inserts cells of this range's size: whole rows/columns, or shifting cells down (default) or right.</summary>
        public dynamic Insert(object Shift = null, object CopyOrigin = null)
        {
            // Shift and CopyOrigin are ignored, so a range that is not whole rows or columns
            // always gets rows inserted above it, whereas Excel shifts the cells right when Shift
            // is xlShiftToRight.
            if (WholeRows) Worksheet.Xl.Row(Row).InsertRowsAbove(RowCount);
            else if (WholeColumns) Worksheet.Xl.Column(Column).InsertColumnsBefore(ColumnCount);
            else Xl.InsertRowsAbove(RowCount);
            return true;
        }

        /// <summary>Deletes whole rows/columns, or the cells shifting the rest up.</summary>
        public dynamic Delete(object Shift = null)
        {
            // Shift is ignored, so cells always shift up, whereas Excel shifts them left when
            // Shift is xlShiftToLeft.
            if (WholeRows) Worksheet.Xl.Rows(Row, LastRow).Delete();
            else if (WholeColumns) Worksheet.Xl.Columns(Column, LastColumn).Delete();
            else Xl.Delete(XLShiftDeletedCells.ShiftCellsUp);
            return true;
        }

        /// <summary>Copies values, formulas and formats to the destination; a destination that is a
        /// multiple of this range in size is filled with repeated copies, as Excel does.</summary>
        public dynamic Copy(object Destination = null)
        {
            var target = Destination as Range;
            if (target == null) throw new NotSupportedException("Copy to the clipboard is not available: give a destination range.");
            int rows = RowCount, columns = ColumnCount;
            int repeatRows = target.RowCount % rows == 0 && target.RowCount > rows ? target.RowCount / rows : 1;
            int repeatColumns = target.ColumnCount % columns == 0 && target.ColumnCount > columns ? target.ColumnCount / columns : 1;
            for (int i = 0; i < repeatRows; i++)
                for (int j = 0; j < repeatColumns; j++)
                    Xl.CopyTo(target.Worksheet.Xl.Cell(target.Row + i * rows, target.Column + j * columns));
            return true;
        }

        public dynamic Clear()
        {
            Xl.Clear();
            return true;
        }

        public dynamic ClearContents()
        {
            Xl.Clear(XLClearOptions.Contents);
            return true;
        }

        public dynamic Select()
        {
            Xl.Select();
            return true;
        }

        public Characters get_Characters(object Start = null, object Length = null)
        {
            return new Characters(FirstCell, Start == null ? 1 : Convert.ToInt32(Start), Length == null ? -1 : Convert.ToInt32(Length));
        }

        public Characters Characters => get_Characters();

        /// <summary>Adds a comment to the first cell (Excel fails if it has one already).</summary>
        public Comment AddComment(object Text = null)
        {
            if (FirstCell.HasComment) throw new InvalidOperationException("The cell has a comment already.");
            var comment = new Comment(FirstCell);
            FirstCell.CreateComment();
            if (Text is string) comment.Text((string)Text);
            return comment;
        }

        public IEnumerator GetEnumerator()
        {
            if (Kind == RangeKind.Rows)
                for (int r = Row; r <= LastRow; r++) yield return new Range(Worksheet, r, Column, r, LastColumn, RangeKind.Rows);
            else if (Kind == RangeKind.Columns)
                for (int c = Column; c <= LastColumn; c++) yield return new Range(Worksheet, Row, c, LastRow, c, RangeKind.Columns);
            else
                for (int r = Row; r <= LastRow; r++)
                    for (int c = Column; c <= LastColumn; c++) yield return new Range(Worksheet, r, c, r, c);
        }

        private static object ToObject(XLCellValue value)
        {
            switch (value.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return value.GetBoolean();
                case XLDataType.Number: return value.GetNumber();
                case XLDataType.Text: return value.GetText();
                case XLDataType.DateTime: return value.GetDateTime().ToOADate();
                case XLDataType.TimeSpan: return value.GetTimeSpan().TotalDays;
                default: return value.ToString();
            }
        }

        private static void SetCell(IXLCell cell, object value, bool r1c1)
        {
            var text = value as string;
            if (text != null && text.StartsWith("=", StringComparison.Ordinal) && text.Length > 1)
            {
                if (r1c1) cell.FormulaR1C1 = text.Substring(1); else cell.FormulaA1 = text.Substring(1);
                return;
            }
            if (value == null) cell.Value = Blank.Value;
            // a leading apostrophe marks a text, as Excel takes it, and is not part of the value
            else if (text != null) cell.Value = text.StartsWith("'", StringComparison.Ordinal) ? text.Substring(1) : text;
            else if (value is bool) cell.Value = (bool)value;
            else if (value is DateTime) cell.Value = (DateTime)value;
            else if (value is IConvertible && !(value is char) && !(value is Enum)) cell.Value = Convert.ToDouble(value);
            else cell.Value = value.ToString();
        }

        private static XLAlignmentHorizontalValues ToHorizontal(int value)
        {
            switch (value)
            {
                case (int)XlHAlign.xlHAlignCenter: return XLAlignmentHorizontalValues.Center;
                case (int)XlHAlign.xlHAlignLeft: return XLAlignmentHorizontalValues.Left;
                case (int)XlHAlign.xlHAlignRight: return XLAlignmentHorizontalValues.Right;
                case (int)XlHAlign.xlHAlignJustify: return XLAlignmentHorizontalValues.Justify;
                case (int)XlHAlign.xlHAlignFill: return XLAlignmentHorizontalValues.Fill;
                case (int)XlHAlign.xlHAlignDistributed: return XLAlignmentHorizontalValues.Distributed;
                case (int)XlHAlign.xlHAlignCenterAcrossSelection: return XLAlignmentHorizontalValues.CenterContinuous;
                default: return XLAlignmentHorizontalValues.General;
            }
        }

        private static XlHAlign ToExcel(XLAlignmentHorizontalValues value)
        {
            switch (value)
            {
                case XLAlignmentHorizontalValues.Center: return XlHAlign.xlHAlignCenter;
                case XLAlignmentHorizontalValues.Left: return XlHAlign.xlHAlignLeft;
                case XLAlignmentHorizontalValues.Right: return XlHAlign.xlHAlignRight;
                case XLAlignmentHorizontalValues.Justify: return XlHAlign.xlHAlignJustify;
                case XLAlignmentHorizontalValues.Fill: return XlHAlign.xlHAlignFill;
                case XLAlignmentHorizontalValues.Distributed: return XlHAlign.xlHAlignDistributed;
                case XLAlignmentHorizontalValues.CenterContinuous: return XlHAlign.xlHAlignCenterAcrossSelection;
                default: return XlHAlign.xlHAlignGeneral;
            }
        }

        private static XLAlignmentVerticalValues ToVertical(int value)
        {
            switch (value)
            {
                case (int)XlVAlign.xlVAlignCenter: return XLAlignmentVerticalValues.Center;
                case (int)XlVAlign.xlVAlignTop: return XLAlignmentVerticalValues.Top;
                case (int)XlVAlign.xlVAlignJustify: return XLAlignmentVerticalValues.Justify;
                case (int)XlVAlign.xlVAlignDistributed: return XLAlignmentVerticalValues.Distributed;
                default: return XLAlignmentVerticalValues.Bottom;
            }
        }

        private static XlVAlign ToExcel(XLAlignmentVerticalValues value)
        {
            switch (value)
            {
                case XLAlignmentVerticalValues.Center: return XlVAlign.xlVAlignCenter;
                case XLAlignmentVerticalValues.Top: return XlVAlign.xlVAlignTop;
                case XLAlignmentVerticalValues.Justify: return XlVAlign.xlVAlignJustify;
                case XLAlignmentVerticalValues.Distributed: return XlVAlign.xlVAlignDistributed;
                default: return XlVAlign.xlVAlignBottom;
            }
        }
    }
}
