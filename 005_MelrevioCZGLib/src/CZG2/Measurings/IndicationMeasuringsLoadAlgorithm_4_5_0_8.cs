using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм загрузки списка измерений версии 4.5.0.8
  /// </summary>
  class IndicationMeasuringsLoadAlgorithm_4_5_0_8 : IndicationMeasuringsLoadAlgorithm_4_5_0_1
  {
    #region Методы

    /// <summary>
    /// Slot 2 holds the button index, which is 0 when the slot is absent.
    /// </summary>
    protected override int GetButtonIndex(IETALElementReader elementReader)
    {
      return elementReader.ParameterAsInt(2, 0);
    }

    protected override void LoadMnemoMeasuring(IndicationMeasuringList component, IETALElementReader elementReader)
    {
      int mnemoMeasuringIndex = elementReader.ParameterAsInt(6);
      component.AddMnemoSchemeMeasuring(mnemoMeasuringIndex, GetButtonIndex(elementReader));
    }
    protected override void LoadECKMenuItemMeasuring(
      IndicationMeasuringList component,
      IETALElementReader elementReader,
      int buttonIndex)
    {
      int menuItemIndex = elementReader.ParameterAsInt(3);
      // Slot 3 is used as a zero-based index into ECKMenuItems with no adjustment, so a stored 0
      // is the first item. The value must address an existing item.
      component.AddECKMenuItemMeasuring(component.Owner.LZGConfig.ECKMenuItems[menuItemIndex], buttonIndex);
    }

    protected override void LoadECKCommandMeasuring(
      IndicationMeasuringList component,
      IETALElementReader elementReader,
      int buttonIndex)
    {
      // Unlike menu items, the command slot is 1-based: a stored 1 selects ECKCommands[0].
      int commandIndex = elementReader.ParameterAsInt(3) - 1;
      component.AddECKCommandMeasuring(component.Owner.LZGConfig.ECKCommands[commandIndex], buttonIndex);
    }

    protected override void LoadAnalogInput(IETALElementReader elementReader, IndicationAnalogInput analogInput)
    {
      // The names are assigned after the base load, so these values are the last ones written to
      // the name.
      base.LoadAnalogInput(elementReader, analogInput);

      analogInput.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
      analogInput.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
    }

    protected override void LoadProtectAnalogInput(
      IETALElementReader elementReader,
      IndicationProtectAnalogInput protectAnalogInput)
    {
      base.LoadProtectAnalogInput(elementReader, protectAnalogInput);

      protectAnalogInput.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
      protectAnalogInput.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
    }
    protected override void LoadProtectVector(
      IETALElementReader elementReader,
      IndicationProtectVector protectVector)
    {
      base.LoadProtectVector(elementReader, protectVector);

      protectVector.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
      protectVector.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
    }
    protected override void LoadProtectOutput(
      IETALElementReader elementReader,
      IndicationProtectOutput protectOutput)
    {
      // There is no base call here, so only the two names are loaded for an output.
      protectOutput.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
      protectOutput.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
    }
    protected override void LoadProtectCalculatedMeasurand(
      IETALElementReader elementReader,
      IndicationProtectCalculatedMeasurand protectCalculatedMeasurand)
    {
      // Likewise there is no base call, so a calculated measurand only gets its names.
      protectCalculatedMeasurand.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
      protectCalculatedMeasurand.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
    }

    #endregion
  }
}
