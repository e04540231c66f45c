using System;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Функция блока УПАСК.
    /// </summary>
    [Flags]
    public enum UPASKFunction
    {
        /// <summary>
        /// Transceiver equals Receiver | Transmitter (1 | 2 = 3), and HFT equals HFT_K | Receiver
        /// (4 | 1 = 5), so a flag test on Receiver is also true for both.
        /// </summary>
        None = 0,
        Receiver = 1,
        Transmitter = 2,
        Transceiver = 3,
        HFT_K = 4,
        HFT = 5,
        HFPU_Kh300_Kc600 = 6
    }

    /// <summary>
    /// Вид блока УПАСК.
    /// </summary>
    [Flags]
    public enum UPASKTypeBlock
    {
        /// <summary>
        /// Upask is zero, so HasFlag(Upask) is always true and cannot tell it apart from the other
        /// values.
        /// </summary>
        Upask = 0,
        DigitalProcessUnit = 1,
        LineInterface = 2
    }
}
