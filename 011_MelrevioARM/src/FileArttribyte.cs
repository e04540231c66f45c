namespace Melrevio.ARM
{
    /// <summary>
    /// DOS attribute bits of a terminal file (FileInfoObject.Attributes) the explorer tests; the
    /// sub-directory bit is 16, as ARMLib's DosFileAttributes and TerminalDirEntry have it.
    /// </summary>
    public static class FileArttribyte
    {
        public const ushort SubDir = 16;
    }
}
