/*
 * Empties a directory on an E3 terminal in two steps through the terminal's file manager. Clean
 * queues a directory listing with this object as the wait object. Handle receives the finished
 * task and queues one Delete per listed entry. Failed tasks and error callbacks are ignored.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syrotec.AltFXtension;

using Melrevio.ARMLib.FileManager;
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib
{
    public class TerminalDirCleaner:IFileWaitObject
    {
        readonly Terminals.TerminalE3.Terminal term;
        readonly string directory;

        public TerminalDirCleaner(Terminals.TerminalE3.Terminal terminal, string dir)
        {
            term = terminal;
            directory = dir;
        }

        public void Clean()
        {
            term.fileManager.AddTask(1016, -1, FileOperationType.DirEntry, directory + Path.DirectorySeparatorChar, string.Empty, this, null, true);
        }

        public void Handle(object filetask_)
        {
            var filetask = filetask_ as FileTask;
            if (filetask == null)
                return;

            if (filetask.State == FileState.Error)
                return;

            var type = filetask.FileOperation;
            // Delete tasks also report back here, but only a DirEntry result queues further work,
            // so cleaning stops after one round.
            if (type == FileOperationType.DirEntry)
            {
                var paramWait = filetask.ParamForWaitObject as List<string>;
                if (paramWait != null)
                {
                    // Entry names arrive as a List<string> in ParamForWaitObject. The . and ..
                    // entries are skipped, so only the directory's contents get Delete tasks.
                    foreach (string f in paramWait.Where(x => x.NotIn(".", "..")))
                    {
                        term.fileManager.AddTask(1016, -1, FileOperationType.Delete, Path.Combine(directory, f),
                                                string.Empty, this, null, true);
                    }
                }
            }
        }

        public void HandleError(object filetask_)
        {
        }
    }
}
