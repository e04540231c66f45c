/*
 * States of the Oscill loading machine. Idle is zero, and two states cover waiting for an
 * asynchronous file download and its completion.
 */
namespace Melrevio.Gate.OscManager
{
    enum OscillLoadOpState
    {
        Idle = 0, // ожидание
        GetDirInfo,
        SelectOscills,
        LoadsOscill,
        GetFileInfo,
        GetData,
        LoadNextFile,
        WaitOscFileAsyncDownloaded,
        OscFileAsyncDownloaded,
        Quit
    }
}
