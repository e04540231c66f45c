namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// NotSet is the default (0) value, so an unassigned chain is neither real nor calculated.
    /// </summary>
    public enum CZGChainType
    {
        NotSet = 0,
        /// <summary>
        /// real measured signal
        /// </summary>
        Real = 1,
        /// <summary>
        /// value calculated on base of other channels
        /// </summary>
        Calculated = 2,
        /// <summary>
        /// calculated value added for additional signal decimation
        /// </summary>
        Decimation = 3,
        // Named by the configurator's views (031).
        Discet = 4,
        Analog = 5
    }
}
