/*
 * Reads an ini-style settings file into two flags, a list of up to eight setting groups and a
 * project file name, and can rewrite the active group number directly in the text. The constructor
 * calls Load once and logs any failure visibly, so a broken file leaves an object holding whatever
 * was read before the error instead of throwing. Load reads the System, ListUstUser and Project
 * sections through the static Get*ParameterValue helpers, which return a default when the key or
 * its first parameter is missing. ChangeActiveSettingsGroup works on raw lines of the file and
 * does not update any loaded instance.
 */
using Melrevio.CZGLib.ETAL;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cfg;
using System;
using Cfg.Properties;

namespace Arm4.Model
{
    internal class ShIniFile
    {
        public bool FtpEnabled { get; private set; }

        public bool RebootEnabled { get; private set; }

        public int ActiveSettingsGroup { get; set; }

        public string ActiveSettingGroupTitle
        {
            // Returns null when the index is out of range, for example -1 when UseSet is 0 or
            // missing, or 0 when no groups were loaded.
            get { return ActiveSettingsGroup >= 0 && ActiveSettingsGroup < SettingsGroups.Count ? SettingsGroups[ActiveSettingsGroup].Description : null; }
        }

        public List<SettingSet> SettingsGroups { get; } = new List<SettingSet>();

        public string CzgFileName { get; set; }

        public const string Path = @"C:\sh.ini";
        public const string Path300 = @"C:\boot\sh.ini";
        /// <summary>
        /// Load accepts at most MaxSettingGroupsCount + 1 records in ListUstUser, meaning the
        /// UseSet record plus eight group records; a section with ten or more records is ignored
        /// entirely.
        /// </summary>
        public const int MaxSettingGroupsCount = 8;

        public ShIniFile(string path)
        {
            try
            {
                Load(path);
            }
            catch (Exception e)
            {
                Logging.ErrorVisible(Resources.ErrorParsingShIniFile, e);
            }
        }

        private void Load(string path)
        {
            var doc = new ETALDocument(path, false);
            var system = doc.GetSection("System");
            if (system != null)
            {
                FtpEnabled = GetBoolParameterValue(system, "IsFtpEnabled");
                RebootEnabled = GetBoolParameterValue(system, "IsHostRebootEnabled");
            }

            // Reset first so the index is 0 when ListUstUser is missing or too large;
            // ActiveSettingGroupTitle then still returns null because SettingsGroups stays empty.
            ActiveSettingsGroup = 0;
            var groupList = doc.GetSection("ListUstUser");
            if (groupList != null && groupList.Records.Count <= MaxSettingGroupsCount + 1)
            {
                // UseSet is 1-based in the file, so "UseSet = 3" gives index 2, and a missing or
                // non-numeric value gives -1.
                ActiveSettingsGroup = GetIntParameterValue(groupList, "UseSet") - 1;
                // Only records whose key starts with "S" become groups, kept in file order; the
                // first parameter is the file name, and when the second is absent or empty the
                // description falls back to the key without its "S", so key "S2" gives "2".
                foreach (var record in groupList.Records.Where(record => record.Key.StartsWith("S")))
                    SettingsGroups.Add(new SettingSet(record.Parameters[0], record.Parameters.Count < 2 || string.IsNullOrEmpty(record.Parameters[1]) ? record.Key.Substring(1) : record.Parameters[1]));
            }

            var project = doc.GetSection("Project");
            // CzgFileName stays null when the Project section is missing or empty, and becomes ""
            // when the section exists but has no CzgFileName key.
            if (project != null && project.Records.Count > 0)
            {
                CzgFileName = GetStringParameterValue(project, "CzgFileName");
            }
        }

        /// <summary>
        /// The index is written exactly as given, so callers pass the 1-based number that Load
        /// subtracts one from. Only the first line starting with UseSet (leading spaces and letter
        /// case ignored) is replaced as a whole, dropping its indentation; without such a line the
        /// file is written back unchanged. Errors are only logged, never thrown.
        /// </summary>
        public static void ChangeActiveSettingsGroup(string path, int index)
        {
            try
            {
                var fileContent = File.ReadAllLines(path).ToList();
                for (int i = 0; i < fileContent.Count; i++)
                {
                    if (fileContent[i].TrimStart().StartsWith("UseSet", System.StringComparison.OrdinalIgnoreCase))
                    {
                        fileContent[i] = $"UseSet = {index}";
                        break;
                    }
                }
                File.WriteAllLines(path, fileContent);
            }
            catch (Exception e)
            {
                Logging.Error(Resources.AnErrorOccurredWhileChangingTheActiveSettingGroupInShIni, e);
            }
        }

        /// <summary>
        /// Only the exact text "1" gives true; "true" or "01" give false rather than the default,
        /// which is used only when the key or its parameters are missing.
        /// </summary>
        public static bool GetBoolParameterValue(ETALSection section, string key, bool defaultValue = false)
        {
            var record = section.Records.FirstOrDefault(s => s.Key == key);
            if (record != null && record.Parameters.Any())
                return record.Parameters[0] == "1";
            return defaultValue;
        }

        /// <summary>
        /// Keys are matched exactly and case-sensitively, and the first matching record wins; a
        /// value that does not parse as an int also yields the default.
        /// </summary>
        public static int GetIntParameterValue(ETALSection section, string key, int defaultValue = 0)
        {
            int result;
            var record = section.Records.FirstOrDefault(s => s.Key == key);
            if (record != null && record.Parameters.Any() && int.TryParse(record.Parameters[0], out result))
                return result;
            return defaultValue;
        }

        /// <summary>
        /// Unlike the other helpers, this one accepts a null section and returns the default for
        /// it.
        /// </summary>
        public static string GetStringParameterValue(ETALSection section, string key, string defaultValue = "")
        {
            if (section != null)
            {
                var record = section.Records.FirstOrDefault(s => s.Key == key);
                if (record != null && record.Parameters.Any())
                    return record.Parameters[0];
            }
            return defaultValue;
        }

        /// <summary>
        /// A first parameter that Utility.TryParseDouble rejects yields the default, as a missing
        /// key does.
        /// </summary>
        public static double GetDoubleParameterValue(ETALSection section, string key, double defaultValue = 0)
        {
            var record = section.Records.FirstOrDefault(s => s.Key == key);
            double result;
            if (record != null && record.Parameters.Any() && Utility.TryParseDouble(record.Parameters[0], out result))
                return result;
            return defaultValue;
        }


        /// <summary>
        /// Returns the record's Parameters list itself when it has any entries, otherwise
        /// defaultValue, which is null unless the caller supplies one.
        /// </summary>
        public static List<string> GetParametersValue(ETALSection section, string key, List<string> defaultValue = null)
        {
            var record = section.Records.FirstOrDefault(s => s.Key == key);
            if (record != null && record.Parameters.Any())
                return record.Parameters;
            return defaultValue;
        }
    }

    /// <summary>
    /// Pairs a setting group's file name with the text shown for it; both are set once in the
    /// constructor.
    /// </summary>
    internal class SettingSet
    {
        public string FileName { get; }

        public string Description { get; }

        public SettingSet(string fileName, string description)
        {
            FileName = fileName;
            Description = description;
        }
    }
}
