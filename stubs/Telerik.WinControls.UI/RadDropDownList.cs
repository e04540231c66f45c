// Stand-in for Telerik UI for WinForms (not served by any registry): RadDropDownList is a ComboBox
// whose items are RadListDataItem (text shown, Value selected through SelectedValue).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;

namespace Telerik.WinControls.UI
{
    public class RadListDataItem
    {
        public RadListDataItem() { }

        public RadListDataItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class RadListDataItemCollection : IEnumerable<RadListDataItem>
    {
        private readonly ComboBox.ObjectCollection items;

        internal RadListDataItemCollection(ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public int Count => items.Count;
        public RadListDataItem this[int index] => (RadListDataItem)items[index];
        public void Add(RadListDataItem item) { items.Add(item); }
        public void AddRange(IEnumerable<RadListDataItem> range) { items.AddRange(range.Cast<object>().ToArray()); }
        public void Clear() { items.Clear(); }
        public IEnumerator<RadListDataItem> GetEnumerator() { return items.Cast<RadListDataItem>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// This stub derives from the WinForms ComboBox, so its Items hold the RadListDataItem objects
    /// themselves and show their Text through ToString. Telerik's RadDropDownList does not derive
    /// from ComboBox.
    /// </summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public RadDropDownList()
        {
            RootElement = new RadElement(this);
            Items = new RadListDataItemCollection(base.Items);
        }

        public RadElement RootElement { get; }

        public new RadListDataItemCollection Items { get; }

        public new RadDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public int DefaultItemsCountInDropDown
        {
            get { return MaxDropDownItems; }
            set { MaxDropDownItems = value; }
        }

        /// <summary>
        /// Value of the selected item; setting it selects the first item whose Value equals it, or
        /// nothing.
        /// </summary>
        public new object SelectedValue
        {
            get { return (SelectedItem as RadListDataItem)?.Value; }
            set { SelectedItem = Items.FirstOrDefault(x => Equals(x.Value, value)); }
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }
}
