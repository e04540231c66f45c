using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CZGSettingSuiteListSaveAlgorithm_4_5_0_9 : CZGSettingSuiteListSaveAlgorithm_4_5_0_7
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CZGSettingSuite element)
        {
            base.SaveElementData(elementWriter, element);

            if (element.Owner.Count <= 1) return;

            // Names are also written to the resource after the inline slots, so the inline Ru and
            // En values remain for the older reader.
            elementWriter.WriteNamedParameterToResource(0, element.LangName_Param);
        }
    }
}
