/*
 * Lists a registrator log's trigger settings under a null component name and declares a limit of
 * 100 entries.
 */
namespace Melrevio.CZGLib.CZG2.MeasurementLogger.Settings
{
    public class TriggerSettingList : CzgElementListComponent2<TriggerSetting>
    {
        public const int MaxTriggersSettingsCount = 100;

        public TriggerSettingList(CzgConfig2 owner)
            : base(owner)
        {
        }

        public override string ComponentName => null;
    }
}
