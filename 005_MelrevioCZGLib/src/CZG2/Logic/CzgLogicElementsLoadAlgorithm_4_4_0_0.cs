using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_4_0_0 : CzgLogicElementsLoadAlgorithm_4_3_0_0
    {
        /// <summary>
        /// Belonging sits just after the descriptions, at 7+n+3.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            base.LoadElementData(elementReader, element);
            int pCount = elementReader.ParameterAsInt(6, 0);
            element.Belonging = (Belonging)elementReader.ParameterAsInt(7 + pCount + 3, 0);
        }
    }
}
