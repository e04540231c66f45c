/*
 * Lets a DataGridView cell hold several picks from a fixed list as one comma-separated string.
 * When editing starts, the cell copies its drop-down style and Items into the grid's editing
 * control and ticks each entry whose displayed text appears in the stored string. When the
 * drop-down closes, the control marks itself and the grid dirty, and the grid reads CheckedText
 * back as the formatted value. Clone carries the per-cell settings over, so a template cell passes
 * its list on to new rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.Common.Controls
{
    /// <summary>
    /// Grid cell edited with a CheckedComboBox: its value is the checked items joined by ", ".
    /// </summary>
    public class DataGridCheckComboBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// The selection the editor opens with.
        /// </summary>
        public string _value;

        public ComboBoxStyle ComboBoxStyleValue { get; set; } = ComboBoxStyle.DropDown;

        /// <summary>
        /// Entries offered in the editor. Clone adds the same item objects to the new cell's own
        /// list, so the two cells share the items but not the list.
        /// </summary>
        public List<object> Items { get; } = new List<object>();

        public override Type EditType => typeof(DataGridCheckComboBoxEditingControl);

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid has already created the editing control of EditType, so the cast holds. The
            // control can serve other cells too, so its list is cleared before it is refilled.
            var control = (DataGridCheckComboBoxEditingControl)DataGridView.EditingControl;
            control.DropDownStyle = ComboBoxStyleValue;
            control.Items.Clear();
            control.Items.AddRange(Items.ToArray());
            // _value takes precedence over Value when it is set. Example: a stored "A, B" splits
            // and trims to ["A", "B"], so items A and B are ticked and C is not. Matching is by
            // exact item text.
            var selected = (_value ?? Convert.ToString(Value) ?? string.Empty).Split(',').Select(x => x.Trim()).ToList();
            for (int i = 0; i < control.Items.Count; i++)
                control.SetItemChecked(i, selected.Contains(control.GetItemText(control.Items[i])));
        }

        public override object Clone()
        {
            var cell = (DataGridCheckComboBoxCell)base.Clone();
            cell._value = _value;
            cell.ComboBoxStyleValue = ComboBoxStyleValue;
            cell.Items.AddRange(Items);
            return cell;
        }
    }

    /// <summary>
    /// The CheckedComboBox hosted by DataGridCheckComboBoxCell while it is edited.
    /// </summary>
    public class DataGridCheckComboBoxEditingControl : CheckedComboBox, IDataGridViewEditingControl
    {
        public DataGridCheckComboBoxEditingControl()
        {
            CheckOnClick = true;
            // Closing the list counts as the end of a choice: the flag and NotifyCurrentCellDirty
            // make the grid treat the cell as changed, so it reads CheckedText when it commits.
            DropDownClosed += (s, e) =>
            {
                EditingControlValueChanged = true;
                EditingControlDataGridView?.NotifyCurrentCellDirty(true);
            };
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return CheckedText; }
            set { }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor => Cursors.Default;

        public bool RepositionEditingControlOnValueChange => false;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Only the key code is tested, so Up, Down and F4 stay with the control even with
            // modifiers held. Other keys go to the grid when the grid asks for them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Down:
                case Keys.Up:
                case Keys.F4:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => CheckedText;

        public void PrepareEditingControlForEdit(bool selectAll) { }
    }
}
