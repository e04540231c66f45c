/*
 * Adds a flex logic size, read from parameter 2 and defaulting to zero, after the base load has
 * read parameters 0 and 1.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgTempBufferLELoadAlgorithm_4_4_0_1 : CzgTempBufferLELoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgTempBufferElement element)
        {
            base.LoadElementData(elementReader, element);

            element.FlexLogicSize = elementReader.ParameterAsInt(2, 0);
        }
    }
}
