/*
 * Loads the DT list from an ETAL reader. One new entry is appended per stored element. Then each
 * entry's type is read as an integer from parameter 0 and cast to CZGDTType, and its value as a
 * double from parameter 1.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG.Logic;

namespace Melrevio.CZGLib.CZG.Program
{
    // ДТ

    internal class CZGDTListLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGDTList, CZGDT>
    {
        #region Overrides of CzgElementListComponentLoadAlgorithm<CZGDTList,CZGDT>

        protected override void CreateElements(IETALReader czgLoader, string componentName, CZGDTList сomponent)
        {
            if (czgLoader == null) throw new ArgumentNullException("czgLoader");
            if (сomponent == null) throw new ArgumentNullException("czgComponent");

            CZGDTList czgProgramItemList = сomponent;
            int countOfElements = czgLoader.GetElementsCount(componentName);
            // AddDT appends through the list, so each created entry raises DTAdded.
            for (int i = 0; i < countOfElements; i++) czgProgramItemList.AddDT();
        }

        protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGDT element)
        {
            if (czgLoader == null) throw new ArgumentNullException("czgLoader");
            if (element == null) throw new ArgumentNullException("element");

            CZGDT czgDT = element;
            // Missing parameters give type 0 and value 0.0, not the constructor's 1.0. The cast
            // accepts any integer, named member or not. Assigning through the properties raises
            // DTPropertiesChanged when the read value differs from the current one.
            czgDT.DTType = (CZGDTType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
            czgDT.DTValue = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 1, 0.0);
        }
        #endregion
    }

}
