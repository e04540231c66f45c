using System;
using System.Globalization;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Edits the generic digital filter (UDF, LZG function 14) of a calculated chain: gain G, A0
    /// and up to 20 numerator (n, b) and denominator (m, a) coefficient pairs. The form edits
    /// _copyData, a copy of the second operand's value; Apply writes it to the operand.
    /// </summary>
    public class UDFSettingsForm : Form
    {
        private const int MaxCoeffs = 20;
        private readonly TextBox tbG = new TextBox();
        private readonly TextBox tbA0 = new TextBox();
        private readonly NumericUpDown tbN = new NumericUpDown { Minimum = 0, Maximum = MaxCoeffs };
        private readonly NumericUpDown tbM = new NumericUpDown { Minimum = 0, Maximum = MaxCoeffs };
        private readonly DataGridView dgvNoms = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly DataGridView dgvDenoms = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly Label lblSamples = new Label { AutoSize = true };
        private CzgChainFunction2 _function;

        /// <summary>
        /// The filter being edited (a copy of Function.Operands[1].Value).
        /// </summary>
        public UCFData _copyData = new UCFData();

        public UDFSettingsForm()
        {
            Text = "UDF";
            StartPosition = FormStartPosition.CenterParent;
            Width = 560;
            Height = 480;
            var top = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, AutoSize = true, Padding = new Padding(6) };
            top.Controls.Add(new Label { Text = "G", AutoSize = true }, 0, 0);
            top.Controls.Add(tbG, 1, 0);
            top.Controls.Add(new Label { Text = "A0", AutoSize = true }, 2, 0);
            top.Controls.Add(tbA0, 3, 0);
            top.Controls.Add(new Label { Text = "N", AutoSize = true }, 0, 1);
            top.Controls.Add(tbN, 1, 1);
            top.Controls.Add(new Label { Text = "M", AutoSize = true }, 2, 1);
            top.Controls.Add(tbM, 3, 1);
            top.Controls.Add(lblSamples, 0, 2);
            top.SetColumnSpan(lblSamples, 4);
            var grids = new SplitContainer { Dock = DockStyle.Fill };
            grids.Panel1.Controls.Add(dgvNoms);
            grids.Panel2.Controls.Add(dgvDenoms);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(grids);
            Controls.Add(top);
            Controls.Add(buttons);

            tbG.Validating += (s, e) => e.Cancel = !TryReadDouble(tbG, v => _copyData.G = v);
            tbA0.Validating += (s, e) => e.Cancel = !TryReadDouble(tbA0, v => _copyData.A0 = v);
            tbN.ValueChanged += (s, e) => { _copyData.SetNomCount((int)tbN.Value); BindGrids(); };
            tbM.ValueChanged += (s, e) => { _copyData.SetDenomCount((int)tbM.Value); BindGrids(); };
        }

        /// <summary>
        /// Samples per period of the working frequency (shown for the choice of coefficients).
        /// </summary>
        public int CountSamples
        {
            get { return _countSamples; }
            set { _countSamples = value; lblSamples.Text = "Samples per period: " + value.ToString(CultureInfo.CurrentCulture); }
        }
        private int _countSamples;

        /// <summary>
        /// The chain function whose second operand holds the filter. Setting it copies the filter
        /// into the form; a function without filter data starts from a new one.
        /// </summary>
        public CzgChainFunction2 Function
        {
            get { return _function; }
            set
            {
                _function = value;
                _copyData = (value?.Operands.Count > 1 ? value.Operands[1].Value as UCFData : null)?.Copy() ?? new UCFData();
                tbG.Text = _copyData.G.ToString(CultureInfo.CurrentCulture);
                tbA0.Text = _copyData.A0.ToString(CultureInfo.CurrentCulture);
                tbN.Value = Math.Min(_copyData.CoeffNoms.Count, MaxCoeffs);
                tbM.Value = Math.Min(_copyData.CoeffsDenoms.Count, MaxCoeffs);
                BindGrids();
            }
        }

        /// <summary>
        /// Writes the edited filter to the function's second operand.
        /// </summary>
        public void Apply()
        {
            _copyData.SetFunctionOperand2(_copyData.Copy(), Function.Operands[1]);
        }

        private void BindGrids()
        {
            dgvNoms.DataSource = null;
            dgvNoms.DataSource = _copyData.CoeffNoms;
            dgvDenoms.DataSource = null;
            dgvDenoms.DataSource = _copyData.CoeffsDenoms;
        }

        private static bool TryReadDouble(TextBox box, Action<double> apply)
        {
            double value;
            if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                MessageBox.Show(Resources.UDFSettingsForm_tbG_Validating_Вы_ввели_неверное_число_);
                return false;
            }
            apply(value);
            return true;
        }
    }
}
