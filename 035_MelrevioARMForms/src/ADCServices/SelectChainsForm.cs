/*
 * Dialog for picking ADC chains. It lists only the CzgRealChain2 entries of the terminal's
 * Config91 chain list, in list order. SelectedPhases returns the ticked ones once the form has
 * closed, and SelectAll ticks every entry.
 */
namespace Melrevio.ARMForms.ADCServices
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG2.Chains;

    /// <summary>
    /// Выбор цепей АЦП для расчета коэффициентов и смещения нуля: the terminal's real (sensor)
    /// chains, checked ones are returned on OK.
    /// </summary>
    public class SelectChainsForm : Form
    {
        private readonly CheckedListBox _chainsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };

        public SelectChainsForm(Terminal terminal)
        {
            Text = "Выбор цепей";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 420);
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = Melrevio.Common.Properties.Resources.ButtonText_Cancel, DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Melrevio.Common.Properties.Resources.ButtonText_Ok, DialogResult = DialogResult.OK };
            // In a right-to-left flow the first control added sits rightmost, so Cancel appears to
            // the right of OK.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_chainsList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            _chainsList.DisplayMember = "FullNameWithIndex";
            // A null terminal or Config91 leaves the list empty; chains of any other class are
            // skipped by OfType.
            if (terminal != null && terminal.Config91 != null)
                foreach (var chain in terminal.Config91.ChainList.OfType<CzgRealChain2>())
                    _chainsList.Items.Add(chain);
        }

        /// <summary>
        /// Checked chains, in list order.
        /// </summary>
        public List<CzgChain2> SelectedPhases
        {
            // Each read returns a new list in list order, and the list is empty when nothing is
            // ticked.
            get { return _chainsList.CheckedItems.Cast<CzgChain2>().ToList(); }
        }

        /// <summary>
        /// Checks every chain.
        /// </summary>
        public void SelectAll()
        {
            // Only the entries already in the list are ticked; if the list is empty, nothing
            // happens.
            for (var i = 0; i < _chainsList.Items.Count; i++)
                _chainsList.SetItemChecked(i, true);
        }
    }
}
