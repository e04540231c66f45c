/*
 * CreateElements adds one empty group for each element in the section. LoadElementData then sets
 * each group's name from that element's parameter 0.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    class OperationalControlSettingsGroupsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<OcsGroupList, OcsGroup>
    {
        protected override void CreateElements(IETALSectionReader componentReader, OcsGroupList component)
        {
            var n = componentReader.GetElementsCount();
            for (var i = 0; i < n; i++)
                component.Add(new OcsGroup());
        }

        protected override void LoadElementData(IETALElementReader elementReader, OcsGroup element)
        {
            element.GroupName = elementReader.ParameterAsString(0);
        }
    }
}
