// Part of Melrevio.Base, the maker's own library, written from its callers.
namespace Melrevio.Base
{
    /// <summary>
    /// Kind of link to a terminal.
    /// </summary>
    public enum ConnectionType
    {
        Serial,
        Ethernet
    }
}
