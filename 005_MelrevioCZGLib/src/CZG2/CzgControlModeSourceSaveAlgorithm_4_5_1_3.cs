/*
 * Extends the base control-mode saver with a separate part holding the RelayControlModeLikeIEC
 * flag.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgControlModeSourceSaveAlgorithm_4_5_1_3 : CzgControlModeSourceSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, ControlModeSource czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            var documentWriter = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            documentWriter.NewComponentPart(sectionName, "RelayControlModeLikeIEC");
            documentWriter.WriteElementParameter(sectionName, "RELAY_CONTROL_MODE_LIKE_IEC", 0, czgComponent.RelayControlModeLikeIEC);
        }
    }
}
