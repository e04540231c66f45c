using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class IndicationMeasuringsSaveAlgorithm_5_0_0_2 : IndicationMeasuringsSaveAlgorithm_4_5_0_9
  {
  }
}
