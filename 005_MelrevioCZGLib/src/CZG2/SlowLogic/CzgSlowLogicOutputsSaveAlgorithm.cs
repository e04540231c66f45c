/*
 * Writes slow-logic outputs into the same three type-specific sections the loader reads,
 * addressing each element by the output's one-based rank among outputs of the same type. Along
 * with the item's description, address and send-to-FP flag, it writes oscillography settings and
 * the Id of the matrix Imos entry whose slow-logic output signal refers to the item. The subclass
 * runs the base save and then writes the IsService flag to the same element.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SlowLogic;
using System;
using System.Linq;
using Melrevio.Archiver;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.SlowLogic
{
    internal class CzgSlowLogicOutputsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgSlowLogicOutputItemList, CzgSlowLogicOutputItem>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSlowLogicOutputItem element)
        {
            var documentWriter = elementWriter.DocumentWriter;
            var sName = string.Empty;
            var config = element?.Owner?.Owner;
            // An output with no owning list or configuration writes nothing.
            if (config == null)
                return;

            // Despite its name, this holds the rank used by the loader; for example, the second dp
            // output is written to element 2 of the dbit section.
            var logicSignalOutsCount = element.Owner.Where(x => x.SignalType == element.SignalType).ToList().IndexOf(element) + 1;
            // Finds the matrix entry whose output signal refers to this item; the oscillography
            // flags and Id below come from it, not from element.Id.
            var signal = config.Matrix.ImosList.FirstOrDefault(x => x.IsSlowLogicOutput && ((x.DiscreteSignal as CzgSlowLogicOutputSignal)?.Signal) == element);
            switch (element.SignalType)
            {
                case LogicSignalType.@bool:
                    sName = "CpLogicBinaryOut";
                    break;
                case LogicSignalType.dp:
                    sName = "CpLogicDbitOut";
                    break;
                case LogicSignalType.@float:
                    sName = "CpLogicAnalogOut";
                    break;
                default:
                    break;
            }
            documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.Name, element.Description);
            documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.SdDsGoDoAddr, element.Address);
            documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.OscStartAny, signal.OscillographyStartEnabled);
            documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.OscStart01, signal.OscillographyStart0to1);
            documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.OscStart10, signal.OscillographyStart1to0);
            documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.OscRecord, signal.Oscillography);
            documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.Id, signal.Id);
            // SendToFp is written only for bool outputs, matching the loader, which reads it only
            // for bool.
            if (element.SignalType == LogicSignalType.@bool)
                documentWriter.WriteElementParameter(sName, logicSignalOutsCount, Par.SendToFp, element.SendToFP);
            // Also stores the description parameter through the resource writer; the loader reads
            // it back with ReadNamedParameterFromResource.
            documentWriter.WriteSection(sName).WriteElement(logicSignalOutsCount).WriteNamedParameterToResource(Par.Name, element.Description_Param);
        }
    }

    class CzgSlowLogicOutputsSaveAlgorithm_4_5_1_3 : CzgSlowLogicOutputsSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSlowLogicOutputItem element)
        {
            base.SaveElementData(elementWriter, element);
            var documentWriter = elementWriter.DocumentWriter;
            var sectionName = string.Empty;
            // The configuration is resolved through OwnerHelper here; if it is null, only the
            // IsService flag is skipped, since the base data is already written.
            var config = OwnerHelper.GetOwner<CzgConfig2>(element);
            if (config == null)
                return;
            var logicSignalOutsCount = element.Owner.Where(x => x.SignalType == element.SignalType).ToList().IndexOf(element) + 1;

            switch (element.SignalType)
            {
                case LogicSignalType.@bool:
                    sectionName = "CpLogicBinaryOut";
                    break;
                case LogicSignalType.dp:
                    sectionName = "CpLogicDbitOut";
                    break;
                case LogicSignalType.@float:
                    sectionName = "CpLogicAnalogOut";
                    break;
                default:
                    break;
            }
            // The loader's subclass reads this back, with a default of false.
            documentWriter.WriteElementParameter(sectionName, logicSignalOutsCount, Par.IsService, element.IsService);
        } 
    }
}
