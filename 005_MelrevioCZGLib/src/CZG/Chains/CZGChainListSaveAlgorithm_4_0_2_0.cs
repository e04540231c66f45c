/*
 * Adds three real chain fields after the base ones: the oscillography flag for calculated values
 * in parameter 10, a constant 1 in parameter 11 and the frequency group number in parameter 12.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Represent algorithm to chain list saving to ETAL.
    /// </summary>
    internal class CZGChainListSaveAlgorithm_4_0_2_0 : CZGChainListSaveAlgorithm
    {
        #region Логика сохранения параметров специализированных общих данных

        protected override void SaveRealChain(IETALWriter saver, string componentName, string chainKey, CZGRealChain chain)
        {
            base.SaveRealChain(saver, componentName, chainKey, chain);

            #region Сохраняем параметры реального канала

            saver.WriteElementParameter(componentName, chainKey, 10, chain.CalculatedValueOscillography);
            // Parameter 11 is always 1; CZGChainListLoadAlgorithm_4_0_2_0 reads parameters 10 and
            // 12 but not 11.
            saver.WriteElementParameter(componentName, chainKey, 11, 1);
            // The group number is written as stored, so a chain reassigned to group 0 by a group
            // removal is saved as 0.
            saver.WriteElementParameter(componentName, chainKey, 12, chain.FrequencyGroup);

            #endregion Сохраняем параметры реального канала
        }

        #endregion Логика сохранения параметров специализированных общих данных
    }
}
