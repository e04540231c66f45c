// Part of Melrevio.Base, the maker's own library, written from its callers.
namespace Melrevio.Base
{
    /// <summary>
    /// A link to a terminal; each protocol's connection interface derives from it.
    /// </summary>
    public interface IConnection
    {
    }
}
