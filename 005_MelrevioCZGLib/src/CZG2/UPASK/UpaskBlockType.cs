/*
 * Flag values for a UPASK block; Transceiver is 3, with both the Receiver and Transmitter bits
 * set.
 */
using System;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Тип блока УПАСК.
    /// </summary>
    [Flags]
    public enum UPASKBlockType
    {
        None = 0x0000,
        Receiver= 0x0001,
        Transmitter = 0x0002,
        Transceiver = Receiver | Transmitter
    }
}
