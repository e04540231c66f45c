using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class CalculatedMeasuringSettingsListLoadAlgorithm_5_0_0_2 : CalculatedMeasuringSettingsListLoadAlgorithm_4_5_0_9
  {
  }
}
