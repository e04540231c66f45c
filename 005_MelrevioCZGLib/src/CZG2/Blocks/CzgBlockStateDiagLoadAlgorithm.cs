/*
 * Reads the block state diagnostic signal list from an ETAL section. It creates one empty signal
 * for each stored element, then fills the name, the block link and the logic flag, where the block
 * number counts from 1 and 0 means no block.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    using System;

    using Syrotec.AltFXtension;

    using ETAL;

    internal class CzgBlockStateDiagLoadAlgorithm :
        CzgElementListComponentLoadAlgorithm2<CzgBlockStateDiagSignalList, CzgBlockStateDiagSignal>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgBlockStateDiagSignalList component)
        {
            componentReader.GetElementsCount().Times(() => component.Add(new CzgBlockStateDiagSignal()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgBlockStateDiagSignal element)
        {
            // The name is set before the block check, so it survives even when the block reference
            // is rejected.
            element.Name = elementReader.ParameterAsString(0, string.Empty);
            // A stored 1 selects BlockList[0], and a stored 0 or missing value gives -1.
            var blockIndex = elementReader.ParameterAsInt(1, 0) - 1;
            var config = OwnerHelper.GetOwner<CzgConfig2>(element.Owner);

            // When there is no config or the index is out of range, BlockType stays null and
            // UseInLogic keeps the constructor's true.
            if (config == null || (blockIndex < 0 || blockIndex >= config.BlockList.Count))
                return;

            element.BlockType = config.BlockList[blockIndex];
            element.UseInLogic = elementReader.ParameterAsBool(2, false);
            elementReader.ReadNamedParameterFromResource(0, element.Name, element.Name_Param);
        }
    }
}
