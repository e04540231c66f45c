/*
 * Small modal dialogs that set a signal's value during emulation: one picks a two-position state
 * from 0 to 3, the other takes a floating-point analog value. Both take the current value in the
 * constructor, show it, and expose the result through Value for the caller to read after OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace LogicEditor
{
    /// <summary>
    /// Задание значения двухпозиционного сигнала при эмуляции: 0 (промежуточное), 1 (отключено),
    /// 2 (включено), 3 (неисправность).
    /// </summary>
    public class DPSignalValueDialog : Form
    {
        private readonly ComboBox comboBoxValue = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 12, Width = 220 };

        public DPSignalValueDialog(int value)
        {
            Text = "Значение двухпозиционного сигнала";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(250, 80);
            comboBoxValue.Items.AddRange(new object[] { "0 - промежуточное", "1 - отключено", "2 - включено", "3 - неисправность" });
            // A value outside 0..3, such as 7 or -1, opens with item 0 selected.
            comboBoxValue.SelectedIndex = value >= 0 && value <= 3 ? value : 0;
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 12, Top = 45 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 100, Top = 45 };
            Controls.AddRange(new Control[] { comboBoxValue, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Выбранное значение (0..3).
        /// </summary>
        public int Value => comboBoxValue.SelectedIndex;
    }

    /// <summary>
    /// Задание значения аналогового сигнала при эмуляции.
    /// </summary>
    public class AnalogSignalValueDialog : Form
    {
        private readonly TextBox textBoxValue = new TextBox { Left = 12, Top = 12, Width = 220 };
        /// <summary>
        /// Value reads this field: it starts as the constructor argument, and ButtonOkClick parses
        /// into it directly.
        /// </summary>
        private float value;

        public AnalogSignalValueDialog(float value)
        {
            this.value = value;
            Text = "Значение аналогового сигнала";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(250, 80);
            textBoxValue.Text = value.ToString(CultureInfo.CurrentCulture);
            // No DialogResult here, so the dialog closes only when ButtonOkClick accepts the text.
            var buttonOk = new Button { Text = "OK", Left = 12, Top = 45 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 100, Top = 45 };
            buttonOk.Click += ButtonOkClick;
            Controls.AddRange(new Control[] { textBoxValue, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Введенное значение.
        /// </summary>
        public float Value => value;

        // Значение принимается в текущей культуре или с точкой; иначе диалог остается открытым.
        private void ButtonOkClick(object sender, EventArgs e)
        {
            // Both TryParse calls write into the field itself; for example, "3.25" fails in a
            // comma culture and then parses invariantly as 3.25.
            if (float.TryParse(textBoxValue.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ||
                float.TryParse(textBoxValue.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show(this, "Введите число.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
