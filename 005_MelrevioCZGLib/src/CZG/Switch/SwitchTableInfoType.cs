namespace Melrevio.CZGLib.CZG.Switch {

    /// <summary>
    /// Тип таблицы
    /// </summary>
    public enum SwitchTableInfoType {

        /// <summary>
        /// Таблица включения выключателя
        /// </summary>
        On = 1,

        /// <summary>
        /// Таблица отключения выключателя
        /// </summary>
        Off = 2
    }
}
