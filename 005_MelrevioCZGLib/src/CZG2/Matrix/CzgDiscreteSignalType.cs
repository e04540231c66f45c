/*
 * Numbers the kinds of discrete signal source: service, protection, GOOSE, MMS, IEC 103/104,
 * Modbus, UPASK and logic signals. ImosSignalSeriousness gives the IMOS signal levels. Members up
 * to nnOUT_GOOSE carry explicit values; the rest take theirs by position.
 */
namespace Melrevio.CZGLib.CZG2.Matrix
{
    /// <summary>
    /// Тип дискретного сигнала.
    /// </summary>
    public enum CzgDiscreteSignalType
    {
        /// <summary>
        /// None at 0 is also the value a default-initialized field of this type holds.
        /// </summary>
        None = 0,
        ServiceSignal = 1,
        InstrumentMovementOutput = 2,
        ProtectOnOff = 3,
        ProtectOutput = 4,
        ProtectCalculatedSignal = 5,
        ReceptCircuit = 6,
        ReceptCircuitCalculatedSignal = 7,
        LogicalSignal = 8,
        LogicalCalcMeasSignal = 9,
        ServiceReceiverUpaskSignal = 10,
        ServiceTransmitterUpaskSignal = 11,
        ReceiverUpaskSignal = 12,
        TransmitterUpaskSignal = 13,
        RecDigitalUpaskSignal = 14,
        TransDigitalUpaskSignal = 15,
        /// <summary>
        /// The SL_Out and InGOOSE members come in Bool, DP and Float triples at 16 to 18 and 19 to
        /// 21. The UPASK line-interface signals come in groups of three at 40 to 42 and 43 to 45.
        /// </summary>
        SL_Out_Bool = 16,
        SL_Out_DP = 17,
        SL_Out_Float = 18,
        InGOOSE_Bool = 19,
        InGOOSE_DP = 20,
        InGOOSE_Float = 21,
        CalcMeas_Float = 22,
        DSPSignal = 23,
        SSFSignal = 24,
        MMS = 25,
        Mnemonic = 26,
        Keyboard = 27,
        ButtonEckKeySignal = 28,
        ButtonLcdEckKeySignal = 29,
        ParametersLineSignal = 30,
        AnalogInputSignal = 31,
        AngAnalogInputSignal = 32,
        ModbusClientDataBool = 33,
        ModbusClientDataFloat = 34,
        SettlementCycleSignal = 35,
        DigitalProtectServiceSignal = 36,
        InGooseValiditySignal = 37,
        ServiceSettlementCycleSignal = 38,
        Iec104ClientSignal = 39,
        LineIface1UpaskSignal = 40,
        ReceiverLineIface1UpaskSignal = 41,
        TransmitterLineIface1UpaskSignal = 42,
        LineIface2UpaskSignal = 43,
        ReceiverLineIface2UpaskSignal = 44,
        TransmitterLineIface2UpaskSignal = 45,
        MMS_Fcda_Bool = 46,
        MMS_Fcda_Float = 47,
        Iec103Primary_Bool = 48,
        Iec103Primary_Float = 49,
        HFPP_Float = 50,
        BlockStateDiagSignal = 51,
        BlockStatExtSignal = 52,
        InGOOSE_NotReg = 53,
        OscKeySignal = 54,
        // named by 019 LogicEditor; only a name is known
        DiscreteOut = 55,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        CzgDiscreteSignalSignalingOption = 56,
        DatItf = 57,
        DefModeKz = 58,
        HDrDemand = 59,
        HDrEnable = 60,
        OutSignal = 61,
        /// <summary>
        /// SlBool and SlDp (62 and 63) are separate values from SL_Out_Bool and SL_Out_DP (16 and
        /// 17), so a switch case on one name does not match the other.
        /// </summary>
        SlBool = 62,
        SlDp = 63,
        SwitchCircuit = 64,
        // Named by the configurator's views (031).
        Logical = 65,
        Reference = 66,
        nnUNKNOWN = 67,
        nnLOCKOUT = 68,
        nnIN_RIN_GOOSE = 69,
        nnOUT_GOOSE = 70,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        CpSignal,
        /// <summary>
        /// Members from CpSignal on have no explicit value and count on from 71: CpSignal is 71,
        /// Discrete 72, and ZRMS ends at 92. Inserting a member here shifts every value after it.
        /// </summary>
        Discrete,
        EventShort,
        ExtRTS,
        ExtZRMS,
        ExternalDiscrete,
        InputDbPoint,
        Int32,
        LogicInputBit,
        LogicInputBool,
        LogicInputFloat,
        LogicInputLong,
        LogicOutputBit,
        LogicOutputBool,
        LogicOutputFloat,
        LogicOutputLong,
        MathReaderBool,
        MathReaderFloat,
        RTS,
        SettingsNumber,
        Standard,
        ZRMS
    }

    /// <summary>
    /// Серьёзность сигнала ИМОС.
    /// </summary>
    public enum ImosSignalSeriousness
    {
        None = 0,
        Warning = 1,
        Abnormal = 2
    }
}
