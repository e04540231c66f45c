using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using MementoMaster;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SettlementCycle;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Тип канала
    /// </summary>
    public enum CzgChainType2
    {
        /// <summary>
        /// The numbers are explicit and may be stored, so new chain types take new numbers and
        /// existing ones are never reused.
        /// </summary>
        None = 0,
        Real = 1,  // Реальный
        Calculated = 2, // Расчетный
        Decimated = 3,     // Децимирующий
        Virtual = 4,   // Виртуальный

        /// <summary>
        /// This value continues the explicit numbering after Virtual.
        /// </summary>
        Telemetry = 5,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        ChainSv = 6,
        Signalization = 7,
        // Named by the configurator's views (031).
        InputDiscrete = 8,
        CalculatedVector = 9,
        InputU = 10,
        InputI = 11,
        ANALOG = 12,
        COMMON = 13,
        ThreePhase = 14,
        SinglePhase = 15,
        ChainGroupType_I = 16,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Analog,
        BinaryInput,
        ComplexInput,
        Control,
        Dos,
        Fault,
        MemoryComplexInput,
        Oscilloscope,
        Signal,
        Vrcs,
        // Named by 015 DocxSettingReportCreator (chains with the reverse-current setting); next free value.
        Rls
    }
}
