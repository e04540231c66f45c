using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;


namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Тип входного параметра
    /// </summary>
    public enum ChainInputType
    {
        /// <summary>
        /// -1 marks no type; the real codes start at 1, so 0 is not a member.
        /// </summary>
        None = -1,
        /// <summary>
        /// Напряжение
        /// </summary>
        Voltage = 1,

        /// <summary>
        /// Ток
        /// </summary>
        Current = 2
    }

    /// <summary>
    /// The number stored for each operand kind; members must not be renumbered.
    /// </summary>
    public enum ChainFunctionOperandType
    {
        Number = 0,
        Sample = 1,
        IMOS=2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Chain = 3,
        Constant = 4,
        // Named by the configurator's views (031).
        ParameterDouble = 5,
        Double = 6,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        CalculatedChain,
        ChainParameter,
        FreeAsdu,
        Flag
    }
}
