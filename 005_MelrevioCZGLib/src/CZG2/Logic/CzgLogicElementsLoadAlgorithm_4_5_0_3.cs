using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_5_0_3 : CzgLogicElementsLoadAlgorithm_4_4_0_1
    {
        /// <summary>
        /// Setting limits are at 7+n+5 and 7+n+6; when missing the element's defaults are used.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            base.LoadElementData(elementReader, element);
            int pCount = elementReader.ParameterAsInt(6, 0);
            element.MinSettingValue = elementReader.ParameterAsDouble(7 + pCount + 5, element.MinSettingValueDefault);
            element.MaxSettingValue = elementReader.ParameterAsDouble(7 + pCount + 6, element.MaxSettingValueDefault);
        }
    }
}
