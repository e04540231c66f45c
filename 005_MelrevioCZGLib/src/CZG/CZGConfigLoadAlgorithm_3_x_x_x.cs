using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Matrix;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// One loader covers every 3.x format; it replaces the chain, vector and protection readers.
    /// </summary>
    [SupportedCZGVersions(From = "3.0.0.0", To = "3.9.9.9")]
    internal class CZGConfigLoadAlgorithm_3_x_x_x : CZGConfigLoadAlgorithm
    {
        protected override CZGChainListLoadAlgorithm GetChainListLoadAlgorithm()
        {
            return new CZGChainListLoadAlgorithm_3_x_x_x();
        }

        protected override CZGVectorListLoadAlgorithm GetVectorListLoadAlgorithm()
        {
            return new CZGVectorListLoadAlgorithm_3_x_x_x();
        }

        protected override CZGProtectListLoadAlgorithm GetProtectListLoadAlgorithm()
        {
            return new CZGProtectListLoadAlgorithm_3_x_x_x();
        }
    }
}
