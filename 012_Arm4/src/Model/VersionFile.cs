/*
 * Reads a build number from an INI-style file through ETALDocument: the second parameter of the
 * PATH record in the RELEASE section is parsed as an integer into Build. Any exception while
 * loading is logged and swallowed, leaving Build at zero. A missing section, record or parameter
 * also leaves it at zero.
 */
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.ETAL;
using System;
using System.IO;
using System.Linq;

namespace Arm4.Model
{
    /// <summary>
    /// Класс для чтения версии.
    /// </summary>
    class VersionFile
    {
        public const string Path = @"C:\version.ini";
        public int Build;

        public VersionFile(string path)
        {
            try
            {
                Load(path);
            }
            catch (Exception ex)
            {
                Logging.Error(Resources.ErrorParsingVersionIniFile, ex);                
            }
        }

        private void Load(string path)
        {
            var doc = new ETALDocument(path);
            var section = doc.GetSection("RELEASE");
            var pathEl = section?.Records.FirstOrDefault(s => s.Key == "PATH");
            if (pathEl == null || pathEl.Parameters.Count < 2)
                return;            
            Build = int.Parse(pathEl.Parameters[1]);
        }
    }
}
