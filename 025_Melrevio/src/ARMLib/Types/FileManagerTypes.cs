namespace Melrevio.ARMLib.FileManager
{
    /// <summary>
    /// What a FileTask does; FileManager queues and runs the tasks of each kind one at a time.
    /// </summary>
    public enum FileOperationType
    {
        None,
        Send,
        Recieve,
        Delete,
        Rename,
        Copy,
        FileInfoOnly,
        RecieveFromServ,
        RecieveArchDirFromServ,
        DirEntry,
        FileDelete,
        DeleteFile,
        UploadFile,
        RenameAndUploadFile,
        RenameFile,
        // the forms' names for operations FileManager runs
        GetFileInfo = FileInfoOnly,
        ChangeDir = DirEntry, // the file managers' directory listing
        DownloadFile = Recieve,
        File2Database = FileInfoOnly // the settings report asks only the files' size and time
    }

    /// <summary>
    /// Step of a FileTask in FileManager.
    /// </summary>
    public enum FileState
    {
        None,
        Ready,
        GetFileInfo,
        Operation,
        GetFileCRC,
        Done,
        Error
    }

    /// <summary>
    /// Why a FileTask failed.
    /// </summary>
    public enum FileErrorCode
    {
        Unknown,
        FileInfoError,
        DirInfoError,
        FileOpError,
        FileExists
    }

    /// <summary>
    /// How a FileTask ended.
    /// </summary>
    public enum FileCompleteCode
    {
        None,
        FileOperationDone,
        FileOperationError,
        FileInfoEqual,
        FileSizeDifferent
    }

    /// <summary>
    /// Server folder a ServerFileTask names; sent to the server as a ushort before the file name,
    /// in the Gate's numbering (013 DIR, GatePathes.GetFolderByDirType): 10 is the Gate's kind for a
    /// name that is a full path, the terminal's own kinds are the Gate's folder of that terminal.
    /// </summary>
    public enum DIR : ushort
    {
        DIR_ABSOLUTE = 10,
        DIR_ARC = 1,
        DIR_CONFIG = 14,
        DIR_DALBEZA = 9,
        DIR_ETC = 4,
        DIR_LOG = 5,
        FILE_MANAGER = 14
    }
}
