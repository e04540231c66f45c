/*
 * Loads the digital cabinet inputs in two passes. CreateElements adds one empty input per element
 * of the section through the list's Add, so each addition raises the added event. LoadElementData
 * then fills the name from parameter 0 and the terminal names from parameters 2 and 3, passing an
 * empty string as the last argument each time. Parameter 1 is not read.
 */
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
  /// <summary>
  /// Цифровые входы шкафа - начиная с версии 4.0.5.0 - добавлены спецификации цифровых входов
  /// </summary>
  internal class CzgDigitalCabinetInputListLoadAlgorithm_4_0_5_0 : CzgElementListComponentLoadAlgorithmBase<CzgDigitalCabinetInputList, CzgDigitalCabinetInput, CzgConfigBase>
  {
    #region Overrides of CzgComponentLoadAlgorithmBase<CzgDigitalCabinetInputList>

    protected override void CreateElements(IETALReader czgLoader, string componentName,
      CzgDigitalCabinetInputList component)
    {
      var czgDigitalInputShkafList = component;
      var count = czgLoader.GetElementsCount(componentName);
      for (var index = 0; index < count; index++)
      {
        czgDigitalInputShkafList.Add(new CzgDigitalCabinetInput());
      }
    }

    protected override void LoadElementData(IETALReader czgLoader,
      string componentName, string elementKey, CzgDigitalCabinetInput element)
    {
      element.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);
      element.Terminals.InputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 2,
        string.Empty);
      element.Terminals.OutputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 3,
        string.Empty);
    }

    #endregion
  }
}
