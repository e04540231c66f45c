/*
 * Writes chain phases into ETAL elements as numbered parameters, with one class per format
 * version. Each class derives from the previous one, calls the base override first, and then adds
 * or overwrites slots. From the 4_5_0_1 level on, the protected paramIndex field carries the
 * position reached by one override into the next. Each subclass therefore appends after whatever
 * its base wrote, and the resulting slot numbers depend on the calls made earlier on the same
 * instance. Calculated chains get a variable-length layout driven by their function operands,
 * while telemetry, virtual and real chains use mostly fixed slots.
 */
namespace Melrevio.CZGLib.CZG2.Chains
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.LogicOutputs;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZGFileIO;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.LZG;

    using Syrotec.AltFXtension;

    /// <summary>
    /// Adds the sensor range, deadband, group names and "r" placeholder padding on top of the
    /// 4_1_0_0 layout.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_4_3_0_0 : CzgChainsSaveAlgorithm_4_1_0_0
    {
        protected override void SaveRealChainPhaseParameters(IETALElementWriter element, CzgRealChain2 chainPhase)
        {
            base.SaveRealChainPhaseParameters(element, chainPhase);
            // Written one-based, so a SensorOutputDiapasonIndex of 0 is stored as 1.
            element.WriteParameter(15, chainPhase.SensorOutputDiapasonIndex + 1);

            // The deadband slot follows the analog inputs: with two analog inputs it lands at 17 +
            // 2 = 19.
            int paramIndex = 17 + chainPhase.AnalogInputs.Count;
            element.WriteParameter(paramIndex, chainPhase.Deadband);
        }




        // ========================================================= Chains =========================================================

        protected override void SaveChainPhaseGeneralParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgChain2 chainPhase)
        {
            base.SaveChainPhaseGeneralParameters(etalSaver, componentName, chainPhaseKey, chainPhase);
            // Slots 0 and 1 hold the chain group's Russian and English names; these writes come
            // after the base call, so these values are what those slots end up holding.
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 0, chainPhase.ChainGroup.Name_Param.Ru);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, 1, chainPhase.ChainGroup.Name_Param.En);
        }




        // ========================================================= Chains =========================================================

        protected override void SaveVirtualChainPhaseParameters(IETALWriter etalSaver, string componentName, string elementKey, CzgVirtualChain2 element)
        {
            base.SaveVirtualChainPhaseParameters(etalSaver, componentName, elementKey, element);
            // The for loop has an empty body; its increment writes "r" into slots 12 through 17,
            // so the deadband always sits at slot 18.
            for (int i = 12; i < 18; etalSaver.WriteElementParameter(componentName, elementKey, i++, "r")) ;
            etalSaver.WriteElementParameter(componentName, elementKey, 18, element.Deadband);
        }
        protected override void SaveCalculatedChainPhaseParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgCalculatedChain2 chainPhase)
        {
            base.SaveCalculatedChainPhaseParameters(etalSaver, componentName, chainPhaseKey, chainPhase);
            
            // Padding runs from the first slot after the operands up to 17. With 2 operands, "r"
            // goes to 14..17 and the deadband to 18. With 6 or more operands no padding is written
            // and the deadband follows directly, so 7 operands put it at 19.
            int paramIndex = 12 + chainPhase.Function.Operands.Count;
            for (; paramIndex < 18; etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, "r")) ;

            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex, chainPhase.Deadband);
        }
    }

    /// <summary>
    /// Replaces the fixed padding of earlier layouts with the paramIndex cursor and gives telemetry
    /// chains their own parameter block.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_4_5_0_1 : CzgChainsSaveAlgorithm_4_3_0_0
    {
        /// <summary>
        /// Cursor shared by all overrides on this instance. The telemetry path leaves it at 18, on
        /// the deadband slot, and the calculated path leaves it one past the deadband. Subclasses
        /// read it after their base call to continue the layout.
        /// </summary>
        protected int paramIndex;




        protected override void SaveElementData(IETALElementWriter elementWriter, CzgChain2 element)
        {
            // Save common ETAL parameters.
            base.SaveElementData(elementWriter, element);

            // Only telemetry chains get extra slots in this method; calculated chains and any
            // other type add nothing here.
            switch (element.ChainGroup.ChainType)
            {
                // The cast requires that an element whose group is of telemetry type really is a
                // CzgTelemetryChain; any other runtime type throws InvalidCastException.
                case CzgChainType2.Telemetry: SaveTelemetryChainPhaseParameters(elementWriter.DocumentWriter, elementWriter.SectionName, elementWriter.ElementKey, (CzgTelemetryChain)element); break;
                case CzgChainType2.Calculated:
                    break;
            }
        }
        protected virtual void SaveTelemetryChainPhaseParameters(IETALWriter etalSaver, string componentName, string elementKey, CzgTelemetryChain element)
        {
            // Slots 11 and 12 hold the one-based index of the virtual input's block and of the
            // input itself, so VAnalogInput must be set before saving.
            etalSaver.WriteElementParameter(componentName, elementKey, 11, element.VAnalogInput.Block.Index + 1);
            etalSaver.WriteElementParameter(componentName, elementKey, 12, element.VAnalogInput.Index + 1);

            // Pads slots 13 to 17 with "r". The loop exits with paramIndex at 18, where the
            // deadband goes, and the cursor is not advanced past it.
            for (paramIndex = 13; paramIndex < 18; etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, "r")) ;
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex, element.Deadband);
        }

        /// <summary>
        /// Does not call the base; the whole calculated layout is rebuilt here with no "r" padding.
        /// The one-based function index goes at slot 11 and each operand takes one slot from 12, so
        /// two number operands use 12 and 13. The deadband then goes at 14 and paramIndex is left
        /// at 15.
        /// </summary>
        protected override void SaveCalculatedChainPhaseParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgCalculatedChain2 chainPhase)
        {
            // get ETAL element writer.
            IETALElementWriter eleWriter = etalSaver.WriteSection(componentName).WriteElement(chainPhaseKey);

            paramIndex = 11;
            eleWriter.WriteParameter(paramIndex++, chainPhase.Function.LzgFunction.Index + 1);

            foreach (CzgChainFunctionOperand2 operand in chainPhase.Function.Operands)
            {
                if (operand.OperandType == ChainFunctionOperandType.Sample)
                {
                    // A sample operand refers to another chain and is written as its one-based
                    // index, or 0 when the reference is null. A non-null value of another type
                    // makes the cast throw.
                    CzgChain2 refChain = (CzgChain2)operand.Value;
                    eleWriter.WriteParameter(paramIndex, refChain != null ? refChain.Index + 1 : 0);
                }
                else if (operand.OperandType == ChainFunctionOperandType.Number)
                {
                    // особый случай: операнд является УДФ
                    if (chainPhase.Function.LzgFunction.Index == 14)    // Index = 14: UDF - Неопределённая дискретная функция
                    {
                        UCFData udf = operand.Value as UCFData;
                        // A null value or any value that is not UCFData aborts the save, reporting
                        // the slot where the UDF was expected.
                        if (udf == null) throw new CzgElementParameterLoadException(componentName, chainPhaseKey, paramIndex, "Operand value type is not recognized. Must be UDF data type.");

                        // UDF block layout: G, A0, then the numerator and denominator counts,
                        // followed by one (n, b) pair per numerator and one (m, a) pair per
                        // denominator.
                        eleWriter.WriteParameter(paramIndex, udf.G, 0);
                        eleWriter.WriteParameter(paramIndex + 1, udf.A0, 0);
                        eleWriter.WriteParameter(paramIndex + 2, udf.CoeffNoms.Count);
                        eleWriter.WriteParameter(paramIndex + 3, udf.CoeffsDenoms.Count);

                        paramIndex += 4;
                        for (int i = 0; i < udf.CoeffNoms.Count; ++i)
                        {
                            // Each pair takes two slots, so the pair for coefficient i starts at
                            // paramIndex + 2*i.
                            int i2 = paramIndex + (i << 1);
                            eleWriter.WriteParameter(i2, udf.CoeffNoms[i].n, 0);
                            eleWriter.WriteParameter(i2 + 1, udf.CoeffNoms[i].b, 0);
                        }

                        paramIndex += udf.CoeffNoms.Count * 2;
                        for (int i = 0; i < udf.CoeffsDenoms.Count; ++i)
                        {
                            int i2 = paramIndex + (i << 1);
                            eleWriter.WriteParameter(i2, udf.CoeffsDenoms[i].m, 0);
                            eleWriter.WriteParameter(i2 + 1, udf.CoeffsDenoms[i].a, 0);
                        }

                        // Stops one short of the next free slot because the shared paramIndex++
                        // after the operand branches adds the last step. For example, a UDF at
                        // slot 12 with 2 numerators and 1 denominator uses 12..15 for the header,
                        // 16..19 for the numerators and 20..21 for the denominator. It sets
                        // paramIndex to 21, and the loop step then moves it to 22.
                        paramIndex += udf.CoeffsDenoms.Count * 2 - 1;
                    }
                    else
                        if (chainPhase.Function.LzgFunction.Index == 20) // Index = 20: ДФРИПУ - Дискретная функция реакции исполнительных (управляющих) устройств (Контактной иср с коммут. способностью)
                        eleWriter.WriteParameter(paramIndex, (int)(double)operand.Value);
                    else
                        eleWriter.WriteParameter(paramIndex, (double)operand.Value, 0);
                }
                else if (operand.OperandType == ChainFunctionOperandType.IMOS)
                {
                    CzgImos2 refIMOS = (CzgImos2)operand.Value;
                    // An IMOS operand is written as the one-based index of the referenced IMOS, or
                    // 0 when the reference is null.
                    eleWriter.WriteParameter(paramIndex, refIMOS != null ? refIMOS.Index + 1 : 0);
                }
                else throw new CzgElementParameterLoadException(componentName, chainPhaseKey, paramIndex, "Operand value type is not recognized.");

                // Moves to the next operand's slot; for a UDF this step completes the jump past
                // its variable-length block.
                paramIndex++;
            }

            // The post-increment leaves paramIndex on the first free slot after the deadband,
            // where subclasses append.
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.Deadband);
        }
    }

    /// <summary>
    /// Adds the chain Id: right after the deadband for calculated chains, and at fixed slot 19 for
    /// all other types.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_4_5_0_3 : CzgChainsSaveAlgorithm_4_5_0_1
    {
        protected override void SaveCalculatedChainPhaseParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgCalculatedChain2 chainPhase)
        {
            base.SaveCalculatedChainPhaseParameters(etalSaver, componentName, chainPhaseKey, chainPhase);
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.Id);
        }
        protected override void SaveChainPhaseGeneralParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgChain2 chainPhase)
        {
            base.SaveChainPhaseGeneralParameters(etalSaver, componentName, chainPhaseKey, chainPhase);
            // Calculated chains are skipped here because the calculated override writes their Id.
            if (chainPhase.ChainGroup.ChainType != CzgChainType2.Calculated) etalSaver.WriteElementParameter(componentName, chainPhaseKey, 19, chainPhase.Id);
        }
    }

    /// <summary>
    /// Adds a range-limit block made of an enabled flag followed by six limit values.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_4_5_0_4 : CzgChainsSaveAlgorithm_4_5_0_3
    {
        protected override void SaveCalculatedChainPhaseParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgCalculatedChain2 chainPhase)
        {
            base.SaveCalculatedChainPhaseParameters(etalSaver, componentName, chainPhaseKey, chainPhase);

            // The flag and the six values take seven slots after the Id, and RangeLimits_Params
            // must hold at least six entries. RemoveRangeParameters receives the first slot past
            // these seven.
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.RangeLimitsEnabled);
            for (int i = 0; i < 6; i++) etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.RangeLimits_Params[i].Value, 6);
            etalSaver.RemoveRangeParameters(componentName, chainPhaseKey, paramIndex);
        }
        protected override void SaveChainPhaseGeneralParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgChain2 chainPhase)
        {
            base.SaveChainPhaseGeneralParameters(etalSaver, componentName, chainPhaseKey, chainPhase);
            // Resets the cursor for every chain type. Calculated chains leave it at 19. Other
            // chains start at 20, after the Id at 19, with the flag at 20, the limits at 21..26,
            // and the cursor ending at 27.
            paramIndex = 19;
            if (chainPhase.ChainGroup.ChainType != CzgChainType2.Calculated)
            {
                paramIndex = 20;
                etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.RangeLimitsEnabled);
                for (int i = 0; i < 6; i++) etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.RangeLimits_Params[i].Value, 6);
            }
        }
    }

    internal class CzgChainsSaveAlgorithm_4_5_0_6 : CzgChainsSaveAlgorithm_4_5_0_4
    {
        protected override void SaveCalculatedChainPhaseParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgCalculatedChain2 chainPhase)
        {
            // Appends the Russian and English control signal names at the cursor, right after the
            // base's range-limit slots.
            base.SaveCalculatedChainPhaseParameters(etalSaver, componentName, chainPhaseKey, chainPhase);

            // *.etal: Наименование контрольного сигнала (русск.)
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.ControlSignalName_Param.Ru);
            // *.etal: Наименование контрольного сигнала (англ.)
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.ControlSignalName_Param.En);
        }
        protected override void SaveChainPhaseGeneralParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgChain2 chainPhase)
        {
            // For non-calculated chains the names land at 27 and 28 and paramIndex ends at 29. For
            // calculated chains, where the base left the cursor at 19, they land at 19 and 20.
            base.SaveChainPhaseGeneralParameters(etalSaver, componentName, chainPhaseKey, chainPhase);

            // *.etal: Наименование контрольного сигнала (русск.)
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.ControlSignalName_Param.Ru);
            // *.etal: Наименование контрольного сигнала (англ.)
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex++, chainPhase.ControlSignalName_Param.En);
        }
    }

    /// <summary>
    /// Adds resource entries for the localized names, then a placeholder and the Visible flag.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_4_5_0_9 : CzgChainsSaveAlgorithm_4_5_0_6
    {
        protected override void SaveCalculatedChainPhaseParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgCalculatedChain2 chainPhase)
        {
            base.SaveCalculatedChainPhaseParameters(etalSaver, componentName, chainPhaseKey, chainPhase);

            // Save named parameter to resource file
            etalSaver.WriteElementNamedParameterToResource(componentName, chainPhaseKey, paramIndex - 2, chainPhase.ControlSignalName_Param);
            // paramIndex - 2 above is the slot of the Russian name written by the base. The
            // pre-increments start past the cursor: from a cursor of N, "r" goes to N+1 and
            // Visible to N+2, leaving paramIndex on the Visible slot rather than past it.
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, ++paramIndex, "r");
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, ++paramIndex, chainPhase.Visible);
        }
        protected override void SaveChainPhaseGeneralParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgChain2 chainPhase)
        {
            base.SaveChainPhaseGeneralParameters(etalSaver, componentName, chainPhaseKey, chainPhase);
            // Slot 0, the group's Russian name, is also written to the resource file as the full
            // localized parameter.
            etalSaver.WriteElementNamedParameterToResource(componentName, chainPhaseKey, 0, chainPhase.ChainGroup.Name_Param);

            if (chainPhase.ChainGroup.ChainType != CzgChainType2.Calculated)
            {
                // Save named parameter to resource file
                etalSaver.WriteElementNamedParameterToResource(componentName, chainPhaseKey, paramIndex - 2, chainPhase.ControlSignalName_Param);
                // For non-calculated chains the cursor is 29 here, so the resource entry goes to
                // 27, "r" to 30 and Visible to 31, and paramIndex ends at 31.
                etalSaver.WriteElementParameter(componentName, chainPhaseKey, ++paramIndex, "r");
                etalSaver.WriteElementParameter(componentName, chainPhaseKey, ++paramIndex, chainPhase.Visible);
            }
        }
    }

    /// <summary>
    /// For real chains, adds links to float-type slow logic inputs and the oscillography flags of
    /// the IMOS items built from this chain's analog and angle signals.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_4_5_1_1 : CzgChainsSaveAlgorithm_4_5_0_9
    {
        protected override void SaveRealChainPhaseParameters(IETALElementWriter element, CzgRealChain2 chainPhase)
        {
            base.SaveRealChainPhaseParameters(element, chainPhase);

            // owner
            CzgConfig2 owner = OwnerHelper.GetOwner<CzgConfig2>(chainPhase);
            // Without an owning CzgConfig2 nothing beyond the base output is written.
            if (owner == null) return;

            ReadOnlyCollection<CzgImos2> imoses = owner.Matrix.ImosList;
            // Finds the first IMOS whose discrete signal is an analog input signal of this chain,
            // or null if there is none.
            CzgImos2 imos = imoses.FirstOrDefault(x => ((x.DiscreteSignal as CzgAnalogInputSignal)?.Chain == chainPhase));
            // Only float-type slow logic inputs count, and the indexes written below are positions
            // in this filtered list, not in the full list. The list is null when the owner has no
            // SlowLogicInputs.
            List<CzgSlowLogicInputItem> slowLogicInputItems = owner.SlowLogicInputs?.Where(x => x.SignalType == LogicOutputs.LogicSignalType.@float).ToList();
            // The imos != null test stops a missing IMOS from matching items whose Imos is also
            // null.
            CzgSlowLogicInputItem slowLogicInputItem = slowLogicInputItems?.FirstOrDefault(x => x.Imos == imos && imos != null);

            // The slots interleave. From a cursor of 31, the analog link goes to 32 with its
            // oscillography flag at 34, and the angle link goes to 33 with its flag at 35.
            // paramIndex then ends at 36, one past the last slot written.
            paramIndex++;
            // Writes the one-based position in the filtered list, or 0 when no slow logic input
            // refers to the IMOS.
            element.WriteParameter(paramIndex, slowLogicInputItem != null ? slowLogicInputItems.IndexOf(slowLogicInputItem) + 1 : 0);
            // Writes false when no matching IMOS exists.
            element.WriteParameter(paramIndex + 2, imos?.Oscillography ?? false);

            paramIndex++;
            // Repeats the lookup for the angle analog input signal of this chain.
            imos = imoses.FirstOrDefault(x => ((x.DiscreteSignal as CzgAngAnalogInputSignal)?.Chain == chainPhase));
            slowLogicInputItem = slowLogicInputItems?.FirstOrDefault(x => x.Imos == imos && imos != null);

            element.WriteParameter(paramIndex, slowLogicInputItem != null ? slowLogicInputItems.IndexOf(slowLogicInputItem) + 1 : 0);
            element.WriteParameter(paramIndex + 2, imos?.Oscillography ?? false);

            paramIndex += 3;
        }
    }

    /// <summary>
    /// Adds wave-fault measurement block references for real chains and the
    /// ChangeOscillographyEnabled flag for all chains.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_4_5_1_2 : CzgChainsSaveAlgorithm_4_5_1_1
    {
        protected override void SaveRealChainPhaseParameters(IETALElementWriter element, CzgRealChain2 chainPhase)
        {
            base.SaveRealChainPhaseParameters(element, chainPhase);

            CzgWaveFaultIzmerBlock block;
            // Slots 11 and 12 are rewritten only when the sensor behind the chain's sensor output
            // is a CzgWaveFaultIzmerBlock; otherwise the base values stay.
            if ((block = chainPhase.SensorOutput?.Sensor as CzgWaveFaultIzmerBlock) != null)
            {
                CzgConfig2 owner = OwnerHelper.GetOwner<CzgConfig2>(chainPhase);
                int index = owner.BlockList.WaveFaultIzmerBlocks.IndexOf(block) + 1;
                // Wave-fault blocks are numbered after all BlockList entries, so with 5 entries
                // the first wave-fault block is written as 6. A block not found gives IndexOf -1,
                // so index is 0 and 0 is written.
                element.WriteParameter(11, index > 0 ? (index + owner.BlockList.Count) : 0);
                // Slot 12 holds the sensor output's one-based index.
                element.WriteParameter(12, chainPhase.SensorOutput.Maybe(x => x.Index + 1));
            }
        }

        protected override void SaveChainPhaseGeneralParameters(IETALWriter etalSaver, string componentName, string chainPhaseKey, CzgChain2 chainPhase)
        {
            base.SaveChainPhaseGeneralParameters(etalSaver, componentName, chainPhaseKey, chainPhase);
            // For non-calculated chains paramIndex is 31 here, so the flag lands at 29, the slot
            // the 4_5_0_9 pre-increments stepped over.
            etalSaver.WriteElementParameter(componentName, chainPhaseKey, paramIndex - 2, chainPhase.ChangeOscillographyEnabled);
        }
    }

    /// <summary>
    /// Derives from 4_5_0_9 rather than 4_5_1_x, so it writes the 4_5_0_9 layout without the slow
    /// logic, wave-fault or ChangeOscillographyEnabled additions.
    /// </summary>
    internal class CzgChainsSaveAlgorithm_5_0_0_2 : CzgChainsSaveAlgorithm_4_5_0_9
    {
    }
}
