/*
 * Works out the application's data folder layout once per instance and makes sure the folders
 * exist. The base path comes from GetBasePath. The log, archive, register archive, temporary,
 * network and oscillogram folders sit under it, and the etc folder is the base path itself. Help
 * lives under the executable's folder, and the DALBEZA folder sits beside the base path in its
 * parent folder. GetFolderByDirType then maps a DIR value to one of these paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BytesRoad.Net.Ftp;
using System.Windows.Forms;
using System.Linq;
using Melrevio.ARMLib.FileManager;

namespace Melrevio.Gate
{
    public class GatePathes
    {
        public const string LogDirName = "log";
        public const string LogArcName = "arc";
        public const string LogArcRegName = "arcreg";
        public const string LogTmpName = "tmp";
        public const string LogNetName = "net";
        public const string LogOscName = "osc";
        public const string HelpFolderName = "GateHelp";
        public const string DalbeZaFolderName = "DALBEZA";

        public string ArcFolder;
        public string ArcRegFolder;
        public string BasePath;
        public string BinFolder;
        public string EtcFolder;
        public string LogFolder;
        public string NetFolder;
        public string OscFolder;
        public string TmpFolder;
        public string HelpFolder;
        public string DalbeZaFolder;

        public List<string> GatePathsList;

        public GatePathes()
        {
            BasePath = GetBasePath();
            LogFolder = Path.Combine(BasePath, LogDirName);
            ArcFolder = Path.Combine(BasePath, LogArcName);
            ArcRegFolder = Path.Combine(BasePath, LogArcRegName);
            TmpFolder = Path.Combine(BasePath, LogTmpName);
            NetFolder = Path.Combine(BasePath, LogNetName);
            OscFolder = Path.Combine(BasePath, LogOscName);
            EtcFolder = BasePath;
            BinFolder = AppDomain.CurrentDomain.BaseDirectory;
            HelpFolder = Path.Combine(BinFolder, HelpFolderName);
            // Directory.GetParent returns null when BasePath is a root, and construction then
            // fails with InvalidOperationException.
            DalbeZaFolder = Path.Combine(Directory.GetParent(BasePath)?.FullName ?? throw new InvalidOperationException(), DalbeZaFolderName);

            // CreateDirectory also creates missing parents. The Exists checks leave folders that
            // already exist untouched when another instance is constructed.
            if (!Directory.Exists(BasePath)) Directory.CreateDirectory(BasePath);
            if (!Directory.Exists(LogFolder)) Directory.CreateDirectory(LogFolder);
            if (!Directory.Exists(ArcFolder)) Directory.CreateDirectory(ArcFolder);
            if (!Directory.Exists(ArcRegFolder)) Directory.CreateDirectory(ArcRegFolder);
            if (!Directory.Exists(TmpFolder)) Directory.CreateDirectory(TmpFolder);
            if (!Directory.Exists(NetFolder)) Directory.CreateDirectory(NetFolder);
            if (!Directory.Exists(OscFolder)) Directory.CreateDirectory(OscFolder);
            if (!Directory.Exists(DalbeZaFolder)) Directory.CreateDirectory(DalbeZaFolder);

            // Holds the bare names of the folders under the base path, but DalbeZaFolder and
            // EtcFolder as full paths.
            GatePathsList = new List<string> { LogArcName, LogArcRegName, LogDirName, LogTmpName, LogNetName, LogOscName, DalbeZaFolder, EtcFolder };
        }

        #region Методы

        public string GetFolderByDirType(DIR dir)
        {
            switch (dir)
            {
                case DIR.Base:
                    return BasePath;

                case DIR.Arc:
                    return ArcFolder;

                case DIR.ArcReg:
                    return ArcRegFolder;

                // Factory configuration files resolve to the executable's folder, and terminal
                // configuration files to the etc folder, which is the base path.
                case DIR.Bin:
                case DIR.Cz0FactoryFile:
                    return BinFolder;

                case DIR.Etc:
                case DIR.Cz0TermFile:
                    return EtcFolder;

                case DIR.Log:
                    return LogFolder;

                case DIR.Net:
                    return NetFolder;

                case DIR.Osc:
                    return OscFolder;

                case DIR.Tmp:
                    return TmpFolder;

                case DIR.DalbeZa:
                    return DalbeZaFolder;

                // Any DIR value not listed above falls back to the base path.
                default:
                    return BasePath;
            }
        }

        /// <summary>
        /// Returns the parent of the WinForms per-user data folder, which ends in a company,
        /// product and version segment, so the result is the product folder without the version.
        /// </summary>
        public static string GetBasePath()
        {
            string folder = Application.UserAppDataPath;
            // Reading UserAppDataPath creates the version folder. Deleting it here removes it
            // again; Directory.Delete only removes an empty folder and throws if it has content.
            Directory.Delete(folder);
            var splittedFolder = folder.Split(Path.DirectorySeparatorChar);
            // ReSharper disable once PossibleNullReferenceException
            // ReSharper disable once RedundantStringFormatCall, ReSharper disable once UseStringInterpolation
            splittedFolder[0] += String.Format("{0}", Path.DirectorySeparatorChar);
            // The drive segment gets its separator back so Path.Combine treats it as rooted, and
            // the last segment is dropped. For example, C:\A\Co\Prod\V splits into C:, A, Co, Prod
            // and V, and becomes C:\A\Co\Prod.
            string path = Path.Combine(splittedFolder.Take(splittedFolder.Count() - 1).ToArray());
            return path;
        }
        #endregion
    }
}
