/*
 * Property dialog for a signal element that edits only copies of the data: a name text box and a
 * drop-down of the offered signals. Imoses and Element can be assigned in either order, because
 * both setters call SelectSignal, so the selection is right once both are set. After OK, the
 * caller reads ElementName and Signal and applies them itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib.CZG2.Matrix;

namespace LogicEditor
{
    /// <summary>
    /// Свойства элемента-сигнала: имя элемента и сигнал ИМОС из списка. Элемент не меняется:
    /// вызывающий код берет ElementName и Signal после OK.
    /// </summary>
    public class SignalPropertiesForm : Form
    {
        private readonly TextBox textBoxName = new TextBox { Left = 12, Top = 28, Width = 300 };
        private readonly ComboBox comboBoxSignal = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 78, Width = 300 };
        private List<CzgImos2> imoses = new List<CzgImos2>();
        private SignalElement element;

        public SignalPropertiesForm()
        {
            Text = "Свойства сигнала";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(330, 150);
            var labelName = new Label { Text = "Имя элемента:", Left = 12, Top = 8, AutoSize = true };
            var labelSignal = new Label { Text = "Сигнал:", Left = 12, Top = 58, AutoSize = true };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 12, Top = 115 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 100, Top = 115 };
            Controls.AddRange(new Control[] { labelName, textBoxName, labelSignal, comboBoxSignal, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Сигналы, из которых выбирают (null - пустой список).
        /// </summary>
        public List<CzgImos2> Imoses
        {
            get { return imoses; }
            set
            {
                // A null list is replaced by an empty one so that SelectSignal's Contains call
                // never sees null.
                imoses = value ?? new List<CzgImos2>();
                comboBoxSignal.Items.Clear();
                // Items.AddRange takes object[], hence the Cast.
                comboBoxSignal.Items.AddRange(imoses.Cast<object>().ToArray());
                SelectSignal();
            }
        }

        /// <summary>
        /// Элемент, свойства которого показываются.
        /// </summary>
        public SignalElement Element
        {
            get { return element; }
            set
            {
                element = value;
                // A null element gives an empty name instead of failing.
                textBoxName.Text = value?.Name ?? string.Empty;
                SelectSignal();
            }
        }

        /// <summary>
        /// Returns the text exactly as typed, without trimming.
        /// </summary>
        public string ElementName => textBoxName.Text;

        /// <summary>
        /// Null when nothing is selected, for example when the element's signal is missing from
        /// Imoses.
        /// </summary>
        public CzgImos2 Signal => comboBoxSignal.SelectedItem as CzgImos2;

        private void SelectSignal()
        {
            // The element's signal is selected only if the list holds it by Contains equality;
            // otherwise the selection is cleared.
            comboBoxSignal.SelectedItem = element?.Signal != null && imoses.Contains(element.Signal) ? element.Signal : null;
        }
    }
}
