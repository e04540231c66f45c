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
    }
}
