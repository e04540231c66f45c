using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CzgVerification;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Shown when a configuration about to be saved (or written to a terminal) has verification
    /// messages: lists them, lets the user pick the ones to resolve automatically and go on (OK)
    /// or stop (Cancel). Messages that have a resolver are ticked at first; a forced one stays
    /// ticked. OK is refused while a message that disables saving is not ticked for resolving.
    /// </summary>
    public class CzgWithVerificationErrorsSaveDialog : Form
    {
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, CheckBoxes = true };
        private readonly Button ok;
        private CzgConfigVerificationResult verificationResult;

        /// <param name="toTerminal">true when the configuration goes to a terminal, false when it is saved to a file.</param>
        public CzgWithVerificationErrorsSaveDialog(bool toTerminal)
        {
            Text = "Configuration verification";
            StartPosition = FormStartPosition.CenterParent;
            Width = 720;
            Height = 420;
            listView.Columns.Add("Level", 90);
            listView.Columns.Add("Message", 580);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok = new Button { Text = toTerminal ? "Write" : "Save", DialogResult = DialogResult.OK, Width = 90 };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(listView);
            Controls.Add(buttons);
            CancelButton = cancel;
            listView.ItemCheck += (s, e) =>
            {
                var message = (CzgConfigVerificationMessage)listView.Items[e.Index].Tag;
                // Only messages with a resolver can be ticked, and forced ones can't be unticked.
                if (message.ErrorResolver == null)
                    e.NewValue = CheckState.Unchecked;
                else if (message.Force)
                    e.NewValue = CheckState.Checked;
            };
            listView.ItemChecked += (s, e) => UpdateOk();
        }

        public CzgConfigVerificationResult VerificationResult
        {
            get { return verificationResult; }
            set
            {
                verificationResult = value;
                listView.Items.Clear();
                if (value != null)
                    foreach (var message in value.Messages)
                        listView.Items.Add(new ListViewItem(new[] { message.Level.ToString(), message.Text }) { Tag = message, Checked = message.ErrorResolver != null });
                UpdateOk();
            }
        }

        /// <summary>The ticked messages, whose resolvers the caller runs after OK.</summary>
        public IEnumerable<CzgConfigVerificationMessage> ResolvingErrors =>
            listView.Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => (CzgConfigVerificationMessage)i.Tag).Where(m => m.ErrorResolver != null).ToList();

        private void UpdateOk()
        {
            ok.Enabled = !listView.Items.Cast<ListViewItem>().Any(i => !i.Checked && ((CzgConfigVerificationMessage)i.Tag).DisableSaving);
        }
    }
}
