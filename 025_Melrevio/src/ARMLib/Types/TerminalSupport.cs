using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;

namespace Melrevio.ARMLib
{
    /// <summary>
    /// A terminal screen that is told when its terminal gets a new configuration.
    /// </summary>
    public interface ITerminalSupport
    {
        void UpdateConfig(Terminal terminal, CzgConfigBase newconfig);

        /// <summary>The terminal the screen shows (MainForm.OpenForm sets it; FormList finds screens by it).</summary>
        Terminal Term { get; set; }
    }

    /// <summary>A screen of an E1 terminal (FormList and MainForm find it by its terminal).</summary>
    public interface ITerminalE1Support
    {
        TerminalE1 TermE1 { get; }
    }

    /// <summary>A screen that lists the terminals and is told when the list changes (MainForm.UpdateTerminalList).</summary>
    public interface ITerminalListSupport
    {
        void UpdateTerminalList(TerminalList terminalList);
    }
}
