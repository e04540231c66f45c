/*
 * Lets the user pick an SCL file and choose which kinds of data to import, then returns the
 * choices as a trimmed path and a flag set. Closing with OK is refused without any message while
 * the path is not an existing file or none of the GO, GI, DS and AP boxes is checked.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Melrevio.CZGLib.IEC61850Model;

namespace Melrevio.CzgServices.CZGImport
{
    /// <summary>
    /// SclFile import dialog.
    /// </summary>
    public partial class SCLImportForm : Form
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SCLImportForm()
        {
            InitializeComponent();
        }

        private void SCLImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The path is trimmed before the existence check, matching what FileName returns.
            if (DialogResult == DialogResult.OK && (!File.Exists(tbFileName.Text.Trim()) || noDataToImport))
                e.Cancel = true;
        }

        private bool noDataToImport
        {
            get { return !cbGO.Checked && !cbGI.Checked && !cbDS.Checked && !cbAP.Checked; }
        }

        /// <summary>
        /// Contains expression to be eveluated for enabling or disabling data objects.
        /// </summary>
        public SclImportFlags DataImportFlags
        {
            get
            {
                // Each checked box ORs in one flag; with DS and GO checked the result is DataSets
                // | GooseOut, and with none checked it stays 0.
                SclImportFlags flags = 0;

                if (cbDS.Checked)
                    flags |= SclImportFlags.DataSets;
                if (cbAP.Checked)
                    flags |= SclImportFlags.ConnectedAP;
                if (cbGI.Checked)
                    flags |= SclImportFlags.GooseIn;
                if (cbGO.Checked)
                    flags |= SclImportFlags.GooseOut;
                if (cbReports.Checked)
                    flags |= SclImportFlags.Reports;

                return flags;
            }
        }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName
        {
            get { return tbFileName.Text.Trim(); }
        }


        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog, and a chosen path is accepted only if that file
            // exists.
            using (var dlg = new OpenFileDialog { Filter = "SCL (ICD,IID,SSD,SCD,CID,SED)|*.cid; *.icd;*.iid;*.ssd;*.scd;*.sed" })
            {
                if (dlg.ShowDialog() == DialogResult.OK && File.Exists(dlg.FileName))
                    tbFileName.Text = dlg.FileName;
            }

        }

    }
}
