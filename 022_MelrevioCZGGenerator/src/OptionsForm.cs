/*
 * Options dialog with a fixed list of interface cultures and a compressed-save check box. Language
 * maps between culture names and the combo box index, SaveCzgCompressed exposes the check box
 * state, and the form keeps no other values.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Настройки программы: язык интерфейса и сжатие сохраняемых конфигураций.
    /// </summary>
    public class OptionsForm : Form
    {
        /// <summary>
        /// The order of this array matches the combo box items, so the same index means the same
        /// culture in both.
        /// </summary>
        private static readonly string[] Cultures = { "ru-RU", "en-US", "es-ES" };
        private readonly ComboBox comboBoxLanguages = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 12, Width = 260 };
        private readonly CheckBox checkBoxSaveCompressed = new CheckBox { Text = "Save compressed (*.czg)", Left = 12, Top = 44, Width = 260 };

        public OptionsForm()
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(284, 112);
            comboBoxLanguages.Items.AddRange(Cultures.Select(c => (object)(c + " " + System.Globalization.CultureInfo.GetCultureInfo(c).NativeName)).ToArray());
            comboBoxLanguages.SelectedIndex = 0;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 116, Top = 78 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 197, Top = 78 };
            Controls.AddRange(new Control[] { comboBoxLanguages, checkBoxSaveCompressed, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Culture name of the interface language, e.g. "ru-RU"; an unknown name leaves the selection as it is.</summary>
        public string Language
        {
            // With no selection (index -1), the first culture is returned.
            get { return Cultures[Math.Max(0, comboBoxLanguages.SelectedIndex)]; }
            set
            {
                // Only the language part before the first hyphen is compared, ignoring case. For
                // example, "en-GB" or "EN" selects "en-US", while null or "de-DE" matches nothing.
                int i = Array.FindIndex(Cultures, c => value != null && c.StartsWith(value.Split('-')[0], StringComparison.OrdinalIgnoreCase));
                if (i >= 0)
                    comboBoxLanguages.SelectedIndex = i;
            }
        }

        public bool SaveCzgCompressed
        {
            get { return checkBoxSaveCompressed.Checked; }
            set { checkBoxSaveCompressed.Checked = value; }
        }
    }
}
