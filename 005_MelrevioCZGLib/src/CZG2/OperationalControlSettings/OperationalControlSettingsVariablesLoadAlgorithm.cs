/*
 * Reads back variables in the layout of the variables saver. CreateElements first adds one empty
 * VariableOcsItem per stored element, then LoadElementData fills each one from its numbered
 * parameters.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    internal class OperationalControlSettingsVariablesLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<VariableOcsItemList, VariableOcsItem>
    {
        protected override void CreateElements(IETALSectionReader componentReader, VariableOcsItemList component)
        {
            int count = componentReader.GetElementsCount();
            for (int i = 0; i < count; i++)
                component.Add(new VariableOcsItem(component));
        }

        protected override void LoadElementData(IETALElementReader elementReader, VariableOcsItem element)
        {
            element.Name = elementReader.ParameterAsString(0, string.Empty);
            // 1 - count1 (unused)
            // 2 - order (unused)
            int groupIndex = elementReader.ParameterAsInt(3, 0) - 1;
            
            // If any owner link is null, the comparison against a null count is false, so the
            // variable gets NoneGroup. Example: a stored 3 gives index 2, which is valid only if
            // there are at least 3 groups.
            if (groupIndex >= 0 && groupIndex < element.Owner?.Owner?.OperationalControlSettings?.Groups?.Count)
                element.Group = element.Owner.Owner.OperationalControlSettings.Groups[groupIndex];
            else
                element.Group = OcsGroupList.NoneGroup;
            
            element.DefaultValue = (float)elementReader.ParameterAsDouble(4, 0.0);
            // Limits fall back to -10000 and 10000 when the parameter is absent.
            element.Min = elementReader.ParameterAsInt(5, -10000);
            element.Max = elementReader.ParameterAsInt(6, 10000);
            element.Unit = elementReader.ParameterAsString(7, string.Empty);
        }
    }
}
