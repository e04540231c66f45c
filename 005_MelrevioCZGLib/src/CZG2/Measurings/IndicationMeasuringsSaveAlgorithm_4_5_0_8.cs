using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    internal class IndicationMeasuringsSaveAlgorithm_4_5_0_8:IndicationMeasuringsSaveAlgorithm_4_5_0_1
    {
        protected override void SaveButtonIndex(IETALElementWriter elementWriter, int buttonIndex)
        {
            elementWriter.WriteParameter(2, buttonIndex);
        }
        protected override void SaveECKMenuItemMeasuring(IETALElementWriter elementWriter, IndicationECKMenuItemMeasuring indicationECKMenuItemMeasuring)
        {
            // The menu item's Index is written as is, while the command below adds one, so the two
            // kinds of reference in slot 3 are encoded differently.
            elementWriter.WriteParameter(3, indicationECKMenuItemMeasuring.MenuItemMeasuring.Index);
        }
        protected override void SaveECKCommandMeasuring(IETALElementWriter elementWriter, IndicationECKCommandMeasuring indicationECKCommandMeasuring)
        {
            elementWriter.WriteParameter(3, indicationECKCommandMeasuring.CommandMeasuring.Index + 1);
        }
        protected override void SaveElementData(IETALElementWriter elementWriter, IndicationMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            if (element.Name_Param == null)
                return;
            // The assignment inside the argument also stores a fallback into the element before
            // writing it: an empty Ru with Name "Prot Ia" becomes "Prot Ia" and that is written.
            // Slot 1 does the same for En with EnglishName.
            elementWriter.WriteParameter(0, element.Name_Param.Ru = !string.IsNullOrEmpty(element.Name_Param.Ru) ? element.Name_Param.Ru : element.Name);
            elementWriter.WriteParameter(1, element.Name_Param.En = !string.IsNullOrEmpty(element.Name_Param.En) ? element.Name_Param.En : element.EnglishName);
        }
    }
}
