// Stand-in for Telerik.Windows.Documents.Spreadsheet (not served here): a workbook of worksheets whose cells hold text or numbers.
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook
    {
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();

        public Worksheet ActiveWorksheet { get; set; }

        public Worksheet AddWorksheet(string name = null)
        {
            var sheet = new Worksheet(name ?? "Sheet" + (Worksheets.Count + 1));
            Worksheets.Add(sheet);
            if (ActiveWorksheet == null) ActiveWorksheet = sheet;
            return sheet;
        }
    }

    public class Worksheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> CellRows = new SortedDictionary<int, SortedDictionary<int, object>>();

        public Worksheet(string name) { Name = name; }

        public string Name { get; }

        public Cells Cells => new Cells(this);

        public Rows Rows => new Rows(this);

        /// <summary>Horizontal alignment set on whole rows.</summary>
        public IDictionary<int, RadHorizontalAlignment> RowAlignments { get; } = new Dictionary<int, RadHorizontalAlignment>();

        /// <summary>The range from the first cell to the last row and column holding a value (one empty row when none).</summary>
        public CellRange UsedCellRange
        {
            get
            {
                var lastRow = CellRows.Count == 0 ? 0 : CellRows.Keys.Max();
                var lastColumn = CellRows.Count == 0 ? 0 : CellRows.Values.Where(r => r.Count > 0).Select(r => r.Keys.Max()).DefaultIfEmpty(0).Max();
                return new CellRange(0, 0, lastRow, lastColumn);
            }
        }

        /// <summary>The cell values by row and column (for the format providers).</summary>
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
        public CellRange(int fromRow, int fromColumn, int toRow, int toColumn)
        {
            FromIndex = new CellIndex(fromRow, fromColumn);
            ToIndex = new CellIndex(toRow, toColumn);
        }

        public CellIndex FromIndex { get; }
        public CellIndex ToIndex { get; }
        public int RowCount => ToIndex.RowIndex - FromIndex.RowIndex + 1;
        public int ColumnCount => ToIndex.ColumnIndex - FromIndex.ColumnIndex + 1;
    }

    public class CellIndex
    {
        public CellIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    public enum RadHorizontalAlignment { General, Left, Center, Right, Fill, Justify, CenterContinuous, Distributed }

    public class Rows
    {
        private readonly Worksheet _sheet;

        internal Rows(Worksheet sheet) { _sheet = sheet; }

        public RowSelection this[int fromIndex, int toIndex] => new RowSelection(_sheet, fromIndex, toIndex);
    }

    public class RowSelection
    {
        private readonly Worksheet _sheet;
        private readonly int _from;
        private readonly int _to;

        internal RowSelection(Worksheet sheet, int from, int to)
        {
            _sheet = sheet;
            _from = from;
            _to = to;
        }

        public void SetHorizontalAlignment(RadHorizontalAlignment alignment)
        {
            for (var i = _from; i <= _to; i++) _sheet.RowAlignments[i] = alignment;
        }
    }
}
