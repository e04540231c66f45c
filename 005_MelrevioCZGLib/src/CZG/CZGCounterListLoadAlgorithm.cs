/*
 * Rebuilds the counter list from the reader. CreateElements appends one new counter for each
 * stored element, then the base class reads each counter's number under the key Index + 1, so
 * Index 0 is read from "1".
 */
namespace Melrevio.CZGLib.CZG
{
    class CZGCounterListLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGCounterList, CZGCounter>
    {
        protected override void CreateElements(ETAL.IETALReader czgLoader, string componentName, CZGCounterList сomponent)
        {
            var list = (CZGCounterList)сomponent;
            // The new counters are appended to whatever the list already holds. A count of 0 adds
            // nothing.
            int count = czgLoader.GetElementsCount(componentName);
            for (int i = 0; i < count; i++)
                list.Add();
        }

        protected override void LoadElementData(ETAL.IETALReader czgLoader, string componentName, string elementKey, CZGCounter element)
        {
            // Reads parameter 0, the slot that the save algorithm writes.
            element.Value = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
        }
    }
}
