/*
 * Block kinds stored as numbers.
 */
namespace Melrevio.CZGLib.LZG
{
    public enum Block8Type
    {
        None = 0,
        Signal = 1,
        Unhook = 2,
        Recept = 3,
        Virtual = 4,
        UnhookSignal = 7,
        /// <summary>
        /// InfoFixator through VLS count on from UnhookSignal = 7 and so are 8 to 11, the same
        /// values as Load through ReceptBlock; value comparisons treat each pair as equal.
        /// </summary>
        InfoFixator,
        EtypeEclass,
        BoColorSignal,
        VLS,
        // Named by the configurator's views (031).
        Load = 8,
        Relay = 9,
        Reserve = 10,
        ReceptBlock = 11,
        Output = 12
    }
}
