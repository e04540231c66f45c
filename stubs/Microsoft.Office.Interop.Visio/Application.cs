// Stand-in for the Visio interop Application, Documents, Document, Pages and Page: a document is the
// .vsdx package read on OpenEx; its pages come in the order pages.xml lists them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Visio
{
    public class Application
    {
        public Application()
        {
            Documents = new Documents();
        }

        public Documents Documents { get; }
    }

    public class Documents
    {
        /// <summary>Reads the drawing of a .vsdx file; the flags (read-only, not listed ...) change nothing for a reader.</summary>
        public Document OpenEx(string FileName, int Flags)
        {
            return new Document(FileName);
        }
    }

    public class Document
    {
        internal static readonly XNamespace V = "http://schemas.microsoft.com/office/visio/2012/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace Rel = "http://schemas.openxmlformats.org/package/2006/relationships";

        internal Document(string fileName)
        {
            var pages = new List<Page>();
            using (var zip = ZipFile.OpenRead(fileName))
            {
                var masters = ReadMasters(zip);
                var rels = Relations(zip, "visio/pages/_rels/pages.xml.rels");
                var list = Load(zip, "visio/pages/pages.xml");
                foreach (var page in list.Root.Elements(V + "Page"))
                {
                    var target = rels[(string)page.Element(V + "Rel")?.Attribute(R + "id") ?? ""];
                    pages.Add(new Page(Load(zip, "visio/pages/" + target), masters));
                }
            }
            Pages = new Pages(pages);
        }

        public Pages Pages { get; }

        public void Close()
        {
        }

        internal static XDocument Load(ZipArchive zip, string path)
        {
            var entry = zip.GetEntry(path) ?? throw new InvalidDataException("No part " + path + " in the drawing");
            using (var s = entry.Open())
                return XDocument.Load(s);
        }

        private static Dictionary<string, string> Relations(ZipArchive zip, string path)
        {
            if (zip.GetEntry(path) == null) return new Dictionary<string, string>();
            return Load(zip, path).Root.Elements(Rel + "Relationship")
                .ToDictionary(r => (string)r.Attribute("Id"), r => (string)r.Attribute("Target"));
        }

        // Master ID -> (master shape ID -> shape element), so that a shape can take the cells it inherits.
        private static Dictionary<string, Dictionary<string, XElement>> ReadMasters(ZipArchive zip)
        {
            var result = new Dictionary<string, Dictionary<string, XElement>>();
            if (zip.GetEntry("visio/masters/masters.xml") == null) return result;
            var rels = Relations(zip, "visio/masters/_rels/masters.xml.rels");
            foreach (var master in Load(zip, "visio/masters/masters.xml").Root.Elements(V + "Master"))
            {
                string target;
                if (!rels.TryGetValue((string)master.Element(V + "Rel")?.Attribute(R + "id") ?? "", out target)) continue;
                result[(string)master.Attribute("ID")] = Load(zip, "visio/masters/" + target).Descendants(V + "Shape")
                    .GroupBy(s => (string)s.Attribute("ID")).ToDictionary(g => g.Key, g => g.First());
            }
            return result;
        }
    }

    public class Pages
    {
        private readonly List<Page> items;

        internal Pages(List<Page> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        /// <summary>Pages are numbered from 1.</summary>
        public Page this[object index] => items[Convert.ToInt32(index) - 1];
    }

    public class Page
    {
        internal Page(XDocument xml, Dictionary<string, Dictionary<string, XElement>> masters)
        {
            var shapes = new List<Shape>();
            var top = xml.Root.Element(Document.V + "Shapes");
            if (top != null)
                foreach (var s in top.Elements(Document.V + "Shape"))
                {
                    XElement masterShape = null;
                    Dictionary<string, XElement> master;
                    if (masters.TryGetValue((string)s.Attribute("Master") ?? "", out master))
                        masterShape = master.TryGetValue((string)s.Attribute("MasterShape") ?? "", out var ms) ? ms : master.Values.FirstOrDefault();
                    shapes.Add(new Shape(this, s, masterShape));
                }
            Shapes = new Shapes(shapes);
            var connects = xml.Root.Element(Document.V + "Connects");
            ConnectList = connects == null ? new List<XElement>() : connects.Elements(Document.V + "Connect").ToList();
        }

        public Shapes Shapes { get; }

        internal List<XElement> ConnectList { get; }

        internal Shape ShapeById(string id) => Shapes.Items.FirstOrDefault(s => s.ID.ToString() == id);
    }

    public class Shapes : IEnumerable
    {
        internal Shapes(List<Shape> items)
        {
            Items = items;
        }

        internal List<Shape> Items { get; }

        public int Count => Items.Count;

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }
}
