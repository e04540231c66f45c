// Part of Melrevio.Base, the maker's own library, written from its callers.
namespace Melrevio.Base
{
    /// <summary>
    /// A terminal the programs open: its link and its configuration file.
    /// </summary>
    public interface ITerminal
    {
        IConnection IConnection { get; }
        string ConfigFileName { get; }
        string FullName { get; }
        void SaveConfigFile();
    }
}
