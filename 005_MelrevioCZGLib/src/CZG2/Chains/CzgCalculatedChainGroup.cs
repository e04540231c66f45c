/*
 * Groups CzgCalculatedChain2 chains; the constructor fixes the group's chain type to Calculated
 * and passes the chain mode to the base.
 */
using System;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Chains
{
    [Serializable]
    public class CzgCalculatedChainGroup : CzgDerivedChainGroup<CzgCalculatedChain2>
    {
        public CzgCalculatedChainGroup(CzgChainMode chainMode)
            : base(CzgChainType2.Calculated, chainMode)
        {
        }
    }
}
