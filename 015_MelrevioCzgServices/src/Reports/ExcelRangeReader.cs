/*
 * Reads down the first column of an Excel range one row at a time, stopping at the last row of the
 * sheet's used area.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Позволяет постепенно просматривать excel-диапазон.
    /// </summary>
    class ExcelRangeReader
    {
        private readonly Excel.Range _range;
        private readonly int _lastRow;
        private int _row = 1;
        /// <summary>
        /// Row numbers count from 1 inside the range, and the property returns null once the reader
        /// is past the end.
        /// </summary>
        public Excel.Range CurrentRow { get { return EndOfRange ? null : _range.GetCell(1, _row); } }
        public bool EndOfRange { get { return _row > _lastRow; } }

        public ExcelRangeReader(Excel.Range range)
        {
            _range = range;
            // With a used range of 20 rows and a range starting at sheet row 5, this gives 16
            // readable rows.
            _lastRow = _range.Worksheet.UsedRange.Rows.Count - range.Row + 1;
        }

        public Excel.Range ReadRow()
        {
            // Returns the current row and then moves the reader on by one.
            return EndOfRange ? null : _range.GetCell(1, _row++);
        }

        public void SkipRow()
        {
            if (!EndOfRange) _row++;
        }

        public void SkipRows(int rowCount)
        {
            _row += rowCount;
            // Clamps the position to one past the last row, so EndOfRange becomes true without
            // overshooting.
            if (_row > _lastRow+1)
                _row = _lastRow + 1;
        }
    }
}
