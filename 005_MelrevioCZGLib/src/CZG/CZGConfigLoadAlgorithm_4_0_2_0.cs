using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;

namespace Melrevio.CZGLib.CZG
{
    [SupportedCZGVersions("4.0.2.0")]
    internal class CZGConfigLoadAlgorithm_4_0_2_0 : CZGConfigLoadAlgorithm_4_0_1_2
    {
        protected override CZGChainListLoadAlgorithm GetChainListLoadAlgorithm()
        {
            return new CZGChainListLoadAlgorithm_4_0_2_0();
        }
        protected override CZGProtectListLoadAlgorithm GetProtectListLoadAlgorithm()
        {
            return new CZGProtectListLoadAlgorithm_4_0_2_0();
        }
        protected override CZGVectorListLoadAlgorithm GetVectorListLoadAlgorithm()
        {
            return new CZGVectorListLoadAlgorithm_4_0_2_0();
        }
        /// <summary>
        /// New virtual factory at this version, so derived loaders can supply another frequency
        /// group reader.
        /// </summary>
        protected virtual CZGFrequencyGroupListLoadAlgorithm GetFrequencyGroupListLoadAlgorithm()
        {
            return new CZGFrequencyGroupListLoadAlgorithm();
        }
        protected override CZGBlockListLoadAlgorithm GetBlockListLoadAlgorithm()
        {
            return new CZGBlockListLoadAlgorithm_4_0_2_0();
        }
        protected virtual CZGOffMatrixLoadAlgorithm GetOffMatrixLoadAlgorithm()
        {
            return new CZGOffMatrixLoadAlgorithm();
        }
        protected override CZGMatrixLoadAlgorithm GetIMOSListLoadAlgorithm()
        {
            return new CZGMatrixLoadAlgorithm_4_0_2_0();
        }

        /// <summary>
        /// The base build runs first, so the frequency group list and the off matrix are added
        /// after all components of 4.0.1.2.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader loader, CZGConfig config)
        {
            base.BuildConfigLoadAlogrithm(loader, config);
            AddLoadingComponent(config.FrequecyGroupList, GetFrequencyGroupListLoadAlgorithm());
            AddLoadingComponent(config.OffMatrix, GetOffMatrixLoadAlgorithm());
        }

        /// <summary>
        /// The inherited post-load step runs first. Then the vector list recomputes its samples on
        /// the fully built configuration.
        /// </summary>
        protected override void AfterLoaded(CZGConfig config)
        {
            base.AfterLoaded(config);
            config.VectorList.UpdateVectorsSamples();
        }

    }
}
