/*
 * Tracks a set of files to fetch from a terminal and raises LoadCompleteHandler once each of them
 * has been reported as received. The names come from a string array, or from the root element text
 * of an XML file split on semicolons, line breaks and tabs. BeginLoad queues one receive task per
 * file with this object as the wait object. The file manager then calls Handle for each task,
 * which records the finished names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    public class DownLoadFilesManager : IFileWaitObject
    {
        public event EventHandler LoadCompleteHandler = null;

        /// <summary>
        /// Maps each file name to the flag passed with its receive task. Adding a duplicate name
        /// throws ArgumentException.
        /// </summary>
        private readonly Dictionary<string, bool> _files = new Dictionary<string,bool>();
        private readonly List<string> _filesRecived = new List<string>();

        public DownLoadFilesManager(string fileName)
        {
            Load(fileName);
        }

        public DownLoadFilesManager(string[] filelist, bool needToCheckForCRC = true)
        {
            AppendFiles(filelist, needToCheckForCRC);
        }

        #region IFileWaitObject

        /// <summary>
        /// Errors delivered here are not recorded as received, so a file that ends up only here
        /// prevents completion.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            
        }

        void IFileWaitObject.Handle(object task)
        {
            var fileTask = task as  FileManager.FileTask;

            if (fileTask == null)
                return;

            // A file counts as received when it finishes, or when it fails with FileInfoError.
            if (fileTask.State == FileManager.FileState.Done || 
                fileTask.State == FileManager.FileState.Error && fileTask.ErrorCode == FileManager.FileErrorCode.FileInfoError)
            {
                if(!_filesRecived.Contains(fileTask.SourceFileName))
                    _filesRecived.Add(fileTask.SourceFileName);
            }

            // Keys are trimmed before the comparison because BeginLoad sends trimmed names. Once
            // every file is present, each later call to Handle raises the event again.
            if (_files.Keys.All(@file => _filesRecived.Contains(@file.Trim())))
                OnLoadComplete(EventArgs.Empty);
        }

        #endregion

        public void AppendFiles(string[] filelist, bool needToCheckForCRC = true)
        {
            foreach (string file in filelist)
                _files.Add(file, needToCheckForCRC);
        }

        private void Load(string fileName)
        {
            if (!File.Exists(fileName))
                return;

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(fileName);

            XmlElement filesElement = document.DocumentElement;
            if (filesElement == null)
                return;

            // InnerText joins the text of all child nodes, so names may also be spread over nested
            // elements.
            string filelist = filesElement.InnerText;

            foreach (string file in filelist.Split(new[] {";", "\r", "\n", "\t"}, StringSplitOptions.RemoveEmptyEntries).ToArray())
            {
                _files.Add(file, true);
            }
        }

        private void OnLoadComplete(EventArgs e)
        {
            if (LoadCompleteHandler != null)
                LoadCompleteHandler(this, e);
        }

        public void BeginLoad(Terminal terminal, string loadDir)
        {
            // With no files, completion is raised synchronously and no task is queued.
            if (_files == null || _files.Count == 0)
            {
                OnLoadComplete(EventArgs.Empty);
                return;
            }

            _filesRecived.Clear();
            foreach (KeyValuePair<string, bool> file in _files)
                terminal.fileManager.AddTask(1, 0, Melrevio.ARMLib.FileManager.FileOperationType.Recieve, file.Key.Trim(), loadDir +Path.GetFileName(file.Key.Trim()), this, null, file.Value);
        }
    }
}
