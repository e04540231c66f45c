/*
 * Hosts a NumericUpDown as a DataGridView editing control. The value is handed to and from the
 * grid as a whole-number string in the current culture. Each value change marks the grid's current
 * cell dirty, so the grid treats the edit as pending and commits it.
 */
using System;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// The editing control of NumericUpDownCell: a NumericUpDown hosted in the DataGridView.
    /// The cell sets Minimum, Maximum and Value when editing starts.
    /// </summary>
    public class NumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            // The text given to the grid is always Value formatted with "F0", so any fractional
            // part is rounded away in the cell text.
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
            // Convert.ToDecimal throws on text that is not a number, and assigning a Value outside
            // Minimum..Maximum throws ArgumentOutOfRangeException.
            set { Value = Convert.ToDecimal(value, System.Globalization.CultureInfo.CurrentCulture); }
        }

        public Cursor EditingPanelCursor => base.Cursor;

        public bool RepositionEditingControlOnValueChange => false;

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Value.ToString("F0", System.Globalization.CultureInfo.CurrentCulture);
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops the modifier bits, so Shift+Left or Ctrl+Home are kept by
            // the control just like the plain keys.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    // Every other key stays with the control only when the grid does not claim it.
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll) Select(0, Text.Length);
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            // The flag together with NotifyCurrentCellDirty tells the grid there is an uncommitted
            // change. The null check covers value changes made before the control is attached to a
            // grid.
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }
}
