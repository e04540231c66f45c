// Stand-in for the Excel interop worksheet: cells, rows, columns and named or addressed ranges of
// a ClosedXML worksheet, its page setup, comments and label shapes.
using System;
using System.Linq;
using ClosedXML.Excel;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Wraps one ClosedXML worksheet for code written against Excel interop. Range, Cells, Rows and
    /// Columns build Range objects on it, and Resolve turns a sheet name, a workbook name, a row or
    /// column span, or an A1 address into one. Page setup, protection and shapes are handed to
    /// ClosedXML, or only kept in memory.
    /// </summary>
    public class _Worksheet
    {
        internal _Worksheet(Workbook workbook, IXLWorksheet xl)
        {
            Parent = workbook;
            Xl = xl;
            PageSetup = new PageSetup(xl);
            Shapes = new Shapes();
            Range = new RangeIndexer((Worksheet)this);
        }

        internal IXLWorksheet Xl { get; }
        internal Workbook Parent { get; }
        public Application Application => Parent.Application;
        public PageSetup PageSetup { get; }
        public Shapes Shapes { get; }

        public string Name { get { return Xl.Name; } set { Xl.Name = value; } }
        public int Index => Xl.Position;
        /// <summary>The sheet before this one in its workbook, or null for the first.</summary>
        public dynamic Previous => Index > 1 ? Parent.Worksheets[Index - 1] : null;

        /// <summary>All cells; Cells[row, column] is one cell.</summary>
        public Range Cells => new Range((Worksheet)this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);
        /// <summary>All rows; Rows[n] is row n.</summary>
        public Range Rows => new Range((Worksheet)this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeKind.Rows);
        /// <summary>All columns; Columns[n] is column n, Columns["B:D"] columns B to D.</summary>
        public Range Columns => new Range((Worksheet)this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeKind.Columns);

        /// <summary>Range from the first used cell to the last used cell (values or formats).</summary>
        public Range UsedRange
        {
            get
            {
                var used = Xl.RangeUsed(XLCellsUsedOptions.All);
                if (used == null) return new Range((Worksheet)this, 1, 1, 1, 1);
                return new Range((Worksheet)this, used.RangeAddress.FirstAddress.RowNumber, used.RangeAddress.FirstAddress.ColumnNumber,
                    used.RangeAddress.LastAddress.RowNumber, used.RangeAddress.LastAddress.ColumnNumber);
            }
        }

        /// <summary>Range[a] or Range[a, b]: a range by address or name, or spanning two ranges.</summary>
        public RangeIndexer Range { get; }

        public XlSheetVisibility Visible
        {
            // A very hidden sheet is read as xlSheetHidden, and setting xlSheetVeryHidden gives a
            // plain hidden sheet, whereas Excel keeps the two apart.
            get { return Xl.Visibility == XLWorksheetVisibility.Visible ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden; }
            set { Xl.Visibility = value == XlSheetVisibility.xlSheetVisible ? XLWorksheetVisibility.Visible : XLWorksheetVisibility.Hidden; }
        }

        /// <summary>
        /// These counts cover only the manual breaks stored in ClosedXML, whereas Excel's
        /// collections also hold automatic page breaks.
        /// </summary>
        public HPageBreaks HPageBreaks => new HPageBreaks(Xl.PageSetup.RowBreaks.Count);
        public VPageBreaks VPageBreaks => new VPageBreaks(Xl.PageSetup.ColumnBreaks.Count);

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            var first = Resolve(Cell1);
            if (Cell2 == null || Cell2 == Type.Missing || Cell2 is System.Reflection.Missing) return first;
            var second = Resolve(Cell2);
            var kind = first.Kind == second.Kind ? first.Kind : RangeKind.Cells;
            return new Range((Worksheet)this, Math.Min(first.Row, second.Row), Math.Min(first.Column, second.Column),
                Math.Max(first.LastRow, second.LastRow), Math.Max(first.LastColumn, second.LastColumn), kind);
        }

        internal Range Resolve(object cell)
        {
            var range = cell as Range;
            if (range != null) return range;
            var text = Convert.ToString(cell);
            IXLRange xl = null;
            if (Xl.NamedRanges.Contains(text)) xl = Xl.NamedRange(text).Ranges.First();
            else if (Parent.Xl.DefinedNames.Contains(text)) xl = Parent.Xl.DefinedName(text).Ranges.First();
            else if (text.Contains(":") && !text.Contains("!"))
            {
                var parts = text.Split(':');
                if (int.TryParse(parts[0].Trim('$'), out int r1) && int.TryParse(parts[1].Trim('$'), out int r2))
                    return new Range((Worksheet)this, r1, 1, r2, XLHelper.MaxColumnNumber, RangeKind.Rows);
                if (XLHelper.IsValidColumn(parts[0].Trim('$')) && XLHelper.IsValidColumn(parts[1].Trim('$')))
                    return new Range((Worksheet)this, 1, XLHelper.GetColumnNumberFromLetter(parts[0].Trim('$')), XLHelper.MaxRowNumber,
                        XLHelper.GetColumnNumberFromLetter(parts[1].Trim('$')), RangeKind.Columns);
            }
            if (xl == null) xl = Xl.Range(text);
            return new Range(Parent.Worksheets.Wrap(xl.Worksheet), xl.RangeAddress.FirstAddress.RowNumber, xl.RangeAddress.FirstAddress.ColumnNumber,
                xl.RangeAddress.LastAddress.RowNumber, xl.RangeAddress.LastAddress.ColumnNumber);
        }

        public void Activate()
        {
            Xl.SetTabActive();
        }

        public void Select(object Replace = null)
        {
            Xl.SetTabSelected();
            Xl.SetTabActive();
        }

        public void Delete()
        {
            Xl.Delete();
        }

        /// <summary>Copies the sheet before Before or after After (at the end when neither).</summary>
        public void Copy(object Before = null, object After = null)
        {
            var position = Before is Worksheet ? ((Worksheet)Before).Index : After is Worksheet ? ((Worksheet)After).Index + 1 : Parent.Worksheets.Count + 1;
            string name = Name;
            for (int n = 2; Parent.Xl.Worksheets.Contains(name); n++) name = Name + " (" + n + ")";
            var copy = Xl.CopyTo(name, position);
            copy.Position = position;
        }

        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null, object AllowFormattingRows = null,
            object AllowInsertingColumns = null, object AllowInsertingRows = null, object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null,
            object AllowDeletingRows = null, object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
            // Only Password is used, and every other argument is ignored, unlike Excel, which
            // applies the Allow options and UserInterfaceOnly.
            var password = Password as string;
            if (password == null) Xl.Protect(); else Xl.Protect(password);
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(Workbook workbook, IXLWorksheet xl) : base(workbook, xl)
        {
        }
    }

    /// <summary>The Range[...] indexed property of a worksheet.</summary>
    public class RangeIndexer
    {
        private readonly Worksheet sheet;

        internal RangeIndexer(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2 = null] => sheet.get_Range(Cell1, Cell2);
    }

    public class PageSetup
    {
        private readonly IXLWorksheet xl;

        internal PageSetup(IXLWorksheet xl)
        {
            this.xl = xl;
        }

        /// <summary>
        /// An unset first page number reads as 1 here, whereas Excel returns xlAutomatic.
        /// </summary>
        public int FirstPageNumber { get { return xl.PageSetup.FirstPageNumber ?? 1; } set { xl.PageSetup.FirstPageNumber = value; } }
        public string RightFooter { get { return Text(xl.PageSetup.Footer.Right); } set { Set(xl.PageSetup.Footer.Right, value); } }
        public string RightHeader { get { return Text(xl.PageSetup.Header.Right); } set { Set(xl.PageSetup.Header.Right, value); } }

        // Excel's header or footer is that of odd pages (all pages unless odd and even differ); ClosedXML keeps one
        // read from a file, and one set for all pages, under its odd pages.
        private static string Text(IXLHFItem item) => item.GetText(XLHFOccurrence.OddPages);

        private static void Set(IXLHFItem item, string text)
        {
            item.Clear();
            if (!string.IsNullOrEmpty(text)) item.AddText(text);
        }
    }

    public class HPageBreaks
    {
        internal HPageBreaks(int count) { Count = count; }
        public int Count { get; }
    }

    public class VPageBreaks
    {
        internal VPageBreaks(int count) { Count = count; }
        public int Count { get; }
    }

    /// <summary>Label shapes of a sheet. ClosedXML writes no drawing shapes, so a label is not written to the file.</summary>
    public class Shapes
    {
        /// <summary>
        /// Orientation, Width and Height are not kept.
        /// </summary>
        public Shape AddLabel(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            return new Shape { Left = Left, Top = Top };
        }
    }

    public class Shape
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public TextFrame TextFrame { get; } = new TextFrame();

        public void IncrementLeft(float increment) { Left += increment; }
        public void IncrementTop(float increment) { Top += increment; }
    }

    public class TextFrame
    {
        private readonly Characters characters = new Characters(null, 1, -1);
        public bool AutoSize { get; set; }
        /// <summary>
        /// Start and Length are ignored, and every call returns the same object, which has no cell,
        /// unlike Excel, which returns the characters of that span.
        /// </summary>
        public Characters Characters(object Start = null, object Length = null) => characters;
    }
}
