using System.Windows.Forms;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
    public sealed partial class MainForm
    {
        /// <summary>
        /// Puts a terminal whose menu has just loaded into the terminals status window (MainForm.TerminalMenu), as
        /// MainForm.TerminalEvents does for a terminal that connects.
        /// </summary>
        private void UpdateTerminalsStatusForm(TerminalE3.Terminal terminal)
        {
            if (m_TerminalsStatusForm != null && terminal != null)
                m_TerminalsStatusForm.AddTerminal(terminal);
        }
    }
}
