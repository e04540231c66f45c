using System.Windows;
using IEC61850.ICD;
using IEC61850.IEC61850ed1;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.Json;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.LZG2.Settings;
using Melrevio.CZGLib.LZG2.Signals;
using ProjectDataProvider;
using Melrevio.Common;

using System.IO.Compression;


namespace Melrevio.CZGLib.Export
{
}
