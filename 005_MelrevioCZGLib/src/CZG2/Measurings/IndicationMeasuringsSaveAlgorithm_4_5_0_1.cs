/*
 * Replaces the mnemoscheme writer without calling the base version, so for such a measuring this
 * override writes only its Page, in slot 6.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    internal class IndicationMeasuringsSaveAlgorithm_4_5_0_1:IndicationMeasuringsSaveAlgorithm_4_3_0_0
    {
        protected override void SaveMnemoschemeMeasuring(IETALElementWriter elementWriter, IndicationMnemoScheme indicationCalculatedMeasuring)
        {
            elementWriter.WriteParameter(6,indicationCalculatedMeasuring.Page);
        }
    }
}
