/*
 * Loads the elements of a state-signal list for the base list loader. For each element it reads
 * only parameter 1 as the UseInLogic flag, and passes false to the reader as the default.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSSFStatesLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgSSFStateSignalsList, CzgSSFStateSignal>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgSSFStateSignalsList component)
        {
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgSSFStateSignal element)
        {
            element.UseInLogic = elementReader.ParameterAsBool(1, false);
        }
    }
}
