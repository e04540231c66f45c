using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgBlocksLoadAlgorithm_4_5_1_2 : CzgBlocksLoadAlgorithm_4_5_1_1
	{
		protected override void LoadElementData(IETALElementReader elementReader, CzgBlock2 element)
		{
			// Every element load re-reads the console address of each e-switch block from that
			// block's own row.
			base.LoadElementData(elementReader, element);
			var block = element.Owner;
			foreach (var czgDigitalBlock in block.ESwitchKeyBlockList)
			{
				var eSwitchKeysBlock = czgDigitalBlock as CzgESwitchKeysBlock;
				if (eSwitchKeysBlock != null)
					LoadESwitchKeysBlocks(elementReader.DocumentReader.Section(elementReader.SectionName), eSwitchKeysBlock);
			}
		}

		/// <summary>
		/// A loaded block keeps its 1-based row position in the section. A block with BlockIndex 0
		/// and Index 4 gets the key "5".
		/// </summary>
		protected override string GetElementKey(CzgBlock2 element)
		{
			return (element.BlockIndex > 0
				? element.BlockIndex
				: element.Index + 1).ToString();
		}

		protected override void CreateElements(IETALSectionReader componentReader, CzgBlocksList2 component)
		{
			var czgBlocks = component;
			var config = czgBlocks.Owner;
			var lzgConfig = config.LZGConfig;

			var elementsCount = componentReader.GetElementsCount();
			CzgWaveFaultCalcBlock waveFaultBlock = null;

			for (var i = 0; i < elementsCount; i++)
			{
				var elementReader = componentReader.Element(i + 1);

				// Rows whose name matches the extended-block pattern are extension modules. They
				// are handled later by LoadExtendedBlockInfo and produce no block here.
				if (Regex.IsMatch(elementReader.ParameterAsString(0), Features.PatternFindExtendedDigitalBlock)) continue;

				var blockType = (LzgBlockType2) elementReader.ParameterAsInt(2, 0);
				var isWfIconBlock = elementReader.ParameterAsInt(2) == (int) LzgBlockType2.Module_AnalogInput;
				// Parameter 3 is stored 1-based, so 0 becomes -1. ElementAtOrDefault then yields
				// null and the sensor test is false.
				var sensorIndex = elementReader.ParameterAsInt(3) - 1;
				// When a wave fault block exists, an analog-input module row or a row pointing at
				// a sensor with IsTwflSensor becomes a wave fault measurement block instead of a
				// normal block.
				if (component.WaveFaultBlock != null && (isWfIconBlock || config.LZGConfig.SensorList.ElementAtOrDefault(sensorIndex)?.IsTwflSensor == true))
					LoadWaveFaultSensorBlock(elementReader, config);
				else
				{

					var lzgBlocks = lzgConfig.GetBlocksOfType(blockType).ToList();
					var lzgBlockKey = elementReader.Parameter(3).AsInt();
					// Parameter 3 holds the LZG block Id that SetModulesParameters writes at save
					// time. An Id with no match among blocks of that type makes the load fail.
					var lzgBlock = lzgBlocks.FirstOrDefault(block => block.Id == lzgBlockKey);
					if (lzgBlock == null)
					{
						var lzgBlockName = elementReader.Parameter(0).AsString();
						var message = string.Format(CultureInfo.CurrentCulture,
						                            Resources.
						                            	CzgBlocksLoadAlgorithm_4_1_0_0_CreateElements_LZG_блок_не_найден_,
						                            lzgBlockName, blockType, lzgBlockKey);
						throw new CzgElementParameterOutOfRangeLoadExcepton(message);
					}

					var newBlock = czgBlocks.CreateBlock(lzgBlock, false);

					// BlockIndex counts skipped rows too. If row 2 is an extension row, the block
					// from row 3 gets BlockIndex 3, so GetElementKey still finds its row.
					newBlock.BlockIndex = i + 1;
					czgBlocks.Add(newBlock);
				}
			}

			waveFaultBlock = config.BlockList.WaveFaultBlock;
			if (waveFaultBlock != null)
			{
				// InputBlockNumber and OutputBlockNumber are 1-based and are compared against
				// 0-based LZG indexes.
				waveFaultBlock.InputBlock =
					config.BlockList.OfType<CzgDigitalInputsBlock>().FirstOrDefault(
						b => b.LzgBlock.Index == waveFaultBlock.LzgBlock.InputBlockNumber - 1);

				waveFaultBlock.OutputBlock =
					config.BlockList.OfType<CzgDigitalOutputsBlock>().FirstOrDefault(
						b => b.LzgBlock.Index == waveFaultBlock.LzgBlock.OutputBlockNumber - 1);

				// Sorting of recept circuits only happens when a wave fault block exists.
				czgBlocks.SortReceptCircuitsBlocks();
			}
		}

		protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
		{
			base.LoadBlockData(elementReader, block);
			var extendedBlockInfo = elementReader.DocumentReader.GetElements(elementReader.SectionName)
				.Select(x => x.Parameters).Where(x => !Regex.IsMatch(x[0], Features.PatternFindExtendedDigitalBlock)).ToList();

			var config = block?.Owner?.Owner;
			// Rows are matched to blocks purely by position, and only when the non-extension row
			// count equals BlockList.Count. Parameter 4 gives the cassette bus address and
			// parameter 5 the block address.
			if (config?.BlockList.Count == extendedBlockInfo.Count)
				for (var index = 0; index < extendedBlockInfo.Count; index++)
				{
					var blockInfo = extendedBlockInfo[index];
					config.BlockList[index].Name = blockInfo[0];
					config.BlockList[index].Cassette = block.CzgComponent.Owner.LZGConfig.CassetteList.GetCassetteByBusAddress(EtalConverter.ToInt(blockInfo[4]));
					config.BlockList[index].BlockAddress = EtalConverter.ToInt(blockInfo[5]);
				}

			LoadExtendedBlockInfo(elementReader, block);
		}

		protected override void LoadSupplyAndControlBlockCircuits(IETALSectionReader componentReader, CzgSupplyAndControlBlock block)
		{
			base.LoadSupplyAndControlBlockCircuits(componentReader, block);
		}

		protected virtual void LoadESwitchKeysBlocks(IETALSectionReader componentReader, CzgESwitchKeysBlock switchgearControlBlock)
		{
			var elementReader = componentReader.Element(switchgearControlBlock.Index + 1);
			switchgearControlBlock.ConsoleAddress = elementReader.ParameterAsInt(5);
		}

		protected virtual void LoadWaveFaultSensorBlock(IETALElementReader elementReader, CzgConfig2 config)
		{
			var sensorNo = elementReader.ParameterAsInt(3) - 1;
			// Analog-input module rows index WaveFaultIzmerBlocks, and all other rows index
			// SensorList, both with the 1-based parameter 3.
			var sensor = elementReader.ParameterAsInt(2) != (int) LzgBlockType2.Module_AnalogInput
				? config.LZGConfig.SensorList[sensorNo]
				: config.LZGConfig.WaveFaultIzmerBlocks[sensorNo];
			// Without a wave fault block, nothing is added and the row is ignored.
			var newWaveIzmerBlock = config.BlockList.WaveFaultBlock?.AddWaveIzmerBlock(sensor);
			if (newWaveIzmerBlock != null)
			{
				newWaveIzmerBlock.Name = elementReader.ParameterAsString(0);
				newWaveIzmerBlock.BlockAddress = elementReader.ParameterAsInt(5);
			}
		}

		/// <summary>
		/// Загрузка бита обратной связи дискретного блока и блоков, расширяющих его ввод
		/// </summary>
		private void LoadExtendedBlockInfo(IETALElementReader elementReader, CzgBlock2 block)
		{
			// The block's own row is found by name, and its key plus 1 is kept. Extension n then
			// sits at key elementKey + n - 1, so for main row 4 the second extension is row 6.
			var elementKey = EtalConverter.ToInt(elementReader.DocumentReader.GetElements(elementReader.SectionName)
				.FirstOrDefault(x => x.Parameters[0].Equals(block.Name))?.Key) + 1;

			var digBlock = block as CzgDigitalBlock;
			var hasExtBlocks = block.ExtendedBlocks.Any();

			// Blocks without extensions stop here and never read their feedback bits or parameter
			// 7.
			if (!hasExtBlocks) return;

			if (digBlock != null) LoadDigitalBlockBits(elementReader.DocumentReader, digBlock);
			block.BlockAddress = elementReader.ParameterAsInt(7);

			foreach (var eBlock in block.ExtendedBlocks)
			{
				// Extensions whose names do not end in digits are not re-read from the file, but
				// they still load bits and accept changes.
				if (Regex.Match(eBlock.Name, @"\d+$").Success)
				{
					eBlock.OwnerBlock = block;

					// The last '_' segment, with the extended-block postfix removed, gives a
					// 1-based extension index.
					var extBlockIndexSring =
						eBlock.Name.Split('_').LastOrDefault()?.Replace(Features.NamePostfixExtendedBlock,
							string.Empty);
					var extBlockIndex = EtalConverter.ToInt(extBlockIndexSring);
					// An index of 0 logs an error and skips the bits and AcceptChanges for this
					// extension.
					if (extBlockIndex == 0)
					{
						LogError(Resources.LoadAlgorithm_ErrorReadBlockBi100X);
						continue;
					}

					var extRowKey = (elementKey + extBlockIndex - 1).ToString(CultureInfo.InvariantCulture);

					// The row is applied to the extension at the parsed index, which may differ
					// from eBlock. Parameters 7 and 0 fall back to the main block's address and
					// name.
					block.ExtendedBlocks[extBlockIndex - 1].BlockAddress = elementReader.DocumentReader
						.ReadElementParameterAsInt(elementReader.SectionName, extRowKey, 7,
						                           block.BlockAddress);

					block.ExtendedBlocks[extBlockIndex - 1].Name = elementReader.DocumentReader.ReadElementParameterAsString(
						elementReader.SectionName, extRowKey, 0,
						block.Name);

					block.ExtendedBlocks[extBlockIndex - 1].Cassette = block.CzgComponent.Owner.LZGConfig.CassetteList
						.GetCassetteByBusAddress(EtalConverter.ToInt(elementReader.DocumentReader.ReadElementParameterAsString(
							elementReader.SectionName, extRowKey, 4,
							block.Name)));
				}

				LoadDigitalBlockBits(elementReader.DocumentReader, eBlock);

				eBlock.AcceptChanges();
			}
		}
	}
}
