/*
 * Reads the settings of a transmitting UPASK block from element "0" of the section. Each property
 * uses a fixed index and a default when the parameter is missing. Index 4, and indices 9 to 11,
 * are not read. `CzgUpaskTransmitterSettingsSaveAlgorithm` writes the matching indices.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Загрузчик настроек передающих блоков УПАСК (находится за пределами конфигурации)
    /// </summary>
    class CzgUpaskTransmitterSettingsLoadAlgorithm : CzgComponentLoadAlgorithm2<UpaskTransmitter>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, UpaskTransmitter czgComponent)
        {
            string zero = "0";
            czgComponent.IsOn = czgLoader.ReadElementParameterAsBool(sectionName, zero, 0, true);
            int bandwidthIndex = czgLoader.ReadElementParameterAsInt(sectionName, zero, 1, 1);
            // Same rule as the receiver: only an index inside `BandWidths` changes
            // `NominalBandwidth`. Otherwise the current value stays.
            if ((UpaskStaticData.BandWidths.Count > bandwidthIndex) && (bandwidthIndex > -1))
                czgComponent.NominalBandwidth = UpaskStaticData.BandWidths.ToList()[bandwidthIndex].Key;
            czgComponent.CentralFreq = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 2, 500);
            czgComponent.SpectrumIsInverse = czgLoader.ReadElementParameterAsBool(sectionName, zero, 3, false);
            // `CmdLevel` comes only from index 5. The value the saver derives into index 4 is
            // ignored.
            czgComponent.CmdLevel = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 5, 0);
            // The fallback here is a fixed 1660, not a value looked up by bandwidth as in the
            // receiver loader.
            czgComponent.SecureSignalFreq = czgLoader.ReadElementParameterAsInt(sectionName, zero, 6,
                1660);
            czgComponent.TrackingCmdWithoutLimit = czgLoader.ReadElementParameterAsBool(sectionName, zero, 7, false);
            czgComponent.FaultSecureSignalLevel = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 8, 25.0);
            czgComponent.Telemechanic = czgLoader.ReadElementParameterAsInt(sectionName, zero, 12, 0);
            czgComponent.DigitalReceive = czgLoader.ReadElementParameterAsBool(sectionName, zero, 13, false);
            czgComponent.SecureSignCmdLevel = czgLoader.ReadElementParameterAsInt(sectionName, zero, 14, -9);
            czgComponent.TelemechanicFreq = czgLoader.ReadElementParameterAsInt(sectionName, zero, 15, 
                3750);
            czgComponent.LowTrackingLevel = czgLoader.ReadElementParameterAsInt(sectionName, zero, 16, 0);
            czgComponent.OutLevelControl = czgLoader.ReadElementParameterAsBool(sectionName, zero, 17, false);
            czgComponent.AlarmSecureSignLevel = czgLoader.ReadElementParameterAsDouble(sectionName, zero, 18, 26.0);
        }
    }
}
