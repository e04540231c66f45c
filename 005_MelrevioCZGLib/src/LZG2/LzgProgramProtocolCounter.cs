/*
 * Defines the counter records that LzgProgramProtocolCounters builds: a base counter with key,
 * offset, type and interface mask, an SV counter that adds diagnostics, thread and parse fields,
 * and a channel SV counter that adds a signal state and a CZG availability flag.
 */
using System;
using System.Collections;
using System.Reflection.Emit;

using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgProgramProtocolCounter : Melrevio.CZGLib.LZG.LzgElement
    {
        public string Key { get; set; }
        public int Offset { get; set; }
        public LzgProgramProtocolCounterType Type { get; set; }

        public BitArray InterfaceMask { get; set; }
    }

    [Serializable]
    public class LzgSvProtocolCounter : LzgProgramProtocolCounter
    {
        public int AdditionalDiagnostics { get; set; }
        public int NumThread { get; set; }
        public int AdditionalParseDataInfo { get; set; }
    }

    [Serializable]
    public class LzgChanelSvProtocolCounter : LzgSvProtocolCounter
    {
        public LzgSmvBlocksSignalState LzgSmvBlocksSignalState { get; set; }

        public bool AvailabilityInCzg { get; set; }
    }
}
