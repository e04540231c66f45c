/*
 * An about dialog that appends the product version to its label when shown and opens the file
 * named by its link label's text, or reports a missing file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Melrevio.Common;

namespace Melrevio.Gate.Forms
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var link = linkLabel1.Text;
            // The link text is treated as a local file path and must exist before being passed to
            // the shell; an empty or missing path goes to the error branch.
            if (!string.IsNullOrEmpty(link) && File.Exists(link))
            {
                var processStartInfo = new ProcessStartInfo(linkLabel1.Text);
                Process.Start(processStartInfo);
            }
            else
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_Main_FileNotFound, link);
            }
        }

        private void AboutForm_Shown(object sender, EventArgs e)
        {
            // Appends to the resource text, so the label's designed text acts as the prefix before
            // the version.
            label1.Text += Application.ProductVersion;
        }
    }
}
