/*
 * Keeps a record of downloaded oscillograms. Each record pairs a FileInfo with the name format
 * used and the paths of its COMTRADE files. DownloadedOscillPathList is a plain list whose
 * membership check is keyed on FileInfo. Each DownloadedOscillPath treats its first path as the
 * cfg file and derives the file name and folder from that path.
 */
using System.Collections.Generic;
using System.Linq;
using Cfg.Modbus;

namespace HealthMonitor.View
{
    public class DownloadedOscillPathList
    {
        public List<DownloadedOscillPath> Items { get; set; }

        public DownloadedOscillPathList()
        {
            Items = new List<DownloadedOscillPath>();
        }

        public bool Contains(FileInfo fileInfo)
        {
            // Matching uses the == operator of the FileInfo type, so whether two separate
            // instances with equal data count as the same depends on that type.
            return Items.FirstOrDefault(item => item.FileInfo == fileInfo) != null;
        }

        public void Add(DownloadedOscillPath downloadedOscillPath)
        {
            Items.Add(downloadedOscillPath);
        }
    }

    public class DownloadedOscillPath
    {
        public OscNameFormat OscNameFormat { get; set; }
        public FileInfo FileInfo { get; set; }
        public List<string> ComtradeFiles { get; set; } = new List<string>();
        /// <summary>
        /// The first path is taken as the cfg file, and an empty list gives an empty string. For
        /// example, ["C:\osc\a.cfg", "C:\osc\a.dat"] gives CfgFileName "a.cfg".
        /// </summary>
        public string CfgFileNamePath => ComtradeFiles.Any() ? ComtradeFiles[0] : string.Empty;
        public string CfgFileName => !string.IsNullOrEmpty(CfgFileNamePath) ? System.IO.Path.GetFileName(CfgFileNamePath) : string.Empty;

        public DownloadedOscillPath()
        { }

        public DownloadedOscillPath(OscNameFormat oscNameFormat, FileInfo fileInfo, params string[] files)
        {
            OscNameFormat = oscNameFormat;
            FileInfo = fileInfo;
            // The params array is turned into a new list; with no paths passed the list is empty.
            ComtradeFiles = files.ToList();
        }

        public bool ExistsAllFiles()
        {
            // TrueForAll returns true on an empty list, so a record with no files counts as
            // complete.
            return ComtradeFiles.TrueForAll(System.IO.File.Exists);
        }

        public string FolderPath
        {
            get
            {
                // Gives an empty string unless the first file exists on disk; otherwise it gives
                // that file's directory with a trailing separator, such as "C:\osc\".
                if (!ComtradeFiles.Any() || !System.IO.File.Exists(ComtradeFiles.First()))
                    return string.Empty;
                var directoryName = System.IO.Path.GetDirectoryName(ComtradeFiles.First());
                return directoryName + System.IO.Path.DirectorySeparatorChar;
            }
        }

    }
}
