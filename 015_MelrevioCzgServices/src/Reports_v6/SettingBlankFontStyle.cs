namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Шрифтовые стили ячеек для бланка уставок
    /// </summary>
    public enum SettingBlankFontStyle
    {
        /// <summary>
        /// Each member picks one cell font style in the settings blank.
        /// </summary>
        sectionName,
        tableName,
        tableContents,
        tableContentsLeft,
        tableContentsRight,
        commentSwitchTable
    }
}
