/*
 * Continues a chain from another group. The source chain is set once through SetSourceChainPhase
 * and then returned by SourceChain, and the measure range is read from that source, with 0 used
 * before a source is set.
 */
using System;
using Melrevio.Common;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Цепь - "продолжатель" цепи из другой группы цепей.
    /// </summary>
    [Serializable]
    public class CzgVirtualChain2 : CzgDerivedChain2<CzgVirtualChainGroup>
    {
        private CzgChain2 _sourceChain;

        public override CzgChain2 SourceChain
        {
            get { return _sourceChain; }
        }

        public void SetSourceChainPhase(CzgChain2 sourceChain)
        {
            if (sourceChain == null) throw new ArgumentNullException("sourceChain");
            // The source cannot be replaced: a second call throws InvalidOperationException even
            // if it passes the same chain.
            if (_sourceChain != null) throw new InvalidOperationException();
            _sourceChain = sourceChain;
        }

        public override double MaxMeasureValue
        {
            get
            {
                return SourceChain != null
                           ? SourceChain.MaxMeasureValue
                           : 0;
            }
        }
        public override double MinMeasureValue
        {
            get
            {
                return SourceChain != null
                           ? SourceChain.MinMeasureValue
                           : 0;
            }
        }
    }
}
