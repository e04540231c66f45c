/*
 * A wave fault calculation CPU block with a block limit, input and output block numbers, a sync
 * source number, and masks for sync sources and interfaces.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgWaveFaultCalcBlock : LzgBlock2
    {
	    public int MaxBlock;
	    public int InputBlockNumber;
        public int OutputBlockNumber;
        public int SyncSourceNumber;
        public int InterfacesMask { get; set; }
        public int SyncSourceMask { get; set; }

        private readonly List<int> _interfaces = new List<int>();
        public ReadOnlyCollection<int> Interfaces = null;

        public LzgWaveFaultCalcBlock()
            : base(LzgBlockType2.Module_CPU_Twfl)
	    {
            // Interfaces is a read-only view over the private list: it shows later changes to that
            // list, but callers cannot add to it.
            Interfaces = _interfaces.AsReadOnly();
	    }
    }
}
