/*
 * Loads and saves analog input element data in the _4_1_0_0 layout. Both methods use the same
 * eleven parameter positions: names at 0–1, phase name at 2, sensor slot name and connector
 * numbers at 3–5, SG slot name and connector numbers at 6–8, and input and output terminal names
 * at 9–10. Load and save must keep these positions in step.
 */
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Chains
{
    internal class CzgAnalogInputsLoadAlgorithm_4_1_0_0 : CzgAnalogInputsLoadAlgorithm_4_0_5_0
    {
        protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CzgAnalogInput element)
        {
            // Each read names the component and element key. A missing value falls back to an
            // empty string or 0 instead of failing.
            element.Name_Param.Ru = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);
            element.Name_Param.En = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
            element.PhaseName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 2, string.Empty);
            element.SensorSlotName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 3, string.Empty);
            element.SensorSlotInputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 4, 0);
            element.SensorSlotOutputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 5, 0);
            element.SGSlotName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 6, string.Empty);
            element.SGSlotInputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 7, 0);
            element.SGSlotOutputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0);
            element.InputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 9, string.Empty);
            element.OutputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 10, string.Empty);
        }
    }
    internal class CzgAnalogInputsSaveAlgorithm_4_1_0_0 : CzgAnalogInputsSaveAlgorithm_4_0_5_0
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgAnalogInput element)
        {
            // Writes go through the document writer, addressed by the element writer's current
            // section name and element key.
            var czgWriter = elementWriter.DocumentWriter;
            var sectionName = elementWriter.SectionName;
            var elementKey = elementWriter.ElementKey;

            czgWriter.WriteElementParameter(sectionName, elementKey, 0, element.Name_Param.Ru);
            czgWriter.WriteElementParameter(sectionName, elementKey, 1, element.Name_Param.En);
            czgWriter.WriteElementParameter(sectionName, elementKey, 2, element.PhaseName);
            czgWriter.WriteElementParameter(sectionName, elementKey, 3, element.SensorSlotName);
            czgWriter.WriteElementParameter(sectionName, elementKey, 4, element.SensorSlotInputConnectorNumber);
            czgWriter.WriteElementParameter(sectionName, elementKey, 5, element.SensorSlotOutputConnectorNumber);
            czgWriter.WriteElementParameter(sectionName, elementKey, 6, element.SGSlotName);
            czgWriter.WriteElementParameter(sectionName, elementKey, 7, element.SGSlotInputConnectorNumber);
            czgWriter.WriteElementParameter(sectionName, elementKey, 8, element.SGSlotOutputConnectorNumber);
            czgWriter.WriteElementParameter(sectionName, elementKey, 9, element.InputTerminalName);
            czgWriter.WriteElementParameter(sectionName, elementKey, 10, element.OutputTerminalName);
        }
    }
}
