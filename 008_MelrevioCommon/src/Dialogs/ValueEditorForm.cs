/*
 * Modal dialog that asks for one value in a text box and checks it against the chosen Type before
 * OK may close it. The third and fourth constructor arguments play two roles. A string third
 * argument becomes the initial text and a positive int fourth becomes the maximum length, while
 * for number types the same objects are the limits tested by InRange. Setting Type afterwards can
 * fill an empty box with the lower limit. Value parses the text according to Type, and
 * ValidateInput uses it to decide whether OK closes the form or a warning keeps the dialog open.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Melrevio.Common.Properties;

namespace Melrevio.Common.Dialogs
{
    /// <summary>
    /// Диалог ввода одного значения. Конструктор: описание (заголовок окна), подпись поля, третий и
    /// четвёртый параметры - для чисел нижняя и верхняя границы, для строк начальный текст и наибольшая
    /// длина (null - без ограничения). По OK введённое проверяется по Type; неверное значение не
    /// закрывает окно.
    /// </summary>
    public class ValueEditorForm : Form
    {
        /// <summary>
        /// AnyValue, String and STRING accept any text, and NoNullString requires non-blank text.
        /// Integer and IntegerCount parse as int, and Numeric parses as double.
        /// </summary>
        public enum ValueType
        {
            AnyValue,
            String,
            STRING,
            NoNullString,
            Integer,
            IntegerCount,
            Numeric
        }

        private readonly Label _lblCaption;
        private readonly TextBox _txtBxValue;
        private readonly object _min;
        private readonly object _max;

        public ValueEditorForm(string description, string caption, object minOrValue, object max)
        {
            Text = description ?? string.Empty;
            _min = minOrValue;
            _max = max;
            _lblCaption = new Label { Text = caption ?? string.Empty, AutoSize = true, Left = 12, Top = 12 };
            _txtBxValue = new TextBox { Left = 12, Top = 34, Width = 300 };
            // OK has no DialogResult of its own, so pressing it does not close the form. The Click
            // handler sets OK only after ValidateInput passes.
            var btnOk = new Button { Text = Resources.ButtonText_Ok, Left = 156, Top = 66, DialogResult = DialogResult.None };
            var btnCancel = new Button { Text = Resources.ButtonText_Cancel, Left = 237, Top = 66, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) => { if (ValidateInput()) DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { _lblCaption, _txtBxValue, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(324, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            if (minOrValue is string text) _txtBxValue.Text = text;
            // A zero, a negative number or any non-int value leaves MaxLength at its default.
            if (max is int maxLength && maxLength > 0) _txtBxValue.MaxLength = maxLength;
        }

        private ValueType _type = ValueType.AnyValue;

        public ValueType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                // Example: new ValueEditorForm(d, c, 1, 10) followed by Type = Integer puts "1" in
                // the empty box. A string minOrValue has already filled the box, so it is kept.
                if (IsNumber && _min != null && _txtBxValue.Text.Length == 0)
                    _txtBxValue.Text = Convert.ToString(_min, CultureInfo.CurrentCulture);
            }
        }

        private bool IsNumber => _type == ValueType.Integer || _type == ValueType.IntegerCount || _type == ValueType.Numeric;

        /// <summary>
        /// Введённое значение: int для целых, double для чисел, строка для остальных типов.
        /// </summary>
        public object Value
        {
            get
            {
                string text = _txtBxValue.Text;
                switch (_type)
                {
                    case ValueType.Integer:
                    case ValueType.IntegerCount:
                        int i;
                        // NumberStyles.Integer allows only an optional sign and surrounding
                        // spaces. A failed parse gives null, which ValidateInput reports as
                        // incorrect data.
                        return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out i) ? (object)i : null;
                    case ValueType.Numeric:
                        double d;
                        return TryParseNumber(text, out d) ? (object)d : null;
                    default:
                        return text;
                }
            }
            set { _txtBxValue.Text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty; }
        }

        /// <summary>
        /// Example: "3,5" and "3.5" both give 3.5, because the comma becomes a point before the
        /// text is parsed with the invariant culture.
        /// </summary>
        private static bool TryParseNumber(string text, out double value)
        {
            // Дробная часть вводится и через запятую, и через точку.
            return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private bool ValidateInput()
        {
            string text = _txtBxValue.Text;
            bool valid;
            switch (_type)
            {
                case ValueType.NoNullString:
                    valid = text.Trim().Length > 0;
                    break;
                case ValueType.Integer:
                case ValueType.IntegerCount:
                case ValueType.Numeric:
                    object value = Value;
                    // The result is widened to double, so int and double input share one range
                    // check.
                    valid = value != null && InRange(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    valid = true;
                    break;
            }
            if (!valid)
            {
                // The range message with both limits is used only for numeric types when both
                // limits are set. Otherwise the generic incorrect-data text appears, with the
                // dialog title as its caption.
                MessageBox.Show(this, IsNumber && _min != null && _max != null
                        ? string.Format(CultureInfo.CurrentCulture, "{0}: {1} - {2}", Resources.Melrevio_ARM_OutOfRange, _min, _max)
                        : Resources.Melrevio_ARM_StrIncorrectData, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtBxValue.Focus();
            }
            return valid;
        }

        private bool InRange(double value)
        {
            // String limits are skipped because for string types they carry the initial text, and
            // a null limit leaves that side open. Example: with min 0 and max 100, input 150 fails
            // the second test.
            if (_min != null && !(_min is string) && value < Convert.ToDouble(_min, CultureInfo.InvariantCulture)) return false;
            if (_max != null && !(_max is string) && value > Convert.ToDouble(_max, CultureInfo.InvariantCulture)) return false;
            return true;
        }
    }
}
