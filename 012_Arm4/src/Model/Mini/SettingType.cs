namespace Arm4.Model.Mini
{
    /// <summary>
    /// Setting kinds. Names match the XML type text, hence the @ keywords. Values are by position,
    /// so do not reorder.
    /// </summary>
    internal enum SettingType
    {
        /// <summary>
        /// Тип IP адрес
        /// </summary>
        ip,
        /// <summary>
        /// Тип MAC адрес
        /// </summary>
        mac,
        /// <summary>
        /// Тип да\нет
        /// </summary>
        @bool,
        /// <summary>
        /// Тип числа с плавающей точкой
        /// </summary>
        @float,
        /// <summary>
        /// тип uint
        /// </summary>
        @uint,
        /// <summary>
        /// Выпадающий список
        /// </summary>
        comboBox,
        /// <summary>
        /// Тип int
        /// </summary>
        @int,
        /// <summary>
        /// The string kinds are fixed 256- and 128-byte fields.
        /// </summary>
        String256,
        String128,
        @ushort,
        @short,
        @double,
    }
}
