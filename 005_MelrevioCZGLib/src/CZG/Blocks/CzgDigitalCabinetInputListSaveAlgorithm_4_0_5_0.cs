using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
  /// <summary>
  /// Цифровые входы шкафа - начиная с версии 4.0.5.0 - добавлены спецификации цифровых входов
  /// </summary>
  internal class CzgDigitalCabinetInputListSaveAlgorithm_4_0_5_0 : CzgElementListComponentSaveAlgorithm<CzgDigitalCabinetInputList, CzgDigitalCabinetInput>
  {
    #region Overrides of CzgElementListComponentSaveAlgorithm<CzgDigitalCabinetInput>

    protected override void SaveElementData(IETALElementWriter elementWriter, CzgDigitalCabinetInput element)
    {
      var etalWriter = elementWriter.DocumentWriter;
      var sectionName = elementWriter.SectionName;
      var elementKey = elementWriter.ElementKey;

      etalWriter.WriteElementParameter(sectionName, elementKey, 0, element.Name);
      // The same literal is written for every input, and the loader does not read parameter 1
      // back.
      var reusable = "r";
      etalWriter.WriteElementParameter(sectionName, elementKey, 1, reusable);
      etalWriter.WriteElementParameter(sectionName, elementKey, 2, element.Terminals.InputTerminalName);
      etalWriter.WriteElementParameter(sectionName, elementKey, 3, element.Terminals.OutputTerminalName);
    }

    protected override void AlignParameters(IETALWriter saver, string componentName)
    {
      base.AlignParameters(saver, componentName);

      // Text columns 0, 2 and 3 are left-aligned after the base alignment runs; parameter 1 gets
      // no alignment of its own here.
      saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
      saver.SetElementParameterAlignment(componentName, 2, ETALParameterAlignment.Left);
      saver.SetElementParameterAlignment(componentName, 3, ETALParameterAlignment.Left);
    }

    #endregion
  }
}
