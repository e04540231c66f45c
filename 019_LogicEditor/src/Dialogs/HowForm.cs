/*
 * A modal dialog that asks for a count from 1 to 1000; the caller reads HowValue after ShowDialog
 * returns OK.
 */
using System.Windows.Forms;

namespace LogicEditor
{
    /// <summary>
    /// Запрос количества (например, сколько строк вставить).
    /// </summary>
    public class HowForm : Form
    {
        /// <summary>
        /// The range 1..1000 bounds what HowValue can return, and the field starts at 1 so the
        /// minimum is offered by default.
        /// </summary>
        private readonly NumericUpDown numericUpDownHow = new NumericUpDown { Minimum = 1, Maximum = 1000, Value = 1, Left = 12, Top = 12, Width = 120 };

        public HowForm()
        {
            Text = "Количество";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(250, 80);
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 12, Top = 45 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 100, Top = 45 };
            Controls.AddRange(new Control[] { numericUpDownHow, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Введенное количество (не меньше 1).
        /// </summary>
        public int HowValue => (int)numericUpDownHow.Value;
    }
}
