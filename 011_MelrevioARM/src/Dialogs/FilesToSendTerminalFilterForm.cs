using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
    /// <summary>
    /// "Files to send": picks the terminals whose files go into the archive (the current one is
    /// checked) and whether offline terminals go in too (MainForm.Toolbar).
    /// </summary>
    public class FilesToSendTerminalFilterForm : Form
    {
        private readonly CheckedListBox listTerminals = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly CheckBox checkBoxOffline = new CheckBox { Dock = DockStyle.Bottom, Text = "Offline terminals too" };
        private List<Terminal> terminalList = new List<Terminal>();

        public FilesToSendTerminalFilterForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 300);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(listTerminals);
            Controls.Add(checkBoxOffline);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The terminal the command was given for; it starts checked.</summary>
        public Terminal CurrentTerm { get; set; }

        /// <summary>The terminals offered.</summary>
        public List<Terminal> TerminalList
        {
            get { return terminalList; }
            set
            {
                terminalList = value ?? new List<Terminal>();
                listTerminals.Items.Clear();
                foreach (var t in terminalList)
                    listTerminals.Items.Add(t.GetCaption(), t == CurrentTerm);
            }
        }

        /// <summary>The checked terminals.</summary>
        public List<Terminal> SelectedTerminals
        {
            get { return listTerminals.CheckedIndices.Cast<int>().Select(i => terminalList[i]).ToList(); }
        }

        /// <summary>Whether offline terminals' files go in too.</summary>
        public bool ForOffline
        {
            get { return checkBoxOffline.Checked; }
        }
    }
}
