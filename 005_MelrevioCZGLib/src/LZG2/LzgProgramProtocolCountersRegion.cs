/*
 * Holds one memory region's share of a protocol's counters: the region number, word and counter
 * counts for the serial, general, client and sub-client groups, client offsets, and three counter
 * lists. LzgProgramProtocolCounters fills only the fields of the layout it loads and leaves the
 * rest 0.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgProgramProtocolCountersRegion
    {
        public int MemRegion { get; set; }

        public int OneInterfaceNumWords { get; set; }
        public int OneInterfaceNumCounters { get; set; }

        public int GeneralNumWords { get; set; }
        public int GeneralNumCounters { get; set; }

        public int ClientOffset { get; set; }
        public int ClientNumWords { get; set; }
        public int ClientNumCounters { get; set; }

        public int SubClientOffset { get; set; }
        public int SubClientNumWords { get; set; }
        public int SubClientNumCounters { get; set; }

        /// <summary>
        /// Holds serial counters in the serial layout and general counters otherwise; in the SV
        /// layout its items are LzgSvProtocolCounter.
        /// </summary>
        public List<LzgProgramProtocolCounter> Counters { get; set; }
        public List<LzgProgramProtocolCounter> ClientCounters { get; set; }
        public List<LzgProgramProtocolCounter> SubClientCounters { get; set; }

        public LzgProgramProtocolCountersRegion()
        {
            Counters = new List<LzgProgramProtocolCounter>();
            ClientCounters = new List<LzgProgramProtocolCounter>();
            SubClientCounters = new List<LzgProgramProtocolCounter>();
        }
    }
}
