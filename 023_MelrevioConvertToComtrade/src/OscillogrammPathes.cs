/*
 * Builds and manages the file paths for converting one oscillogram file: new temporary directories
 * for configuration and output files, plus destination subdirectories under a target folder.
 * CreatePathes must run first, since it creates all four directories and fills every path
 * property. MoveOscill then moves each file from the temporary output directory into the
 * destination, and DeletePathes removes both temporary directories. Move failures are reported
 * through OscillConverter.WriteMessageAction rather than thrown to the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Melrevio.CZGLib;
using Melrevio.ConvertToComtrade.Properties;

namespace Melrevio.ConvertToComtrade
{
    public class OscillogrammPathes
    {
        public String DzgFileName { get; set; }
        public String CzgFileName { get; set; }
        public String LzgFileName { get; set; }
        public String DatFileName { get; set; }
        public String CffFileName { get; set; }
        public String CfgFileName { get; set; }
        public String HdrFileName { get; set; }
        public String TxtFileName { get; set; }
        public String InfFileName { get; set; }
        public String ConfFilesDirName { get; set; }
        public String ComtradeDirName { get; set; }
        public String DestDirname { get; set; }

        public static OscillogrammPathes CreatePathes(String destdirname, String fileName, bool dirComtradeNeed = true)
        {
            // Each call gets two new GUID-named directories under the system temp path, so
            // separate conversions never write into the same working folder.
            var paspDirName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var comtradeDirName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            if(!Directory.Exists(paspDirName))
                Directory.CreateDirectory(paspDirName);
            if(!Directory.Exists(comtradeDirName))
                Directory.CreateDirectory(comtradeDirName);
            // When dirComtradeNeed is false, Path.Combine with an empty string returns destdirname
            // itself, so both targets become the destination folder.
            var destDirNameC = Path.Combine(destdirname, dirComtradeNeed ? "ConfFiles" : String.Empty);
            var destDirNameD = Path.Combine(destdirname, dirComtradeNeed ? "Comtrade" : String.Empty);
            if (!Directory.Exists(destDirNameC))
                Directory.CreateDirectory(destDirNameC);
            if (!Directory.Exists(destDirNameD))
                Directory.CreateDirectory(destDirNameD);

            var ffName = Path.GetFileNameWithoutExtension(fileName);

            // The output base name keeps the source extension. For "rec.osc", ffName is "rec" and
            // ctrdName is "rec_osc", so every output file is named from "rec_osc" plus its own
            // extension.
            var ctrdName = ffName + Path.GetExtension(fileName).Replace('.', '_');

            var oscillogrammPathes = new OscillogrammPathes
                                         {
                                             DestDirname = destdirname,
                                             ConfFilesDirName = paspDirName,
                                             ComtradeDirName = comtradeDirName,
                                             DzgFileName = Path.Combine(paspDirName, ffName + Features.DzgFileExtension),
                                             CzgFileName = Path.Combine(paspDirName, ffName + Features.CzgFileExtension),
                                             LzgFileName = Path.Combine(paspDirName, ffName + ".lzg"),
                                             DatFileName = Path.Combine(comtradeDirName, ctrdName + Features.DatFileExtension),
                                             CfgFileName = Path.Combine(comtradeDirName, ctrdName + Features.CfgFileExtension),
                                             HdrFileName = Path.Combine(comtradeDirName, ctrdName + Features.HdrFileExtension),
                                             TxtFileName = Path.Combine(comtradeDirName, ctrdName + Features.TxtFileExtension),
                                             InfFileName = Path.Combine(comtradeDirName, ctrdName + Features.InfFileExtension),
                                             CffFileName = Path.Combine(comtradeDirName, ctrdName + Features.CffFileExtension)
                                         };
            return oscillogrammPathes;
        }

        /// <summary>
        /// Pass the same dirComtradeNeed value that was given to CreatePathes, so files land in the
        /// subdirectory that was actually created. Only files in ComtradeDirName are moved; the
        /// configuration files stay in ConfFilesDirName.
        /// </summary>
        public static void MoveOscill(OscillogrammPathes oscillogrammPathes, bool dirComtradeNeed = true)
        {
            if (oscillogrammPathes == null || !Directory.Exists(oscillogrammPathes.ComtradeDirName)
                || !Directory.Exists(oscillogrammPathes.DestDirname)) return;
            foreach (var iFile in Directory.GetFiles(oscillogrammPathes.ComtradeDirName))
            {
                MoveFile(iFile, Path.Combine(oscillogrammPathes.DestDirname, dirComtradeNeed ? "Comtrade" : String.Empty, Path.GetFileName(iFile)));
            }
        }

        public static void DeletePathes(OscillogrammPathes oscillogrammPathes)
        {
            // Nothing is deleted unless both the temporary output directory and the destination
            // folder exist.
            if (oscillogrammPathes == null || !Directory.Exists(oscillogrammPathes.ComtradeDirName)
                || !Directory.Exists(oscillogrammPathes.DestDirname))
                return;
            if (Directory.Exists(oscillogrammPathes.ConfFilesDirName))
                Directory.Delete(oscillogrammPathes.ConfFilesDirName, true);
            if (Directory.Exists(oscillogrammPathes.ComtradeDirName))
                Directory.Delete(oscillogrammPathes.ComtradeDirName, true);

        }

        /// <summary>
        /// An existing destination file is deleted first, because File.Move throws when the target
        /// already exists. Any exception from the delete or the move is caught and reported with
        /// the destination path. The source file then stays in the temporary directory until
        /// DeletePathes removes it.
        /// </summary>
        private static void MoveFile(string sourceFileName, string destFileName)
        {
            try
            {
                if (File.Exists(destFileName))
                    File.Delete(destFileName);
                File.Move(sourceFileName, destFileName);
            }
            catch
            {
                // WriteMessageAction must be assigned before any move can fail, because invoking a
                // null delegate here would throw from inside the catch block.
                OscillConverter.WriteMessageAction.Invoke(String.Format(CultureInfo.CurrentCulture, Resources.ErrorMovingFile, destFileName));
            }
        }
    }
}
