namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// 0 marks no block; the codes run 1 to 24 without gaps.
    /// </summary>
    public enum LzgBlockType2
    {
        None = 0,
        Module_Control = 1,
        Module_Indication = 2,
        Module_BinaryInput = 3,
        Module_BinaryOutput = 4,
        Module_AnalogInput = 5,
        Module_CPU = 6,
        Module_VOutput = 7,
        Module_BinaryInOut = 8,
        Module_Connecting = 9,
        Module_VInput = 10,
        Module_Sync = 11,

        /// <summary>
        /// Codes from 12 on follow the earlier ones in sequence; new modules take the next free
        /// number.
        /// </summary>
        Module_SmvInput = 12,
        Module_VAnalogInput = 13,
        Module_Transceiver = 14,
        Module_Autosinchronization = 15,
        Module_CPU_SV = 16,
        Module_LinearFilter = 17,

        /// <summary>
        /// Codes 18 to 24 are consecutive.
        /// </summary>
        Module_PowerAmplifier = 18,
        Module_SwitchgearControl = 19,
        Module_ESwitchKeys = 20,
        Module_CPU_Twfl = 21,
        Module_AnalogInput_Twfl = 22,
        Module_DigitalProcessUnit = 23,
        Module_DigitalInterfaceUnit = 24,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        AdcMeasuring = 25,
        AnalogInput = 26,
        Block17 = 27,
        BlockCpuSv = 28,
        BlockSv = 29,
        CPU_StubMK = 30,
        CpuSV = 31,
        CpuSvBlock = 32,
        Discrete = 33,
        ESwitchKeysLcd = 34,
        Indication_32LED = 35,
        InputBlock_4In = 36,
        InputBlock_4Out = 37,
        ODin = 38,
        PWMControllerBlock = 39,
        RegSSF = 40,
        RegStateDSP = 41,
        Rele_6ROut = 42,
        SmvInput = 43,
        StdDigitalOut = 44,
        StdHardOut = 45,
        TransmittPWM = 46,
        VirtualAnalogInput = 47,
        VirtualInput = 48,
        // Used by name by 035 ADCServiceForm (the network sensor blocks of the ADC service screen); next free value.
        Sensor2WireModbus = 49,
        // Named by the configurator's views (031).
        InputDigitalTransform = 50,
        InputDigital = 51,
        OutputDigitalTransform = 52,
        Control = 53,
        ControlSwitchgear = 54,
        Sync = 55,
        Supply = 56,
        BPS = 57,
        Cpu = 58,
        ReserveFOL = 59,
        Transceiver = 60,
        MainProcessor = 61,
        EventServer = 62,
        IzmerFault = 63,
        MeasuringUpdate = 64,
        Indication = 65,
        Switch = 66,
        eSwitch = 67,
        TimeSynchronizer = 68,
        Register = 69,
        Signalling = 70,
        RegulatorControlSwitchgear = 71,
        TapControlSwitchgear = 72,
        TapControlSwitchgear3 = 73,
        RegulatorControlSwitchgear3 = 74,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        DigitalBlock,
        ExtendMemoryBlock,
        ExtendedDigitalBlock,
        RPA,
        RSTrigger,
        // Output blocks 035's RegBlockStatesForm2 reads from the registrator's "Prc" group; next free values.
        ComplexOutput,
        AdditionalPowerSupply,
        AnalogOutput
    }
}
