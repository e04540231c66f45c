using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgServiceSignalsAssignmentLoadAlgorithm_4_5_1_1 : CzgServiceSignalsAssignmentLoadAlgorithm
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName,
            ServiceSignalsAssignment czgComponent)
        {
            CzgConfig2 czgConfig = czgComponent.Owner;

            for (int i = 0; i < czgComponent.SignalBlocks_Param.Count; ++i)
            {
                int signalBlockIndex = czgLoader.ReadElementParameterAsInt(sectionName, i + 1);
                // Parameter 1 is stored one-based. A stored 0 gives -1, which later matches no
                // Imos.
                int signalBlockBitIndex = czgLoader.ReadElementParameterAsInt(sectionName, i + 1, 1) - 1;

                czgComponent.SetCzgParameterValue(czgComponent.SignalBlockBitIndexes_Param[i], signalBlockBitIndex);

                // Parameter 0 is a one-based block index. A value of 0, a negative value or one
                // past the list count leaves the slot without a block.
                CzgBlock2 signalBlock = (signalBlockIndex <= 0) || (signalBlockIndex > czgComponent.Owner.BlockList.Count)
                    ? null
                    : czgComponent.Owner.BlockList[signalBlockIndex - 1];
                czgComponent.SetCzgParameterValue(czgComponent.SignalBlocks_Param[i], signalBlock);

                // With no block, the same parameter 1 value is reused as an Imos index. For
                // example, a stored 3 gives bit index 2 and Imos list item 2.
                if (czgComponent.SignalBlocks_Param[i].Value == null)
                {
                    CzgImos2 signalImos = czgConfig.Matrix.ImosList.Count <= signalBlockBitIndex || signalBlockBitIndex < 0
                        ? null
                        : czgConfig.Matrix.ImosList[signalBlockBitIndex];

                    czgComponent.SetCzgParameterValue(czgComponent.SignalImoses_Param[i], signalImos);
                }
            }
        }
    }
}
