// Stand-in for Telerik UI for WinForms (not served by any registry): RadCheckedListBox is a
// CheckedListBox whose items are ListViewDataItem; an item's CheckState follows its check box.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public class ListViewDataItem
    {
        internal RadCheckedListBox Owner;
        private ToggleState checkState;

        public ListViewDataItem() { }

        public ListViewDataItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public object Tag { get; set; }

        public ToggleState CheckState
        {
            get { return checkState; }
            set
            {
                checkState = value;
                Owner?.SyncCheck(this);
            }
        }

        internal void SetCheckState(ToggleState value)
        {
            checkState = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class ListViewDataItemCollection : IEnumerable<ListViewDataItem>
    {
        private readonly RadCheckedListBox owner;

        internal ListViewDataItemCollection(RadCheckedListBox owner)
        {
            this.owner = owner;
        }

        public int Count => owner.BaseItems.Count;
        public ListViewDataItem this[int index] => (ListViewDataItem)owner.BaseItems[index];

        public void Add(ListViewDataItem item)
        {
            item.Owner = owner;
            owner.BaseItems.Add(item, item.CheckState == ToggleState.On);
        }

        public void AddRange(IEnumerable<ListViewDataItem> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void Clear() { owner.BaseItems.Clear(); }
        public IEnumerator<ListViewDataItem> GetEnumerator() { return owner.BaseItems.Cast<ListViewDataItem>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RadCheckedListBox : CheckedListBox, ISupportInitialize
    {
        public RadCheckedListBox()
        {
            RootElement = new RadElement(this);
            Items = new ListViewDataItemCollection(this);
            CheckOnClick = true;
        }

        public RadElement RootElement { get; }

        internal ObjectCollection BaseItems => base.Items;

        public new ListViewDataItemCollection Items { get; }

        public new IEnumerable<ListViewDataItem> CheckedItems => base.CheckedItems.Cast<ListViewDataItem>();

        public ScrollState HorizontalScrollState
        {
            get { return HorizontalScrollbar ? ScrollState.AutoHide : ScrollState.AlwaysHide; }
            set { HorizontalScrollbar = value != ScrollState.AlwaysHide; }
        }

        /// <summary>
        /// Only On ticks the box here, so an Indeterminate item shows unchecked, and if its box was
        /// ticked, the ItemCheck that follows sets its CheckState to Off; Telerik's list item keeps
        /// Indeterminate as a state of its own.
        /// </summary>
        internal void SyncCheck(ListViewDataItem item)
        {
            var index = base.Items.IndexOf(item);
            if (index >= 0)
                SetItemChecked(index, item.CheckState == ToggleState.On);
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            (base.Items[ice.Index] as ListViewDataItem)?.SetCheckState(ice.NewValue == System.Windows.Forms.CheckState.Checked ? ToggleState.On : ToggleState.Off);
            base.OnItemCheck(ice);
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }
}
