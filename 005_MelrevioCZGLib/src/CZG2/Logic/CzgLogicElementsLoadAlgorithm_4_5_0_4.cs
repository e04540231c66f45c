using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_5_0_4 : CzgLogicElementsLoadAlgorithm_4_5_0_3
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            base.LoadElementData(elementReader, element);
            int pCount = elementReader.ParameterAsInt(6, 0);
            element.EnableInLAPNU = elementReader.ParameterAsBool(7 + pCount + 7, false);
        }
    }
}
