using System;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Числовой ввод
    /// </summary>
    public class PropertiesViewNumericUpDown : PropertiesViewItem
    {
        private NumericUpDownCell m_ValueDataGridViewCellTemplate;

        protected override DataGridViewCell ValueDataGridViewCellTemplate
        {
            get { return m_ValueDataGridViewCellTemplate ?? (m_ValueDataGridViewCellTemplate = new NumericUpDownCell()); }
        }

        protected NumericUpDownCell ValueDataGridViewCell
        {
            get { return (NumericUpDownCell)base.ValueDataGridViewCell; }
        }

        public int Min
        {
            get { return ValueDataGridViewCell.Min; }
            set { ValueDataGridViewCell.Min = value; }
        }

        public int Max
        {
            get { return ValueDataGridViewCell.Max; }
            set { ValueDataGridViewCell.Max = value; }
        }

        public override object EmptyValue
        {
            get { return Min; }
        }
    }

    public class NumericUpDownCell : DataGridViewTextBoxCell
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public NumericUpDownCell()
        {
            Style.Format = "F0";
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            var editingControl = DataGridView.EditingControl as NumericUpDownEditingControl;
            if (editingControl == null) throw new InvalidCastException("EditingControl");

            editingControl.Minimum = Min;
            editingControl.Maximum = Max;
            editingControl.Value = Convert.ToInt32(Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public override Type EditType
        {
            get { return typeof(NumericUpDownEditingControl); }
        }

        public override object DefaultNewRowValue
        {
            get { return Min; }
        }

        public override object Clone()
        {
            var cell = base.Clone() as NumericUpDownCell;
            if (cell != null)
            {
                cell.Max = Max;
                cell.Min = Min;
            }
            return cell;
        }
    }
}
