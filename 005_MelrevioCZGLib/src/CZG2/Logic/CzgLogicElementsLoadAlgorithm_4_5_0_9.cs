/*
 * Rereads the name from parameter 1 and the description from 7 + n + 1 through
 * ReadNamedParameterFromResource, with empty defaults. The values go into the language parameters
 * after the earlier versions have set them.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_5_0_9 : CzgLogicElementsLoadAlgorithm_4_5_0_7
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            base.LoadElementData(elementReader, element);

            elementReader.ReadNamedParameterFromResource(1, string.Empty, element.Name_Param);
            int pCount = elementReader.ParameterAsInt(6, 0);
            elementReader.ReadNamedParameterFromResource(7 + pCount + 1, string.Empty, element.Descriprion_Param);
        }
    }
}
