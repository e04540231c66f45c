using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace Melrevio.ARM
{
    /// <summary>Help / About: the program's product name, version and copyright.</summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            var info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            Text = "About " + info.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 100);
            var label = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = info.ProductName + "\n" + info.ProductVersion + "\n" + info.LegalCopyright
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
        }
    }
}
