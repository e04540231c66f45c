/*
 * Dialog that edits six numeric range limits in a two-column table of numbered labels and spin
 * boxes. The RangeLimits setter loads values into the boxes, and the getter builds a new
 * RangeLimitsItem from them. The caller therefore assigns RangeLimits before ShowDialog and reads
 * it after OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Edits the six range limits of a chain or a calculated measuring. The caller hands in a
    /// copy in RangeLimits and reads it back after OK.
    /// </summary>
    public class RangeLimitsForm : Form
    {
        private readonly NumericUpDown[] _limits = new NumericUpDown[6];

        public RangeLimitsForm()
        {
            Text = "Range limits";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            for (int i = 0; i < _limits.Length; i++)
            {
                // The bounds span the whole decimal range, so any value that converts to decimal
                // is accepted. DecimalPlaces only sets how many decimals are shown.
                _limits[i] = new NumericUpDown { DecimalPlaces = 3, Minimum = decimal.MinValue, Maximum = decimal.MaxValue, Width = 120 };
                // Row labels run 1 to 6, matching RangeLimit1 to RangeLimit6 and _limits indexes 0
                // to 5.
                table.Controls.Add(new Label { Text = (i + 1).ToString(CultureInfo.CurrentCulture), AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                table.Controls.Add(_limits[i], 1, i);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(table);
            Controls.Add(buttons);
            Width = 260;
            Height = 300;
        }

        /// <summary>
        /// The six limits, first to sixth.
        /// </summary>
        public RangeLimitsItem RangeLimits
        {
            get
            {
                // Each read builds a new RangeLimitsItem, so changing the returned object does not
                // touch the form.
                return new RangeLimitsItem
                {
                    RangeLimit1 = (double)_limits[0].Value,
                    RangeLimit2 = (double)_limits[1].Value,
                    RangeLimit3 = (double)_limits[2].Value,
                    RangeLimit4 = (double)_limits[3].Value,
                    RangeLimit5 = (double)_limits[4].Value,
                    RangeLimit6 = (double)_limits[5].Value
                };
            }
            set
            {
                // A null value sets all six boxes to 0. Limits is read at indexes 0 to 5, so it
                // must hold at least six entries. The (decimal) cast throws OverflowException for
                // NaN, infinity or a double beyond the decimal range.
                double[] limits = value?.Limits ?? new double[6];
                for (int i = 0; i < _limits.Length; i++)
                    _limits[i].Value = (decimal)limits[i];
            }
        }
    }
}
