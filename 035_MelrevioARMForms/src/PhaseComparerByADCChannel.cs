/*
 * Orders CzgRealChain2 phases by the index of their sensor, then by the sensor output index, then
 * by the chain's own Index; if either item is not a CzgRealChain2 the result is 0. For example,
 * sensor 2 output 0 sorts after sensor 1 output 3.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.ARMForms
{
    public class PhaseComparerByADCChannel : IComparer<CzgChain2>
    {
        public int Compare(CzgChain2 x, CzgChain2 y)
        {
            if (!(x is CzgRealChain2)) return 0;
            if (!(y is CzgRealChain2)) return 0;

            var indexBoardX = (x as CzgRealChain2).SensorOutput.Sensor.Index;
            var indexBoardY = (y as CzgRealChain2).SensorOutput.Sensor.Index;
            if (indexBoardX == indexBoardY)
            {
                var indexChannelX = (x as CzgRealChain2).SensorOutput.Index;
                var indexChannelY = (y as CzgRealChain2).SensorOutput.Index;
                var difChannel = indexChannelX - indexChannelY;
                return difChannel == 0 ? x.Index - y.Index : difChannel;
            }
            else
                return indexBoardX - indexBoardY;
        }
    }
}
