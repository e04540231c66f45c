using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    internal class CzgMatrixSaveAlgorithm_4_1_0_0 : CzgElementListComponentSaveAlgorithm<CzgMatrix2, CzgMatrixRow2>
    {
        /// <summary>
        /// Parameters 0 (Russian name) and 7 (FS address) are left-aligned on top of the base
        /// alignment.
        /// </summary>
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 7, ETALParameterAlignment.Left);
        }

        /// <summary>
        /// The order is fixed: properties, then matrix words, then the trailing properties, with
        /// paramIndex passed by ref so each step continues where the previous one stopped.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgMatrixRow2 element)
        {
            var imos = element.Imos;
            SaveImosProperties(elementWriter, imos);
            var matrixRowsIndex = MatrixValuesParamIndex;
            SaveMatrixValues(elementWriter, element, ref matrixRowsIndex);
            SaveImosPropertiesAfterMatrixValues(elementWriter, ref matrixRowsIndex, imos);
        }

        protected virtual void SaveImosProperties(IETALElementWriter elementWriter, CzgImos2 imos)
        {
            IETALWriter writer = elementWriter.DocumentWriter;
            string section = elementWriter.SectionName;
            string element = elementWriter.ElementKey;
            // Parameters 0 and 1 hold the Russian and English names.
            writer.WriteElementParameter(section, element, 0, imos.Name_Param.Ru);
            writer.WriteElementParameter(section, element, 1, imos.Name_Param.En);
            // A row with no discrete signal, or with a type that sets nothing below, is written as
            // 0, 0, 0.
            int discreteSignalTypeIndex = 0;
            int discreteSignalParam = 0;
            int discreteSignalSubParam = 0;
            if (imos.DiscreteSignal != null)
            {
                switch (imos.DiscreteSignal.SignalType)
                {
                    case CzgDiscreteSignalType.None:
                        break;
                    // Service signal: 1, 1, index + 1, or sub-parameter 0 when it has no service
                    // signal. For example, service signal index 0 is written as 1, 1, 1.
                    case CzgDiscreteSignalType.ServiceSignal:
                        discreteSignalTypeIndex = 1;
                        discreteSignalParam = 1;
                        Melrevio.CZGLib.LZG2.LzgServiceSignal serviceSignal = ((CzgServiceSignalDiscreteSignal)imos.DiscreteSignal).ServiceSignal;
                        discreteSignalSubParam = serviceSignal != null ? serviceSignal.Index + 1
                                                                       : 0;
                        break;
                    // Instrument movement output: 1, 2, output index + 1.
                    case CzgDiscreteSignalType.InstrumentMovementOutput:
                        discreteSignalTypeIndex = 1;
                        discreteSignalParam = 2;
                        int signalIndex = ((CzgInstrumentMovementOutputDiscreteSignal)imos.DiscreteSignal).InstrumentMovementOutputIndex;
                        discreteSignalSubParam = signalIndex + 1;
                        break;
                    // Protection on/off: 2, protection index + 1, 0.
                    case CzgDiscreteSignalType.ProtectOnOff:
                        discreteSignalTypeIndex = 2;
                        discreteSignalSubParam = 0;
                        Melrevio.CZGLib.CZG2.Protects.CzgProtect2 protect = ((CzgProtectOnOffDiscreteSignal)imos.DiscreteSignal).Protect;
                        discreteSignalParam = protect.Index + 1;
                        break;
                    // Protection output: 2, parent protection index + 1, output index + 1. For
                    // example, output 2 of protection 0 gives 2, 1, 3.
                    case CzgDiscreteSignalType.ProtectOutput:
                        discreteSignalTypeIndex = 2;
                        Melrevio.CZGLib.CZG2.Protects.CzgProtectOutput2 protectOutput = ((CzgProtectOutputDiscreteSignal)imos.DiscreteSignal).ProtectOutput;
                        Melrevio.CZGLib.CZG2.Protects.CzgProtect2 parent = protectOutput.Protect;
                        discreteSignalParam = parent.Index + 1;
                        discreteSignalSubParam = protectOutput.Index + 1;
                        break;
                    // Calculated protection signal: sub-parameter 999 marks it apart from the
                    // protection outputs.
                    case CzgDiscreteSignalType.ProtectCalculatedSignal:
                        discreteSignalTypeIndex = 2;
                        Melrevio.CZGLib.CZG2.Protects.CzgProtect2 parentProtect = ((CzgProtectCalculatedDiscreteSignal)imos.DiscreteSignal).Protect;
                        discreteSignalParam = parentProtect.Index + 1;
                        discreteSignalSubParam = 999;
                        break;
                    case CzgDiscreteSignalType.ReceptCircuit:
                        // Without an owning matrix and config, the circuit lists cannot be
                        // reached, and the row keeps 0, 0, 0.
                        if (imos.Owner == null || imos.Owner.Owner == null)
                            break;

                        discreteSignalTypeIndex = 3;
                        CzgReceptBlockCircuit2 receptCircuit = ((CzgReceptCircuitDiscreteSignal)imos.DiscreteSignal).ReceptCircuit;
                        List<CzgReceptBlockCircuit2> circuits = imos.Owner.Owner.BlockList.CustomReceptCircuits;
                        discreteSignalParam = 1;
                        // Custom recept circuit: 3, 1, position + 1. IndexOf returns -1 for a
                        // circuit not in the list, which is written as 0.
                        discreteSignalSubParam = circuits.IndexOf(receptCircuit) + 1;
                        break;
                    case CzgDiscreteSignalType.ReceptCircuitCalculatedSignal:
                        if (imos.Owner == null || imos.Owner.Owner == null)
                            break;

                        discreteSignalTypeIndex = 3;
                        // Calculated circuit: the same cast as above, but the position is taken in
                        // BlockList.ReceptCircuits and the parameter is 2.
                        CzgReceptBlockCircuit2 receptCalculatedCircuit = ((CzgReceptCircuitDiscreteSignal)imos.DiscreteSignal).ReceptCircuit;
                        var calculatedCircuits = imos.Owner.Owner.BlockList.ReceptCircuits;
                        discreteSignalParam = 2;
                        discreteSignalSubParam = calculatedCircuits.IndexOf(receptCalculatedCircuit) + 1;
                        break;
                    // Logical and calculated-measurement signals are written as 4, 0, 0.
                    case CzgDiscreteSignalType.LogicalSignal:
                    case CzgDiscreteSignalType.LogicalCalcMeasSignal:
                        discreteSignalTypeIndex = 4;
                        break;
                    // UPASK and button key signal types keep 0, 0, 0.
                    case CzgDiscreteSignalType.ServiceReceiverUpaskSignal:
                    case CzgDiscreteSignalType.ServiceTransmitterUpaskSignal:
                    case CzgDiscreteSignalType.ReceiverUpaskSignal:
                    case CzgDiscreteSignalType.TransmitterUpaskSignal:
                    case CzgDiscreteSignalType.RecDigitalUpaskSignal:
                    case CzgDiscreteSignalType.TransDigitalUpaskSignal:
                        break;
                    case CzgDiscreteSignalType.ButtonEckKeySignal:
                    case CzgDiscreteSignalType.ButtonLcdEckKeySignal:
                        break;
                }
            }
            writer.WriteElementParameter(section, element, 2, discreteSignalTypeIndex);
            writer.WriteElementParameter(section, element, 3, discreteSignalParam);
            writer.WriteElementParameter(section, element, 4, discreteSignalSubParam);
            //set a ProtectSubObjectIndex
            writer.WriteElementParameter(section, element, 5, imos.ProtectSubObject != null ? imos.ProtectSubObject.Index + 1
                                                                                             : 0);
            int seriousnessIndex = 0;
            bool isVersion45 = imos.Owner != null && imos.Owner.Owner != null && imos.Owner.Owner.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.5.0.0";
            // Warning is written as 0 and Abnormal as 1. None is written as 2 before 4.5 and as 0
            // from 4.5 on, where it shares the code with Warning. Values not listed are written as
            // 0.
            switch (imos.ImosSignalSeriousness)
            {
                case ImosSignalSeriousness.Warning:
                    seriousnessIndex = 0;
                    break;
                case ImosSignalSeriousness.Abnormal:
                    seriousnessIndex = 1;
                    break;
                case ImosSignalSeriousness.None:
                    seriousnessIndex = isVersion45 ? 0
                                                   : 2;
                    break;
            }
            writer.WriteElementParameter(section, element, 6, seriousnessIndex);
            // Parameter 7 is the FS address text, one of the two left-aligned columns.
            writer.WriteElementParameter(section, element, 7, imos.FSAddress);
            writer.WriteElementParameter(section, element, 8, imos.ExternalSignalization);
            writer.WriteElementParameter(section, element, 9, imos.OscillographyStartEnabled);
            writer.WriteElementParameter(section, element, 10, imos.Oscillography);
            writer.WriteElementParameter(section, element, 11, imos.OscillographyStart0to1);
            writer.WriteElementParameter(section, element, 12, imos.TransferingToAsu);
            writer.WriteElementParameter(section, element, 13, imos.FixingInAsu);
        }

        /// <summary>
        /// First parameter after the fixed properties 0 to 13. An override moves the matrix words
        /// and everything after them.
        /// </summary>
        protected virtual int MatrixValuesParamIndex
        {
            get { return 14; }
        }

        /// <summary>
        /// Assumes the row belongs to a matrix owned by a config, because BlockList is reached
        /// without null checks. The indication block writes ceil(CircuitCount / 16) words; for
        /// example, 20 circuits give 2 words. Each word is "0x" plus four uppercase hex digits in
        /// the invariant culture, so 255 becomes "0x00FF".
        /// </summary>
        protected virtual void SaveMatrixValues(IETALElementWriter elementWriter, CzgMatrixRow2 matrixRow, ref int paramIndex)
        {
            CzgBlocksList2 blockList = matrixRow.Owner.Owner.BlockList;
            CzgIndicationBlock indicationBlock = blockList.IndicationBlock;
            if (indicationBlock != null)
            {
                CzgOutputBlockMatrixRowValues matrixIndicationValue = matrixRow.GetBlockMatrixValues(indicationBlock);
                int count = indicationBlock.CircuitCount / 16;
                if (indicationBlock.CircuitCount % 16 != 0)
                    count++;
                foreach (int index in Enumerable.Range(0, count))
                {
                    elementWriter.WriteParameter(paramIndex++, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                                             "0x{0:X4}", matrixIndicationValue.GetUInt16(index, 0)));
                }
            }

            // The indication block is excluded so its words are not written a second time as a
            // digital output block.
            IEnumerable<CzgDigitalBlock> blocks = blockList.DigitalOutputCircuitBlockList.Except(new CzgDigitalBlock[] { indicationBlock });
            foreach (CzgDigitalBlock digitalBlock in blocks)
            {
                CzgOutputBlockMatrixRowValues matrixDigitalOutputValue = matrixRow.GetBlockMatrixValues(digitalBlock);
                // A block without matrix values ends the method, so no later block is written
                // either and paramIndex stops at that point.
                if (matrixDigitalOutputValue == null)
                    return;
                // Writes OutputsWordsCount words per digital output block, continuing the running
                // parameter index.
                for (int index = 0; index < digitalBlock.OutputsWordsCount; index++)
                {
                    elementWriter.WriteParameter(paramIndex++, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                                             "0x{0:X4}", matrixDigitalOutputValue.GetUInt16(index, 0)));
                }
            }
        }

        /// <summary>
        /// Writes UsedByOffMatrix at the first index after the matrix words. For example, 2
        /// indication words and 3 digital words fill 14 to 18, so UsedByOffMatrix goes to 19.
        /// </summary>
        protected virtual void SaveImosPropertiesAfterMatrixValues(IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos)
        {
            IETALWriter writer = elementWriter.DocumentWriter;
            string section = elementWriter.SectionName;
            string element = elementWriter.ElementKey;
            writer.WriteElementParameter(section, element, paramIndex++, imos.UsedByOffMatrix);
        }
    }
}
