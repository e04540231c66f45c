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
        HFPU_Kh300_Kc600 = 6,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free bits.
        DigitalAnalogReceiver = 8,
        DigitalAnalogTransmitter = 0x10,
        DsVch = 0x20,
        DsVchTk = 0x40,
        Full = 0x80,
        HF303P = 0x100,
        HF304P = 0x200,
        HFTransceiveDigitalProcessingDevice = 0x400,
        Measurer = 0x800,
        RPUS = 0x1000,
        ReceiverPMapiControl = 0x2000,
        Receivers = 0x4000,
        RecieverSignal = 0x8000,
        Repeater = 0x10000,
        ShftK = 0x20000,
        ShftT = 0x40000,
        TransferSignalOrCommand = 0x80000,
        TransmitterPMapiControl = 0x100000,
        // Named by the configurator's views (031): the next free bits.
        PVZL = 0x200000,
        PVZLK = 0x400000,
        UPASKHfProtect = 0x800000,
        UPASKPvzlProtect = 0x1000000,
        UPASKPvzlAk = 0x2000000,
        AutomaticProtection = 0x4000000,
        // Member(s) the 031 views name; no value shown anywhere, so the next free bits.
        L5L1 = 0x8000000,
        Buffer = 0x10000000,
        Protect = 0x20000000, // named by 031's logic views
        ReceiverTransmitterProtect = Transceiver | Protect,
        Дипломат = 0x40000000,
        АПВ = unchecked((int)0x80000000)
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
        LineInterface = 2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free bits.
        Normal = 4,
        Transmitter = 8
    }
}
