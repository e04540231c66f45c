/*
 * Dialog for choosing a file to import from and which parts of the configuration to import.
 * FileName and the two Allow properties read and write the text box and check boxes directly. The
 * file name is checked on every text change and on validation, and the check box group fails
 * validation when no import object is selected. The select-all and deselect-all links set every
 * check box in the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.CZGImport
{
	/// <summary>
	/// Окно Мастера импорта. Представляет собой форму, в которой 
	/// выбирается источник для импорта прибора, а также параметры,
	/// касающиеся импорта конфигурации.
	/// </summary>
    public partial class ImportConfigOptionsForm : ImportOptionsFormBase
    {
		/// <summary>
		/// Полное имя файла, из которого будет производиться импорт.
		/// </summary>
		public string FileName
		{
			// FileName never returns null, and assigning null clears the text box.
			get { return txtBxFileName.Text ?? string.Empty; }
			set { txtBxFileName.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// Можно / нельзя вычислять значения измерений блоков.
		/// </summary>
		public bool AllowCalculatedMeasurings
		{
			get { return chkBxCalculatedMeasurings.Checked; }
			set { chkBxCalculatedMeasurings.Checked = value; }
		}

	    public bool AllowChainsNames
	    {
			get { return chkBxChainsNames.Checked; }
			set { chkBxChainsNames.Checked = value; }
	    }

        public ImportConfigOptionsForm()
        {
            InitializeComponent();
            
            // Collects the check boxes created by InitializeComponent, so this loop must run after
            // it; controls in the group that are not check boxes are skipped.
            foreach (Control control in grpBxImportObjects.Controls)
            {
                if (control is CheckBox) _importObjectCheckBoxes.Add((CheckBox)control);
            }
        }

        private void buttonOpenDialog_Click(object sender, EventArgs e)
        {
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtBxFileName.Text = openFileDialog1.FileName;
        }

        private void grpBxImportObjects_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
			// The lambda returns an empty string when at least one import object is selected and
			// the no-data message otherwise, with lblChooseComponents passed along with it.
			this.PerformControlValidation(
				this,
				lblChooseComponents,
				e,
				form => form.IsAnyImportObjectSelected()
					? string.Empty
					: Resources.Validating_NoDataForImport);
        }

        private void txtBxFileName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            fileNameValidating(e);
        }

        private void txtBxFileName_TextChanged(object sender, EventArgs e)
        {
            // A text change has no CancelEventArgs, so null is passed and the file check runs on
            // each edit.
            fileNameValidating(null);
        }

        private void fileNameValidating(System.ComponentModel.CancelEventArgs сancelEventArgs)
        {
		    // A name passes only if File.Exists finds the file, which is false for an empty path
		    // or a directory.
		    this.PerformControlValidation(
		        txtBxFileName,
		        lblChooseFile,
		        сancelEventArgs,
		        txtBx => System.IO.File.Exists(txtBx.Text)
		                     ? string.Empty
		                     : Resources.ImportShkafInputTableOptionsForm_txtBxFileName_Validating_IncorrectFileName);
		}

        private void SetActionForCheckBox(bool action)
        {
            // Only direct child CheckBox controls of the group are changed, the same set the
            // constructor collects.
            List<CheckBox> checkBoxesList = grpBxImportObjects.Controls.OfType<CheckBox>().ToList<CheckBox>();
            foreach (var checkBox in checkBoxesList)
            {
                checkBox.Checked = action;
            }
        }

        private void linkLblSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetActionForCheckBox(true);
        }

        private void linkLblDeselectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetActionForCheckBox(false);
        }
    }
}
