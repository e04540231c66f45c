/*
 * Loads a temp-buffer element list in two passes: blank elements are created first, one for each
 * element the section reader counts, and then each element is filled from its own element reader.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgTempBufferLELoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgTempBufferLE, CzgTempBufferElement>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgTempBufferLE component)
        {
            componentReader.GetElementsCount().Times(() => component.Add(new CzgTempBufferElement()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgTempBufferElement element)
        {
            // Missing parameters fall back to an empty name and a hard logic size of zero.
            element.Name = elementReader.ParameterAsString(0, string.Empty);
            element.HardLogicSize = elementReader.ParameterAsInt(1, 0);
        }
    }
}
