using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class IndicationMeasuringsLoadAlgorithm_5_0_0_2 : IndicationMeasuringsLoadAlgorithm_4_5_0_9
  {
  }
}
