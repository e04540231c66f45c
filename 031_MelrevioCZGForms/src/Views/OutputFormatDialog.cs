/*
 * Lets the user choose a "before.after" number output format, either from a grid of preset
 * templates or manually with two counters. The outputFormat field holds the current choice and is
 * updated by cell clicks, counter changes, toggling manual mode and the OK button. The
 * OutputFormat setter normalizes its input and moves the controls to match. When isConfig4509 is
 * set, the grid, the manual check box and the before counter are hidden, and the form shrinks to
 * show only the after counter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.UUtils;

namespace Melrevio.CZGForms.Views
{
    public partial class OutputFormatDialog : Form
    {
        /// <summary>
        /// Number of grid columns; column j holds formats with j digits after the point.
        /// </summary>
        private const int maxDigits = 6;
        private bool isConfig4509;

        public OutputFormatDialog(bool config4509)
        {

            isConfig4509 = config4509;
            InitializeComponent();
            dgTemplates.Visible = cbManual.Visible = udBeforeP.Visible = !isConfig4509;


            if (!isConfig4509)
            {
                while (dgTemplates.Rows.Count > 0) dgTemplates.Rows.RemoveAt(0);
                while (dgTemplates.Columns.Count > 0) dgTemplates.Columns.RemoveAt(0);

                Enumerable.Range(0, maxDigits).ToList().ForEach(x =>
                    {

                        int j = dgTemplates.Columns.Add("", "");
                        dgTemplates.Columns[j].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    });
                dgTemplates.Rows.Add(4);
                for (int i = 0; i < 5; i++)
                    for (int j = 0; j < maxDigits; j++)
                    {
                        // Cell at column j, row i reads "(i+1).j", e.g. row 0 column 2 is "1.2";
                        // cells are read-only and greyed.
                        dgTemplates[j, i].Value = String.Format("{0}.{1}", i + 1, j);
                        dgTemplates[j, i].ReadOnly = true;
                        dgTemplates[j, i].Style.BackColor = SystemColors.Control;
                    }
            }
            else
            {
                // Shrinks the client area to 83 pixels high and moves the counter box to the top.
                this.ClientSize = new Size(this.ClientSize.Width,83);
                groupBox3.Location = new Point(8,0);
            }
        }

        private string outputFormat;
        public string OutputFormat
        {
            get
            {
                return outputFormat;
            }
            set
            {
                // The grid is searched with the raw value, not the normalized one; a match selects
                // that cell, turns manual mode off and returns.
                outputFormat = CalcMeasServices.NormalizeOutputFormat(value);
               
                    if (!isConfig4509)
                        for (int i = 0; i < dgTemplates.Columns.Count; i++)
                            for (int j = 0; j < dgTemplates.Rows.Count; j++)
                                if (dgTemplates[i, j].Value.ToString() == value)
                                {
                                    cbManual.Checked = udBeforeP.Enabled = udAfterP.Enabled = false;
                                    dgTemplates.CurrentCell = dgTemplates[i, j];
                                    dgTemplates[i, j].Selected = true;
                                    return;
                                }

                    // A value not in the grid, or any value when the flag is set, is parsed as
                    // "before.after", e.g. "2.3" gives 2 and 3; malformed input recurses with
                    // "1.0".
                    string[] tokens = outputFormat.Split('.');

                    int before = 0, after = 0;
                    if (tokens.Count() != 2 || !int.TryParse(tokens[0], out before) || !int.TryParse(tokens[1], out after))
                    {
                        OutputFormat = "1.0";
                        return;
                    }
                    cbManual.Checked = udBeforeP.Enabled = udAfterP.Enabled = true;
                    // udBeforeP accepts 1 to 10 and udAfterP 0 to 10, as set in the designer.
                    udBeforeP.Value = before;
                    udAfterP.Value = after;
               
                

            }
        }


        private void dgTemplates_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // A click stores the cell's text; a double-click also closes with OK.
            outputFormat = dgTemplates[e.ColumnIndex, e.RowIndex].Value.ToString();

        }

        private void dgTemplates_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void cbManual_CheckedChanged(object sender, EventArgs e)
        {
            if (!isConfig4509)
            {
                dgTemplates.Enabled = !cbManual.Checked;
                udBeforeP.Enabled = udAfterP.Enabled = cbManual.Checked;
                // Checking rebuilds the format from the counters; unchecking reselects the first
                // cell, "1.0".
                if (cbManual.Checked)
                    udBeforeP_ValueChanged(null, null);
                else
                {
                    dgTemplates.CurrentCell = dgTemplates[0, 0];
                    dgTemplates[0, 0].Selected = true;
                    outputFormat = dgTemplates.CurrentCell.Value.ToString();
                }
            }
        }

        private void udBeforeP_ValueChanged(object sender, EventArgs e)
        {

            // Counters 3 and 2 give "3.2".
            outputFormat = String.Format("{0}.{1}", udBeforeP.Value, udAfterP.Value);

        }

        private void dgTemplates_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab moves focus to the check box instead of stepping through cells.
            if (e.KeyCode != Keys.Tab || !dgTemplates.Focused)
                return;

            this.cbManual.Focus();
            e.Handled = true;

        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            // Takes the current cell when the selection moved without a click, e.g. with arrow
            // keys, since only CellClick updates outputFormat in grid mode.
            if (!isConfig4509 && dgTemplates.CurrentCell.Value != null && this.outputFormat != dgTemplates.CurrentCell.Value.ToString() && !cbManual.Checked)
                outputFormat = dgTemplates.CurrentCell.Value.ToString();
        }
    }
}
