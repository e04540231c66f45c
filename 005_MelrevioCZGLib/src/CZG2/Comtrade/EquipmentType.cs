namespace Melrevio.CZGLib.CZG2.Comtrade
{
    /// <summary>
    /// Тип первичного эквивалента
    /// </summary>
    public enum EquipmentType : byte
    {
        /// <summary>
        /// The enum is byte-backed and implicitly numbered with None as zero, so new types go only
        /// at the end.
        /// </summary>
        None,
        /// <summary>
        /// Линия электропередачи и выключатели
        /// </summary>
        PowerLineAndSwitches,
        /// <summary>
        /// Шунтирующий реактор
        /// </summary>
        ShuntReactor,
        /// <summary>
        /// Трансформатор
        /// </summary>
        Transformer,
        /// <summary>
        /// Генератор
        /// </summary>
        Generator,
        /// <summary>
        /// Выключатель
        /// </summary>
        Switch,
        /// <summary>
        /// Секция шин
        /// </summary>
        BusSection,
        /// <summary>
        /// Батарея
        /// </summary>
        Battery
    }
}
