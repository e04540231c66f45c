// Stand-in for Novacode DocX: a .docx document (created or loaded), its paragraphs, tables and
// page layout, saved as a WordprocessingML package. Parts other than word/document.xml of a
// loaded file (styles, headers, ...) are kept as they were.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Novacode
{
    internal static class W
    {
        public static readonly XNamespace Ns = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        public static XName N(string local) => Ns + local;

        /// <summary>The child element, made first when missing.</summary>
        public static XElement Child(this XElement parent, string local, bool first = false)
        {
            var child = parent.Element(N(local));
            if (child == null)
            {
                child = new XElement(N(local));
                if (first) parent.AddFirst(child); else parent.Add(child);
            }
            return child;
        }
    }

    public class DocX : Container, IDisposable
    {
        private const string DocumentPart = "word/document.xml";
        private readonly Dictionary<string, byte[]> parts;
        private readonly XDocument document;
        private string fileName;

        private DocX(string fileName, XDocument document, Dictionary<string, byte[]> parts) : base(null, document.Root.Element(W.N("body")))
        {
            this.fileName = fileName;
            this.document = document;
            this.parts = parts;
            Document = this;
            PageLayout = new PageLayout(this);
        }

        /// <summary>Nothing is held open between calls: the package is written by Save.</summary>
        public void Dispose()
        {
        }

        public PageLayout PageLayout { get; }

        /// <summary>A new empty document (A4 portrait, 2 cm margins) to be saved at fileName.</summary>
        public static DocX Create(string fileName)
        {
            var body = new XElement(W.N("body"),
                new XElement(W.N("sectPr"),
                    new XElement(W.N("pgSz"), new XAttribute(W.N("w"), 11906), new XAttribute(W.N("h"), 16838)),
                    new XElement(W.N("pgMar"), new XAttribute(W.N("top"), 1134), new XAttribute(W.N("right"), 1134), new XAttribute(W.N("bottom"), 1134),
                        new XAttribute(W.N("left"), 1134), new XAttribute(W.N("header"), 709), new XAttribute(W.N("footer"), 709), new XAttribute(W.N("gutter"), 0))));
            var document = new XDocument(new XElement(W.N("document"), new XAttribute(XNamespace.Xmlns + "w", W.Ns.NamespaceName), body));
            var parts = new Dictionary<string, byte[]>
            {
                ["[Content_Types].xml"] = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>"),
                ["_rels/.rels"] = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>")
            };
            return new DocX(fileName, document, parts);
        }

        /// <summary>Loads a .docx file (a template, for example).</summary>
        public static DocX Load(string fileName)
        {
            var parts = new Dictionary<string, byte[]>();
            XDocument document = null;
            using (var zip = ZipFile.OpenRead(fileName))
                foreach (var entry in zip.Entries)
                    using (var stream = entry.Open())
                    {
                        if (entry.FullName == DocumentPart) { document = XDocument.Load(stream); continue; }
                        var buffer = new MemoryStream();
                        stream.CopyTo(buffer);
                        parts[entry.FullName] = buffer.ToArray();
                    }
            if (document == null) throw new InvalidDataException("Not a Word document: " + fileName);
            return new DocX(fileName, document, parts);
        }

        // Schema order of table and cell properties and of border/margin sides; elements are
        // added in call order, so they are put in this order when saved.
        private static readonly string[] TablePropertyOrder = { "tblStyle", "tblpPr", "tblOverlap", "bidiVisual", "tblStyleRowBandSize", "tblStyleColBandSize", "tblW", "jc", "tblCellSpacing", "tblInd", "tblBorders", "shd", "tblLayout", "tblCellMar", "tblLook", "tblCaption", "tblDescription" };
        private static readonly string[] CellPropertyOrder = { "cnfStyle", "tcW", "gridSpan", "hMerge", "vMerge", "tcBorders", "shd", "noWrap", "tcMar", "textDirection", "tcFitText", "vAlign", "hideMark" };
        private static readonly string[] SideOrder = { "top", "start", "left", "bottom", "end", "right", "insideH", "insideV", "tl2br", "tr2bl" };

        private static void Order(XElement element, string[] order)
        {
            var children = element.Elements().OrderBy(e => Array.IndexOf(order, e.Name.LocalName) is int i && i >= 0 ? i : order.Length).ToList();
            element.RemoveNodes();
            element.Add(children);
        }

        public void Save()
        {
            foreach (var tblPr in document.Descendants(W.N("tblPr")))
                Order(tblPr, TablePropertyOrder);
            foreach (var tcPr in document.Descendants(W.N("tcPr")))
            {
                Order(tcPr, CellPropertyOrder);
                foreach (var sides in tcPr.Elements().Where(e => e.Name == W.N("tcBorders") || e.Name == W.N("tcMar")))
                    Order(sides, SideOrder);
            }
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (var part in parts)
                    using (var entry = zip.CreateEntry(part.Key).Open())
                        entry.Write(part.Value, 0, part.Value.Length);
                using (var entry = zip.CreateEntry(DocumentPart).Open())
                    document.Save(entry);
            }
        }

        public void SaveAs(string fileName)
        {
            this.fileName = fileName;
            Save();
        }

        /// <summary>Appends the body of another document (without its section properties).</summary>
        public void InsertDocument(DocX remoteDocument)
        {
            foreach (var element in remoteDocument.Xml.Elements().Where(e => e.Name != W.N("sectPr")))
                AddBlock(new XElement(element));
        }

        /// <summary>A new table not yet in the document (insert it with InsertTable or InsertTableAfterSelf).</summary>
        public Table AddTable(int rowCount, int columnCount)
        {
            return new Table(this, Table.Build(rowCount, columnCount));
        }

        /// <summary>Appends a table (a copy when it already sits in a document); returns the inserted one.</summary>
        public Table InsertTable(Table table)
        {
            var xml = table.Xml.Parent == null ? table.Xml : new XElement(table.Xml);
            AddBlock(xml);
            return new Table(this, xml);
        }

        public Table InsertTable(int rowCount, int columnCount) => InsertTable(AddTable(rowCount, columnCount));

        /// <summary>Appends several tables, each followed by an empty paragraph.</summary>
        public void InsertTable(IEnumerable<Table> tables)
        {
            foreach (var table in tables)
            {
                InsertTable(table);
                InsertParagraph();
            }
        }

        internal void AddBlock(XElement element)
        {
            var sectPr = Xml.Element(W.N("sectPr"));
            if (sectPr != null) sectPr.AddBeforeSelf(element); else Xml.Add(element);
        }

        public void SetDocumentMargins(int marginLeft, int marginTop, int marginRight, int marginBottom)
        {
            var pgMar = Xml.Child("sectPr").Child("pgMar");
            pgMar.SetAttributeValue(W.N("left"), marginLeft * 20);
            pgMar.SetAttributeValue(W.N("top"), marginTop * 20);
            pgMar.SetAttributeValue(W.N("right"), marginRight * 20);
            pgMar.SetAttributeValue(W.N("bottom"), marginBottom * 20);
        }
    }

    public class PageLayout
    {
        private readonly DocX document;

        internal PageLayout(DocX document)
        {
            this.document = document;
        }

        /// <summary>Landscape swaps the page width and height (kept as the wider side for landscape).</summary>
        public Orientation Orientation
        {
            get
            {
                var pgSz = document.Xml.Child("sectPr").Child("pgSz");
                return (string)pgSz.Attribute(W.N("orient")) == "landscape" ? Orientation.Landscape : Orientation.Portrait;
            }
            set
            {
                var pgSz = document.Xml.Child("sectPr").Child("pgSz");
                if (value == Orientation) return;
                var w = (string)pgSz.Attribute(W.N("w")) ?? "11906";
                var h = (string)pgSz.Attribute(W.N("h")) ?? "16838";
                pgSz.SetAttributeValue(W.N("w"), h);
                pgSz.SetAttributeValue(W.N("h"), w);
                pgSz.SetAttributeValue(W.N("orient"), value == Orientation.Landscape ? "landscape" : null);
            }
        }
    }
}
