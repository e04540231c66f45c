/*
 * Chooses and builds the signals panel that shows one version-2 block. The panel class is picked
 * from the block's BlockType, and the block is cast to the class that panel expects. Callers get
 * back a SignalsPanel1 and need not know which subclass was built.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;

using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARMForms.Controls
{
	public class BlockPanelFactory2
	{
        public static SignalsPanel1 GetBlockPanel(CzgConfig2 czgConfig, CzgBlock2 czgBlock)
        {
            switch (czgBlock.BlockType)
            {
                case LzgBlockType2.Module_BinaryInput:
                    // Each as cast yields null, rather than throwing, when the block object is not
                    // of the class named.
                    return new DigitalInputBlockPanel2(czgBlock as CzgDigitalBlock);
                case LzgBlockType2.Module_BinaryOutput:
                    return new DigitalOutputBlockPanel2(czgBlock as CzgDigitalOutputsBlock);
                case LzgBlockType2.Module_Indication:
                    return new IndicationBlockPanel2All(czgBlock as CzgIndicationBlock);
                case LzgBlockType2.Module_VOutput:
                    return new VirtualBlockPanel2(czgBlock as CzgOutputVirtualBlock);
                case LzgBlockType2.Module_Control:
                    return new ControlBlockPanel2(czgBlock as CzgSupplyAndControlBlock);
                case LzgBlockType2.Module_BinaryInOut:
                    return new DigitalInOutBlockPanel2(czgBlock as CzgDigitalInputsOutputsBlock, DigInOutBlockViewMode.All);
                // Any other block type gets no panel, so callers must handle a null result.
                default:
                    return null;
            }
        }
    }
}
