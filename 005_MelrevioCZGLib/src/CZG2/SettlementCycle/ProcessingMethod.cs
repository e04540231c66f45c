using MementoMaster;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CZGIO;
using Melrevio.CZGLib.LZG2.SettlementCycle;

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
        median
    }
}
