using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksSaveAlgorithm_4_1_0_0
        : CzgElementListComponentSaveAlgorithm<CzgBlocksList2, CzgBlock2>
    {
        /// <summary>
        /// Name of the section that holds rough and precise ADC coefficients for all analog-input
        /// blocks. Each block writes only into its own parameter column of this section.
        /// </summary>
        public const string SensorBlockAdcChannelsCoeffsSectionName =
            "KoefChanelAdc";

        /// <summary>
        /// Name of the section that holds zero offsets for all analog-input blocks, with the same
        /// one-column-per-block layout as the coefficients section.
        /// </summary>
        public const string SensorBlockAdcChannelsZeroSectionName =
            "OfsZeroChanelAdc";

        /// <summary>
        /// Number of output rows written per analog-input block, whether or not the block has that
        /// many outputs. The same constant is also used as parameter number 13 in the recept
        /// circuit layouts, so changing it would move that parameter too.
        /// </summary>
        protected const int SensorBlockOutputsCount = 13;

        protected override void SaveComponentData(
            IETALSectionWriter componentWriter,
            CzgBlocksList2 component)
        {
            // The base class writes the block list first; the DigitalInputs component is written
            // after it.
            base.SaveComponentData(componentWriter, component);
            IETALWriter writer = componentWriter.DocumentWriter;
            // Recept circuits from all blocks are collected into one DigitalInputs component,
            // separate from the per-block components.
            SaveReceptCircuits(writer, "DigitalInputs", component);
        }

        protected override void SaveElementData(
            IETALElementWriter elementWriter,
            CzgBlock2 element)
        {
            IETALWriter writer = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;
            CzgBlock2 czgBlock = element;

            // Header row: 0 is the block name, 1 the cassette name, 2 the numeric block type, 3
            // the block id, 4 the cassette bus address and 5 the block address.
            writer.WriteElementParameter(sectionName, elementKey, 0, czgBlock.Name);
            // A block with no cassette gets an empty cassette name here and bus address 0 in
            // parameter 4.
            writer.WriteElementParameter(sectionName, elementKey, 1, czgBlock.Cassette != null ?
                czgBlock.Cassette.Name :
                string.Empty);
            writer.WriteElementParameter(sectionName, elementKey, 2, (int)czgBlock.LzgBlock.BlockType);
            writer.WriteElementParameter(sectionName, elementKey, 3, czgBlock.LzgBlock.Id);
            writer.WriteElementParameter(sectionName, elementKey, 4, czgBlock.Cassette != null ?
                czgBlock.Cassette.BusAddress :
                0);
            writer.WriteElementParameter(sectionName, elementKey, 5, czgBlock.BlockAddress);
            writer.SetElementShortDescription(sectionName, elementKey,
                                              czgBlock.LzgBlock.BlockTypeDescription.Title);

            // The runtime type is checked before BlockType, so every CzgDigitalBlock goes to
            // SaveDigitalBlockBits. A block that is neither digital nor an analog input gets only
            // its header row.
            var digitalBlock = czgBlock as CzgDigitalBlock;
            if (digitalBlock != null)
            {
                SaveDigitalBlockBits(writer, digitalBlock);
            }
            else if (czgBlock.BlockType == LzgBlockType2.Module_AnalogInput)
            {
                // Direct cast: an analog-input block that is not a CzgSensorBlock2 throws
                // InvalidCastException here.
                var sensorBlock = (CzgSensorBlock2)czgBlock;

                SaveSensorBlockOutputsAdcChannelsCoeffs(
                    writer,
                    SensorBlockAdcChannelsCoeffsSectionName,
                    sensorBlock);

                SaveSensorBlockOutputsAdcChannelsZeroOffsets(
                    writer,
                    SensorBlockAdcChannelsZeroSectionName,
                    sensorBlock);

                // Called last, after both shared ADC sections have been written for this block.
                SaveSensorBlockOutputs(writer, czgBlock.Name, sensorBlock);
            }
        }

        /// <summary>
        /// Выравнивание параметров в части с информацией о типе платы.
        /// </summary>
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            // Точка отсчета
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            // Ячейка
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
        }

        /// <summary>
        /// Chooses a part type from BlockType, writes the circuits, then marks the component as
        /// BlockBits2. The component is named after the block, so each block's bits go into a
        /// component named by its Name.
        /// </summary>
        protected virtual void SaveDigitalBlockBits(IETALWriter etalSaver,
                                                    CzgDigitalBlock block)
        {
            string sectionName = block.Name;

            // Each case creates the part before its circuits are written, then casts the block to
            // the class its writer needs; a block whose class does not match throws
            // InvalidCastException.
            switch (block.BlockType)
            {
                case LzgBlockType2.Module_Indication:
                    {
                        etalSaver.NewComponentPart(sectionName, "IndicationBlockBits");
                        SaveIndicationBlockCircuits(etalSaver, sectionName, (CzgIndicationBlock)block);
                        break;
                    }
                case LzgBlockType2.Module_Control:
                    {
                        // Part type choice: programmable when the block supports programmed input
                        // or holds digital input circuits. Otherwise time delay when the block is
                        // a CzgSupplyAndControlBlock with IsAllowTimeDelay true. The null from a
                        // failed "as" does not equal true, so anything else falls through to the
                        // plain part.
                        string partType =
                            block.ProgrammedInputSupport ||
                            block.ContainsDigitalInputCircuits ?
                                "SupplyAndControlBlockBitsProgrammable" :
                                (block as CzgSupplyAndControlBlock)?.IsAllowTimeDelay == true ?
                                    "SupplyAndControlBlockBitsWithTimeDelay" :
                                    "SupplyAndControlBlockBits";
                        etalSaver.NewComponentPart(sectionName, partType);
                        SaveSupplyAndControlBlockCircuits(etalSaver, sectionName, (CzgSupplyAndControlBlock)block);
                        break;
                    }
                case LzgBlockType2.Module_BinaryInput:
                    {
                        etalSaver.NewComponentPart(sectionName, "ReceptCircuitsBlockBits");
                        SaveReceptBlockCircuits(etalSaver, sectionName, (CzgDigitalInputsBlock)block);
                        break;
                    }
                case LzgBlockType2.Module_BinaryOutput:
                    {
                        etalSaver.NewComponentPart(sectionName, "OutputsBlockBits");
                        SaveDigitalOutputsBlockCircuits(etalSaver, sectionName, (CzgDigitalOutputsBlock)block);
                        break;
                    }
                case LzgBlockType2.Module_VOutput:
                    {
                        etalSaver.NewComponentPart(sectionName, "VirtualBlockBits");
                        SaveVirtualBlockCircuits(etalSaver, sectionName, (CzgOutputVirtualBlock)block);
                        break;
                    }
                case LzgBlockType2.Module_BinaryInOut:
                    {
                        etalSaver.NewComponentPart(sectionName, "InputsOutputsBlockBits");
                        SaveInputsOutputsBlockBits(etalSaver, sectionName, (CzgDigitalInputsOutputsBlock)block);
                        break;
                    }
                case LzgBlockType2.Module_VInput:
                    {
                        etalSaver.NewComponentPart(sectionName, "VirtualInputsBlockBits");
                        SaveVirtualInputBlockCircuits(etalSaver, sectionName, (CzgVirtualInputsBlock)block);
                        break;
                    }
                // Linear filter and power amplifier blocks create no part and write no circuits,
                // but still reach SetComponentType below.
                case LzgBlockType2.Module_LinearFilter:
                    {
                        break;
                    }
                case LzgBlockType2.Module_PowerAmplifier:
                    {
                        break;
                    }
                case LzgBlockType2.Module_SwitchgearControl:
                    {
                        etalSaver.NewComponentPart(sectionName, "SwitchgearControlBlockBits");
                        SaveSwitchgearControlBlockCircuits(etalSaver, sectionName,
                                                           (CzgSwitchgearControlBlock)block);
                        break;
                    }
                case LzgBlockType2.Module_ESwitchKeys:
                    {
                        // The ESwitchKey part is created without any circuit elements.
                        etalSaver.NewComponentPart(sectionName, "ESwitchKey");
                        break;
                    }
                default:
                    // Any block type not listed above stops the save with
                    // InvalidOperationException.
                    throw new InvalidOperationException();
            }

            // Set after the switch, so it applies to every block type that did not throw.
            etalSaver.SetComponentType(sectionName, "BlockBits2");
        }

        /// <summary>
        /// Writes nine parameters per indication circuit. The element key is the circuit's Index
        /// plus one, so circuit index 0 becomes element 1.
        /// </summary>
        protected virtual void SaveIndicationBlockCircuits(IETALWriter etalSaver,
                                                           string sectionName,
                                                           CzgIndicationBlock block)
        {
            // Columns 0 and 1 hold the short Russian and English names, and 7 and 8 the full
            // names; these four are left-aligned here and in the other circuit writers.
            etalSaver.SetElementParameterAlignment(sectionName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 8, ETALParameterAlignment.Left);
            foreach (CzgIndicationBlockCircuit circuit in block.Circuits)
            {
                int circuitKey = circuit.Index + 1;
                etalSaver.WriteElementParameter(sectionName, circuitKey, 0, circuit.Name_Param.Ru);
                etalSaver.WriteElementParameter(sectionName, circuitKey, 1, circuit.Name_Param.En);
                etalSaver.WriteElementParameter(sectionName, circuitKey, 2, circuit.SignalFixing);
                etalSaver.WriteElementParameter(sectionName, circuitKey, 3, circuit.SignalSettingChangeEnabled);
                etalSaver.WriteElementParameter(sectionName, circuitKey, 4, (int)circuit.LedColor);
                // Parameters 5 and 6 get the literal "r" in this layout.
                etalSaver.WriteElementParameter(sectionName, circuitKey, 5, "r");
                etalSaver.WriteElementParameter(sectionName, circuitKey, 6, "r");
                etalSaver.WriteElementParameter(sectionName, circuitKey, 7, circuit.FullName_Param.Ru);
                etalSaver.WriteElementParameter(sectionName, circuitKey, 8, circuit.FullName_Param.En);
            }
        }

        /// <summary>
        /// Supply and control circuits carry only names: columns 2 to 6 are each filled with the
        /// literal "r".
        /// </summary>
        protected virtual void SaveSupplyAndControlBlockCircuits(IETALWriter etalSaver,
                                                                 string sectionName,
                                                                 CzgSupplyAndControlBlock block)
        {
            etalSaver.SetElementParameterAlignment(sectionName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 8, ETALParameterAlignment.Left);
            foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
            {
                int circuitKey = circuit.Index + 1;
                etalSaver.WriteElementParameter(sectionName, circuitKey, 0, circuit.Name_Param.Ru);
                etalSaver.WriteElementParameter(sectionName, circuitKey, 1, circuit.Name_Param.En);
                foreach (int nullParamKey in new[] { 2, 3, 4, 5, 6 })
                {
                    etalSaver.WriteElementParameter(sectionName, circuitKey, nullParamKey, "r");
                }

                etalSaver.WriteElementParameter(sectionName, circuitKey, 7, circuit.FullName_Param.Ru);
                etalSaver.WriteElementParameter(sectionName, circuitKey, 8, circuit.FullName_Param.En);
            }
        }

        /// <summary>
        /// Gets an element writer per circuit, keyed by Index plus one, and hands the layout to
        /// SaveReceptBlockCircuit so that derived classes can change only the per-circuit part.
        /// </summary>
        protected virtual void SaveReceptBlockCircuits(IETALWriter etalSaver,
                                                       string sectionName,
                                                       CzgDigitalInputsBlock block)
        {
            etalSaver.SetElementParameterAlignment(sectionName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 8, ETALParameterAlignment.Left);
            foreach (CzgReceptBlockCircuit2 circuit in block.Circuits)
            {
                SaveReceptBlockCircuit(
                    etalSaver.WriteSection(sectionName).WriteElement(circuit.Index + 1),
                    circuit);
            }
        }

        /// <summary>
        /// Same pattern as the recept writer: one element per relay circuit, keyed by Index plus
        /// one, filled by SaveDigitalOutputsBlockCircuit.
        /// </summary>
        protected virtual void SaveDigitalOutputsBlockCircuits(IETALWriter etalSaver,
                                                               string sectionName,
                                                               CzgDigitalOutputsBlock block)
        {
            etalSaver.SetElementParameterAlignment(sectionName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 8, ETALParameterAlignment.Left);
            foreach (CzgRelayBlockCircuit circuit in block.Circuits)
            {
                SaveDigitalOutputsBlockCircuit(
                    etalSaver.WriteSection(sectionName).WriteElement(circuit.Index + 1),
                    circuit);
            }
        }

        /// <summary>
        /// Keys are Index plus one, as in the other block writers. The per-circuit call is virtual
        /// so the column layout can be changed separately from the loop.
        /// </summary>
        protected virtual void SaveVirtualBlockCircuits(IETALWriter etalSaver,
                                                        string sectionName,
                                                        CzgOutputVirtualBlock block)
        {
            etalSaver.SetElementParameterAlignment(sectionName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 8, ETALParameterAlignment.Left);
            foreach (CzgVirtualBlockCircuit circuit in block.Circuits)
            {
                int circuitKey = circuit.Index + 1;
                SaveVirtualBlockCircuit(etalSaver, sectionName, circuit, circuitKey);
            }
        }

        /// <summary>
        /// Virtual output circuit layout: names in 0, 1, 7 and 8, signal fixing in 2,
        /// setting-change flag in 3, and the literal "r" in 4 to 6.
        /// </summary>
        protected virtual void SaveVirtualBlockCircuit(
            IETALWriter etalSaver,
            string sectionName,
            CzgVirtualBlockCircuit circuit,
            int circuitKey)
        {
            etalSaver.WriteElementParameter(sectionName, circuitKey, 0, circuit.Name_Param.Ru);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 1, circuit.Name_Param.En);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 2, circuit.SignalFixing);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 3, circuit.SignalSettingChangeEnabled);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 4, "r");
            etalSaver.WriteElementParameter(sectionName, circuitKey, 5, "r");
            etalSaver.WriteElementParameter(sectionName, circuitKey, 6, "r");
            etalSaver.WriteElementParameter(sectionName, circuitKey, 7, circuit.FullName_Param.Ru);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 8, circuit.FullName_Param.En);
        }

        /// <summary>
        /// The section writer is obtained once and reused for every circuit. Each circuit is then
        /// written according to its own runtime class.
        /// </summary>
        protected virtual void SaveInputsOutputsBlockBits(
            IETALWriter etalSaver,
            string sectionName,
            CzgDigitalInputsOutputsBlock block)
        {
            etalSaver.SetElementParameterAlignment(sectionName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 8, ETALParameterAlignment.Left);
            IETALSectionWriter section = etalSaver.WriteSection(sectionName);
            foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
            {
                IETALElementWriter elementWriter = section.WriteElement(circuit.Index + 1);
                SaveInputOutputBlockCircuit(elementWriter, circuit);
            }
        }

        /// <summary>
        /// Writes the name columns shared by all circuits first, then adds the relay or recept
        /// columns. A circuit that is neither class gets only these four parameters.
        /// </summary>
        protected virtual void SaveInputOutputBlockCircuit(
            IETALElementWriter elementWriter,
            CzgDigitalBlockCircuit circuit)
        {
            elementWriter
               .WriteParameter(0, circuit.Name_Param.Ru)
               .WriteParameter(1, circuit.Name_Param.En)
               .WriteParameter(7, circuit.FullName_Param.Ru)
               .WriteParameter(8, circuit.FullName_Param.En);

            // Для обычных реле
            var relayCircuit = circuit as CzgRelayBlockCircuit;
            // Relay outputs use columns 2 to 6.
            if (relayCircuit != null)
            {
                SaveInOutBlockRelayCircuit(elementWriter, relayCircuit);
            }


            // Для входов реле
            var receptCircuit = circuit as CzgReceptBlockCircuit2;
            // Recept inputs use columns 5, 6 and 9 to 17. If a circuit matched both checks, its
            // recept values would overwrite columns 5 and 6.
            if (receptCircuit != null)
            {
                SaveInOutBlockReceptCircuit(elementWriter, receptCircuit);
            }
        }

        /// <summary>
        /// Delays are cast to int, so fractions are dropped: a work delay of 12.7 ms is stored as
        /// 12. The fallbacks given to Maybe, 0 and an empty string, are the same values
        /// SaveReceptBlockCircuit writes when these references are null. Cabinet references are
        /// stored as Index plus one, so 0 can stand for none. Unlike the plain recept layout, this
        /// one also writes Activated, ValueOnDeactivate and the English switch name in 15 to 17.
        /// </summary>
        protected virtual void SaveInOutBlockReceptCircuit(
            IETALElementWriter elementWriter,
            CzgReceptBlockCircuit2 receptCircuit)
        {
            elementWriter
               .WriteParameter(5, (int)receptCircuit.WorkDt.TotalMilliseconds)
               .WriteParameter(6, (int)receptCircuit.ReturnDt.TotalMilliseconds)
               .WriteParameter(9, receptCircuit.BlockSlotName)
               .WriteParameter(10, receptCircuit.ConnectorNumberInBlockSlot)
               .WriteParameter(11, receptCircuit.CabinetDigitalInputSwitch.Maybe(x => x.LzgCabinetElement.Index + 1, 0))
               .WriteParameter(12, receptCircuit.CabinetDigitalInputSwitch.Maybe(x => x.Name_Param.Ru, String.Empty))
               .WriteParameter(SensorBlockOutputsCount, receptCircuit.ShakfDigitalInputActiveState.Maybe(x => x.Index + 1, 0))
               .WriteParameter(14, receptCircuit.DigitalCabinetInput.Maybe(x => x.Index + 1, 0))
               .WriteParameter(15, receptCircuit.Activated)
               .WriteParameter(16, receptCircuit.ValueOnDeactivate)
                .WriteParameter(17, receptCircuit.CabinetDigitalInputSwitch.Maybe(x => x.Name_Param.En, String.Empty));
        }

        /// <summary>
        /// In the in/out layout, column 5 is always 0 and the return delay goes to column 6. The
        /// plain outputs layout instead puts the delay in 5 and "r" in 6, so the two layouts must
        /// not be merged.
        /// </summary>
        protected virtual void SaveInOutBlockRelayCircuit(
            IETALElementWriter elementWriter, CzgRelayBlockCircuit relayCircuit)
        {
            elementWriter.WriteParameter(2, relayCircuit.SignalFixing)
               .WriteParameter(3, relayCircuit.SignalSettingChangeEnabled)
               .WriteParameter(4, relayCircuit.Relay)
               .WriteParameter(5, 0)
               .WriteParameter(6, (int)relayCircuit.ReturnDt.TotalMilliseconds)
                ;
        }

        /// <summary>
        /// Recept input layout: names in 0 and 1, work and return delays in whole milliseconds in 2
        /// and 3, the literal "r" in 4 to 6, full names in 7 and 8, then slot name and connector
        /// number.
        /// </summary>
        protected virtual void SaveReceptBlockCircuit(
            IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            elementWriter
               .WriteParameter(0, receptCircuit.Name_Param.Ru)
               .WriteParameter(1, receptCircuit.Name_Param.En);

            elementWriter
               .WriteParameter(2, (int)receptCircuit.WorkDt.TotalMilliseconds)
               .WriteParameter(3, (int)receptCircuit.ReturnDt.TotalMilliseconds)
               .WriteParameter(4, "r")
               .WriteParameter(5, "r")
               .WriteParameter(6, "r")
               .WriteParameter(7, receptCircuit.FullName_Param.Ru)
               .WriteParameter(8, receptCircuit.FullName_Param.En)
               .WriteParameter(9, receptCircuit.BlockSlotName)
               .WriteParameter(10, receptCircuit.ConnectorNumberInBlockSlot);

            // Cabinet references are written as Index plus one when present and 0 when null, so a
            // reference at index 0 becomes 1 and stays distinct from none.
            elementWriter.WriteParameter(11, receptCircuit.CabinetDigitalInputSwitch != null ?
                receptCircuit.CabinetDigitalInputSwitch.LzgCabinetElement.Index + 1 :
                0);

            // This layout writes the switch's Name property, whereas the in/out layout writes
            // Name_Param.Ru in the same column.
            elementWriter.WriteParameter(12, receptCircuit.CabinetDigitalInputSwitch != null ?
                receptCircuit.CabinetDigitalInputSwitch.Name :
                string.Empty);

            // SensorBlockOutputsCount is used as the column number here, so this value lands in
            // column 13.
            elementWriter.WriteParameter(SensorBlockOutputsCount, receptCircuit.ShakfDigitalInputActiveState != null ?
                receptCircuit.ShakfDigitalInputActiveState.Index + 1 :
                0);

            elementWriter.WriteParameter(14, receptCircuit.DigitalCabinetInput != null ?
                receptCircuit.DigitalCabinetInput.Index + 1 :
                0);
        }

        /// <summary>
        /// Relay output layout: signal fixing in 2, setting-change flag in 3, relay in 4, return
        /// delay in whole milliseconds in 5 and the literal "r" in 6.
        /// </summary>
        protected virtual void SaveDigitalOutputsBlockCircuit(
            IETALElementWriter elementWriter, CzgRelayBlockCircuit relayCircuit)
        {
            elementWriter
               .WriteParameter(0, relayCircuit.Name_Param.Ru)
               .WriteParameter(1, relayCircuit.Name_Param.En);

            elementWriter.WriteParameter(2, relayCircuit.SignalFixing)
               .WriteParameter(3, relayCircuit.SignalSettingChangeEnabled)
               .WriteParameter(4, relayCircuit.Relay)
               .WriteParameter(5, (int)relayCircuit.ReturnDt.TotalMilliseconds)
               .WriteParameter(6, "r")
               .WriteParameter(7, relayCircuit.FullName_Param.Ru)
               .WriteParameter(8, relayCircuit.FullName_Param.En)
                ;
        }

        /// <summary>
        /// Writes 13 output rows into this block's column of the coefficients section, two rows per
        /// output.
        /// </summary>
        protected virtual void SaveSensorBlockOutputsAdcChannelsCoeffs(
            IETALWriter etalSaver, string componentName, CzgSensorBlock2 sensorBlock)
        {
            CzgBlocksList2 blockList = sensorBlock.Owner;

            // Номер блока, начиная с нуля
            int blockIndex = blockList
                .OfType<CzgSensorBlock2>()
                .Union(blockList.WaveFaultIzmerBlocks)
                .ToList()
                .IndexOf(sensorBlock);
            // Keys run in pairs: output i gets the rough coefficient at key 2i+1 and the precise
            // one at key 2i+2, so 13 outputs fill keys 1 to 26.
            int elementKey = 1;
            for (int i = 0; i < SensorBlockOutputsCount; i++)
            {
                // ElementAtOrDefault returns null past the end of Outputs. A block with fewer than
                // 13 outputs therefore gets the neutral coefficient 1.0 in its missing rows.
                CzgSensorOutput2 output = sensorBlock.Outputs.ElementAtOrDefault(i);
                etalSaver.WriteElementParameter(
                    componentName,
                    elementKey,
                    blockIndex,
                    output != null ?
                        output.RoughAdcChannelCoeff :
                        1d);

                elementKey++;

                etalSaver.WriteElementParameter(
                    componentName,
                    elementKey,
                    blockIndex,
                    output != null ?
                        output.PreciseAdcChannelCoeff :
                        1d);

                elementKey++;
            }
        }

        /// <summary>
        /// Uses the same column number as the coefficients, but the rows are grouped differently.
        /// Keys 1 to 13 hold precise zero offsets and keys 14 to 26 hold rough ones, with 0 for any
        /// missing output.
        /// </summary>
        protected virtual void SaveSensorBlockOutputsAdcChannelsZeroOffsets(
            IETALWriter etalSaver, string sectionName, CzgSensorBlock2 sensorBlock)
        {
            CzgBlocksList2 blockList = sensorBlock.Owner;

            // Номер блока, начиная с нуля
            int blockIndex = blockList
                .OfType<CzgSensorBlock2>()
                .Union(blockList.WaveFaultIzmerBlocks)
                .ToList()
                .IndexOf(sensorBlock);
            int elementKey = 1;
            for (int i = 0; i < SensorBlockOutputsCount; i++)
            {
                CzgSensorOutput2 output = sensorBlock.Outputs.ElementAtOrDefault(i);
                etalSaver.WriteElementParameter(
                    sectionName,
                    elementKey++,
                    blockIndex,
                    output != null ?
                        output.PreciseAdcChannelZeroOffset :
                        0);
            }

            // The key counter is not reset between the two loops. This is what places the rough
            // offsets after all 13 precise ones.
            for (int i = 0; i < SensorBlockOutputsCount; i++)
            {
                CzgSensorOutput2 output = sensorBlock.Outputs.ElementAtOrDefault(i);
                etalSaver.WriteElementParameter(
                    sectionName,
                    elementKey++,
                    blockIndex,
                    output != null ?
                        output.RoughAdcChannelZeroOffset :
                        0);
            }
        }

        /// <summary>
        /// Writes nothing in this class. A derived class can override it to add per-output data
        /// after the two ADC sections.
        /// </summary>
        protected virtual void SaveSensorBlockOutputs(
            IETALWriter etalSaver, string sectionName, CzgSensorBlock2 sensorBlock)
        {
        }

        /// <summary>
        /// Element keys here are positions in ReceptCircuits plus one, not the circuits' own
        /// indexes. An empty list writes only the column alignments.
        /// </summary>
        protected virtual void SaveReceptCircuits(IETALWriter etalSaver,
                                                  string componentName,
                                                  CzgBlocksList2 blocksList)
        {
            etalSaver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(componentName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(componentName, 8, ETALParameterAlignment.Left);
            for (int i = 0; i < blocksList.ReceptCircuits.Count; i++)
            {
                SaveReceptCircuit(etalSaver,
                                  componentName,
                                  i + 1,
                                  blocksList.ReceptCircuits[i]);
            }
        }

        /// <summary>
        /// Parameters 2 and 3 point back to the owning block's Index plus one and the circuit's
        /// Index plus one. Column 1 gets the literal "r".
        /// </summary>
        protected virtual void SaveReceptCircuit(IETALWriter etalSaver, string componentName, int elementKey, CzgReceptBlockCircuit2 receptCircuit)
        {
            etalSaver.WriteElementParameter(componentName, elementKey, 0, receptCircuit.Name);
            etalSaver.WriteElementParameter(componentName, elementKey, 1, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 2, receptCircuit.Owner.Index + 1);
            etalSaver.WriteElementParameter(componentName, elementKey, 3, receptCircuit.Index + 1);
            etalSaver.WriteElementParameter(componentName, elementKey, 4, receptCircuit.DeactivateEnable);
            etalSaver.WriteElementParameter(componentName, elementKey, 5, receptCircuit.Activated);
            etalSaver.WriteElementParameter(componentName, elementKey, 6, receptCircuit.ValueOnDeactivate);
            etalSaver.WriteElementParameter(componentName, elementKey, 7, receptCircuit.FSName);
        }

        /// <summary>
        /// The key is the circuit's position in block.Circuits plus one, found with IndexOf, rather
        /// than circuit.Index as in the other block writers.
        /// </summary>
        protected virtual void SaveVirtualInputBlockCircuits(
            IETALWriter etalSaver, string sectionName, CzgVirtualInputsBlock block)
        {
            etalSaver.SetElementParameterAlignment(sectionName, 0, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 1, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 7, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 8, ETALParameterAlignment.Left);
            foreach (CzgReceptBlockCircuit2 circuit in block.Circuits)
            {
                int circuitKey = block.Circuits.IndexOf(circuit) + 1;
                SaveVirtualInputBlockCircuit(etalSaver, sectionName, circuitKey, circuit);
            }
        }

        /// <summary>
        /// Virtual input layout: names in 0, 1, 7 and 8, Activated in 4, ValueOnDeactivate in 5,
        /// and the literal "r" in 2, 3 and 6.
        /// </summary>
        protected virtual void SaveVirtualInputBlockCircuit(
            IETALWriter etalSaver, string sectionName, int circuitKey, CzgReceptBlockCircuit2 circuit)
        {
            etalSaver.WriteElementParameter(sectionName, circuitKey, 0, circuit.Name_Param.Ru);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 1, circuit.Name_Param.En);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 2, "r");
            etalSaver.WriteElementParameter(sectionName, circuitKey, 3, "r");
            etalSaver.WriteElementParameter(sectionName, circuitKey, 4, circuit.Activated);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 5, circuit.ValueOnDeactivate);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 6, "r");
            etalSaver.WriteElementParameter(sectionName, circuitKey, 7, circuit.FullName_Param.Ru);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 8, circuit.FullName_Param.En);
        }

        /// <summary>
        /// Writes nothing in this class, so switchgear control blocks get only the part created in
        /// SaveDigitalBlockBits. A derived class can override it to add circuits.
        /// </summary>
        protected virtual void SaveSwitchgearControlBlockCircuits(
            IETALWriter etalSaver, string sectionName, CzgSwitchgearControlBlock block)
        {
        }
    }
}
