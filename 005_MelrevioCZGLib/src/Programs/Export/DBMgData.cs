using Melrevio.CZGLib.LZG;
using System.Windows;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.Json;
using Melrevio.CZGLib.LZG.Complexes;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG.Desktops;
using Melrevio.CZGLib.IEC61850Model;
using IEC61850.IEC61850ed1;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CZGLib.LZG2.Settings;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Signals;
using IEC61850.ICD;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.AltFXtension;
using Melrevio.CZGLib.LZG2.RelaySchemes;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.CZGLib.LZG2.Protects.OscillogramProcessing;
using IEC61850TreeModel;

namespace Melrevio.CZGLib.Programs.Export
{
}
namespace Melrevio.CZGLib.Export
{

}
