namespace Melrevio.CZGLib.LZG.Memory
{
    /// <summary>
    /// Numbers of memory-map blocks (counted from 0: block n of AdrDSPSys.ini less one) that the ARM
    /// reads by name.
    /// </summary>
    public enum LZGMemoryMapType
    {
        ReinitSettingsStatusBlock = 3,  // команды управления страницей памяти настроек
        ForceOscillationBlock = 31      // пуск и состояние осциллографа
    }
}
