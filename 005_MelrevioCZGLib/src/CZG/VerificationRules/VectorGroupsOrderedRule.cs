/*
 * Reports an error when some vector groups have lost their integrity, and offers a resolver that
 * resets the grouping of those vectors.
 */
using System;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.VerificationRules
{
    internal class VectorGroupsOrderedRule : CzgConfigVerificationRule
    {
        /// <inheritdoc />
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // The rule needs a CZGConfig; any other configuration raises an exception.
            var czgConfig2 = czgConfig as CZGConfig;
            if (czgConfig2 == null)
                throw new ArgumentException("czgConfig");

            // A nonempty collection of disordered groups triggers one error covering all of them.
            if (czgConfig2.VectorList.VectorsGroupsOrdered().Count > 0)
            {
                verificationResult.AddErrorMessage(Resources.VectorGroupsOrderedRule_Verify_Нарушена_целостность_группировки_некоторых_векторов__Группировка_этих_векторов_будут_сброшены_,
                                                   GetProblemResolver(), true);
            }
        }

        /// <summary>
        /// The resolver resets all disordered vector groups at once.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(
                czg => czg.VectorList.DisorderedVectorGroupsReset(),
                Resources
                    .VectorGroupsOrderedRule_GetProblemResolver_Выполняется_сброс_группировки_векторов_с_нарушенной_целостностью_);
        }
    }
}
