/*
 * Edits switch parameters in a dialog that runs in one of two modes, chosen at construction. In
 * ResourceInTestMode the Shown handler fills three phase rows in the test grid, each starting at
 * 100, and TestSettings reads or writes their percent cells. In the reset mode the Term setter
 * builds one checkbox row per device switch, and after a confirmation the OK handler copies the
 * ticks back to those switches. Row i of the reset grid pairs with DeviceSwitches[i], and the OK
 * handler relies on that pairing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.Switch;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGForms.Utils;
using Melrevio.Common;
using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Switch
{
    public partial class SwitchParamsForm : Form
    {
        private Terminal m_Term;

        public Terminal Term
        {
            get { return m_Term; }

            set
            {
                // Assigning the same terminal again returns early, so ticks already made in the
                // grid are not wiped by a rebuild.
                if (m_Term == value)
                {
                    return;
                }

                m_Term = value;

                // The rebuild starts from an empty grid, and a null terminal leaves it empty. Each
                // row gets the switch name and an unticked box, in DeviceSwitches order.
                dataGridViewResetState.Rows.Clear();
                if (m_Term != null)
                {
                    foreach (ArmDeviceSwitch sw in m_Term.SwitchManager.DeviceSwitches)
                    {
                        dataGridViewResetState.Rows.Add(new object[] { sw.CZGSwitch.Name, false });
                    }
                }
            }
        }
        private const int PercentMinValue = 0;
        private const int PercentMaxValue = 100;

        /// <summary>
        /// Column 1 of the test grid holds the percent; ColumnName at 0 is read-only.
        /// </summary>
        private const int ColIndexPercent = 1;

        private SwitchParamsFormMode _mode;

        public double[] TestSettings
        {
            get
            {
                // The result has one value per grid row, parsed from the text of the percent cell;
                // a grid with no rows yields an empty array.
                double[] result = new double[dataGridViewTestSettings.Rows.Count];
                for (int i = 0; i < dataGridViewTestSettings.Rows.Count; i++)
                {
                    result[i] = DataParser.ParseDouble(dataGridViewTestSettings.Rows[i].Cells[ColIndexPercent].Value.ToString());
                }

                return result;
            }
            set
            {
                // A null array is ignored. Entries beyond the row count are dropped, and rows
                // beyond the array length keep their values. Rows exist only after the Shown
                // handler runs, so values set earlier find no rows to fill.
                if (value != null)
                {
                    for (int i = 0; i < dataGridViewTestSettings.Rows.Count; i++)
                    {
                        if (i < value.Length)
                        {
                            dataGridViewTestSettings.Rows[i].Cells[ColIndexPercent].Value = value[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The mode defaults to ResourceInTestMode and stays fixed for the life of the form; both
        /// the OK and Shown handlers branch on it.
        /// </summary>
        public SwitchParamsForm(SwitchParamsFormMode mode = SwitchParamsFormMode.ResourceInTestMode)
        {
            InitializeComponent();
            _mode = mode;
        }



        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no terminal the click sets no DialogResult, and buttonOK has none in the
            // designer, so the dialog stays open.
            if (Term != null)
            {
                if (_mode == SwitchParamsFormMode.SwithcReset)
                {
                    //Проверяем наличие взведенных переключателей
                    List<ArmDeviceSwitch> switches = m_Term.SwitchManager.DeviceSwitches;
                    // Each switch's row is found by its index in the list. If no box is ticked,
                    // the dialog closes as Cancel without asking.
                    if (!switches.Any(sw => Convert.ToBoolean(dataGridViewResetState.Rows[switches.IndexOf(sw)].Cells[1].Value)))
                    {
                        DialogResult = DialogResult.Cancel;
                        return;
                    }

                    // IsResetState is written for every switch, from its row's tick, only after a
                    // Yes, so a No leaves all switches unchanged.
                    if (Common.Common.ShowInfoYesNo(Resources.RequestContinue) == DialogResult.Yes)
                    {
                        for (int i = 0; i < Term.SwitchManager.DeviceSwitches.Count; i++)
                        {
                            m_Term.SwitchManager.DeviceSwitches[i].IsResetState = Convert.ToBoolean(dataGridViewResetState.Rows[i].Cells[1].Value);
                        }

                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        DialogResult = DialogResult.Cancel;
                    }
                }
                else if (_mode == SwitchParamsFormMode.ResourceInTestMode)
                {
                    // Test mode closes as OK without touching the terminal.
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private  void dataGridViewTestSettings_CellValidating(
            object sender, 
            DataGridViewCellValidatingEventArgs e)
        {
            double num = 0.0;
            if (e.ColumnIndex != ColIndexPercent)
            {
                return;
            }

            // Only the percent column is checked. The accepted range is 0 to 100 inclusive: "100"
            // passes, while "100.5", "-1" or text that does not parse fails.
            if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out num) || ((num < PercentMinValue || (num > PercentMaxValue))))
            {
                // The edit is rolled back and an error naming both bounds is shown; e.Cancel keeps
                // the grid on the cell.
                dataGridViewTestSettings.CancelEdit();
                Common.Common.ShowError(string.Format(Properties.Resources.ValueMustBeInRange,
                    PercentMinValue.ToString(),
                    PercentMaxValue.ToString()));
                e.Cancel = true;
            }
        }

        private void SwitchParamsForm_Shown(object sender, EventArgs e)
        {
            // Each phase row starts at 100 percent and is labelled with the phase name plus A, B
            // or C.
            if (_mode == SwitchParamsFormMode.ResourceInTestMode)
            {
                dataGridViewTestSettings.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchPhaseName + "A", 100.0 , false});
                dataGridViewTestSettings.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchPhaseName + "B", 100.0 , false});
                dataGridViewTestSettings.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchPhaseName + "C", 100.0 , false});
                gbTestMode.Visible = true;
            }
            else
            {
                gbTestMode.Visible = false;
            }

            // Exactly one group box is shown, and both are docked to fill, so the visible one
            // takes the whole area.
            gbSwitchResetSate.Visible = !gbTestMode.Visible;
            gbSwitchResetSate.Dock = gbTestMode.Dock = DockStyle.Fill;
        }
    }
}
