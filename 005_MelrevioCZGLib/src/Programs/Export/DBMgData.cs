using Melrevio.CZGLib.LZG;
using System.Windows;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using IEC61850TreeModel;

namespace Melrevio.CZGLib.Programs.Export
{
}
namespace Melrevio.CZGLib.Export
{

}
