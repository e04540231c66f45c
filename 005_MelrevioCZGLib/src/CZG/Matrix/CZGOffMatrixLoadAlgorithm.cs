/*
 * Reads and writes the off-matrix list as ETAL element records. Loading runs in two passes:
 * placeholders are created first, then each record fills its element, resolving block circuits by
 * block address through the loaded block list. The saver writes the same parameter layout back.
 */
using System;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CZGLib.CZG.Matrix
{
	class CZGOffMatrixLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGOffMatrix, CZGOffMatrixOutput>
	{
		/// <summary>
		/// Creates one empty-named output per stored element so that LoadElementData has an object
		/// to fill for each key.
		/// </summary>
		protected override void CreateElements(IETALReader czgLoader, string componentName, CZGOffMatrix component)
		{
			for (int i = 0; i < czgLoader.GetElementsCount(componentName); i++)
			{
				// Goes through CZGOffMatrix.Add, so OffCircuitAdded is raised for each
				// placeholder.
				component.Add(string.Empty);
			}
		}

		protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGOffMatrixOutput element)
		{
			CZGOffMatrixOutput offCircuit = element;
			// Record layout: 0 short name, 1 name, 2 and 3 unused, 4 circuit count, then one pair
			// per circuit starting at 5.
			offCircuit.ShortName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);
			offCircuit.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
			// min - [2], max - [3] - не используются в данной программе
			int blockCircuitCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 4, 0);
			// Circuits are resolved through the configuration's block list, reached through two
			// owner levels.
			CZGBlockList czgBlockList = ((CZGConfig)offCircuit.Owner.Owner).BlockList;
			for (int i = 0; i < blockCircuitCount; i++)
			{
				// Each circuit takes two parameters: for i = 0 they are 5 and 6, for i = 1 they
				// are 7 and 8.
				int parameterOffset = 5 + (i << 1);
				int blockAddress = czgLoader.ReadElementParameterAsInt(componentName, elementKey, parameterOffset + 0, 0);
				// The circuit number is stored one-based and converted to a zero-based index into
				// the block's Circuits.
				int circuitIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, parameterOffset + 1, 0) - 1;
				offCircuit.BlockCircuits.Add((CZGOutputBlockCircuit)czgBlockList.GetBlockByAddress(blockAddress).Circuits[circuitIndex]);
			}
		}

		protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			// The block list must be loaded first, because circuits are resolved by block address.
			required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
		}
	}

	class CZGOffMatrixSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGOffMatrix, CZGOffMatrixOutput>
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGOffMatrixOutput element)
		{
			IETALWriter writer = elementWriter.DocumentWriter;
			string componentName = elementWriter.SectionName;
			string elementKey = elementWriter.ElementKey;
			CZGOffMatrixOutput offCircuit = element;

			int parameterIndex = 0;
			writer.WriteElementParameter(componentName, elementKey, parameterIndex++, offCircuit.ShortName);
			writer.WriteElementParameter(componentName, elementKey, parameterIndex++, offCircuit.Name);
			// Fills slots 2 and 3 with a fixed value, which the loader skips.
			writer.WriteElementParameter(componentName, elementKey, parameterIndex++, @"r");
			writer.WriteElementParameter(componentName, elementKey, parameterIndex++, @"r");
			writer.WriteElementParameter(componentName, elementKey, parameterIndex++, offCircuit.BlockCircuits.Count);

			for (int index = 0; index < offCircuit.BlockCircuits.Count; index++)
			{
				CZGBlockCircuit blockCircuit = (CZGBlockCircuit)offCircuit.BlockCircuits[index];

				// The block address comes from the circuit's owner's owner. Loading turns it back
				// into a block through GetBlockByAddress.
				writer.WriteElementParameter(componentName, elementKey, parameterIndex++, blockCircuit.Owner.Owner.Address);
				// Stored one-based, which the loader reverses with its -1.
				writer.WriteElementParameter(componentName, elementKey, parameterIndex++, blockCircuit.Index + 1);
			}
		}

		protected override void AlignParameters(IETALWriter saver, string componentName)
		{
			base.AlignParameters(saver, componentName);
			// Only the two text parameters, short name and name, are left-aligned.
			saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
			saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
		}
	}
}
