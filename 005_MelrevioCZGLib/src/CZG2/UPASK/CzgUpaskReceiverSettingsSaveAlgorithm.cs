/*
 * Writes the settings of the receiving UPASK block into element "0" of the component's section. It
 * uses the same parameter indices that `CzgUpaskReceiverSettingsLoadAlgorithm` reads, so changing
 * an index here needs the same change there.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Сохранятор блока УПАСК (находится вне пределов конфигурации)
    /// </summary>
    class CzgUpaskReceiverSettingsSaveAlgorithm : CzgComponentSaveAlgorithm<UpaskReceiver>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, UpaskReceiver czgComponent)
        {
            IETALWriter writer = componentWriter.DocumentWriter;
            string sectionName = componentWriter.SectionName;
            const string zero = "0";
            writer.WriteElementParameter(sectionName, zero, 0, czgComponent.IsOn);
            // Turns the bandwidth back into its position in `BandWidths`, the reverse of the
            // loader's `ToList()[index]` step. When no entry has that key, `FirstOrDefault`
            // returns the default element and `IndexOf` gives its position, -1 if it is not in the
            // list. The loader then keeps the bandwidth it already had.
            int bandwidthIndex = UpaskStaticData.BandWidths.IndexOf(UpaskStaticData.BandWidths.FirstOrDefault(x => x.Key == czgComponent.NominalBandwidth));
            writer.WriteElementParameter(sectionName, zero, 1, bandwidthIndex);
            writer.WriteElementParameter(sectionName, zero, 2, czgComponent.CentralFreq);
            writer.WriteElementParameter(sectionName, zero, 3, czgComponent.SpectrumIsInverse);
            writer.WriteElementParameter(sectionName, zero, 4, czgComponent.AttenuatorIsOn);
            writer.WriteElementParameter(sectionName, zero, 5, czgComponent.ReceiverLevel);
            //SecureSignLine
            writer.WriteElementParameter(sectionName, zero, 6, czgComponent.SecureSignalFreq);
            // `SignalNoiseBlockingTime` is read back through a byte cast, so values stay in
            // 0..255.
            writer.WriteElementParameter(sectionName, zero, 7, czgComponent.SignalNoiseBlockingTime);
            writer.WriteElementParameter(sectionName, zero, 11, czgComponent.Sensitivity);
            writer.WriteElementParameter(sectionName, zero, 12, czgComponent.SecureSignStockWarningLevel);
            //ERSignStockBlockingLevel
            writer.WriteElementParameter(sectionName, zero, 14, czgComponent.WarningSignalNoiseLevel);
            writer.WriteElementParameter(sectionName, zero, 15, czgComponent.BlockSignalNoiseLevel);
            //TransmitPermissionTime
            writer.WriteElementParameter(sectionName, zero, 16, 200);
            writer.WriteElementParameter(sectionName, zero, 17, czgComponent.IsBlocked);
            //TrackingCommands
            writer.WriteElementParameter(sectionName, zero, 19, czgComponent.Telemechanic);
            writer.WriteElementParameter(sectionName, zero, 20, czgComponent.DigitalTrans);
            writer.WriteElementParameter(sectionName, zero, 21, czgComponent.TelemechanicFreq);
        }
    }
}
