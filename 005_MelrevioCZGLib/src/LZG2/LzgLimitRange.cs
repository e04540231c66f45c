/*
 * Numeric range limit with Min, Max and Step.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLimitRange : LzgLimitBase
    {
        public double Max { get; internal set; }
        public double Min { get; internal set; }
        public double Step { get; internal set; }
        
        public int GetFractionalDigits
        {
            get
            {
                int digits = 0;
                double dStep = Step;
                // Counts multiplications by 10 until Step reaches 1. For example, 0.05 gives 2,
                // while a Step of 0, a negative Step or a Step of 1 or more gives 0.
                while(dStep < 1 && dStep > 0)
                {
                    dStep *= 10;
                    digits++;
                }
                return digits;
            }
        }
    }
}
