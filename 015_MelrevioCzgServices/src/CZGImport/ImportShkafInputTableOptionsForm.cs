/*
 * Handles the import options dialog's events. The browse button copies a chosen path into the file
 * box, and the two link labels check or clear every import check box the constructor gathered. Two
 * Validating handlers pass PerformControlValidation a rule that returns an error text, or an empty
 * string when the input is accepted.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.CZGImport
{
    public partial class ImportShkafInputTableOptionsForm : ImportOptionsFormBase
    {
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The text box changes only when the dialog returns OK, so cancelling keeps the
            // previous path.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtBxFileName.Text = openFileDialog1.FileName;
        }

        private void linkLblSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAllComponentsForImport(true);
        }

        private void linkLblDeselectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAllComponentsForImport(false);
        }

        private void txtBxFileName_Validating(object sender, CancelEventArgs e)
        {
            // Fails when no file exists at the typed path, which includes an empty box, and
            // reports the resource message at lblChooseFile.
            this.PerformControlValidation(txtBxFileName, lblChooseFile, e, 
                txtBx => !System.IO.File.Exists(txtBx.Text)
                                    ? Resources.ImportShkafInputTableOptionsForm_txtBxFileName_Validating_IncorrectFileName
                                    : string.Empty
                                );
        }

        private void grpBxImportObjects_Validating(object sender, CancelEventArgs e)
        {
            // Checks the whole form rather than the group box. When no import object is selected,
            // the error is placed at lblChooseComponents.
            this.PerformControlValidation(this, lblChooseComponents, e, form => 
                                                !form.IsAnyImportObjectSelected()
                                                ? Resources.Validating_NoDataForImport
                                                : string.Empty
                                            );
        }
    }
}
