/*
 * List component of LzgSVFrequency entries whose ComponentName, "SV_Frequency", is the section
 * name LzgSVFrequencyLoadAlgorithm reads from.
 */
namespace Melrevio.CZGLib.LZG2
{
    using System;

    [Serializable]
    public class LzgSVFrequencyList
        : LzgElementListComponent2<LzgSVFrequency>
    {
        public LzgSVFrequencyList(LzgConfig2 owner)
            : base(owner)
        {
        }

        public override string ComponentName
        {
            get { return "SV_Frequency"; }
        }
    }
}
