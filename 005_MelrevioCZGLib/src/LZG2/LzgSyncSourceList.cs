/*
 * List of synchronization sources tied to the document section "SyncSource_List"; the sync-source
 * load algorithms find that section through ComponentName.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// SyncSource list of lzgConfig2
    /// </summary>
    [Serializable]
    public class LzgSyncSourceList : LzgElementListComponent2<LzgSyncSource>
    {
        public LzgSyncSourceList(LzgConfig2 owner) : base(owner)
        {
        }

        public override string ComponentName
        {
            get { return "SyncSource_List"; }
        }
    }
}
