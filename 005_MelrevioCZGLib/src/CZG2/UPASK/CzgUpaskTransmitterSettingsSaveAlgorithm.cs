/*
 * Writes the settings of a transmitting UPASK block into element "0" of the component's section.
 * It uses the indices the transmitter loader reads, plus index 4, which is derived. Nothing is
 * written to indices 9 to 11.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Сохранятор настроек передающих блоков УПАСК (находится за пределами конфигурации)
    /// </summary>
    class CzgUpaskTransmitterSettingsSaveAlgorithm : CzgComponentSaveAlgorithm<UpaskTransmitter>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, UpaskTransmitter czgComponent)
        {
            IETALWriter writer = componentWriter.DocumentWriter;
            string sectionName = componentWriter.SectionName;
            const string zero = "0";
            writer.WriteElementParameter(sectionName, zero, 0, czgComponent.IsOn);
            // Writes the position of `NominalBandwidth` in `BandWidths`. It is -1 when `IndexOf`
            // does not find the `FirstOrDefault` result, and the loader then leaves the bandwidth
            // unchanged.
            int bandwidthIndex = UpaskStaticData.BandWidths.IndexOf(UpaskStaticData.BandWidths.FirstOrDefault(x => x.Key == czgComponent.NominalBandwidth));
            writer.WriteElementParameter(sectionName, zero, 1, bandwidthIndex);
            writer.WriteElementParameter(sectionName, zero, 2, czgComponent.CentralFreq);
            writer.WriteElementParameter(sectionName, zero, 3, czgComponent.SpectrumIsInverse);
            // Index 4 is recomputed from `CmdLevel` on every save, for example `CmdLevel` 3 gives
            // -7. It is never loaded, so editing it in the file has no effect on the component.
            writer.WriteElementParameter(sectionName, zero, 4, czgComponent.CmdLevel - 10);
            writer.WriteElementParameter(sectionName, zero, 5, czgComponent.CmdLevel);
            writer.WriteElementParameter(sectionName, zero, 6, czgComponent.SecureSignalFreq);
            writer.WriteElementParameter(sectionName, zero, 7, czgComponent.TrackingCmdWithoutLimit);
            writer.WriteElementParameter(sectionName, zero, 8, czgComponent.FaultSecureSignalLevel);
            writer.WriteElementParameter(sectionName, zero, 12, czgComponent.Telemechanic);
            writer.WriteElementParameter(sectionName, zero, 13, czgComponent.DigitalReceive);
            //SigCheckCmd
            writer.WriteElementParameter(sectionName, zero, 14, czgComponent.SecureSignCmdLevel);
            writer.WriteElementParameter(sectionName, zero, 15, czgComponent.TelemechanicFreq);
            writer.WriteElementParameter(sectionName, zero, 16, czgComponent.LowTrackingLevel);
            writer.WriteElementParameter(sectionName, zero, 17, czgComponent.OutLevelControl);
            writer.WriteElementParameter(sectionName, zero, 18, czgComponent.AlarmSecureSignLevel);
        }
    }
}
