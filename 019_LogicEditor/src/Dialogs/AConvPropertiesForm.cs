/*
 * Two property dialogs for logic elements, built in code: one edits a converter's maximum input
 * value, the other an analog constant's value. The caller assigns the element property before
 * showing the dialog, and the setter fills the control from that element. The new value is written
 * back into the same element only when OK succeeds; Cancel leaves the element untouched.
 */
using System;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    /// <summary>
    /// Свойства аналого-дискретного преобразователя: максимальное значение входа
    /// (от него зависит число выходов). Значение записывается в элемент по OK.
    /// </summary>
    public class AConvPropertiesForm : Form
    {
        /// <summary>
        /// With a Minimum of 1, the value written back is never below 1.
        /// </summary>
        private readonly NumericUpDown numericUpDownMaxInputValue = new NumericUpDown { Minimum = 1, Maximum = int.MaxValue, Left = 12, Top = 30, Width = 220 };
        private AConvElement aConvElement;

        public AConvPropertiesForm()
        {
            Text = "Свойства преобразователя";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(250, 100);
            var label = new Label { Text = "Максимальное значение входа:", Left = 12, Top = 10, AutoSize = true };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 12, Top = 65 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 100, Top = 65 };
            // The lambda writes into aConvElement, so AConvElement must be set before the dialog
            // can be confirmed.
            buttonOk.Click += (sender, e) => aConvElement.MaxInputValue = (int)numericUpDownMaxInputValue.Value;
            Controls.AddRange(new Control[] { label, numericUpDownMaxInputValue, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Редактируемый элемент.
        /// </summary>
        public AConvElement AConvElement
        {
            get { return aConvElement; }
            set
            {
                aConvElement = value;
                // NumericUpDown rejects a Value below Minimum, so an element holding 0 or a
                // negative number is shown as 1. A null value fails on value.MaxInputValue.
                numericUpDownMaxInputValue.Value = Math.Max(numericUpDownMaxInputValue.Minimum, value.MaxInputValue);
            }
        }
    }

    /// <summary>
    /// Свойства аналоговой константы: значение. Записывается в элемент по OK.
    /// </summary>
    public class AnalogConstantPropertiesForm : Form
    {
        private readonly TextBox textBoxValue = new TextBox { Left = 12, Top = 30, Width = 220 };
        private AnalogConstElement element;

        public AnalogConstantPropertiesForm()
        {
            Text = "Свойства аналоговой константы";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(250, 100);
            var label = new Label { Text = "Значение:", Left = 12, Top = 10, AutoSize = true };
            // No DialogResult here: ButtonOkClick closes the dialog only when the text parses.
            var buttonOk = new Button { Text = "OK", Left = 12, Top = 65 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 100, Top = 65 };
            buttonOk.Click += ButtonOkClick;
            Controls.AddRange(new Control[] { label, textBoxValue, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Редактируемый элемент.
        /// </summary>
        public AnalogConstElement Element
        {
            get { return element; }
            set
            {
                element = value;
                // Shown in the current culture so that the first parse attempt in ButtonOkClick
                // reads it back unchanged.
                textBoxValue.Text = value.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        // Число принимается в текущей культуре или с точкой; иначе диалог остается открытым.
        private void ButtonOkClick(object sender, EventArgs e)
        {
            double value;
            // With a comma decimal separator as the current culture, both "2,5" and "2.5" give
            // 2.5; the second form parses only through the invariant culture.
            if (double.TryParse(textBoxValue.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value) ||
                double.TryParse(textBoxValue.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                // Element must be set beforehand, or this assignment fails.
                element.Value = value;
                DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show(this, "Введите число.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
