/*
 * For each digital-inputs block, reads the block's parameter 16 as a count of blocks and stores
 * parameter 17 plus that count as AddedBlockCount; components that are not digital-inputs lists
 * are ignored.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	public class LzgDigitalInputsBlocksListLoadAlgorithm_4_1_1_2 : ILZGComponentLoadAlgorithm
	{
		public void Load(IETALReader lzgReader, LzgComponent component)
		{
			LzgDigitalInputsBlocksList diInputsList = component as LzgDigitalInputsBlocksList;

			if (diInputsList != null)
				Load(lzgReader, diInputsList);
		}

		protected void Load(IETALReader lzgReader, LzgDigitalInputsBlocksList InpOutBlockList)
		{
			string componentName = InpOutBlockList.ComponentName;

			foreach (LzgDigitalInputsBlock block in InpOutBlockList)
			{
				// The count shifts the position of the next read: a count of 3 makes the following
				// call read parameter 20.
				int blocksInLogicAlgCount = lzgReader.ReadElementParameterAsInt(componentName, block.Id, 16, 0);

				block.AddedBlockCount = lzgReader.ReadElementParameterAsInt(
					componentName,
					block.Id,
					17 + blocksInLogicAlgCount,
					1);
			}
		}
	}
}
