/*
 * Rebuilds chosen sections of a CZG configuration from functional scheme data. BuildCzgConfig
 * first clears every section that the options select, then imports those sections in a fixed
 * order. The order matters because later steps depend on earlier ones. Rows created by protects
 * and recept circuits are filled by position in ImportImosesProperties. The off-matrix matches
 * rows and circuits by the FSAddress values that earlier steps wrote. Errors for missing library
 * blocks go into the shared _log, which GetMessages returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CzgServices.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CzgServices.CZGImport
{
	public partial class CzgConfigFromFunctionalSchemeV6Constructor
	{
		/// <summary>
		/// Every removal runs before any import. An import step that searches the matrix or the
		/// lists therefore sees only what this run has added to the sections being replaced.
		/// </summary>
		public void BuildCzgConfig(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig, ImportOptionsForm2 options)
		{
			if (functionalSchemeData == null) throw new ArgumentNullException("functionalSchemeData");
			if (czgConfig == null) throw new ArgumentNullException("czgConfig");

			if (options.ImportBlocks)
			{
				RemoveOldBlocks(czgConfig);
			}
			if (options.ImportProtectsAndDiscreteInputs)
			{
				RemoveOldProtects(czgConfig);
				RemoveOldLogicalSignals(czgConfig);
			}
			if (options.ImportMatrix)
			{
				RemoveOldOffMatrixOutputCircuits(czgConfig);
			}
			if (options.ImportAnalogInputs)
			{
				RemoveOldAnalogInputs(czgConfig);
			}
			if (options.ImportTerminalBlock)
			{
				RemoveOldCabinetAnalogInputs(czgConfig);
				RemoveOldCabinetDigitalOutputs(czgConfig);
			}

			// Blocks go first. ImportOffMatrixOutputCircuits later reads the CzgBlock
			// back-references set here, and the indication block step needs the supply-and-control
			// block placed.
			if (options.ImportBlocks)
			{
				ImportBlocks(functionalSchemeData, czgConfig);
				ImportInidcationBlockProperties(functionalSchemeData, czgConfig);
			}
			if (options.ImportProtectsAndDiscreteInputs)
			{
				// Order matters here. Eck, protect, recept and logical rows must exist before
				// ImportImosesProperties assigns names and addresses to rows by position.
				ImportsEckSignals(functionalSchemeData, czgConfig);
				ImportProtectsAndTheirSignals(functionalSchemeData, czgConfig);
				ImportReceptCircuitSignals(functionalSchemeData, czgConfig);
				ImportLogicalSignals(functionalSchemeData, czgConfig);
				ImportImosesProperties(functionalSchemeData, czgConfig);
			}
			if (options.ImportMatrix)
			{
				// UsedByOffMatrix is computed from each row's FSAddress. It must run before
				// ImportOffMatrixValues, which skips rows without that flag.
				ImportImosesUsedByOffMatrix(functionalSchemeData, czgConfig);
				ImportOffMatrixOutputCircuits(functionalSchemeData, czgConfig);
				ImportOffMatrixValues(functionalSchemeData, czgConfig);
			}
			if (options.ImportAnalogInputs)
			{
				ImportAnalogInputs(functionalSchemeData, czgConfig);
			}
			if (options.ImportTerminalBlock)
			{
				ImportCabinetAnalogInputs(functionalSchemeData, czgConfig);
				ImportCabinetDigitalOutputs(functionalSchemeData, czgConfig);
			}
		}

		public IEnumerable<WorkerMessage> GetMessages()
		{
			// Holds the messages logged by every BuildCzgConfig call made on this instance.
			return _log.Messages;
		}

		private static void RemoveOldBlocks(CzgConfig2 czgConfig)
		{
			var blocksList = czgConfig.BlockList;
			// The list is copied first so that removing items does not disturb the enumeration.
			foreach (var block in blocksList.ToArray())
				czgConfig.BlockList.Remove(block);
		}

		private void ImportBlocks(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var blocksList = czgConfig.BlockList;
			var lzgConfig = czgConfig.LZGConfig;

			foreach (var blockData in functionalSchemeData.Blocks)
			{
				// The library block is matched by exact ordinal name, and the first match wins.
				var libBlock = lzgConfig.BlockList.Where(item => string.CompareOrdinal(item.Name, blockData.LibBlockName) == 0).FirstOrDefault();
				if (libBlock == null)
				{
					// A missing library block is logged and skipped, so blockData.CzgBlock is not
					// assigned for it.
					_log.ErrorFormat(Resources.ErrorImport_BlockNotFound, blockData.LibBlockName);
					continue;
				}
				var czgBlock = blocksList.Add(libBlock);
				// The back-reference lets ImportOffMatrixOutputCircuits find this block's scheme
				// circuits without relying on the name.
				blockData.CzgBlock = czgBlock;
				czgBlock.Name = blockData.Name;
				// CassetteIndex indexes the library cassette list directly, so an index out of
				// range throws.
				czgBlock.Cassette = lzgConfig.CassetteList[blockData.CassetteIndex];
				// A non-virtual block takes the last free address in its cassette. Last() throws
				// if the cassette has no free address.
				if (!czgBlock.IsVirtual)
					czgBlock.BlockAddress = blocksList.GetFreeAddressesInCassette(czgBlock.Cassette).Last();


				var czgDigitalOutputBlock = czgBlock as CzgDigitalOutputsBlock;
				if (czgDigitalOutputBlock != null)
				{
					// Values are copied by index up to the shorter list. For example, with 8 block
					// circuits and 6 scheme circuits, only circuits 0 to 5 get a ReturnDt.
					foreach (var index in Enumerable.Range(0, Math.Min(czgDigitalOutputBlock.Circuits.Count, blockData.Circuits.Count)))
					{
						czgDigitalOutputBlock.Circuits[index].ReturnDt = blockData.Circuits[index].ReturnDt;
					}
				}

				// This test is independent of the previous cast, so a block of both types gets
				// both ReturnDt and names.
				var czgDigitalBlock = czgBlock as CzgDigitalBlock;
				if (czgDigitalBlock != null)
				{
					foreach (var index in Enumerable.Range(0, Math.Min(czgDigitalBlock.Circuits.Count, blockData.Circuits.Count)))
					{
						czgDigitalBlock.Circuits[index].Name = blockData.Circuits[index].Name;
					}
				}
			}
		}

		private static void RemoveOldProtects(CzgConfig2 czgConfig)
		{
			var list = czgConfig.ProtectList;
			// Each list is snapshotted with ToList before its items are removed one by one.
			list.ToList().ForEach(list.Remove);
			var protectGroupList = czgConfig.ProtectGroupList;
			protectGroupList.ToList().ForEach(protectGroupList.Remove);
		}

		private void ImportsEckSignals(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			if (czgConfig.CzgVersion < "4.5.1.2")
				return;
			var eckSignals = functionalSchemeData.ShkafInputSignals.Where(item => item.SignalType == ShkafInputSignalType.Eck).ToList();
			var eckImoses = czgConfig.Matrix.ImosList.Where(i => i.DiscreteSignal is CzgEckDigitalSignal).ToList();
			// When the Eck row count and the Eck signal count differ, nothing is applied and
			// nothing is logged.
			if (eckImoses.Count == eckSignals.Count)
				ApplylmosSignalsConfiguration(czgConfig, eckSignals, eckImoses);
		}

		private static void ImportProtectsAndTheirSignals(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var lzgProtects = czgConfig.LZGConfig.ProtectList;
			var protectGroups = czgConfig.ProtectGroupList;

			// AddImosSignalsToEnd is turned off while protects are added, and the saved value is
			// put back after the loop.
			var addImosSignalsToEnd = czgConfig.AddImosSignalsToEnd;
			czgConfig.AddImosSignalsToEnd = false;
			foreach (var protectData in functionalSchemeData.Protects)
			{
				var czgProtect = new CzgProtect2(lzgProtects[protectData.LzgProtectIndex]) {Name = protectData.ClientName};
				// A protect with no group name gets a group named after itself. Groups are matched
				// by exact, case-sensitive name, so protects with the same group name share one
				// group.
				var protectGroupName = !string.IsNullOrEmpty(protectData.ProtectGroupName) ? protectData.ProtectGroupName : protectData.ClientName;
				var protectGroup = protectGroups.FirstOrDefault(x => x.Name.Equals(protectGroupName));
				if (protectGroup == null)
				{
					protectGroup = new CzgProtectGroup {Name = protectGroupName};
					protectGroups.Add(protectGroup);
				}
				protectGroup.Protects.Add(czgProtect);
				// These are the scheme signals bound to this protect, in scheme order.
				var signalsOfThisProtect = functionalSchemeData.ShkafInputSignals.Where(item => item.Protect == protectData).ToList();
				// The first signal is skipped. Each later signal's 1-based LzgProtectOutputNumber
				// maps to the output whose Index is that number minus 1. Mapping stops at the
				// first number with no output. For numbers [x,2,3,9] with outputs 0 to 4, outputs
				// 1 and 2 are marked used.
				var protectOutputsToCheckAsUsed = signalsOfThisProtect
					.Skip(1)
					.Select(item => czgProtect.Outputs.FirstOrDefault(czgProtectOutput => czgProtectOutput.Index == item.LzgProtectOutputNumber - 1))
					.TakeWhile(item => item != null)
					.ToList();
				// Every output's Used flag is overwritten, so outputs that were not matched become
				// unused.
				foreach (var protectOutput in czgProtect.Outputs)
					protectOutput.Used = protectOutputsToCheckAsUsed.Contains(protectOutput);

				czgConfig.ProtectList.Add(czgProtect);

				// New rows go right after the last row bound to this protect. Last() throws if
				// adding the protect produced no such row.
				int rowSearchStart = czgConfig
					.Matrix
					.ImosList
					.Where(x => { var signal = x.DiscreteSignal as CzgProtectDiscreteSignal; return signal != null && signal.Protect == czgProtect; })
					.Select(x => x.Index)
					.Last() + 1;
				// Signals left after the first one and the used outputs become calculated rows.
				// With 5 signals and 2 used outputs, that gives 5-1-2 = 2 rows.
				var restSignalsOfThisProtect = signalsOfThisProtect.Skip(1).Skip(czgProtect.Outputs.UsedOutputs.Count);
				foreach (var shkafProtectSignal in restSignalsOfThisProtect)
				{
					// The index is advanced so that the extra rows keep scheme order.
					var imos = czgConfig.Matrix.InsertRow(rowSearchStart++, false).Imos;
					imos.Name = shkafProtectSignal.Name;
					imos.DiscreteSignal = new CzgProtectCalculatedDiscreteSignal(czgProtect);
					imos.FSAddress = shkafProtectSignal.FSAddress;
				}
			}
			czgConfig.AddImosSignalsToEnd = addImosSignalsToEnd;
		}

		private static void RemoveOldLogicalSignals(CzgConfig2 czgConfig)
		{
			// Only rows with a LogicalSignal type are removed. The array snapshot allows removal
			// during the loop.
			var logicalImoses = czgConfig.Matrix.Where(item => item.Imos.DiscreteSignal != null && item.Imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.LogicalSignal).ToArray();
			foreach (var logicalImos in logicalImoses)
				czgConfig.Matrix.RemoveRow(logicalImos);
		}

		/// <summary>
		/// The recept blocks give one direct row per circuit; recept-circuit signals of the scheme
		/// beyond those rows get calculated rows of the last recept circuit, right after its rows.
		/// </summary>
		private static void ImportReceptCircuitSignals(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var receptImoses = czgConfig.Matrix.ImosList.Where(i => i.DiscreteSignal is CzgReceptCircuitDiscreteSignal).ToList();
			if (receptImoses.Count == 0)
				return;
			var lastCircuit = ((CzgReceptCircuitDiscreteSignal)receptImoses.Last().DiscreteSignal).ReceptCircuit;
			int rowIndex = receptImoses.Last().Index + 1;
			// With 3 recept rows and 5 recept-circuit signals, the last 2 signals are the extra
			// ones.
			var extraSignals = functionalSchemeData.ShkafInputSignals.Where(item => item.SignalType == ShkafInputSignalType.ReceptCircuit).Skip(receptImoses.Count);
			foreach (var signal in extraSignals)
			{
				var imos = czgConfig.Matrix.InsertRow(rowIndex++, false).Imos;
				imos.Name = signal.Name;
				imos.DiscreteSignal = new CzgReceptCircuitCalculatedDiscreteSignal(lastCircuit);
				imos.FSAddress = signal.FSAddress;
			}
		}

		private static void ImportLogicalSignals(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var matrix = czgConfig.Matrix;
			// Logical rows are inserted before the first keyboard row, or after the last row if
			// there is none. ImosList.Last() throws on an empty matrix.
			var firstKeyboardSignalIndex = czgConfig.Matrix.ImosList.FirstOrDefault(i => i.DiscreteSignal is CzgKeyboardSignal)?.Index ?? czgConfig.Matrix.ImosList.Last().Index + 1;
			// The number of logical signals in the scheme sets how many times the action below
			// runs. Each run adds a logical row at the same index.
			functionalSchemeData.ShkafInputSignals
				.Count(imosData => imosData.SignalType == ShkafInputSignalType.Logical)
				.Times(() =>
				{
					matrix.AddRow(firstKeyboardSignalIndex).Imos.DiscreteSignal = new CzgLogicalDiscreteSignal();
				});
		}

		private static void ImportImosesProperties(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			// CP-signal rows and Eck rows are left out, because Eck rows are handled by
			// ImportsEckSignals.
			var imosList = czgConfig.Matrix.ImosList.Where(item => !item.IsCPSignal && !(item.DiscreteSignal is CzgEckDigitalSignal)).ToList();
			var shkafInputSignals = functionalSchemeData.ShkafInputSignals;

			// Only the leading run of service signals counts. A service signal after any other
			// type is not included.
			var memoryServiceSignals = shkafInputSignals.TakeWhile(item => item.SignalType == ShkafInputSignalType.Service);
			var shkafProtectSignals = shkafInputSignals.Where(item => item.Protect != null);
			var serviceAndProtectSignals = shkafInputSignals.Where(item => item.SignalType == ShkafInputSignalType.ReceptCircuit || item.SignalType == ShkafInputSignalType.Logical || (item.SignalType == ShkafInputSignalType.Eck && czgConfig.CzgVersion < "4.5.1.2"));

			// Union removes duplicates and keeps first occurrences, so a signal that falls in more
			// than one set takes its earliest position.
			var shkafInputSignalsList = memoryServiceSignals.Union(shkafProtectSignals).Union(serviceAndProtectSignals).ToList();
			// If the counts differ, the match is retried without block external-state and block
			// diagnostic rows. If it still fails, the whole import throws.
			if (shkafInputSignalsList.Count != imosList.Count)
			{
				var shkafImosList = imosList.Where(item => !(item.DiscreteSignal is CzgBlockExtStateDiscreteSignal)
				                                           && !(item.DiscreteSignal is CzgBlockStateDiagDiscreteSignal)).ToList();
				
				if (shkafInputSignalsList.Count != shkafImosList.Count)
					throw new InvalidOperationException(Resources.ImosCount_NotAlign);
				ApplylmosSignalsConfiguration(czgConfig, shkafInputSignalsList, shkafImosList);
			}
			else
				ApplylmosSignalsConfiguration(czgConfig, shkafInputSignalsList, imosList);
		}

		private static void ImportInidcationBlockProperties(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var indicationBlockData = functionalSchemeData.IndicationBlock;
			if (indicationBlockData == null) return;

			var libIndicationBlock = czgConfig.LZGConfig.IndicationBlocks.FirstOrDefault(item => string.CompareOrdinal(item.Name, indicationBlockData.LibBlockName) == 0);
			if (libIndicationBlock == null) return;

			var czgBlocksList = czgConfig.BlockList;
			var czgIndicationBlock = czgConfig.BlockList.IndicationBlock;
			var czgSupplyAndControlBlock = czgBlocksList.SupplyAndControlBlock;

			// The indication block is given the same cassette and address as the
			// supply-and-control block, when that block exists.
			if (czgSupplyAndControlBlock != null)
			{
				czgIndicationBlock.Cassette = czgSupplyAndControlBlock.Cassette;
				czgIndicationBlock.BlockAddress = czgSupplyAndControlBlock.BlockAddress;
			}

			// Circuits are paired by index up to the shorter list.
			foreach (var index in Enumerable.Range(0, Math.Min(czgIndicationBlock.Circuits.Count, indicationBlockData.Circuits.Count)))
			{
				var czgCircuit = czgIndicationBlock.Circuits[index];
				var circuitData = indicationBlockData.Circuits[index];

				czgCircuit.Name = circuitData.Name;
				czgCircuit.SignalFixing = circuitData.SignalFixing;

				// Colors other than red and green leave the circuit's LedColor unchanged.
				switch (circuitData.LedColor)
				{
					case LedColor.Red:
						czgCircuit.LedColor = IndicationBlockLedColor.Red;
						break;
					case LedColor.Green:
						czgCircuit.LedColor = IndicationBlockLedColor.Green;
						break;
				}
			}
		}

		private static void ImportImosesUsedByOffMatrix(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var imosesUsedByOffMatrix = functionalSchemeData.Matrix.UsedImosFsAddresses;
			foreach (var czgImos in czgConfig.Matrix.Select(item => item.Imos))
			{
				// Each row's flag is recomputed from its FSAddress, so rows not listed become
				// false.
				czgImos.UsedByOffMatrix = imosesUsedByOffMatrix.Contains(czgImos.FSAddress);
			}
		}

		private static void RemoveOldOffMatrixOutputCircuits(CzgConfig2 czgConfig)
		{
			czgConfig.OffMatrix.Clear();
		}

		private static void ImportOffMatrixOutputCircuits(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			// The dictionary is keyed by the scheme FSAddress of each output circuit, and each key
			// maps to every circuit that has that address. At the lookup below, an off-matrix
			// circuit's ShortName must equal that address string.
			var realCircuitsByShortName = czgConfig.BlockList
				.DigitalOutputCircuitBlockList
				.SelectMany(block => block.Circuits.OfType<ICzgOutputBlockCircuit>().Select(blockCircuit =>
					{
						// A block not imported in this run is matched to its scheme block by name.
						var czgOutputsBlockData = functionalSchemeData.Blocks.FirstOrDefault(item => item.CzgBlock == block)
							?? functionalSchemeData.Blocks.FirstOrDefault(item => string.CompareOrdinal(item.Name, block.Name) == 0);
						var circuitIndex = blockCircuit.Index;
						// Circuits of a block with no scheme block, or beyond the scheme data, get an
						// empty address and are dropped by the filter below.
						var fsAddress = czgOutputsBlockData != null && circuitIndex < czgOutputsBlockData.Circuits.Count ? czgOutputsBlockData.Circuits[circuitIndex].FSAddress : string.Empty;
						return new { BlockCircuit = blockCircuit, FSAddress = fsAddress};
					}))
				.Where(item => !string.IsNullOrEmpty(item.FSAddress))
				.GroupBy(item => item.FSAddress)
				.ToDictionary(item => item.Key, item => item.Select(item2 => item2.BlockCircuit).ToList());

			foreach (var offCircuitData in functionalSchemeData.Matrix.OutputCircuits)
			{
				// Each scheme output circuit is added even when no block circuit matches it.
				var offCircuit = czgConfig.OffMatrix.Add(offCircuitData.Name, false);
				offCircuit.ShortName = offCircuitData.ShortName;
				if (string.IsNullOrEmpty(offCircuit.ShortName) || !realCircuitsByShortName.ContainsKey(offCircuit.ShortName)) continue;
				realCircuitsByShortName[offCircuit.ShortName].ForEach(blockCircuit => offCircuit.BlockCircuits.Add(blockCircuit));
			}
		}

		private static void ImportOffMatrixValues(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			foreach (var imosIndex in Enumerable.Range(0, czgConfig.Matrix.Count))
			{
				CzgImos2 imos = czgConfig.Matrix[imosIndex].Imos;

				if (!imos.UsedByOffMatrix || string.IsNullOrEmpty(imos.FSAddress)) continue;

				// The scheme matrix row is the position of this FSAddress in UsedImosFsAddresses.
				// Columns are taken by offIndex, which assumes OffMatrix keeps the order of the
				// scheme output circuits, as it does right after Clear and
				// ImportOffMatrixOutputCircuits.
				int imosRowIndex = functionalSchemeData.Matrix.UsedImosFsAddresses.IndexOf(imos.FSAddress);
				if (imosRowIndex < 0) continue;

				foreach (var offIndex in Enumerable.Range(0, czgConfig.OffMatrix.Count))
				{
					var offMatrixOutput = czgConfig.OffMatrix[offIndex];

					czgConfig.OffMatrix.SetValue(imos, offMatrixOutput, functionalSchemeData.Matrix[imosRowIndex, offIndex]);
				}
			}
		}

		private static void RemoveOldAnalogInputs(CzgConfig2 czgConfig)
		{
			// The groups are snapshotted so that RemoveChainGroup does not disturb the
			// enumeration.
			foreach (var chainGroup in czgConfig.ChainList.ChainGroups.ToArray())
			{
				czgConfig.ChainList.RemoveChainGroup(chainGroup);
			}
		}

		private static void ImportAnalogInputs(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var czgChainsList = czgConfig.ChainList;
			// Consecutive inputs with the same Name share one group. For names A, A, B, A, three
			// groups are made: two chains under the first A, then B, then a new A.
			CzgRealChainGroup czgRealChainGroupForCurrentName = null;
			foreach (var analogInputData in functionalSchemeData.AnalogInputs)
			{
				var groupName = analogInputData.Name;
				var phaseString = analogInputData.Phase;
				if (czgRealChainGroupForCurrentName == null || string.CompareOrdinal(czgRealChainGroupForCurrentName.Name, groupName) != 0)
				{
					// Both Latin and Cyrillic letters are accepted. Single phases give Phase mode,
					// phase pairs give Linear mode, and anything else gives Null.
					var chainMode = phaseString == "A" || phaseString == "А" || phaseString == "B" || phaseString == "В" || phaseString == "C" || phaseString == "С"
						? CzgChainMode.Phase
						: (phaseString == "AB" || phaseString == "АВ" || phaseString == "BC" || phaseString == "ВС" || phaseString == "CA" || phaseString == "СА")
						? CzgChainMode.Linear
						: CzgChainMode.Null;
					czgRealChainGroupForCurrentName = (CzgRealChainGroup)czgChainsList.AddChainGroup(CzgChainType2.Real, chainMode);
					czgRealChainGroupForCurrentName.Name = groupName;
				}
				var czgChain = czgRealChainGroupForCurrentName.AddChain();
				czgChain.Name = phaseString;
				czgChain.Nominal = analogInputData.Nominal;
				czgChain.Oscillography = analogInputData.Oscillography;
				if (analogInputData.SensorOutput != null)
				{
					// The sensor block is found by exact ordinal name. If none matches, the chain
					// keeps no sensor output.
					var czgSensorBlock = czgConfig.BlockList.SensorBlocks.FirstOrDefault(item => string.CompareOrdinal(item.Name, analogInputData.SensorOutput.Block.Name) == 0);
					if (czgSensorBlock != null)
					{
						// Number is 1-based. An index outside Outputs throws.
						var outputNumber = analogInputData.SensorOutput.Number - 1;
						czgChain.SensorOutput = czgSensorBlock.Outputs[outputNumber];
					}
				}
			}
		}

		private static void RemoveOldCabinetAnalogInputs(CzgConfig2 czgConfig)
		{
			czgConfig.AnalogInputs.Clear();
		}

		private static void RemoveOldCabinetDigitalOutputs(CzgConfig2 czgConfig)
		{
			czgConfig.DigitalCabinetOutputList.Clear();
		}

		private static void ImportCabinetAnalogInputs(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			foreach (var analogInputData in functionalSchemeData.CabinetAnalogInputs)
			{
				var analogInputs = czgConfig.AnalogInputs;
				var czgAnalogInput = new CzgAnalogInput
				                     	{
											Name = String.Format(CultureInfo.CurrentCulture, "{0} {1}", analogInputData.Name, analogInputData.Phase),
				                     		SGSlotName = analogInputData.SGSlotName,
				                     		InputTerminalName = analogInputData.InputTerminal,
				                     		OutputTerminalName = analogInputData.OutputTerminal
				                     	};
				analogInputs.Add(czgAnalogInput);
			}
		}

		private static void ImportCabinetDigitalOutputs(FunctionalSchemeV6Data functionalSchemeData, CzgConfig2 czgConfig)
		{
			var czgDigitalCabinetOutputList = czgConfig.DigitalCabinetOutputList;
			foreach (var skafDigitalOutputData in functionalSchemeData.CabinetDigitalOutputs)
			{
				// The terminal names are set through a nested initializer on the output's existing
				// Terminals object.
				var czgDigitalCabinetOutput = new CzgDigitalCabinetOutput {Name = skafDigitalOutputData.Name, Terminals = {InputTerminalName = skafDigitalOutputData.InputTerminal, OutputTerminalName = skafDigitalOutputData.OutputTerminal}};
				czgDigitalCabinetOutputList.Add(czgDigitalCabinetOutput);
			}
		}

		/// <summary>
		/// Signals and rows are paired by position. imosList must be at least as long as
		/// shkafInputSignals, and rows beyond that are left unchanged.
		/// </summary>
		private static void ApplylmosSignalsConfiguration(CzgConfig2 czgConfig, List<ShkafInputSignal> shkafInputSignals, List<CzgImos2> imosList)
		{
			foreach (var zippedSignalWithImos in Enumerable.Range(0, shkafInputSignals.Count))
			{
				var imos = imosList[zippedSignalWithImos];
				var shkafInputSignal = shkafInputSignals[zippedSignalWithImos];

				imos.Name = shkafInputSignal.Name;
				imos.FSAddress = shkafInputSignal.FSAddress;
				imos.Oscillography = shkafInputSignal.Oscillography;
				imos.OscillographyStart0to1 = shkafInputSignal.OscillographyStarting;

				var czgRegistratorEvent = imosList[zippedSignalWithImos].RegistratorEvent;
				// This is the index of the first journal item with EnabledJournal set, or -1 if
				// there is none.
				int journalEventItemIndex = czgConfig.RegistratorParameters.JournalItems.FindIndex(i => i.EnabledJournal);

				// Whether registration is enabled follows the event's own RegistrationAllowed, not
				// the scheme.
				czgRegistratorEvent.RegistrationState.SetRegistrationEnable(czgRegistratorEvent.RegistrationAllowed);
				// When the registration journal is enabled, the scheme's Registration value is
				// applied together with the journal index found above.
				if (czgConfig.IsRegJournalEnabled())
					czgRegistratorEvent.RegistrationState.SetJournalRegistration(shkafInputSignal.Registration, journalEventItemIndex);
				else
					czgRegistratorEvent.RegistrationState.SetRegistration(shkafInputSignal.Registration);
				imos.TransferingToAsu = shkafInputSignal.TransferingToAsu;
				imos.FixingInAsu = shkafInputSignal.FixingInAsu;
				imos.WarningSignalization = shkafInputSignal.WarningSignalization;
				imos.ExternalSignalization = shkafInputSignal.ExternalSignalization;
			}
		}

		/// <summary>
		/// The one log for the instance. ImportBlocks writes block lookup errors to it, and
		/// GetMessages exposes them.
		/// </summary>
		private readonly WorkerLog _log = new WorkerLog();
	}
}
