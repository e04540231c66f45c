/*
 * Checks that real chains are sorted, that real vectors follow the real-chain order, and that
 * chains within one nonzero frequency group share an ADC block. The first two checks are exclusive
 * and each offers a resolver; the ADC check has no resolver.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.VerificationRules
{
    internal class RealVectorsShouldBeInOrderWithRealChains : CzgConfigVerificationRule
    {
        /// <inheritdoc />
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // The rule needs a CZGConfig; any other configuration raises an exception.
            var czgConfig2 = czgConfig as CZGConfig;
            if (czgConfig2 == null)
                throw new ArgumentException("czgConfig");

            if (!czgConfig2.ChainList.IsRealChainsSorted())
            {
                verificationResult.AddErrorMessage(
                    Resources.RealVectorsShouldBeInOrderWithRealChains_Verify_1,
                    GetSortProblemResolver());
            }
            else if (!czgConfig2.VectorList.VectorsOrderedByRealChains())
            {
                verificationResult.AddErrorMessage(
                    Resources.RealVectorsShouldBeInOrderWithRealChainsVerifyError,
                    GetProblemResolver());
            }

            var realChains = czgConfig2.ChainList.OfType<CZGRealChain>();
            // Group 0 is exempt; a group of chains using ADC blocks 1 and 2 counts as broken.
            var existsChainAdcIsBroken = realChains.GroupBy(x => x.FrequencyGroup).Any(x => x.Key!=0 && x.Select(c=>c.ADCBlock).Distinct().Count() > 1);

            if (existsChainAdcIsBroken)
                verificationResult.AddErrorMessage(Resources.RealVectorsShouldBeInOrderWithRealChains_Verify_Err2);
        }

        private static CzgConfigVerificationErrorResolver GetProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(
                czg => czg.VectorList.SortRealVectorsByRealChains(),
                Resources.RealVectorsShouldBeInOrderWithRealChainsSorting);
        }

        private static CzgConfigVerificationErrorResolver GetSortProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(
                czg =>
                    {
                        // Chains are sorted first so the vectors are then ordered against the new
                        // chain order.
                        czg.ChainList.SortRealChains();
                        czg.VectorList.SortRealVectorsByRealChains();
                    },
                Resources.RealVectorsShouldBeInOrderWithRealChains_GetSortProblemResolver_Msg);
        }
    }
}
