using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Saver for all 3.x formats, mirroring the 3.x loader's chain, vector and protection choices.
    /// </summary>
    [SupportedCZGVersions(From = "3.0.0.0", To = "3.9.9.9")]
    internal class CZGConfigSaveAlgorithm_3_x_x_x : CZGConfigSaveAlgorithm
    {
        protected override CZGChainListSaveAlgorithm GetChainListSaveAlgorithm()
        {
            return new CZGChainListSaveAlgorithm_3_x_x_x();
        }

        protected override CZGVectorListSaveAlgorithm GetVectorListSaveAlgorithm()
        {
            return new CZGVectorListSaveAlgorithm_3_x_x_x();
        }

        protected override CZGProtectListSaveAlgorithm GetProtectListSaveAlgorithm()
        {
            return new CZGProtectListSaveAlgorithm_3_x_x_x();
        }
    }
}
