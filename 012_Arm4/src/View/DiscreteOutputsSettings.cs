/*
 * Builds the discrete-output page's row list from the configuration; the derived class refreshes
 * row values on each timer tick. Rows are numbered within each output block. Each block's circuits
 * are mapped to bits starting at a running word offset, so the order of the blocks sets the bit
 * positions. On each tick the timer reads the output matrix block once and hands it to every row.
 */
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class DiscreteOutputsViewModelBase : PageViewModel
    {
        public List<DiscreteOutputViewModel> Signals { get; private set; }

        public bool AllowBlockEditing
        {
            get { return MainViewModel.AllowUserPermission(Terminal200Permissions.S_ModParamR); }
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            List<CzgDigitalBlock> outputBlocks = config.BlockList.GetDigitalOutputsBlocks;

            Signals = new List<DiscreteOutputViewModel>();

            // Words start after those the indication block takes, or at 0 when there is none; each
            // output block then moves the offset by its own buffer size.
            int offset = config.BlockList.IndicationBlock == null ? 0 : PageViewModelBase.WordsCount(config.BlockList.IndicationBlock.LzgBlock.CircuitsCount, 16);
            foreach (CzgDigitalBlock outputBlock in outputBlocks)
            {
                AddSignals(offset, outputBlock);
                offset += PageViewModelBase.WordsCount(outputBlock.OutputBufferCircuits.Count, 16);
            }

            OnPropertyChanged(() => Signals);
        }

        public void AddSignals(int word, CzgDigitalBlock digitalOutputBlock)
        {
            int circuitIndex = 1;
            var addedBlocks = new List<CzgDigitalBlock>();
            // A block with more than one added block contributes the circuits of its extended
            // blocks. Each of them starts at the word after the previous block's buffer.
            if (digitalOutputBlock.LzgBlock.AddedBlockCount > 1)
                digitalOutputBlock.ExtendedBlocks.Each(x => addedBlocks.Add(x));
            else
                addedBlocks.Add(digitalOutputBlock);

            foreach (var addBlock in addedBlocks)
            {
                foreach (CzgDigitalOutputBlockCircuit dOBCircuit in addBlock.Circuits.OfType<CzgDigitalOutputBlockCircuit>())
                    Signals.Add(new DiscreteOutputViewModel(circuitIndex++, dOBCircuit,
                        word, digitalOutputBlock.Name) { Enabled = AllowBlockEditing });
                word += PageViewModelBase.WordsCount(addBlock.OutputBufferCircuits.Count, 16);
            }
        }
    }

    internal class DiscreteOutputsViewModel : DiscreteOutputsViewModelBase
    {
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            MemoryBlock memoryBlock = memoryMap.OutMatrix;
            // If the read fails, the error is reported and the rows keep their previous values.
            if (!connection.ReadMemoryIntoBlock(memoryBlock))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryBlock);
                return;
            }

            foreach (DiscreteOutputViewModel signal in Signals)
                signal.UpdateValue(memoryBlock);
        }
    }
}
