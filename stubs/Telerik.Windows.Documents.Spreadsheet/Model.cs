// Stand-in for Telerik.Windows.Documents.Spreadsheet (not served here): a workbook of one worksheet whose cells hold text or numbers.
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook
    {
        public Worksheet ActiveWorksheet { get; } = new Worksheet();
    }

    public class Worksheet
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> CellRows = new SortedDictionary<int, SortedDictionary<int, object>>();

        internal Worksheet() { }

        public Cells Cells => new Cells(this);

        public Rows Rows => new Rows(this);

        /// <summary>The rows from the first to the last one holding a value (one empty row when none).</summary>
        public CellRange UsedCellRange => new CellRange(CellRows.Count == 0 ? 1 : CellRows.Keys.Max() + 1);

        /// <summary>The cell values by row and column (for the format provider).</summary>
        public IEnumerable<KeyValuePair<int, SortedDictionary<int, object>>> GetRows() => CellRows;

        internal void Set(int row, int column, object value)
        {
            if (!CellRows.TryGetValue(row, out var cells)) CellRows[row] = cells = new SortedDictionary<int, object>();
            cells[column] = value;
        }
    }

    public class Cells
    {
        private readonly Worksheet _sheet;

        internal Cells(Worksheet sheet) { _sheet = sheet; }

        public CellSelection this[int rowIndex, int columnIndex] => new CellSelection(_sheet, rowIndex, columnIndex);
    }

    public class CellSelection
    {
        private readonly Worksheet _sheet;
        private readonly int _row;
        private readonly int _column;

        internal CellSelection(Worksheet sheet, int row, int column)
        {
            _sheet = sheet;
            _row = row;
            _column = column;
        }

        public void SetValue(string value) => _sheet.Set(_row, _column, value);

        public void SetValue(double value) => _sheet.Set(_row, _column, value);

        /// <summary>Stores the text as it is, never read as a number.</summary>
        public void SetValueAsText(string value) => _sheet.Set(_row, _column, value ?? string.Empty);
    }

    public class CellRange
    {
        internal CellRange(int rowCount) { RowCount = rowCount; }

        public int RowCount { get; }
    }

    public enum RadHorizontalAlignment { Center }

    public class Rows
    {
        internal Rows(Worksheet sheet) { }

        public RowSelection this[int fromIndex, int toIndex] => new RowSelection();
    }

    public class RowSelection
    {
        internal RowSelection() { }

        /// <summary>The written sheet has no styles, so the alignment is not kept.</summary>
        public void SetHorizontalAlignment(RadHorizontalAlignment alignment) { }
    }
}
