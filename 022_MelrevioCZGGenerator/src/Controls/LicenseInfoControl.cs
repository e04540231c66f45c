/*
 * User control that shows caption and value labels for one activated key in a two-column table
 * sized to its content. The properties read and write the value labels' text directly, so the
 * control holds no other state.
 */
using System.Globalization;
using System.Windows.Forms;

namespace Melrevio.CZGGenerator.Controls
{
    /// <summary>
    /// Сведения об одном активированном ключе: организация, ключ, редакция, функции, срок.
    /// </summary>
    public class LicenseInfoControl : UserControl
    {
        /// <summary>
        /// With two columns, each pair added by AddRow fills one row: the caption on the left and
        /// the value on the right.
        /// </summary>
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        private readonly Label _orgName = NewValueLabel();
        private readonly Label _regKey = NewValueLabel();
        private readonly Label _edition = NewValueLabel();
        private readonly Label _funcCodes = NewValueLabel();
        private readonly Label _validity = NewValueLabel();
        private readonly Label _daysLeft = NewValueLabel();
        private readonly Label _startDate = NewValueLabel();

        public LicenseInfoControl()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AddRow("Организация:", _orgName);
            AddRow("Ключ:", _regKey);
            AddRow("Редакция:", _edition);
            AddRow("Функции:", _funcCodes);
            AddRow("Срок действия, дней:", _validity);
            AddRow("Осталось дней:", _daysLeft);
            AddRow("Дата активации:", _startDate);
            Controls.Add(_table);
        }

        private static Label NewValueLabel() => new Label { AutoSize = true };

        /// <summary>
        /// Rows appear in the order of the AddRow calls in the constructor.
        /// </summary>
        private void AddRow(string caption, Label value)
        {
            _table.Controls.Add(new Label { AutoSize = true, Text = caption });
            _table.Controls.Add(value);
        }

        public string OrgName { get => _orgName.Text; set => _orgName.Text = value; }

        public string RegKey { get => _regKey.Text; set => _regKey.Text = value; }

        public string Edittion { get => _edition.Text; set => _edition.Text = value; }

        public string FuncCodes { get => _funcCodes.Text; set => _funcCodes.Text = value; }

        /// <summary>
        /// The number is kept as label text formatted in the current culture and parsed back on
        /// reading. The getter throws a FormatException unless the label holds a number, for
        /// example before the value has been set.
        /// </summary>
        public int Validity
        {
            get => int.Parse(_validity.Text, CultureInfo.CurrentCulture);
            set => _validity.Text = value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Uses the same text round trip as Validity: setting 30 shows "30", and reading parses it
        /// back to 30.
        /// </summary>
        public int DaysLeft
        {
            get => int.Parse(_daysLeft.Text, CultureInfo.CurrentCulture);
            set => _daysLeft.Text = value.ToString(CultureInfo.CurrentCulture);
        }

        public string StartDate { get => _startDate.Text; set => _startDate.Text = value; }
    }
}
