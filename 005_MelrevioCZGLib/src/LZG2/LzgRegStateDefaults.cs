/*
 * Holds one registration default: an integer type that starts at 0 and a fixation flag that starts
 * off.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgRegStateDefaults
    {
        public int Type = 0;
        public bool Fixation = false;

        public LzgRegStateDefaults()
        {
        }
    }
}
