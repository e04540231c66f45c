using System.Drawing;
using System.Windows.Forms;

namespace LogicEditor
{
    /// <summary>
    /// Окно "О программе": название и версия запущенной программы (LogicSim, and the workstation
    /// shows it too). The Gate's AboutForm can't be referenced from here: 013 reaches this assembly
    /// through 035 and 031.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 90);
            var label = new Label { AutoSize = true, Location = new Point(12, 12), Text = Application.ProductName + " " + Application.ProductVersion };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(213, 55) };
            Controls.AddRange(new Control[] { label, ok });
            AcceptButton = CancelButton = ok;
        }
    }
}
