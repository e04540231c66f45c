/*
 * Clock synchronization standards, each with its own list of modifications, plus the list
 * component that holds them under the section name ClockSyncSt_List.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgClockSyncStandard : LzgElement<LzgClockSyncStandardList>
    {
        public List<LzgClockSyncStandardModification> Modifications { get; set; }

        public LzgClockSyncStandard()
        {
            // Starts empty, so callers can add modifications without checking for null.
            Modifications = new List<LzgClockSyncStandardModification>();
        }

        public override string ToString()
        {
            // Returns Name, so the element shows its name wherever it is converted to text.
            return Name;
        }
    }

    [Serializable]
    public class LzgClockSyncStandardModification : LzgElement
    {
        public int NeedYear { get; set; }

        public override string ToString()
        {
            // Returns Name, the same as the standard itself.
            return Name;
        }
    }

    [Serializable]
    public class LzgClockSyncStandardList : LzgElementListComponent2<LzgClockSyncStandard>
    {
        public override string ComponentName { get { return "ClockSyncSt_List"; } }

	    public LzgClockSyncStandardList(LzgConfig2 owner) : base(owner)
	    {
	    }
    }
}
