namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Номера параметров строки настройки логического элемента, сохраняемых в ресурсах языков.
    /// </summary>
    internal enum LanguageElementParameterIndex
    {
        /// <summary>Имя элемента (столбец 4 строки настройки).</summary>
        LEName = 4
    }
}
