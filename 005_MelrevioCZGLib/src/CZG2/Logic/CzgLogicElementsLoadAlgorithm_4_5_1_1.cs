using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_5_1_1 : CzgLogicElementsLoadAlgorithm_4_5_0_9
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            base.LoadElementData(elementReader, element);
            int pCount = elementReader.ParameterAsInt(6, 0);
            // When the visibility flag at 7+n+8 is missing, the element keeps its current value.
            element.SettingVisible = elementReader.ParameterAsBool(7 + pCount + 8, element.SettingVisible);
        }
    }
}
