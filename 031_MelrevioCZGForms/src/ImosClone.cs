/*
 * Modal dialog that collects a base name, a start number and a step for numbering. The start and
 * step are copied into public fields only when the form closes with OK. The name is read directly
 * from textBoxName.
 */
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Диалог группового именования: базовое имя и нумерация (начальный номер и шаг), которую
    /// вызывающий добавляет к имени, например "Bit_" с началом 1 и шагом 2 даёт Bit_1, Bit_3 ...
    /// </summary>
    public class ImosClone : Form
    {
        /// <summary>
        /// Что именуется диалогом.
        /// </summary>
        public enum ImosViewState
        {
            /// <summary>
            /// The only mode value; the form itself never reads Mode.
            /// </summary>
            ImosName
        }

        public TextBox textBoxName;
        private readonly NumericUpDown numUpDnStart;
        private readonly NumericUpDown numUpDnInc;

        /// <summary>
        /// Начальный номер и шаг нумерации, заполняются по OK.
        /// </summary>
        public int suffixStart = 1;
        public int suffixInc = 1;

        public ImosClone()
        {
            textBoxName = new TextBox { Dock = DockStyle.Top };
            // Field initializers run before the constructor body, so both spinners start at 1.
            // Step has a minimum of 1, so successive numbers always increase.
            numUpDnStart = new NumericUpDown { Dock = DockStyle.Top, Minimum = 0, Maximum = 99999, Value = suffixStart };
            numUpDnInc = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 99999, Value = suffixInc };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            // With Dock Top, the last control added ends up at the top, so these are added in
            // reverse. The result, top to bottom, is name label, name box, start label, start,
            // step label, step.
            Controls.Add(numUpDnInc);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Шаг" });
            Controls.Add(numUpDnStart);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Начальный номер" });
            Controls.Add(textBoxName);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Имя" });
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Width = 300;
            Height = 230;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            // On Cancel the fields keep their earlier values. The casts are exact because the
            // spinners show no decimal places.
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                suffixStart = (int)numUpDnStart.Value;
                suffixInc = (int)numUpDnInc.Value;
            };
        }

        public ImosViewState Mode { get; set; }
    }
}
