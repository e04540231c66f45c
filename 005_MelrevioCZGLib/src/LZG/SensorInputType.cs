namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Starts at 0, unlike ChainInputType where Voltage is 1; do not convert between the two by
    /// casting.
    /// </summary>
    public enum SensorInputType
    {
        /// <summary>
        /// -1 marks no type.
        /// </summary>
        None = -1,
        Voltage = 0,
        Current = 1,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        InputCurrent = 2,
        // Used by name by 035 ADCSettingUC (acceptance rules for relay and sampling inputs); next free values.
        Relay = 3,
        Sampling = 4,
        // Named by the configurator's views (031).
        InputA = 5,
        InputB = 6,
        ADC = 7,
        Switch = 8,
        Tc = 9,
        Tn = 10,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        DC,
        // Named by 015 DocxSettingReportCreator (current input with reverse zero sequence); next free value.
        CurrentReverseNull,
        // Named by 011 AnalogueMeasuresForm2 (an additional input, unit "input"); next free value.
        Additional
    }
}
