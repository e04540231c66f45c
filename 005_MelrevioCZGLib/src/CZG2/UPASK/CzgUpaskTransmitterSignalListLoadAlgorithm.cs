/*
 * Builds the transmit signal list of a UPASK block and links each signal to a block or IMOS of the
 * owning configuration. Creation makes one empty signal per stored element. The load step then
 * reads each signal's parameters and turns stored 1-based indices into references.
 * `DefineComponentsRequiredForLoad` makes sure the block list and the matrix have their elements
 * created first, so those references can be resolved.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    /// <summary>
    /// Загрузчик списка сигналов передачи блока УПАСК
    /// </summary>
    class CzgUpaskTransmitterSignalListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<UpaskTransmitterSignalList, UpaskTransmitterSignal>
    {
        protected override void CreateElements(IETALSectionReader componentReader, UpaskTransmitterSignalList component)
        {
            componentReader.GetElementsCount().Times(() => component.Add(new UpaskTransmitterSignal()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, UpaskTransmitterSignal element)
        {
            // The owning `CzgConfig2` supplies the block list and the IMOS list that the stored
            // indices point into.
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(element);
            element.SignalName_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
            // Stored block numbers are 1-based and 0 means none. For example, 3 selects
            // `BlockList[2]`, while 0 or a number beyond the list leaves `LinkedBlock` null.
            int i = elementReader.ParameterAsInt(1, 0) - 1;
            element.LinkedBlock = ((czgConfig.BlockList.Count > i) && (i >= 0)) ? czgConfig.BlockList[i] : null;
            // Also stored 1-based, so a missing parameter gives -1.
            element.BlockBitIndex = elementReader.ParameterAsInt(2, 0) - 1;
            element.InOut = elementReader.ParameterAsBool(4, true);
            element.Group = elementReader.ParameterAsInt(5, 0);
            element.Priority = elementReader.ParameterAsInt(6, 1);
            element.TrackingCmd = elementReader.ParameterAsBool(8, false);
            // Reads go by index, so reading 8 before 7 changes nothing.
            element.TransferDuration = elementReader.ParameterAsInt(7, 1);
            element.Frequency1 = elementReader.ParameterAsInt(9, 1);
            element.Frequency2 = elementReader.ParameterAsInt(10, 1);
            element.SignalName_Param.En = elementReader.ParameterAsString(11, string.Empty);
            element.DigitalReceive = elementReader.ParameterAsBool(12, false);
            // Without a block, parameter 2 is read as a 1-based IMOS number instead of a bit
            // number. For example, parameter 1 = 0 and parameter 2 = 4 give `LinkedImos =
            // ImosList[3]` and `BlockBitIndex = 0`.
            if (element.LinkedBlock == null)
            {
                //если вдруг привязка идёт через блк
                element.BlockBitIndex = 0;
                int d = elementReader.ParameterAsInt(2, 0) - 1;
                element.LinkedImos = ((czgConfig.Matrix.ImosList.Count > d) && (d >= 0)) ? czgConfig.Matrix.ImosList[d] : null;
            }
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.SignalName_Param);
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            // Keeps the base requirements and adds both lists at state `ElementsCreated`. Without
            // this, the index lookups above could run on lists that are still empty.
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
        }
    }
}
