/*
 * Orders real chains for CZGChainList.SortRealChains and IsRealChainsSorted. It groups the chains
 * by ADCBlock in ascending order, sorts each group with ChainsComparerMethod and concatenates the
 * groups.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG.Chains
{
    internal static class RealChainsByAdcSorter
    {
        public static IList<CZGRealChain> Sort(IEnumerable<CZGRealChain> chains)
        {
            return
                chains
                    .GroupBy(x => x.ADCBlock)
                    .OrderBy(x => x.Key)
                    .Select(SortChainsOfAdcBlock) 
                    .SelectMany(x => x)
                    .ToArray();
        }

        private static int ChainsComparerMethod(CZGRealChain ch1, CZGRealChain ch2)
        {
            // When both chains have a nonzero RoughADCChannel, or both have zero, they are ordered
            // by PreciseADCChannel and then by Index. Otherwise the chain with the nonzero
            // RoughADCChannel goes first: a chain with rough 3 and precise 5 sorts before one with
            // rough 0 and precise 1.
            if ((ch1.RoughADCChannel != 0 && ch2.RoughADCChannel != 0) || (ch1.RoughADCChannel == 0 && ch2.RoughADCChannel == 0))
            {
                if (ch1.PreciseADCChannel != ch2.PreciseADCChannel) 
                    return ch1.PreciseADCChannel - ch2.PreciseADCChannel;
                else
                    return ch1.Index - ch2.Index;
            }
            return ch1.RoughADCChannel == 0 ? 1 : -1;
        }

        private static IList<CZGRealChain> SortChainsOfAdcBlock(IEnumerable<CZGRealChain> chains)
        {
            var chainList = chains.ToList();
            chainList.Sort(ChainsComparerMethod);
            return chainList;
        }
    }
}
