/*
 * Extends the state-signal element load. After the base sets UseInLogic from parameter 1, it reads
 * the element Id from parameter 2.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSsfStatesLoadAlgorithm_4_5_0_3 : CzgSSFStatesLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgSSFStateSignal element)
        {
            base.LoadElementData(elementReader, element);
            element.Id = elementReader.ParameterAsInt(2);
        }
    }
}
