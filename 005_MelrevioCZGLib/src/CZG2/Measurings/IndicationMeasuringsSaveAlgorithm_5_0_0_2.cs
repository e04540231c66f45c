using Melrevio.CZGLib.CZG2.Commands;
using Melrevio.CZGLib.CZG2.ECKMenu;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.CommandsGroups;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class IndicationMeasuringsSaveAlgorithm_5_0_0_2 : IndicationMeasuringsSaveAlgorithm_4_5_0_9
  {
  }
}
