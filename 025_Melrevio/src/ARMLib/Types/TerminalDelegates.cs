namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>Asks the main form to rebuild a terminal's menu once its configuration files are in.</summary>
    public delegate void RefreshMenuElements(Terminal terminal);
}
