namespace Melrevio.CZGLib.ETAL
{
    /// <summary>
    /// Выравнивание параметра
    /// </summary>
    public enum ETALParameterAlignment
    {
        /// <summary>
        /// None is zero, meaning no alignment is set.
        /// </summary>
        None = 0,
        Left = 1,
        Right = 2
    }
}
