using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.SettlementCycle;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Режим.
    /// </summary>
    public enum CzgChainMode
    {
        /// <summary>
        /// Не определено.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Фазовый
        /// </summary>
        Phase = 1,
        /// <summary>
        /// Линейный
        /// </summary>
        Linear = 2,
        /// <summary>
        /// Нулевой
        /// </summary>
        Null = 3,
        // Named by the configurator's views (031).
        Type1 = 4,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Analog,
        Both,
        Digital,
        GroupWith1Transformer,
        PulseMemory,
        PulseRecord,
        Spectral,
        TOPhase,
        // Named by 031 ProtectsView2 (protection input binding); next free values.
        CombineIpAndInI,
        Full
    }
}
