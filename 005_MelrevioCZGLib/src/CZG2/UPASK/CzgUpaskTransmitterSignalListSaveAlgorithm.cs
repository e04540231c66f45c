/*
 * Writes each transmit signal of a UPASK block as one element of parameters, the reverse of
 * `CzgUpaskTransmitterSignalListLoadAlgorithm`. References to a block or IMOS are stored as
 * 1-based numbers, with 0 for none. Parameter 3, the input name, is written but not read by that
 * loader.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Сохранятор списка сигналов передачи блока УПАСК
    /// </summary>
    class CzgUpaskTransmitterSignalListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<UpaskTransmitterSignalList, UpaskTransmitterSignal>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, UpaskTransmitterSignal element)
        {
            IETALWriter writer = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;
            writer.WriteElementParameter(sectionName, elementKey, 0, element.SignalName_Param.Ru);
            // A null block gives 0, otherwise `Index + 1`. For example, `Index` 2 is stored as 3,
            // which the loader turns back into `BlockList[2]`.
            writer.WriteElementParameter(sectionName, elementKey, 1, element.LinkedBlock?.Index + 1 ?? 0);
            // `BlockBitIndex` -1 is stored as 0, matching the loader's "minus one" on reading.
            writer.WriteElementParameter(sectionName, elementKey, 2, element.BlockBitIndex + 1);
            writer.WriteElementParameter(sectionName, elementKey, 3, element.InputName);
            writer.WriteElementParameter(sectionName, elementKey, 4, element.InOut);
            writer.WriteElementParameter(sectionName, elementKey, 5, element.Group);
            writer.WriteElementParameter(sectionName, elementKey, 6, element.Priority);
            writer.WriteElementParameter(sectionName, elementKey, 7, element.TransferDuration);
            writer.WriteElementParameter(sectionName, elementKey, 8, element.TrackingCmd);
            writer.WriteElementParameter(sectionName, elementKey, 9, element.Frequency1);
            writer.WriteElementParameter(sectionName, elementKey, 10,element.Frequency2);
            writer.WriteElementParameter(sectionName, elementKey, 11, element.SignalName_Param.En);
            writer.WriteElementParameter(sectionName, elementKey, 12, element.DigitalReceive);
            // With no block, parameter 2 is written again with the IMOS number (`Index + 1`, or 0
            // when there is none). That is how the loader reads parameter 2 whenever parameter 1
            // resolves to no block.
            if (element.LinkedBlock == null)
                writer.WriteElementParameter(sectionName, elementKey, 2, element.LinkedImos?.Index + 1 ?? 0);

            elementWriter.WriteNamedParameterToResource(0, element.SignalName_Param);
        }
    }
}
