using System;
using Melrevio.Common;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Группа, описывающая "продолжатели" цепей из другой группы цепей.
    /// </summary>
    [Serializable]
    public class CzgVirtualChainGroup : CzgDerivedChainGroup<CzgVirtualChain2>
    {
        /// <summary>
        /// Virtual chain groups always carry the Virtual chain type; only the chain mode is chosen.
        /// </summary>
        public CzgVirtualChainGroup(CzgChainMode chainMode) : base(CzgChainType2.Virtual, chainMode)
        {
        }
    }
}
