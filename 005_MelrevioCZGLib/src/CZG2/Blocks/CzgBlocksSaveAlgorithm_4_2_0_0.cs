/*
 * Saves block elements as the parent algorithm does, then also stores each block's CheckEnabled
 * flag as parameter 6 of its element.
 */
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgBlocksSaveAlgorithm_4_2_0_0 : CzgBlocksSaveAlgorithm_4_1_1_0
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlock2 element)
        {
            base.SaveElementData(elementWriter, element);
            elementWriter.WriteParameter(6, element.CheckEnabled);
        }
    }
}
