using Melrevio.CZGLib.CZG2.Commands;
using Melrevio.CZGLib.CZG2.ECKMenu;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.CommandsGroups;
using Melrevio.CZGLib.LZG.MnemoScheme;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class IndicationMeasuringsLoadAlgorithm_5_0_0_2 : IndicationMeasuringsLoadAlgorithm_4_5_0_9
  {
  }
}
