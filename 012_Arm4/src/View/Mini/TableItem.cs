/*
 * View models for one row of a Mini table and its cells. TableItem turns each configured row item
 * into a text value or a button value, skips other UI types, and takes the row's group names.
 * TableItemValue holds the displayed string and refreshes it from a memory block by decoding the
 * bytes at the item's offset according to its type name. TableButtonItemValue adds a caption and a
 * Click that writes 1 to the item's address on the terminal.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Arm4.Model;
using Cfg.Properties;

#endregion

namespace Arm4.View.Mini
{
    internal class TableItem : ViewModelBase<TableViewModel>
    {
        public List<TableItemValue> Values { get; }
        public string[] GroupNames { get; set; }

        public TableItem(TableViewModel owner, TabRow row) : base(owner)
        {
            // With a null row, Values stays null and GroupNames is never set.
            if (row == null)
                return;

            Values = new List<TableItemValue>();
            foreach (var val in row.Items)
            {
                switch (val.UiType)
                {
                    case UiElementItemType.Button:
                        Values.Add(new TableButtonItemValue(this, val));
                        break;
                    case UiElementItemType.Text:
                        Values.Add(new TableItemValue(this, val));
                        break;
                }
            }

            // Rows without a group, or whose GetGroupNames returns null, get an empty array.
            GroupNames = row.Group?.GetGroupNames() ?? new string[0];
        }
    }

    internal class TableItemValue : ViewModelBase<TableItem>
    {
        public TabRowItem TabRowItem;
        private string _val;

        public string Val
        {
            get => _val;
            set
            {
                _val = value;
                OnPropertyChanged("Val");
            }
        }

        public TableItemValue(TableItem owner, TabRowItem item) : base(owner)
        {
            TabRowItem = item;
            // Items with a configured value start with it; others stay null until the first
            // Update.
            if (item.HasValue)
                Val = item.Value;
        }

        public void Update(MemoryBlock mb)
        {
            // Offset counts 16-bit words and is doubled into a byte index, so offset 5 reads from
            // byte 10.
            var ptr = TabRowItem.Offset * 2;
            switch (TabRowItem.Type)
            {
                case "BOOL":
                case "USHORT":
                case "UINT16":
                    Val = BitConverter.ToUInt16(mb.Data, ptr).ToString();
                    break;
                case "DBIT":
                    // Only the four patterns of bits 6 and 7 are mapped, so 0x0040 shows "01". Any
                    // other word leaves Val at its previous value.
                    var db = BitConverter.ToUInt16(mb.Data, ptr);
                    switch (db)
                    {
                        case 0x0000:
                            Val = "00";
                            break;
                        case 0x0040:
                            Val = "01";
                            break;
                        case 0x0080:
                            Val = "10";
                            break;
                        case 0x00C0:
                            Val = "11";
                            break;
                    }
                    break;
                case "UCHAR":
                case "UINT8":
                    // Only the first byte of the word is read.
                    Val = mb.Data[ptr].ToString();
                    break;
                case "SHORT":
                case "INT16":
                    Val = BitConverter.ToInt16(mb.Data, ptr).ToString();
                    break;
                case "INT":
                    Val = BitConverter.ToInt32(mb.Data, ptr).ToString();
                    break;
                case "UINT":
                    Val = BitConverter.ToUInt32(mb.Data, ptr).ToString();
                    break;
                case "INT64":
                    Val = BitConverter.ToInt64(mb.Data, ptr).ToString();
                    break;
                case "UINT64":
                    Val = BitConverter.ToUInt64(mb.Data, ptr).ToString();
                    break;
                case "FLOAT":
                    // Without a precision attribute, floats show 7 decimals and doubles 12. With
                    // Precision 2, 1.5 shows as "1.50".
                    Val = BitConverter.ToSingle(mb.Data, ptr)
                        .ToString(!TabRowItem.HasPrecisionAttribute
                            ? $"F{7}"
                            : $"F{TabRowItem.Precision}");
                    break;
                case "DOUBLE":
                    Val = BitConverter.ToDouble(mb.Data, ptr)
                        .ToString(!TabRowItem.HasPrecisionAttribute
                            ? $"F{12}"
                            : $"F{TabRowItem.Precision}");
                    break;
                case "DATETIME":
                    // The value is taken as DateTime ticks. Out-of-range ticks make the
                    // constructor throw, and the cell then shows "Invalid value".
                    var dt = BitConverter.ToInt64(mb.Data, ptr);
                    try
                    {
                        Val = new DateTime(dt).ToString("HH:mm:ss.fff dd.MM.yyyy");
                    }
                    catch
                    {
                        Val = "Invalid value";
                    }
                    break;
                case "STRING64":
                    // Up to 64 bytes are decoded as UTF-8 and the trailing NUL padding is trimmed.
                    Val = Encoding.UTF8.GetString(mb.Data.Skip(ptr).Take(64).ToArray()).TrimEnd('\0');
                    break;
                default:
                    // An unknown type name is reported through the table's error manager and
                    // leaves Val unchanged.
                    Owner.Owner.ErrorManager.ErrorUpdateTimer(
                        string.Format(Resources.Type0NotSuppoted, TabRowItem.Type));
                    break;
            }
        }
    }

    internal class TableButtonItemValue : TableItemValue
    {
        public string Text => TabRowItem.UiElementText;

        public TableButtonItemValue(TableItem owner, TabRowItem item) : base(owner, item)
        {
        }

        public void Click()
        {
            // RegionIdx indexes the table's region list directly, and the item's offset is added
            // to that region's address.
            var region = Owner.Owner.Table.Regions[TabRowItem.RegionIdx];
            var addr = region.Addr + TabRowItem.Offset;
            // 1 is sent twice: first as a word through the client, then as the byte pair 0x00 0x01
            // through the connection.
            Owner.Owner.Terminal.Connection.Client.WriteWord(addr, 1);
            var ret = Owner.Owner.Terminal.Connection.WriteMemory(addr, new byte[] { 0x00, 0x01 });
        }
    }
}
