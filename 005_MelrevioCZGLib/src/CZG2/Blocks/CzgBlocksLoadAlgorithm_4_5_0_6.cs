using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_5_0_6 : CzgBlocksLoadAlgorithm_4_5_0_3
    {
        #region Переопределения CzgBlocksLoadAlgorithm_4_5_0_3

        protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
        {
            base.LoadBlockData(elementReader, block);

            var transceiverBlock = block as CzgTransceiverBlock;

            if (transceiverBlock == null || !elementReader.DocumentReader.SectionExists(block.Name))
                return;

            LoadTransceiverBlockParams(elementReader.DocumentReader.Section(block.Name), transceiverBlock);
        }

        protected virtual void LoadTransceiverBlockParams(IETALSectionReader section, CzgTransceiverBlock block)
        {
            // The element is looked up by the key "1". Missing parameters fall back to function 1,
            // 32 signals and transfer method 1.
            IETALElementReader reader = section.Element("1");
            block.SetFunction((UPASKFunction)reader.Parameter(0).AsInt(1));
            block.SetSignalsCount(reader.Parameter(1).AsInt(32));
            block.TransferMethod = (TransferMethod) reader.Parameter(2).AsInt(1);
        }

        #endregion
    }
}
