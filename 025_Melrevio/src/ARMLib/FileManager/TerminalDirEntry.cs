/*
 * Lists a terminal directory in two phases through the terminal's file manager. ReadDirectoryInfo
 * queues a DirEntry task. When that task is done, Handle queues one FileInfoOnly task for each
 * name that passes the mask and counts them in _fileCount. Every FileInfoOnly result advances
 * _currFile, and non-directory entries are added to DirectoryFiles. When _currFile reaches
 * _fileCount, ReadFilesCompleteHandler fires. LastDirectoryReadingError records whether the most
 * recent result was a failure.
 */
using System;
using System.Collections.Generic;
using Melrevio.ARMLib.Terminals.TerminalE3;
using static Melrevio.Common.Types;
using System.IO;

namespace Melrevio.ARMLib.FileManager
{
    public class TerminalDirEntry : IFileWaitObject
    {
        private readonly string _mask;
        private int _currFile;
        private int _fileCount;

        public TerminalDirEntry(Terminal terminal, string mask = "")
        {
            Terminal = terminal;
            LastDirectoryReadingError = false;
            _mask = mask;
        }

        /// <summary>
        /// True whenever any handler is subscribed to ReadFilesCompleteHandler, whether or not a
        /// read is running.
        /// </summary>
        public bool Busy
        {
            get { return ReadFilesCompleteHandler != null; }
        }

        /// <summary>
        /// An error on the DirEntry task ends the listing at once. Errors on per-file tasks only
        /// set the flag when their State is Error, and they do not advance _currFile.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            var fileTask = filetask_ as FileTask;

            if(fileTask == null) return;

            if (fileTask.State == FileState.Error)
                LastDirectoryReadingError = true;
            if (fileTask.FileOperation == FileOperationType.DirEntry)
                OnReadFilesComplete(new EventArgs());
        }

        void IFileWaitObject.Handle(object filetask_)
        {
            var fileTask = filetask_ as FileTask;

            if(fileTask == null) return;

// ReSharper disable once SwitchStatementMissingSomeCases
            switch (fileTask.State)
            {
                case FileState.Done:
                    LastDirectoryReadingError = false;
                    switch (fileTask.FileOperation)
                    {
                        // Clears earlier results and restarts the count. Entries are added later,
                        // as each FileInfoOnly task completes. If no name passes the filter,
                        // _fileCount stays 0 and the check at the end fires completion
                        // immediately.
                        case FileOperationType.DirEntry:
                            DirectoryFiles.Clear();
                            var fileNames = fileTask.ParamForWaitObject as List<string>;
                            if (fileNames != null)
                            {
                                _fileCount = 0;
                                foreach (var fileName in fileNames)
                                {
                                    // Skips empty names and the "." and ".." entries. An empty
                                    // mask accepts every name; otherwise the name must end with
                                    // the mask, ignoring case, so ".txt" accepts "LOG.TXT".
                                    if (!string.IsNullOrEmpty(fileName) && fileName != "." && fileName != ".." &&
                                        (_mask == "" ||
                                         fileName.EndsWith(_mask, StringComparison.InvariantCultureIgnoreCase)))
                                    {
                                        // The source path is built by plain concatenation, so _dir
                                        // must already end with a separator. The destination is
                                        // built with Path.Combine.
                                        Terminal.fileManager.AddTask(1016, 0, FileOperationType.FileInfoOnly,
                                                                              _dir + fileName,
                                                                              Path.Combine(_destDir, fileName), this, null, true);
                                        _fileCount++;
                                    }
                                }
                            }
                            break;

                        case FileOperationType.FileInfoOnly:
                            var fileInfo = fileTask.ParamForWaitObject as FileInfoObject;
                            if (fileInfo != null)
                            {
                                // 16 is the directory bit in both the .NET and DOS attribute sets,
                                // so directories are counted but not listed.
                                if ((fileInfo.Attributes & 16) != 16)
                                {
                                    var fileName = Path.GetFileName(fileTask.SourceFileName);
                                    if (fileName != null)
                                        DirectoryFiles.Add(new DirEntryItem
                                        {
                                            FileInfo = fileInfo,
                                            FileName = fileTask.SourceFileName
                                        });
                                }
                                _currFile++;
                            }
                            break;
                    }
                    break;

                // A failed per-file task still counts as processed, so the listing can finish. A
                // failure of any other operation ends the listing at once.
                case FileState.Error:
                    LastDirectoryReadingError = true;
                    if (fileTask.FileOperation != FileOperationType.FileInfoOnly) OnReadFilesComplete(new EventArgs());
                    else _currFile++;
                    break;
            }
            // Checked after each call, including the DirEntry result. When the count is reached,
            // it fires completion and rewinds _currFile for the next listing.
            if (_currFile >= _fileCount)
            {
                OnReadFilesComplete(new EventArgs());
                _currFile = 0;
            }
        }

        private void OnReadFilesComplete(EventArgs e)
        {
            if (ReadFilesCompleteHandler != null) ReadFilesCompleteHandler(this, e);
        }

        /// <summary>
        /// Stores both directories before the terminal check. With a null Terminal nothing is
        /// queued and no event is ever raised.
        /// </summary>
        public void ReadDirectoryInfo(string dir, string destDir)
        {
            _dir = dir;
            _destDir = destDir;
            if (Terminal == null) return;
            Terminal.fileManager.AddTask(1016, 0, FileOperationType.DirEntry, dir,
                                                  string.Empty, this, null, true);
        }

        #region Handle Event

        public event EventHandler ReadFilesCompleteHandler;

        #endregion

        #region properties

        public Terminal Terminal { get; set; }
        private string _dir = string.Empty;
        private string _destDir = string.Empty;
        public bool LastDirectoryReadingError;

        public class DirEntryItem
        {
            public string FileName;
            public FileInfoObject FileInfo;
        }

        public List<DirEntryItem> DirectoryFiles = new List<DirEntryItem>();

        #endregion
    }
}
