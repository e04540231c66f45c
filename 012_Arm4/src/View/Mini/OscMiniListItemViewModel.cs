/*
 * Wraps the FileInfo of one remote cfg record. It derives the matching dat and hdr paths and names
 * by swapping the file extension. The date, size and path it shows are read live from that
 * FileInfo.
 */
using Melrevio.CZGLib;
using System;
using Cfg.Modbus;
using Telerik.Windows.Controls;

namespace Arm4.View.Mini
{
    class OscMiniListItemViewModel : ViewModelBase
    {
        public string CfgFileName { get; }
        public string FileNameWithoutExtension { get; }
        /// <summary>
        /// Written by the view's selection handler; it raises no change notification.
        /// </summary>
        public bool IsSelected { get; set; }
        public FileInfo FileInfo { get; }
        public string CfgPath { get; }
        public DateTime Date => FileInfo.Date;
        public uint Size => FileInfo.Size;
        public string Path => FileInfo.Path;
        /// <summary>
        /// Swaps every occurrence of the cfg extension in the path, not only the last one.
        /// </summary>
        public string DatPath => CfgPath.Replace(Features.CfgFileExtension, Features.DatFileExtension);
        public string HdrPath => CfgPath.Replace(Features.CfgFileExtension, Features.HdrFileExtension);
        public string DatFileName => CfgFileName.Replace(Features.CfgFileExtension, Features.DatFileExtension);
        public string HdrFileName => CfgFileName.Replace(Features.CfgFileExtension, Features.HdrFileExtension);

        public OscMiniListItemViewModel(FileInfo cfgFileInfo)
        {
            FileInfo = cfgFileInfo;
            CfgPath = cfgFileInfo.Path;
            // Cuts the first OscPath.Length characters, e.g. "C:\Oscill\a.cfg" becomes "a.cfg"; a
            // path shorter than OscPath throws ArgumentOutOfRangeException.
            CfgFileName = CfgPath.Remove(0, OscListMiniViewModelBase.OscPath.Length);
            FileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(CfgPath);
        }
    }
}
