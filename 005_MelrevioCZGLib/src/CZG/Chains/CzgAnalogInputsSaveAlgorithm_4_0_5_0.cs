/*
 * Writes each analog input as one row of nine positional parameters through the ETAL writer, and
 * sets the column alignment for the component in AlignParameters. The positions must stay in step
 * with CzgAnalogInputsLoadAlgorithm_4_0_5_0, which reads the same indices.
 */
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Алгоритм сохранения списка "Аналоговые входы" 
    /// </summary>
    internal class CzgAnalogInputsSaveAlgorithm_4_0_5_0 : CzgElementListComponentSaveAlgorithm<CzgAnalogInputsList, CzgAnalogInput>
    {
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);
            // Positions 0, 1, 4, 7 and 8 hold the string values (Name, SensorSlotName, SGSlotName
            // and the two terminal names) and are set left-aligned. The integer connector numbers
            // at positions 2, 3, 5 and 6 keep whatever alignment the base call set.
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 4, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 7, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 8, ETALParameterAlignment.Left);
        }

        /// <summary>
        /// Сохраняет данные элемента списка "Аналоговые входы" в Конфигурацию дискретных цепей
        /// </summary>
        /// <param name="elementWriter">Элемент записи в файл конфигурации дискретных цепей.</param>
        /// <param name="element">Элемент списка "Аналоговые входы" </param>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgAnalogInput element)
        {
            IETALWriter document = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;
            // element is typed as CzgAnalogInput, so element.Name here is the language-string name
            // that hides the base one.
            document.WriteElementParameter(sectionName, elementKey, 0, element.Name);
            document.WriteElementParameter(sectionName, elementKey, 1, element.SensorSlotName);
            document.WriteElementParameter(sectionName, elementKey, 2, element.SensorSlotInputConnectorNumber);
            document.WriteElementParameter(sectionName, elementKey, 3, element.SensorSlotOutputConnectorNumber);
            document.WriteElementParameter(sectionName, elementKey, 4, element.SGSlotName);
            document.WriteElementParameter(sectionName, elementKey, 5, element.SGSlotInputConnectorNumber);
            document.WriteElementParameter(sectionName, elementKey, 6, element.SGSlotOutputConnectorNumber);
            document.WriteElementParameter(sectionName, elementKey, 7, element.InputTerminalName);
            document.WriteElementParameter(sectionName, elementKey, 8, element.OutputTerminalName);
        }
    }
}
