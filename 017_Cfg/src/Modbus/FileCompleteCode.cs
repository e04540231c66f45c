namespace Cfg.Modbus
{
    /// <summary>
    /// How a file download ended.
    /// </summary>
    public enum FileCompleteCode
    {
        /// <summary>The file was read from the terminal and written.</summary>
        FileOperationDone,
        FileOperationError,
        /// <summary>The local copy has the terminal file's date and size, so it was kept.</summary>
        FileInfoEqual,
    }
}
