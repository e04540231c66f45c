/*
 * Extends the base block loader for digital blocks: after the common block data is read, a digital
 * block whose name also names a section of the document gets its circuit binds loaded from that
 * section. Other block types, and digital blocks without such a section, keep only what the base
 * read.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм загрузки блоков из czg версии 4.3.0.2.
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_3_0_2 : CzgBlocksLoadAlgorithm
    {
        #region Overrides of CzgBlocksLoadAlgorithm

        /// <summary>
        /// Загрузка данных блока. Чтение und-схем.
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="block"></param>
        protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
        {
            base.LoadBlockData(elementReader, block);
            var digitalBlock = block as CzgDigitalBlock;
            if(digitalBlock == null || !elementReader.DocumentReader.SectionExists(block.Name))
                return;

            LoadBlockCircuitsBinds(elementReader.DocumentReader.Section(block.Name), digitalBlock);
        }

        #endregion
    }
}
