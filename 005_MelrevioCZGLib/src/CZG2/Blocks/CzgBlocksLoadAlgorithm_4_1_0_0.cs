/*
 * Rebuilds a block list from a configuration document. Each listed element is matched by type and
 * Id to a block of the linked LZG configuration. Then each block's own data and its circuit
 * sections are read, and the "DigitalInputs" section, read as an additional component, attaches
 * deactivation settings to input circuits and orders the blocks. Block data is located by block
 * name, so the name read from parameter 0 decides which sections are consulted for circuits and
 * sensor outputs. Digital blocks are dispatched on their block type to a per-kind loader, while
 * analog input blocks read ADC coefficients and zero offsets from shared sections, in the column
 * that matches the block's position among sensor blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using System.Text.RegularExpressions;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgBlocksLoadAlgorithm_4_1_0_0 : CzgElementListComponentLoadAlgorithm2<CzgBlocksList2, CzgBlock2>
	{
		#region Sensork block load

		/// <summary>
		/// Section whose elements hold ADC channel coefficients, one column per plain sensor block;
		/// the zero offsets section name is written inline in LoadBlockData.
		/// </summary>
		private const string SensorBlockAdcChannelsCoeffsSectionName = "KoefChanelAdc";

		/// <summary>
		/// Creates one block per element of the component section without loading its data:
		/// parameter 2 is cast to the block type, and parameter 3 is the Id of the LZG block of
		/// that type to build from. Elements are addressed from 1, hence i + 1.
		/// </summary>
		protected override void CreateElements(IETALSectionReader componentReader, CzgBlocksList2 component)
		{
			var blocksList = component;
			var czgConfig = blocksList.Owner;
			var lzgConfig = czgConfig.LZGConfig;
			var elementsCount = componentReader.GetElementsCount();
			for (var i = 0; i < elementsCount; i++)
			{
				var elementReader = componentReader.Element(i + 1);
				var blockType = (LzgBlockType2)elementReader.ParameterAsInt(2);
				// Only blocks of the stated type are searched, so an Id that exists only under
				// another type still counts as not found.
				var blocksByType = lzgConfig.GetBlocksOfType(blockType).ToList();
				var lzgBlockKey = elementReader.Parameter(3).AsInt();
				var lzgBlock = blocksByType.FirstOrDefault(block => block.Id == lzgBlockKey);
				// A missing LZG block stops the load; the message names the block (parameter 0),
				// its type and the Id that was looked up.
				if (lzgBlock == null)
				{
					var czgBlockName = elementReader.Parameter(0).AsString();
					throw new CzgElementParameterOutOfRangeLoadExcepton(string.Format(Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_CreateElements_LZG_блок_не_найден_, 
                        czgBlockName, blockType, lzgBlockKey));
				}

				// Blocks are appended in element order; LoadReceptCircuitList later addresses
				// blocks by their 1-based position in this list.
				blocksList.Add(blocksList.CreateBlock(lzgBlock, false, -1));
			}
		}

        /// <summary>
        /// The base class's additional components are read first, then the "DigitalInputs" section
        /// that binds input circuits to blocks.
        /// </summary>
        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, CzgBlocksList2 component)
		{
			base.LoadElementsFromAdditionalComponents(czgLoader, component);
            LoadReceptCircuitList(czgLoader.Section("DigitalInputs"), component);
		}

        /// <summary>
        /// Finds the element carrying this block's data by name rather than by position: the first
        /// element of the same section whose parameter 0 equals the block name supplies the key. If
        /// that lookup yields no reader, the element handed in is used instead. A block that
        /// already has a name keeps it for the lookup; otherwise parameter 0 of the given element
        /// provides it.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, CzgBlock2 element)
		{
			if (string.IsNullOrEmpty(element.Name))
				element.Name = elementReader.ParameterAsString(0);

			var sectionWithBlockData = (elementReader.DocumentReader
				.GetElements(elementReader.SectionName)
				.FirstOrDefault(x => x.Parameters[0]?.Equals(element.Name) ?? false))
				?.Key;

			LoadBlockData(elementReader.DocumentReader.Section(elementReader.SectionName)
				.Element(sectionWithBlockData) ?? elementReader, element);
        }

        /// <summary>
        /// Sets name, cassette and bus address, then loads kind-specific data. A block whose name
        /// matches the extended digital block pattern is left entirely untouched, not even renamed.
        /// </summary>
        protected virtual void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
		{
			var blockName = elementReader.ParameterAsString(0);
			if (Regex.IsMatch(blockName, Features.PatternFindExtendedDigitalBlock))
                return;

            block.Name = blockName;

			LzgCassette lzgCassette = null;
			int busAddress = 0;
			// Only physical blocks get a cassette, looked up by the bus address in parameter 4,
			// and a block address from parameter 5; all other blocks are reset to no cassette and
			// address 0.
			if (block.IsPhysical)
			{
				var cassetteNumber = elementReader.ParameterAsInt(4);
				lzgCassette = block.CzgComponent.Owner.LZGConfig.CassetteList.GetCassetteByBusAddress(cassetteNumber);
				busAddress = elementReader.ParameterAsInt(5);
			}

			block.Cassette = lzgCassette;
			block.BlockAddress = busAddress;

			// Digital blocks read their circuits. Among the remaining blocks only analog input
			// blocks load anything, and the cast below requires them to be CzgSensorBlock2
			// instances.
			var digitalBlock = block as CzgDigitalBlock;
			if (digitalBlock != null)
			{
				LoadDigitalBlockBits(elementReader.DocumentReader, digitalBlock);
			}
			else
			{
				if (block.BlockType == LzgBlockType2.Module_AnalogInput)
				{
                    var sensorBlock = (CzgSensorBlock2)block;
					// Coefficients, zero offsets and outputs are read in this order; the outputs
					// section is looked up by the name assigned above.
					LoadSensorBlockOutputsAdcChannelsCoeffs(elementReader.DocumentReader.Section(SensorBlockAdcChannelsCoeffsSectionName), sensorBlock);
					LoadSensorBlockOutputsAdcChannelsZeroOffsets(elementReader.DocumentReader.Section("OfsZeroChanelAdc"), sensorBlock);
                    LoadSensorBlockOutputs(elementReader.DocumentReader.Section(sensorBlock.Name), sensorBlock);
                }
            }
		}

		/// <summary>
		/// Each digital block's circuits are read from a section named after the block. Every case
		/// casts to the class that belongs to its block type, so type and runtime class have to
		/// agree. The four grouped kinds have no circuit data to read, and any other type throws
		/// InvalidOperationException.
		/// </summary>
		protected virtual void LoadDigitalBlockBits(IETALReader czgLoader, CzgDigitalBlock block)
		{
			var digitalBlockSectionName = block.Name;
			switch (block.BlockType)
			{
				case LzgBlockType2.Module_Indication:
					LoadIndicationBlockCircuits(czgLoader.Section(digitalBlockSectionName), (CzgIndicationBlock)block);
					break;
				case LzgBlockType2.Module_Control:
					LoadSupplyAndControlBlockCircuits(czgLoader.Section(digitalBlockSectionName), (CzgSupplyAndControlBlock)block);
					break;
				case LzgBlockType2.Module_BinaryInput:
					LoadReceptBlockCircuits(czgLoader.Section(digitalBlockSectionName), (CzgDigitalInputsBlock)block);
					break;
				case LzgBlockType2.Module_BinaryOutput:
					LoadDigitalOutputsBlockCircuits(czgLoader.Section(digitalBlockSectionName), (CzgDigitalOutputsBlock)block);
					break;
				case LzgBlockType2.Module_VOutput:
					LoadVirtualBlockCircuits(czgLoader.Section(digitalBlockSectionName), (CzgOutputVirtualBlock)block);
					break;
				case LzgBlockType2.Module_BinaryInOut:
					LoadDigitalInputsOutputsBlock(czgLoader.Section(digitalBlockSectionName), (CzgDigitalInputsOutputsBlock)block);
					break;
				case LzgBlockType2.Module_VInput:
					LoadVirtualInputBlockCircuits(czgLoader.Section(digitalBlockSectionName), (CzgVirtualInputsBlock)block);
					break;
                case LzgBlockType2.Module_SwitchgearControl:
                    LoadSwitchgearControlBlockCircuits(czgLoader.Section(digitalBlockSectionName), (CzgSwitchgearControlBlock)block);
                    break;
				case LzgBlockType2.Module_LinearFilter:
				case LzgBlockType2.Module_PowerAmplifier:
				case LzgBlockType2.Module_ESwitchKeys:
				case LzgBlockType2.Module_CPU_Twfl:
					break;
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Circuit Index is zero-based and section elements are one-based, so circuit 0 reads
		/// element 1 and circuit 3 reads element 4. Parameters 5 and 6 are not read for indication
		/// circuits.
		/// </summary>
		protected virtual void LoadIndicationBlockCircuits(IETALSectionReader componentReader, CzgIndicationBlock block)
		{
			foreach (CzgIndicationBlockCircuit circuit in block.Circuits)
			{
				var circuitElementNumber = circuit.Index + 1;
				var elementReader = componentReader.Element(circuitElementNumber);
				circuit.Name_Param.Ru = elementReader.ParameterAsString(0);
				circuit.Name_Param.En = elementReader.ParameterAsString(1);

				circuit.SignalFixing = elementReader.ParameterAsBool(2);

				// The second argument is used when parameter 3 is absent, so by default setting
				// changes are allowed.
				circuit.SignalSettingChangeEnabled = elementReader.ParameterAsBool(3, true);

				circuit.LedColor = (IndicationBlockLedColor)elementReader.ParameterAsInt(4);

				circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
				circuit.FullName_Param.En = elementReader.ParameterAsString(8);
			}
		}

		/// <summary>
		/// Supply-and-control circuits carry only the short and full names in both languages, from
		/// parameters 0, 1, 7 and 8.
		/// </summary>
		protected virtual void LoadSupplyAndControlBlockCircuits(IETALSectionReader componentReader, CzgSupplyAndControlBlock block)
		{
			foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
			{
				var circuitElementNumber = circuit.Index + 1;
				var elementReader = componentReader.Element(circuitElementNumber);
				circuit.Name_Param.Ru = elementReader.ParameterAsString(0);
				circuit.Name_Param.En = elementReader.ParameterAsString(1);

				circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
				circuit.FullName_Param.En = elementReader.ParameterAsString(8);
			}
		}

		protected virtual void LoadReceptBlockCircuits(IETALSectionReader componentReader, CzgDigitalInputsBlock block)
		{
			foreach (CzgReceptBlockCircuit2 circuit in block.Circuits)
			{
				LoadReceptBlockCircuit(componentReader.Element(circuit.Index + 1), circuit);
			}
		}

		/// <summary>
		/// Fills a binary input circuit from its own element: timings from parameters 2 and 3 in
		/// milliseconds (class defaults when absent), names, slot and connector, then three
		/// optional links. Each link reference is 1-based with 0 meaning none. The value is
		/// range-checked against 0..Count and then reduced by one, so 0 gives -1 and no link, while
		/// 3 picks entry 2.
		/// </summary>
		protected virtual void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
		{
            circuit.Name_Param.Ru = elementReader.ParameterAsString(0);
            circuit.Name_Param.En = elementReader.ParameterAsString(1);

            // Отработка
            circuit.WorkDt = TimeSpan.FromMilliseconds(elementReader.Parameter(2).AsInt((int)CzgReceptBlockCircuit2.DefaultWorkDt.TotalMilliseconds));
            // Возврат
            circuit.ReturnDt = TimeSpan.FromMilliseconds(elementReader.Parameter(3).AsInt((int)CzgReceptBlockCircuit2.DefaultReturnDt.TotalMilliseconds));

            circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
            circuit.FullName_Param.En = elementReader.ParameterAsString(8);

            circuit.BlockSlotName = elementReader.ParameterAsString(9);
            circuit.ConnectorNumberInBlockSlot = elementReader.ParameterAsInt(10);

            CzgCabinetElement czgCabinetElement = null;
            // Three Owner steps lead from the circuit to the object holding both the LZG
            // configuration and the cabinet digital input list.
            LzgCabinetElementList czgDigitalCabinetInputs = circuit.Owner.Owner.Owner.LZGConfig.CabinetElementList;
            int czgCabinetElementIndex = elementReader.Parameter(11)
                .WithCheckingInRange(0, czgDigitalCabinetInputs.Count, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_элемент_шкафа_)
                .AsInt() - 1;
            if (czgCabinetElementIndex >= 0)
            {
                LzgCabinetElement lzgCabinetElement = czgDigitalCabinetInputs[czgCabinetElementIndex];
                // Each circuit gets its own new CzgCabinetElement around the LZG element, named
                // from parameter 12.
                czgCabinetElement = new CzgCabinetElement(lzgCabinetElement) { Name = elementReader.ParameterAsString(12) };
            }

            circuit.CabinetDigitalInputSwitch = czgCabinetElement;

            LzgCabinetElementState lzgCabinetElementState = null;
            // Parameter 13 indexes the states of the chosen cabinet element, so it is read only
            // when parameter 11 picked one; otherwise the active state stays null.
            if (czgCabinetElement != null)
            {
                int czgCabinetElementStateIndex = elementReader.Parameter(13)
                    .WithCheckingInRange(0, czgCabinetElement.AvailableStates.Count, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_У_элемента_шкафа_не_найдено_состояние_)
                    .AsInt() - 1;
                if (czgCabinetElementStateIndex >= 0)
                {
                    lzgCabinetElementState = czgCabinetElement.AvailableStates[czgCabinetElementStateIndex];
                }
            }

            circuit.ShakfDigitalInputActiveState = lzgCabinetElementState;

            CzgDigitalCabinetInput czgCabinetDigitalInput = null;
            // Parameter 14 indexes the configuration's own cabinet digital inputs, not the LZG
            // cabinet element list used for parameter 11.
            CzgDigitalCabinetInputList czgDigitalCabinetInputList = circuit.Owner.Owner.Owner.DigitalCabinetInputList;
            int czgDigitalCabinetInputIndex = elementReader.Parameter(14)
                .WithCheckingInRange(0, czgDigitalCabinetInputList.Count, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_цифровой_вход_шкафа_)
                .AsInt() - 1;
            if (czgDigitalCabinetInputIndex >= 0)
            {
                czgCabinetDigitalInput = czgDigitalCabinetInputList[czgDigitalCabinetInputIndex];
            }
            circuit.DigitalCabinetInput = czgCabinetDigitalInput;
        }

		protected virtual void LoadDigitalOutputsBlockCircuits(IETALSectionReader componentReader, CzgDigitalOutputsBlock block)
		{
			foreach (CzgRelayBlockCircuit circuit in block.Circuits)
			{
				LoadDigitalOutputsBlockCircuit(componentReader.Element(circuit.Index + 1), circuit);
			}
		}

		/// <summary>
		/// Output circuits take the return time from parameter 5 in milliseconds, without the range
		/// clamp used by the input/output loader.
		/// </summary>
		protected virtual void LoadDigitalOutputsBlockCircuit(IETALElementReader elementReader, CzgRelayBlockCircuit circuit)
		{
            circuit.Name_Param.Ru = elementReader.ParameterAsString(0);
            circuit.Name_Param.En = elementReader.ParameterAsString(1);

            circuit.SignalFixing = elementReader.ParameterAsBool(2);

            // Setting changes stay disabled for circuits that are not relays, whatever parameter 3
            // says.
            circuit.SignalSettingChangeEnabled = circuit.Relay && elementReader.ParameterAsBool(3, true);

            // в старых версиях софта время возврата писалось в StringData
            circuit.ReturnDt = TimeSpan.FromMilliseconds(elementReader.Parameter(5).AsDouble());

            circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
            circuit.FullName_Param.En = elementReader.ParameterAsString(8);
        }

		protected virtual void LoadVirtualBlockCircuits(IETALSectionReader componentReader, CzgOutputVirtualBlock block)
		{
			foreach (CzgVirtualBlockCircuit circuit in block.Circuits)
			{
				LoadVirtualBlockCircut(componentReader, circuit);
			}
		}

		/// <summary>
		/// Virtual output circuits use the indication layout without the LED colour: names in 0, 1,
		/// 7 and 8, and flags in 2 and 3.
		/// </summary>
		protected virtual void LoadVirtualBlockCircut(IETALSectionReader componentReader, CzgVirtualBlockCircuit circuit)
		{
			var elementReader = componentReader.Element(circuit.Index + 1);
            circuit.Name_Param.Ru = elementReader.ParameterAsString(0);
            circuit.Name_Param.En = elementReader.ParameterAsString(1);

            circuit.SignalFixing = elementReader.ParameterAsBool(2);

            circuit.SignalSettingChangeEnabled = elementReader.ParameterAsBool(3, true);

            circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
            circuit.FullName_Param.En = elementReader.ParameterAsString(8);
        }

		protected virtual void LoadDigitalInputsOutputsBlock(IETALSectionReader sectionReader, CzgDigitalInputsOutputsBlock block)
		{
			foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
			{
				var element = sectionReader.Element(circuit.Index + 1);
				LoadInputOutputBlockCircuit(element, circuit);
			}
		}

		/// <summary>
		/// Input/output blocks mix circuit kinds, so after the shared names the circuit's runtime
		/// class decides which further parameters are read; the relay and input checks are
		/// independent of each other. Input circuits here take their times from parameters 5 and 6
		/// rather than 2 and 3, and also read parameters 15 to 17.
		/// </summary>
		protected virtual void LoadInputOutputBlockCircuit(IETALElementReader elementReader, CzgDigitalBlockCircuit circuit)
		{
            circuit.Name_Param.Ru = elementReader.ParameterAsString(0);
            circuit.Name_Param.En = elementReader.ParameterAsString(1);

            circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
            circuit.FullName_Param.En = elementReader.ParameterAsString(8);

            var relayCircuit = circuit as CzgRelayBlockCircuit;
            if (relayCircuit != null)
                LoadInOutBlockRelayCircuit(elementReader, relayCircuit);

            var receptCircuit = circuit as CzgReceptBlockCircuit2;
            if (receptCircuit != null)
            {
                // Отработка
                var workDt = elementReader.Parameter(5).AsDouble((int)CzgReceptBlockCircuit2.DefaultWorkDt.TotalMilliseconds);
                // Values outside TimeSpan's millisecond range become zero because
                // TimeSpan.FromMilliseconds would throw for them. NaN also becomes zero, because
                // every comparison with it is false. For example, 1e20 yields TimeSpan.Zero, while
                // 150 yields 150 ms.
                receptCircuit.WorkDt = workDt > TimeSpan.MinValue.TotalMilliseconds && workDt < TimeSpan.MaxValue.TotalMilliseconds
                    ? TimeSpan.FromMilliseconds(workDt)
                    : TimeSpan.Zero;
                // Возврат
                var returnDt = elementReader.Parameter(6).AsDouble((int)CzgReceptBlockCircuit2.DefaultReturnDt.TotalMilliseconds);
                receptCircuit.ReturnDt = returnDt > TimeSpan.MinValue.TotalMilliseconds && returnDt < TimeSpan.MaxValue.TotalMilliseconds
                    ? TimeSpan.FromMilliseconds(returnDt)
                    : TimeSpan.Zero;

                receptCircuit.BlockSlotName = elementReader.ParameterAsString(9);
                receptCircuit.ConnectorNumberInBlockSlot = elementReader.ParameterAsInt(10);

                CzgCabinetElement czgCabinetElement = null;
                LzgCabinetElementList czgDigitalCabinetInputs = circuit.Owner.Owner.Owner.LZGConfig.CabinetElementList;
                int czgCabinetElementIndex = elementReader.Parameter(11)
                    .WithCheckingInRange(0, czgDigitalCabinetInputs.Count, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_элемент_шкафа_)
                    .AsInt() - 1;
                if (czgCabinetElementIndex >= 0)
                {
                    LzgCabinetElement lzgCabinetElement = czgDigitalCabinetInputs[czgCabinetElementIndex];
                    // Unlike the plain input loader, the cabinet element gets both language names:
                    // Ru from parameter 12 and En from parameter 17.
                    czgCabinetElement = new CzgCabinetElement(lzgCabinetElement)
                    {
                        Name_Param = {
                            Ru = elementReader.ParameterAsString(12),
                            En = elementReader.ParameterAsString(17)
                        }
                    };
                }

                receptCircuit.CabinetDigitalInputSwitch = czgCabinetElement;

                LzgCabinetElementState lzgCabinetElementState = null;
                if (czgCabinetElement != null)
                {
                    int czgCabinetElementStateIndex = elementReader.Parameter(13)
                        .WithCheckingInRange(0, czgCabinetElement.AvailableStates.Count, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_У_элемента_шкафа_не_найдено_состояние_)
                        .AsInt() - 1;
                    if (czgCabinetElementStateIndex >= 0)
                    {
                        lzgCabinetElementState = czgCabinetElement.AvailableStates[czgCabinetElementStateIndex];
                    }
                }

                receptCircuit.ShakfDigitalInputActiveState = lzgCabinetElementState;

                CzgDigitalCabinetInput czgCabinetDigitalInput = null;
                CzgDigitalCabinetInputList czgDigitalCabinetInputList = circuit.Owner.Owner.Owner.DigitalCabinetInputList;
                int czgDigitalCabinetInputIndex = elementReader.Parameter(14)
                    .WithCheckingInRange(0, czgDigitalCabinetInputList.Count, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_цифровой_вход_шкафа_)
                    .AsInt() - 1;
                if (czgDigitalCabinetInputIndex >= 0)
                {
                    czgCabinetDigitalInput = czgDigitalCabinetInputList[czgDigitalCabinetInputIndex];
                }
                receptCircuit.DigitalCabinetInput = czgCabinetDigitalInput;
                // Activation flags come from parameters 15 and 16 of the block element itself,
                // whereas circuits of binary input blocks get them through the DigitalInputs
                // section.
                receptCircuit.Activated = elementReader.ParameterAsBool(15);
                receptCircuit.ValueOnDeactivate = elementReader.ParameterAsBool(16);
            }
        }

		/// <summary>
		/// Reads the relay part of an input/output circuit. Fixing and the setting flag are read as
		/// for output circuits, but the return time comes from parameter 6 and passes the same
		/// range clamp as input times.
		/// </summary>
		protected virtual void LoadInOutBlockRelayCircuit(IETALElementReader elementReader, CzgRelayBlockCircuit relayCircuit)
		{
			relayCircuit.SignalFixing = elementReader.ParameterAsBool(2);
			relayCircuit.SignalSettingChangeEnabled = relayCircuit.Relay && elementReader.ParameterAsBool(3, true);
			// в старых версиях софта время возврата писалось в StringData
			var returnDt = elementReader.Parameter(6).AsDouble((int)CzgReceptBlockCircuit2.DefaultWorkDt.TotalMilliseconds);
			relayCircuit.ReturnDt = returnDt > TimeSpan.MinValue.TotalMilliseconds && returnDt < TimeSpan.MaxValue.TotalMilliseconds
				? TimeSpan.FromMilliseconds(returnDt)
				: TimeSpan.Zero;
		}

		/// <summary>
		/// Coefficients are stored column-wise. The column is the block's position among the
		/// owner's sensor blocks whose class is exactly CzgSensorBlock2, so subclasses take no
		/// column. Each output occupies two consecutive elements, rough then precise, defaulting to
		/// 1 when absent. Output 0 uses elements 1 and 2, and output 1 uses elements 3 and 4.
		/// </summary>
		protected virtual void LoadSensorBlockOutputsAdcChannelsCoeffs(IETALSectionReader componentReader, CzgSensorBlock2 sensorBlock)
		{
            var sameLzgSensorBlocks = sensorBlock.Owner.SensorBlocks
                .Where(b => b.GetType() == typeof(CzgSensorBlock2)).ToList();
			var sameSensorBlockIndex = sameLzgSensorBlocks.IndexOf(sensorBlock);
            var elementIndex = 1;
			foreach (CzgSensorOutput2 output in sensorBlock.Outputs)
			{
                // Without a rough channel the coefficient is fixed at 1, yet its element is still
                // skipped so the precise values stay aligned.
                output.RoughAdcChannelCoeff = output.RoughAdcChannelExists
                    ? componentReader.Element(elementIndex).ParameterAsDouble(sameSensorBlockIndex, 1)
                    : 1;
                elementIndex++;
				output.PreciseAdcChannelCoeff = componentReader.Element(elementIndex).ParameterAsDouble(sameSensorBlockIndex, 1);
                elementIndex++;
			}
		}

        /// <summary>
        /// Zero offsets use the same column as the coefficients but are read in two separate runs.
        /// Precise offsets start at element 1 (default 1) and rough offsets at element 14 (default
        /// 0). Output 2, for instance, reads its precise offset from element 3 and its rough one
        /// from element 16.
        /// </summary>
        protected virtual void LoadSensorBlockOutputsAdcChannelsZeroOffsets(IETALSectionReader componentReader, CzgSensorBlock2 sensorBlock)
        {
            var sameLzgSensorBlocks = sensorBlock.Owner.SensorBlocks
                .Where(b => b.GetType() == typeof(CzgSensorBlock2)).ToList();
            var sameSensorBlockIndex = sameLzgSensorBlocks.IndexOf(sensorBlock);
            var elementIndex = 1;
            foreach (CzgSensorOutput2 output in sensorBlock.Outputs)
            {
                output.PreciseAdcChannelZeroOffset = componentReader.Element(elementIndex).ParameterAsInt(sameSensorBlockIndex, 1);
                elementIndex++;
            }

            // Rough offsets begin after a fixed run of 13 elements, regardless of how many outputs
            // this block has.
            elementIndex = 13 + 1;
            foreach (CzgSensorOutput2 output in sensorBlock.Outputs)
            {
                output.RoughAdcChannelZeroOffset = componentReader.Element(elementIndex).ParameterAsInt(sameSensorBlockIndex, 0);
                elementIndex++;
            }
        }

		/// <summary>
		/// No output data is read here; derived loaders can override this to parse the section
		/// named after the block.
		/// </summary>
		protected virtual void LoadSensorBlockOutputs(IETALSectionReader componentReader, CzgSensorBlock2 sensorBlock) { }

        /// <summary>Считывает список приемных цепей с указанными для них блоками.</summary>
        /// <param name="componentReader">A IETALSectionReader.</param>
        /// <param name="blocksList">Список блоков.</param>
        protected virtual void LoadReceptCircuitList(IETALSectionReader componentReader, CzgBlocksList2 blocksList)
        {
            // Each element names a block by its 1-based position in blocksList (parameter 2) and a
            // circuit by its 1-based number within that block (parameter 3). Both are
            // range-checked before use.
            if (componentReader == null) throw new ArgumentNullException(nameof(componentReader));
            if (blocksList == null) throw new ArgumentNullException(nameof(blocksList));

            // Blocks are collected in order of first mention. Blocks with input circuits that were
            // never mentioned are appended afterwards, and the resulting order, minus
            // supply-and-control blocks, is passed to SortReceptCircuitBlocksBy.
            var receptBlockList = new List<CzgDigitalBlock>();
            1.UpTo(componentReader.GetElementsCount()).Select(componentReader.Element).Each(elementReader =>
            {
                int blockId = elementReader.Parameter(2).WithCheckingInRange(1, blocksList.Count, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_Блок_не_найден_).AsInt() - 1;
                //если в список внесен блок, который не является блоком приемных цепей, то это серьезная ошибка
                if (!(blocksList[blockId] is CzgDigitalBlock block))
                {
                    throw new CzgElementParameterLoadException(elementReader, 2,
                        Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_Указанный_блок_не_является_блоком_приёмных_цепей_);
                }

                // The selected circuit is cast to CzgReceptBlockCircuit2, so the number must point
                // to an input circuit of the block.
                int circuit = elementReader.Parameter(3).WithCheckingInRange(1, block.CircuitCount, Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptCircuitList_В_блоке_не_найдена_указанная_приёмная_цепь_).AsInt() - 1;

                LoadReceptCircuit(elementReader, (CzgReceptBlockCircuit2)block.Circuits[circuit]);

                // A block named by several elements is recorded once. For example, elements naming
                // blocks 5, 2 and 5 give [5, 2]; an unmentioned block 7 with input circuits then
                // makes it [5, 2, 7].
                if (!receptBlockList.Contains(block))
                {
                    receptBlockList.Add(block);
                }
            });

            //Добавляем в список блоки, у которых есть приемные цепи
            receptBlockList.AddRange(blocksList.OfType<CzgDigitalBlock>()
                .Where(item => item.Circuits.OfType<CzgReceptBlockCircuit2>().Any())
                .Except(receptBlockList)
                .ToArray());

            //Сортируем в списке блоков с приемными цепями, блоки питания-контроля и остальные блоки с приемными цепями
            blocksList.SortReceptCircuitBlocksBy(
                receptBlockList.Where(item => !(item is CzgSupplyAndControlBlock)).ToArray()
                );
        }

        /// <summary>Считывает приёмную цепь и параметры, превязаные к ней.</summary>
        /// <param name="elementReader">A IETALElementReader.</param>
        /// <param name="receptCircuit">Приёмная цепь, которую нужно считать.</param>
        protected virtual void LoadReceptCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 receptCircuit)
        {
            if (elementReader == null) throw new ArgumentNullException(nameof(elementReader));
            if (receptCircuit == null) throw new ArgumentNullException(nameof(receptCircuit));

            // The DigitalInputs element supplies deactivation allowed (4), activated (5), value on
            // deactivation (6) and FSName (7) for the circuit it references.
            receptCircuit.DeactivateEnable = elementReader.ParameterAsBool(4);
            receptCircuit.Activated = elementReader.ParameterAsBool(5);
            receptCircuit.ValueOnDeactivate = elementReader.ParameterAsBool(6);
            receptCircuit.FSName = elementReader.ParameterAsString(7);
        }

        protected virtual void LoadVirtualInputBlockCircuits(IETALSectionReader componentReader, CzgVirtualInputsBlock block)
        {
            foreach (CzgReceptBlockCircuit2 circuit in block.Circuits)
            {
                // Virtual input circuits are located by their position in block.Circuits plus one,
                // not by their Index property.
                var elementReader = componentReader.Element(block.Circuits.IndexOf(circuit) + 1);
                LoadVirtualInputBlockCircuit(elementReader, block, circuit);
            }
        }

        protected virtual void LoadVirtualInputBlockCircuit(
            IETALElementReader elementReader,
            CzgVirtualInputsBlock block,
            CzgReceptBlockCircuit2 circuit)
        {
            // Virtual inputs read their activation flags from parameters 4 and 5 of their own
            // element rather than from the DigitalInputs section.
            circuit.Name_Param.Ru = elementReader.ParameterAsString(0);
            circuit.Name_Param.En = elementReader.ParameterAsString(1);

            circuit.Activated = elementReader.ParameterAsBool(4);
            circuit.ValueOnDeactivate = elementReader.ParameterAsBool(5);

            circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
            circuit.FullName_Param.En = elementReader.ParameterAsString(8);
        }

        /// <summary>
        /// Switchgear control blocks get no circuit data from this loader; derived loaders can
        /// override this hook.
        /// </summary>
        protected virtual void LoadSwitchgearControlBlockCircuits(IETALSectionReader componentReader, CzgSwitchgearControlBlock switchgearControlBlock) {}
    }

	#endregion
}
