using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_4_0_1 : CzgLogicElementsLoadAlgorithm_4_4_0_0
    {
        /// <summary>
        /// This overwrites Belonging with IsFlex from 7+n+3, which the base class read, and adds
        /// IsUseInFlexLogic at 7+n+4.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            base.LoadElementData(elementReader, element);

            int pCount = elementReader.ParameterAsInt(6, 0);
            element.IsFlex = elementReader.ParameterAsBool(7 + pCount + 3, false);
            element.IsUseInFlexLogic = elementReader.ParameterAsBool(7 + pCount + 4, false);
        }
    }
}
