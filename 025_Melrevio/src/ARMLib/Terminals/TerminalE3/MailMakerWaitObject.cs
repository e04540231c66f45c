/*
 * Waits until a set of terminal files has been fetched. The expected files are held as WaitFiles
 * bits in _waitObjects, built from the terminal's configuration and CZG version in the Terminal
 * setter and added to in ReInit. Each file task reported through Handle or HandleError sets its
 * matching bit in _current. Once _current covers every expected bit, WaitCompleteHandler fires.
 * ReInit clears that progress and, only when ConfigWaiterReInitHandler has a subscriber, starts an
 * asynchronous chain: it lists the LOG directory, then lists XML files for version 4.1 and later,
 * then downloads everything through one DownLoadFilesManager, and raises ConfigWaiterReInitHandler
 * at the end.
 */
using System;
using System.IO;
using System.Linq;
using Melrevio.ARM.Registrator;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.ShIni;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using static Melrevio.Common.Types;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    public class MailMakerWaitObject : IFileWaitObject
    {
        /// <summary>
        /// Bits for files already accounted for. Handle and HandleError only ever add bits; only
        /// ReInit resets the mask to None.
        /// </summary>
        private WaitFiles _current = WaitFiles.None;

        /// <summary>
        /// Baseline files expected from every terminal. Later code mostly ORs bits in and never
        /// resets this mask, so bits added on an earlier Terminal assignment or ReInit stay in
        /// place.
        /// </summary>
        private WaitFiles _waitObjects =
                   WaitFiles.CzgFile | WaitFiles.LzgFile | WaitFiles.TreeDirFile |
                   WaitFiles.RegFile |
                   WaitFiles.ServerConfFile | WaitFiles.RswFile
                   |WaitFiles.GateLogFile | WaitFiles.Line1LogFile;

        public delegate void WaitComplete(object sender);

        /// <summary>
        /// Raised through OnWaitComplete each time a reported task leaves _current covering
        /// _waitObjects.
        /// </summary>
        public event WaitComplete WaitCompleteHandler;

        public delegate void ConfigWaiterReInit(object sender);
        /// <summary>
        /// Raised when the download manager finishes, or straight from the read chain when there is
        /// nothing to download.
        /// </summary>
        public event ConfigWaiterReInit ConfigWaiterReInitHandler;

        /// <summary>
        /// Detaches itself from the manager before raising, so the reinit event fires once for each
        /// completed load.
        /// </summary>
        private void DownLoadFilesManager_LoadCompleteHandler(object sender, EventArgs e)
        {
            _downLoadFilesManager.LoadCompleteHandler -= DownLoadFilesManager_LoadCompleteHandler;
            if (ConfigWaiterReInitHandler != null) ConfigWaiterReInitHandler(this);
        }

        private void OnWaitComplete()
        {
            WaitCompleteHandler?.Invoke(this);
        }

        private DownLoadFilesManager _downLoadFilesManager;

        /// <summary>
        /// Builds a single manager from up to four sources, in this order: the terminal's download
        /// list file, an .arh file for each setting set, the entries found in the LOG directory,
        /// and the entries found in the XML listing. The first source that applies creates the
        /// manager and subscribes the completion handler; each later one appends to it with the
        /// same flag it would have passed when creating. If no source applies, the field stays null
        /// and the callers raise the reinit event themselves.
        /// </summary>
        private void InitDownloadFileManager()
        {
            if (_terminal != null && !string.IsNullOrEmpty(_terminal.DownloadFileList) && System.IO.File.Exists(_terminal.DownloadFileList))
            {
                _downLoadFilesManager = new DownLoadFilesManager(_terminal.DownloadFileList);
                _downLoadFilesManager.LoadCompleteHandler += DownLoadFilesManager_LoadCompleteHandler;
            }
            else
                _downLoadFilesManager = null;


            // Adds .arh files only for configurations whose CZG version is below 4.5.0.7.
            if (_terminal != null && _terminal.ShConfigFile != null &&
                _terminal.Config.CzgVersion < "4.5.0.7")
            {
                // The {0} placeholder is put into the combined path first and filled in
                // afterwards. For example, HDD[0] = @"D:\" and ConfName "main.cfg" give
                // @"D:\main.arh".
                var files = _terminal.ShConfigFile.SettingSetList.Select(settingSet => string.Format(Path.Combine(_terminal.HDD[0], @"{0}.arh"), Path.GetFileNameWithoutExtension(settingSet.ConfName))).ToList();
              
                if (_downLoadFilesManager == null)
                {
                    _downLoadFilesManager = new DownLoadFilesManager(files.ToArray(), true);
                    _downLoadFilesManager.LoadCompleteHandler += DownLoadFilesManager_LoadCompleteHandler;
                }
                else
                    _downLoadFilesManager.AppendFiles(files.ToArray(), true);
            }

            if (_dirEntryReader != null && _dirEntryReader.DirectoryFiles.Count > 0)
            {
                var files = _dirEntryReader.DirectoryFiles.Select(dirFile => dirFile.FileName).ToList();

                if (_downLoadFilesManager == null)
                {
                    _downLoadFilesManager = new DownLoadFilesManager(files.ToArray(), false);
                    _downLoadFilesManager.LoadCompleteHandler += DownLoadFilesManager_LoadCompleteHandler;
                }
                else
                    _downLoadFilesManager.AppendFiles(files.ToArray(), false);
            }

            if (_dirXmlReader != null && _dirXmlReader.DirectoryFiles.Count > 0)
            {
                var files = _dirXmlReader.DirectoryFiles.Select(dirFile => dirFile.FileName).ToList();

                if (_downLoadFilesManager == null)
                {
                    _downLoadFilesManager = new DownLoadFilesManager(files.ToArray(), true);
                    _downLoadFilesManager.LoadCompleteHandler += DownLoadFilesManager_LoadCompleteHandler;
                }
                else
                    _downLoadFilesManager.AppendFiles(files.ToArray(), true);
            }
        }

        /// <summary>
        /// ReInit sets this to false, and sets it to true only when a reinit subscriber exists and
        /// the directory reads begin.
        /// </summary>
        public bool InProcess;
        private Terminal _terminal;
        private TerminalDirEntry _dirEntryReader;
        private TerminalDirEntry _dirXmlReader;

        public Terminal Terminal
        {
            get { return _terminal; }
            set
            {
                _terminal = value;

                if (_terminal == null) return;
                if (_terminal.Config != null)
                {
                    var v = _terminal.Config.Versions[CZGVersionType.CZG];
                    // The string switch is case-sensitive, so only the exact extension ".log" adds
                    // LogFile and LsfFile.
                    switch (Path.GetExtension(_terminal.Config.Project.LogicFileName))
                    {
                        case ".log":
                            _waitObjects |= WaitFiles.LogFile | WaitFiles.LsfFile;
                            break;
                    }
                    // Keeps RegDat and Xml files out of the wait set for this registrator type.
                    if (_terminal.Registrator is Registrator_1_0_0_0)
                        _waitObjects &= ~(WaitFiles.RegDatFile | WaitFiles.XmlFile);

                    if (v <= "4.0.2.0")
                    {
                           _waitObjects |= WaitFiles.DzgFile;
                    }
                    if (v >= "4.1.0.0")
                    {
                        _waitObjects |= WaitFiles.UstDspFile | WaitFiles.TdspNowFile | WaitFiles.TdConfMlFile | WaitFiles.TdBufWFile | WaitFiles.TcontPrmFile | WaitFiles.BlockProgrammConfFile | WaitFiles.BakConfFile;
                        if (v >= "4.5.0.4")
                        {
                            _waitObjects |= WaitFiles.TConfPrmFile;
                            if (v >= "4.5.0.9" && v!= "5.0.0.0" && v!="5.0.0.1")
                            {
                                _waitObjects |= WaitFiles.RsxXmlFile | WaitFiles.LzgXmlFile;
                            }
                        }                        
                    }
                    if (_terminal.Config91 != null 
                        && _terminal.Config91.EthernetProtocols != null
                        && _terminal.Config91.EthernetProtocols.Iec61850IsPresent)
                    {
                        _waitObjects |= WaitFiles.IcdFile;
                        if (v >= "4.5.0.6")
                        {
                            _waitObjects |= WaitFiles.CidFile;
                        }
                    }

                }
            }
        }


        private bool isVersion4100
        {
            get
            {
                return (Terminal.Config != null && Terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion) "4.1.0.0")

                       || ((CZGVersion)Terminal.TerminalInfo.CVER_ >= new CZGVersion(7, 1, 0, 0));
            }
        }

        public MailMakerWaitObject(Terminal terminal)
        {
            this.Terminal = terminal;
        }

        public void ReInit()
        {   if (_terminal.Config==null &&
                (CZGVersion)_terminal.TerminalInfo.CVER_ >= new CZGVersion(7, 1, 0, 0))
            {
                _waitObjects |=WaitFiles.UstDspFile | WaitFiles.TdspNowFile | WaitFiles.TdConfMlFile |
                      WaitFiles.TdBufWFile | WaitFiles.TcontPrmFile | WaitFiles.BlockProgrammConfFile;
                if ((CZGVersion)_terminal.TerminalInfo.CVER_ >= new CZGVersion(7, 1, 0, 4))
                    _waitObjects |=  WaitFiles.TConfPrmFile;
            }
            // Progress is cleared before the subscriber check, so a later ReInit always restarts
            // counting even when no reads follow.
            _current = WaitFiles.None;
            InProcess = false;
            // With no reinit subscriber, ReInit stops here: no directories are listed and no
            // download is built.
            if (ConfigWaiterReInitHandler == null) return;
            InProcess = true;
            if (isVersion4100)
            {
                _waitObjects |= WaitFiles.BakConfFile;
                // OscillFile is added to the wait set only here, never in the Terminal setter.
                _waitObjects |= WaitFiles.OscillFile;
            }
            if (Terminal.Config != null)
            {
                var v = Terminal.Config.Versions[CZGVersionType.CZG];
                if (v >= "4.5.0.9" && v != "5.0.0.0" && v != "5.0.0.1")
                {
                    _waitObjects |= WaitFiles.RsxXmlFile | WaitFiles.LzgXmlFile;
                }
            }
            // First step of the chain: reading the LOG directory into the temporary mail
            // directory. The chain continues in DirEntryReaderOnReadFilesCompleteHandler.
            _dirEntryReader = new TerminalDirEntry(Terminal, "");
            _dirEntryReader.ReadFilesCompleteHandler += DirEntryReaderOnReadFilesCompleteHandler;
            _dirEntryReader.ReadDirectoryInfo(Path.Combine(Terminal.HDD[0], @"LOG\"), Terminal.FullTerminalTempMailDir);
        }

        /// <summary>
        /// Second step. It detaches itself first, then either lists the XML files under HDD[0]
        /// (version 4.1 and later) or goes straight to building the download.
        /// </summary>
        private void DirEntryReaderOnReadFilesCompleteHandler(object sender, EventArgs eventArgs)
        {
            _dirEntryReader.ReadFilesCompleteHandler -= DirEntryReaderOnReadFilesCompleteHandler;
            if (isVersion4100)
            {
               
                    _dirXmlReader = new TerminalDirEntry(Terminal, Features.XmlFileExtension);
                    _dirXmlReader.ReadFilesCompleteHandler += DirXmlReaderOnReadFilesCompleteHandler;
                    _dirXmlReader.ReadDirectoryInfo(Terminal.HDD[0], Terminal.FullTerminalTempMailDir);
            }
            else
            {
                InitDownloadFileManager();
                if (_downLoadFilesManager != null)
                    _downLoadFilesManager.BeginLoad(Terminal, Terminal.FullTerminalTempMailDir);
                else
                    ConfigWaiterReInitHandler(this);
            }
        }

        /// <summary>
        /// Final listing step for version 4.1 and later. It builds the download from every source
        /// gathered so far, or raises reinit at once if there is nothing to download.
        /// </summary>
        private void DirXmlReaderOnReadFilesCompleteHandler(object sender, EventArgs eventArgs)
        {
            _dirXmlReader.ReadFilesCompleteHandler -= DirXmlReaderOnReadFilesCompleteHandler;
            InitDownloadFileManager();
            if (_downLoadFilesManager != null)
                _downLoadFilesManager.BeginLoad(Terminal, Terminal.FullTerminalTempMailDir);
            else
                ConfigWaiterReInitHandler(this);
        }

        /// <summary>
        /// Only a FileOpError on the line-1 log or the gate log counts that file as done, so a
        /// failed open of either log still lets the wait finish. Every other error leaves _current
        /// unchanged, though the completion check is still run.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            var fileTask = filetask_ as FileTask;

            if (fileTask == null)
                return;

            if (
    fileTask.SourceFileName==_terminal.Line1LogFile&& fileTask.ErrorCode == FileErrorCode.FileOpError
            )
            {
                _current |= WaitFiles.Line1LogFile;
            }
            
            if (
       fileTask.SourceFileName == _terminal.GateLogFile && fileTask.ErrorCode == FileErrorCode.FileOpError
               )
            {
                _current |= WaitFiles.GateLogFile;
            }           

            if ((_current & _waitObjects) == _waitObjects)
                OnWaitComplete();
        }

        /// <summary>
        /// A task counts when it is Done, or when it is in Error with FileInfoError or FileOpError;
        /// because &amp;&amp; binds tighter than ||, the error codes are checked only for the Error
        /// state. Tasks in any other state only trigger the completion check.
        /// </summary>
        void IFileWaitObject.Handle(object filetask)
        {
            var fileTask = filetask as FileTask;

            if (fileTask == null)
                return;

            if (fileTask.State == FileState.Done ||
                fileTask.State == FileState.Error &&
                (fileTask.ErrorCode == FileErrorCode.FileInfoError ||
                 fileTask.ErrorCode == FileErrorCode.FileOpError))
            {

                if (this.Terminal.Config != null && this.Terminal.Config.CzgVersion >= (CZGVersion)"4.1.0.0")
                {
                    _current |= WaitFiles.TcontPrmFile;
                }

                // Names are compared as exact, case-sensitive full paths, and the first match in
                // this chain wins. A counted task that matches no name adds no bit.
                if (fileTask.SourceFileName == _terminal.FullCzgName)
                {
                    _current |= WaitFiles.CzgFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullLzgNameNoSpec)
                {
                    _current |= WaitFiles.LzgFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullDzgName)
                {
                    _current |= WaitFiles.DzgFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullLzgXmlName)
                {
                    _current |= WaitFiles.LzgXmlFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullRsxXmlName)
                {
                    _current |= WaitFiles.RsxXmlFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullTreeDirName)
                {
                    _current |= WaitFiles.TreeDirFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullLogName)
                {
                    _current |= WaitFiles.LogFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullLsfName)
                {
                    _current |= WaitFiles.LsfFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullRegDatName)
                {
                    _current |= WaitFiles.RegDatFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullRegName)
                {
                    _current |= WaitFiles.RegFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullXmlName)
                {
                    _current |= WaitFiles.XmlFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullSwitchRegName)
                {
                    _current |= WaitFiles.RswFile;
                }
                else if (fileTask.SourceFileName == _terminal.UstDspName)
                {
                    _current |= WaitFiles.UstDspFile;
                }
                else if (fileTask.SourceFileName == _terminal.TdspNowName)
                {
                    _current |= WaitFiles.TdspNowFile;
                }
                else if (fileTask.SourceFileName == _terminal.TdConfMlName)
                {
                    _current |= WaitFiles.TdConfMlFile;
                }
                else if (fileTask.SourceFileName == _terminal.TdBufwName)
                {
                    _current |= WaitFiles.TdBufWFile;
                }
                else if (fileTask.SourceFileName == _terminal.TContPrmName)
                {
                    _current |= WaitFiles.TcontPrmFile;
                }
                else if (fileTask.SourceFileName == _terminal.TConfPrmName)
                {
                    _current |= WaitFiles.TConfPrmFile;
                }

                else if (fileTask.SourceFileName == _terminal.FullIcdName)
                {
                    _current |= WaitFiles.IcdFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullBlockProgrammConfigName)
                {
                    _current |= WaitFiles.BlockProgrammConfFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullBakConfigName)
                {
                    _current |= WaitFiles.BakConfFile;
                }
                else if (fileTask.SourceFileName == _terminal.FullCidName)
                {
                    _current |= WaitFiles.CidFile;
                }
                else if (Path.GetFileName(fileTask.SourceFileName) == this.Terminal.ServerConfFileName)
                {
                    _current |= WaitFiles.ServerConfFile;
                }
                else if(fileTask.SourceFileName == _terminal.FullOscillName)
                {
                    _current |= WaitFiles.OscillFile;
                }
                else if (fileTask.SourceFileName == _terminal.GateLogFile)
                {
                    _current |= WaitFiles.GateLogFile;
                }
                else if (fileTask.SourceFileName == _terminal.Line1LogFile)
                {
                    _current |= WaitFiles.Line1LogFile;
                }

            }


            // Extra bits in _current are ignored. For example, with _waitObjects = Czg|Lzg and
            // _current = Czg the masks differ; after an LZG task they are equal and the event
            // fires. Because _current is not reset here, every later task fires the event again
            // until ReInit runs.
            if ((_current & _waitObjects) == _waitObjects)
                OnWaitComplete();
        }


    }
}
