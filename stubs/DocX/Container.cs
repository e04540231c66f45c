// Stand-in for Novacode DocX: Container (document, cell), Paragraph, Table, Row and Cell, each a
// view of its WordprocessingML element (Xml). Lengths given in pixels are stored as twips (x15).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace Novacode
{
    public abstract class DocXElement
    {
        internal DocXElement(DocX document, XElement xml)
        {
            Document = document;
            Xml = xml;
        }

        public DocX Document { get; internal set; }
        public XElement Xml { get; }

        internal static XElement NewParagraph(string text)
        {
            var p = new XElement(W.N("p"));
            if (!string.IsNullOrEmpty(text)) p.Add(Paragraph.Run(text));
            return p;
        }
    }

    public abstract class Container : DocXElement
    {
        internal Container(DocX document, XElement xml) : base(document, xml)
        {
        }

        /// <summary>All paragraphs inside, in document order (those in tables too).</summary>
        public List<Paragraph> Paragraphs => Xml.Descendants(W.N("p")).Select(p => new Paragraph(Document, p)).ToList();

        public List<Table> Tables => Xml.Descendants(W.N("tbl")).Select(t => new Table(Document, t)).ToList();

        public Paragraph InsertParagraph() => InsertParagraph(string.Empty);

        public Paragraph InsertParagraph(string text)
        {
            return Add(NewParagraph(text));
        }

        /// <summary>Appends a copy of the paragraph (with its formatting).</summary>
        public Paragraph InsertParagraph(Paragraph p)
        {
            return Add(new XElement(p.Xml));
        }

        private Paragraph Add(XElement p)
        {
            if (this is DocX) ((DocX)this).AddBlock(p); else Xml.Add(p);
            return new Paragraph(Document, p);
        }

        /// <summary>Replaces the text in every paragraph (matches within one paragraph, across its runs).</summary>
        public void ReplaceText(string searchValue, string newValue, bool trackChanges = false, System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.None)
        {
            // trackChanges and options are never read, and searchValue is matched as plain text.
            // DocX instead treats searchValue as a regular-expression pattern, applies the
            // options, and can record the change as tracked.
            foreach (var paragraph in Paragraphs)
                paragraph.ReplaceText(searchValue, newValue);
        }
    }

    public class Paragraph : DocXElement
    {
        internal Paragraph(DocX document, XElement xml) : base(document, xml)
        {
        }

        internal static XElement Run(string text)
        {
            var run = new XElement(W.N("r"));
            var lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) run.Add(new XElement(W.N("br")));
                run.Add(new XElement(W.N("t"), new XAttribute(XNamespace.Xml + "space", "preserve"), lines[i]));
            }
            return run;
        }

        /// <summary>The paragraph's text (line breaks as '\n').</summary>
        public string Text => string.Concat(Xml.Descendants().Where(e => e.Name == W.N("t") || e.Name == W.N("br"))
            .Select(e => e.Name == W.N("t") ? e.Value : "\n"));

        public Alignment Alignment
        {
            get
            {
                var jc = (string)Xml.Element(W.N("pPr"))?.Element(W.N("jc"))?.Attribute(W.N("val"));
                return jc == "center" ? Alignment.center : jc == "right" ? Alignment.right : jc == "both" ? Alignment.both : Alignment.left;
            }
            set { Xml.Child("pPr", true).Child("jc").SetAttributeValue(W.N("val"), value.ToString()); }
        }

        public string StyleName
        {
            get { return (string)Xml.Element(W.N("pPr"))?.Element(W.N("pStyle"))?.Attribute(W.N("val")) ?? "Normal"; }
            set { Xml.Child("pPr", true).Child("pStyle", true).SetAttributeValue(W.N("val"), value); }
        }

        private XElement LastRun => Xml.Elements(W.N("r")).LastOrDefault();

        /// <summary>Appends text; Bold, Font and FontSize then format this text.</summary>
        public Paragraph Append(string text)
        {
            Xml.Add(Run(text ?? string.Empty));
            return this;
        }

        public Paragraph Bold() => Format(rPr => rPr.Child("b"));

        public Paragraph Font(FontFamily fontFamily) => Format(rPr =>
        {
            var fonts = rPr.Child("rFonts");
            fonts.SetAttributeValue(W.N("ascii"), fontFamily.Name);
            fonts.SetAttributeValue(W.N("hAnsi"), fontFamily.Name);
            fonts.SetAttributeValue(W.N("cs"), fontFamily.Name);
        });

        public Paragraph FontSize(double fontSize) => Format(rPr =>
        {
            rPr.Child("sz").SetAttributeValue(W.N("val"), (int)Math.Round(fontSize * 2));
            rPr.Child("szCs").SetAttributeValue(W.N("val"), (int)Math.Round(fontSize * 2));
        });

        private Paragraph Format(Action<XElement> set)
        {
            var run = LastRun;
            if (run != null) set(run.Child("rPr", true));
            return this;
        }

        public Paragraph InsertParagraphAfterSelf(string text)
        {
            var p = NewParagraph(text);
            Xml.AddAfterSelf(p);
            return new Paragraph(Document, p);
        }

        public Paragraph InsertParagraphBeforeSelf(string text)
        {
            var p = NewParagraph(text);
            Xml.AddBeforeSelf(p);
            return new Paragraph(Document, p);
        }

        /// <summary>Inserts a copy of the table after this paragraph; returns the inserted table.</summary>
        public Table InsertTableAfterSelf(Table t)
        {
            var xml = new XElement(t.Xml);
            Xml.AddAfterSelf(xml);
            return new Table(Document, xml);
        }

        public void InsertPageBreakBeforeSelf() => Xml.AddBeforeSelf(PageBreak());

        public void InsertPageBreakAfterSelf() => Xml.AddAfterSelf(PageBreak());

        private static XElement PageBreak() => new XElement(W.N("p"), new XElement(W.N("r"), new XElement(W.N("br"), new XAttribute(W.N("type"), "page"))));

        /// <summary>Inserts text at a position of the paragraph's text.</summary>
        public void InsertText(int index, string value, bool trackChanges = false)
        {
            // trackChanges is ignored here, so the text is written straight in. In DocX, passing
            // true records the insertion as a tracked change.
            var text = Text;
            if (index < 0 || index > text.Length) throw new ArgumentOutOfRangeException(nameof(index));
            SetText(text.Substring(0, index) + value + text.Substring(index));
        }

        /// <summary>Removes the text from index (to the end, or count characters).</summary>
        public void RemoveText(int index, bool trackChanges = false) => RemoveText(index, Text.Length - index, trackChanges);

        public void RemoveText(int index, int count, bool trackChanges = false)
        {
            // trackChanges is ignored here and the text is simply dropped. In DocX, passing true
            // keeps it as a tracked deletion.
            var text = Text;
            if (index < 0 || count < 0 || index + count > text.Length) throw new ArgumentOutOfRangeException(nameof(index));
            SetText(text.Remove(index, count));
        }

        public void Remove(bool trackChanges)
        {
            // The element is always removed outright. DocX, given trackChanges true, marks the
            // paragraph as a tracked deletion instead.
            Xml.Remove();
        }

        public void ReplaceText(string searchValue, string newValue)
        {
            var text = Text;
            if (string.IsNullOrEmpty(searchValue) || !text.Contains(searchValue)) return;
            SetText(text.Replace(searchValue, newValue ?? string.Empty));
        }

        // The new text goes into the first run (keeping that run's formatting); the other runs go.
        private void SetText(string text)
        {
            var runs = Xml.Elements(W.N("r")).ToList();
            var rPr = runs.Select(r => r.Element(W.N("rPr"))).FirstOrDefault(x => x != null);
            runs.ForEach(r => r.Remove());
            var run = Run(text);
            if (rPr != null) run.AddFirst(new XElement(rPr));
            Xml.Add(run);
        }
    }

    public class Table : DocXElement
    {
        internal Table(DocX document, XElement xml) : base(document, xml)
        {
        }

        internal static XElement Build(int rowCount, int columnCount)
        {
            const int width = 2310;
            var tbl = new XElement(W.N("tbl"),
                new XElement(W.N("tblPr"),
                    new XElement(W.N("tblStyle"), new XAttribute(W.N("val"), "TableGrid")),
                    new XElement(W.N("tblW"), new XAttribute(W.N("w"), width * columnCount), new XAttribute(W.N("type"), "dxa")),
                    new XElement(W.N("tblBorders"), new[] { "top", "left", "bottom", "right", "insideH", "insideV" }
                        .Select(side => new XElement(W.N(side), new XAttribute(W.N("val"), "single"), new XAttribute(W.N("sz"), 4), new XAttribute(W.N("space"), 0), new XAttribute(W.N("color"), "000000"))))),
                new XElement(W.N("tblGrid"), Enumerable.Range(0, columnCount).Select(i => new XElement(W.N("gridCol"), new XAttribute(W.N("w"), width)))));
            for (int r = 0; r < rowCount; r++)
                tbl.Add(new XElement(W.N("tr"), Enumerable.Range(0, columnCount).Select(c => NewCell(width))));
            return tbl;
        }

        internal static XElement NewCell(int width) => new XElement(W.N("tc"),
            new XElement(W.N("tcPr"), new XElement(W.N("tcW"), new XAttribute(W.N("w"), width), new XAttribute(W.N("type"), "dxa"))),
            new XElement(W.N("p")));

        public List<Row> Rows => Xml.Elements(W.N("tr")).Select(r => new Row(this, r)).ToList();
        public int RowCount => Xml.Elements(W.N("tr")).Count();
        public int ColumnCount => Xml.Element(W.N("tblGrid"))?.Elements(W.N("gridCol")).Count() ?? Rows.FirstOrDefault()?.Cells.Count ?? 0;
        public List<Paragraph> Paragraphs => Xml.Descendants(W.N("p")).Select(p => new Paragraph(Document, p)).ToList();

        public Alignment Alignment
        {
            get { return (string)Xml.Element(W.N("tblPr"))?.Element(W.N("jc"))?.Attribute(W.N("val")) == "center" ? Alignment.center : Alignment.left; }
            set { Xml.Child("tblPr", true).Child("jc").SetAttributeValue(W.N("val"), value.ToString()); }
        }

        /// <summary>Contents and Window let Word size the columns; ColumnWidth and Fixed keep the set widths.</summary>
        public AutoFit AutoFit
        {
            set
            {
                var tblPr = Xml.Child("tblPr", true);
                tblPr.Child("tblLayout").SetAttributeValue(W.N("type"), value == AutoFit.Contents || value == AutoFit.Window ? "autofit" : "fixed");
                if (value == AutoFit.Window) tblPr.Child("tblW").ReplaceAttributes(new XAttribute(W.N("w"), 5000), new XAttribute(W.N("type"), "pct"));
                else if (value == AutoFit.Contents) tblPr.Child("tblW").ReplaceAttributes(new XAttribute(W.N("w"), 0), new XAttribute(W.N("type"), "auto"));
            }
        }

        /// <summary>Appends an empty row shaped as the last one.</summary>
        public Row InsertRow()
        {
            var last = Xml.Elements(W.N("tr")).LastOrDefault();
            var tr = last == null ? new XElement(W.N("tr"), Enumerable.Range(0, ColumnCount).Select(c => NewCell(2310))) : new XElement(last);
            foreach (var tc in tr.Elements(W.N("tc")))
            {
                tc.Elements(W.N("p")).Remove();
                tc.Add(new XElement(W.N("p")));
            }
            Xml.Add(tr);
            return new Row(this, tr);
        }

        /// <summary>Appends a copy of the row (text and formatting).</summary>
        public Row InsertRow(Row row)
        {
            var tr = new XElement(row.Xml);
            Xml.Add(tr);
            return new Row(this, tr);
        }

        /// <summary>Inserts a copy of the row at the index.</summary>
        public Row InsertRow(Row row, int index)
        {
            var tr = new XElement(row.Xml);
            var rows = Xml.Elements(W.N("tr")).ToList();
            if (index < 0 || index > rows.Count) throw new ArgumentOutOfRangeException(nameof(index));
            if (index == rows.Count) Xml.Add(tr); else rows[index].AddBeforeSelf(tr);
            return new Row(this, tr);
        }

        /// <summary>Appends an empty column.</summary>
        public void InsertColumn()
        {
            Xml.Child("tblGrid").Add(new XElement(W.N("gridCol"), new XAttribute(W.N("w"), 2310)));
            foreach (var tr in Xml.Elements(W.N("tr"))) tr.Add(NewCell(2310));
        }

        /// <summary>Removes the last column (its grid entry and the last cell of every row).</summary>
        public void RemoveColumn()
        {
            Xml.Element(W.N("tblGrid"))?.Elements(W.N("gridCol")).LastOrDefault()?.Remove();
            foreach (var tr in Xml.Elements(W.N("tr"))) tr.Elements(W.N("tc")).LastOrDefault()?.Remove();
        }

        public void Remove()
        {
            Xml.Remove();
        }

        public Paragraph InsertParagraphAfterSelf(string text)
        {
            var p = NewParagraph(text);
            Xml.AddAfterSelf(p);
            return new Paragraph(Document, p);
        }

        public Paragraph InsertParagraphBeforeSelf(string text)
        {
            var p = NewParagraph(text);
            Xml.AddBeforeSelf(p);
            return new Paragraph(Document, p);
        }

        public Table InsertTableAfterSelf(Table t)
        {
            var xml = new XElement(t.Xml);
            Xml.AddAfterSelf(xml);
            return new Table(Document, xml);
        }
    }

    public class Row : DocXElement
    {
        internal Row(Table table, XElement xml) : base(table.Document, xml)
        {
            Table = table;
        }

        public Table Table { get; }
        public List<Cell> Cells => Xml.Elements(W.N("tc")).Select(c => new Cell(this, c)).ToList();
        public List<Paragraph> Paragraphs => Xml.Descendants(W.N("p")).Select(p => new Paragraph(Document, p)).ToList();

        /// <summary>Row height in pixels (at least this high).</summary>
        public double Height
        {
            get
            {
                var h = (string)Xml.Element(W.N("trPr"))?.Element(W.N("trHeight"))?.Attribute(W.N("val"));
                return h == null ? double.NaN : int.Parse(h) / 15.0;
            }
            set
            {
                var trHeight = Xml.Child("trPr", true).Child("trHeight");
                trHeight.SetAttributeValue(W.N("val"), (int)Math.Round(value * 15));
                trHeight.SetAttributeValue(W.N("hRule"), "atLeast");
            }
        }

        /// <summary>
        /// Merges the row's cells from startIndex to endIndex into the first (its span grows; their
        /// paragraphs move into it). A range holding one cell or none (the settings report merges its
        /// hex caption over the block columns, of which there may be one or none) leaves the row as it is.
        /// </summary>
        public void MergeCells(int startIndex, int endIndex)
        {
            var cells = Xml.Elements(W.N("tc")).ToList();
            if (startIndex < 0) throw new IndexOutOfRangeException();
            endIndex = Math.Min(endIndex, cells.Count - 1);
            if (endIndex <= startIndex) return;
            var first = cells[startIndex];
            int span = 0;
            for (int i = startIndex; i <= endIndex; i++)
                span += (int?)cells[i].Element(W.N("tcPr"))?.Element(W.N("gridSpan"))?.Attribute(W.N("val")) ?? 1;
            for (int i = startIndex + 1; i <= endIndex; i++)
            {
                foreach (var p in cells[i].Elements(W.N("p")).Where(p => !string.IsNullOrEmpty(new Paragraph(Document, p).Text)))
                    first.Add(new XElement(p));
                cells[i].Remove();
            }
            first.Child("tcPr", true).Child("gridSpan").SetAttributeValue(W.N("val"), span);
        }

        public void Remove()
        {
            Xml.Remove();
        }
    }

    public class Cell : Container
    {
        internal Cell(Row row, XElement xml) : base(row.Document, xml)
        {
            Row = row;
        }

        public Row Row { get; }

        /// <summary>Cell width in pixels.</summary>
        public double Width
        {
            get
            {
                var w = (string)Xml.Element(W.N("tcPr"))?.Element(W.N("tcW"))?.Attribute(W.N("w"));
                return w == null ? double.NaN : int.Parse(w) / 15.0;
            }
            set
            {
                var tcW = Xml.Child("tcPr", true).Child("tcW");
                tcW.SetAttributeValue(W.N("w"), (int)Math.Round(value * 15));
                tcW.SetAttributeValue(W.N("type"), "dxa");
            }
        }

        /// <summary>Cell background (w:shd fill); Color.Empty when the cell has none.</summary>
        public Color FillColor
        {
            get
            {
                var fill = (string)Xml.Element(W.N("tcPr"))?.Element(W.N("shd"))?.Attribute(W.N("fill"));
                return fill == null || fill == "auto" ? Color.Empty : Color.FromArgb(unchecked((int)0xFF000000) | Convert.ToInt32(fill, 16));
            }
            set
            {
                var tcPr = Xml.Child("tcPr", true);
                var shd = tcPr.Element(W.N("shd"));
                if (shd == null)
                {
                    // shd goes before the elements the schema places after it in tcPr
                    shd = new XElement(W.N("shd"));
                    var next = tcPr.Elements().FirstOrDefault(e => new[] { "noWrap", "tcMar", "textDirection", "tcFitText", "vAlign", "hideMark" }.Contains(e.Name.LocalName));
                    if (next != null) next.AddBeforeSelf(shd); else tcPr.Add(shd);
                }
                shd.SetAttributeValue(W.N("val"), "clear");
                shd.SetAttributeValue(W.N("color"), "auto");
                shd.SetAttributeValue(W.N("fill"), (value.ToArgb() & 0xFFFFFF).ToString("X6"));
            }
        }

        public double MarginLeft { get { return Margin("left"); } set { SetMargin("left", value); } }
        public double MarginRight { get { return Margin("right"); } set { SetMargin("right", value); } }
        public double MarginTop { get { return Margin("top"); } set { SetMargin("top", value); } }
        public double MarginBottom { get { return Margin("bottom"); } set { SetMargin("bottom", value); } }

        private double Margin(string side)
        {
            var w = (string)Xml.Element(W.N("tcPr"))?.Element(W.N("tcMar"))?.Element(W.N(side))?.Attribute(W.N("w"));
            return w == null ? double.NaN : int.Parse(w) / 15.0;
        }

        private void SetMargin(string side, double value)
        {
            var margin = Xml.Child("tcPr", true).Child("tcMar").Child(side);
            margin.SetAttributeValue(W.N("w"), (int)Math.Round(value * 15));
            margin.SetAttributeValue(W.N("type"), "dxa");
        }

        public void SetBorder(TableCellBorderType borderType, Border border)
        {
            string side;
            switch (borderType)
            {
                case TableCellBorderType.Top: side = "top"; break;
                case TableCellBorderType.Bottom: side = "bottom"; break;
                case TableCellBorderType.Left: side = "left"; break;
                case TableCellBorderType.Right: side = "right"; break;
                case TableCellBorderType.InsideH: side = "insideH"; break;
                case TableCellBorderType.InsideV: side = "insideV"; break;
                case TableCellBorderType.TopLeftToBottomRight: side = "tl2br"; break;
                default: side = "tr2bl"; break;
            }
            var element = Xml.Child("tcPr", true).Child("tcBorders").Child(side);
            element.SetAttributeValue(W.N("val"), border.Tcbs.ToString().Substring("Tcbs_".Length).Replace("none", "nil"));
            element.SetAttributeValue(W.N("sz"), ((int)border.Size + 1) * 2);
            element.SetAttributeValue(W.N("space"), border.Space);
            element.SetAttributeValue(W.N("color"), border.Color.ToArgb() == Color.Black.ToArgb() ? "000000" : (border.Color.ToArgb() & 0xFFFFFF).ToString("X6"));
        }
    }
}
