/*
 * States of the file-operation machine. Idle is zero, and there are socket-send stages and an
 * asynchronous-wait stage.
 */
namespace Melrevio.Gate.FileManager
{
    enum GateFileOpState
    {
        Idle = 0, // ожидание
        GetFileInfo,
        SetFileInfo,
        Rename,
        Delete,
        GetData,
        SetData,
        CheckSize,
        StartSocketSend,
        SendNextSocketData,
        EndSocketSend,
        Quit,
        WaitForAsyncOperationcomplete
    }
}
