/*
 * Keeps one in-memory copy of the shared settings record, loaded lazily from CommonParams.xml in
 * the common complex folder and written back with XmlSerializer. Every read and write goes through
 * Load under lockObj. The first access therefore chooses between the file and the computed
 * defaults, and later calls work on the cached copy. SetParameter changes the cache and saves only
 * when asked, while SetParameters sets several flagged values in a fixed order and always saves.
 * GetDeclension is a standalone helper that picks a Russian word form after a number.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace Melrevio.Common
{
    /// <summary>
    /// Common settings of the complex (language, licence, profiles, help file, database, display
    /// mode, logging, czg compression), shared by its programs through one XML file in the common
    /// complex folder.
    /// </summary>
    public static class ResourceHelper
    {
        private static readonly object lockObj = new object();
        /// <summary>
        /// Null until the first Load. Because the record is a nullable struct, each read yields a
        /// copy, so the setters must store the changed copy back.
        /// </summary>
        private static ProjectCommonParams? parameters;

        /// <summary>
        /// The order in which SetParameters takes its values.
        /// </summary>
        private static readonly CommonParamType[] FlagOrder =
        {
            CommonParamType.Language, CommonParamType.License, CommonParamType.ProfilesDir,
            CommonParamType.Profile, CommonParamType.HelpFile, CommonParamType.Database
        };

        public static string CommonParamsFileName()
        {
            return Path.Combine(Common.GetCommonComplexPath(), "CommonParams.xml");
        }

        public static ProjectCommonParams GetDefaultParameters()
        {
            var commonPath = Common.GetCommonComplexPath();
            // Only a Russian UI culture gives "ru"; every other culture falls back to "en".
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? "ru" : "en";
            return new ProjectCommonParams(language,
                                           Path.Combine(commonPath, "License.lic"),
                                           Path.Combine(commonPath, "Profiles") + Path.DirectorySeparatorChar,
                                           "Default",
                                           string.Empty,
                                           Path.Combine(commonPath, Common.DbDirName, Common.MdbFileName));
        }

        public static object GetParameter(CommonParamType type)
        {
            lock (lockObj)
            {
                // Load may read the file on first use; after that it returns the cached copy.
                var p = Load();
                switch (type)
                {
                    case CommonParamType.Language: return p.Language;
                    case CommonParamType.License: return p.License;
                    case CommonParamType.ProfilesDir: return p.ProfilesDir;
                    case CommonParamType.Profile: return p.Profile;
                    case CommonParamType.HelpFile: return p.HelpFile;
                    case CommonParamType.Database: return p.Database;
                    case CommonParamType.PrimaryDisplayMode: return p.PrimaryDisplayMode;
                    case CommonParamType.IsLogging: return p.IsLogging;
                    case CommonParamType.SaveCzgCompressed: return p.SaveCzgCompressed;
                    // A value that combines several flags matches no case and throws.
                    default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
            }
        }

        public static void SetParameter(CommonParamType type, object value, bool save = false)
        {
            lock (lockObj)
            {
                var p = Load();
                switch (type)
                {
                    case CommonParamType.Language: p.Language = Convert.ToString(value); break;
                    case CommonParamType.License: p.License = Convert.ToString(value); break;
                    case CommonParamType.ProfilesDir: p.ProfilesDir = Convert.ToString(value); break;
                    case CommonParamType.Profile: p.Profile = Convert.ToString(value); break;
                    case CommonParamType.HelpFile: p.HelpFile = Convert.ToString(value); break;
                    case CommonParamType.Database: p.Database = Convert.ToString(value); break;
                    // Boolean settings go through Convert.ToBoolean, so a string value must read
                    // true or false. An invalid value throws before anything is stored.
                    case CommonParamType.PrimaryDisplayMode: p.PrimaryDisplayMode = Convert.ToBoolean(value); break;
                    case CommonParamType.IsLogging: p.IsLogging = Convert.ToBoolean(value); break;
                    case CommonParamType.SaveCzgCompressed: p.SaveCzgCompressed = Convert.ToBoolean(value); break;
                    default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
                // The struct was changed as a local copy, so it has to be stored back, or the
                // change is lost.
                parameters = p;
                if (save) Save(p);
            }
        }

        /// <summary>
        /// Sets the settings whose flags are given (Language, License, ProfilesDir, Profile, HelpFile,
        /// Database), taking the values in that order, and saves them.
        /// </summary>
        public static void SetParameters(CommonParamType types, params object[] values)
        {
            lock (lockObj)
            {
                int i = 0;
                foreach (var flag in FlagOrder)
                {
                    // Example: types = Language | Profile with values ("en", "Main") sets Language
                    // to "en" and Profile to "Main", because Language comes before Profile in
                    // FlagOrder. Extra values are ignored.
                    if ((types & flag) != flag) continue;
                    if (i >= values.Length) throw new ArgumentException("Too few values for " + types, nameof(values));
                    // SetParameter takes the same lock again, which works because Monitor locks
                    // are reentrant on one thread. It does not save, so a single Save follows the
                    // loop.
                    SetParameter(flag, values[i++]);
                }
                Save(parameters.Value);
            }
        }

        public static void SetLanguage(string language, bool save)
        {
            SetParameter(CommonParamType.Language, language, save);
        }

        /// <summary>
        /// Russian form of a word after a number: 1, 21 день; 2-4, 22 дня; 5-20, 25 дней.
        /// </summary>
        public static string GetDeclension(int number, string nominative, string genitive, string plural)
        {
            // Only the last two digits count, and a negative number is treated like its absolute
            // value. Example: 111 becomes 11, which falls in 11-14 and gives the plural. 122
            // becomes 22, whose last digit 2 gives the genitive.
            number = Math.Abs(number) % 100;
            if (number >= 11 && number <= 14) return plural;
            switch (number % 10)
            {
                case 1: return nominative;
                case 2:
                case 3:
                case 4: return genitive;
                default: return plural;
            }
        }

        private static ProjectCommonParams Load()
        {
            if (parameters.HasValue) return parameters.Value;
            var fileName = CommonParamsFileName();
            ProjectCommonParams p;
            try
            {
                using (var stream = File.OpenRead(fileName))
                    p = (ProjectCommonParams)new XmlSerializer(typeof(ProjectCommonParams)).Deserialize(stream);
            }
            catch (Exception)
            {
                // No file yet or a damaged one: the defaults are used and written at the next save.
                p = GetDefaultParameters();
            }
            parameters = p;
            return p;
        }

        private static void Save(ProjectCommonParams p)
        {
            // File.Create truncates an existing file, so the whole record is rewritten each time.
            using (var stream = File.Create(CommonParamsFileName()))
                new XmlSerializer(typeof(ProjectCommonParams)).Serialize(stream, p);
        }
    }
}
