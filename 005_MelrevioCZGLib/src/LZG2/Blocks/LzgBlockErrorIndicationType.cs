namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// Тип индикации состояния ошибки в блоке
    /// </summary>
    public enum LzgBlockErrorIndicationType
    {
        /// <summary>
        /// Индикация не предусмотрена
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Режим "ошибка есть только предупреждающая"
        /// </summary>
        Warning = 0x01,

        /// <summary>
        /// Режим "ошибка есть только общая"
        /// </summary>
        Error = 0x02,

        /// <summary>
        /// Режим "ошибка есть общая и предупреждающая"
        /// </summary>
        WarningAndError = 0x03,

        /// <summary>
        /// Неизвестный режим (используется, если прочитан неизвестный идентификатор)
        /// </summary>
        Unknown = 0x04
    }
}
