/*
 * Writes one line interface's eleven settings into the section named by ComponentName, at
 * positions 0 to 10 of the element numbered LineInterface + 1. It mirrors the load algorithm
 * position for position, so a saved component reloads with the same values.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    class CzgDigitalInterfaceParamsSaveAlgorithm : CzgComponentSaveAlgorithm<LineInterfaceParams>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, LineInterfaceParams czgComponent)
        {
            IETALWriter docW = componentWriter.DocumentWriter;
            string sectionName = czgComponent.ComponentName;
            int partIndex = czgComponent.LineInterface + 1;
            docW.WriteElementParameter(sectionName, partIndex, 0, czgComponent.EnableLineInterface);
            // The enum is written as its integer value, which the loader casts back.
            docW.WriteElementParameter(sectionName, partIndex, 1, (int)czgComponent.TypeLineInterface);
            docW.WriteElementParameter(sectionName, partIndex, 2, czgComponent.SyncLineInterface);
            docW.WriteElementParameter(sectionName, partIndex, 3, czgComponent.EnableLoopbackTest);
            docW.WriteElementParameter(sectionName, partIndex, 4, czgComponent.TimeThresHold);
            docW.WriteElementParameter(sectionName, partIndex, 5, czgComponent.Speed);
            // Stored as an offset from 5, so 8 data bytes is written as 3, and the loader adds the
            // 5 back.
            docW.WriteElementParameter(sectionName, partIndex, 6, czgComponent.DataBytes - 5);
            docW.WriteElementParameter(sectionName, partIndex, 7, czgComponent.ControlParity);
            docW.WriteElementParameter(sectionName, partIndex, 8, czgComponent.TypeInterface);
            docW.WriteElementParameter(sectionName, partIndex, 9, czgComponent.TransferDurationAllCommand);
            docW.WriteElementParameter(sectionName, partIndex, 10, czgComponent.ByteShift);
        }
    }
}
