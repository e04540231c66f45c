/*
 * Builds the display name for a downloaded oscillogram from the connection's oscillogram settings.
 * The two public overloads differ only in where the terminal details come from, a CzgConfig2 or a
 * TermDescription. Both format the timestamp the same way and then pick a form by OscNameFormat:
 * the RAS form, a custom prefix form, or the given file name for any other value.
 */
using Melrevio.Gate.OscManager;
using Melrevio.CZGLib.CZG2;

namespace HealthMonitor.View
{
    class OscNameFormatting
    {
        public static string GetName(TermConnectionOscillSettings oscillSettings, string fileName, System.DateTime oscDateTime, CzgConfig2 config)
        {
            // Two-digit year, month and day, a comma, then hours, minutes and seconds, with tenths
            // of a second after the dot.
            var date = oscDateTime.ToString("yyMMdd,HHmmss.f");

            string name;

            switch (oscillSettings.OscNameFormat)
            {
                case OscNameFormat.Name_RAS:
                    name = GetOscNameFormatNameRas(config, date);
                    break;
                case OscNameFormat.Custom:
                    name = GetOscNameFormatCustom(oscillSettings.OscNamePrefix, date);
                    break;
                default:
                    // Any other format value keeps the file name unchanged.
                    name = fileName;
                    break;
            }

            return name;
        }

        public static string GetName(TermConnectionOscillSettings oscillSettings, string fileName, System.DateTime oscDateTime, Arm4.Model.TermDescription termDescription)
        {
            var date = oscDateTime.ToString("yyMMdd,HHmmss.f");

            string name;

            switch (oscillSettings.OscNameFormat)
            {
                case OscNameFormat.Name_RAS:
                    name = GetOscNameFormatNameRas(termDescription, date);
                    break;
                case OscNameFormat.Custom:
                    name = GetOscNameFormatCustom(oscillSettings.OscNamePrefix, date);
                    break;
                default:
                    name = fileName;
                    break;
            }

            return name;
        }

        private static string GetOscNameFormatNameRas(CzgConfig2 config, string date)
        {
            var deliveryName = config.Client.DeliveryName;
            var protectObject = config.Client.ProtectObject;

            var timeCorr = config.Soft.SoftTimeSyncSettings.TimeCorrectionInHour;
            // Negative corrections already format with a minus, so only zero and positive values
            // get a plus: 3 gives "+3t" and -2 gives "-2t".
            var plusOrEmpty = timeCorr >= 0 ? "+" : string.Empty;
            // Only the appended fields pass through ReplaceInvalidChars; the date part is added
            // afterwards unchanged.
            var args = OscillFolderSettings.ReplaceInvalidChars($"{plusOrEmpty}{timeCorr}t,{deliveryName},{protectObject}");

            return date + "," + args;
        }
        private static string GetOscNameFormatNameRas(Arm4.Model.TermDescription termDescription, string date)
        {
            // This variant has no time correction, so the segment is just "t" followed by the
            // caption and the protected object.
            var args = OscillFolderSettings.ReplaceInvalidChars("t," + termDescription.Caption + "," + termDescription.ProtectedObj);
            return date + "," + args;
        }
        private static string GetOscNameFormatCustom(string oscNamePrefix, string date)
        {
            // Unlike the RAS form, the prefix comes first and is separated from the date by a
            // comma and a space.
            return oscNamePrefix + ", " + date;
        }
    }
}
