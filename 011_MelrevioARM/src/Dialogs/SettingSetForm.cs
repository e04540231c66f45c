using System;
using System.Windows.Forms;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
    /// <summary>
    /// Chooses which setting set (group of settings) of the terminal's configuration is to be the
    /// active one (MainForm.Layout, "write setting set").
    /// </summary>
    public class SettingSetForm : Form
    {
        private readonly ListBox listBoxSets = new ListBox { Dock = DockStyle.Fill };
        private Terminal term;
        private int startIndex = -1;

        public SettingSetForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 200);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(listBoxSets);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The terminal whose setting sets are listed; the active one is selected.</summary>
        public Terminal Term
        {
            get { return term; }
            set
            {
                term = value;
                Text = term.GetCaption();
                listBoxSets.Items.Clear();
                var sets = term.Config91.SettingSuiteList;
                for (int i = 0; i < sets.Count; i++)
                    listBoxSets.Items.Add(sets[i].Name);
                startIndex = sets.ActiveSettingsIndex;
                if (startIndex >= 0 && startIndex < listBoxSets.Items.Count)
                    listBoxSets.SelectedIndex = startIndex;
            }
        }

        /// <summary>The set chosen to be active.</summary>
        public UInt16 ActiveIndex
        {
            get { return (UInt16)Math.Max(listBoxSets.SelectedIndex, 0); }
        }

        /// <summary>Whether a set other than the active one was chosen.</summary>
        public bool IndexIsChanged()
        {
            return listBoxSets.SelectedIndex >= 0 && listBoxSets.SelectedIndex != startIndex;
        }
    }
}
