/*
 * Builds an in-memory model of menus and tabs from XML elements. MenuItem forms a tree of titles
 * from nested MenuItem elements. Tab reads an optional Table and an optional setting table. Table
 * reads regions, columns and rows, and nests rows under RowGroup objects when Group elements are
 * present. Required attributes and elements are read directly, so a missing one throws an
 * exception rather than being skipped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Arm4.Model
{
    /// <summary>
    /// Gives a parsed object a reference to its owner, set once in the constructor and never
    /// changed.
    /// </summary>
    internal class BaseOwner<T>
    {
        public T Owner { get; }

        public BaseOwner(T owner)
        {
            Owner = owner;
        }
    }

    internal class MenuItem
    {
        public string Title;
        public string TabId;
        public List<MenuItem> Items = new List<MenuItem>();

        /// <summary>
        /// A missing title attribute throws NullReferenceException, while tabId is optional. Only
        /// direct MenuItem children are recursed into, so the tree follows the XML nesting to any
        /// depth.
        /// </summary>
        public MenuItem(XmlElement element)
        {
            Title = element.Attributes["title"].Value;
            if (element.HasAttribute("tabId"))
                TabId = element.Attributes["tabId"].Value;

            foreach (var xmlElement in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "MenuItem"))
                Items.Add(new MenuItem(xmlElement));
        }
    }

    internal class Tab : BaseOwner<MiniCfg>
    {
        public string TabId;
        public readonly bool IsSettingTable;
        public readonly bool IsDspSettingTable;

        public Table Table;
        public Mini.SettingTable SettingTable;

        /// <summary>
        /// When both SettingTable and DspSettingTable are present, both flags are true and
        /// SettingTable holds the DSP one, because it is parsed last.
        /// </summary>
        public Tab(MiniCfg miniCfg, XmlElement element) : base(miniCfg)
        {
            TabId = element.Attributes["tabId"].Value;
            var xmlTable = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "Table");
            if (xmlTable != null)
                Table = new Table(xmlTable);

            var xmlSettings = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "SettingTable");
            if (xmlSettings != null)
            {
                IsSettingTable = true;
                SettingTable = new Mini.SettingTable(this, xmlSettings);
            }

            var xmlDspSettings =
                element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "DspSettingTable");

            if (xmlDspSettings != null)
            {
                IsDspSettingTable = true;
                SettingTable = new Mini.SettingTable(this, xmlDspSettings);
            }
        }
    }


    internal class Table
    {
        public List<TabRegion> Regions = new List<TabRegion>();

        public List<TabColumn> Columns = new List<TabColumn>();

        public List<TabRow> Rows = new List<TabRow>();

        public List<RowGroup> Groups = new List<RowGroup>();

        /// <summary>
        /// Columns and Rows are required: First throws InvalidOperationException when either is
        /// missing. Regions is optional.
        /// </summary>
        public Table(XmlElement element)
        {
            var xmlRegions = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "Regions");
            var xmlColumns = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Columns");
            if(xmlRegions != null){
                foreach (var xml in xmlRegions.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Region"))
                    Regions.Add(new TabRegion(xml));
            }
            foreach (var xml in xmlColumns.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Column"))
                Columns.Add(new TabColumn(xml));

            var xmlRows = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Rows");
            // If Rows has any direct Group child, only groups are parsed, and Row elements sitting
            // directly under Rows are ignored.
            if (xmlRows.ChildNodes.OfType<XmlElement>().Any(e => e.Name == "Group"))
            {
                GroupsRecursive(xmlRows);
            }
            else
            {
                foreach (var xml in xmlRows.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Row"))
                    Rows.Add(new TabRow(xml));
            }
        }
        /// <summary>
        ///     Parse(root is GROUP)
        /// </summary>
        private void GroupsRecursive(XmlElement root, RowGroup rootGroup = null)
        {
            // Each group enters Groups before its subgroups, but its subgroups' rows enter Rows
            // before its own. So for group A containing group B, Rows holds B's rows, then A's.
            foreach (var xml in root.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Group"))
            {
                var rowGroup = new RowGroup(xml);
                if (rootGroup != null)
                    rowGroup.OwnerGroup = rootGroup;
                Groups.Add(rowGroup);
                if (xml.ChildNodes.OfType<XmlElement>().Any(e => e.Name == "Group"))
                    GroupsRecursive(xml, rowGroup);
                foreach (var xmlElement in xml.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Row"))
                    Rows.Add(new TabRow(xmlElement, rowGroup));
            }
        }
    }


    internal class TabRegion
    {
        public int RegionIdx;
        public int Addr;
        public int Size;
        public int StructureSize;

        /// <summary>
        /// int.Parse throws FormatException on non-numeric text, and a missing attribute throws
        /// NullReferenceException.
        /// </summary>
        public TabRegion(XmlElement element)
        {
            RegionIdx = int.Parse(element.Attributes["regionIdx"].Value);
            Addr = int.Parse(element.Attributes["addr"].Value);
            Size = int.Parse(element.Attributes["size"].Value);
            StructureSize = int.Parse(element.Attributes["structureSize"].Value);
        }
    }

    internal class TabColumn
    {
        public string Title;

        public TabColumn(XmlElement e)
        {
            Title = e.Attributes["title"].Value;
        }
    }

    internal class TabRowItem
    {
        public string Type;
        public string Value;
        public bool HasValue;
        public int RegionIdx;
        public int Offset;
        public UiElementItemType UiType = UiElementItemType.Text;
        public string UiElementText;
        public bool HasPrecisionAttribute;
        public int Precision;

        /// <summary>
        /// Constant items hold a fixed value rather than one read from a region.
        /// </summary>
        public bool NotUpdate => Type == "CONST_STRING" || Type == "CONST_INT";

        /// <summary>
        /// val takes precedence over regionIdx; when regionIdx is used, offset is required. With
        /// neither attribute, only Type is set and RegionIdx and Offset stay 0.
        /// </summary>
        public TabRowItem(XmlElement e)
        {
            Type = e.Attributes["type"].Value;
            HasValue = e.HasAttribute("val");
            if (HasValue)
                Value = e.Attributes["val"].Value;
            else if(e.HasAttribute("regionIdx"))
            {
                RegionIdx = int.Parse(e.Attributes["regionIdx"].Value);
                Offset = int.Parse(e.Attributes["offset"].Value);
                
                HasPrecisionAttribute = e.Attributes["precision"] != null;
                if (HasPrecisionAttribute)
                    Precision = int.Parse(e.Attributes["precision"].Value);
                // Only the value "button" changes UiType; any other value keeps Text.
                if (e.HasAttribute("uiElement"))
                {
                    if (e.Attributes["uiElement"].Value == "button")
                    {
                        UiType = UiElementItemType.Button;
                        UiElementText = e.HasAttribute("text") ? e.Attributes["text"].Value : string.Empty;
                    }

                }
            }
        }
    }

    internal class TabRow
    {
        public readonly RowGroup Group;
        public List<TabRowItem> Items = new List<TabRowItem>();

        /// <summary>
        /// Group stays null for rows placed directly under Rows.
        /// </summary>
        public TabRow(XmlElement element, RowGroup group = null)
        {
            foreach (var xml in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Item"))
                Items.Add(new TabRowItem(xml));
            Group = group;
        }
    }

    internal class RowGroup
    {
        public string Title;

        public RowGroup OwnerGroup;

        private List<string> _groupNames = new List<string>();

        public RowGroup(XmlElement element)
        {
            Title = element.Attributes["title"].Value;
        }

        /// <summary>
        /// Walks up OwnerGroup from this group to the root, then reverses, so group B inside A
        /// yields ["A", "B"]. The shared list is cleared on each call, and the returned array is a
        /// separate copy.
        /// </summary>
        public string[] GetGroupNames()
        {
            _groupNames.Clear();
            searchOwner(this);
            _groupNames.Reverse();
            return _groupNames.ToArray();
        }
        private void searchOwner(RowGroup rowGroup)
        {
            _groupNames.Add(rowGroup.Title);
            if (rowGroup.OwnerGroup != null)
                searchOwner(rowGroup.OwnerGroup);
        }
    }
}
