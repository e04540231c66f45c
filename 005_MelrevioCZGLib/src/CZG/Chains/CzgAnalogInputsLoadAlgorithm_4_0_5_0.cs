/*
 * Reads analog inputs from an ETAL reader. CreateElements adds to the list as many blank inputs as
 * the reader counts for the component, and LoadElementData fills one existing input from its
 * positional parameters.
 */
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Chains
{
    internal class CzgAnalogInputsLoadAlgorithm_4_0_5_0
        : CzgElementListComponentLoadAlgorithmBase<CzgAnalogInputsList, CzgAnalogInput, CzgConfigBase>
    {
         /// <summary>
         /// Создает элементы данных аналогового входа
         /// </summary>
        protected override void CreateElements(IETALReader czgLoader, string componentName, CzgAnalogInputsList component)
        {
            int polarityCount = czgLoader.GetElementsCount(componentName);
            for (int i = 0; i < polarityCount; i++)
            {
                // Adding goes through CzgAnalogInputsList.Add, so each blank input raises
                // AnalogInputAdded at this point, before this algorithm has set any of its values.
                component.Add(new CzgAnalogInput());
            }
        }
        /// <summary>
        /// Читает элемент списка "Аналоговые входы" из файла Конфигурации дискретных цепей
        /// </summary>
        protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CzgAnalogInput element)
        {
            // Positions 0 to 8 mirror the order in which CzgAnalogInputsSaveAlgorithm_4_0_5_0
            // writes them, and each read passes string.Empty or 0 as its last argument to match
            // the type of the property it feeds. Assigning Name here goes through the hiding Name
            // property and its language-string parameter.
            element.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);
            element.SensorSlotName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
            element.SensorSlotInputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2, 0);
            element.SensorSlotOutputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0);
            element.SGSlotName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 4, string.Empty);
            element.SGSlotInputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 5, 0);
            element.SGSlotOutputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 6, 0);
            element.InputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 7, string.Empty);
            element.OutputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 8, string.Empty);
        }
    }
}
