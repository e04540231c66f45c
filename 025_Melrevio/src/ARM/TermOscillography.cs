/*
 * Manages oscillogram records on a terminal. It lists the oscillogram directory, gathers file info
 * for every record, downloads the newest record, a chosen record or an mcf file into a local temp
 * folder, and triggers a manual recording by writing to a memory block. Listing is a two-step
 * chain: ReadOscillFiles queues a directory task, its result queues one info task per record, and
 * ReadOscFilesCompleteHandler fires once currOsc reaches oscCount. Downloads and the start command
 * report back through their own events. Failures set the public error flags, which callers read
 * after an event.
 */
using static Melrevio.Common.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.Archiver;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using static Melrevio.Common.Types;
using Melrevio.UUtils;

namespace Melrevio.ARM
{
    /// <summary>
    /// Carries the local destination path of a finished or failed mcf download.
    /// </summary>
    public class OscillFileOpEventArgs : EventArgs
    {
        public string FileName { get; set; }

        public OscillFileOpEventArgs(string fileName)
        {
            FileName = fileName;
        }
    }

    /// <summary>
    /// IsError is true when the start-command memory write failed.
    /// </summary>
    public class OscStartCompleteEventArgs : EventArgs
    {
        public bool IsError { get; set; }

        public OscStartCompleteEventArgs(bool isError)
        {
            IsError = isError;
        }
    }

    /// <summary>
    /// File and memory outcomes all come back through the interface callbacks, and the class routes
    /// them by operation type, file extension or client id.
    /// </summary>
    public class TermOscillography : ISubscriberWrite, IFileWaitObject
    {
        /// <summary>
        /// Client id that marks the start-command write in the memory callbacks.
        /// </summary>
        const int WriteOscillStartID = 1;

        public bool LastOscillFilesOperationError = false;//ошибка при любой файловой операции
        public bool LastOscillStartOperationError = false;//ошибка при ошибке запроса осциллограммы

        Terminal _terminal = null;

        public event OscStartCompleteEventHandler OscStartCompleteHandler = null;
        public event EventHandler ReadOscFilesCompleteHandler = null;
        public event EventHandler ReadLastOscFilesCompleteHandler = null;
        public event OscillFileOpCompleteEventHandler ReadMcfFileCompleteHandler = null;

        /// <summary>
        /// Rebuilt on every listing: cleared when the directory task returns and filled as each
        /// info task completes.
        /// </summary>
        public List<OscillFileItem> OscillFiles = new List<OscillFileItem>();
        /// <summary>
        /// Names of the .mcf files seen in the last listing, used to mark records that have a
        /// matching mcf.
        /// </summary>
        private List<string> _mcfFiles = new List<string>();
        public string LastOscFilePhisycalPath = string.Empty;
        /// <summary>
        /// Force-oscillation block looked up when Terminal is set; while it is null,
        /// StartOscillography does nothing.
        /// </summary>
        CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockOscill = null;
        /// <summary>
        /// Info tasks finished in the current listing, counted against oscCount queued; reaching
        /// oscCount raises ReadOscFilesCompleteHandler.
        /// </summary>
        int currOsc = 0;
        int oscCount = 0;
        /// <summary>
        /// Name of the mcf file being downloaded; cleared when its task ends, whether it succeeded
        /// or failed.
        /// </summary>
        private string _currentMcfFile = string.Empty;

        public TermOscillography(Terminal terminal)
        {
            this.Terminal = terminal;
        }

        /// <summary>
        /// Reports busy whenever any handler is subscribed to ReadLastOscFilesCompleteHandler,
        /// whether or not a download is running.
        /// </summary>
        public bool Busy
        {
            get { return ReadLastOscFilesCompleteHandler != null; }
        }

        #region IFileWaitObject Members

        /// <summary>
        /// A failed mcf download still raises ReadMcfFileCompleteHandler, and any failed receive
        /// also raises ReadLastOscFilesCompleteHandler, so a failed mcf receive raises both.
        /// Callers tell failure apart by LastOscillFilesOperationError.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            FileTask ftask = filetask_ as FileTask;
            if (ftask == null)
                return;
            if (Path.GetExtension(ftask.DestFileName) == ".mcf")
            {
                _currentMcfFile = string.Empty;
                OnReadMcfFileComplete(new OscillFileOpEventArgs(ftask.DestFileName));
            }
            if (ftask.State == FileState.Error)
                LastOscillFilesOperationError = true;
            if (ftask.FileOperation == FileOperationType.Recieve)
                OnReadLastOscFilesComplete(EventArgs.Empty);
        }

