using MementoMaster;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// Метод обработки
    /// </summary>
    public enum ProcessingMethod
    {
        /// <summary>
        /// None is the zero default, meaning no processing is chosen.
        /// </summary>
        None,
        averaging, 
        antecedent,
        median,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Текущее
    }
}
