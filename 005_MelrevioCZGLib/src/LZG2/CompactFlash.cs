/*
 * Holds one entry of the CompactFlash section with its byte size, directory sizes and work size,
 * which only code inside this assembly can set.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class CompactFlash : LzgElement<CompactFlashList>
    {
        public long SizeInBytes { get; internal set; }

        public int DocDirSize { get; internal set; }

        public int ReceivedOscDirSize { get; internal set; }

        public int WorkSize { get; internal set; }
    }
}
