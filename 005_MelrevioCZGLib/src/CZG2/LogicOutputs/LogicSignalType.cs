namespace Melrevio.CZGLib.CZG2.LogicOutputs
{
    /// <summary>
    /// Тип сигнала логики.
    /// </summary>
    public enum LogicSignalType : byte
    {
        /// <summary>
        /// The enum is byte-backed and the values are explicit. Names are escaped where they are C#
        /// keywords.
        /// </summary>
        @bool = 0,
        dp = 1,
        @float = 2,
        // OUTPUT_*: compared on in CalcMeasServices.Variables.cs (GetSlOutputs/GetSlOutputsIndex filter SlowLogicOutputs by them)
        OUTPUT_SAIUS = 3,
        OUTPUT_SAIUS_PREPARED = 4,
        OUTPUT_SAR = 5,
        OUTPUT_FLEX = 6,
        unsignedInt = 7,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        DI,
        DR,
        DbPoint,
        DiscreteFromItu,
        Dispatching,
        NONE,
        PrimaryDiscrete,
        Сигнал_1,
        Сигнал_2,
        Сигнал_3
    }
}
