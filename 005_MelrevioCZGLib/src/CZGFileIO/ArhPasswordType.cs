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
        ShRtb = 3
    }
}
