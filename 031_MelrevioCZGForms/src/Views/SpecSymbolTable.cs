using System.Windows.Forms;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Small tool window with the special symbols names and formulas use (Δ √ ϕ ² ³, as
    /// SpecHelpers writes them, and a few more); a click copies the symbol to the clipboard. One
    /// window at a time; its place and size are kept in the settings.
    /// </summary>
    public class SpecSymbolTable : Form
    {
        private static readonly string[] Symbols = { "Δ", "√", "ϕ", "²", "³", "°", "Ω", "±", "≤", "≥", "≠", "∞", "α", "β", "µ", "·" };
        private static SpecSymbolTable instance;

        private SpecSymbolTable()
        {
            Text = "Symbols";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (var symbol in Symbols)
            {
                var button = new Button { Text = symbol, Width = 32, Height = 32 };
                button.Click += (s, e) => Clipboard.SetText(symbol);
                panel.Controls.Add(button);
            }
            Controls.Add(panel);
            Location = Settings.Default.SpecSymbolTable_Location;
            if (!Settings.Default.SpecSymbolTable_ClientSize.IsEmpty)
                ClientSize = Settings.Default.SpecSymbolTable_ClientSize;
            FormClosed += (s, e) =>
            {
                Settings.Default.SpecSymbolTable_Location = Location;
                Settings.Default.SpecSymbolTable_ClientSize = ClientSize;
                Settings.Default.Save();
                instance = null;
            };
        }

        /// <summary>Shows the window over the owner, or brings the open one to the front.</summary>
        public static void Display(IWin32Window owner)
        {
            if (instance == null)
            {
                instance = new SpecSymbolTable();
                instance.Show(owner);
            }
            else
                instance.Activate();
        }
    }
}
