using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Represents the group of input chains of real chains.
    /// </summary>
    [System.Serializable]
    public class CzgRealChainGroup : CzgChainGroup<CzgRealChain2>
    {
        /// <summary>
        /// Gets frequency group parameter of the chains in the group.
        /// </summary>
        public ICzgParameter<CzgChainFrequencyGroup2> FrequencyGroup_Param { get; private set; }

        /// <summary>
        /// Gets or sets frequency group parameter of the chains in the group.
        /// </summary>
        public override CzgChainFrequencyGroup2 FrequencyGroup
        {
            get { return GetCzgParameterValue<CzgChainFrequencyGroup2>(FrequencyGroup_Param); }
            set { SetCzgParameterValue(FrequencyGroup_Param, value); }
        }

        public CzgRealChainGroup(CzgChainMode chainMode)
            : base(CzgChainType2.Real, chainMode)
        {
            // The parameter must exist before FrequencyGroup is read or set, including during
            // loading.
            FrequencyGroup_Param = CreateCzgParameter<CzgChainFrequencyGroup2>();
        }
    }
}
