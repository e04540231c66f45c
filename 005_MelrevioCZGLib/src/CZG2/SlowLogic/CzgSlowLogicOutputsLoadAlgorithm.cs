/*
 * Loads slow-logic outputs from three sections, one for each signal type. CreateElements adds all
 * bool items, then all dp items, then all float items, using the element count of each section.
 * LoadElementData locates each item's element by its one-based position among items of the same
 * type and reads the description, address, Id and send-to-FP flag. The subclass runs the base load
 * and then reads the IsService flag from the same element.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.Archiver;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SlowLogic;

namespace Melrevio.CZGLib.CZG2.SlowLogic
{
    internal class CzgSlowLogicOutputsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgSlowLogicOutputItemList, CzgSlowLogicOutputItem>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgSlowLogicOutputItemList component)
        {
            var binSectionReader = componentReader.DocumentReader.Section("CpLogicBinaryOut");
            var dbitSectionReader = componentReader.DocumentReader.Section("CpLogicDbitOut");
            var analogSectionReader = componentReader.DocumentReader.Section("CpLogicAnalogOut");

            // This order matters, because each item is later matched to a section element by its
            // rank within its type, not by its overall index.
            binSectionReader.GetElementsCount().Times(() => component.Add(new CzgSlowLogicOutputItem(LogicSignalType.@bool)));
            dbitSectionReader.GetElementsCount().Times(() => component.Add(new CzgSlowLogicOutputItem(LogicSignalType.dp)));
            analogSectionReader.GetElementsCount().Times(() => component.Add(new CzgSlowLogicOutputItem(LogicSignalType.@float)));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgSlowLogicOutputItem element)
        {
            // Any other signal type leaves the section name empty.
            string sectionName = string.Empty;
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
            var logicSignalOutSectionReader = elementReader.DocumentReader.Section(sectionName);
            // One-based rank among items of the same type; for example, the third float item reads
            // element 3 of the analog section even when it is the tenth item overall.
            var index = element.Owner.Where(x => x.SignalType == element.SignalType).ToList().IndexOf(element) + 1;
            // Replaces the incoming element reader with the one for the type-specific section.
            elementReader = logicSignalOutSectionReader.Element(index);
            elementReader.ReadNamedParameterFromResource(Par.Name, string.Empty, element.Description_Param);
            element.Address = elementReader.ParameterAsString(Par.SdDsGoDoAddr, string.Empty);
            element.Id = elementReader.ParameterAsInt(Par.Id, 0);
            // Only bool outputs can have SendToFP set; for other types it is forced false whatever
            // is stored.
            element.SendToFP = element.SignalType == LogicSignalType.@bool && elementReader.ParameterAsBool(Par.SendToFp, false);
        }
    }

    class CzgSlowLogicOutputsLoadAlgorithm_4_5_1_3 : CzgSlowLogicOutputsLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgSlowLogicOutputItem element)
        {
            base.LoadElementData(elementReader, element);
            // Repeats the section and rank lookup because the base method reassigned only its own
            // local reader.
            string sectionName = string.Empty;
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
            var logicSignalOutSectionReader = elementReader.DocumentReader.Section(sectionName);
            var index = element.Owner.Where(x => x.SignalType == element.SignalType).ToList().IndexOf(element) + 1;
            elementReader = logicSignalOutSectionReader.Element(index);
            // A missing parameter reads as false.
            element.IsService = elementReader.ParameterAsBool(Par.IsService, false);
        }
    }
}
