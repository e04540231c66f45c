namespace Melrevio.ARMLib.MemoryMap
{
  /// <summary>
  /// Constant used in MemMap functions.
  /// </summary>
  public static class MemMapConst
  {
    /// <summary>
    /// Максимальное количество участков памяти в разделе.
    /// </summary>
    public static int MaxMemInfoCount = 500;

    /// <summary>
    /// Адрес начала отображения ADC
    /// </summary>
    public static int ADCAdress = 65536; // Шестнадцатиричный: 0x010000

    /// <summary>
    /// Адрес начала отображения ADC для терминалов с двумя АЦП
    /// </summary>
    public static int ADCAdress2 = 131072; // Шестнадцатиричный: 0x020000

    /// <summary>
    /// Обозначение макимального адреса для терминалов Sybenor 200
    /// </summary>
    public static int MaxAddrForSybenor200 = 1048575; // Шестнадцатиричный: 0xFFFFF
  }
}
