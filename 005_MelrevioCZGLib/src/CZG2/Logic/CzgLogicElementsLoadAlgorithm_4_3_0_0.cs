/*
 * Reads a logic element record laid out as: Russian name at 1, one-based protection group at 2,
 * changeable flag at 3, setting count n at 6, and n settings from 7, followed by the English name
 * and the Russian and English descriptions. Later load algorithms extend this record and locate
 * their fields by offset from 7 + n.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_3_0_0 : CzgLogicElementsLoadAlgorithm_4_1_0_0
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            element.Name_Param.Ru = elementReader.ParameterAsString(1);// модификация параметра для случая смена языка

            // A stored 0 or missing value becomes -1 and links nothing, and a number past the
            // group list leaves the current link unchanged; 3 selects list item 2.
            var protectGroupNumber = elementReader.ParameterAsInt(2, 0) - 1;
            if (protectGroupNumber >= 0 && element.Owner.Owner.ProtectGroupList.Count > protectGroupNumber)
                element.LinkedProtectGroup = element.Owner.Owner.ProtectGroupList[protectGroupNumber];

            element.SettingChangeable = elementReader.ParameterAsBool(3, true);

            int ind = elementReader.ParameterAsInt(6, 0);

            foreach (int i in Enumerable.Range(0, ind))
            {
                element.SetSetting(i, elementReader.ParameterAsDouble(7 + i, 0));
            }
            // With n = 2 the settings sit at 7 and 8, so these three strings come from 9, 10 and
            // 11.
            element.Name_Param.En = elementReader.ParameterAsString(7 + ind);
            element.Descriprion_Param.Ru = elementReader.ParameterAsString(7 + ind + 1);
            element.Descriprion_Param.En = elementReader.ParameterAsString(7 + ind + 2);
        }
    
        /// <summary>
        /// Protection groups must already be created, because LoadElementData indexes
        /// ProtectGroupList.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig,CzgComponentLoadAlgorithmBase<CzgLogicElementsList2, CzgConfig2>.IRequiredComponentForLoadAccepter required)
        {
            //Элементы привязываются к МТЗ или ТО, и матрица телесигналов не используется
            required.ComponentWithState(czgConfig.ProtectGroupList, CzgComponentLoadState.ElementsCreated);
        }
    }
}
