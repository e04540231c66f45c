/*
 * Loads DSP state signals but reads back only each element's UseInLogic flag from parameter 1,
 * which defaults to false. The name the saver writes at parameter 0 is not read.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgDspStatesLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgDspStateSignalsList, CzgDspStateSignal>
    {
        /// <summary>
        /// Left empty, so this loader adds no elements to the list itself.
        /// </summary>
        protected override void CreateElements(IETALSectionReader componentReader, CzgDspStateSignalsList component)
        {
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgDspStateSignal element)
        {
            element.UseInLogic = elementReader.ParameterAsBool(1, false);
        }
    }
}
