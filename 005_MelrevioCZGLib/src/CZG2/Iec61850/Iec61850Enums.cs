using System;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    /// <summary>
    /// Буферизация отчёта.
    /// </summary>
    public enum BufferType
    {
        /// <summary>
        /// Buffered is 1, the value that ReportType pairs with the Brcb variants.
        /// </summary>
        Unbuffered = 0,
        Buffered = 1
    }

    /// <summary>
    /// Класс GOOSE-сообщения.
    /// </summary>
    public enum GooseClassType
    {
        None = 0,
        I_Type1A = 1,
        II_Type1B = 2,
        III_Type1B = 3
    }

    /// <summary>
    /// Тип набора данных.
    /// </summary>
    public enum IecDataSetType
    {
        /// <summary>
        /// The order matches the report types: Discrete goes with St, Analog with Mx, then Aux and
        /// Mixed.
        /// </summary>
        Discrete = 0,
        Analog = 1,
        Aux = 2,
        Mixed = 3,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        AnalogInput = 4,
        Auxiliary = 5,
        LogicalSignal = 6,
        Output = 7,
        Аналоговый = 8,
        Вспомогательный = 9,
        Дискретный = 10,
        Смешанный = 11,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        IMOS,
        TEMPLATE
    }

    /// <summary>
    /// Тип сигнала МЭК 61850.
    /// </summary>
    public enum IecSignalType
    {
        /// <summary>
        /// The numbering has gaps (14–15 and 20–28 are unused), so new entries must not take those
        /// numbers without checking stored data.
        /// </summary>
        IMOS = 0,
        Chain = 1,
        CalcMeasure = 2,
        SwitchControl = 3,
        RegDspState = 4,
        LedState = 5,
        Aux = 6,
        RegSSF = 7,
        Modules = 8,
        GooseInState = 9,
        AddNode = 10,
        Inputs = 11,
        Outputs = 12,
        Eck = 13,
        /// <summary>
        /// Here the values jump from 13 to 16.
        /// </summary>
        GooseIn = 16,
        SL_Out_Bool = 17,
        SL_Out_Dp = 18,
        SL_Out_Float = 19,
        /// <summary>
        /// Here the values jump from 19 to 29.
        /// </summary>
        SettlementCycle_Bool = 29,
        SettlementCycle_Float = 30,
        SettlementCycle_Synch_num = 31,
        SettlementCycle_Synchronization = 32,
        Iec103Primary_Bool = 33,
        Iec103Primary_Float = 34,
        Iec104Client = 35,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        AdditionalNode = 36,
        AnalogInput = 37,
        AvrSai = 38,
        BinaryDataReceived = 39,
        CalcVal = 40,
        CalculatedMeasuring = 41,
        CzgBlocksState = 42,
        DiscreteCommands = 43,
        DiscreteInput = 44,
        DiscreteOut = 45,
        DiscreteOutput = 46,
        Dsignal = 47,
        ElectronicKeyInput = 48,
        Gsignal = 49,
        InGoose = 50,
        InputSignal = 51,
        Led = 52,
        RealDspState = 53,
        ReceptCircuitMcp = 54,
        RegSSFstate = 55,
        Reserve = 56,
        Ssignal = 57,
        StateOfInputGooseSubscription = 58,
        SwitchFeedbackStatus = 59,
        SystemDiag = 60,
        TransformerInput = 61
    }

    /// <summary>
    /// Тип элемента данных входящего GOOSE-пакета.
    /// </summary>
    public enum InGoosePacketDataEntryType
    {
        /// <summary>
        /// Value 8 is skipped, and the members are escaped with @ where they collide with C#
        /// keywords.
        /// </summary>
        none = 0,
        @bool = 1,
        @int = 2,
        bitstring = 3,
        bitstring2 = 4,
        @float = 5,
        quality = 6,
        timestamp = 7,
        sps = 9,
        dps = 10,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        AnalogInput = 11,
        BCD = 12,
        BOOLEAN = 13,
        BOOLEAN_ExtPair = 14,
        BOOLEAN_Pair = 15,
        DateTime = 16,
        Dint = 17,
        Dummy = 18,
        ENUMERATED = 19,
        Gs32 = 20,
        INTEGER = 21,
        Integer = 22,
        SignalList = 23,
        TwoBitField = 24,
        Validity = 25
    }

    /// <summary>
    /// Поля, включаемые в отчёт.
    /// </summary>
    [Flags]
    public enum ReportFields
    {
        None = 0,
        /// <summary>
        /// Bit values combine with |. CNF_REV sits at 0x8000, apart from the low-byte fields.
        /// </summary>
        SEQ_NUM = 0x40,
        REPT_TM = 0x20,
        RSN_INC = 0x10,
        DS_NAME = 0x08,
        DAT_REF = 0x04,
        BF_OVFL = 0x02,
        ENTR_ID = 0x01,
        CNF_REV = 0x8000,
        /// <summary>
        /// The default is 0x8070, which combines SEQ_NUM, REPT_TM, RSN_INC and CNF_REV.
        /// </summary>
        Default = SEQ_NUM | REPT_TM | RSN_INC | CNF_REV,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        STATUS_FLAGS = 0x80 // next free bit
    }

    /// <summary>
    /// Условия передачи отчёта.
    /// </summary>
    [Flags]
    public enum ReportTransferOptions
    {
        None = 0,
        DAT_CNG = 0x40,
        QLT_CNG = 0x20,
        DAT_UPD = 0x10,
        INTEGRT = 0x08,
        GI = 0x04,
        /// <summary>
        /// The default is 0x44, which combines DAT_CNG and GI.
        /// </summary>
        Default = DAT_CNG | GI,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        OptionalFields = 0x80 // next free bit
    }

    /// <summary>
    /// Тип отчёта.
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Even values are unbuffered and odd values are buffered, so (int)type &amp; 1 equals the
        /// BufferType, and type / 2 gives the IecDataSetType order.
        /// </summary>
        UrcbSt = 0,
        BrcbSt = 1,
        UrcbMx = 2,
        BrcbMx = 3,
        UrcbAux = 4,
        BrcbAux = 5,
        UrcbMixed = 6,
        BrcbMixed = 7,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        BufferedAnalog = 8,
        BufferedAuxiliary = 9,
        BufferedDiscrete = 10,
        BufferedMixed = 11,
        UnbufferedAnalog = 12,
        UnbufferedAuxiliary = 13,
        UnbufferedDiscrete = 14,
        UnbufferedMixed = 15,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        BUFFERED,
        UNBUFFERED,
        PERIODIC
    }
}
