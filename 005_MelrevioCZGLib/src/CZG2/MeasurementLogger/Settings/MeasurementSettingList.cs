/*
 * Lists measurement settings under a null component name and declares a limit of 100 entries in
 * MaxMeasurementsSettingsCount.
 */
namespace Melrevio.CZGLib.CZG2.MeasurementLogger.Settings
{
    public class MeasurementSettingList : CzgElementListComponent2<MeasurementSetting>
    {
        public const int MaxMeasurementsSettingsCount = 100;

        public override string ComponentName => null;

        public MeasurementSettingList(CzgConfig2 owner)
            : base(owner)
        {
        }
    }
}
