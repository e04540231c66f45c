using System.Windows;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CZGLib.LZG2.Protects;
using ProjectDataProvider;
using Melrevio.Common;

using System.IO.Compression;


namespace Melrevio.CZGLib.Export
{
}
