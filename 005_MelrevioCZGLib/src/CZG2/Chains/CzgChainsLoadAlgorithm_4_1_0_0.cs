/*
 * Builds the chain list from a sectioned file in two passes. CreateElements first groups
 * consecutive elements into chain groups and adds one empty-named chain per element.
 * LoadElementData then fills each chain from that element's numbered parameters: group-level
 * values only through a group's first chain, phase-level values and type-specific references for
 * every element. Real phases resolve sensor blocks, outputs, frequency groups and analog inputs by
 * 1-based index, calculated phases build a function with operands, and virtual phases point at
 * another chain in the list. DefineComponentsRequiredForLoad declares the referenced components
 * for this reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Chains
{
    internal class CzgChainsLoadAlgorithm_4_1_0_0 :
        CzgElementListComponentLoadAlgorithm2<CzgChainsList2, CzgChain2>
    {
        /// <summary>
        /// Each element becomes one chain, and parameter 6 decides whether it joins the group
        /// opened for the previous element. Only an equal, nonzero number on consecutive elements
        /// joins. Group numbers 1,1,0,0,2 give four groups: two chains, then one, one and one. A
        /// number reused after a different one starts a new group.
        /// </summary>
        protected override void CreateElements(IETALSectionReader componentReader, CzgChainsList2 component)
        {
            var count = componentReader.GetElementsCount();
            CzgChainGroup lastGroup = null;
            var lastGroupNumber = 0;

            for (var elementIndex = 0; elementIndex < count; elementIndex++)
            {
                // Element keys are 1-based, so loop index 0 reads element 1.
                var elementReader = componentReader.Element(elementIndex + 1);

                // Set group chain mode value
                CzgChainGroup currentGroup;
                var groupNumber = elementReader.ParameterAsInt(6);
                var isLastGroupRequired = lastGroup != null
                                            && lastGroupNumber != 0
                                            && groupNumber == lastGroupNumber;
                if (isLastGroupRequired)
                    currentGroup = lastGroup;
                else
                {
                    var groupType = (CzgChainType2)elementReader.ParameterAsInt(3);
                    var groupMode = (CzgChainMode)elementReader.ParameterAsInt(5);

                    // Type (parameter 3) and mode (parameter 5) are taken only from the element
                    // that opens a group; later members' values for them are ignored.
                    currentGroup = component.AddChainGroup(groupType, groupMode);
                }

                // The name stays empty here; LoadElementData later sets it from parameter 2.
                currentGroup.AddChain("");

                // save references
                lastGroup = currentGroup;
                lastGroupNumber = groupNumber;
            }
        }

        /// <summary>
        /// Runs per chain once all chains exist. The saver repeats group-wide settings on every
        /// phase, but they are loaded only through the group's first chain, so later members'
        /// copies are ignored.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, CzgChain2 element)
        {
            var czgLoader = elementReader.DocumentReader;
            var componentName = elementReader.SectionName;
            var elementKey = elementReader.ElementKey;
            var chain = element.ChainGroup;

            // Only the first chain of a group loads the group's name, vector settings, nominal,
            // transformation and type-specific group data; virtual groups read no extra group
            // data.
            if (element == chain.Chains[0])
            {
                LoadChainGeneralParameters(czgLoader, componentName, elementKey, chain);

                switch (chain.ChainType)
                {
                    case CzgChainType2.Real:
                        LoadRealChain(czgLoader, componentName, elementKey,
                            (CzgRealChainGroup)chain);
                        break;
                    case CzgChainType2.Calculated:
                        LoadCalculatedChain(czgLoader, componentName, elementKey,
                            (CzgCalculatedChainGroup)chain);
                        break;
                }
            }

            // Two owner steps up from the group reach the configuration, which supplies blocks,
            // analog inputs, the matrix and the LZG config used by the phase loaders.
            var config = chain.Owner.Owner;
            var lzgConfig = config.LZGConfig;

            LoadChainPhaseGeneralParameters(czgLoader, componentName, elementKey, element);

            switch (chain.ChainType)
            {
                case CzgChainType2.Real:
                    // Real phases receive an element reader for the same element instead of the
                    // section name and key pair.
                    LoadRealChainPhase(czgLoader.Section(componentName).Element(elementKey), config, (CzgRealChain2)element);
                    break;
                case CzgChainType2.Calculated:
                    LoadCalculatedChainPhase(czgLoader, componentName, elementKey, lzgConfig, (CzgCalculatedChain2)element);
                    break;
                case CzgChainType2.Virtual:
                    LoadVirtualChainPhase(czgLoader, componentName, elementKey, (CzgVirtualChain2)element);
                    break;
            }
        }

        protected virtual void LoadChainGeneralParameters(
            IETALReader czgLoader, string componentName, string elementKey,
            CzgChainGroup chain)
        {
            // Missing nominal and transformation default to 1.0, while a missing harmonic or
            // sample defaults to 0.
            chain.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);
            chain.HarmonicForCreatingVector = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 7, 0);
            chain.SampleForCreatingVector = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0);
            chain.Nominal = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 9, 1.0);
            chain.Transformation = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 10, 1.0);
        }

        protected virtual void LoadChainPhaseGeneralParameters(
            IETALReader czgLoader, string componentName, string elementKey,
            CzgChain2 chainPhase)
        {
            chainPhase.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 2, string.Empty);
            chainPhase.Oscillography = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 4, false);
        }

        protected virtual void LoadRealChain(
            IETALReader czgLoader, string componentName, string elementKey,
            CzgRealChainGroup chain)
        {
            // Parameter 14 is 1-based: 3 selects FrequecyGroupList[2], and 0 or a negative value
            // clears the group.
            var frequencyGroupIdx = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 14, 0);

            chain.FrequencyGroup = (frequencyGroupIdx > 0) ?
                chain.Owner.Owner.FrequecyGroupList[frequencyGroupIdx - 1] :
                null;
        }

        /// <summary>
        /// Reads the sensor reference from parameters 11 and 12, the calculated-value oscillography
        /// flag from 13, and analog input references from 17 onward.
        /// </summary>
        protected virtual void LoadRealChainPhase(IETALElementReader element, CzgConfig2 czgConfig, CzgRealChain2 chainPhase)
        {
            ICzgSensorOutput2 czgSensorOutput = null;
            var czgSensorBlockIdx = element.Parameter(11).AsInt(0) - 1;

            // A stored 0 (index -1) ends loading of this phase here, so SensorOutput, parameter 13
            // and the analog inputs keep their current values.
            if (czgSensorBlockIdx < 0)
                return;

            // Flattens the block list in the order the saver counts it: each block is followed by
            // its extended blocks, e.g. [P, P1, S] when P has one extended block P1.
            var blocks = new List<CzgBlock2>();
            foreach (var block in czgConfig.BlockList)
            {
                blocks.Add(block);
                blocks.AddRange(block.ExtendedBlocks);
            }

            // Indices past the flattened list but within the count of wave-fault blocks pass this
            // check; they skip the lookup below and leave SensorOutput null.
            if (czgSensorBlockIdx >= blocks.Count + czgConfig.BlockList.WaveFaultIzmerBlocks.Count)
                throw new CzgElementParameterOutOfRangeLoadExcepton(element, 11,
                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_блок_датчиков_,
                        chainPhase.Index + 1, czgSensorBlockIdx + 1));

            // When the indexed entry is not a sensor block, the index is shifted back by the
            // number of entries before it that own extended blocks. With [P, P1, S, Q] and only P
            // owning extended blocks, a stored 4 (index 3) hits Q. One is subtracted, and S at
            // index 2 is used.
            if (czgSensorBlockIdx < blocks.Count)
            {
                // Тот блок, который в файле является блоком, датчиков
                if (!(blocks[czgSensorBlockIdx] is CzgSensorBlock2))
                    czgSensorBlockIdx -= blocks
                        .Take(czgSensorBlockIdx)
                        .Count(x => x.ExtendedBlocks.Any());

                var czgSensorBlock = blocks[czgSensorBlockIdx] as CzgSensorBlock2;

                // If the shifted index still does not land on a sensor block, loading fails; the
                // message reports the shifted 1-based number.
                if (czgSensorBlock == null)
                    throw new CzgElementParameterLoadException(element, 11,
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Блок_не_является_блоком_датчиков_,
                            chainPhase.Index + 1, czgSensorBlockIdx + 1));


                // Parameter 12 is a 1-based output number; 0 leaves the phase without a sensor
                // output even though a block was found.
                var sensorOutputIdx = element.Parameter(12).AsInt(0) - 1;
                if (sensorOutputIdx >= 0)
                {
                    var outputs = czgSensorBlock.Outputs.Cast<ICzgSensorOutput2>().ToList();

                    // For SV blocks the output list is taken through the CzgSvBlock type. Its
                    // positions then line up with the OutputIndex + 1 that the saver writes for SV
                    // outputs.
                    var svBlock = czgSensorBlock as CzgSvBlock;
                    if (svBlock != null)
                        outputs = svBlock.Outputs.Cast<ICzgSensorOutput2>().ToList();

                    if (sensorOutputIdx >= outputs.Count)
                    {
                        throw new CzgElementParameterOutOfRangeLoadExcepton(element, 12,
                            string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_выход_датчика_,
                                chainPhase.Index + 1, czgSensorBlockIdx + 1));
                    }

                    czgSensorOutput = outputs[sensorOutputIdx];
                }
            }

            chainPhase.SensorOutput = czgSensorOutput;

            // Missing flag defaults to false.
            chainPhase.CalculatedValueOscillography = element.Parameter(13).AsBool(false);

            // Analog input references start at parameter 17, one per existing slot. The slot count
            // comes from the phase itself, not from parameter 16.
            var parameterIndex = 17;
            for (var i = 0; i < chainPhase.AnalogInputs.Count; i++)
            {
                CzgAnalogInput analogInput = null;

                // The stored value is range-checked against 0 to the number of configured analog
                // inputs before the 1-based value becomes an index; 0 gives a null slot.
                var analogInputIdx = element.Parameter(parameterIndex)
                    .WithCheckingInRange(0, czgConfig.AnalogInputs.Count, Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_аналоговый_вход_)
                    .AsInt(0) - 1;

                if (analogInputIdx >= 0)
                    analogInput = czgConfig.AnalogInputs[analogInputIdx];

                chainPhase.AnalogInputs[i] = analogInput;
                parameterIndex++;
            }
        }

        /// <summary>
        /// Reads nothing for calculated groups; being virtual, it can be overridden by derived load
        /// algorithms.
        /// </summary>
        protected virtual void LoadCalculatedChain(IETALReader czgLoader, string componentName, string elementKey, CzgCalculatedChainGroup chain)
        {
        }

        protected virtual void LoadCalculatedChainPhase(IETALReader czgLoader, string componentName, string elementKey,
            LzgConfig2 lzgConfig, CzgCalculatedChain2 chainPhase)
        {
            // Parameter 11 is the 1-based function number in the LZG configuration's
            // ChainFunctionList; values past the list end raise a load error.
            var chainFunctionIdx = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 11, 0) - 1;

            if (chainFunctionIdx >= lzgConfig.ChainFunctionList.Count)
                throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 11,
                    Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_В_LZG_не_найдена_функция_);

            var chainFunction = lzgConfig.ChainFunctionList[chainFunctionIdx];

            // Operands are read from parameters 12, 13 and onward in the function's operand order.
            // How each value is read depends on the operand type the function declares.
            var operands = new List<CzgChainFunctionOperand2>();
            var czgImosList = chainPhase.Owner.Owner.Matrix.ImosList;
            for (var operandIdx = 0; operandIdx < chainFunction.OperandsCount; operandIdx++)
            {
                var operandType = chainFunction.GetOperandType(operandIdx);
                object operandValue = null;

                if (operandType == ChainFunctionOperandType.Sample)
                {
                    var samplechainIdx =
                        czgLoader.ReadElementParameterAsInt(componentName, elementKey, 12 + operandIdx, 0) - 1;
                    // Sample operands name another chain in the same list by 1-based index; 0
                    // gives a null operand.
                    operandValue = (samplechainIdx >= 0) ? chainPhase.Owner[samplechainIdx] : null;
                }
                else if (operandType == ChainFunctionOperandType.Number)
                {
                    // Numeric operands default to 0 when the parameter is missing.
                    operandValue = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 12 + operandIdx, 0);
                }
                else if (operandType == ChainFunctionOperandType.IMOS)
                {
                    var imosIdx = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 12 + operandIdx, 0) - 1;

                    // IMOS numbers past the end of the matrix's IMOS list raise a load error,
                    // while 0 gives a null operand.
                    if (imosIdx >= czgImosList.Count)
                    {
                        throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 12 + operandIdx,
                            Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_Не_найден_указанный_IMOS_);
                    }

                    operandValue = (imosIdx >= 0) ? czgImosList[imosIdx] : null;
                }

                // Operand types outside the three handled ones are added with a null value.
                operands.Add(new CzgChainFunctionOperand2(operandType, operandValue));
            }
            chainPhase.Function = new CzgChainFunction2(chainFunction, operands);
        }

        protected virtual void LoadVirtualChainPhase(IETALReader czgLoader, string componentName, string elementKey,
            CzgVirtualChain2 chainPhase)
        {
            var chainList = chainPhase.Owner;

            // Parameter 11 is the 1-based index of the source chain in the owning list. 0 leaves
            // the phase without a source, and the referenced chain must already exist in the list.
            var chainIdx = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 11, 0) - 1;
            var chain = (chainIdx >= 0) ? chainList[chainIdx] : null;

            if (chain != null)
                chainPhase.SetSourceChainPhase(chain);
        }

        /// <summary>
        /// Frequency groups, analog inputs and the matrix only need their elements, since they are
        /// looked up by index. The block list must be fully loaded because LoadRealChainPhase
        /// inspects block types, extended blocks and outputs.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            required.ComponentWithState(czgConfig.FrequecyGroupList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.AnalogInputs, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
        }
    }
}
