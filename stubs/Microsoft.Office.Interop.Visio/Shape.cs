// Stand-in for the Visio interop Shape, Cell, Connects and Connect over the shape elements of a page
// part: a cell missing on the shape is taken from its master shape; lengths are stored in inches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Visio
{
    public class Shape
    {
        private readonly Page page;
        private readonly XElement xml;
        private readonly XElement master;

        internal Shape(Page page, XElement xml, XElement master)
        {
            this.page = page;
            this.xml = xml;
            this.master = master;
        }

        public int ID => (int)xml.Attribute("ID");

        public string Text
        {
            get
            {
                var text = xml.Element(Document.V + "Text") ?? master?.Element(Document.V + "Text");
                return text == null ? "" : string.Concat(text.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
            }
        }

        public Cell get_Cells(string localeSpecificCellName)
        {
            return new Cell(Find(xml, localeSpecificCellName) ?? Find(master, localeSpecificCellName));
        }

        /// <summary>Rows of a section; only the custom properties section (Property) is read.</summary>
        public short get_RowCount(short section)
        {
            return (short)PropertyRows().Count;
        }

        public Cell get_CellsSRC(short section, short row, short column)
        {
            var rows = PropertyRows();
            if (row < 0 || row >= rows.Count) throw new ArgumentOutOfRangeException(nameof(row));
            string name;
            switch ((VisCellIndices)column)
            {
                case VisCellIndices.visCustPropsValue: name = "Value"; break;
                case VisCellIndices.visCustPropsPrompt: name = "Prompt"; break;
                case VisCellIndices.visCustPropsLabel: name = "Label"; break;
                case VisCellIndices.visCustPropsType: name = "Type"; break;
                default: throw new ArgumentOutOfRangeException(nameof(column));
            }
            return new Cell(Find(rows[row], name));
        }

        /// <summary>The connections that start at this shape (it is their FromSheet), as Visio lists them.</summary>
        public Connects Connects =>
            new Connects(page.ConnectList.Where(c => (string)c.Attribute("FromSheet") == ID.ToString())
                .Select(c => new Connect(page.ShapeById((string)c.Attribute("FromSheet")), page.ShapeById((string)c.Attribute("ToSheet"))))
                .Where(c => c.FromSheet != null && c.ToSheet != null).ToList());

        // Property rows of the shape, with the rows of the master the shape doesn't override.
        private List<XElement> PropertyRows()
        {
            var own = Section(xml);
            var inherited = Section(master).Where(r => own.All(o => (string)o.Attribute("N") != (string)r.Attribute("N")));
            return inherited.Concat(own).Where(r => (string)r.Attribute("Del") != "1").ToList();
        }

        private static List<XElement> Section(XElement shape)
        {
            return shape?.Elements(Document.V + "Section").Where(s => (string)s.Attribute("N") == "Property")
                .SelectMany(s => s.Elements(Document.V + "Row")).ToList() ?? new List<XElement>();
        }

        private static XElement Find(XElement parent, string name)
        {
            return parent?.Elements(Document.V + "Cell").FirstOrDefault(c => (string)c.Attribute("N") == name);
        }
    }

    public class Cell
    {
        private readonly XElement xml;

        internal Cell(XElement xml)
        {
            this.xml = xml;
        }

        /// <summary>The cell's formula, or its value when it has none.</summary>
        public string FormulaU => (string)xml?.Attribute("F") ?? (string)xml?.Attribute("V") ?? "";

        public string get_ResultStr(object unitsNameOrCode)
        {
            return (string)xml?.Attribute("V") ?? "";
        }

        /// <summary>The value as a whole number in the given units (millimetres from the stored inches); round 0 truncates, else rounds.</summary>
        public int this[VisUnitCodes units, int round]
        {
            get
            {
                double value;
                if (!double.TryParse((string)xml?.Attribute("V"), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return 0;
                if (units == VisUnitCodes.visMillimeters) value *= 25.4;
                return round == 0 ? (int)Math.Truncate(value) : (int)Math.Round(value, MidpointRounding.AwayFromZero);
            }
        }
    }

    public class Connects : IEnumerable
    {
        private readonly List<Connect> items;

        internal Connects(List<Connect> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Connect
    {
        internal Connect(Shape fromSheet, Shape toSheet)
        {
            FromSheet = fromSheet;
            ToSheet = toSheet;
        }

        public Shape FromSheet { get; }

        public Shape ToSheet { get; }
    }
}
