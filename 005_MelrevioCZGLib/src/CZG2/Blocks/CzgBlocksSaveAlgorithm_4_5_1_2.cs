using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2.Blocks;
using Language = Melrevio.CZGLib.Properties.Resources;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgBlocksSaveAlgorithm_4_5_1_2 : CzgBlocksSaveAlgorithm_4_5_1_1
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlock2 element)
		{
			base.SaveElementData(elementWriter, element);
			// Parameter 7 holds the block address that LoadExtendedBlockInfo reads back for blocks
			// with extensions.
			elementWriter.DocumentWriter.WriteElementParameter(element.Owner.ComponentName, element.Index + 1, 7, element.BlockAddress);
		}

		protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgBlocksList2 component)
		{
			base.SaveComponentData(componentWriter, component);
			var waveFaultBlock = component.WaveFaultBlock;

			if (component.ESwitchKeyBlockList != null)
			{
				foreach (var czgDigitalBlock in component.ESwitchKeyBlockList)
					SaveESwitchKeyBlocks(componentWriter.DocumentWriter, componentWriter.SectionName, czgDigitalBlock as CzgESwitchKeysBlock);
			}
			// SaveExtendedBlocks renumbers rows from key 1, overwriting the base output so that
			// extension rows are interleaved.
			if (component.Any(x => x is CzgDigitalBlock && (x as CzgDigitalBlock).ExtendedBlocks.Any()) ||
				component.Any(x => x is CzgSensorBlock2 && (x as CzgSensorBlock2).ExtendedBlocks.Any()))
				SaveExtendedBlocks(componentWriter, component);

			if (waveFaultBlock != null)
			{
				SaveWaveFaultCalcBlocks(componentWriter, waveFaultBlock);

				// A named component part is opened before the wave fault input circuits are
				// written under the input block's name.
				componentWriter.DocumentWriter.NewComponentPart(waveFaultBlock.Name, "WaveFaultBlockBits");

				if (waveFaultBlock.InputBlock != null)
					SaveWaveFaultBlockCircuits(componentWriter.DocumentWriter, waveFaultBlock.InputBlock.Name,
												   waveFaultBlock.InputBlock);
			}
		}

		protected virtual void SaveWaveFaultCalcBlocks(IETALSectionWriter componentWriter,
													   CzgWaveFaultCalcBlock waveFaultBlock)
		{
			var etalSaver = componentWriter.DocumentWriter;
			var sectionName = componentWriter.SectionName;
			// Wave fault rows come after all block rows and extension rows. For example, 3
			// blocks plus 2 extensions start at key 6.
			var elementKey = waveFaultBlock.Owner.Count + waveFaultBlock.Owner.Sum(x => ((x as CzgDigitalBlock)?.ExtendedBlocks.Count ?? 0) + ((x as CzgSensorBlock2)?.ExtendedBlocks.Count() ?? 0)) + 1;
			foreach (var waveIzmerBlock in waveFaultBlock.Blocks)
			{
				bool isWfIconBlock = waveIzmerBlock.LzgBlock.BlockType == LzgBlockType2.Module_AnalogInput;
				int blockType = (int)waveIzmerBlock.LzgBlock.BlockType;

				etalSaver.WriteElementParameter(sectionName, elementKey, 0, waveIzmerBlock.Name);
				// Wave fault rows take the cassette name of the wave fault block and write 0 as
				// the bus address in parameter 4.
				etalSaver.WriteElementParameter(sectionName, elementKey, 1, waveFaultBlock.Cassette.Name);
				etalSaver.WriteElementParameter(sectionName, elementKey, 2, blockType);
				etalSaver.WriteElementParameter(sectionName, elementKey, 3, waveIzmerBlock.LzgBlock.Index + 1);
				etalSaver.WriteElementParameter(sectionName, elementKey, 4, 0);
				etalSaver.WriteElementParameter(sectionName, elementKey, 5, waveIzmerBlock.BlockAddress);
				etalSaver.WriteElementParameter(sectionName, elementKey, 6, waveFaultBlock.CheckEnabled);
				// Each measurement block takes exactly one row, so the key advances after its
				// short description is set.
				etalSaver.SetElementShortDescription(sectionName, elementKey++.ToString(CultureInfo.CurrentCulture),
													 waveIzmerBlock.LzgBlock.BlockTypeDescription.Title);
				// Only analog-input modules also save ADC coefficients, zero offsets and outputs.
				if (isWfIconBlock)
				{
					SaveSensorBlockOutputsAdcChannelsCoeffs(etalSaver,
															SensorBlockAdcChannelsCoeffsSectionName, waveIzmerBlock);
					SaveSensorBlockOutputsAdcChannelsZeroOffsets(etalSaver,
																 SensorBlockAdcChannelsZeroSectionName, waveIzmerBlock);
					SaveSensorBlockOutputs(etalSaver, waveIzmerBlock.Name, waveIzmerBlock);
				}
			}
		}

		protected virtual void SaveESwitchKeyBlocks(IETALWriter etalSaver, string sectionName,
													CzgESwitchKeysBlock block)
		{
			// The row key Index + 1 and parameter 5 match what LoadESwitchKeysBlocks reads.
			etalSaver.WriteElementParameter(sectionName, block.Index + 1, 5, block.ConsoleAddress);
		}

		private void SaveWaveFaultBlockCircuits(IETALWriter etalSaver, string sectionName, CzgDigitalInputsBlock block)
		{
			foreach (var circuit in block.Circuits)
			{
				var circuitKey = circuit.Index + 1;
				etalSaver.WriteElementNamedParameterToResource(sectionName, circuitKey, 0, circuit.Name_Param);
				// Parameters 0 and 1 both get the Ru text of the circuit name, while the resource
				// holds the full localized names for parameters 0 and 7.
				etalSaver.WriteElementParameter(sectionName, circuitKey, 0, circuit.Name_Param.Ru);
				etalSaver.WriteElementParameter(sectionName, circuitKey, 1, circuit.Name_Param.Ru);
				etalSaver.WriteElementNamedParameterToResource(sectionName, circuitKey, 7, circuit.FullName_Param);
			}
		}

		private void SaveExtendedBlocks(IETALSectionWriter componentWriter, CzgBlocksList2 component)
		{
			var etalSaver = componentWriter.DocumentWriter;
			var sectionName = componentWriter.SectionName;

			// Keys run across all blocks and their extensions in list order. A block with 2
			// extensions at key 3 uses keys 3 to 5, and the next block starts at 6.
			var elementKey = 1;
			foreach (var czgBlock2 in component)
			{
				var modules = new List<CzgBlock2> { czgBlock2 };

				var czgDigitalBlock = czgBlock2 as CzgDigitalBlock;
				if (czgDigitalBlock != null)
					modules.AddRange(czgDigitalBlock.ExtendedBlocks);
				var czgSensorBlock2 = czgBlock2 as CzgSensorBlock2;
				if (czgSensorBlock2 != null)
					modules.AddRange(czgSensorBlock2.ExtendedBlocks);

				if (modules.Count == 1)
				{
					SetModulesParameters(etalSaver, sectionName, elementKey++, czgBlock2.BlockAddress, czgBlock2);
					continue;
				}

				// The first extension, not czgBlock2, is the one whose bits are saved. If there is
				// none, the whole method returns.
				var mainBlock = czgBlock2.ExtendedBlocks.FirstOrDefault();
				if (mainBlock == null) return;
				// Sorted addresses are handed out in module order. For a main block at 12 with
				// extensions at 10 and 11, parameter 5 becomes 10, 11 and 12, while parameter 7
				// keeps each module's own address.
				var addrs = modules.OrderBy(x => x.BlockAddress).Select(x => x.BlockAddress).ToArray();

				for (var i = 0; i < modules.Count; i++)
					SetModulesParameters(etalSaver, sectionName, elementKey++, addrs[i], modules[i]);

				SaveDigitalBlockBits(etalSaver, mainBlock);
			}
		}

		/// <summary>
		/// Row layout: 0 name, 1 cassette name (empty without one), 2 block type, 3 LZG Id, 4
		/// cassette bus address (0 without one), 5 the given address, 6 check flag, 7 the block's
		/// own address. A null block writes nothing.
		/// </summary>
		private void SetModulesParameters(IETALWriter czgSaver, string componentName, int elementKey, int blockAddress, CzgBlock2 block2)
		{
			if (block2 == null) return;
			czgSaver.WriteElementParameter(componentName, elementKey, 0, block2.Name);
			czgSaver.WriteElementParameter(componentName, elementKey, 1,
										   block2.Cassette != null ? block2.Cassette.Name : string.Empty);
			czgSaver.WriteElementParameter(componentName, elementKey, 2, (int)block2.LzgBlock.BlockType);
			czgSaver.WriteElementParameter(componentName, elementKey, 3, block2.LzgBlock.Id);
			czgSaver.WriteElementParameter(componentName, elementKey, 4, block2.Cassette?.BusAddress ?? 0);
			czgSaver.WriteElementParameter(componentName, elementKey, 5, blockAddress);
			czgSaver.WriteElementParameter(componentName, elementKey, 6, block2.CheckEnabled);
			czgSaver.WriteElementParameter(componentName, elementKey, 7, block2.BlockAddress);
			czgSaver.SetElementShortDescription(componentName, elementKey.ToString(),
													block2.LzgBlock.BlockTypeDescription.Title);
		}
	}
}
