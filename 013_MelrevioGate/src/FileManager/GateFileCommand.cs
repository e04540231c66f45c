/*
 * File-manager operations a task can ask for. None is zero and the rest count up from 1 in
 * declaration order, so reordering them changes their numbers.
 */
namespace Melrevio.Gate.FileManager
{
    enum GateFileCommand
    {
        None = 0,
        CopyFile,
        CreateDir,
        DeleteDir,
        GetLogicDisks,
        GetDirInfo,
        GetFileInfo,
        RenameFile,
        DeleteFile,
        RecvFile,
        RecvFileTcpIP,
        RecvFileTcpIPFromServer,
        RecvArchDirTcpIPFromServer,
        ClientSendFilePart,
        SendFile,
        SendFileTcpIP,
        ServerSetFileInfo,
        ServerSetFileInfoUnix,
        ChangeFileTime
    }
}
