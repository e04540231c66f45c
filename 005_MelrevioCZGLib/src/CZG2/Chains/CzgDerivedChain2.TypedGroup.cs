namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Represents a derived chain.
    /// </summary>
    [System.Serializable]
    public abstract class CzgDerivedChain2<TChainGroup> : CzgDerivedChain2
        where TChainGroup : CzgDerivedChainGroup
    { }
}
