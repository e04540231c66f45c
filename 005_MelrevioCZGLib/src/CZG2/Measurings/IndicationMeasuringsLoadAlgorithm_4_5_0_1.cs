/*
 * Loads mnemonic scheme measurings by the index in slot 6, with button index 0 every time.
 */
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм загрузки списка измерений версии 4.5.0.1
  /// </summary>
  class IndicationMeasuringsLoadAlgorithm_4_5_0_1 : IndicationMeasuringsLoadAlgorithm_4_1_1_0
  {
    #region Методы

    protected override void LoadMnemoMeasuring(IndicationMeasuringList component, IETALElementReader elementReader)
    {
      int mnemoMeasuringIndex = elementReader.ParameterAsInt(6);
      component.AddMnemoSchemeMeasuring(mnemoMeasuringIndex, 0);
    }

    #endregion

  }
}