        void IFileWaitObject.Handle(object filetask_)
        {
            FileTask ftask = filetask_ as FileTask;
            if (ftask == null)
                return;
            if (ftask.State == FileState.Done)
            {
                LastOscillFilesOperationError = false;
                switch (ftask.FileOperation)
                {
                    // Each listing clears the previous results before reading the names passed
                    // back with the task.
                    case FileOperationType.DirEntry:
                        {
                            OscillFiles.Clear();
                            _mcfFiles.Clear();
                            List<string> filenames = ftask.ParamForWaitObject as List<string>;
                            if (filenames != null)
                            {
                                oscCount = 0;
                                var extCharIndex = Terminal.Config.CzgVersion >= "4.3.0.0" ? 'A' : 'O';
                                foreach (var filename in filenames)
                                {
                                    string ext = Path.GetExtension(filename).ToUpper();
                                    if (!String.IsNullOrEmpty(filename) && filename != "." &&
                                        filename != ".." && !string.IsNullOrEmpty(ext) && ext.Length > 1 &&
                                        ext[1] == extCharIndex && ext != Features.OscFileExtension)
                                    {
                                        // One info task per record; oscCount counts them so the
                                        // end of the listing can be detected.
                                        _terminal.fileManager.AddTask(1002, 0, FileOperationType.FileInfoOnly,
                                                                      Features.OscillPath + filename, "", this);
                                        oscCount++;
                                    }
                                    else
                                        if (ext.Equals(".mcf", StringComparison.OrdinalIgnoreCase))
                                        {
                                            _mcfFiles.Add(filename);
                                        }
                                }
                            }
                        }
                        break;
                    case FileOperationType.FileInfoOnly:
                        if (ftask.ParamForWaitObject != null)
                        {
                            FileInfoObject fileInfo = ftask.ParamForWaitObject as FileInfoObject;
                            if (fileInfo != null)
                            {
                                // Directory entries are not added to OscillFiles.
                                if ((fileInfo.Attributes & (int)FileAttributes.Directory) !=
                                    (int)FileAttributes.Directory)
                                {
                                    var fileName = Path.GetFileName(ftask.SourceFileName);
                                    if (fileName != null)
                                    {
                                        
                                        string ext = Path.GetExtension(fileName);
                                        string mcffilename = fileName;
                                        // The mcf name is derived from the record name: an 'a'
                                        // extension becomes 'o', then the dot becomes an
                                        // underscore. For example, 'rec01.a12' becomes 'rec01.o12'
                                        // and then 'rec01_o12.mcf'.
                                        if (ext.ToLower()[1] == 'a')
                                        {
                                            mcffilename = Path.GetFileNameWithoutExtension(fileName) + ext.Replace("a", "o");
                                        }
                                        mcffilename = mcffilename.Replace(".", "_") + ".mcf";
                                        // The mcf match ignores case, so 'REC01_O12.MCF' in the
                                        // listing also counts.
                                        var isMcf = _mcfFiles.FirstOrDefault(f => f.Equals(mcffilename, StringComparison.OrdinalIgnoreCase)) != null;
                                        OscillFiles.Add(new OscillFileItem(fileName, isMcf, mcffilename, fileInfo));
                                    }
                                    
                                    // Every file-info task advances currOsc, whether or not the
                                    // record name turns out to be a directory.
                                }
                            }
                        }
                        currOsc++;
                        break;
                    case FileOperationType.Recieve:
                        if (Path.GetExtension(ftask.DestFileName) == ".mcf")
                        {
                            _currentMcfFile = string.Empty;
                            OnReadMcfFileComplete(new OscillFileOpEventArgs(ftask.DestFileName));
                        }
                        else
                        {
                            // The raw download path is stored first, so if unpacking fails
                            // LastOscFilePhisycalPath still points at it.
                            LastOscFilePhisycalPath = ftask.DestFileName;
                            if (Terminal.Config.CzgVersion >= "4.3.0.0")
                            {
                                try
                                {
                                    LastOscFilePhisycalPath = ArhHelper.UnPackOscillogramm(LastOscFilePhisycalPath);
                                }
                                catch (Exception e)
                                {
                                    DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_ProgrammError,
                                        e, DebugLevel.SystemMessage);
                                    Common.Common.ShowError(e.Message);
                                    LastOscillFilesOperationError = true;
                                }
                            }
                            OnReadLastOscFilesComplete(EventArgs.Empty);
                        }
                        break;
                }
            }
            else
                if (ftask.State == FileState.Error)
                {
                    LastOscillFilesOperationError = true;
                    // A failed info task still advances currOsc so the listing can complete.
                    if (ftask.FileOperation == FileOperationType.FileInfoOnly)
                        currOsc++;
                }
            // Checked after every callback. With zero records queued, the listing completes as
            // soon as the directory task returns; the counter is then reset for the next listing.
            if (currOsc >= oscCount)
            {
                OnReadOscFilesComplete(EventArgs.Empty);
                currOsc = 0;
            }
        }

        #endregion

        #region ISubscriberWrite Members

        /// <summary>
        /// Only the start-command write is handled; other client ids are ignored.
        /// </summary>
        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case WriteOscillStartID:
                    LastOscillStartOperationError = false;
                    DebugManager.AppendDebugMessageWithLevel(Resources.TermOscillography_Handle_ManualOscStart,
                                                             DebugLevel.OscillMessage);
                    OnOscStartComplete(new OscStartCompleteEventArgs(false));
                    break;
            }
        }

        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case WriteOscillStartID:
                    LastOscillStartOperationError = true;
                    DebugManager.AppendDebugMessageWithLevel(Resources.TermOscillography_HandleError_ManualOscStartError,
                                                             DebugLevel.OscillMessage);
                    OnOscStartComplete(new OscStartCompleteEventArgs(true));
                    break;
            }
        }
        #endregion

        void OnOscStartComplete(OscStartCompleteEventArgs e)
        {
            if (OscStartCompleteHandler != null)
                OscStartCompleteHandler(this, e);
        }

        void OnReadOscFilesComplete(EventArgs e)
        {
            if (ReadOscFilesCompleteHandler != null)
                ReadOscFilesCompleteHandler(this, e);
        }

        void OnReadLastOscFilesComplete(EventArgs e)
        {
            if (ReadLastOscFilesCompleteHandler != null)
                ReadLastOscFilesCompleteHandler(this, e);
        }

        void OnReadMcfFileComplete(OscillFileOpEventArgs e)
        {
            if (ReadMcfFileCompleteHandler != null)
                ReadMcfFileCompleteHandler(this, e);
        }

        /// <summary>
        /// Writes the 16-bit value 1 into the force-oscillation block; the result arrives through
        /// Handle or HandleError under WriteOscillStartID.
        /// </summary>
        public void StartOscillography()
        {
            if (_terminal == null || lzgMemoryBlockOscill == null) return;
            var workdata = new List<byte>();
            workdata.AddRange(Utils.ToByteArray((ushort) 1));
            _terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockOscill.Address, lzgMemoryBlockOscill.Size, workdata), this, WriteOscillStartID);
        }

        /// <summary>
        /// currOsc is reset before queuing so a previous listing's count cannot end this one early.
        /// </summary>
        public void ReadOscillFiles()
        {
            currOsc = 0;
            if (_terminal == null) return;
            _terminal.fileManager.AddTask(1016, 0, FileOperationType.DirEntry, Features.OscillPath, string.Empty, this);
        }

        public OscillFileItem LastOscillFile
        {
            get
            {
                OscillFileItem lastOsc = new OscillFileItem();
                DateTime lastOscillDateTime = new DateTime(0);
                string extoscill = Terminal.Config.CzgVersion >= "4.3.0.0" ? ".a" : ".o";
                foreach (OscillFileItem item in OscillFiles)
                    if ((item.FileInfo.Date.Ticks > lastOscillDateTime.Ticks) && Path.GetExtension(item.Name).ToLower().Contains(extoscill))
                    {
                        lastOscillDateTime = item.FileInfo.Date;
                        lastOsc = item;
                    }
                return lastOsc;
            }
        }

        /// <summary>
        /// Does nothing when there is no last record. The file is saved under its own name in
        /// destPath or, if destPath is empty, in the terminal's temp folder.
        /// </summary>
        public void ReadLastOscill(string destPath = "")
        {
            string filename = LastOscillFile.Name;
            if (String.IsNullOrEmpty(filename)) return;
            
            if (!Directory.Exists(_terminal.FullLocalTempOscDir))
                Directory.CreateDirectory(_terminal.FullLocalTempOscDir);

            _terminal.fileManager.AddTask(1003, 0, FileOperationType.Recieve, Features.OscillPath + filename,
                                          Path.Combine(string.IsNullOrEmpty(destPath) ? _terminal.FullLocalTempOscDir : destPath,
                                                       Path.GetFileName(filename)), this);
        }

        /// <summary>
        /// Unlike ReadLastOscill, the local path is built by plain concatenation, so it relies on
        /// FullLocalTempOscDir ending with a separator.
        /// </summary>
        public void RequestOscill(string fileName)
        {
            if (!Directory.Exists(_terminal.FullLocalTempOscDir))
                Directory.CreateDirectory(_terminal.FullLocalTempOscDir);

            _terminal.fileManager.AddTask(1003, 0, FileOperationType.Recieve, Features.OscillPath + fileName,
                                          _terminal.FullLocalTempOscDir + Path.GetFileName(fileName), this);
        }

        /// <summary>
        /// Only the file name part is kept, and an empty name aborts; the result comes back through
        /// ReadMcfFileCompleteHandler.
        /// </summary>
        public void ReadMcfFile(string mcfFileName)
        {
            _currentMcfFile = Path.GetFileName(mcfFileName);
            if (string.IsNullOrEmpty(_currentMcfFile)) return;

            if (!Directory.Exists(_terminal.FullLocalTempOscDir))
                Directory.CreateDirectory(_terminal.FullLocalTempOscDir);

            _terminal.fileManager.AddTask(1003, 0, FileOperationType.Recieve, Features.OscillPath + _currentMcfFile,
                              _terminal.FullLocalTempOscDir + Path.GetFileName(_currentMcfFile), this);
        }

        public Terminal Terminal
        {
            get
            {
                return _terminal;
            }
            // Setting a new terminal looks up the force-oscillation block once; if the new
            // terminal or its memory map is null, lzgMemoryBlockOscill keeps its previous value.
            set
            {
                if (_terminal != value)
                {
                    _terminal = value;
                    if (_terminal != null)
                        if(_terminal.MemMapManager!=null)
                            lzgMemoryBlockOscill = _terminal.MemMapManager[(int)CZGLib.LZG.Memory.LZGMemoryMapType.ForceOscillationBlock];
                }
            }
        }
        #region Internal Types

        /// <summary>
        /// One listed record, holding its device file info and the name of its expected mcf file.
        /// </summary>
        public struct OscillFileItem
        {
            public readonly String Name;
            /// <summary>
            /// True when the listing also contained the derived mcf file name.
            /// </summary>
            public bool ExistOMP;
            public string McfFileName;
            public string LocalMcfFileName;
            public FileInfoObject FileInfo;
            

            public OscillFileItem(String name, bool existOMP, string mcfFileName, FileInfoObject fileInfo)
            {
                this.Name = name;
                this.ExistOMP = existOMP;
                this.McfFileName = mcfFileName;
                FileInfo = fileInfo;
                LocalMcfFileName = string.Empty;
            }

            /// <summary>
            /// Two items are equal when their names match and their info objects agree on
            /// attributes, date and size, even if the info objects themselves are different
            /// instances.
            /// </summary>
            public override bool Equals(object obj)
            {
                OscillFileItem item = (OscillFileItem)obj;
                return (item.Name.Equals(this.Name) && item.FileInfo.Attributes == this.FileInfo.Attributes &&
                    item.FileInfo.Date == this.FileInfo.Date && item.FileInfo.Size == this.FileInfo.Size);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        #endregion
    }
}
