using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Protects
{
}
