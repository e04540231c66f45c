namespace Melrevio.CZGLib.CZGFileIO
{
    /// <summary>
    /// Тип пароля ARH-файла
    /// </summary>
    public enum ArhPasswordType
    {
        /// <summary>
        /// none is zero, meaning the file has no password.
        /// </summary>
        none = 0,
        Cfg = 1,
        Core = 2,
        ShRtb = 3,
        /// <summary>
        /// Names the programs use for the archive kinds they open (SmartMonitor: projects, consoles,
        /// terminal archives); next free values.
        /// </summary>
        Compressed = 4,
        Config = 5,
        Console = 6,
        Default = 7,
        IORN1 = 8
    }
}
