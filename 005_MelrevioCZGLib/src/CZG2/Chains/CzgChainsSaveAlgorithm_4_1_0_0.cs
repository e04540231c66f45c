/*
 * Writes each chain as one element in the parameter layout that the matching loader reads: general
 * parameters first, then a block specific to real, calculated or virtual phases. Group-level
 * values such as name, type, mode and vector settings are written on every phase. Parameter 6
 * carries a group number from which the loader rebuilds groups. References to blocks, outputs,
 * frequency groups, analog inputs, functions, chains and IMOS entries are stored as 1-based
 * positions, with 0 for none.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Chains
{
    internal class CzgChainsSaveAlgorithm_4_1_0_0 :
        CzgElementListComponentSaveAlgorithm<CzgChainsList2, CzgChain2>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgChain2 element)
        {
            var etalSaver = elementWriter.DocumentWriter;
            var componentName = elementWriter.SectionName;
            var chainPhaseKey = elementWriter.ElementKey;

            SaveChainPhaseGeneralParameters(etalSaver, componentName, chainPhaseKey, element);

            switch (element.ChainGroup.ChainType)
            {
                case CzgChainType2.Real:
                    SaveRealChainPhaseParameters(etalSaver.WriteSection(componentName).WriteElement(chainPhaseKey), (CzgRealChain2)element);
                    break;
                case CzgChainType2.Calculated:
                    SaveCalculatedChainPhaseParameters(etalSaver, componentName, chainPhaseKey, (CzgCalculatedChain2)element);
                    break;
                case CzgChainType2.Virtual:
                    SaveVirtualChainPhaseParameters(etalSaver, componentName, chainPhaseKey, (CzgVirtualChain2)element);
                    break;
            }
        }

        /// <summary>
        /// Keeps the base alignment and also left-aligns parameter 0, the group name.
        /// </summary>
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);

            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
        }

        protected virtual void SaveChainPhaseGeneralParameters(
            IETALWriter etalSaver, string componentName, string chainPhaseKey,
            CzgChain2 chainPhase)
        {
            // Parameters 0, 3, 5 and 6 are group values repeated on every phase. The loader reads
            // type, mode and group number while creating elements, and the name only from a
            // group's first chain.
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 0, chainPhase.ChainGroup.Name);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 2, chainPhase.Name);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 3, (int)chainPhase.ChainGroup.ChainType);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 4, chainPhase.Oscillography);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 5, (int)chainPhase.ChainGroup.ChainMode);
            etalSaver.WriteElementParameter(
                    componentName, chainPhaseKey, 6,
                    GetPhaseGroupNumber(chainPhase)
                );
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 7, chainPhase.HarmonicForCreatingVector);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 8, chainPhase.SampleForCreatingVector);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 9, chainPhase.Nominal, 6);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 10, chainPhase.Transformation, 6);
        }

        protected virtual void SaveRealChainPhaseParameters(IETALElementWriter element, CzgRealChain2 chainPhase)
        {
            var chain = chainPhase.ChainGroup;
            // Parameters 11 and 12 are written only for a sensor block that is not a wave-fault
            // block.
            var sensorBlock = chainPhase.SensorOutput?.Sensor as CzgSensorBlock2;

            if (sensorBlock != null && !(sensorBlock is CzgWaveFaultIzmerBlock))
            {
                // Counts blocks the way the loader flattens them, with each block followed by its
                // extended blocks, so the written 1-based position resolves to the same block on
                // load.
                var blocks = sensorBlock.Owner.SelectMany(
                    x => new[] { x }.Concat(x.ExtendedBlocks)).ToList();

                var sensorIdx = blocks.IndexOf(sensorBlock) + 1;
                element.WriteParameter(11, sensorIdx);

                // SV outputs store their OutputIndex plus one and other outputs their Index plus
                // one, matching the output list the loader picks for each block kind.
                var svSensorOutput = chainPhase.SensorOutput as CzgSvSensorOutput;

                if (svSensorOutput != null)
                    element.WriteParameter(12, svSensorOutput.Maybe(x => x.OutputIndex + 1, 0));
                else
                    element.WriteParameter(12, chainPhase.SensorOutput.Maybe(x => x.Index + 1, 0));
            }

            // Parameter 14, the group's frequency group, is written on every real phase, although
            // the loader reads it only from the group's first chain; parameter 16 records the
            // analog input count.
            element.WriteParameter(13, chainPhase.CalculatedValueOscillography)
                .WriteParameter(14, chain.FrequencyGroup.Maybe(x => x.Index + 1, 0))
                .WriteParameter(15, "r")
                .WriteParameter(16, chainPhase.AnalogInputs.Count);

            // Analog inputs follow from parameter 17 in slot order; an empty slot is written with
            // the fallback 0.
            var field = 17;
            foreach (var analogInput in chainPhase.AnalogInputs)
            {
                element.WriteParameter(field, analogInput.Maybe(x => x.Index + 1, 0));
                field++;
            }
        }

        protected virtual void SaveCalculatedChainPhaseParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgCalculatedChain2 chainPhase)
        {
            var element = etalSaver.WriteSection(componentName).WriteElement(chainPhaseKey);

            // The function's 1-based number goes to parameter 11, and operands follow from 12 in
            // order, as the loader expects.
            var paramNumle = 11;
            element.WriteParameter(paramNumle++, chainPhase.Function.LzgFunction.Index + 1);

            foreach (var operand in chainPhase.Function.Operands)
            {
                if (operand.OperandType == ChainFunctionOperandType.Sample)
                {
                    var chain = (CzgChain2)operand.Value;

                    element.WriteParameter(paramNumle, chain != null ? chain.Index + 1 : 0);
                }
                else if (operand.OperandType == ChainFunctionOperandType.Number)
                {
                    element.WriteParameter(paramNumle, (double)operand.Value, 0);
                }
                else if (operand.OperandType == ChainFunctionOperandType.IMOS)
                {
                    var imos = (CzgImos2)operand.Value;

                    element.WriteParameter(paramNumle, imos != null ? imos.Index + 1 : 0);
                }
                else
                {
                    // An unrecognized operand type stops saving with an exception naming the
                    // parameter number.
                    throw new CzgElementParameterLoadException(componentName, chainPhaseKey, paramNumle,
                        "Operand value type is not recognized.");
                }

                paramNumle++;
            }
        }

        protected virtual void SaveVirtualChainPhaseParameters(IETALWriter etalSaver, string componentName,
            string elementKey, CzgVirtualChain2 element)
        {
            // The source chain is stored as its 1-based index in the list, or 0 when the phase has
            // none.
            etalSaver.WriteElementParameter(componentName, elementKey, 11,
                element.SourceChain != null ? element.SourceChain.Index + 1 : 0);
        }

        /// <summary>
        /// Single-chain groups get 0, which the loader never merges; other groups get their 1-based
        /// position among groups with more than one chain. With groups of 1, 2 and 3 chains, the
        /// second gets 1 and the third gets 2, so distinct multi-chain groups never share a number.
        /// </summary>
        private static int GetPhaseGroupNumber(CzgChain2 phase)
        {
            if (phase == null)
                throw new ArgumentNullException("phase");

            if (phase.ChainGroup == null)
                throw new ArgumentException("The phase is not owned by any chain.", "phase");

            if (phase.ChainGroup.Chains.Count == 1)
                return 0;

            var groups = phase.Owner.ChainGroups;
            return groups
                .Where(item => item.Chains.Count > 1).ToList()
                .IndexOf(phase.ChainGroup) + 1;
        }
    }
}
