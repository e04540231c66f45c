namespace Melrevio.CZGLib.LZG.Memory
{
    /// <summary>
    /// Тип значения счётчика протокола (the key of its "Counter_Types" record, numbered from 1),
    /// which the ARM's network diagnostics screen (035 NetworkDiagnosticForm) decodes the counter's
    /// bytes by. No file shows the numbers: the records are taken in the order that screen lists them.
    /// </summary>
    public enum CZGMemoryBlockElementType
    {
        None = 0,
        UInt16 = 1,
        Int16 = 2,
        UInt32 = 3,
        Int32 = 4,
        Float = 5,
        /// <summary>Дата и время в BCD.</summary>
        DateTIme = 6,
        /// <summary>Время в отсчётах DSP.</summary>
        Time = 7,
        IPAddress = 8,
        Bool = 9,
        /// <summary>Дата и время (DateTime.ToBinary).</summary>
        DateTime = 10,
        Hex = 11,
        Ascii = 12
    }
}
