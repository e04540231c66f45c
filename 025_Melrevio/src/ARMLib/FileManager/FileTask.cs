/*
 * Describes one file operation queued with a terminal's file manager. It holds the kind of
 * operation, the source and destination files, and the object waiting for the result
 * (FileWaitObject, plus a result payload in ParamForWaitObject). It also tracks progress in State,
 * CompleteCode and ErrorCode. ServerFileTask adds a directory kind, and the two EventArgs classes
 * pass a task to event handlers.
 */
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib.FileManager
{
    public class FileTask
    {
        public IFileWaitObject FileWaitObject;
        public int FormID;
        public int ID;
        public object ParamForWaitObject;
        public ARMTask ParentTask;
        public int SysTaskID;
        public int WaitCounter;
        public System.DateTime BeginOperationTime = System.DateTime.Now;


        public FileInfoObject SourceFileNameFileInfoObject;
        public FileInfoObject TmpFileNameFileInfoObject;
        public FileCompleteCode CompleteCode = FileCompleteCode.None;
        public string DestFileName = string.Empty;
        public FileErrorCode ErrorCode = FileErrorCode.Unknown;
        public FileOperationType FileOperation = FileOperationType.None;
        public string SourceFileName = string.Empty;
        public FileState State = FileState.None;
        public bool NeedCrc = false;
        public string TmpFileName = string.Empty;

        public FileTask()
        {
        }

        /// <summary>
        /// Takes a snapshot of the source file's info at construction. A missing file gives the
        /// zero-valued FileInfoObject from FromFile.
        /// </summary>
        public FileTask(int systaskid, int formid, FileOperationType operation, string sourcefile, string destfile,
                        IFileWaitObject filewaitobject, ARMTask parentTask)
        {
            SysTaskID = systaskid;
            FormID = formid;
            FileOperation = operation;
            SourceFileName = sourcefile;
            DestFileName = destfile;
            FileWaitObject = filewaitobject;
            ParentTask = parentTask;
            SourceFileNameFileInfoObject = FileInfoObject.FromFile(SourceFileName);
        }

        /// <summary>
        /// A plain sum of three ids, so different combinations can give the same value. For
        /// example, 1016+0+5 and 1000+16+5 both give 1021.
        /// </summary>
        public int FullID
        {
            get { return SysTaskID + FormID + ID; }
        }
    }

    public class ServerFileTask : FileTask
    {
        /// <summary>
        /// Stays DIR_ABSOLUTE when the parameterless constructor is used.
        /// </summary>
        public DIR DirType = DIR.DIR_ABSOLUTE;

        public ServerFileTask()
        {
        }

        public ServerFileTask(int systaskid, int formid, FileOperationType operation, string sourcefile, string destfile,
                              IFileWaitObject filewaitobject, DIR dir, ARMTask parentTask)
            : base(systaskid, formid, operation, sourcefile, destfile, filewaitobject, parentTask)
        {
            DirType = dir;
        }
    }
    #region HandleEvents
    public class CreateTaskHandleEventArgs : System.EventArgs
    {
        public CreateTaskHandleEventArgs(FileTask task)
        {
            Task = task;
        }

        public FileTask Task { get; private set; }
    }
    public class DoCommandHandleEventArgs : System.EventArgs
    {
        public DoCommandHandleEventArgs(FileTask task)
        {
            Task = task;
        }

        public FileTask Task { get; private set; }
    }
    #endregion
}
