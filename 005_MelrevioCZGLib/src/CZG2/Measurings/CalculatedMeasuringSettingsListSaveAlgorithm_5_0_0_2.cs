using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class CalculatedMeasuringSettingsListSaveAlgorithm_5_0_0_2 : CalculatedMeasuringSettingsListSaveAlgorithm_4_5_0_9
  {
  }
}
