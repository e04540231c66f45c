using Melrevio.CZGLib.LZG2.SettlementCycle;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CZGIO;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZGCommon;
using Melrevio.CZGLib.LZG.Measurements;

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
