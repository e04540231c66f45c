/*
 * Writes each electronic key as seven element parameters in a fixed index order, which the load
 * algorithm reads back by the same indexes.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.ElectronicKeys
{
    internal class CzgElectronicKeyListSaveAlgorithm:
        CZG.CzgElementListComponentSaveAlgorithm<ElectronicKeyList, ElectronicKey>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, ElectronicKey element)
        {
            // Every write goes through the document writer under this element's own section name
            // and element key.
            IETALWriter documentWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            documentWriter.WriteElementParameter(sectionName, elementKey, 0, element.EKeyName_param.Ru);
            documentWriter.WriteElementParameter(sectionName, elementKey, 1, element.EKeyName_param.En);
			// Index 2 holds the boolean state between the name pair and the two description pairs.
			// Changing any index here needs the same change in the load algorithm's ParameterAs
			// calls.
			documentWriter.WriteElementParameter(sectionName, elementKey, 2, element.State);
            documentWriter.WriteElementParameter(sectionName, elementKey, 3, element.DescPassive_Param.Ru);
            documentWriter.WriteElementParameter(sectionName, elementKey, 4, element.DescPassive_Param.En);
            documentWriter.WriteElementParameter(sectionName, elementKey, 5, element.DescActive_Param.Ru);
            documentWriter.WriteElementParameter(sectionName, elementKey, 6, element.DescActive_Param.En);
        }
    }
}
