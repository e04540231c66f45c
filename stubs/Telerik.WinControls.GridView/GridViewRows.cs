// Stand-in for Telerik UI for WinForms (not served by any registry): grid rows are DataGridView rows;
// the grid's row template makes every row a GridViewRowInfo.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class GridViewRowInfo : DataGridViewRow
    {
    }

    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly DataGridViewRowCollection rows;
        private readonly RadGridView grid;

        internal GridViewRowCollection(RadGridView grid, DataGridViewRowCollection rows)
        {
            this.grid = grid;
            this.rows = rows;
        }

        public int Count => rows.Count;
        public GridViewRowInfo this[int index] => (GridViewRowInfo)rows[index];
        /// <summary>Adds a row with these cell values; filling a new row raises no CellValueChanged.</summary>
        public int Add(params object[] values)
        {
            grid.AddingRow = true;
            try { return rows.Add(values); }
            finally { grid.AddingRow = false; }
        }
        public void Clear() { rows.Clear(); }
        public IEnumerator<GridViewRowInfo> GetEnumerator() { return Enumerable.Range(0, rows.Count).Select(i => (GridViewRowInfo)rows[i]).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The cell a tooltip is asked for.</summary>
    public class GridDataCellElement
    {
        public GridDataCellElement(GridViewRowInfo rowInfo, int columnIndex)
        {
            RowInfo = rowInfo;
            ColumnIndex = columnIndex;
        }

        public GridViewRowInfo RowInfo { get; }
        public int ColumnIndex { get; }
        public object Value => RowInfo?.Cells[ColumnIndex].Value;
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public class GridViewCellEventArgs : System.EventArgs
    {
        public GridViewCellEventArgs(GridViewRowInfo row, int rowIndex, int columnIndex)
        {
            Row = row;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public GridViewRowInfo Row { get; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
        public object Value => Row?.Cells[ColumnIndex].Value;
    }
}
