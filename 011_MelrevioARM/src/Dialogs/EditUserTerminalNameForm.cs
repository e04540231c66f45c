using System.Windows.Forms;
using Melrevio.ARMLib.Terminals;

namespace Melrevio.ARM
{
    /// <summary>
    /// Asks for the name the user gives a terminal in the tree (MainForm.TerminalNames, "set terminal name");
    /// starts with the terminal's current caption.
    /// </summary>
    public class EditUserTerminalNameForm : Form
    {
        private readonly TextBox textBoxName = new TextBox { Dock = DockStyle.Top };

        public EditUserTerminalNameForm(BaseTerminal terminal)
        {
            Text = terminal.GetCaption();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 60);
            textBoxName.Text = terminal.GetCaption();
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(textBoxName);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The name as entered, without surrounding spaces.</summary>
        public string EnteredName
        {
            get { return textBoxName.Text.Trim(); }
        }
    }
}
