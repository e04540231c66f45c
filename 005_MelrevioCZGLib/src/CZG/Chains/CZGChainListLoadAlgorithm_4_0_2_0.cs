/*
 * Extends real chain loading with two more parameters: the oscillography flag for calculated
 * values in parameter 10, defaulting to false, and the frequency group number in parameter 12,
 * defaulting to 0.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    ///   Representing algorithm to chain list loading from ETAL source.
    /// </summary>
    internal class CZGChainListLoadAlgorithm_4_0_2_0 : CZGChainListLoadAlgorithm
    {
        protected override void LoadRealChain(IETALReader loader, string componentName, string chainKey, CZGRealChain chain)
        {
            base.LoadRealChain(loader, componentName, chainKey, chain);

            #region Загружаем параметры реального канала

            var calculatedValueOscillography = loader.ReadElementParameterAsBool(componentName, chainKey, 10, false);
            chain.CalculatedValueOscillography = calculatedValueOscillography;

            // The value is stored as a plain group number, 0 meaning the zero group;
            // CZGFrequencyGroupList.Remove later resets or shifts it when groups are removed.
            var frequencyGroup = loader.ReadElementParameterAsInt(componentName, chainKey, 12, 0);
            chain.FrequencyGroup = frequencyGroup;

            #endregion Загружаем параметры реального канала
        }
    }
}
