/*
 * Collects the source file path and the kinds of objects to import for a CZG import dialog,
 * exposing each choice as a property that reads and writes its control directly. Validating
 * handlers on the file box and the object group feed PerformControlValidation in the base form.
 * That method shows errors next to the labels and only cancels focus changes while DialogResult is
 * OK. Typing in the file box revalidates all visible children, and the base OnFormClosing
 * validates again when the dialog is closed with OK.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;

namespace Melrevio.CzgServices.CZGImport
{
    public partial class ImportOptionsForm2 : ImportOptionsFormBase
    {
        /// <summary>
        /// Returns the raw text without trimming; only the validation below trims it before
        /// checking.
        /// </summary>
        public string FileName
        {
            get { return txtBxFileName.Text; }
            set { txtBxFileName.Text = value; }
        }

        public bool ImportTerminalBlock
        {
            get { return terminalBlockCheckBox.Checked; }
            set { terminalBlockCheckBox.Checked = value; }
        }

        public bool ImportAnalogInputs
        {
            get { return analogInputsCheckBox.Checked; }
            set { analogInputsCheckBox.Checked = value; }
        }

        public bool ImportBlocks
        {
            get { return blocksCheckBox.Checked; }
            set { blocksCheckBox.Checked = value; }
        }

        public bool ImportProtectsAndDiscreteInputs
        {
            get { return chkBxProtectsAndDiscreteInputs.Checked; }
            set { chkBxProtectsAndDiscreteInputs.Checked = value; }
        }

        public bool ImportMatrix
        {
            get { return matrixCheckBox.Checked; }
            set { matrixCheckBox.Checked = value; }
        }

        #region Designer Stuff
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportOptionsForm2()
        {
            InitializeComponent();
        }

        private void button1_Click(Object sender, EventArgs e)
        {
            // The path is copied only when the user confirms, so cancelling leaves the current
            // text untouched.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtBxFileName.Text = openFileDialog1.FileName;
        }

        private void linkLblSelectAll_LinkClicked(object sender, 
                                                  LinkLabelLinkClickedEventArgs e)
        {
            // Only CheckBox controls directly inside the group box are changed, so the link labels
            // and the caption label are skipped.
            grpBxImportObjects.Controls.OfType<CheckBox>().Each(x => x.Checked = true);
        }

        private void linkLblDeselectAll_LinkClicked(object sender, 
                                                    LinkLabelLinkClickedEventArgs e)
        {
            grpBxImportObjects.Controls.OfType<CheckBox>().Each(x => x.Checked = false);
        }

        private void txtBxFileName_Validating(object sender, CancelEventArgs e)
        {
            // An empty returned string clears the error icon on lblChooseFile, and any other
            // string becomes its message; for example, "   " trims to empty and yields the
            // not-specified message.
            PerformControlValidation(txtBxFileName, lblChooseFile, e, txtBx =>
            {
                var text = (txtBx.Text ?? String.Empty).Trim();
                if (String.IsNullOrEmpty(text))
                {
                    return Properties.Resources.ImportOptionsForm2_ImportFileNotSpecified;
                }
                if (!System.IO.File.Exists(text))
                {
                    return Properties.Resources.ImportOptionsForm2_TheEnteredValueIsNotTheNameOfAnExistingFile;
                }
                return String.Empty;
            });
        }

        private void grpBxImportObjects_Validating(object sender, CancelEventArgs e)
        {
            // The form itself is passed as the control so the lambda can reach the group box; the
            // check passes if any single checkbox in the group is checked.
            PerformControlValidation(this, lblChooseComponents, e, form => 
                 form.grpBxImportObjects.Controls.OfType<CheckBox>().Any(x => x.Checked) 
                ? String.Empty
                : Properties.Resources.ImportOptionsForm2_ImportComponentsNotSelected);
        }

        private void txtBxFileName_TextChanged(object sender, EventArgs e)
        {
            // Revalidates every visible child on each text change, so the group box error is
            // refreshed too; the returned result is ignored here.
            ValidateData();
        }
        #endregion Designer Stuff
    }
}
