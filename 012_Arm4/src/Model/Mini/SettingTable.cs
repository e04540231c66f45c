/*
 * Builds a grid of settings from XML: rows come from a Rows element, optionally nested in Group
 * elements, and each cell is a constant or a reference to an existing setting or DSP setting.
 * Columns are read last, because each column inspects every row's cell at its own position to
 * decide whether it holds only on/off values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class SettingTable : BaseOwner<Tab>
    {
        public List<SettingTableColumn> Columns = new List<SettingTableColumn>();
        public List<SettingTableRow> Rows = new List<SettingTableRow>();
        public List<RowGroup> Groups = new List<RowGroup>();

        public SettingTable(Tab tab, XmlElement element) : base(tab)
        {
            // First throws if there is no Rows child, and the same applies to Columns below, so
            // both are required.
            var rows = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Rows");

            foreach (var group in rows.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Group"))
            {

                RowGroup rg = new RowGroup(group);
                Groups.Add(rg);

                foreach (var row in group.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Row"))
                    Rows.Add(new SettingTableRow(this, row, rg));
            }

            // Ungrouped rows are appended after all grouped ones, whatever their position in the
            // XML.
            foreach (var row in rows.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Row"))
                Rows.Add(new SettingTableRow(this, row));




            var columns = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Columns");
            var cols = columns.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Column").ToList();
            // A column's position among the Column elements selects the same position in each
            // row's Items.
            foreach (var columnXml in cols)
                Columns.Add(new SettingTableColumn(this, columnXml, cols.IndexOf(columnXml)));
        }
    }

    internal class SettingTableColumn : BaseOwner<SettingTable>
    {
        public string Title;
        public bool IsVertical;
        public bool IsCheckBox;
        public SettingTableColumn(SettingTable settingTable, XmlElement e, int index) : base(settingTable)
        {
            Title = e.Attributes["title"].Value;
            IsVertical = e.HasAttribute("isVertical") ? e.Attributes["isVertical"].Value == "1" : false;

            // True only when every row has a bool setting at this position; a constant cell or a
            // missing setting makes it false, a row with fewer items makes the indexer throw, and
            // a table with no rows gives true.
            IsCheckBox = Owner.Rows.All(r =>
            {
                var item = r.Items[index];
                return item?.Setting?.Desc.Type == SettingType.@bool;
            });
        }
    }

    internal class SettingTableRow : BaseOwner<SettingTable>
    {
        public readonly RowGroup Group;

        public List<SettingTableRowItem> Items = new List<SettingTableRowItem>();

        public SettingTableRow(SettingTable settingTable, XmlElement element, RowGroup group = null) : base(settingTable)
        {
            foreach (var item in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Item"))
                Items.Add(new SettingTableRowItem(this, item));

            Group = group;
        }
    }

    internal enum SettingTableRowItemType
    {
        CONST_INT,
        CONST_STRING,
        SETTING,
        DSP_SETTING,
    }

    internal class SettingTableRowItem : BaseOwner<SettingTableRow>
    {
        public SettingTableRowItemType Type;
        public string Val;

        public SettingBase Setting;

        public SettingTableRowItem(SettingTableRow settingTableRow, XmlElement e) : base(settingTableRow)
        {
            string type = e.Attributes["type"].Value;
            // An unrecognised type string leaves Type at CONST_INT, the enum's first value.
            if (type == "CONST_INT")
                Type = SettingTableRowItemType.CONST_INT;
            else if (type == "CONST_STRING")
                Type = SettingTableRowItemType.CONST_STRING;
            else if (type == "SETTING")
                Type = SettingTableRowItemType.SETTING;
            else if (type == "DSP_SETTING")
                Type = SettingTableRowItemType.DSP_SETTING;

            Val = e.HasAttribute("val") ? e.Attributes["val"].Value : string.Empty;

            int settingIndex = -1;
            if (e.HasAttribute("settingIndex") && int.TryParse(e.Attributes["settingIndex"].Value, out settingIndex))
            {
                // Climbs from row to table to Tab to the object holding the settings; these must
                // already be loaded, and an unknown settingIndex leaves Setting null.
                Setting = Owner.Owner.Owner.Owner.Settings[settingIndex];
            }

            int dspSettingIndex = -1;
            // If both attributes are present, the DSP setting replaces the one found above;
            // settingSet is then required and selects the copy.
            if (e.HasAttribute("dspSettingIndex") && int.TryParse(e.Attributes["dspSettingIndex"].Value, out dspSettingIndex))
            {
                int set = int.Parse(e.Attributes["settingSet"].Value);
                Setting = Owner.Owner.Owner.Owner.DspSettings.GetSetting(dspSettingIndex, set);
            }
        }
    }
}
