/*
 * Loads virtual keys. One empty key is added per section element, and then each key gets its name,
 * a one-based group index, a default output index and its output names.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    class OperationalControlSettingsVirtualKeysLoadAlgorithm : CzgElementListComponentLoadAlgorithm2
                <VirtualKeyOcsItemList, VirtualKeyOcsItem>
    {
        protected override void CreateElements(IETALSectionReader componentReader, VirtualKeyOcsItemList component)
        {
            var n = componentReader.GetElementsCount();
            for (var i = 0; i < n; i++)
                component.Add(new VirtualKeyOcsItem(component));
        }

        protected override void LoadElementData(IETALElementReader elementReader, VirtualKeyOcsItem element)
        {
            element.Name = elementReader.ParameterAsString(0);
            var groupIndex = elementReader.ParameterAsInt(3) - 1;   
            var groups = element.Owner?.Owner?.OperationalControlSettings?.Groups;
            // The group index is one-based in the data, and 0, a negative value or an index beyond
            // the group list gives NoneGroup.
            if (groupIndex >= 0 && groupIndex < groups?.Count)
                element.Group = groups[groupIndex];
            else
                element.Group = OcsGroupList.NoneGroup;
            
            // The default index is zero-based among the outputs read below. If it matches none of
            // them, no default is assigned here.
            var defActiveOutputIndex = elementReader.ParameterAsInt(4);
            var outputCnt = elementReader.ParameterAsInt(5);

            element.Outputs.ClearAll();         // методом ClearAll т.к. выходы не добавлены в список компонентов элемента
            // Output names start at parameter 6, one per output. They are added straight to
            // Outputs rather than through AddOutput, so no change event fires and no numbered
            // names are generated.
            for (var i = 0; i < outputCnt; i++)
            {
                var newOut = new CzgStringItem() {Name = elementReader.ParameterAsString(6 + i)};
                element.Outputs.Add(newOut);
                if (defActiveOutputIndex == i)
                    element.DefaultActiveOutput = newOut;
            }
        }
    }
}
