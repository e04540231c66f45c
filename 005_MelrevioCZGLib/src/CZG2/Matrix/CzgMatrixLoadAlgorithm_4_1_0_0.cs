/*
 * Loads the matrix component of a configuration from ETAL sections. CreateElements adds one row
 * per section element and registers every digital output circuit block with the component.
 * LoadElementData then fills each row's imos in one of two ways. A row whose imos index lies past
 * the main section is read from the "CpSignals" section. Otherwise the row's own parameters are
 * read in a fixed order: imos properties at 0–13, hexadecimal bitmask words from
 * MatrixValuesParamIndex, then trailing flags, with one paramIndex passed by ref between the
 * steps. The Define* overrides order loading against the block and protect lists, and
 * CorrectElement adjusts the ASU flags once a row is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    internal class CzgMatrixLoadAlgorithm_4_1_0_0 : CzgElementListComponentLoadAlgorithm2<CzgMatrix2, CzgMatrixRow2>
    {
        /// <summary>
        /// Holds rows whose imos index is at or past the element count of the main matrix section.
        /// </summary>
        protected const string cpSignalsSectionName = "CpSignals";

        protected override void CreateElements(IETALSectionReader componentReader, CzgMatrix2 component)
        {
            // Adds one empty row per element; the row data is filled later by LoadElementData.
            int elementsCount = componentReader.GetElementsCount();
            elementsCount.Times(() => component.AddRow());

            // The block list must already have its elements created here;
            // DefineComponentsRequiredForCreate requires that state.
            CzgBlocksList2 blockList = component.Owner.BlockList;

            var outputCircuitBlcks = blockList.DigitalOutputCircuitBlockList;
            foreach (CzgDigitalBlock block in outputCircuitBlcks)
                component.AddOutputBlock(block, true);

            component.AcceptChanges();
        }


        protected override void LoadElementData(IETALElementReader elementReader, CzgMatrixRow2 element)
        {            
            CzgImos2 imos = element.Imos;

            // The element count of the main matrix section is the dividing point between ordinary
            // rows and CP rows.
            int elementsCount = elementReader.DocumentReader.Section(element.Owner.ComponentName).GetElementsCount();

            // The CpSignals element key is the index relative to the main count, counted from 1.
            // With 10 main elements, imos index 10 reads CpSignals element 1. The base
            // LoadCPImosProperties reads nothing.
            if (imos.Index >= elementsCount)
            {
                IETALElementReader cpElementReader = elementReader.DocumentReader.Section(cpSignalsSectionName).Element(imos.Index - elementsCount + 1);
                LoadCPImosProperties(cpElementReader, imos,imos.Owner.Owner);
            }
            else
            {
                LoadImosProperties(elementReader, imos, element.Owner.Owner);

                // The value starts at MatrixValuesParamIndex and is passed by ref.
                // LoadImosPropertiesAfterMatrixValues then reads just after however many bitmask
                // words were consumed.
                var paramIndex = MatrixValuesParamIndex;
                LoadMatrixValues(elementReader, element, element.Owner.Owner, ref paramIndex);

                LoadImosPropertiesAfterMatrixValues(elementReader, imos, ref paramIndex);
            }
        }

        /// <summary>
        /// Returns 14, the first parameter after the imos properties, which occupy parameters 0–13
        /// in LoadImosProperties.
        /// </summary>
        virtual protected int MatrixValuesParamIndex
        {
            get { return 14; }
        }

        virtual protected void LoadCPImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
        {
           
        }

        /// <summary>
        /// Parameters 0 and 1 hold the Russian and English names. Parameters 2–4 choose the
        /// discrete signal from a block type, a signal type and an index counted from 1. A
        /// combination that no branch handles leaves the signal null.
        /// </summary>
        virtual protected void LoadImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
        {
            imos.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
            imos.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
            imos.ChangeName();

            CzgDiscreteSignal signal = null;

            int blockType = elementReader.ParameterAsInt(2, 0);
            int signalType = elementReader.ParameterAsInt(3, 0);
            int index = elementReader.ParameterAsInt(4, 0);

            switch (blockType)
            {
                case 1: //Выходная цепь
                    if (signalType == 1)
                    {
                        // The stored index counts from 1. Signal type 1 selects a service signal
                        // from the LZG list, and type 2 selects an instrument movement output by
                        // its zero-based number.
                        signal = new CzgServiceSignalDiscreteSignal(imos.Owner.Owner.LZGConfig.ServiceSignalList[index - 1]);
                    }
                    else if (signalType == 2)
                    {
                        signal = new CzgInstrumentMovementOutputDiscreteSignal(index - 1);
                    }
                    break;

                case 2: //Защита
                    CzgProtectsList2 protects = czgConfig.ProtectList;
                    // For protections, the signal-type parameter carries the protect number
                    // counted from 1. A number outside the list throws, naming parameter 3 as the
                    // one out of range.
                    int protectIndex = signalType - 1;

                    if (protectIndex < 0 || protectIndex >= protects.Count)
                    {
                        throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader.SectionName,
                            elementReader.ElementKey, 3, Properties.Resources.CzgMatrixLoadAlgorithm_4_1_0_0_LoadImosProperties_В_конфигурации_нет_запрашиваемой_защиты_);
                    }

                    CzgProtect2 protect = protects[protectIndex];
                    // A stored index of 0 (-1 here) selects the protection's on/off signal. An
                    // index from 1 to Outputs.Count selects that output if it is Used, otherwise a
                    // calculated signal; any other index also falls back to a calculated signal.
                    int signalIndex = index - 1;

                    if (signalIndex == -1)
                        signal = new CzgProtectOnOffDiscreteSignal(protect);
                    else if (signalIndex.InRange(0, protect.Outputs.Count - 1))
                    {
                        if (protect.Outputs[signalIndex].Used)
                            signal = new CzgProtectOutputDiscreteSignal(protect.Outputs[signalIndex]);
                        else
                            signal = new CzgProtectCalculatedDiscreteSignal(protect);
                    }

                    else //Индикация сигналов защиты не предусмотрена в конфигурации или не задействована для данного сигнала
                    {
                        signal = new CzgProtectCalculatedDiscreteSignal(protect);
                    } 

                    break;

                case 3:
                    // Type 3 selects a custom reception circuit by its index counted from 1.
                    // Signal type 1 gives a direct signal and type 2 a calculated one; any other
                    // value, or an index out of range, leaves the signal null.
                    IList<CzgReceptBlockCircuit2> customReceptCircuits = czgConfig.BlockList.CustomReceptCircuits;
                    int blockIndex = index - 1;

                    if (czgConfig.CzgVersion < (CZGVersion)"4.5.1.1" && czgConfig.LZGConfig.LZGVersion >= (CZGVersion)"4.1.1.1")
                    {
                        CzgSupplyAndControlBlock cpBlock = czgConfig.BlockList.SupplyAndControlBlock;
                        int inputCircuitOffset = cpBlock.ContainDigitalInputCircuits
                            ? cpBlock.Circuits.Count(x => x is CzgReceptBlockCircuit2)
                            : 0;

                        blockIndex += inputCircuitOffset;
                    }


                    if (blockIndex >= 0 && blockIndex < customReceptCircuits.Count)
                    {
                        CzgReceptBlockCircuit2 receptCircuit = customReceptCircuits[blockIndex];
                        switch (signalType)
                        {
                            case 1:
                                signal = new CzgReceptCircuitDirectDiscreteSignal(receptCircuit);
                                break;
                            case 2:
                                signal = new CzgReceptCircuitCalculatedDiscreteSignal(receptCircuit);
                                break;
                        }
                    }
                    break;
                case 4:
                    // Type 4 creates a logical signal and does not use the signal type or the
                    // index.
                    signal = new CzgLogicalDiscreteSignal();
                    break;
            }
            imos.DiscreteSignal = signal;

            // Parameter 5 is a protect sub-object number counted from 1; 0 or a missing value
            // gives null. Parameter 6 is not read.
            int czgProtectSOIndex = elementReader.ParameterAsInt(5, 0) - 1;
            imos.ProtectSubObject = czgProtectSOIndex >= 0
                                        ? czgConfig.Client.ProtectSubObjects[czgProtectSOIndex]
                                        : null;

            // Parameters 7–13 are plain imos properties in fixed positions.
            imos.FSAddress = elementReader.ParameterAsString(7, string.Empty);
            imos.ExternalSignalization = elementReader.ParameterAsBool(8, false);
            imos.OscillographyStartEnabled = elementReader.ParameterAsBool(9, false);
            imos.Oscillography = elementReader.ParameterAsBool(10, false);
            imos.OscillographyStart0to1 = elementReader.ParameterAsBool(11, false);
            imos.TransferingToAsu = elementReader.ParameterAsBool(12, false);
            imos.FixingInAsu = elementReader.ParameterAsBool(13, false);
        }

        /// <summary>
        /// Each parameter holds one 16-bit word in hexadecimal, with "0" used when the parameter is
        /// missing. The indication block, if there is one, comes first, followed by every other
        /// output block in list order. For each block, OutputsWordsCount words are read.
        /// </summary>
        virtual protected void LoadMatrixValues(IETALElementReader elementReader, CzgMatrixRow2 matrixRow, CzgConfig2 czgConfig, ref int paramIndex)
        {
            CzgBlocksList2  blocks = czgConfig.BlockList;
            CzgIndicationBlock indicaitonBlock = (CzgIndicationBlock) blocks.GetBlocksOfType(LzgBlockType2.Module_Indication).FirstOrDefault();

            IEnumerable<CzgDigitalBlock> blocksForLoad = blocks.DigitalOutputCircuitBlockList.Except(new CzgDigitalBlock[] { indicaitonBlock });

            if (indicaitonBlock != null)
            {
                // Uses one word per 16 circuits, rounded up; for example, 20 circuits need 2
                // words.
                var wordsCount = indicaitonBlock.CircuitCount/16;
                if (indicaitonBlock.CircuitCount%16 != 0) ++wordsCount;

                foreach (var bitmaskIndex in Enumerable.Range(0, wordsCount))
                {
                    string matrixStr = elementReader.ParameterAsString(paramIndex, "0");
                    // A string that is not valid hexadecimal, or is above FFFF, makes Convert
                    // throw.
                    UInt16 matrix = Convert.ToUInt16(matrixStr, 16);
                    // If no values exist for the block, the word is dropped, but paramIndex still
                    // advances so that later fields stay aligned.
                    matrixRow.GetBlockMatrixValues(indicaitonBlock)?.SetUInt16(bitmaskIndex, matrix);
                    ++paramIndex;
                }
            }
            else
            {
                // Without an indication block, 12 parameter slots are skipped only if the row is
                // long enough to hold them plus every other block's words. For example, with words
                // of 2 and 1 and paramIndex 14, 14 + 12 + 3 = 29 must not exceed the parameter
                // count for paramIndex to move to 26.
                int signalsSum = blocksForLoad.ToList().Sum(block => block.OutputsWordsCount);
                int indexWithSignalsSum = paramIndex + 12 + signalsSum;

                int parametersCount = elementReader.ParametersCount();

                if (indexWithSignalsSum <= parametersCount) paramIndex += 12;
            }


            

            foreach (var block in blocksForLoad)
            {
                foreach (var bitmaskIndex in Enumerable.Range(0, block.OutputsWordsCount))
                {
                    string matrixStr = elementReader.ParameterAsString(paramIndex, "0");
                    UInt16 matrix = Convert.ToUInt16(matrixStr, 16);
                    matrixRow.GetBlockMatrixValues(block)?.SetUInt16(bitmaskIndex, matrix);
                    ++paramIndex;
                }                
            }
        }

       virtual protected void LoadImosPropertiesAfterMatrixValues(IETALElementReader elementReader, CzgImos2 imos, ref int paramIndex)
       {
           // Reads a single flag at the current position and moves the shared index past it.
           imos.UsedByOffMatrix = elementReader.ParameterAsBool(paramIndex++, false);
       }

        protected override void DefineComponentsRequiredForCreate(
            CzgConfig2 czgConfig,  IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForCreate(czgConfig, required);
            // CreateElements enumerates the block list's output blocks, so those blocks must exist
            // before any rows are created.
            required.ComponentWithState(czgConfig.BlockList, CZG.CzgComponentLoadState.ElementsCreated);
        }

        protected override void DefineComponentsRequiredForLoad(
            CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // LoadImosProperties indexes protections, and LoadMatrixValues needs loaded blocks for
            // circuit and word counts.
            required.ComponentWithState(czgConfig.ProtectList, CZG.CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.BlockList, CZG.CzgComponentLoadState.Loaded);
        }

        protected override void CorrectElement(CzgMatrixRow2 element)
        {            
            CzgImos2 imos = element.Imos;
            // With no signal, or with ASU transfer not enabled, both ASU flags are cleared. A
            // service signal keeps its transfer flag but never sets the fixing flag. A protect
            // on/off signal always transfers and never fixes, and other signal types keep the
            // values read from the file.
            if (imos.DiscreteSignal == null || !imos.TransferringToAsuEnabled)
            {
                imos.TransferingToAsu = false;
                imos.FixingInAsu = false;
            }
            else if (imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceSignal)
                imos.FixingInAsu = false;
            else if (imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.ProtectOnOff)
            {
                imos.TransferingToAsu = true;
                imos.FixingInAsu = false;
            }
        }

        
    }
}
