using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.Common.Controls
{
    /// <summary>
    /// Combo box whose drop-down is a list of check boxes; the text shows the checked items joined
    /// by ValueSeparator. DropDownClosed is raised when the check list closes.
    /// </summary>
    public class CheckedComboBox : ComboBox
    {
        private readonly CheckedListBox checkList = new CheckedListBox { BorderStyle = BorderStyle.None, IntegralHeight = false };
        private readonly ToolStripDropDown popup = new ToolStripDropDown { AutoClose = true, Padding = Padding.Empty };
        private bool checkListClosing;

        public CheckedComboBox()
        {
            popup.Items.Add(new ToolStripControlHost(checkList) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false });
            popup.Closed += (s, e) =>
            {
                checkListClosing = true;
                UpdateText();
                OnDropDownClosed(EventArgs.Empty);
                checkListClosing = false;
            };
            // Before the handle exists (items checked while the form is built) SetItemChecked updates the text itself.
            checkList.ItemCheck += (s, e) => { if (IsHandleCreated) BeginInvoke(new Action(UpdateText)); };
        }

        /// <summary>
        /// Text put between the checked items in the combo text.
        /// </summary>
        public string ValueSeparator { get; set; } = ", ";

        public bool CheckOnClick
        {
            get { return checkList.CheckOnClick; }
            set { checkList.CheckOnClick = value; }
        }

        public new CheckedListBox.ObjectCollection Items => checkList.Items;

        public CheckedListBox.CheckedItemCollection CheckedItems => checkList.CheckedItems;

        public void SetItemChecked(int index, bool value)
        {
            checkList.SetItemChecked(index, value);
            UpdateText();
        }

        public bool GetItemChecked(int index) => checkList.GetItemChecked(index);

        public CheckState GetItemCheckState(int index) => checkList.GetItemCheckState(index);

        /// <summary>
        /// The checked items joined by ValueSeparator.
        /// </summary>
        public string CheckedText => string.Join(ValueSeparator, checkList.CheckedItems.Cast<object>().Select(x => checkList.GetItemText(x)));

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            // The combo's own list is replaced by the check list.
            BeginInvoke(new Action(() =>
            {
                DroppedDown = false;
                var height = Math.Min(Math.Max(1, checkList.Items.Count), 12) * checkList.ItemHeight + 4;
                checkList.Size = new Size(Math.Max(Width, DropDownWidth), height);
                popup.Items[0].Size = checkList.Size;
                popup.Show(this, 0, Height);
                checkList.Focus();
            }));
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            // Only the closing of the check list is reported, not that of the combo's own list.
            if (checkListClosing) base.OnDropDownClosed(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index >= 0) { base.OnDrawItem(e); return; }
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, CheckedText, Font, e.Bounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        protected void UpdateText()
        {
            if (DropDownStyle == ComboBoxStyle.DropDownList) Invalidate();
            else Text = CheckedText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) popup.Dispose();
            base.Dispose(disposing);
        }
    }
}
