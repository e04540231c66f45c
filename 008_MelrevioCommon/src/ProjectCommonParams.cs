/*
 * Holds project-wide settings and, when built with the constructor, makes sure the profiles folder
 * and the chosen profile's folder exist.
 */
using System.IO;

namespace Melrevio.Common
{
    public struct ProjectCommonParams
    {
        public string Language;
        public string License;
        public string ProfilesDir;
        public string Profile;
        public string HelpFile;
        public string Database;
        public bool PrimaryDisplayMode;
        public bool IsLogging;
        public bool SaveCzgCompressed;

        public ProjectCommonParams(string language,
                                   string license,
                                   string profilesdir, 
                                   string profile,
                                   string helpfile,
                                   string database
                ) : this()
        {
            Language = language;
            License = license;
            ProfilesDir = profilesdir;
            Profile = profile;
            HelpFile = helpfile;
            Database = database;
            if (!Directory.Exists(ProfilesDir)) Directory.CreateDirectory(ProfilesDir);
            // The profile path is plain concatenation, so ProfilesDir needs a trailing separator:
            // "Profiles\\" with "Default" gives "Profiles\\Default", but "Profiles" gives
            // "ProfilesDefault".
            if (!Directory.Exists(ProfilesDir + Profile)) Directory.CreateDirectory(ProfilesDir + Profile);
            PrimaryDisplayMode = false;
            // A default-constructed value has IsLogging false and creates no folders; only this
            // constructor turns logging on.
            IsLogging = true;
            SaveCzgCompressed = false;
        }
    }



    
}
