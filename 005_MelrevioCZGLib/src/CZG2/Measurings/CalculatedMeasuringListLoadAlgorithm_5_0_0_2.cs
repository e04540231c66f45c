using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  class CalculatedMeasuringListLoadAlgorithm_5_0_0_2 : CalculatedMeasuringListLoadAlgorithm_4_5_0_9
  {
  }
}
