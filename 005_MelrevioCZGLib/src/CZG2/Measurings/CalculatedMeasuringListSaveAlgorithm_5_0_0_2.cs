using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class CalculatedMeasuringListSaveAlgorithm_5_0_0_2 : CalculatedMeasuringListSaveAlgorithm_4_5_0_9
  {
  }
}
