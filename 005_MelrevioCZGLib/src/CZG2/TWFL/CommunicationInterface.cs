using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.TWFL
{
    /// <summary>
    /// Интерфейс работы с ВЧ каналами.
    /// </summary>
    public enum CommunicationInterface
    {
        /// <summary>
        /// GSM.
        /// </summary>
        GSM,
        /// <summary>
        /// Интефейс Ethernet 1.
        /// </summary>
        Ethernet1,
        /// <summary>
        /// Интерфейс Ethernet 2.
        /// </summary>
        Ethernet2,
        /// <summary>
        /// COM 3.
        /// </summary>
        Serial3,
        /// <summary>
        /// COM 4.
        /// </summary>
        Serial4,
        // Named by the configurator's views (031).
        TCP,
        UDP,
        NoUsed,
        Network,
        RS485Three,
        RS485Four
    }
}
