using System.Windows.Forms;

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Asks in which format oscillograms are saved: COMTRADE as separate files (cfg/dat/hdr/inf) or one
    /// CFF file. CffSelectedFormat tells the choice after OK.
    /// </summary>
    public class SaveOscillogramFormatDialog : Form
    {
        private readonly RadioButton radioButtonComtrade = new RadioButton { Text = "COMTRADE (cfg, dat, hdr, inf)", Checked = true, Dock = DockStyle.Top };
        private readonly RadioButton radioButtonCff = new RadioButton { Text = "COMTRADE (cff)", Dock = DockStyle.Top };

        public SaveOscillogramFormatDialog()
        {
            Text = "Формат осциллограмм";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var panelControl = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            panelControl.Controls.Add(buttonOK);
            panelControl.Controls.Add(buttonCancel);
            Controls.Add(radioButtonCff);
            Controls.Add(radioButtonComtrade);
            Controls.Add(panelControl);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Width = 300;
            Height = 140;
        }

        /// <summary>
        /// True when the single-file CFF format is chosen.
        /// </summary>
        public bool CffSelectedFormat
        {
            get { return radioButtonCff.Checked; }
        }
    }
}
