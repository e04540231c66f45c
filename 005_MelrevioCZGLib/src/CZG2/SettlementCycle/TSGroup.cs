using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// f(x) после фиксации значения
    /// </summary>
    public enum TSActionAfterFix : byte
    {
        /// <summary>
        /// The enum is byte-backed. ExtendFix is zero and is the default action.
        /// </summary>
        ExtendFix,
        Set0,
        Set1
    }

    /// <summary>
    /// Представляет функцию синхронизации ТС для группы сигналов
    /// </summary>
    public enum TSSyncMode : byte
    {
        /// <summary>
        /// The enum is byte-backed, with None as zero meaning no combining across the group.
        /// </summary>
        None,
        Or,
        And
    }
}
