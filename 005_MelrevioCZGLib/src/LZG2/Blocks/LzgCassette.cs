/*
 * A cassette with a bus address and a sort index. Its first block address and place counts are
 * class constants, not per-instance values.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
	public class LzgCassette : LzgElement<LzgCassetteList>
	{
		private const int DefaultFirstBlockAddress = 1;
		public const int DefaultBlockPlaceCount = 21;
        public const int DefaultWaveFaultBlockPlaceCount = 24;
        public const int DefaultBlockPlace32 = 32;

	    /// <summary>
	    /// Set by LzgCassetteList when it creates the cassette.
	    /// </summary>
	    public int BusAddress { get; internal set; }
        public int FirstBlockAddress { get { return DefaultFirstBlockAddress; } }
        public int BlockPlaceCount { get { return DefaultBlockPlaceCount; } }
        public int BlockPlace32Count { get { return DefaultBlockPlace32; } }
        public int IndexForSortName { get; set; }
	}
}
