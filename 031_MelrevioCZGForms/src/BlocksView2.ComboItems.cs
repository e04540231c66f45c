/*
 * Filters and wraps blocks for this view's lists: library blocks are kept when compatible with the
 * current block, and view blocks are kept unless they are the current one.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGForms


{
	public partial class BlocksView2 : CzgDocumentView2
	{
		private bool IsCompatibleWithCurrentBlock(LzgBlock2 item)
		{
			// With no current block, null is passed and CompatibleWith decides.
			return item.CompatibleWith(CurrentBlock?.LzgBlock);
		}

		private bool IsNotCurrentBlock(CzgSvBlock x)
		{
			// Uses reference identity, so a distinct but equal block still passes.
			return object.ReferenceEquals(x, CurrentBlock) == false;
		}

		private class LzgCassetteViewModel
		{
			public LzgCassetteViewModel(LzgCassette cassette)
			{
				Cassette = cassette;
			}

			public LzgCassette Cassette { get; private set; }

			/// <summary>
			/// Read through Cassette on each access, so it tracks renames.
			/// </summary>
			public string Name => Cassette.Name;
		}

		private class LzgBlockItem
		{
			public string Name { get; set; }

			public LzgBlock2 LzgBlock { get; set; }
		}
	}
}
