using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.Export;

namespace Melrevio.CzgServices.CZGImport
{
    public partial class CidImportOptionsForm : ImportOptionsFormBase
    {
        #region Поля и свойства
        public readonly bool AllowAddBlocks;
        public string CidFileName => txtBxFileName.Text; 
        public string SignalsFileName => textBoxSignalsDescription.Text; 
        /// <summary>
        /// Builds a flag set by OR-ing bits: both boxes checked give Goose | DataSetToReceive, and
        /// neither checked gives 0.
        /// </summary>
        public ImportItems AllowImportInputGoose => (ImportItems)((cbInputGoose.Checked ? (int)ImportItems.GooseIn : 0) | (cbDataSet.Checked ? (int)ImportItems.DataSet : 0));
        #endregion
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public CidImportOptionsForm(bool canAddBlocks = false)
        {
            InitializeComponent();

            AllowAddBlocks = canAddBlocks;

            // Collects every check box in the import group; any check box added to that group
            // later also becomes part of select-all, deselect-all and the selection check.
            foreach (Control control in grpBxImportObjects.Controls)
                if (control is CheckBox)
                    _importObjectCheckBoxes.Add((CheckBox)control);
        }

        #region Обработчики событий
        /// <summary>
        /// Обработчик события при нажатии на кнопку 'Выделить все'.
        /// </summary>
        /// <param name="sender"> Источник события. </param>
        /// <param name="e"> Данные события. </param>
        private void linkLblSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAllComponentsForImport(true);
        }

        /// <summary>
        /// Выделить все компоненты для импорта.
        /// </summary>
        /// <param name="_checked"> Выбраны. </param>
        public void SetAllComponentsForImport(bool _checked)
        {
            _importObjectCheckBoxes.ForEach(cb => cb.Checked = _checked);
        }

        /// <summary>
        /// Обработчик события при нажатии на кнопку 'Снять выделение'.
        /// </summary>
        /// <param name="sender"> Источник события. </param>
        /// <param name="e"> Данные события. </param>
        private void linkLblDeselectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAllComponentsForImport(false);
        }

        /// <summary>
        /// Обработчик события при нажатии на кнопку выбора CID-файла.
        /// </summary>
        /// <param name="sender"> Источник события. </param>
        /// <param name="e"> Данные события. </param>
        private void buttonOpenDialog_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                // Both .cid and .icd files are offered under one filter.
                dlg.Filter = "Cid, Icd|*.cid;*.icd";
                // The shared FileOk handler can cancel the choice, which keeps the dialog open.
                dlg.FileOk += OpenSaveDialogFileOk;
                if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName.Trim() != string.Empty)
                    txtBxFileName.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Обработчик события при нажатии на кнопку выбора файла описания сигналов.
        /// </summary>
        /// <param name="sender"> Источник события. </param>
        /// <param name="e"> Данные события. </param>
        private void buttonOpenDialogXml_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = "xml|*.xml";
                dlg.FileOk += OpenSaveDialogFileOk;
                if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName.Trim() != string.Empty)
                    textBoxSignalsDescription.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Событие 'Выбор файла подтвержден'.
        /// </summary>
        /// <param name="sender"> Источник события. </param>
        /// <param name="e"> Данные события. </param>
        public void OpenSaveDialogFileOk(object sender, CancelEventArgs e)
        {
            // Keeps the last name read, so an error message can report the file that was being
            // processed when it failed.
            object fileName = null;
            var dialog = sender as FileDialog;
            if (dialog == null)
                return;
            try
            {
                // Reading FileNames can throw, for example PathTooLongException; such an error is
                // caught below.
                var fileNames = dialog.FileNames;
                foreach (var fileString in fileNames)
                    fileName = Path.GetFileName(fileString);
            }
            catch (Exception err)
            {
                if (err is PathTooLongException)
                    MessageBox.Show(Resources.FilePathTooLong);
                else
                {
                    var fileOpeningError = Resources.FileOpeningError.TrimEnd('.');
                    MessageBox.Show(string.Concat(fileOpeningError, @" """, fileName ?? dialog.FileName, @"""."));
                }

                // Cancelling keeps the dialog open, so the user can choose another file.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Событие 'Проверка данных'.
        /// </summary>
        /// <param name="sender"> Источник события. </param>
        /// <param name="e"> Данные события. </param>
        private void ValidateInputs(object sender, CancelEventArgs e)
        {
            // Each call checks one input; the rules are applied in order and all receive the same
            // event arguments.
            this.PerformControlValidation(this, lblChooseComponents, e, 
                form => !form.IsAnyImportObjectSelected()
                ? Resources.Validating_NoDataForImport : string.Empty);

            // The device description file is always required and must exist on disk.
            this.PerformControlValidation(txtBxFileName, lblChooseFile, e, txtBx
                => !File.Exists(txtBx.Text) ? Resources.ImportShkafInputTableOptionsForm_txtBxFileName_Validating_IncorrectFileName : string.Empty);

            // The signal description file is required only when dataset import is checked, which
            // matches when its field is shown.
            this.PerformControlValidation(textBoxSignalsDescription, labelSignalSelect, e, txtBx
                => (cbDataSet.Checked && !File.Exists(txtBx.Text)) ? Resources.ImportShkafInputTableOptionsForm_txtBxFileName_Validating_IncorrectFileName : string.Empty);
        }

        /// <summary>
        /// Обработчик события при изменении флажка импорта наборов данных.
        /// </summary>
        /// <param name="sender"> Источник события. </param>
        /// <param name="e"> Данные события. </param>
        private void cbDataSet_CheckedChanged(object sender, EventArgs e)
        {
            // The signal file controls are shown only while dataset import is checked.
            labelSignalSelect.Visible = buttonOpenDialogXml.Visible = textBoxSignalsDescription.Visible = cbDataSet.Checked;
        }
        #endregion
        private void CidImportOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs only when the user confirms the import; the form passes the
            // closing event straight to ValidateInputs.
            if (DialogResult == DialogResult.OK)
                ValidateInputs(sender, e);
        }
    }
}
