/*
 * Reads the settings of the receiving UPASK block from one element with key "0" in the given
 * section. Each property comes from a fixed parameter index and falls back to a default when the
 * parameter is missing. The indices mirror `CzgUpaskReceiverSettingsSaveAlgorithm`; indices 8–10,
 * 13, 16 and 18 are not read here.
 */
using Melrevio.CZGLib.ETAL;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Загрузчик блока УПАСК (находится вне пределов конфигурации)
    /// </summary>
    class CzgUpaskReceiverSettingsLoadAlgorithm : CzgComponentLoadAlgorithm2<UpaskReceiver>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, UpaskReceiver czgComponent)
        {
            string zero = "0";
            czgComponent.IsOn = czgLoader.ReadElementParameterAsBool(sectionName, zero, 0, true);
            int bandwidthIndex = czgLoader.ReadElementParameterAsInt(sectionName, zero, 1, 1);
            // The file stores a position in `UpaskStaticData.BandWidths`, and the default 1 picks
            // the second entry. A negative or too large index leaves `NominalBandwidth` as it was,
            // so the index written as -1 for an unknown bandwidth is ignored here.
            if ((UpaskStaticData.BandWidths.Count > bandwidthIndex) && (bandwidthIndex > -1))
                czgComponent.NominalBandwidth = UpaskStaticData.BandWidths.ToList()[bandwidthIndex].Key;
            czgComponent.CentralFreq = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 2, 500);
            czgComponent.SpectrumIsInverse = czgLoader.ReadElementParameterAsBool(sectionName, zero, 3, false);
            czgComponent.AttenuatorIsOn = czgLoader.ReadElementParameterAsBool(sectionName, zero, 4, false);
            czgComponent.ReceiverLevel = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 5, 0);
            //SecureSignLine
            czgComponent.SecureSignalFreq = czgLoader.ReadElementParameterAsInt(sectionName, zero, 6,
                UpaskStaticData.FreqsMin[czgComponent.NominalBandwidth]);
            // The int is narrowed to a byte. In an unchecked context only the low 8 bits survive,
            // so a stored 300 becomes 44.
            czgComponent.SignalNoiseBlockingTime = (byte)czgLoader.ReadElementParameterAsInt(sectionName, zero, 7, 15);
            czgComponent.Sensitivity = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 11, 0);
            czgComponent.SecureSignStockWarningLevel = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 12, 6);
            //ERSignStockBlockingLevel
            czgComponent.WarningSignalNoiseLevel = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 14, 0);
            czgComponent.BlockSignalNoiseLevel = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 15, 0);
            czgComponent.IsBlocked = czgLoader.ReadElementParameterAsBool(sectionName, zero, 17, false);
            //TrackingCommands
            czgComponent.Telemechanic = czgLoader.ReadElementParameterAsInt(sectionName, zero, 19, 0);
            czgComponent.DigitalTrans = czgLoader.ReadElementParameterAsBool(sectionName, zero, 20, false);
            czgComponent.TelemechanicFreq = czgLoader.ReadElementParameterAsInt(sectionName, zero, 21, 3750);
        }
    }
}
