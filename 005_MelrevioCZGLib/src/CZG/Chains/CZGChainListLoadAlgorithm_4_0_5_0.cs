/*
 * Extends the 4_0_2_0 chain loading with each real chain's analog input references, read from
 * parameter 14 on. It also declares that the analog input list must have its elements created
 * before chains load, so that these references can be resolved.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    ///   Representing algorithm to chain list loading from ETAL source.
    /// </summary>
    internal class CZGChainListLoadAlgorithm_4_0_5_0 : CZGChainListLoadAlgorithm_4_0_2_0
    {
        protected override void LoadRealChain(IETALReader loader, String componentName, String chainKey, CZGRealChain chain)
        {
            base.LoadRealChain(loader, componentName, chainKey, chain);

            #region Загружаем параметры реального канала

            CzgAnalogInputsList analogInputList = chain.Owner.Owner.AnalogInputs;

            // One parameter is read for each existing slot in chain.AnalogInputs; the count the
            // save writes at parameter 13 is not used here.
            int firstAnalogInputParameterIndex = 14;
            for (int i = 0; i < chain.AnalogInputs.Count; i++)
            {
                // A stored 3 selects analogInputList[2], and a stored 0 gives -1, which leaves the
                // slot null.
                int analogInputIndex = loader.ReadElementParameterAsInt(componentName, chainKey, firstAnalogInputParameterIndex++, 0) - 1;
                chain.AnalogInputs[i] = (analogInputIndex >= 0) ? analogInputList[analogInputIndex] : null;
            }

            #endregion Загружаем параметры реального канала
        }

        protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // Without this requirement, the lookups in analogInputList could run before its
            // elements exist.
            required.ComponentWithState(czgConfig.AnalogInputs, CzgComponentLoadState.ElementsCreated);
        }
    }
}
