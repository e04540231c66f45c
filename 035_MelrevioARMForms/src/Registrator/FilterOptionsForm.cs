using System;
using System.Windows.Forms;

namespace Melrevio.ARMForms.Registrator
{
    /// <summary>
    /// Диалог настроек регистратора: сколько событий показывать на одной странице (RegistratorForm2
    /// reads MaxEvents after OK and applies it to every version-3 registrator).
    /// </summary>
    public class FilterOptionsForm : Form
    {
        private readonly NumericUpDown numericUpDownMaxEvents;

        public FilterOptionsForm()
        {
            Text = "Настройки";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 80);

            var label = new Label { Text = "Количество событий", AutoSize = true, Left = 10, Top = 14 };
            numericUpDownMaxEvents = new NumericUpDown { Left = 170, Top = 10, Width = 120, Minimum = 1, Maximum = int.MaxValue };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 130, Top = 45 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 215, Top = 45 };
            Controls.AddRange(new Control[] { label, numericUpDownMaxEvents, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Наибольшее число событий на странице; values below 1 are shown as 1.
        /// </summary>
        public int MaxEvents
        {
            get { return (int)numericUpDownMaxEvents.Value; }
            set { numericUpDownMaxEvents.Value = Math.Max(numericUpDownMaxEvents.Minimum, value); }
        }
    }
}
