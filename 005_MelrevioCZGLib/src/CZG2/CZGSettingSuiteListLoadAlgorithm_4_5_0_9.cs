using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CZGSettingSuiteListLoadAlgorithm_4_5_0_9 : CZGSettingSuiteListLoadAlgorithm_4_5_0_7
    {
        protected override void LoadElementData(IETALElementReader elementReader, CZGSettingSuite element)
        {
            // The base reads the inline names first; names from the resource then override them
            // when present.
            base.LoadElementData(elementReader, element);

            if (element.Owner.Count <= 1) return;

            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.LangName_Param);
        }
    }
}
