namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Represents a group of input chains that are synchronized and derived from another chain group.
    /// </summary>
    [System.Serializable]
    public abstract class CzgDerivedChainGroup<TChain> : CzgDerivedChainGroup
        where TChain : CzgDerivedChain2, new()
    {
        protected CzgDerivedChainGroup(CzgChainType2 chainType, CzgChainMode chainMode) : base(chainType, chainMode)
        { }

        /// <summary>
        /// Adds a phase through the base AddChain, which creates it through CreateChain, so the
        /// cast to TChain holds.
        /// </summary>
        public TChain AddChain()
        {
            return (TChain)AddChain("");
        }

        protected override CzgChain2 CreateChain()
        {
            return new TChain();
        }
    }
}
