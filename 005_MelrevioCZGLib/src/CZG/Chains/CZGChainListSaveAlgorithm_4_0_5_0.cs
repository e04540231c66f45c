/*
 * Extends the 4_0_2_0 real chain saving with analog input references: the number of slots goes to
 * parameter 13, followed by one parameter per slot from 14 on.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Represent algorithm to chain list saving to ETAL.
    /// </summary>
    internal class CZGChainListSaveAlgorithm_4_0_5_0 : CZGChainListSaveAlgorithm_4_0_2_0
    {
        #region Логика сохранения параметров специализированных общих данных

        protected override void SaveRealChain(IETALWriter saver, String componentName, String chainKey, CZGRealChain chain)
        {
            base.SaveRealChain(saver, componentName, chainKey, chain);

            #region Сохраняем параметры реального канала

            saver.WriteElementParameter(componentName, chainKey, 13, chain.AnalogInputs.Count);
            int firstAnalogInputParameterIndex = 14;
            foreach (var analogInput in chain.AnalogInputs)
            {
                // An empty slot is written as 0 and a filled one as index + 1, so slots [input 0,
                // empty, input 4] give 1, 0 and 5 at parameters 14, 15 and 16; the load maps 0
                // back to null.
                saver.WriteElementParameter(componentName, chainKey, firstAnalogInputParameterIndex++, (analogInput != null) ? analogInput.Index + 1 : 0);
            }

            #endregion Сохраняем параметры реального канала
        }

        #endregion Логика сохранения параметров специализированных общих данных
    }
}
