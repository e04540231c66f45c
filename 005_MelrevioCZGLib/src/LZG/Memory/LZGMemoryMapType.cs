namespace Melrevio.CZGLib.LZG.Memory
{
    /// <summary>
    /// Numbers of memory-map blocks (counted from 0: block n of AdrDSPSys.ini less one) that the ARM
    /// reads by name.
    /// </summary>
    public enum LZGMemoryMapType
    {
        ReinitSettingsStatusBlock = 3,  // команды управления страницей памяти настроек
        ForceOscillationBlock = 31,     // пуск и состояние осциллографа
        AdcSetting = 140,               // сервис АЦП: команды и состояние калибровки (Arm4's ADCService, block 141)
        HardwareDiagnosis = 38          // диагностика блоков: биты неисправности и состояния по блокам (Arm4's HardwareDiagnosis, block 39)
    }
}
