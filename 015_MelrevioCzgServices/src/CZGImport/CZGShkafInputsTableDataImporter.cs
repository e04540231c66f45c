/*
 * Copies parsed functional-scheme table data into a CZGConfig, one config section per public
 * Import method: client data, matrix input signals, blocks, off-matrix outputs, matrix values,
 * chains, DT list, analog inputs and digital outputs. Each method reads one part of the source and
 * overwrites or rebuilds the matching part of the config. Some results depend on earlier calls.
 * ImportMatrixValues uses the matrix size and the blocks already in the config, and
 * ImportOffMatrixValues reads the UsedByOffMatrix flags set by ImportOffMatrixStructure. Block
 * circuits are addressed by index 0..31. A circuit's prefix and suffix decide whether it binds to
 * a matrix row (prefix "I" plus a 1-based number) or to an off-matrix output found by short name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZGConceptModel.Matrix;

namespace Melrevio.CzgServices.CZGImport
{
	/// <summary>
	/// Класс загрузки таблицы ЗКФ с входными сигналами шкафа в СГ.
	/// </summary>
	public class CZGShkafInputsTableDataImporter
	{
		// Конструктор
		public CZGShkafInputsTableDataImporter()
        {
        }

		/// <summary>
		/// флаг использующий при формировании имен сигналов импортированных ips идентификаторы (коды) ANSI
		/// </summary>
		public bool UseAnsiCodeInImosNames { get; set; }

		/// <summary>
		/// Загрузка данных о заказчике из таблицы ввода входных сигналов шкафа.
		/// </summary>
		public void ImportClientData(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			var source = tableData.ClientData;
            var config = czgConfig.Client;

			config.DeliveryName = source.Caption;
			config.Name = source.Name;

			config.ProtectObject = source.ProtectObject;
		}
		/// <summary>
		/// Загрузка описаний входных сигналов шкафа.
		/// </summary>
		public void ImportShkafInputSignals(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			if (tableData == null || czgConfig == null)
				throw new System.ArgumentNullException(tableData == null ? "dataProvider" : "czgConfig");

			// The signals are copied into a list so they can be read by position; source position
			// i becomes matrix entry i.
			var inputSignals = new List<ShkafInputSignal>(tableData.ShkafInputSignals);
			var matrix = czgConfig.Matrix;

			// Setting ImosCount sizes the matrix to one entry per input signal before entries are
			// indexed, so 12 signals give entries 0..11.
			matrix.ImosCount = inputSignals.Count;

			for (int i = 0; i < inputSignals.Count; i++)
			{
				var inputSignal = inputSignals[i];
				var czgImos = matrix[i];

				if (inputSignal.IsProtectSignal)
				{
					// Protection signals are named "ProtectName Name", trimmed so an empty protect
					// name leaves no leading space; with the flag set, the ANSI code is prefixed
					// the same way, e.g. code "50", protect "P" and name "Start" give "50 P
					// Start".
					czgImos.Name = string.Format("{0} {1}", inputSignal.ProtectName, inputSignal.Name).Trim();
					if (UseAnsiCodeInImosNames)
						czgImos.Name = (inputSignal.AnsiCode + " " + czgImos.Name).Trim();
				}
				else
				{
					// Non-protection signals keep the plain name and never get the ANSI prefix.
					czgImos.Name = inputSignal.Name;
				}

				czgImos.FSAddress = inputSignal.FSAddress;

				// Registration is enabled for every signal; only the registration kind comes from
				// the table.
				czgImos.RegistrationEnable = true;
				czgImos.Registration = inputSignal.Registration;
				czgImos.OscillographyEnable = inputSignal.Oscillography;
				czgImos.OscillographyStart = inputSignal.OscillographyStarting;
				// Both ASU enable and ASU fixing take the same AsuRegistration_All value.
				czgImos.ASUEnable = inputSignal.AsuRegistration_All;
				czgImos.ASUFixing = inputSignal.AsuRegistration_All;
			}
		}
		/// <summary>
		/// Загрузка входных сигналов, синхронизируемых с терминалом внематричных выходов, и параметров внематричных выходов.
		/// </summary>
		public void ImportOffMatrixStructure(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			if (tableData == null || czgConfig == null)
				throw new System.ArgumentNullException(tableData == null ? "dataProvider" : "czgConfig");

			var offMatrixData = tableData.OffMatrixData;
			var source = offMatrixData.UsedIMOSs;

			// сигналы, синхронизируемые с терминалом внематричных выходов.
			foreach (var element in czgConfig.Matrix)
			{
				// Every matrix entry gets true or false here, so flags left by an earlier import
				// are replaced; ImportOffMatrixValues later writes values only for entries flagged
				// true.
				element.UsedByOffMatrix = source.Contains(element.Index);
			}

			// параметры внематричных выходов
			czgConfig.OffMatrix.Clear();
			// Outputs are added in source order, so offMatrixIndex is the position of the output
			// just added and is used to set its short name.
			int offMatrixIndex = 0;
			foreach (var outputCircuitData in tableData.OffMatrixData.OutputCircuits)
			{
				czgConfig.OffMatrix.Add(outputCircuitData.Name, false);
				czgConfig.OffMatrix[offMatrixIndex].ShortName = outputCircuitData.ShortName;
				offMatrixIndex++;
			}

			// привязка выходов блоков к выходам внематричных выходов
			CZGBlockList blockList = czgConfig.BlockList;
			foreach (var blockData in tableData.Blocks)
			{
				// Blocks named in the table but absent from the config are skipped;
				// ImportBlocksData is the method that creates them.
				var czgBlock = blockList.GetBlock(blockData.LibBlockName, blockData.Name);
				if (czgBlock == null)
					continue;

				// Each block is read as 32 circuits, using the same index in the table data and in
				// the config block.
				for (int i = 0; i < 32; i++)
				{
					BlockCircuitData blockCircuitData = blockData.GetBlockCircuit(i);
					// Circuits with an empty prefix or the prefix "I" (matrix bindings handled by
					// ImportMatrixValues) are skipped, as are circuits with no suffix.
					if (blockCircuitData.FunctionTypePrefix.Length <= 0
						|| string.CompareOrdinal(blockCircuitData.FunctionTypePrefix, "I") == 0)
						continue;
					if (string.IsNullOrEmpty(blockCircuitData.FunctionTypeSuffix))
						continue;

					// Prefix and suffix joined form the short name looked up among off-matrix
					// outputs, e.g. prefix "Q" and suffix "5" look up "Q5".
					string falterName = blockCircuitData.FunctionTypePrefix + blockCircuitData.FunctionTypeSuffix;
					CZGOffMatrixOutput outMatrixOutput = czgConfig.OffMatrix.GetOffCircuitByShortName(falterName);
					var output = czgBlock.Circuits[i] as CZGOutputBlockCircuit;
					// Binding happens only when such an output exists and config circuit i is an
					// output circuit; that circuit is also marked enabled.
					if (outMatrixOutput != null && output != null)
					{
                        //Ниже добавлено отмечать выход на матрице и выход внематричной логики, как используемый - при загрузки заполнения матрицы
                        output.OutputEnabled = true;
                        outMatrixOutput.BlockCircuits.Add(output);
					}
				}
			}
		}
		/// <summary>
		/// Загрузка используемых сигналов и логики формирования внематричных выходов.
		/// </summary>
		public void ImportOffMatrixValues(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			if (tableData == null || czgConfig == null)
				throw new System.ArgumentNullException(tableData == null ? "dataProvider" : "czgConfig");

			// For each flagged entry, one value per off-matrix output column j is copied from
			// OffMatrixData at [imos.Index, j].
			foreach (var imos in czgConfig.Matrix)
			{
				if (imos.UsedByOffMatrix == false)
					continue;

				for (int j = 0; j < czgConfig.OffMatrix.Count; j++)
				{
					var va = czgConfig.OffMatrix[j];
					czgConfig.OffMatrix.SetValue(imos, va, tableData.OffMatrixData[imos.Index, j]);
				}
			}
		}
		/// <summary>
		/// Загрузка используемых блоков и сигналов
		/// </summary>
		public void ImportMatrixValues(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			if (tableData == null || czgConfig == null)
                throw new System.ArgumentNullException(tableData == null ? "dataProvider" : "czgConfig");

			var matrix = czgConfig.Matrix;
            var blockList = czgConfig.BlockList;

            // All matrix values are cleared first, so only the cells set below end up true.
            matrix.ResetAllValues();

            foreach (var blockData in tableData.Blocks)
            {
                var czgBlock = blockList.GetBlock(blockData.LibBlockName, blockData.Name);
				if (czgBlock == null)
					continue;

				for (int i = 0; i < 32; i++)
				{
					BlockCircuitData blockCircuitData = blockData.GetBlockCircuit(i);
					// Only circuits with the prefix exactly "I" and a non-empty suffix are matrix
					// bindings; the suffix is a 1-based input signal number.
					if (blockCircuitData.FunctionTypePrefix != "I" || string.IsNullOrEmpty(blockCircuitData.FunctionTypeSuffix))
						continue;

					var outputBlockCircuit = czgBlock.Circuits[i] as CZGOutputBlockCircuit;
					if (outputBlockCircuit == null)
						continue;

					int imosIndex;
					// A suffix that fails to parse becomes 0, which the decrement turns into -1,
					// so the range check skips it; e.g. "7" maps to entry 6, while "0" or a number
					// above ImosCount is ignored.
					if (!int.TryParse(blockCircuitData.FunctionTypeSuffix, NumberStyles.Integer, CultureInfo.CurrentCulture, out imosIndex))
						imosIndex = 0;
					imosIndex--;

					if (imosIndex < 0 || imosIndex >= matrix.ImosCount)
						continue;

                    outputBlockCircuit.OutputEnabled = true;
					// The cell for this signal row, this block and circuit i is set; the circuit
					// was enabled as an output just above.
					matrix[imosIndex].MatrixRow[czgBlock][i] = true;
				}
            }
		}
		/// <summary>
		/// Загрузка сигналов в аналоговом формате
		/// </summary>
		public void ImportChains(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			// The three lists fill the chain list by position in this order: ADC1 real chains,
			// then ADC2 real chains, then calculated chains.
			IList<ChainData>[] sourceChains = new IList<ChainData>[]
			                                  	{
													tableData.ADC1RealChains,
													tableData.ADC2RealChains,
													tableData.CalculatedChains
			                                  	};

			int chainIndex = 0;
			var chainList = czgConfig.ChainList;

			// Every real chain gets the first input of the first sensor that has any inputs, or
			// null when no sensor has one.
			var sensorInput = czgConfig.LZGConfig.SensorList.SelectMany(sensor => sensor.Inputs).FirstOrDefault();

			for (int CHAIN_TYPE = 0; CHAIN_TYPE < 3; CHAIN_TYPE++)
			{
				foreach (var item in sourceChains[CHAIN_TYPE])
				{
					// Each source item is paired with the config chain at the same position. When
					// the config list is shorter, break leaves only the current source list, but
					// the later lists meet the same condition because chainIndex stops growing, so
					// no chain is appended past the existing count.
					CZGChain existingChain = chainList.Count > chainIndex ? chainList[chainIndex] : null;
					if (existingChain == null)
					{
						// Список сигналов в аналоговом формате пуст вследствии ошибки
						// Сигналы в аналоговом формате в данном проекте безсмысленны
						break;
					}

					if (CHAIN_TYPE == 0 || CHAIN_TYPE == 1)
					{
						// ADC chain
						var chain = existingChain as CZGRealChain;
						// The chain at this position is replaced when it is not a real chain or
						// its name differs; the new chain is moved back to the same position so
						// positions stay aligned with the source.
						bool needAddNewChain = chain == null;
						if (chain != null && chain.Name != item.Name)
						{
							chainList.RemoveChain(existingChain);
							needAddNewChain = true;
						}

						if (needAddNewChain)
						{
							chain = chainList.AddRealChain(item.Name);
							chainList.MoveTo(chain, chainIndex);
						}

						// Type 0 maps to ADC block 1 and type 1 to ADC block 2.
						chain.ADCBlock = CHAIN_TYPE == 0 ? 1 : 2;
						chain.PreciseADCChannel = item.PreciseADCChannel;
						chain.RoughADCChannel = item.RoughADCChannel;
						chain.SensorInput = sensorInput;

						existingChain = chain;
					}
					else
					{
						// Function chain
						var chain = existingChain as CZGCalculatedChain;
						bool needAddNewChain = chain == null;
						if (chain != null && chain.Name != item.Name)
						{
							chainList.RemoveChain(existingChain);
							needAddNewChain = true;
						}

						if (needAddNewChain)
						{
							chain = chainList.AddCalculatedChain(item.Name);
							chainList.MoveTo(chain, chainIndex);
							// Only newly created calculated chains get the first function of the
							// LZG function list; kept chains keep their own function.
							chain.SetFunction(czgConfig.LZGConfig.ChainFunctionList[0]);
						}

						existingChain = chain;
					}

					existingChain.Oscillography = item.Oscillography;
					// chainIndex ends as the number of chains written; chains past it are then
					// removed from the end of the list.
					chainIndex++;
				}
			}

			// Удаляем неиспользуемые
			for (int i = chainIndex; i < chainList.Count; )
				chainList.RemoveChainAt(chainList.Count - 1);
		}
		/// <summary>
		/// Загрузка настроек ДТ
		/// </summary>
		public void ImportDTList(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			CZGLib.CZG.Program.CZGDTList currentList = czgConfig.DTList;
			IList<DTData> source = tableData.DTList;

			// Setting Count sizes the DT list to the source length before values are copied by
			// index.
			currentList.Count = source.Count;
			for (int i = 0; i < currentList.Count; i++)
				currentList[i].DTValue = source[i].DTValue;
		}

		/// <summary>
		/// Makes the config block list match the table. Blocks not named in the table are removed,
		/// missing blocks are created from the library, and circuit names and output fixing flags
		/// are copied to each block.
		/// </summary>
		public void ImportBlocksData(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			var blockList = czgConfig.BlockList;

			// Создать список блоков в СГ
			var nativeBlocks = tableData.Blocks.Select(item => blockList.GetBlock(item.LibBlockName, item.Name)).Where(item => item != null).ToList();

			// Удаляем блоки которых не должно быть в СГ после замены
			var needRemoveBlocks = blockList.Except(nativeBlocks).ToArray();
			// The blocks to remove are collected into an array first, so the block list is not
			// changed while it is being enumerated.
			foreach (var needRemoveBlock in needRemoveBlocks)
			{
				blockList.RemoveBlock(needRemoveBlock);
			}

            foreach (var blockData in tableData.Blocks)
			{
				var czgBlock = blockList.GetBlock(blockData.LibBlockName, blockData.Name);

				// Добавляем новые блоки
				if (czgBlock == null)
				{
					var lzgBlock = czgConfig.LZGConfig.BlockList[blockData.LibBlockName];
					if (lzgBlock == null)
					{
						// A name ending in "N." and digits, e.g. "ABN.2", is read as a virtual
						// block name; its base "AB" selects the first library block whose name
						// starts with it.
						var lzgBlockMatch = Regex.Match(blockData.LibBlockName, @"^(.+)N[.]\d+$");
						if (lzgBlockMatch.Success)
						{
							// Возможно это виртуальный блок
							string libBlockNameBase = lzgBlockMatch.Groups[1].Value;
							// Если имя начинается на libBlockNameBase, то считаем имя физического блока утеряным. ПОдставляем имя первого виртуального блока
							lzgBlock = czgConfig.LZGConfig.BlockList.Where(item => item.Name.StartsWith(libBlockNameBase)).FirstOrDefault();
						}
					}

					// A table block with no matching library block is skipped entirely, so its
					// circuits are not copied either.
					if (lzgBlock == null)
						continue;

					// A new block gets a free address chosen by whether its library block is
					// virtual, plus a free cassette position.
					czgBlock = new CZGBlock(blockList, lzgBlock, blockData.Name, 0)
					{
						Address = blockList.GetFreeBlockAddress(lzgBlock.IsVirtual),
						PositionInCassette = blockList.GetFreeBlockPositionInCassette()
					};
					blockList.Add(czgBlock);
				}

                // All 32 circuits take the table circuit name; only output circuits also take
                // SignalFixing as OutputFix.
                for (int i = 0; i < 32; i++)
				{
					var blockCircuitData = blockData.GetBlockCircuit(i);

					// Перенос имен
					czgBlock.Circuits[i].Name = blockCircuitData.Name;

					// Для выходов, перенос свойств
					if (czgBlock.Circuits[i] is CZGOutputBlockCircuit)
						((CZGOutputBlockCircuit)czgBlock.Circuits[i]).OutputFix = blockCircuitData.SignalFixing;
				}
			}
		}

		public void ImportAnalogInputs(IFunctionalSchemeData tableData,CZGConfig czgConfig)
		{
			// The analog input list is rebuilt from scratch, and each name is the table name and
			// phase joined by a space.
			czgConfig.AnalogInputs.Clear();

			foreach (var item in tableData.AnalogInputs)
			{
                var czgInputs = czgConfig.AnalogInputs;
				var czgInput = new CzgAnalogInput();
                czgInput.Name = string.Format(CultureInfo.CurrentCulture, "{0} {1}", item.Name, item.Phase);
                czgInput.SGSlotName = item.SGSlotName;
                czgInput.InputTerminalName = item.InputTerminal;
                czgInput.OutputTerminalName = item.OutputTerminal;

                czgInputs.Add(czgInput);
			}
		}

		/// <summary>
		/// Загрузка дискретных выходов шкафа.
		/// </summary>
		public void ImportShkafDigitalOutputs(IFunctionalSchemeData tableData, CZGConfig czgConfig)
		{
			var list = czgConfig.DigitalCabinetOutputList;
			// The cabinet digital output list is rebuilt from scratch, with one output per table
			// row carrying its input and output terminal names.
			list.Clear();

			foreach (var item in tableData.ShkafDigitalOutputs)
			{
				var digitalOutput = new CzgDigitalCabinetOutput()
				{
					Name = item.Name,
					Terminals =
					{
						InputTerminalName = item.InputTerminal,
						OutputTerminalName = item.OutputTerminal
					}
				};
				list.Add(digitalOutput);
			}
		}
	}
}
