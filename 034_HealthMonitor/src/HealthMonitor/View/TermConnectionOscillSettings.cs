/*
 * Oscillogram loading, naming, logging and mail settings for one connection. Defaults are: loading
 * off, a period of 30000, the CfgDarHdrInf file format, logging on, and fresh mail settings.
 * Update copies values across and updates the existing mail settings object instead of replacing
 * it. ValidateOscNamePrefix checks the file-name prefix a user enters.
 */
using System.Linq;
using Cfg.Properties;

namespace HealthMonitor.View
{
    public class TermConnectionOscillSettings
    {
        public const int OscLoadUpdatesDefaultPeriod = 30000;
        public bool OscLoadEnable { get; set; }
        
        public bool OscLoggingEnable { get; set; }
        public OscLoggingMsgType OscLoggingMsgType { get; set; }
        
        public int OscLoadUpdatesPeriod { get; set; }
        public OscFileFormat OscFileFormat { get; set; }
        public OscNameFormat OscNameFormat { get; set; }
        public string OscNamePrefix { get; set; }
        public OscMailSettings OscMailSettings { get; set; }

        public TermConnectionOscillSettings()
        {
            OscLoadEnable = false;
            OscLoadUpdatesPeriod = OscLoadUpdatesDefaultPeriod;
            OscFileFormat = OscFileFormat.CfgDarHdrInf;
            OscNameFormat = OscNameFormat.Default;
            OscMailSettings = new OscMailSettings();
            
            OscLoggingEnable = true;
            OscLoggingMsgType = OscLoggingMsgType.Default;
        }

        public void Update(TermConnectionOscillSettings oscillSettings)
        {
            OscLoadEnable = oscillSettings.OscLoadEnable;
            OscLoadUpdatesPeriod = oscillSettings.OscLoadUpdatesPeriod;
            OscFileFormat = oscillSettings.OscFileFormat;
            OscNameFormat = oscillSettings.OscNameFormat;
            OscNamePrefix = oscillSettings.OscNamePrefix;
            // Keeps the same OscMailSettings instance, so references to it stay valid.
            OscMailSettings.Update(oscillSettings.OscMailSettings);
            OscLoggingEnable = oscillSettings.OscLoggingEnable;
            OscLoggingMsgType = oscillSettings.OscLoggingMsgType;
        }

        public static bool ValidateOscNamePrefix(string value, out string errorMsg)
        {
            // Null or empty prefixes are rejected, but whitespace-only ones pass this check.
            if (string.IsNullOrEmpty(value))
            {
                errorMsg = Resources.OscNameEmpty;
                return false;
            }
            // Both slash kinds are added to the invalid path characters, so a prefix can never add
            // a folder level. For example, "osc_1" passes but "a/b" fails.
            var invalidChars = System.IO.Path.GetInvalidPathChars().Concat(new char[] { '\\', '/' }).ToArray();
            foreach (var c in value)
            {
                if (invalidChars.Contains(c))
                {
                    errorMsg = Resources.OscNameInvalid;
                    return false;
                }
            }
            errorMsg = string.Empty;
            return true;
        }
        
    }
}
