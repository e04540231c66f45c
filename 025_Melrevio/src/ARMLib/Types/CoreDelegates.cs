using Melrevio.ARMLib.Terminals;

namespace Melrevio.ARMLib.Classes
{
    // Events of Core: operations begin and end, messages, terminals' configurations loaded or updated,
    // a terminal about to be deleted.

    public delegate void CoreMessageEventHandler(object sender, CoreEventArgs e);

    public delegate void MessageEventHandler(object sender, MessageEventArgs e);

    public delegate void ConfigLoadedEventHandler(object sender, BaseTerminal terminal);

    public delegate void ConfigUpdatedEventHandler(object sender, BaseTerminal terminal);

    public delegate void BeforeDeleteTerminalEventHandler(object sender, BaseTerminal terminal);
}
