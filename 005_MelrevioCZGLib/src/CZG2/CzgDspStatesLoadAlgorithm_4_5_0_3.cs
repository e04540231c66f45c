/*
 * Extends the DSP state loader by reading the signal Id from parameter 2, after the base fields.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgDspStatesLoadAlgorithm_4_5_0_3 : CzgDspStatesLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgDspStateSignal element)
        {
            base.LoadElementData(elementReader, element);
            element.Id = elementReader.ParameterAsInt(2);
        }
    }
}
