/*
 * Wraps an LzgConnectionBlock as a configuration block and adds no state or members of its own.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	[Serializable]
	public class CzgConnectionBlock : CzgBlock2
	{
		public CzgConnectionBlock(LzgConnectionBlock lzgBlock) : base(lzgBlock)
		{
		}
	}
}
