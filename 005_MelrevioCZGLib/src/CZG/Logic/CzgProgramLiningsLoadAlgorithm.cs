/*
 * Loads program linings from an ETAL reader. The list is resized to the number of stored elements.
 * For an element, the full name comes from parameter 1 and the flag from parameter 2, defaulting
 * to an empty string and false. Parameter 0, where the save side writes the name, is not read
 * here.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Logic
{
    internal class CzgProgramLiningsLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CzgProgramLiningList, CzgProgramLining>
    {
        #region Overrides of CzgElementListComponentLoadAlgorithm<CzgProgramLiningList,CzgProgramLining>
        
        protected override void CreateElements(IETALReader czgLoader, string componentName, CzgProgramLiningList сomponent)
        {
            CzgProgramLiningList group = сomponent;

            group.Count = czgLoader.GetElementsCount(componentName);
        }

        protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CzgProgramLining element)
        {
            CzgProgramLining czgProgramLining = element;

            czgProgramLining.FullName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
            czgProgramLining.Value = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 2, false);
        }
        #endregion
    }
}
