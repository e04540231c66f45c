/*
 * Builds the receive signal list of a UPASK block from a section. First one empty signal is
 * created per stored element, then each element's parameters are read into its signal by position.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Загрузчик списка сигналов приёма блока УПАСК
    /// </summary>
    class CzgUpaskReceiverSignalListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<UpaskReceiverSignalList, UpaskReceiverSignal>
    {
        protected override void CreateElements(IETALSectionReader componentReader, UpaskReceiverSignalList component)
        {
            // Every signal is created for `UPASKTypeBlock.Upask`. If the section has zero
            // elements, the list gets nothing added.
            componentReader.GetElementsCount().Times(() => component.Add(new UpaskReceiverSignal(UPASKTypeBlock.Upask)));
        }

        protected override void LoadElementData(IETALElementReader elementReader, UpaskReceiverSignal element)
        {
            element.SignalName_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
            element.InOut = elementReader.ParameterAsBool(1, true);
            element.CommandNumForReassign = elementReader.ParameterAsInt(2, 0);
            // A missing delay defaults to 5, while the frequencies default to 0.
            element.ReactionDelay = elementReader.ParameterAsInt(3, 5);
            element.Frequency1 = elementReader.ParameterAsInt(4, 0);
            element.Frequency2 = elementReader.ParameterAsInt(5, 0);
            element.SignalName_Param.En = elementReader.ParameterAsString(6, string.Empty);
            element.DigitalTransmission = elementReader.ParameterAsBool(7, false);

            // This runs after parameters 0 and 6 have set the Russian and English names on the
            // same `SignalName_Param` object.
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.SignalName_Param);
        }
    }
}
