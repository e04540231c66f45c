namespace Melrevio.CZGForms.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// Комбобокс
    /// </summary>
    public  class PropertiesViewComboBoxItem : PropertiesViewItem
    {
        private DataGridViewComboBoxCell m_ValueDataGridViewCellTemplate;

        protected override DataGridViewCell ValueDataGridViewCellTemplate => m_ValueDataGridViewCellTemplate
            ?? (m_ValueDataGridViewCellTemplate = new DataGridViewComboBoxCell
                {
                    DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox,
                });

        protected DataGridViewComboBoxCell ValueDataGridViewCell
        {
            get { return (DataGridViewComboBoxCell)base.ValueDataGridViewCell; }
        }

        public object DataSource
        {
            get { return ValueDataGridViewCell.DataSource; }
            set { ValueDataGridViewCell.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return ValueDataGridViewCell.DisplayMember; }
            set { ValueDataGridViewCell.DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return ValueDataGridViewCell.ValueMember; }
            set { ValueDataGridViewCell.ValueMember = value; }
        }

        public override bool ReadOnly
        {
            set
            {
                ValueDataGridViewCell.DisplayStyle = value ? DataGridViewComboBoxDisplayStyle.Nothing : DataGridViewComboBoxDisplayStyle.ComboBox;
                base.ReadOnly = value;
            }
            get
            {
                return base.ReadOnly;
            }
        }
    }
}
