/*
 * Shows the report text of a McfReport in a read-only, non-wrapping text box and saves that text
 * on request. Setting Report replaces the text, or empties it when the report is null. The Save
 * button offers a .txt file named with the current time and writes the text box contents as they
 * are.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Melrevio.ARMLib.OscillFS;

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Shows the fault-location (ОМП) report of an oscillogram (McfReport.GetReportStrings) and saves it
    /// as a text file "Отчет по ОМП от &lt;date&gt;.txt".
    /// </summary>
    public class ReportMcfForm : Form
    {
        private readonly TextBox textBoxReport = new TextBox
        {
            Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false
        };

        private McfReport m_Report;

        public ReportMcfForm()
        {
            Text = "Отчет ОМП";
            var toolStrip = new ToolStrip();
            var toolStripButtonSave = new ToolStripButton("Сохранить");
            toolStripButtonSave.Click += toolStripButtonSave_Click;
            toolStrip.Items.Add(toolStripButtonSave);
            Controls.Add(textBoxReport);
            Controls.Add(toolStrip);
            Width = 500;
            Height = 500;
        }

        /// <summary>
        /// The report shown; setting it fills the text.
        /// </summary>
        public McfReport Report
        {
            get { return m_Report; }
            set
            {
                m_Report = value;
                textBoxReport.Text = m_Report == null ? string.Empty : m_Report.GetReportStrings();
            }
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "*.txt|*.txt";
                // The time uses hyphens in place of colons, because Windows file names cannot
                // contain a colon.
                dialog.FileName = string.Format("Отчет по ОМП от {0}.txt", DateTime.Now.ToString("dd.MM.yyyy HH-mm-ss"));
                // A cancelled dialog writes nothing. An existing file chosen in the dialog is
                // overwritten by File.WriteAllText.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllText(dialog.FileName, textBoxReport.Text);
            }
        }
    }
}
