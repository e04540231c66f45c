/*
 * Dialog in which the user ticks which settings reports to build. The check boxes start from the
 * flags in the ConfigReportTypes passed in, and ReportType reads them back as one combined flag
 * value.
 */
using System;
using System.Windows.Forms;
using Melrevio.CzgServices.Reports;

namespace Melrevio.ARM
{
    /// <summary>
    /// Диалог выбора отчёта по уставкам: сводный и/или полный.
    /// </summary>
    public class ConfigReportView : Form
    {
        private readonly CheckBox checkBoxSummary = new CheckBox { Text = "Сводный отчет", Left = 12, Top = 12, Width = 220 };
        private readonly CheckBox checkBoxFull = new CheckBox { Text = "Полный отчет", Left = 12, Top = 40, Width = 220 };

        public ConfigReportView(ConfigReportTypes defaultType)
        {
            Text = "Отчет по уставкам";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(250, 110);
            // A box is ticked only when every bit of its flag is present, so passing Summary |
            // Full ticks both boxes.
            checkBoxSummary.Checked = (defaultType & ConfigReportTypes.Summary) == ConfigReportTypes.Summary;
            checkBoxFull.Checked = (defaultType & ConfigReportTypes.Full) == ConfigReportTypes.Full;
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 82, Top = 72 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 163, Top = 72 };
            Controls.AddRange(new Control[] { checkBoxSummary, checkBoxFull, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>Выбранные отчёты.</summary>
        public ConfigReportTypes ReportType
        {
            get
            {
                // Example: both boxes ticked give Summary | Full. With neither ticked the result
                // is None, which the caller gets even after OK.
                return (checkBoxSummary.Checked ? ConfigReportTypes.Summary : ConfigReportTypes.None)
                       | (checkBoxFull.Checked ? ConfigReportTypes.Full : ConfigReportTypes.None);
            }
        }
    }
}
