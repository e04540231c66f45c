namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Represents a group of input chains that are synchronized and derived from another chain group.
    /// </summary>
    [System.Serializable]
    public abstract class CzgDerivedChainGroup : CzgChainGroup
    {
        public CzgChainGroup SourceChain
        {
            // The source is resolved through the first phase, so the group needs at least one
            // phase with a source set, or this throws.
            get { return ((CzgDerivedChain2)Chains[0]).SourceChain.ChainGroup; }
        }

        public sealed override CzgChainFrequencyGroup2 FrequencyGroup
        {
            // Frequency group reads and writes go to the source group, so setting it here changes
            // the source as well.
            get { return SourceChain.FrequencyGroup; }
            set { SourceChain.FrequencyGroup = value; }
        }

        protected CzgDerivedChainGroup(CzgChainType2 chainType, CzgChainMode chainMode) : base(chainType, chainMode)
        { }
    }
}
