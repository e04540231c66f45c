/*
 * Orders CZGRealChain items by ADC block, then by precise ADC channel, then by chain Index; any
 * comparison involving a chain of another type returns 0. For example, block 1 channel 3 sorts
 * before block 1 channel 5.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.ARMForms
{
    public class ChainsComparerByADCChannel : IComparer<CZGChain>
    {
        public int Compare(CZGChain x, CZGChain y)
        {
            if (!(x is CZGRealChain)) return 0;
            if (!(y is CZGRealChain)) return 0;

            var indexBoardX = (x as CZGRealChain).ADCBlock;
            var indexBoardY = (y as CZGRealChain).ADCBlock;
            if (indexBoardX == indexBoardY)
            {
                int difChannel = (x as CZGRealChain).PreciseADCChannel - (y as CZGRealChain).PreciseADCChannel;
                return difChannel == 0 ? x.Index - y.Index : difChannel;
            }
            else
                return indexBoardX - indexBoardY;
        }
    }
}
