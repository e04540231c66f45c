using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2.Blocks.SV
{
}
